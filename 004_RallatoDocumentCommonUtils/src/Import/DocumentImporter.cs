/*
 * Imports documents into a DocumentManager from the clipboard, from files on disk, from in-memory
 * images or from a patient's picture. Most entry points first check the image-edit permission.
 * Clipboard file drops and disk files go through FromFile, which classifies each file by
 * extension: office and text formats become OLE documents one file at a time, while images are
 * collected and stored together as one image document. In-memory images are written to temporary
 * files by ConvertImageListToFileList and passed to FormImageFileList. When an entity is given,
 * the new attachment is keyed to it and the document info form decides between success and cancel;
 * the attachment from the latest successful step is kept for LastImportedAttachment.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using System.Drawing;


using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.Common.Documents;
using Rallato.Customizer;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Imaging;

namespace Rallato.Document.CommonUtils.Import
{
	public class DocumentImporter
	{
        #region Constants
        private const int THUMBNAIL_DATA_PROPID = 0x501B;
        /// <summary>
        /// Bounding box, in pixels, that in-memory images wider or taller than 4000 pixels are
        /// resized into when downgrading is chosen.
        /// </summary>
        private const int MAX_SIZE_OF_DISPLAYIMAGE = 2000;
        #endregion
		#region Private Variables
        /// <summary>
        /// Set to the created attachment on success and to null on a failed or canceled creation by
        /// FromText, FromFile and FormImageFileList; left untouched when a call stops before that
        /// step, such as when permission is denied or an exception is thrown early.
        /// </summary>
        private DCDocumentAttachment m_lastAttachment = null;
		#endregion

        #region Public Properties
        public DCDocumentAttachment LastImportedAttachment
        {
            get { return m_lastAttachment; }
        }
        #endregion

		#region Public Methods

        #region Clipboard


        /// <summary>
        /// Imports a file from the clipboard
        /// </summary>
        /// <param name="man"></param>
        /// <returns></returns>
        public EImportDocumentResult FromClipboard(DocumentManager man)
        {
            return FromClipboard(man, null);
        }

        /// <summary>
        /// Checks to determine if the clipboard contains a valid object type that DC can handle
        /// </summary>
        /// <returns></returns>
        public bool IsClipboardValid()
        {
            // The checks run in order bitmap, text, file drop, and the first kind present alone
            // decides the answer; a drop list that sits beside text is judged only by the text
            // formats.
            bool result = false;

            IDataObject data = Clipboard.GetDataObject();
            if (data.GetDataPresent(DataFormats.Bitmap))
            {
                result = true;
            }
            else if (data.GetDataPresent(DataFormats.Text))
            {
                if (Clipboard.ContainsText(TextDataFormat.Rtf) ||
                    Clipboard.ContainsText(TextDataFormat.Html) ||
                    Clipboard.ContainsText(TextDataFormat.CommaSeparatedValue) ||
                    Clipboard.ContainsText(TextDataFormat.UnicodeText) ||
                    Clipboard.ContainsText(TextDataFormat.Text))
                {
                    result = true;
                }
            }
            else if (data.GetDataPresent(DataFormats.FileDrop))
            {
                StringCollection scFiles = Clipboard.GetFileDropList();
                if (scFiles != null && scFiles.Count > 0)
                {
                    // One supported file is enough to make the clipboard valid; a drop holding
                    // only "notes.HTM" maps to Undefined and gives false.
                    foreach (string fileName in scFiles)
                    {
                        EDocumentFormat format = DocumentImportDialog.GetDocumentFormat(fileName);
                        switch (format)
                        {
                            case EDocumentFormat.Image:
                            case EDocumentFormat.Text:
                            case EDocumentFormat.Rtf:
                            case EDocumentFormat.Xml:
                            case EDocumentFormat.Html:
                            case EDocumentFormat.Pdf:
                            case EDocumentFormat.WordDoc:
                            case EDocumentFormat.ExcelDoc:
                            case EDocumentFormat.PowerPointDoc:
                                result = true;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Determines if an attachment is created, and if so what type it is, and calls the appropriate version of this method.
        /// </summary>
        /// <param name="man"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        public EImportDocumentResult FromClipboard(DocumentManager man, IDocumentAttachmentEntity entity)
        {

            // Stays Failure when the permission check fails or when the clipboard holds no format
            // handled below.
            EImportDocumentResult result = EImportDocumentResult.Failure;

            if (Password.CheckRights(Password.EPermission.IMAGE_EDIT))
            {
                // The file drop list is tested before text and bitmaps here, which is the reverse
                // of the order IsClipboardValid uses.
                StringCollection scFiles = Clipboard.GetFileDropList();
                if (scFiles != null && scFiles.Count > 0)
                {
                    foreach (string fileName in scFiles)
                    {
                        // Each dropped file is imported on its own, not as a patient picture, and
                        // result keeps the outcome of the last file processed.
                        result = FromFile(man, entity, fileName, false);
                    }
                }
                else
                {
                    IDataObject data = Clipboard.GetDataObject();
                    data.GetFormats();

                    // Text subformats are tried as RTF, HTML, CSV, Unicode, then plain; CSV is
                    // stored with the ExcelDoc format, and text matching none of the five falls
                    // through to Failure.
                    if (data.GetDataPresent(DataFormats.Text))
                    {
                        if (Clipboard.ContainsText(TextDataFormat.Rtf))
                        {
                            string strText = Clipboard.GetText(TextDataFormat.Rtf);
                            return FromText(man, entity, strText, EDocumentFormat.Rtf);
                        }
                        else if (Clipboard.ContainsText(TextDataFormat.Html))
                        {
                            return FromText(man, entity, Clipboard.GetText(TextDataFormat.Html), EDocumentFormat.Html);
                        }
                        else if (Clipboard.ContainsText(TextDataFormat.CommaSeparatedValue))
                        {
                            return FromText(man, entity, Clipboard.GetText(TextDataFormat.CommaSeparatedValue), EDocumentFormat.ExcelDoc);
                        }
                        else if (Clipboard.ContainsText(TextDataFormat.UnicodeText))
                        {
                            // GetData returns an object; FromText turns it into a string with an
                            // "as" cast before writing it out.
                            return FromText(man, entity, data.GetData(TextDataFormat.UnicodeText.ToString()), EDocumentFormat.Text);
                        }
                        else if (Clipboard.ContainsText(TextDataFormat.Text))
                        {
                            return FromText(man, entity, data.GetData(TextDataFormat.Text.ToString()), EDocumentFormat.Text);
                        }
                    }
                    else if (data.GetDataPresent(DataFormats.Bitmap))
                    {
                        List<Image> images = new List<Image>();
                        // A single bitmap is wrapped in a one-item list so it goes down the same
                        // path as other in-memory images, which saves it to a temporary file.
                        images.Add(data.GetData(DataFormats.Bitmap) as Image);
                        return FromImageList(man, entity, images);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Imports from the clipboard and creates a text/html/rtf/xml/csv document.
        /// </summary>
        /// <param name="man"></param>
        /// <param name="entity"></param>
        /// <param name="obj"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public EImportDocumentResult FromText(DocumentManager man, IDocumentAttachmentEntity entity,
            object obj, EDocumentFormat format)
        {
            EImportDocumentResult result = EImportDocumentResult.Failure;

            string tempFile = "";

            try
            {
                // CreateNewOLEDocument takes a path, so the text is first written to a temporary
                // file; the second try block below deletes it whatever the outcome.
                tempFile = Path.GetTempFileName();
                File.WriteAllText(tempFile, obj as string);

                DCDocumentAttachment dca;

                DBOpResult dbOpResult;

                if (entity == null)
                {
                    // With no entity, a Created or Resurrected result counts as success at once
                    // and no info form is shown.
                    dbOpResult = man.CreateNewOLEDocument(tempFile, format, out dca);
                    if (dbOpResult.Result == EDBResult.Created || dbOpResult.Result == EDBResult.Resurrected)
                    {
                        result = EImportDocumentResult.Success;
                    }
                }
                else
                {
                    dbOpResult = man.CreateNewOLEDocument(tempFile, format, entity.AttachmentKey, out dca);

                    if (dbOpResult.Result == EDBResult.Created || dbOpResult.Result == EDBResult.Resurrected)
                    {
                        // The document already exists when the form opens; OK gives Success,
                        // Cancel gives UserCanceled and any other result gives Failure.
                        DialogResult infoResult = DocumentInfoForm.Launch(dca, man, true);
                        if (infoResult == DialogResult.OK)
                        {
                            result = EImportDocumentResult.Success;
                        }
                        else if (infoResult == DialogResult.Cancel)
                        {
                            result = EImportDocumentResult.UserCanceled;
                        }
                        else
                        {
                            result = EImportDocumentResult.Failure;
                        }
                    }
                }

                if (result == EImportDocumentResult.Success)
                {
                    m_lastAttachment = dca;
                }
                else
                {
                    m_lastAttachment = null;
                }
            }
            catch
            {
                // Any exception is swallowed: result stays Failure and, if the throw came before
                // the outcome was recorded, m_lastAttachment keeps its earlier value.
                Console.WriteLine("Error trying to Import from Clipboard");
            }

            // Cleanup has its own try so that a failed delete cannot change the result already
            // computed.
            try
            {
                // tempFile is still "" only when GetTempFileName itself threw, so there is nothing
                // to delete.
                if (tempFile != "")
                {
                    File.Delete(tempFile);
                }
            }
            catch
            {
                Console.WriteLine("Error trying to remove temporary file after Import from Clipboard");
            }

            return result;
        }

        #endregion

        #region File
        /// <summary>
        /// Imports a file from the file system into the document center
        /// </summary>
        /// <param name="man"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        public EImportDocumentResult FromFile(DocumentManager man, IDocumentAttachmentEntity entity)
        {
            // An empty file name tells the main overload to ask the user with the file dialog.
            return this.FromFile(man, entity, "", false);
        }

        /// <summary>
        /// Imports a file from the file system into the document center
        /// </summary>
        /// <param name="man"></param>
        /// <returns></returns>
        public EImportDocumentResult FromFile(DocumentManager man)
        {
            return this.FromFile(man, null, "", false);
        }

        /// <summary>
        /// Imports a file from the file system into the document center
        /// </summary>
        /// <param name="man"></param>
        /// <param name="entity"></param>
        /// <param name="filename"></param>
        /// <param name="patPict"></param>
        /// <returns></returns>
        public EImportDocumentResult FromFile(DocumentManager man, IDocumentAttachmentEntity entity, string filename, bool patPict)
        {
            // Returned unchanged when the image-edit permission is missing; events are then never
            // suspended.
            EImportDocumentResult result = EImportDocumentResult.Failure;
            if (Password.CheckRights(Password.EPermission.IMAGE_EDIT))
            {
                // SuspendEvents is matched by ResumeEvents on both exits below: the early cancel
                // return and the shared path after the catch.
                man.SuspendEvents();
                try
                {

                    string[] fileNames;
                    if (filename != "")
                    {
                        fileNames = new string[] { filename };
                    }
                    else
                    {
                        // The dialog offers the combined image and OLE filter and allows only a
                        // single file to be picked.
                        fileNames = DocumentImportDialog.GetFileList(EImportableFileTypes.ImageAndOleTypes, false);
                    }

                    if (fileNames.Length == 0)
                    {
                        man.ResumeEvents();
                        // Events must be resumed here because this return skips the ResumeEvents
                        // call at the end.
                        return EImportDocumentResult.UserCanceled;
                    }

                    List<string> images = new List<string>();

                    foreach (string fileName in fileNames)
                    {
                        EDocumentFormat format = DocumentImportDialog.GetDocumentFormat(fileName);
                        switch (format)
                        {
                            case EDocumentFormat.Undefined:
                            default:
                                // Unsupported files are reported and skipped; result keeps
                                // whatever value it already had.
                                MessageBox.Show("The file \"" + fileName + "\" is in an unknown or unsupported file format\nThe document cannot be added.");
                                break;
                            case EDocumentFormat.Image:
                                FileInfo fi = new FileInfo(fileName);
                                // Image files of 8,000,000 bytes or more consult the downgrade
                                // setting; with Ask, the form is shown for every such file.
                                if (fi.Length >= 8000000)
                                {
                                    EDowngrageImageResolution imgResult = DCSettingsManager.DowngrageImageResolution;
                                    if (imgResult == EDowngrageImageResolution.Ask)
                                    {
                                        imgResult = DowngradeImageResolutionForm.Launch();
                                    }

                                    if (imgResult == EDowngrageImageResolution.DowngradeImage)
                                    {
                                        // The display-sized copy is re-saved to a temporary file
                                        // with the configured compression, and the original path
                                        // is used instead if that save fails.
                                        Image startimg = SafeLoadDisplayImage(fileName);
                                        string tempFileName = Path.GetTempFileName();

                                        if (SaveImageWithDocumentCenterCompressionSettings(tempFileName, startimg))
                                        {
                                            images.Add(tempFileName);
                                        }
                                        else
                                        {
                                            images.Add(fileName);
                                        }
                                    }
                                    else
                                    {
                                        images.Add(fileName);
                                    }
                                }
                                else
                                {
                                    images.Add(fileName);
                                }
                                break;
                            case EDocumentFormat.Pdf:
                            case EDocumentFormat.WordDoc:
                            case EDocumentFormat.ExcelDoc:
                            case EDocumentFormat.PowerPointDoc:
                            case EDocumentFormat.Text:
                            case EDocumentFormat.Html:
                            case EDocumentFormat.Xml:
                            case EDocumentFormat.Rtf:
                                {
                                    DCDocumentAttachment dca;

                                    DBOpResult dbOpResult;


                                    // OLE formats are created immediately, one document per file,
                                    // unlike images, which are gathered and stored together after
                                    // the loop.
                                    if (entity == null)
                                    {
                                        dbOpResult = man.CreateNewOLEDocument(fileName, format, out dca);
                                        if (dbOpResult.Result == EDBResult.Created || dbOpResult.Result == EDBResult.Resurrected)
                                        {
                                            result = EImportDocumentResult.Success;
                                        }
                                    }
                                    else
                                    {
                                        dbOpResult = man.CreateNewOLEDocument(fileName, format, entity.AttachmentKey, out dca);

                                        if (dbOpResult.Result == EDBResult.Created || dbOpResult.Result == EDBResult.Resurrected)
                                        {
                                            DialogResult infoResult = DocumentInfoForm.Launch(dca, man, true);
                                            if (infoResult == DialogResult.OK)
                                            {
                                                result = EImportDocumentResult.Success;
                                            }
                                            else if (infoResult == DialogResult.Cancel)
                                            {
                                                result = EImportDocumentResult.UserCanceled;
                                            }
                                            else
                                            {
                                                result = EImportDocumentResult.Failure;
                                            }
                                        }
                                    }

                                    if (result == EImportDocumentResult.Success)
                                    {
                                        m_lastAttachment = dca;
                                    }
                                    else
                                    {
                                        m_lastAttachment = null;
                                    }
                                }
                                break;
                        }
                    }

                    // All gathered images become one image document whose category is the first
                    // category, or the first valid one named "Patient Picture" when patPict is set
                    // and such a category exists.
                    if (images.Count > 0)
                    {
                        DCDocumentCategory category = man.FirstCategory;
                        if (patPict)
                        {
                            foreach (DCDocumentCategory cat in man.Categories)
                            {
                                if (cat.IsValid && (cat.Name == "Patient Picture"))
                                {
                                    category = cat;
                                    break;
                                }
                            }
                        }

                        DCDocumentAttachment dca;

                        DBOpResult dbOpResult;

                        if (entity == null)
                        {
                            dbOpResult = man.CreateUnfiledImageDocument(images, category, out dca);
                        }
                        else
                        {
                            dbOpResult = man.CreateNewImageDocument(images, entity.AttachmentKey, category, out dca);
                        }

                        // Without an entity the database result alone decides success; with an
                        // entity, a successful creation still depends on the info form's answer.
                        if (entity == null)
                        {
                            if (dbOpResult.Result == EDBResult.Created || dbOpResult.Result == EDBResult.Resurrected)
                            {
                                result = EImportDocumentResult.Success;
                            }
                            else
                            {
                                result = EImportDocumentResult.Failure;
                            }
                        }
                        else if (dbOpResult.Result == EDBResult.Created || dbOpResult.Result == EDBResult.Resurrected)
                        {
                            DialogResult infoResult = DocumentInfoForm.Launch(dca, man, true);
                            if (infoResult == DialogResult.OK)
                            {
                                result = EImportDocumentResult.Success;
                            }
                            else if (infoResult == DialogResult.Cancel)
                            {
                                result = EImportDocumentResult.UserCanceled;
                            }
                            else
                            {
                                result = EImportDocumentResult.Failure;
                            }
                        }

                        if (result == EImportDocumentResult.Success)
                        {
                            m_lastAttachment = dca;
                        }
                        else
                        {
                            m_lastAttachment = null;
                        }
                    }
                }
                catch (Exception e)
                {
                    // The exception is logged and reported, and result keeps the value set before
                    // the throw.
                    Console.WriteLine("Unable to import from file. :" + e.Message);
                    MessageBox.Show("Error importing from file.");
                }
                man.ResumeEvents();
                return result;
            }
            else
            {
                return result;
            }
        }
        #endregion

        #region Image Import
        public EImportDocumentResult FromImageList(DocumentManager man, List<Image> images)
        {
            // Uses no entity and the default category rather than the patient-picture category.
            return FromImageList(man, null, images, false);
        }

        /// <summary>
        /// Import a list of images from memory
        /// </summary>
        /// <param name="man"></param>
        /// <param name="entity"></param>
        /// <param name="images"></param>
        /// <returns></returns>
        public EImportDocumentResult FromImageList(DocumentManager man, IDocumentAttachmentEntity entity,
            List<Image> images)
        {
            return FromImageList(man, entity, images, false);
        }

        /// <summary>
        /// Import a image files
        /// </summary>
        /// <param name="man"></param>
        /// <param name="entity"></param>
        /// <param name="fileNames"></param>
        /// <param name="isPatientPict"></param>
        /// <returns></returns>
        public EImportDocumentResult FormImageFileList(DocumentManager man, IDocumentAttachmentEntity entity,
            List<string> fileNames, bool isPatientPict)
        {
            // Stays Failure when permission is missing; events are suspended only after the check
            // passes.
            EImportDocumentResult result = EImportDocumentResult.Failure;

            //check image edit permission
            if (Password.CheckRights(Password.EPermission.IMAGE_EDIT))
            {
                man.SuspendEvents();

                try
                {
                    // The category is used only on the entity path below; unfiled images are
                    // created without one.
                    DCDocumentCategory category = GetDefaultCategory(man, isPatientPict);

                    if (entity != null)
                    {
                        //created an attachment with several images (the list will serve as one document

                        DCDocumentAttachment documentAttachment;
                        DBOpResult dbOpResult;

                        // With an entity, every file goes into a single document keyed to that
                        // entity.
                        dbOpResult = man.CreateNewImageDocument(fileNames, entity.AttachmentKey, category, out documentAttachment);
                        if (dbOpResult.Result == EDBResult.Created || dbOpResult.Result == EDBResult.Resurrected)
                        {
                            DialogResult dr = DocumentInfoForm.Launch(documentAttachment, man, true);
                            if (dr == DialogResult.OK)
                            {
                                result = EImportDocumentResult.Success;
                                m_lastAttachment = documentAttachment;
                            }
                            else
                            {
                                if (dr == DialogResult.Cancel)
                                {
                                    result = EImportDocumentResult.UserCanceled;
                                }
                                else
                                {
                                    result = EImportDocumentResult.Failure;
                                }
                                m_lastAttachment = null;
                            }
                        }
                    }
                    else
                    {
                        // Starts as Success and is lowered by any failed file while the loop still
                        // goes on with the rest. Files A (ok) then B (failed) give Failure with
                        // m_lastAttachment null; A (failed) then B (ok) give Failure with
                        // m_lastAttachment set to B's attachment.
                        result = EImportDocumentResult.Success;
                        foreach (string fileName in fileNames)
                        {
                            DCDocumentAttachment documentAttachment;
                            DBOpResult dbOpResult;
                            // Without an entity, each file becomes its own unfiled image document.
                            dbOpResult = man.CreateUnfiledImageDocument(fileName, out documentAttachment);
                            if (dbOpResult.Result != EDBResult.Created && dbOpResult.Result != EDBResult.Resurrected)
                            {
                                result = EImportDocumentResult.Failure;
                                m_lastAttachment = null;
                            }
                            else
                            {
                                m_lastAttachment = documentAttachment;
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    // An exception ends the loop early, and result keeps its value from the files
                    // already processed.
                    Console.WriteLine("Unable to import from images. :" + e.Message);
                    MessageBox.Show("Error importing images.");
                }
                man.ResumeEvents();
            }

            return result;

        }

        /// <summary>
        /// Returns the first valid category named exactly "Patient Picture" when asked to,
        /// otherwise man.FirstCategory, which is also the fallback when no such category exists.
        /// </summary>
        private DCDocumentCategory GetDefaultCategory(DocumentManager man, bool usePatPictCategory)
        {
            DCDocumentCategory category = man.FirstCategory;
            if (usePatPictCategory)
            {
                foreach (DCDocumentCategory cat in man.Categories)
                {
                    if (cat.IsValid && (cat.Name == "Patient Picture"))
                    {
                        category = cat;
                        break;
                    }
                }
            }
            return category;
        }

        /// <summary>
        /// Private method for import an image list into the document center.
        /// </summary>
        /// <param name="man"></param>
        /// <param name="entity"></param>
        /// <param name="images"></param>
        /// <param name="isPatientPict"></param>
        /// <returns></returns>
        private EImportDocumentResult FromImageList(DocumentManager man, IDocumentAttachmentEntity entity,
            List<Image> images, bool isPatientPict)
        {
            // FormImageFileList handles its own errors, so this catch mainly covers failures while
            // writing the temporary files, which turn into Failure.
            try
            {
                List<string> fileNames = ConvertImageListToFileList(images);

                return FormImageFileList(man, entity, fileNames, isPatientPict);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error creating attachment from image list : ", e);
            }

            return EImportDocumentResult.Failure;
        }

        /// <summary>
        /// Converts an image list into a list of (temp) image files
        /// </summary>
        /// <param name="images"></param>
        /// <returns></returns>
        private List<string> ConvertImageListToFileList(List<Image> images)
        {
            // Produces one temporary file per input image in the same order, so the list matches
            // the input image for image.
            List<string> fileNames = new List<string>();

            // The setting is read once, and Ask prompts at most once per call, at the first image
            // wider or taller than 4000 pixels. For images of 5000x3000, 1000x800 and 4500x4500,
            // the prompt appears at the first; if downgrading is chosen, the first and third are
            // resized within 2000x2000 and the second is saved as it is.
            EDowngrageImageResolution downsampleImg = DCSettingsManager.DowngrageImageResolution;
            bool hasAsked = false;

            foreach (Image img in images)
            {
                string tempFileName = Path.GetTempFileName();
                Image imgScaled = img;
                if ((img.Width > 4000) || (img.Height > 4000))
                {
                    if (!hasAsked)
                    {
                        hasAsked = true;
                        if (downsampleImg == EDowngrageImageResolution.Ask)
                        {
                            downsampleImg = DowngradeImageResolutionForm.Launch();
                        }
                    }

                    if (downsampleImg == EDowngrageImageResolution.DowngradeImage)
                    {
                        // When downgrading is refused, large images keep their full size and
                        // imgScaled stays the original image.
                        imgScaled = ImageFilters.ResizeImageMaintainAspectRatio(img, MAX_SIZE_OF_DISPLAYIMAGE, MAX_SIZE_OF_DISPLAYIMAGE);
                    }
                }
                SaveImageWithDocumentCenterCompressionSettings(tempFileName, imgScaled);
                fileNames.Add(tempFileName);
            }
            return fileNames;
        }
        #endregion

        /// <summary>
        /// Imports the current patients picture
        /// </summary>
        /// <param name="man"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        public EImportDocumentResult FromPatientPicture(DocumentManager man, Patient entity)
        {
            // Stays UserCanceled when the patient is null or invalid or has no picture, so these
            // cases are not reported as failures.
            EImportDocumentResult result = EImportDocumentResult.UserCanceled;

            if (entity != null)
            {
                if (entity.IsValid)
                {
                    Image image = entity.GetPatientPicture();

                    if (image == null)
                    {
                        MessageBox.Show("A Patient Picture cannot be found for the current patient", "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        List<Image> images = new List<Image>();
                        images.Add(image);
                        // Passing true selects the patient-picture category, and the patient is
                        // cast to serve as the attachment entity that the picture is keyed to.
                        result = FromImageList(man, (IDocumentAttachmentEntity)entity, images, true);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The three image helpers pass their arguments straight to ImageImporter.
        /// </summary>
        public static Image SafeLoadImage(string fileName)
        {
            return ImageImporter.SafeLoadImage(fileName); 
        }

        public static Image SafeLoadDisplayImage(string fileName)
        {
            return ImageImporter.SafeLoadDisplayImage(fileName);
        }

        public static Image SafeGetThumbnailFromFile(string fileName, int Width, int Height)
        {
            return  ImageImporter.SafeGetThumbnailFromFile(fileName, Width, Height);
        }

        /// <summary>
        /// Lossless compression saves as PNG and any other setting as JPEG; the setting's integer
        /// value is also passed to ImageExporter as its compression argument.
        /// </summary>
        public static bool SaveImageWithDocumentCenterCompressionSettings(string fileName, Image i)
        {
            System.Drawing.Imaging.ImageFormat format = System.Drawing.Imaging.ImageFormat.Jpeg;
            if (DCSettingsManager.ImageCompression == EImageCompression.Lossless)
            {
                format = System.Drawing.Imaging.ImageFormat.Png;
            }
            try
            {   
              ImageExporter.SaveToFile(fileName, i, format, (int)DCSettingsManager.ImageCompression); 
                return true;
            }
            catch (Exception ex)
            {
                // Save errors are only logged; the false return lets callers fall back, as
                // FromFile does by keeping the original file.
                Console.WriteLine("Error saving intermedate image : " + ex.Message);
            }
            return false;
        }
		#endregion
    }
}
