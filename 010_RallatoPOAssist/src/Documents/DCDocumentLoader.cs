/*
 * Stores multi-page documents as password-protected Chilkat zip archives with a ZED extension, in
 * a two-level directory tree under a root path read from application settings.
 * GenericDocumentSettings reads and writes that root path and an image compression level through
 * RegFuncs. DCDocumentLoader derives each archive's path and password from the integer document
 * id. On save it writes a MetaData XML entry followed by one entry per page. On load it rebuilds a
 * DCXML from that metadata, keeping text pages as strings and extracting other pages to temp
 * files. When listeners are registered, progress goes to DCDocument.OnPageFileUpdate.
 * UnfiledDocumentEntity supplies a fixed attachment key for documents filed to no entity.
 */
using System.IO;
using System.Text;

namespace Rallato.POAssist.Documents
{
    public static class GenericDocumentSettings
    {
        private const string DOC_CENTER_SETTINGS_KEY = @"DocCenter";
        private const string IMAGECOMPRESSION_KEY = @"Compression";
        private const string DOCDIR_KEY = @"DocPath";

        /// <summary>
        /// Cached compression level. The NOT_YET_INITIALIZED sentinel makes the first read of
        /// ImageCompression load it from settings. The root path, by contrast, is not cached and is
        /// read from settings on every access.
        /// </summary>
        private static Rallato.Common.Documents.EImageCompression m_compression = Rallato.Common.Documents.EImageCompression.NOT_YET_INITIALIZED;
        public static string DocumentsRootPath
        {
            // Falls back to the database path plus DocFiles\ when no DocPath value is stored under
            // DocCenter\Preferences.
            get { return Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString(DOC_CENTER_SETTINGS_KEY + @"\Preferences", DOCDIR_KEY, Rallato.Shared.Nondb.RegFuncs.GetDatabasePath() + @"DocFiles\"); }
            set
            {
                // Null, empty or unchanged values write nothing. The comparison runs before the
                // trailing backslash is added, so setting "D:\Docs" when "D:\Docs\" is stored
                // rewrites the same value.
                if ((value != DocumentsRootPath) && (value != null) && (value.Length > 0))
                {
                    // GetDCPathDirectory appends folder names straight onto this root, so the root
                    // must end in a backslash: "D:\Docs" is stored as "D:\Docs\".
                    if (value[value.Length - 1] != '\\')
                        value = value + @"\";
                    Rallato.Shared.Nondb.RegFuncs.WriteAppSettings(DOC_CENTER_SETTINGS_KEY + @"\Preferences", DOCDIR_KEY, value);
                }
            }
        }

        public static Rallato.Common.Documents.EImageCompression ImageCompression
        {
            get
            {
                // Lazy load with a default of 100, cast straight to the enum; whatever integer is
                // stored becomes the enum value.
                if (m_compression == Rallato.Common.Documents.EImageCompression.NOT_YET_INITIALIZED)
                    m_compression = (Rallato.Common.Documents.EImageCompression)Rallato.Shared.Nondb.RegFuncs.GetAppSettingsInt(DOC_CENTER_SETTINGS_KEY, IMAGECOMPRESSION_KEY, 100);
                return m_compression;
            }
            set
            {
                // Comparing through the getter forces the stored value to load first, so the
                // setting is written only when it really changes; it is written as a uint.
                if (ImageCompression != value)
                {
                    m_compression = value;
                    Rallato.Shared.Nondb.RegFuncs.WriteAppSettings(DOC_CENTER_SETTINGS_KEY, IMAGECOMPRESSION_KEY, (uint)m_compression);
                }
            }
        }

    }

    /// <summary>
    /// Static helpers with no instance state apart from the shared temp-file counter; every path
    /// and password is recomputed from the document id on each call.
    /// </summary>
    internal class DCDocumentLoader
    {
        const string DC_FILE_PREFIX = @"DC";
        /// <summary>
        /// Used both as the archive extension and as the fallback in GetDefaultFileExtension; it
        /// carries no leading dot.
        /// </summary>
        const string DC_FILE_EXT = @"ZED";
        const string DC_FILE_METADATA = @"MetaData";
        /// <summary>
        /// Page entries are named by page number plus this extension; page numbering starts at 1
        /// because the metadata entry comes first.
        /// </summary>
        const string DC_PAGE_EXTENSION = @".DCP"; //Document Center Page
        const string DC_DEFAULT_ROOT = @"DocFiles\";
        const string DC_DIRECTORY_LEVEL1 = @"Rpstry";
        const string DC_DIRECTORY_LEVEL2 = @"Bin";

        /// <summary>
        /// The table has 24 entries to match the modulus in GetPassword; changing or reordering
        /// entries changes the password derived for existing archives.
        /// </summary>
        readonly static string[] PASSWORD_KEYS = new string[] {
			"<password-key-01>", "<password-key-02>", "<password-key-03>", "<password-key-04>", "<password-key-05>", "<password-key-06>",
			"<password-key-07>", "<password-key-08>", "<password-key-09>", "<password-key-10>", "<password-key-11>", "<password-key-12>",
			"<password-key-13>", "<password-key-14>", "<password-key-15>", "<password-key-16>", "<password-key-17>", "<password-key-18>",
			"<password-key-19>", "<password-key-20>", "<password-key-21>", "<password-key-22>", "<password-key-23>", "<password-key-24>"};

        /// <summary>
        /// Passed to UnlockComponent before each archive is opened or created.
        /// </summary>
        private const string CHILKATKEY = "<chilkat-unlock-code>";

        /// <summary>
        /// Incremented on every generated temp name, so extracting the same page again yields a
        /// different file; the first name generated uses 2.
        /// </summary>
        static int _nextUsePage = 1;

        /// <summary>
        /// The path comes from GetDCFileName, which also creates the directory tree if missing;
        /// delete failures are only written to the console.
        /// </summary>
        public static void DeletePageDocuments(int documentId)
        {
            try
            {
                string file = GetDCFileName(documentId);

                if (File.Exists(file))
                    File.Delete(file);
            }
            catch (System.Exception x)
            {
                System.Console.WriteLine("Error deleting Zed file :" + x.Message);
            }
        }

        /// <summary>
        /// Resolving the name through GetDCFileName may create directories even when the archive is
        /// absent.
        /// </summary>
        public static bool ZedFileExists(int documentId)
        {
            string file = GetDCFileName(documentId);

            if (File.Exists(file))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns null when the archive is missing or any step throws (the error is logged), and
        /// reports 100 percent progress in every case before returning.
        /// </summary>
        public static DCXML LoadPageDocuments(int documentId, Rallato.Common.Documents.EDocumentFormat defaultFormat)
        {
            DCXML document = null;

            string file = GetDCFileName(documentId);

            try
            {
                if (File.Exists(file))
                {
                    string password = GetPassword(documentId);

                    Chilkat.Zip zip = new Chilkat.Zip();

                    // The unlock result is overwritten by the OpenZip result, so only a failed
                    // open stops SetPassword.
                    bool success = zip.UnlockComponent(CHILKATKEY);

                    success = zip.OpenZip(file);
                    // Set to the same value SavePageDocuments uses when it writes the archive.
                    zip.Encryption = 4;
                    if (success)
                        success = zip.SetPassword(password);

                    // Progress events are hooked only when someone listens, avoiding event
                    // overhead otherwise.
                    if (DCDocument.PageFileUpdateEvent_ListenersRegistered)
                    {
                        zip.EnableEvents = true;
                        zip.OnUnzipPercentDone += new Chilkat.Zip.UnzipPercentDoneEventHandler(zip_OnUnzipPercentDone);
                    }

                    Chilkat.ZipEntry metaData = zip.GetEntryByName(DC_FILE_METADATA);

                    // Rebuilds metadata by assuming every entry is a page of defaultFormat, since
                    // no metadata entry exists to count. For example, three entries with Image
                    // become Page0.jpg, Page1.jpg and Page2.jpg. The XML is appended to the open
                    // archive so the same read path below can deserialize it.
                    if (metaData == null) //XML was ot found.  The xml is required so now the structure wil have to be generated for the user.
                    {
                        document = new DCXML();

                        for (int x = 0 ; x < zip.NumEntries ; x++)
                        {
                            DCPage page = new DCPage();

                            page.Type = defaultFormat;
                            page.OriginalFileName = "Page" + x + GetDefaultFileExtension(defaultFormat);
                            document.Pages.Add(page);
                        }

                        string xml = new Rallato.XMLEngine.XLMGenerator().ToXML(document);

                        zip.AppendAnsi(DC_FILE_METADATA, xml);
                        metaData = zip.GetEntryByName(DC_FILE_METADATA);

                        System.Console.WriteLine("Meta data entry missing regenerating.  Some data such as orginal filename and orientation will be lost.");
                    }

                    // Fire at least one percent done
                    zip.FireUnzipPercentDone(zip, new Chilkat.UnzipPercentDoneEventArgs(5));

                    // Deserializing the metadata replaces any document built above, so the rest of
                    // the method reads pages from one source.
                    string xmlInflate = metaData.InflateToString(false);

                    document = (DCXML)new Rallato.XMLEngine.XLMGenerator().ToClass(typeof(DCXML), xmlInflate);

                    // Page entry names are 1-based while the Pages list is 0-based, hence the x -
                    // 1 index.
                    for (int x = 1 ; x <= document.Pages.Count ; x++)
                    {
                        DCPage currentPage = document.Pages[x - 1];

                        string pagefileName = x.ToString() + DC_PAGE_EXTENSION;
                        Chilkat.ZipEntry pageEntry = zip.GetEntryByName(pagefileName);


                        // The save path names image pages in decimal and other pages with the
                        // radix-36 string, so a missing decimal name is retried in radix 36. For
                        // pages 1 to 9 both schemes give the same name, which is why the retry
                        // starts at 10.
                        if (pageEntry == null)
                        {
                            if (x >= 10)
                            {
                                pagefileName = Patient.itostring(x, 36) + DC_PAGE_EXTENSION;
                                pageEntry = zip.GetEntryByName(pagefileName);
                            }

                            if (pageEntry == null)
                            {
                                System.Console.WriteLine("A page was missing form the ZED file, Missing page load skipped");
                                // A missing entry is logged and the page keeps whatever PageData
                                // the metadata carried.
                                continue;
                            }
                        }

                        // Text-like formats are held in memory as strings; every other format is
                        // written to a temp file and PageData holds that path.
                        switch (currentPage.Type)//Text Stuff
                        {
                            case Rallato.Common.Documents.EDocumentFormat.DCXML:
                            case Rallato.Common.Documents.EDocumentFormat.DCXMLContainer:
                            case Rallato.Common.Documents.EDocumentFormat.RichText:
                            case Rallato.Common.Documents.EDocumentFormat.Text:
                            case Rallato.Common.Documents.EDocumentFormat.HTML:
                            case Rallato.Common.Documents.EDocumentFormat.CDA:
                            case Rallato.Common.Documents.EDocumentFormat.CCDA:
                                currentPage.PageData = pageEntry.InflateToString(false);
                                break;
                            default:
                                ExtractPageEntryToFile(currentPage, pagefileName, pageEntry); //Everything else is loaded to temp
                                break;
                        }

                        //Fire off up to a 100% done.  But not if it's still loading, then just make it seem short
                        zip.FireUnzipPercentDone(zip, new Chilkat.UnzipPercentDoneEventArgs(System.Math.Min((document.Pages.Count * 10) / x, 100)));
                    }
                }
                else
                {
                    // Thrown only so the catch below logs it; the caller gets null.
                    throw new System.Exception(file + "is missing");
                }
            }
            catch (System.Exception x)
            {
                System.Console.WriteLine("Error in DCDocumentLoader.LoadDocument for " + file + " : " + x.Message);
            }

            // Called directly, not through the archive, so listeners see completion even when
            // loading failed.
            zip_OnUnzipPercentDone(null, new Chilkat.UnzipPercentDoneEventArgs(100));

            // The document is freshly loaded, so it starts unmodified.
            if (document != null)
                document.Modified = false;

            return document;
        }

        /// <summary>
        /// An entry that inflates to null or zero bytes leaves PageData unchanged and writes no
        /// file.
        /// </summary>
        private static void ExtractPageEntryToFile(DCPage currentPage, string pagefileName, Chilkat.ZipEntry pageEntry)
        {
            byte[] pageData = pageEntry.Inflate();

            if (pageData != null && pageData.Length > 0)
            {
                string newpageFile = GenerateNewPageFileName(currentPage, pagefileName);

                File.WriteAllBytes(newpageFile, pageData);

                currentPage.PageData = newpageFile;
            }
        }

        /// <summary>
        /// This method creates a filename based on the pagename and the type of the file.
        /// </summary>
        internal static string GenerateNewPageFileName(DCPage currentPage, string pagefileName)
        {
            // The name is temp path + entry name + counter + extension. For example, entry 3.DCP
            // with the counter at 5 and original file scan.pdf gives <temp>\3.DCP5.pdf.
            string tempPath = Path.GetTempPath();

            _nextUsePage++; //This is so the templates that are open don't end up with issues for the pdf working forms.s
            string newpageFile = tempPath + pagefileName + _nextUsePage.ToString(); ;
            if (string.IsNullOrEmpty(currentPage.OriginalFileName))
            {
                // Without an original file name, the extension comes from the page format.
                newpageFile += GetDefaultFileExtension(currentPage.Type);
            }
            else
            {
                newpageFile += Path.GetExtension(currentPage.OriginalFileName);
            }

            // A stale file with the same name is deleted first. If it is locked, a random number
            // with the default extension in the temp folder is used instead.
            if (File.Exists(newpageFile))
            {
                try { File.Delete(newpageFile); }
                catch
                {
                    System.Console.WriteLine("Error creating default name, this indicates that the file is incorrectly still locked");
                    newpageFile = new System.Random().Next().ToString() + GetDefaultFileExtension(currentPage.Type);
                    newpageFile = System.IO.Path.GetTempPath() + newpageFile;
                }
            }

            return newpageFile;
        }

        /// <summary>
        /// Maps document formats to file extensions; unmapped formats return DC_FILE_EXT, which has
        /// no leading dot.
        /// </summary>
        private static string GetDefaultFileExtension(Rallato.Common.Documents.EDocumentFormat defaultFormat)
        {
            switch (defaultFormat)
            {
                case Rallato.Common.Documents.EDocumentFormat.PowerPoint:
                    return ".ppt";
                case Rallato.Common.Documents.EDocumentFormat.Image:
                    return ".jpg";
                case Rallato.Common.Documents.EDocumentFormat.RichText:
                    return ".rtf";
                case Rallato.Common.Documents.EDocumentFormat.Text:
                    return ".txt";
                case Rallato.Common.Documents.EDocumentFormat.DCXML:
                    return ".xml";
                case Rallato.Common.Documents.EDocumentFormat.Word:
                    return ".doc";
                case Rallato.Common.Documents.EDocumentFormat.Excel:
                    return ".xls";
                case Rallato.Common.Documents.EDocumentFormat.PDF:
                    return ".pdf";
                default:
                    return DC_FILE_EXT;
            }
        }

        /// <summary>
        /// Rewrites the whole archive from the document's current pages. Returns false if writing
        /// fails or anything throws, and true otherwise.
        /// </summary>
        public static bool SavePageDocuments(DCDocument document)
        {
            try
            {
                int documentId = document.DocumentId;
                string password = GetPassword(documentId);

                string file = GetDCFileName(documentId);

                DCXML dataContainer = new DCXML();

                // The metadata is built from these pages; it is serialized before the loop, so the
                // PageData it records is the value each page had before saving.
                dataContainer.Pages = document.Pages;

                Chilkat.Zip zip = new Chilkat.Zip();

                zip.UnlockComponent(CHILKATKEY);
                // A new archive is started at the path rather than the old one being opened, so
                // the written file holds only what is appended here.
                bool success = zip.NewZip(file);
                zip.Encryption = 4;
                zip.PasswordProtect = true;
                if (success)
                    success = zip.SetPassword(password);

                if (DCDocument.PageFileUpdateEvent_ListenersRegistered)
                {
                    zip.EnableEvents = true;
                    // Progress is reported only when listeners are registered, mirroring the load
                    // path.
                    zip.OnWriteZipPercentDone += new Chilkat.Zip.WriteZipPercentDoneEventHandler(ZipPercentUpdate);
                }

                // Appended first so it sits at entry index 0, which the Image case relies on when
                // it looks up entries by page number.
                zip.AppendAnsi(DC_FILE_METADATA, new Rallato.XMLEngine.XLMGenerator().ToXML(dataContainer));

                int pageNumber = 1; //starts at 1 because the metadata file is 0

                foreach (DCPage page in dataContainer.Pages)
                {
                    switch (page.Type)
                    {
                        //If we're saving data just save it as data
                        //If we're saving files load them up
                        case Rallato.Common.Documents.EDocumentFormat.DCXML:
                        case Rallato.Common.Documents.EDocumentFormat.DCXMLContainer:
                        case Rallato.Common.Documents.EDocumentFormat.RichText:
                        case Rallato.Common.Documents.EDocumentFormat.Text:
                        case Rallato.Common.Documents.EDocumentFormat.HTML:
                        case Rallato.Common.Documents.EDocumentFormat.CDA:
                        case Rallato.Common.Documents.EDocumentFormat.CCDA:

                            // Text-like pages are stored as string entries under the radix-36 page
                            // name.
                            zip.AppendAnsi(Patient.itostring(pageNumber, 36) + DC_PAGE_EXTENSION, (string)page.PageData);

                            break;
                        case Rallato.Common.Documents.EDocumentFormat.Image:

                            // AppendFiles adds the image under its own file name. The entry at
                            // index pageNumber is then renamed to the decimal page name, which
                            // assumes each earlier page added exactly one entry.
                            success = zip.AppendFiles((page.PageData as string), false);

                            Chilkat.ZipEntry entry = zip.GetEntryByIndex(pageNumber);

                            entry.FileName = pageNumber.ToString() + DC_PAGE_EXTENSION;


                            break;
                        case Rallato.Common.Documents.EDocumentFormat.Word:
                        case Rallato.Common.Documents.EDocumentFormat.PDF:
                        case Rallato.Common.Documents.EDocumentFormat.PowerPoint:
                        case Rallato.Common.Documents.EDocumentFormat.Excel:

                            // Office files are copied to a temp file that already carries the
                            // entry name, so the appended entry has that name. The page is then
                            // pointed at a fresh temp copy made by GenerateNewPageFileName.
                            string fileName = Patient.itostring(pageNumber, 36) + DC_PAGE_EXTENSION;

                            string tempZipFile = System.IO.Path.GetTempPath() + Patient.itostring(pageNumber, 36) + DC_PAGE_EXTENSION;

                            File.Copy(page.PageData as string, tempZipFile, true);

                            success = zip.AppendFiles(tempZipFile, false);

                            string newpageFile = GenerateNewPageFileName(page, fileName);

                            File.Copy(tempZipFile, newpageFile, true);

                            page.PageData = newpageFile;

                            break;
                    }
                    // Advances for every page, including formats no case handles, so page numbers
                    // stay equal to list position plus one, as LoadPageDocuments expects.
                    pageNumber++;
                }

                // Nothing is written to disk until this call.
                success = zip.WriteZipAndClose();

                // Even on failure, listeners receive 100 percent so their progress display can
                // finish.
                if (!success)
                {
                    dataContainer.Modified = false;
                    ZipPercentUpdate(zip, new Chilkat.WriteZipPercentDoneEventArgs(100));
                    return false;
                }

                // Force fire a 100% complete
                ZipPercentUpdate(zip, new Chilkat.WriteZipPercentDoneEventArgs(100));

                dataContainer.Modified = false;
            }
            catch (System.Exception x)
            {
                System.Console.WriteLine("Unable to write the document page information to the ZED file: " + x.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Forwards archive write progress to DCDocument listeners under a saving label.
        /// </summary>
        private static void ZipPercentUpdate(object source, Chilkat.WriteZipPercentDoneEventArgs args)
        {
            DCDocument.OnPageFileUpdate("Saving document pages", args.PercentDone);
        }

        /// <summary>
        /// Forwards read progress under a loading label; LoadPageDocuments also calls it directly
        /// with a null sender.
        /// </summary>
        static void zip_OnUnzipPercentDone(object sender, Chilkat.UnzipPercentDoneEventArgs args)
        {
            DCDocument.OnPageFileUpdate("Load document pages", args.PercentDone);
        }

        /// <summary>
        /// Picks a table entry by the id modulo 24 and appends the id's last digit. For id 50: 50 %
        /// 24 = 2 selects entry 2, and 50 % 10 = 0 appends "0". The C# remainder keeps the sign, so
        /// Abs keeps the index in range for negative ids. The appended digit keeps its sign: id -13
        /// appends "-3".
        /// </summary>
        private static string GetPassword(int documentId)
        {
            string password = PASSWORD_KEYS[System.Math.Abs(documentId % 24)];

            int key = documentId % 10;
            password += key.ToString();

            return password;
        }

        /// <summary>
        /// Non-negative ids always use the standard name. A negative id whose standard-named
        /// archive is absent resolves to the name built with itostringnegativeKludge, so archives
        /// stored under either naming are found; if neither exists, the second name is returned.
        /// </summary>
        internal static string GetDCFileName(int documentId)
        {
            string forgivingRadix = GetDCFileName(documentId, false);

            //This is a bug.  When the negative
            // 36 radix calculator was written it subtracted instead of adding numbers together
            // To correcti this, if the file is not found the file will be calculated in the old 
            // method if the value is negative.
            if (documentId < 0 && !File.Exists(forgivingRadix))
            {
                return GetDCFileName(documentId, true);
            }

            return forgivingRadix;
        }

        /// <summary>
        /// Builds directory + DC + the id string left-padded with zeros to seven characters + .ZED.
        /// For example, an id string A1 gives DC00000A1.ZED. Id strings longer than seven
        /// characters throw.
        /// </summary>
        internal static string GetDCFileName(int documentId, bool useAlternativeRadixCalc)
        {
            string forgivingRadix = GetDCPathDirectory(documentId);
            forgivingRadix += DC_FILE_PREFIX; //DC

            string docID = Patient.itostring(documentId, 36);
            if (useAlternativeRadixCalc) docID = DCDocumentLoader.itostringnegativeKludge(documentId, 36);
            int numberOfPrefixNumbers = 7 - docID.Length;

            if (numberOfPrefixNumbers < 0)
            {
                throw new System.Exception("Radix 6 string exceeded Allowed number of characters");
            }

            while (numberOfPrefixNumbers-- > 0)
            {
                forgivingRadix += "0";
            }

            forgivingRadix += string.Format("{0}.{1}",
                docID, DC_FILE_EXT);

            return forgivingRadix;
        }

        /// <summary>
        /// Spreads archives over up to 64 folders. The level-one folder comes from the low four
        /// bits of the id modulo 8, plus 1; the level-two folder comes from bits 4 to 7 in the same
        /// way. For id 91 (0x5B): 11 % 8 + 1 = 4 and 5 % 8 + 1 = 6, giving Rpstry4\Bin6\. The masks
        /// give non-negative values even for negative ids, so folder numbers stay within 1 to 8.
        /// Missing folders are created as a side effect.
        /// </summary>
        private static string GetDCPathDirectory(int documentId)
        {
            string rootDir = GenericDocumentSettings.DocumentsRootPath;

            if (!Directory.Exists(rootDir))
                Directory.CreateDirectory(rootDir);

            string dir;

            int level1Value = (documentId & 15) % 8 + 1;
            dir = string.Format(@"{0}{1}{2}\", rootDir, DC_DIRECTORY_LEVEL1, level1Value);

            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            level1Value = ((documentId & 240) >> 4) % 8 + 1;
            dir = string.Format(@"{0}{1}{2}\", dir, DC_DIRECTORY_LEVEL2, level1Value);

            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            return dir;

        }

        /// <summary>
        /// This code came from Patient.itostring.  there was a bug if it was negative.
        /// So this version of the code corrects that but we're not sure it will work for other support
        /// teams so it's kept locally to not slam other support over the head too much.  We'll bring this
        /// code back into the main library if it's really needed.
        /// </summary>
        internal static string itostringnegativeKludge(int sourceValue, short radix)
        {
            // Builds digits least-significant first from successive remainders. Abs maps negative
            // remainders to valid digits, and no minus sign is emitted. For example, 71 in radix
            // 36 gives Z then 1, so "1Z"; -10 gives "A".
            string Result = "";//The Result is built from the remainders of dividing the source string by the radix.

            // The digit alphabet has 36 characters, which bounds the radix.
            if ((radix < 2) || (radix > 36))
                throw new System.NotSupportedException("Invalid Radix");

            // Zero needs its own case because the loop below never runs for it.
            if (sourceValue == 0)
                Result = "0";
            while (sourceValue != 0)
            {
                Result = System.Convert.ToString("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ"[System.Math.Abs(sourceValue % radix)]) + Result;
                sourceValue = sourceValue / radix;
            }
            return Result;
        }
    }
    /// <summary>
    /// A fixed attachment entity for documents attached to nothing. It is always valid, has
    /// constant display names and an empty email address, and uses key type UnfiledDocument with
    /// foreign key 101.
    /// </summary>
    class UnfiledDocumentEntity : Rallato.Common.Documents.IDocumentAttachmentEntity
    {
        internal const int FORIEGNKEY = 101;

        /// <summary>
        /// The constructor replaces this initial key with UnfiledAttachmentKey.
        /// </summary>
        Rallato.Common.Documents.DocumentAttachmentKey _key = new Rallato.Common.Documents.DocumentAttachmentKey();

        internal UnfiledDocumentEntity()
        {
            _key = UnfiledAttachmentKey;
        }

        /// <summary>
        /// Each read builds a new key object, so changes a caller makes to one key do not affect
        /// other callers.
        /// </summary>
        public static Rallato.Common.Documents.DocumentAttachmentKey UnfiledAttachmentKey
        {
            get
            {
                return new Rallato.Common.Documents.DocumentAttachmentKey()
                {
                    Type = Rallato.Common.Documents.EAttachmentEntityType.UnfiledDocument,
                    ForiegnKey = UnfiledDocumentEntity.FORIEGNKEY
                };
            }
        }

        #region IDocumentAttachmentEntity Members

        public Rallato.Common.Documents.DocumentAttachmentKey AttachmentKey
        {
            get { return _key; }
        }

        public bool IsValid
        {
            get { return true; }
        }

        public string Name_AttachmentNode
        {
            get { return "Unfiled Entity"; }
        }

        public string Name_TitleBar
        {
            get { return "Unfiled Entity"; }
        }

        public string Email_Address
        {
            get { return ""; }
        }

        #endregion
    }
}
