/*
 * Shows one image in a picture box and lets the user edit it by rotating, flipping, inverting,
 * greying, despeckling, running an adjustments dialog, pasting, importing, or cropping with a
 * rectangle dragged by the mouse. Editing methods push the current unwatermarked image onto a
 * bounded undo stack and then hand the new image to AssignImageToPictureControl, which stamps an
 * optional watermark in the bottom-right eighth, shows the result and raises ImageChangedEvent.
 * SetOriginalImage sets the baseline that UndoAll restores and that UndoChange clones when the
 * stack runs dry. SizePictureControl docks, sizes and centres the picture box from the zoom
 * setting after resizes, zoom changes, crops and new originals. CropImage must be called before a
 * drag: it records where the image sits inside the picture box, and the mouse handlers and
 * CropImageRect use that rectangle to map screen pixels to image pixels.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Rallato.Common;
using Rallato.Common.Documents;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Imaging;

namespace Rallato.Document.CommonUtils.ImageForms
{
    public class ImageEditor : UserControl
    {
        #region ImageStacker
        //idea: create a stack that sends events when the
        //number of items in it changes; that way the control can
        //verify that the last action performed was undone when the
        //user tries to undo it. WHen the action was the original image,
        //or there isn't any action to undo, we can stop the event chain
        private class ImageStacker : System.Collections.Generic.Stack<System.Drawing.Image>
        {
            /// <summary>
            /// The reason is 1 after a push and 3 when the stack has been emptied; no other value
            /// reaches subscribers.
            /// </summary>
            public delegate void StackCountChanged(int reason);
            public event StackCountChanged StackCountChangedEvent;

            #region NEWFUNC

            /// <summary>
            /// Declared with new, so it hides rather than overrides the base method: the event
            /// fires only when the call is made through an ImageStacker-typed reference, not
            /// through a Stack&lt;Image&gt; reference.
            /// </summary>
            public new void Push(System.Drawing.Image i)
            {
                base.Push(i);
                if (StackCountChangedEvent != null)
                {
                    StackCountChangedEvent(1);
                }
            }

            /// <summary>
            /// Unlike the base Stack.Pop, this returns null on an empty stack instead of throwing,
            /// and UndoChange relies on that null to fall back to a clone of the original image.
            /// </summary>
            public new System.Drawing.Image Pop()
            {
                System.Drawing.Image i = null;
                if (this.Count > 0)
                {
                    i = base.Pop();
                    if (StackCountChangedEvent != null)
                    {
                        int reason = 2; // non-recoverable pop
                        // The event is raised only when this pop leaves the stack empty, so
                        // popping from a stack of three raises nothing and popping the last entry
                        // raises 3.
                        if (this.Count == 0)
                        {
                            reason = 3;  // all items cleared
                            StackCountChangedEvent(reason);
                        }
                    }
                }
                return i;
            }

            /// <summary>
            /// Raises 3 even when the stack was already empty, and AddImageToStack's trimming pass
            /// triggers it as well.
            /// </summary>
            public new void Clear()
            {
                base.Clear();
                if (StackCountChangedEvent != null)
                {
                    StackCountChangedEvent(3);  // all items cleared
                }
            }

            #endregion NEWFUNC
        }

        #endregion ImageStacker

        /// <summary>
        /// Listeners receive OriginalImageSet when the undo stack is empty at the moment of display
        /// and ImageChanged otherwise.
        /// </summary>
        public delegate void ImageChanged(EImageStack reason);
        public event ImageChanged ImageChangedEvent;

        /// <summary>
        /// AddImageToStack trims the oldest entry so the stack never holds more than this many
        /// images.
        /// </summary>
        private const int UNDO_STACK_SIZE = 8;
        /// <summary>
        /// Baseline image that UndoAll shows and UndoChange clones; it is assigned only in
        /// SetOriginalImage.
        /// </summary>
        private System.Drawing.Image m_originalImage;
        /// <summary>
        /// Chosen in SetOriginalImage; when false SizePictureControl docks the picture box to fill
        /// and ignores the zoom setting, and undoing back to an empty stack reapplies it to the
        /// picture box.
        /// </summary>
        private bool m_maintainAspectRatio;
        private ImageStacker m_imageStack;
        /// <summary>
        /// Scratch reference reloaded from m_unmarkedImage at the start of CropImageRect and
        /// CalculateImageViewRect, and set to the cropped bitmap afterwards.
        /// </summary>
        private System.Drawing.Image m_image1;
        /// <summary>
        /// Cursor clip area saved at mouse-down so mouse-up can restore it after the cursor was
        /// confined to the image.
        /// </summary>
        private Rectangle m_oldClipRect;

        // size of image in control
        private Rectangle m_imageViewRect;

        //selection rect coordinates
        private Rectangle m_selectionRect;

        //selection rect temp while in process of dragging
        private Rectangle m_tmpSelectRect;

        //true while the user is cropping the image
        private bool m_croppingImage;

        //"normal" mouse cursor caches here
        private Cursor m_oldCursor;

        /// <summary>
        /// Current working image without the watermark; edits read it, the undo stack receives it,
        /// and the picture box may show a watermarked copy of it instead.
        /// </summary>
        private System.Drawing.Image m_unmarkedImage;
        private String m_waterMarkString = null;

        /// <summary>
        /// Cache for the Image getter; AssignImageToPictureControl resets it so the next read
        /// copies the new image.
        /// </summary>
        private System.Drawing.Image _clonedCopy = null;

        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox ultraPictureBox1;

        #region new code
        //Holds the zoom type and image percentage
        private Rallato.Document.CommonUtils.Settings.ZoomPreviewFactor m_zoomFactor = new Rallato.Document.CommonUtils.Settings.ZoomPreviewFactor(
            Rallato.Document.CommonUtils.Settings.EZoomPreviewType.None);
        #endregion new code

        /// <summary>
        /// Builds the picture box, sets the default state with aspect ratio kept and no image,
        /// paints the picture box with the settings' gradient colours and subscribes to the static
        /// settings event that Dispose unsubscribes.
        /// </summary>
        public ImageEditor()
        {
            #region old code
            InitializeComponent();
            m_originalImage = null;
            m_image1 = null;
            m_croppingImage = false;
            m_oldCursor = Cursors.Arrow;
            m_imageStack = new ImageStacker();
            m_maintainAspectRatio = true;
            this.HScroll = true;
            this.VScroll = true;
            #endregion old code

            #region new code
            ultraPictureBox1.Appearance.BackColor = DCSettingsManager.DisplayColor_Top;
            ultraPictureBox1.Appearance.BackColor2 = DCSettingsManager.DisplayColor_Bottom;
            ultraPictureBox1.Appearance.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            ultraPictureBox1.Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical; 
            #endregion new code

            #region docutils-5.0

            // The picture box covers the control, so its clicks are forwarded to keep this
            // control's own Click subscribers informed.
            this.ultraPictureBox1.Click += new EventHandler(ultraPictureBox1_Click);
            #endregion docutils-5.0
            #region new code
            // A static event holds a reference to this control until the handler is removed in
            // Dispose.
            DCSettingsManager.DCSettingsChangedEvent += new DCSettingsManager.DCSettingChanged(DCSettingsManager_DCSettingsChangedEvent);
            #endregion new code
        }

        #region docutils-5.0
        private void ultraPictureBox1_Click(object sender, EventArgs e) {
            this.OnClick(e);
        }
        #endregion docutils-5.0 
      
        /// <summary>
        /// True while any undo entry exists; it turns false after SetOriginalImage, UndoAll, or an
        /// UndoChange that pops the last entry.
        /// </summary>
        public bool ImageModified
        {
            get
            {
                return m_imageStack.Count > 0;
            }
        }

        /// <summary>
        /// Setting a different string re-renders the current unmarked image with the new mark; null
        /// or empty shows the image plain. Setting the same string does nothing.
        /// </summary>
        public string WaterMark
        {
            get
            {
                return m_waterMarkString;
            }
            set
            {
                if (value != m_waterMarkString)
                {
                    m_waterMarkString = value;
                    // Re-rendering also clears the Image cache and raises ImageChangedEvent even
                    // though the unmarked image itself is unchanged.
                    AssignImageToPictureControl(m_unmarkedImage);
                }
            }
        }

        /// <summary>
        /// Makes i the current unmarked image and shows either it or the result of
        /// ImageExporter.AddOrientationWatermark; the undo stack is not touched here, so callers
        /// push the old image first.
        /// </summary>
        private void AssignImageToPictureControl(Image i)
        {
            // Cleared before the new image is stored so the Image getter cannot hand out a copy of
            // the previous picture.
            _clonedCopy = null;
            m_unmarkedImage = i;

            if (!string.IsNullOrEmpty(m_waterMarkString))
            {
                // The mark goes in the bottom-right eighth of each side: for an 800 x 600 image
                // the rectangle starts at (700, 525) and is 100 x 75, using integer division.
                Rectangle itemBounds = new Rectangle(m_unmarkedImage.Width * 7 / 8,
                    m_unmarkedImage.Height * 7 / 8, m_unmarkedImage.Width / 8, m_unmarkedImage.Height / 8);


                ultraPictureBox1.Image = ImageExporter.AddOrientationWatermark(m_unmarkedImage, m_waterMarkString, itemBounds.Location, itemBounds);
            }
            else
            {
                ultraPictureBox1.Image = m_unmarkedImage;
            }
            if (ImageChangedEvent != null)
            {
                EImageStack reason = EImageStack.ImageChanged;
                // An empty stack signals to listeners that nothing is left to undo.
                if (m_imageStack.Count == 0)
                {
                    reason = EImageStack.OriginalImageSet;
                }
                ImageChangedEvent(reason);
            }
        }

       
        #region new code
        /// <summary>
        /// Paints the themed gradient background
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Fills the whole client area with the settings' vertical gradient; the brush is
            // disposed right after the single fill.
            LinearGradientBrush linGrBrush = new LinearGradientBrush(
               this.ClientRectangle,
               DCSettingsManager.DisplayColor_Top,
               DCSettingsManager.DisplayColor_Bottom,
               LinearGradientMode.Vertical);
            e.Graphics.FillRectangle(linGrBrush, this.ClientRectangle);
            linGrBrush.Dispose();
        }

        /// <summary>
        /// Function that intercepts the settings changed event
        /// </summary>
        /// <param name="changedItem"></param>
        private void DCSettingsManager_DCSettingsChangedEvent(EDCSettingChangedItem changedItem)
        {

            // The changed item is tested as a bit flag, so a notification carrying several changes
            // still reacts when the colour bit is among them.
            if ((changedItem & EDCSettingChangedItem.EDCSCI_ColorChanged) != 0)
            {
                ultraPictureBox1.Appearance.BackColor = DCSettingsManager.DisplayColor_Top;
                ultraPictureBox1.Appearance.BackColor2 = DCSettingsManager.DisplayColor_Bottom;
                // Invalidating with children included repaints this control's gradient background
                // and the picture box together.
                this.Invalidate(true);
            }
        }

        #endregion new code

        /// <summary>
        /// Returns a copy made by CreateNewImage rather than the working image; repeated reads
        /// return the same cached object until the next image change, and with no current image the
        /// result is null.
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                if (this._clonedCopy == null)
                {
                    this._clonedCopy = this.CreateNewImage(m_unmarkedImage);
                }
                return this._clonedCopy;
            }
            set
            {
                // A null value is ignored. Otherwise any crop in progress is cancelled, the
                // current image is pushed for undo and a copy of the value is shown, so later
                // changes to the caller's image do not reach the editor.
                if (value != null)
                {
                    EndCrop();
                    if (m_unmarkedImage != null)
                    {
                        AddImageToStack(m_unmarkedImage);

                    }
                    System.Drawing.Image img = CreateNewImage(value);
                    AssignImageToPictureControl(img);
                }
            }
        }

        /// <summary>
        /// Copies an image by drawing it onto a new Bitmap of the same pixel size, which is 32-bit
        /// ARGB, so an indexed source yields an image that Graphics.FromImage can draw on. Returns
        /// null for null input.
        /// </summary>
        public System.Drawing.Image CreateNewImage(System.Drawing.Image imageToCopy)
        {
            System.Drawing.Image imgRet = null;
            if (imageToCopy != null)
            {
                //This is approach to maintain the pixel format of the original
                //image and get around the indexed image problem.
                int nWidth = imageToCopy.Width;
                int nHeight = imageToCopy.Height;
                //create untyped image tied to new bitmap...
                imgRet = new System.Drawing.Bitmap(nWidth, nHeight);

                //Get bitmap reference into body of image
                // Under Mono a bitmap made in memory has 0 dpi, which SetResolution refuses; the
                // copy then keeps its own 0 dpi, which draws pixel for pixel as well.
                if ((imageToCopy as Bitmap).HorizontalResolution > 0)
                ((Bitmap)imgRet).SetResolution(
                (imageToCopy as Bitmap).HorizontalResolution,
                (imageToCopy as Bitmap).VerticalResolution);

                //--this code copies the source into the dest, throwing
                //more colors into the dest image.
                Graphics g = Graphics.FromImage(imgRet);
                // DrawImage at a point scales by the ratio of source and target resolution, so the
                // copy takes the source's resolution first to make this a pixel-for-pixel copy.
                g.DrawImage(imageToCopy, 0, 0);
                g.Dispose();
            }
            return imgRet;
        }

        /// <summary>
        /// Replaces the displayed image with a selection from the file system
        /// </summary>
        /// <returns></returns>
        public bool ImportFromFile(string initialDirectory, string filter, ref int filterIndex)
        {
            // The image comes from DocumentImportDialog.GetSingleImage; a null result returns
            // false and leaves the image and undo stack as they were.
            bool bRet = false;
            EndCrop();

            System.Drawing.Image img = DocumentImportDialog.GetSingleImage();
            if (img != null)
            {
                // The picture box keeps proportions and does not scale the image, so the imported
                // picture shows at its own size within the box that SizePictureControl sets.
                ultraPictureBox1.MaintainAspectRatio = true;
                ultraPictureBox1.ScaleImage = Infragistics.Win.ScaleImage.Never;
                AddImageToStack(m_unmarkedImage);
                AssignImageToPictureControl(img);
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// Puts a copy of the image into the clipboard
        /// </summary>
        public void CopyToClipboard()
        {
            // A clone goes to the clipboard so later edits to the working image do not change it;
            // false leaves the data off the clipboard once the application exits.
            System.Windows.Forms.Clipboard.SetDataObject(m_unmarkedImage.Clone(), false);
        }

        /// <summary>
        /// Replaces the displayed image with whatever image is in the clipboard
        /// </summary>
        /// <returns></returns>
        public bool PasteFromClipboard()
        {
            bool bRet = false;
            System.Windows.Forms.IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject();

            // Only bitmap data is accepted, converted if needed; any other clipboard content
            // leaves the image untouched and returns false.
            if (iData.GetDataPresent(System.Windows.Forms.DataFormats.Bitmap))
            {
                Image img = (Image)iData.GetData(System.Windows.Forms.DataFormats.Bitmap, true);
                AddImageToStack(m_unmarkedImage);
                AssignImageToPictureControl(img);
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// rotates and/or flips the displayed image as instructed
        /// </summary>
        /// <param name="type"></param>
        public void RotateFlipImage(RotateFlipType type)
        {
            EndCrop();
            if (m_unmarkedImage != null)
            {
                // Rotation works on a copy, so the image pushed for undo stays unrotated.
                System.Drawing.Image img = CreateNewImage(m_unmarkedImage);
                img.RotateFlip(type);
                AddImageToStack(m_unmarkedImage);
                AssignImageToPictureControl(img);
            }

        }

        /// <summary>
        /// inverts the colors of the displayed image (black<->white)
        /// </summary>
        public void InvertColors()
        {
            EndCrop();
            System.Drawing.Image img = m_unmarkedImage;
            if (img != null)
            {
                // The undo entry is a clone, a separate object from the image handed to the
                // filter, whose return value becomes the new current image.
                AddImageToStack((System.Drawing.Image)img.Clone());
                AssignImageToPictureControl(ImageFilters.InvertColor(img));
            }
        }
        /// <summary>
        /// converts the displayed image to a greyscale
        /// </summary>
        public void GreyScale()
        {
            EndCrop();
            System.Drawing.Image img = m_unmarkedImage;

            if (img != null)
            {
                // As with InvertColors, a clone is saved for undo and the filter's result replaces
                // the current image.
                AddImageToStack((System.Drawing.Image)img.Clone());
                AssignImageToPictureControl(ImageFilters.GreyScale(img));
            }
        }

        /// <summary>
        /// despeckles
        /// </summary>
        public void Despeckel()
        {
            EndCrop();
            System.Drawing.Image image = m_unmarkedImage;

            if (image != null)
            {
                AddImageToStack((System.Drawing.Image)image.Clone());
                // Same clone-then-filter pattern, with null passed as the filter's second
                // argument.
                AssignImageToPictureControl(ImageFilters.Despeckel(image, null));
            }
        }

        /// <summary>
        /// brings up a screen with histogram that allows changes hues of individual
        /// colors and the brightness/contrast/highlight/shadow
        /// </summary>
        public void ImageAdjustments()
        {
            // The dialog works on a copy of the current image; a null result leaves everything
            // unchanged, otherwise the old image is pushed and the returned one shown.
            Image img = ImageAdjustmentsForm.Launch(CreateNewImage(m_unmarkedImage));

            if (img != null)
            {
                AddImageToStack(m_unmarkedImage);
                AssignImageToPictureControl(img);
            }
        }

        /// <summary>
        /// Only arms crop mode: the cross cursor is set and the image rectangle is measured now,
        /// while the cut itself happens in the mouse-up handler. It returns true in every case.
        /// </summary>
        public bool CropImage()
        {
            // The current cursor is saved so EndCrop and mouse-up can put it back.
            m_oldCursor = System.Windows.Forms.Cursor.Current;
            this.Cursor = Cursors.Cross;

            m_croppingImage = true;
            m_imageViewRect = CalculateImageViewRect();

            return true;
        }

        /// <summary>
        /// Leaves crop mode and restores the saved cursor; each editing method calls it first so a
        /// pending drag cannot apply to a changed image.
        /// </summary>
        public void EndCrop()
        {
            m_croppingImage = false;
            if (m_oldCursor != null)
            {
                this.Cursor = m_oldCursor;
            }
        }

        /// <summary>
        /// Maps the screen selection onto image pixels by scaling with the ratio of image size to
        /// displayed size. For a 1000-pixel-wide image shown 500 pixels wide the ratio is 2.0, so a
        /// 100-pixel drag copies 200 image pixels.
        /// </summary>
        private void CropImageRect()
        {
            // ratio of original image to displayed image

            double pimageWidthToImageViewWidth = 1.0;
            m_image1 = m_unmarkedImage;
            // A zero-width view keeps the ratio at 1.0 instead of dividing by zero.
            if (m_imageViewRect.Width > 0)
            {
                pimageWidthToImageViewWidth = (1.0 * m_image1.Width) / m_imageViewRect.Width;
            }

            // adjust from screen coordinates to image view coordinates
            Rectangle rSelectionRect = new System.Drawing.Rectangle(
            m_selectionRect.X - m_imageViewRect.X, m_selectionRect.Y - m_imageViewRect.Y,
            m_selectionRect.Width, m_selectionRect.Height);
            // adjust from image view coordinated to original image coordinates        
            // left
            int imageAreaToCopyLeft;
            // The left edge comes from converting the view-relative rectangle with
            // RectangleToClient and scaling its X by the width ratio.
            Point pImageViewRect =
                ultraPictureBox1.RectangleToClient(rSelectionRect).Location;
            imageAreaToCopyLeft = (int)(pImageViewRect.X * pimageWidthToImageViewWidth);

            //width
            int imageAreaToCopyWidth;
            imageAreaToCopyWidth = (int)(m_selectionRect.Width * pimageWidthToImageViewWidth);
            // Dragging right to left gives a negative width; a left of 400 with width -200 becomes
            // left 200, width 200, so the rectangle covers the same span.
            if (imageAreaToCopyWidth < 0)
            {
                imageAreaToCopyLeft += imageAreaToCopyWidth;
                imageAreaToCopyWidth *= -1;
            }
            // ratio of original image to displayed image, 
            // relative to image height
            double pimageHeightToImageViewHeight = 1.0;
            if (m_imageViewRect.Height > 0)
            {
                pimageHeightToImageViewHeight = (1.0 * m_image1.Height) / m_imageViewRect.Height;
            }

            // top
            int imageAreaToCopyTop;
            imageAreaToCopyTop = (int)
                (ultraPictureBox1.RectangleToClient(rSelectionRect).Y * pimageHeightToImageViewHeight);
            //height
            int imageAreaToCopyHeight;
            imageAreaToCopyHeight = (int)(m_selectionRect.Height * pimageHeightToImageViewHeight);
            // The same normalisation for an upward drag, shifting the top up by the height and
            // making the height positive.
            if (imageAreaToCopyHeight < 0)
            {
                imageAreaToCopyTop += imageAreaToCopyHeight;
                imageAreaToCopyHeight *= -1;
            }

            // source rectangle for crop
            Rectangle sourceRect = new System.Drawing.Rectangle(imageAreaToCopyLeft,
                imageAreaToCopyTop, imageAreaToCopyWidth, imageAreaToCopyHeight);
            System.Drawing.Bitmap bitmap1;

            // A click without a drag gives zero width or height, and then nothing is cropped and
            // nothing is pushed.
            if ((imageAreaToCopyWidth > 0) && (imageAreaToCopyHeight > 0))
            {
                // A new bitmap of the crop size receives the source rectangle drawn 1:1 in pixel
                // units.
                bitmap1 = new System.Drawing.Bitmap(sourceRect.Width, sourceRect.Height);
                System.Drawing.Image image2 = bitmap1;
                System.Drawing.Graphics graphics1 = System.Drawing.Graphics.FromImage(image2);
                Rectangle tmpTo = new System.Drawing.Rectangle(0, 0, sourceRect.Width, sourceRect.Height);
                graphics1.DrawImage(m_image1, tmpTo,
                    sourceRect.X, sourceRect.Y, sourceRect.Width, sourceRect.Height, GraphicsUnit.Pixel);
                graphics1.Dispose();
                // The uncropped image is saved for undo before the cropped one replaces it.
                AddImageToStack(m_unmarkedImage);
                m_image1 = image2;
                AssignImageToPictureControl(m_image1);
                // The picture box is resized because the image dimensions just changed.
                SizePictureControl();
            }
        }


        /// <summary>
        /// Finds where the image appears inside the picture box when scaled to fit with its
        /// proportions kept. With a 400 x 300 display and an 800 x 400 image the image ratio 2.0
        /// beats 1.33, giving 400 x 200 at top 150 - 100 = 50; a 300 x 600 image instead gives 150
        /// x 300 at left 200 - 75 = 125.
        /// </summary>
        private Rectangle CalculateImageViewRect()
        {
            //calculate displayed ratio of width to height (used below)
            double imageRatio = 1.0;
            double controlRatio = 1.0;
            m_image1 = m_unmarkedImage;
            // A zero-sized image keeps both ratios at 1.0, which selects the height-fitting
            // branch.
            if ((m_image1.Width > 0) && (m_image1.Height > 0))
            {
                imageRatio = (1.0 * m_image1.Width) / m_image1.Height;
                Rectangle displayRect = ultraPictureBox1.DisplayRectangle;
                controlRatio = (1.0 * displayRect.Width) /
                (1.0 * ultraPictureBox1.DisplayRectangle.Height);
            }

            // figure out visible rectangle of displayed image within control's allocated space.
            // Since ultraPictureBox is set to MaintainAspectRatio, there is 
            // automatically no extra white space within the control.
            Rectangle displayRectangle = ultraPictureBox1.DisplayRectangle;
            int left = 0;
            int top = 0;
            int width = 0;
            int height = 0;
            if (imageRatio > controlRatio)
            {
                width = displayRectangle.Width;
                height = (int)((1.0 * width * m_image1.Height) / m_image1.Width);
                left = displayRectangle.X;
                top = displayRectangle.Y + (int)((displayRectangle.Height / 2.0) - (height / 2.0));
            }
            else
            {
                height = displayRectangle.Height;
                width = (int)(height * imageRatio);
                top = displayRectangle.Y;

                left = displayRectangle.X + (int)((displayRectangle.Width / 2.0) - (width / 2.0));
            }
            Rectangle imageViewRect = new Rectangle(left, top, width, height);

            return imageViewRect;
        }

        #region new code
        /// <summary>
        /// Size and Zoom preview factor of the picture control
        /// </summary>
        public ZoomPreviewFactor ZoomPreviewFactor
        {
            // Write-only; copies the type, and the percent only for Percent zoom, into this
            // control's own instance instead of keeping the caller's object, then resizes the
            // picture box.
            set
            {
                if (m_zoomFactor != value)
                {
                    m_zoomFactor.PreviewType = value.PreviewType;
                    if (value.PreviewType == EZoomPreviewType.Percent)
                    {
                        m_zoomFactor.Percent = value.Percent;
                    }
                    SizePictureControl();
                }
            }
        }

        /// <summary>
        /// Guards SizePictureControl against re-entry, since changing the picture box's dock or
        /// size raises Resize events that call it again.
        /// </summary>
        private bool m_insideSizing = false;

        /// <summary>
        /// Sizes the control
        /// </summary>
        private void SizePictureControl()
        {
            // we don't need to re-enter here, we were causing massive
            // recursion as the Docked to DockStyle.None, and we Resized the control
            if (m_insideSizing)
                return;
            m_insideSizing = true;
            Exception ex = null;

            // Any exception is caught only to clear the re-entry flag and is then thrown again.
            try
            {
                // new code 9/12
                int nWidth = 10;
                // Fallback 10 x 10 size used when there is no image or the zoom type sets no size.
                int nHeight = 10;

                // Reading Image fills the cached copy as a side effect; the sizes below come from
                // that copy.
                if (this.Image != null)
                {
                    // Without aspect ratio the picture box fills the control and the zoom setting
                    // is ignored.
                    if (!m_maintainAspectRatio)
                    {
                        ultraPictureBox1.Dock = DockStyle.Fill;
                    }
                    else
                    {

                        //Check user zoom setting and set the picture control accordingly
                        switch (m_zoomFactor.PreviewType)
                        {
                            // No zoom fills the control; the refresh happens only when the dock
                            // actually changes.
                            case EZoomPreviewType.None:
                                if (ultraPictureBox1.Dock != DockStyle.Fill)
                                {
                                    ultraPictureBox1.Dock = DockStyle.Fill;
                                    this.Refresh();
                                }
                                break;
                            // Whole document shows the image at pixel size; the control's
                            // AutoScroll supplies scroll bars when it is larger than the view.
                            case EZoomPreviewType.WholeDocument:
                                if (ultraPictureBox1.Dock != DockStyle.None)
                                {
                                    ultraPictureBox1.Dock = DockStyle.None;
                                }

                                //new code 9/12
                                nWidth = this.Image.Width;
                                nHeight = this.Image.Height;

                                break;
                            // Fits the width. For a 600 x 400 control and a 1200 x 1600 image the
                            // height would be 800, taller than the control, so with a 17-pixel
                            // scroll bar the width becomes 583 and the height 1600 * 583 / 1200 =
                            // 777.
                            case EZoomPreviewType.DocumentWidth:
                                if (ultraPictureBox1.Dock != DockStyle.None)
                                {
                                    ultraPictureBox1.Dock = DockStyle.None;
                                }

                                //new code 9/12
                                nWidth = this.Width;
                                nHeight = (this.Image.Height * nWidth) / this.Image.Width;
                                if (nHeight > this.Height)
                                {
                                    nWidth -= SystemInformation.VerticalScrollBarWidth;
                                    nHeight = (this.Image.Height * nWidth) / this.Image.Width;
                                }

                                break;
                            // Fits the height less half a horizontal scroll bar, and narrows by a
                            // vertical bar width when the result is wider than the control.
                            case EZoomPreviewType.DocumentHeight:
                                if (ultraPictureBox1.Dock != DockStyle.None)
                                {
                                    ultraPictureBox1.Dock = DockStyle.None;
                                }

                                //new code 9/12
                                nHeight = this.Height - SystemInformation.HorizontalScrollBarHeight / 2;
                                nWidth = (this.Image.Width * nHeight) / this.Image.Height;
                                if (nWidth > this.Width)
                                {
                                    nWidth -= SystemInformation.VerticalScrollBarWidth;
                                    nHeight = (this.Image.Height * nWidth) / this.Image.Width;
                                }

                                break;
                            // Percent zoom scales both sides with integer division: 150 percent of
                            // 800 x 600 gives 1200 x 900.
                            case EZoomPreviewType.Percent:
                                if (ultraPictureBox1.Dock != DockStyle.None)
                                {
                                    ultraPictureBox1.Dock = DockStyle.None;
                                }

                                //new code 9/12
                                nHeight = (this.Image.Height * m_zoomFactor.Percent) / 100;
                                nWidth = (this.Image.Width * m_zoomFactor.Percent) / 100;

                                break;
                            default:
                                break;
                        }
                    }
                }

                //fill the viewing area with the size & location calculated above
                if (ultraPictureBox1.Dock != DockStyle.Fill)
                {
                    int nLeft = 0;
                    int nTop = 0;
                    // A 300-pixel-tall image in a 400-pixel-tall control gets a top of 50.
                    if (nHeight < this.Height)
                    {
                        nTop = (this.Height - nHeight) / 2;
                        // When the image is wider than the control, a horizontal scroll bar is
                        // expected, and a small top gap is recomputed from the bar height.
                        if (nWidth > this.Width && nTop < SystemInformation.HorizontalScrollBarHeight)
                        {
                            nTop = (SystemInformation.HorizontalScrollBarHeight - nTop) / 2;
                        }
                    }

                    if (nWidth < this.Width)
                    {
                        nLeft = (this.Width - nWidth) / 2;
                        if (nHeight > this.Height && nLeft < SystemInformation.VerticalScrollBarWidth)
                        {
                            nLeft = (SystemInformation.HorizontalScrollBarHeight - nLeft) / 2;
                        }
                    }

                    // The size is applied before the location so centring uses the final box.
                    ultraPictureBox1.Size = new System.Drawing.Size(nWidth, nHeight);                    
                    ultraPictureBox1.Location = new System.Drawing.Point(nLeft, nTop);                    
                }
            }
            catch (Exception e)
            {
                ex = e;
                Console.WriteLine("Error in resizing ImageEditControl rethrowing exception : " + ex.Message);
            }
            // The flag is cleared on both the normal and the exception path so later resizes are
            // not blocked.
            m_insideSizing = false;
            if (ex != null)
                throw ex;
        }
        #endregion new code

        /// <summary>
        /// Starts a selection only when the press lands inside the recorded image rectangle; a
        /// press outside cancels crop mode. The cursor is confined to the image, and the start
        /// point is kept in screen coordinates because the reversible frame is drawn in screen
        /// coordinates.
        /// </summary>
        private void ultraPictureBox1_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left && m_croppingImage)
            {
                Point mousePoint = ultraPictureBox1.PointToClient(System.Windows.Forms.Cursor.Position);
                Rectangle imageViewRect = m_imageViewRect;

                //check that the left mouse button was clicked inside the m_imageViewRect
                if ((mousePoint.X >= imageViewRect.X) && (mousePoint.X <= imageViewRect.Width
                    + imageViewRect.X) && (mousePoint.Y >= imageViewRect.Y)
                    && (mousePoint.Y <= imageViewRect.Height + imageViewRect.Y))
                {
                    m_oldClipRect = Cursor.Clip;
                    Cursor.Clip = ultraPictureBox1.RectangleToScreen(m_imageViewRect);
                    // Clears the previous selection before a new drag begins.
                    m_selectionRect = new Rectangle(0, 0, 0, 0);
                    m_tmpSelectRect.X = Cursor.Position.X;
                    m_tmpSelectRect.Y = Cursor.Position.Y;
                }
                else
                {
                    EndCrop();
                }
            }
        }

        private void ultraPictureBox1_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left && m_croppingImage)
            {
                // Reversible frames are drawn by inverting pixels, so the previous frame is drawn
                // again to erase it before the new one; a zero-sized start has nothing to erase.
                if (Math.Abs(m_tmpSelectRect.Height) > 0 && Math.Abs(m_tmpSelectRect.Width) > 0)
                {
                    ControlPaint.DrawReversibleFrame(m_tmpSelectRect, Color.Transparent, FrameStyle.Dashed);
                }
                // Width and height go negative when dragging up or left; CropImageRect normalises
                // them.
                m_tmpSelectRect.Width = Cursor.Position.X - m_tmpSelectRect.X;
                m_tmpSelectRect.Height = Cursor.Position.Y - m_tmpSelectRect.Y;
                ControlPaint.DrawReversibleFrame(m_tmpSelectRect, Color.Transparent, FrameStyle.Dashed);
            }
        }

        /// <summary>
        /// Erases the last frame, stores the finished selection, releases the cursor clip, performs
        /// the crop and leaves crop mode with the old cursor restored.
        /// </summary>
        private void ultraPictureBox1_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left && m_croppingImage)
            {
                if (Math.Abs(m_tmpSelectRect.Height) > 0 && Math.Abs(m_tmpSelectRect.Width) > 0)
                {
                    ControlPaint.DrawReversibleFrame(m_tmpSelectRect, Color.Transparent, FrameStyle.Dashed);
                }
                m_selectionRect = new Rectangle(m_tmpSelectRect.X, m_tmpSelectRect.Y
                    , m_tmpSelectRect.Width, m_tmpSelectRect.Height);

                //reset temp selection rect
                m_tmpSelectRect = new Rectangle(0, 0, 0, 0);
                System.Windows.Forms.Cursor.Clip = m_oldClipRect;

                //copy selected region from image into the view
                CropImageRect();
                m_croppingImage = false;

                Cursor = m_oldCursor;
            }
            // Releasing any other button while in crop mode cancels it; after a left-button crop
            // the flag is already false.
            if (m_croppingImage)
            {
                EndCrop();
            }
        }

        /// <summary>
        /// On load the picture box takes the stored aspect-ratio setting and never scales the image
        /// itself.
        /// </summary>
        private void ImageEditor_Load(object sender, EventArgs e)
        {
            ultraPictureBox1.MaintainAspectRatio = m_maintainAspectRatio;
            ultraPictureBox1.ScaleImage = Infragistics.Win.ScaleImage.Never;
        }

        public void SetOriginalImage(System.Drawing.Image newImage, bool maintainAspectRatio)
        {
            // Same as the three-argument form with no watermark.
            SetOriginalImage(newImage, maintainAspectRatio, null);
        }

        /// <summary>
        /// Replaces the baseline image and empties the undo stack; the picture box is hidden while
        /// the image and its size change and shown again at the end.
        /// </summary>
        public void SetOriginalImage(System.Drawing.Image newImage, bool maintainAspectRatio, string waterMark)
        {
            m_imageStack.Clear();
            m_maintainAspectRatio = maintainAspectRatio;
            ultraPictureBox1.MaintainAspectRatio = maintainAspectRatio;
            ultraPictureBox1.Visible = false;
            if (!maintainAspectRatio)
            {
                m_originalImage = newImage;

                // Without aspect ratio the caller's object itself becomes the original and a clone
                // is shown, so edits do not reach the caller's image.
                AssignImageToPictureControl((System.Drawing.Image)m_originalImage.Clone());

                // Assigning above used the previous watermark string; this setter re-renders only
                // if the new string differs.
                WaterMark = waterMark;
            }
            else
            {
                // With aspect ratio a drawn copy is used, and the previous working image is
                // disposed unless it is the previous original.
                Image img = CreateNewImage(newImage);
                if (m_unmarkedImage != null && m_unmarkedImage != m_originalImage)
                {
                    m_unmarkedImage.Dispose();
                }
                // The same copy serves as both original and current image until the next edit.
                m_originalImage = img;
                AssignImageToPictureControl(img);
                WaterMark = waterMark;
            }
            SizePictureControl();
            ultraPictureBox1.Visible = true;
        }

        /// <summary>
        /// Restores the last saved image, or a clone of the original when the stack is empty. The
        /// image being replaced is not kept, so an undone step cannot be redone.
        /// </summary>
        public void UndoChange()
        {
            System.Drawing.Image img = m_imageStack.Pop();
            if (img == null && m_originalImage != null)
            {
                img = (System.Drawing.Image)m_originalImage.Clone();
            }

            // Once nothing is left to undo the picture box goes back to the aspect-ratio setting
            // chosen in SetOriginalImage.
            if (this.m_imageStack.Count == 0)
            {
                ultraPictureBox1.MaintainAspectRatio = m_maintainAspectRatio;
            }

            this.AssignImageToPictureControl(img);
        }

        /// <summary>
        /// Pushes a saved image, first dropping the oldest when the stack is full. With entries A
        /// (oldest) to H, the loop pops H to B, the clear discards A, B to H are pushed back in
        /// order and the new image lands on top, leaving eight.
        /// </summary>
        private void AddImageToStack(System.Drawing.Image imageToAdd)
        {
            if (m_imageStack.Count >= UNDO_STACK_SIZE)
            {
                System.Drawing.Image[] imgs = new System.Drawing.Image[UNDO_STACK_SIZE - 1];

                int i = 0;
                for (i = 0; i < imgs.Length; i++)
                {
                    imgs[i] = m_imageStack.Pop();
                }

                m_imageStack.Clear();

                for (i = imgs.Length - 1; i >= 0; i--)
                {
                    m_imageStack.Push(imgs[i]);
                }
            }

            m_imageStack.Push(imageToAdd);
            // Any saved edit forces the picture box to keep proportions.
            ultraPictureBox1.MaintainAspectRatio = true;
        }

        /// <summary>
        /// Drops every saved image and shows the original object itself, not a clone, with the
        /// initial aspect-ratio setting.
        /// </summary>
        public void UndoAll()
        {
            m_imageStack.Clear();
            ultraPictureBox1.MaintainAspectRatio = m_maintainAspectRatio;
            this.AssignImageToPictureControl(m_originalImage);
        }

        private void ImageEditor_Resize(object sender, EventArgs e)
        {
            // Every resize of the control recomputes the picture box layout.
            SizePictureControl();
        }

        private void ultraPictureBox1_DoubleClick(object sender, EventArgs e)
        {
            // Forwards the picture box's double click as this control's own.
            this.OnDoubleClick(e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes the static settings handler added in the constructor so the settings
                // manager stops referencing this control.
                DCSettingsManager.DCSettingsChangedEvent -= new DCSettingsManager.DCSettingChanged(DCSettingsManager_DCSettingsChangedEvent);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraPictureBox1 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.SuspendLayout();
            // 
            // ultraPictureBox1
            // 
            this.ultraPictureBox1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ultraPictureBox1.BorderShadowColor = System.Drawing.Color.Empty;
            this.ultraPictureBox1.Location = new System.Drawing.Point(3, 3);
            this.ultraPictureBox1.Name = "ultraPictureBox1";
            this.ultraPictureBox1.Size = new System.Drawing.Size(132, 130);
            this.ultraPictureBox1.TabIndex = 0;
            this.ultraPictureBox1.DoubleClick += new System.EventHandler(this.ultraPictureBox1_DoubleClick);
            this.ultraPictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ultraPictureBox1_MouseUp);
            this.ultraPictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ultraPictureBox1_MouseDown);
            this.ultraPictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ultraPictureBox1_MouseMove);
            // 
            // ImageEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.ultraPictureBox1);
            this.Name = "ImageEditor";
            this.Load += new System.EventHandler(this.ImageEditor_Load);
            this.Resize += new System.EventHandler(this.ImageEditor_Resize);
            this.ResumeLayout(false);
        }

    }
}
