using System;
using Rallato.PORep.Signature;
using Rallato.Common;
using Rallato.Imaging;
using Microsoft.Ink;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;


namespace Rallato.Questionnaire
{
    /// <summary>
    /// Wraps one stored signature record and produces its image lazily, scaled to 175x60.
    /// </summary>
    class Signature
    {
        SignatureRecord m_individualSignature;
        Bitmap m_signatureImage;        // signature data converted to a bitmap
        string m_signatureBitmapPath;

        public Signature(int signatureRecID)
        {
            m_individualSignature = new SignatureRecord(signatureRecID);
            m_signatureImage = null;
            m_signatureBitmapPath = "";
        }

        public Bitmap SignatureBitmap
        {
            get
            {
                // Built on first access only; if creation fails this stays null and every later
                // read retries the conversion.
                if (m_signatureImage == null)
                {
                    CreateSignatureBitmap();
                }
                return m_signatureImage;
            }
        }

        public DateTime SignedDate
        {
            get
            {
                // DateTime.MinValue stands for "no record" so callers never receive a null.
                DateTime signedDate = DateTime.MinValue;

                if (m_individualSignature != null)
                {
                    signedDate = m_individualSignature.SignedDate;
                }
                return signedDate;
            }
        }

        public string SignerName
        {
            get
            {
                string signerName = "";

                if (m_individualSignature != null)
                {
                    signerName = m_individualSignature.SignerName;
                }
                return signerName;
            }
        }

        public byte[] SignatureBitmapBinaryData
        {
            get
            {
                return GetSignatureBitmapBinaryData();
            }
        }

        public string SignatureBitmapPath
        {
            get
            {
                return m_signatureBitmapPath;
            }
            set
            {
                // A null path is stored as an empty string, so the getter never returns null.
                if (value == null)
                {
                    m_signatureBitmapPath = "";
                }
                else
                {
                    m_signatureBitmapPath = value;
                }
            }
        }

        /// <summary>
        /// Converts the current image to a binary stream.
        /// </summary>
        /// <param name="format">Format of image to be saved in.  i.e. bmp or jpeg</param>
        /// <returns>byte[].. the raw signature bitmap data if an error occurs</returns>
        public byte[] GetSignatureBinaryData(ImageFormat format)
        {
            // On any save failure this falls back to the unscaled raw bytes, which may be in
            // another format or null.
            try
            {
                Bitmap cBitmap = this.SignatureBitmap;
                MemoryStream ms = new MemoryStream();
                cBitmap.Save(ms, format);

                return ms.ToArray();
            }
            catch (Exception exc)
            {
                Console.WriteLine("Questionnaire: Error converting signature bitmap. " + exc.Message);

                // Returns the raw signature bytes, not bytes in the requested format.
                return this.GetSignatureBitmapBinaryData();
            }
        }

        #region HELPER FUNCTIONS
        /// <summary>
        /// Returns a byte-array representing a Bitmap of the signature image.
        /// For an unknown data type, it will return a representation of a 10x10 all-white bitmap.
        /// If an error occurs, it returns null.
        /// </summary>
        /// <returns>byte-array representing a Bitmap</returns>
        private byte[] GetSignatureBitmapBinaryData()
        {
            byte[] binaryData = null;

            try
            {
                // Bitmap data is passed through as stored; ink is drawn over a white background of
                // the record's size; any other type yields a 10x10 white image.
                switch (m_individualSignature.DataType)
                {
                    case Rallato.Common.ESignatureDataType.Bitmap:
                        {
                            binaryData = m_individualSignature.Data;
                            break;
                        }
                    case Rallato.Common.ESignatureDataType.Ink:
                        {
                            Ink signatureInk = new Ink();
                            signatureInk.Load(m_individualSignature.Data);
                            // Ink has no canvas of its own, so a white background of the recorded
                            // width and height gives the overlay its size.
                            Image signatureBackground = new Bitmap(m_individualSignature.Width, m_individualSignature.Height);
                            System.Drawing.Graphics g = Graphics.FromImage(signatureBackground);
                            g.FillRectangle(new SolidBrush(Color.White), 0, 0, m_individualSignature.Width, m_individualSignature.Height);

                            g.Dispose();

                            RallatoInk rallatoInk = new RallatoInk(signatureInk, signatureBackground);
                            binaryData = rallatoInk.GetOverlayImageBytes(false);
                            break;
                        }
                    default:
                        {
                            Image signatureBitmap = new Bitmap(10, 10);
                            Graphics g = Graphics.FromImage(signatureBitmap);
                            g.FillRectangle(new SolidBrush(Color.White), 0, 0, 10, 10);

                            g.Dispose();

                            ImageConverter converter = new ImageConverter();
                            // This buffer is replaced by the converter's result on the next line,
                            // so its size has no effect.
                            binaryData = new byte[signatureBitmap.Width * signatureBitmap.Height];
                            binaryData = (byte[])converter.ConvertTo(signatureBitmap, binaryData.GetType());
                            break;
                        }
                }
            }
            catch (Exception exc)
            {
                // Errors are only logged; the caller receives null.
                Console.WriteLine(exc.Message);
            }

            return binaryData;
        }

        /// <summary>
        /// Within this method, zoom into the image at 200%. Then resize to 175x60.
        /// This "zoom at 200%, then shrink" method produces the best image.
        /// </summary>
        private void CreateSignatureBitmap()
        {
            try
            {
                // If this returns null, data.Length throws and is caught below, leaving the bitmap
                // null.
                byte[] data = GetSignatureBitmapBinaryData();
                MemoryStream ms = new MemoryStream(data, 0, data.Length);
                Image signatureImage = Image.FromStream(ms, true);
                Bitmap signatureBitmap = (Bitmap)signatureImage;
                //Zoom in by 200 percent
                signatureBitmap.SetResolution(signatureBitmap.HorizontalResolution * 2, signatureBitmap.VerticalResolution * 2);
                //Resize to 175x60
                m_signatureImage = ResizeBitmap(signatureBitmap, 175, 60);
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
            }

        }

        /// <summary>
        /// Resizes the original image to the new width and height
        /// </summary>
        /// <param name="b">Original image</param>
        /// <param name="nWidth">New width</param>
        /// <param name="nHeight">New height</param>
        /// <returns>The resized image</returns>
        private Bitmap ResizeBitmap(Bitmap b, int nWidth, int nHeight)
        {
            // The target size is fixed and the aspect ratio is not preserved.
            Bitmap result = new Bitmap(nWidth, nHeight);
            using (Graphics g = Graphics.FromImage(result))
                g.DrawImage(b, 0, 0, nWidth, nHeight);
            return result;
        }
        #endregion
    }
}
