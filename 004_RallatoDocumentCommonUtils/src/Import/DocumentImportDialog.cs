/*
 * Shows an open-file dialog for importing, loads the chosen pictures, and classifies file names by
 * extension. GetFileList configures the dialog with a filter from GetFilterString and restores the
 * last folder and filter index remembered for that file-type set in the application settings.
 * After an OK it writes both back. GetImages loads every picked file into memory for the two image
 * entry points. GetDocumentFormat maps a name to a document format, and callers use it to decide
 * how each file is imported.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.IO;

using Rallato.Shared.Nondb;
using Rallato.Shared.Legacy;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.Common.Documents;
using Rallato.Customizer;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.Imaging;

namespace Rallato.Document.CommonUtils.Import
{
    public class DocumentImportDialog
    {
        public static List<Image> GetMultipleImages()
        {
            return GetImages(EImportableFileTypes.ImageFormats, true);
        }

        /// <summary>
        /// Returns null both when loading failed (GetImages yields null) and when the user picked
        /// nothing; with multiselect off, at most one image is loaded.
        /// </summary>
        public static Image GetSingleImage()
        {
            List<Image> images = GetImages(EImportableFileTypes.ImageFormats, false);
            if (images != null)
            {
                if (images.Count > 0)
                {
                    return images[0];
                }
            }
            return null;
        }

        private static List<Image> GetImages(EImportableFileTypes etype, bool allowMultiSelect)
        {
            // A failure on any file throws away the images already loaded in this call, shows a
            // message and returns null instead of a partial list.
            try
            {
                List<Image> images = new List<Image>();
                string[] fileNames = GetFileList(etype, allowMultiSelect);
                foreach (string fileName in fileNames)
                {
                    if( fileName.Length > 0 )
                    {
                        images.Add(Image.FromFile(fileName));
                    }
                }
                return images;
            }
            catch (Exception e)
            {
                MessageBox.Show(StringManager.GetString("UnableToLoadImage"));
                Console.WriteLine("Error importing image: " + e.Message);
            }

            return null;
        }

        public static string[] GetFileList(EImportableFileTypes etype, bool allowMultiSelect)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // Settings keys are suffixed with the enum's ToString, so each file-type set keeps its
            // own remembered folder and filter index, such as "ImportPathImageFormats" for
            // ImageFormats.
            ofd.InitialDirectory = RegFuncs.GetAppSettingsString("DocCenter", "ImportPath" + etype.ToString(),
                Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            ofd.Multiselect = allowMultiSelect;
            ofd.Filter = GetFilterString(etype);
            ofd.FilterIndex = (int)RegFuncs.GetAppSettingsInt("DocCenter", "ImportIndex" + etype.ToString(), 0);
            // RestoreDirectory puts the process's current directory back after the dialog closes,
            // which is why the chosen folder is kept in settings instead.
            ofd.RestoreDirectory = true;
            ofd.Title = "Import";

            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            ofd.SupportMultiDottedExtensions = true;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (ofd.FileNames.Length > 0)
                {
                    // The folder is taken from the first selected file only, since the dialog
                    // picks files from a single folder.
                    string directory = Path.GetDirectoryName(ofd.FileNames[0]);
                    RegFuncs.WriteAppSettings("DocCenter", "ImportPath" + etype.ToString(), directory);
                }

                //Save the last used Extension Index
                RegFuncs.WriteAppSettings("DocCenter", "ImportIndex" + etype.ToString(), ofd.FilterIndex);

                return ofd.FileNames;
            }
            else
            {
                // An empty array rather than null on cancel lets callers loop or test Length
                // without a null check.
                return new string[] { };
            }
        }

        public static EDocumentFormat GetDocumentFormat(string fileName)
        {
            try
            {
                FileInfo fi = new FileInfo(fileName);
                // Extension includes the leading dot and is upper-cased, so matching ignores case:
                // "scan.Jpeg" gives ".JPEG" and maps to Image, while a name with no extension
                // gives "" and falls to Undefined, as does ".HTM".
                switch (fi.Extension.ToUpper())
                {
                    case ".BMP":
                    case ".DIB":
                    case ".GIF":
                    case ".PNG":
                    case ".JPG":
                    case ".JPEG":
                    case ".JPE":
                    case ".JFIF":
                    case ".TIF":
                    case ".TIFF":
                        return EDocumentFormat.Image;
                    case ".PDF":
                        return EDocumentFormat.Pdf;
                    case ".DOC":
                    case ".DOCX":
                        return EDocumentFormat.WordDoc;
                    case ".XLS":
                    case ".XLSX":
                        return EDocumentFormat.ExcelDoc;
                    case ".PPT":
                    case ".PPTX":
                        return EDocumentFormat.PowerPointDoc;
                    case ".TXT":
                        return EDocumentFormat.Text;
                    case ".RTF":
                        return EDocumentFormat.Rtf;
                    case ".HTML":
                        return EDocumentFormat.Html;
                    case ".XML":
                        return EDocumentFormat.Xml;
                    default:
                        return EDocumentFormat.Undefined;
                }
            }
            catch (Exception ex)
            {
                // The FileInfo constructor can throw on a malformed path; the error is only logged
                // and Undefined is returned.
                Console.WriteLine("Error getting file type from extension:" + ex.Message);
            }
            return EDocumentFormat.Undefined;
        }

        private static string GetFilterString(EImportableFileTypes etype)
        {
            // The resource strings are joined with no separator between them, so each must bring
            // its own description|pattern pairs plus a trailing "|"; the last one is trimmed
            // below.
            string filterString = "";
            // The OLE bit takes precedence; image entries are added inside it only when both bits
            // are set, and a value with neither bit leaves the filter empty.
            if ((etype & EImportableFileTypes.OLETypes) != 0)
            {
                //Create the filter by appending all OLE strings (usually ALL_FILES needs to be first)
                //and then appending the remaining generic (ImageAndOleTypes) strings. 
                filterString = StringManager.GetString("AllFiles");
                filterString += StringManager.GetString("AdobePDF");
                filterString += StringManager.GetString("Word");
                filterString += StringManager.GetString("Excel");
                filterString += StringManager.GetString("PowerPoint");
                if ((etype & EImportableFileTypes.ImageFormats) != 0)
                {
                    filterString += StringManager.GetString("ImageFiles");
                }
                filterString += StringManager.GetString("PlainText");
                filterString += StringManager.GetString("RichText");
            }
            else if ((etype & EImportableFileTypes.ImageFormats) != 0)
            {
                //if the only option is image types, exclude ALL_FILES because 
                //the list of files returned can be empty if extension indexes are off.
                filterString = StringManager.GetString("ImageFiles");
                filterString += StringManager.GetString("BitmapFiles");
                filterString += StringManager.GetString("GifFiles");
                filterString += StringManager.GetString("TiffFiles");
                filterString += StringManager.GetString("JpegFiles");
                filterString += StringManager.GetString("PngFiles");
            }

            //trim off any ending |
            if (filterString.EndsWith("|"))
            {
                // Without this trim the dialog would see an empty final entry after the last
                // separator.
                filterString = filterString.Substring(0, filterString.Length - 1);
            }

            return filterString;
        }
    }
}
