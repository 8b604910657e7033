using System.Collections.Generic;
using System.Windows.Forms;

using Rallato.POAssist.Documents;
using Rallato.Common.Documents;

namespace DocumentCenter
{
    /// <summary>
    /// Adapts a DCDocumentAttachment for the editing viewer, passing most calls to its document and
    /// adding message boxes around locking and saving.
    /// </summary>
    public class DocumentWithUIWrapper : IEditableDocument
    {
        DCDocument _document;
        DCDocumentAttachment _attachment;
        public List<IDocumentPage> _modifiedPages;

        public DocumentWithUIWrapper(DCDocumentAttachment attachment)
        {
            // The attachment is kept so the diverge dialog can be launched for it when the file is
            // shared.
            _attachment = attachment;
            _document = attachment.Document;
        }

        public DCDocument Document
        {
            get { return _document; }
        }

        public void ClearCachedPageData()
        {
            _document.ClearCachedPageData();
            // After this, page count and page reads come from the underlying document again.
            _modifiedPages = null;
        }

        public int NumberOfPages
        {
            get
            {
                // Pages set through DocumentPages take precedence over the document's own until
                // ClearCachedPageData drops them.
                if (_modifiedPages != null)
                    return _modifiedPages.Count;
                return _document.NumberOfPages;
            }
        }

        public Rallato.Common.Documents.EDocumentFormat DocumentFormat
        {
            get { return _document.DocumentFormat; }
        }

        public List<IDocumentPage> DocumentPages
        {
            get
            {
                if (_modifiedPages != null)
                    return _modifiedPages;
                return _document.DocumentPages;
            }
            set
            {
                // do nothing when the page data is getting set to the database since we don't do that.
                _modifiedPages = value;
            }
        }

        public bool DocumentDataCanBeEdited
        {
            get { return _document.DocumentDataCanBeEdited; }
        }

        public void Dispose()
        {
            _document.Dispose();
        }

        public bool IsLocked
        {
            get { return _document.IsLocked; }
        }

        public IDocumentPage CreateBlankPage()
        {
            return _document.CreateBlankPage();
        }

        public bool LockPageFile()
        {
            // The message appears only when the lock is refused, and false is then returned.
            if (_document.LockPageFile())
                return true;
            MessageBox.Show("This document is being edited on another machine. It may not be edited at this time.",
                             "Pelnero Dental Systems",
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Information);
            return false;
        }

        /// <summary>
        /// Set only while Reload runs, so a SavePageFile call made during the reload returns false
        /// at once, without prompting or saving.
        /// </summary>
        bool _IJustTiggeredTheReload = false;
        public bool SavePageFile()
        {
            if (_IJustTiggeredTheReload)
                return false;

            // we save the page data here after the fact because of the possibility of the user
            // having changed the unused layer pages.  Examples of this are adding a new page
            // or removing an old page.  The unused layer gets set with new page data at which
            // point we want to clear the Modified pages and re-load with the most current copy
            // which is the unused layer page data that we've already written into the document.
            if (_modifiedPages != null)
                _document.DocumentPages = _modifiedPages;

            // check to see if more than one patient is using this file and see if they'd want to diverge or not.
            if (_document.Attachments.Length != 1)
            {
                // Reached when the document has zero or several attachments. Cancel and
                // SaveChanges return false, the diverge choices return true, and any other result
                // falls through to return true; this method calls no SavePageFile on this path.
                switch (Rallato.Document.CommonUtils.HelperForms.DivergeDocumentForm.LaunchAndSave(_attachment))
                {
                    //Forget it; don't save
                    case Rallato.Document.CommonUtils.HelperForms.EDivergeDocumentResult.CancelDiverge:
                        return false;
                    case Rallato.Document.CommonUtils.HelperForms.EDivergeDocumentResult.FamilyDiverge:
                    case Rallato.Document.CommonUtils.HelperForms.EDivergeDocumentResult.GroupDiverge:
                    case Rallato.Document.CommonUtils.HelperForms.EDivergeDocumentResult.AllDiverge:
                        return true;
                    case Rallato.Document.CommonUtils.HelperForms.EDivergeDocumentResult.SaveChanges:
                        return false;
                    default:
                        break;
                }
            }
            // otherwise ask whether to save.
            else if (MessageBox.Show("Save Changes to this document?", "Pelnero Dental Systems", 
                                     MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (_document.DbUpdate().Result != Rallato.POAssist.EDBResult.Success)
                {
                    MessageBox.Show("Error saving page data", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                // Declining discards the edits by reloading the stored copy, yet the method still
                // reports true.
                _IJustTiggeredTheReload = true;
                _document.Reload();
                _IJustTiggeredTheReload = false;
            }
            return true;
        }

        public void UnlockPageFile()
        {
            _document.UnlockPageFile();
        }

        public void RefreshManager()
        {
            _document.RefreshManager();
        }
    }
}
