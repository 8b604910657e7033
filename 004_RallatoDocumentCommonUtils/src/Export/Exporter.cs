/*
 * Exports documents to files the user picks. Image documents are written page by page as BMP, JPEG
 * or PNG, office and PDF documents are copied from the file path held by their first page, and
 * text-like documents have the first page's text written out. CopyFilesToDirectory is the
 * interactive entry point: for one document it picks a page range and a target file through
 * dialogs, and for several it asks for a folder and passes each document to SaveToFile. The chosen
 * page range lives in two static fields that SaveToFile and SaveToFileForEAttachment read. It
 * carries over between calls until CopyFilesToDirectory or ClearStaticPages sets it back to -1.
 * SaveToFileForEAttachment writes resized, orientation-marked JPEG pages and reports the outcome
 * as an integer code.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;

using Rallato.Common.Documents;
using Rallato.POAssist.Documents;
using Rallato.POAssist;

using Rallato.Document.CommonUtils.Settings;
using Rallato.Document.CommonUtils.Import;

using Rallato.Shared.Legacy;






namespace Rallato.Document.CommonUtils.Export
{
    /// <summary>
    /// used to export a document and its contents to another file format
    /// </summary>
    public class Exporter
    {
        /// <summary>
        /// Zero-based index of the first page to export. When this and m_topage are both -1, every
        /// page is exported. Being static, it applies to every later export in the process until it
        /// is reset.
        /// </summary>
        static int m_frompage = -1;
        /// <summary>
        /// Zero-based index of the last page to export, inclusive. Example: a range of 2 to 4 in
        /// the page dialog is stored as 1 and 3, so pages two, three and four are written.
        /// </summary>
        static int m_topage = -1;

        /// <summary>
        /// Outcome codes that SaveToFileForEAttachment returns cast to int. Callers see 1 when all
        /// pages were written, 2 for some, 3 for none, and 4 when there was nothing to try.
        /// </summary>
        private enum EAttachReturnType
        {
            keUndefinedEAttachReturn = 0,
            keEAttachSuccessfull = 1,
            keEAttachPartialSuccuss = 2,
            keEAttachFailure = 3,
            keEAttachNoAttachments = 4
        }

        /// <summary>
        /// copy all of the file attachments on the specified dc doc to a new directory
        /// </summary>
        /// <param name="directoryPath"></param>
        /// <param name="docs"></param>
        /// <param name="showCurrentPage"></param>
        /// <param name="currentpage">Current page in document being viewed </param>
        /// <returns></returns>
        public static bool CopyFilesToDirectory(string directoryPath, System.Collections.ArrayList docs, bool showCurrentPage, int currentpage)
        {
            // Without the export permission nothing is shown or written, and the method falls
            // through to return true.
            if (Rallato.Shared.Legacy.Password.CheckRights(
                        Rallato.Shared.Legacy.Password.EPermission.keDocumentsExportData))
            {
                try
                {
                    // Clears any range left over from an earlier export. The fields stay -1 (all
                    // pages) unless a multi-page image document gets a selection below.
                    m_frompage = -1;
                    m_topage = -1;

                    // A single document goes through a Save dialog for its format. This branch
                    // returns true once done, even if the user cancels a dialog.
                    if (docs.Count == 1)
                    {
                        //just view this document one at a time

                        DCDocument doc = docs[0] as DCDocument;
                        // The description seeds the suggested file name, so it is cleaned first.
                        string filename = doc.Description;

                        EDocumentFormat formatType = doc.DocumentFormat;

                        //strip out any illegal filename characters from the description with which we will initialize this field
                        string charsToCheck = " {}[]!@#$%^&*()_+=`~\\|,.<>?/-\"';:";
                        char[] filenameChecker = charsToCheck.ToCharArray();
                        // Removes every occurrence of each listed character one at a time,
                        // including spaces, dots and underscores. Example: "Scan 2, left." becomes
                        // "Scan2left". This set is stricter than the one StripInvalidFileNameChars
                        // uses, which drops only the characters the OS forbids.
                        int index = filename.IndexOfAny(filenameChecker);
                        while (index >= 0)
                        {
                            filename = filename.Remove(index, 1);
                            index = filename.IndexOfAny(filenameChecker);
                        }//remove extra characters
                        SaveFileDialog SFD = new SaveFileDialog();
                        SFD.Title = "Export Document As";
                        SFD.ValidateNames = true;

                        // The initial directory is passed to SaveToFile below, but SaveToFile uses
                        // it only when the file name comes back empty, since the dialog's FileName
                        // is a full path.
                        SFD.InitialDirectory = directoryPath;
                        SFD.FileName = filename;
                        SFD.AddExtension = true;

                        switch (formatType)
                        {
                            case EDocumentFormat.keDocumentImage:
                                {
                                    // The page dialog appears only for images with more than one
                                    // page. A single-page image is exported whole, with the range
                                    // left at -1.
                                    if (doc.DocumentPages.Count > 1)
                                    {
                                        //Selection of the Pages in case of TIFF Document.
                                        //Use Helper From
                                        HelperForms.SelectPagesForm selectPageform = new Rallato.Document.CommonUtils.HelperForms.SelectPagesForm(showCurrentPage, doc.DocumentPages.Count);
                                        if (selectPageform.ShowDialog() != DialogResult.OK)
                                        {
                                            return false;
                                        }
                                        // Any selection other than 1 or 2 leaves both fields at
                                        // -1, so all pages are exported.
                                        switch (selectPageform.Selection)
                                        {
                                            case 1:
                                                {// Current Page
                                                    // SaveToFile compares zero-based page indexes, so
                                                    // currentpage is matched as a zero-based index.
                                                    // Unlike the range case, no -1 is applied here.
                                                    m_topage = currentpage;
                                                    m_frompage = currentpage;
                                                    break;
                                                }
                                            case 2:
                                                {// Range
                                                    // Converts the dialog's one-based page numbers into
                                                    // the zero-based indexes that SaveToFile tests.
                                                    m_topage = selectPageform.ToPage - 1;
                                                    m_frompage = selectPageform.FromPage - 1;
                                                    break;
                                                }
                                        }
                                    }

                                    // The filter order fixes FilterIndex below: 1 is BMP, 2 is
                                    // JPEG and 3 is PNG.
                                    SFD.Filter = "Windows(*.bmp) |*.bmp| JPEG files(*.jpg) |*.jpg| PNG files (*.png) |*.png";
                                    DialogResult dr = SFD.ShowDialog();
                                    // Stays Invalid if FilterIndex is outside 1..3, and SaveToFile
                                    // treats Invalid as JPEG.
                                    EImageExportFormat format = EImageExportFormat.Invalid;
                                    if (dr != DialogResult.OK)
                                    {
                                        // Cancelling leaves the switch without writing anything;
                                        // the method still returns true.
                                        break;
                                    }
                                    else
                                    {
                                        if (SFD.FilterIndex == 1)
                                        {
                                            format = EImageExportFormat.Bmp;
                                        }
                                        else if (SFD.FilterIndex == 2)
                                        {
                                            format = EImageExportFormat.JPeg;
                                        }
                                        else if (SFD.FilterIndex == 3)
                                        {
                                            format = EImageExportFormat.Png;
                                        }
                                    }
                                    // SFD.FileName already holds the user's folder and chosen
                                    // extension. When the image has several pages, SaveToFile
                                    // turns it into one name per page.
                                    SaveToFile(SFD.InitialDirectory, SFD.FileName, doc as DCDocument, format);
                                    break;
                                }

                            case EDocumentFormat.keDocumentPdf:
                            case EDocumentFormat.keDocumentDoc:
                            case EDocumentFormat.keDocumentXls:
                            case EDocumentFormat.keDocumentPpt:
                                {
                                    // This nested switch only chooses the filter text. The outer
                                    // case ensures one of the four formats, so default is not
                                    // reached from here.
                                    switch (formatType)
                                    {
                                        case EDocumentFormat.keDocumentPdf:
                                            SFD.Filter = "PDF (*.pdf) |*.pdf";
                                            break;
                                        case EDocumentFormat.keDocumentDoc:
                                            SFD.Filter = "Word Document(*.doc) |*.doc";
                                            break;
                                        case EDocumentFormat.keDocumentXls:
                                            SFD.Filter = "Microsoft Excel(*.xls) |*.xls";
                                            break;
                                        case EDocumentFormat.keDocumentPpt:
                                            SFD.Filter = "Microsoft PowerPoint(*.ppt) |*.ppt";
                                            break;
                                        default:
                                            SFD.Filter = "";
                                            break;
                                    }

                                    DialogResult dr = SFD.ShowDialog();

                                    if (dr != DialogResult.OK)
                                        break;
                                    string fileName = SFD.FileName;
                                    // For these formats the first page's PageData holds the path
                                    // of the stored file, which is copied byte for byte. File.Copy
                                    // without overwrite throws IOException if the target exists,
                                    // and the outer catch turns that into false.
                                    string sourceFile = (doc.DocumentPages[0] as DCPage).PageData as string;
                                    File.Copy(sourceFile, fileName);
                                    break;
                                }

                            case EDocumentFormat.keDocumentTxt:
                            case EDocumentFormat.keDocumentRtf:
                            case EDocumentFormat.keDocumentXML:
                            case EDocumentFormat.keDocumentHtml:
                                {
                                    // Again only the filter changes; every one of these formats is
                                    // written the same way, as text.
                                    switch (formatType)
                                    {
                                        case EDocumentFormat.keDocumentTxt:
                                            SFD.Filter = "Plain Text (*.txt) |*.txt";
                                            break;
                                        case EDocumentFormat.keDocumentRtf:
                                            SFD.Filter = "Rich Text Format (*.rtf) |*.rtf";
                                            break;
                                        case EDocumentFormat.keDocumentXML:
                                            SFD.Filter = "XML Document (*.xml) |*.xml";
                                            break;
                                        case EDocumentFormat.keDocumentHtml:
                                            SFD.Filter = "Web Page (*.htm, *.html) |*.htm";
                                            break;
                                        default:
                                            SFD.Filter = "";
                                            break;
                                    }

                                    DialogResult dr = SFD.ShowDialog();

                                    if (dr != DialogResult.OK)
                                        break;
                                    // Here PageData holds the document's text itself, not a file
                                    // path.
                                    OutputTextFileAsStream(doc as DCDocument,SFD.FileName);
                                    break;
                                }
                            // Formats not listed export nothing and still return true.
                            default:
                                break;
                        }
                        return true;
                    }


                    //otherwise, if there are multiple documents, launch a multi-select
                    //dialog to choose the directory and file name extension
                    HelperForms.MultiExportForm MEF =
                        new Rallato.Document.CommonUtils.HelperForms.MultiExportForm(
                                Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                    // The folder is chosen in the dialog, starting at the user's personal folder.
                    // File names come from each document's description inside SaveToFile.
                    DialogResult ddr = MEF.ShowDialog();
                    if (ddr == DialogResult.OK)
                    {
                        //iterate through the documents and copy their files over
                        foreach (DCDocument doc in docs)
                        {
                            // An empty file name makes SaveToFile build dir\description.ext
                            // itself. The range fields are -1 here, so every page of an image
                            // document is written, in the image format from settings.
                            Exporter.SaveToFile(MEF.Directory, "", doc, DCSettingsManager.ExportImageFormat);

                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception, including NotImplementedException from SaveToFile for an
                    // unsupported format, stops the export. Files already written before it stay
                    // on disk.
                    Console.WriteLine("Error copying document files to directory: " + e.Message);
                    return false;
                }
            }
            // Reached after the multi-document path whether or not its dialog was confirmed, and
            // also when the permission check fails.
            return true;
        }

        /// <summary>
        /// writes the text held by the first page of the document to a new text file
        /// </summary>
        /// <param name="doc">Document we want to save to file</param>
        /// <param name="destfile">destfile we want to use as the output</param>
        private static void OutputTextFileAsStream(DCDocument doc, string destfile)
        {
            // Reads the first page's PageData as the text to write; later pages are not read.
            string source = (doc.DocumentPages[0] as DCPage).PageData as string;

            // This StreamWriter constructor creates destfile or overwrites it, and writes UTF-8.
            StreamWriter sw = new StreamWriter(destfile);
            sw.Write(source);
            sw.Close();
        }

        #region extracted from2005 code-changes for POA 2008
        /// <summary>
        /// Save the document as the appropriate file format
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="doc"></param>
        public static void SaveToFile(string dir, string fileName, DCDocument doc, EImageExportFormat format)
        {
            // The format defaults to JPEG with ".jpg", so Invalid or an unrecognised format also
            // yields JPEG. A page already in exportImageFormat is copied, any other is converted.
            System.Drawing.Imaging.ImageFormat exportImageFormat = ImageFormat.Jpeg;

            // A non-empty fileName is used as a full path. Only the image branch builds a path
            // when it is empty; the other branches always build one from dir and the description.
            string newFileName = fileName;
            if (doc.DocumentFormat == EDocumentFormat.keDocumentImage)
            {
                // One-based counter of the page being processed. It is used in the page's file
                // name and, minus one, in the range test.
                int nCurrentPage = 0;
                int nPageCount = doc.DocumentPages.Count;
                string imageExtension = ".jpg";
                switch (format)
                {
                    case EImageExportFormat.Bmp:
                        exportImageFormat = ImageFormat.Bmp;
                        imageExtension = ".bmp";
                        break;
                    case EImageExportFormat.Png:
                        exportImageFormat = ImageFormat.Png;
                        imageExtension = ".png";
                        break;
                    default:
                        break;
                }
                //Check if the filename is empty and create a filename out of the directory, the description and the image extension
                if (fileName == "")
                    newFileName = dir + "\\" + StripInvalidFileNameChars(doc.Description) + imageExtension;
                // A single-page image uses the name unchanged; otherwise each page gets its own
                // name below.
                string strPageFileName = newFileName;
                foreach (DCPage pg in doc.DocumentPages)
                {
                    nCurrentPage++;
                    if (nPageCount != 1)
                    {
                        // Drops the last four characters, taking them as a dot and a three-letter
                        // extension, then appends the page position. Example: "C:\Out\scan.jpg"
                        // for a 3-page image gives "scan 1 of 3.jpg", "scan 2 of 3.jpg" and "scan
                        // 3 of 3.jpg". The "of N" counts all pages even when a range limits which
                        // pages are written.
                        strPageFileName = newFileName.Substring(0, newFileName.Length - 4);
                        strPageFileName = String.Format("{0} {1} of {2}{3}", strPageFileName, nCurrentPage, nPageCount, imageExtension);

                    }

                    // With both fields at -1 every page is exported; otherwise the zero-based
                    // index must fall inside the inclusive range. Example: range 1..3 in a 5-page
                    // image writes pages 2, 3 and 4.
                    if ((m_topage == -1 && m_frompage == -1) || ((nCurrentPage - 1) >= m_frompage && (nCurrentPage - 1) <= m_topage))
                    {
                        // The using block disposes the image, releasing the lock that
                        // Image.FromFile holds on the source file.
                        using (Image pageImage = Image.FromFile(pg.PageData as string))
                        {
                            // When the page is already in the requested format, File.Copy keeps
                            // the original bytes; otherwise GDI+ re-encodes the image. File.Copy
                            // throws if the target already exists.
                            if (pageImage.RawFormat.Equals(exportImageFormat))
                                File.Copy(pg.PageData as string, strPageFileName);
                            else
                                pageImage.Save(strPageFileName, exportImageFormat);
                        }
                    }
                }
            }
            else if (doc.DocumentFormat == EDocumentFormat.keDocumentDoc ||
                doc.DocumentFormat == EDocumentFormat.keDocumentPdf ||
                doc.DocumentFormat == EDocumentFormat.keDocumentPpt ||
                doc.DocumentFormat == EDocumentFormat.keDocumentXls ||
                doc.DocumentFormat == EDocumentFormat.keDocumentHtml)
            {
                // Only sets the extension. The write below always targets dir plus the cleaned
                // description and does not use fileName.
                string sourceExtension;
                switch (doc.DocumentFormat)
                {
                    case EDocumentFormat.keDocumentPdf:
                        sourceExtension = ".pdf";
                        break;
                    case EDocumentFormat.keDocumentXls:
                        sourceExtension = ".xls";
                        break;
                    case EDocumentFormat.keDocumentPpt:
                        sourceExtension = ".ppt";
                        break;
                    case EDocumentFormat.keDocumentHtml:
                        sourceExtension = ".html";
                        break;
                    default:
                        sourceExtension = ".doc";
                        break;
                }

                newFileName = dir + "\\" + StripInvalidFileNameChars(doc.Description) + sourceExtension;
                // HTML pages hold their markup as text, so it is written out. The other formats
                // hold a file path, which is copied.
                if (doc.DocumentFormat == EDocumentFormat.keDocumentHtml)
                    OutputTextFileAsStream(doc, newFileName);
                else
                    File.Copy(doc.DocumentPages[0].PageData as string, newFileName);
            }
            else if (doc.DocumentFormat == EDocumentFormat.keDocumentRtf ||
                doc.DocumentFormat == EDocumentFormat.keDocumentTxt ||
                doc.DocumentFormat == EDocumentFormat.keDocumentXML)
            {
                string sourceExtension;
                switch (doc.DocumentFormat)
                {
                    case EDocumentFormat.keDocumentRtf:
                        sourceExtension = ".rtf";
                        break;
                    case EDocumentFormat.keDocumentXML:
                        sourceExtension = ".xml";
                        break;
                    default:
                        sourceExtension = ".txt";
                        break;
                }

                newFileName = dir + "\\" + StripInvalidFileNameChars(doc.Description) + sourceExtension;
                // Text-like formats are written from the first page's text.
                OutputTextFileAsStream(doc, newFileName);
            }
            else
                throw new NotImplementedException("Implementation of Non-specific file type needed");
        }
        #endregion

        /// <summary>
        /// Appends "//" unless the path already ends with it, and returns the result with no other
        /// change.
        /// </summary>
        private static string GetExportFileName(string directoryPath)
        {
            if (!directoryPath.EndsWith("//"))
                directoryPath += "//";

            string exportFileName = directoryPath;
            return exportFileName;
        }

        /// <summary>
        /// create a directory to store a doc
        /// </summary>
        /// <returns></returns>
        public static DirectoryInfo CreateTempDirectory()
        {
            // GetRandomFileName returns only a name, so it is combined with the temp path.
            string tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // Directory.CreateDirectory returns a DirectoryInfo for the new folder, which
            // RemoveTempDirectory takes back to delete.
            return Directory.CreateDirectory(tempPath);
        }

        private static string StripInvalidFileNameChars(string name)
        {
            // Removes only the characters the OS rejects in file names, so spaces and dots stay.
            // Example on Windows: "Scan 2: left?" becomes "Scan 2 left".
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c.ToString(), "");
            return name;
        }

        public static void RemoveTempDirectory(DirectoryInfo dir)
        {
            // The recursive delete removes the folder and everything in it. It throws if the
            // folder does not exist or a file inside is in use.
            Directory.Delete(dir.FullName, true);
        }

        public static void ClearStaticPages()
        {
            // Restores the all-pages default, so a later SaveToFile or SaveToFileForEAttachment
            // call is not limited by a range chosen in an earlier CopyFilesToDirectory call.
            Exporter.m_frompage = -1;
            Exporter.m_topage = -1;
        }

        #region EAttachments save routine

        /// <summary>
        /// For an image document, writes resized JPEG pages named dir\fileName-N.jpg; for a text or
        /// RTF document, writes one file. Returns an EAttachReturnType value as an int. Images are
        /// scaled to fit within maxX by maxY and, when a page has an orientation, marked with its
        /// letter. The static page range applies here as it does in SaveToFile.
        /// </summary>
        public static int SaveToFileForEAttachment(string dir, string fileName, DCDocument doc, int maxX, int maxY)
        {
            string extension = ".jpg";

            int numPages = 0;
            int pagesCreated = 0;

            // Stays 4 if nothing is attempted, for example for an image document with no pages.
            int exportResult = (int)EAttachReturnType.keEAttachNoAttachments;

            // Removes a three-letter extension. Example: "xray.jpg" becomes "xray", while
            // "xray.jpeg" is kept, because its dot is five characters from the end.
            if (fileName.LastIndexOf('.') == fileName.Length - 4)
            {
                fileName = fileName.Remove(fileName.LastIndexOf('.'));
            }
            // Trims all trailing backslashes, then adds exactly one, so "C:\Out\\" and "C:\Out"
            // both become "C:\Out\".
            while (dir.EndsWith("\\"))
            {
                dir = dir.Remove(dir.LastIndexOf('\\'));
            }
            dir += "\\";

            ImageFormat exportImageFormat = ImageFormat.Jpeg;

            if (doc.DocumentFormat == EDocumentFormat.keDocumentImage)
            {
                int pageNumber = 0;

                string tmpString = String.Format("{0}{1}{2}", dir, fileName, extension);
                foreach (DCPage pg in doc.DocumentPages)
                {
                    string pageOrientation = "";
                    // The letter is drawn on the page image; an empty string means no mark is
                    // drawn.
                    switch (pg.Orientation)
                    {
                        case EImageOrientation.Left:
                            pageOrientation = "L";
                            break;
                        case EImageOrientation.Mirror:
                            pageOrientation = "M";
                            break;
                        case EImageOrientation.Right:
                            pageOrientation = "R";
                            break;
                        case EImageOrientation.Inverted:
                            pageOrientation = "I";
                            break;
                        case EImageOrientation.Occlusal:
                            pageOrientation = "O";
                            break;
                        default:
                            pageOrientation = "";
                            break;
                    }

                    numPages++;
                    pageNumber++;
                    // Example: dir "C:\Out\", fileName "xray" and page 2 give "C:\Out\xray-2.jpg".
                    tmpString = String.Format("{0}{1}-{2}{3}", dir, fileName, pageNumber, extension);
                    // pageNumber is one-based and CopyFilesToDirectory stores the range
                    // zero-based, hence the -1.
                    if ((m_topage == -1 && m_frompage == -1) || ((pageNumber - 1) >= m_frompage && (pageNumber - 1) <= m_topage))
                    {
                        // Uses the page's cached image when there is one; otherwise loads the
                        // image from the path in PageData.
                        Image img = pg.CachedImage;
                        if (img == null)
                            img = DocumentImporter.SafeLoadImage(pg.PageData as string);

                        //created image - orientation mark on image  resized image maintaining aspect ratio        
                        Image tmpImage = Imaging.ImageFilters.ResizeImageMaintainAspectRatio(img, maxX, maxY);

                        if (pageOrientation.Length > 0)
                        {
                            // The mark sits at 14/16 of the width and height, in a box 1/16 of
                            // each. Example: an 800 by 600 resized image puts the mark at (700,
                            // 525) in a 50 by 37 box, with integer division dropping the half
                            // pixel.
                            int nHeight = tmpImage.Height * 14 / 16;
                            int nWidth = tmpImage.Width * 14 / 16;

                            int nOrientationWidth = tmpImage.Width / 16;
                            int nOrientationHeight = tmpImage.Height / 16;

                            Rectangle objOrientationRect = new Rectangle(0, 0,
                                                nOrientationWidth,
                                                nOrientationHeight);
                            Point ptOrientationLoc = new Point(nWidth, nHeight);

                            tmpImage =
                                Imaging.ImageExporter.AddOrientationWatermark(tmpImage, pageOrientation, ptOrientationLoc, objOrientationRect);
                        }

                        try
                        {
                            // JPEG compression comes from settings. A failure on one page is
                            // recorded here and the loop goes on with the remaining pages.
                            Rallato.Imaging.ImageExporter.SaveToFile(tmpString, tmpImage, exportImageFormat,
                             (int)DCSettingsManager.ImageCompression);
                            pagesCreated++;
                        }
                        catch (Exception loopException)
                        {
                            exportResult = (int)EAttachReturnType.keEAttachFailure;
                            Console.WriteLine("Unable to export file : " + loopException.Message);
                        }
                    }
                }
            }
            else if (doc.DocumentFormat == EDocumentFormat.keDocumentTxt ||
                doc.DocumentFormat == EDocumentFormat.keDocumentRtf)
            {
                // Text and RTF pages hold their content as text, which is written to one file
                // whose extension depends on the document format.
                string tmpString = dir + fileName + Emailer.GetFormatExtension(doc.DocumentFormat);

                string strtxtfilename = ((doc.DocumentPages[0] as DCPage).PageData as String);
                StreamWriter sw = null;

                try
                {
                    numPages++;

                    sw = new StreamWriter(tmpString);
                    sw.Write(strtxtfilename);
                    pagesCreated++;
                }
                catch (Exception e)
                {
                    exportResult = (int)EAttachReturnType.keEAttachFailure;
                    Console.WriteLine("Unable to export file : " + e.Message);
                }
                finally
                {
                    // Closes the writer even when Write throws, so the file is not left open.
                    if (sw != null)
                        sw.Close();
                }
            }
            else
                throw new NotImplementedException("Implementation of OLE needed");

            // Sets the result from the counts, replacing any value the catch blocks set. Example:
            // 3 pages tried and 2 saved gives 2 (partial success); 0 saved gives 3.
            if (numPages > 0)
            {
                if (numPages == pagesCreated)
                    exportResult = (int)EAttachReturnType.keEAttachSuccessfull;
                else if (pagesCreated > 0)
                    exportResult = (int)EAttachReturnType.keEAttachPartialSuccuss;
                else
                    exportResult = (int)EAttachReturnType.keEAttachFailure;
            }
            return exportResult;
        }
        #endregion EAttachments save routine




    }
}
