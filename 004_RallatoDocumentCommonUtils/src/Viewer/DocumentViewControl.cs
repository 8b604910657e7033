using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

using Rallato.Common.Documents;
using Rallato.Common.ReportViewControl;
using Rallato.Document.CommonUtils.ImageForms;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.CommonUtils.Settings;
using Rallato.POAssist.Documents;

namespace Rallato.Document.Viewer
{
    /// <summary>
    /// The Document Center's page viewer. It shows one page of Document at a time: an image page
    /// (PageData is the name of an image file) in a zoomable picture, a text page (PageData is the
    /// text of a text, RTF, HTML or XML document) in a read-only text box. A toolbar pages through
    /// the document and picks the zoom; the pages bar on the left shows a thumbnail of each page.
    ///
    /// Edit mode applies to an IEditableDocument whose data can be edited: its page file is locked
    /// while the mode is on, an image page is shown in an ImageEditor, whose commands (rotation,
    /// colours, the adjustments dialog, crop, undo) the toolbar offers, and leaving the page, the
    /// mode or the document saves a changed document with SavePageFile and then unlocks it. The mode
    /// stays on across document changes, and locks each editable document shown while it is on.
    /// </summary>
    public class DocumentViewControl : UserControl
    {
        #region Constants and members

        private static readonly int[] ZoomPercents = { 25, 50, 75, 100, 150, 200, 400 };
        private const string FULL_PAGE_TEXT = "Full Page";
        private const string PAGE_WIDTH_TEXT = "Page Width";
        private const int THUMB_WIDTH = 72;
        private const int THUMB_HEIGHT = 90;
        private const int PAGE_MARGIN = 4;

        private ToolStrip m_toolStrip;
        private ToolStripButton m_previousButton;
        private ToolStripLabel m_pageLabel;
        private ToolStripButton m_nextButton;
        private ToolStripComboBox m_zoomCombo;
        private ToolStripSeparator m_editSeparator;
        private ToolStripItem[] m_editButtons;
        private FlowLayoutPanel m_pagesBar;
        private Panel m_imagePanel;
        private PictureBox m_pictureBox;
        private RichTextBox m_textBox;
        private ImageEditor m_imageEditor;

        private IDocument m_document;
        private DocumentManager m_manager;
        private List<IDocumentPage> m_pages = new List<IDocumentPage>();
        /// <summary>One-based; 0 while no page is shown.</summary>
        private int m_currentPage;
        private Image m_pageImage;
        /// <summary>The page shown in the image editor, or null while the editor is hidden.</summary>
        private IDocumentPage m_editorPage;
        private bool m_showPagesBar = true;
        private EZoomOptions m_zoomState = EZoomOptions.ZoomFullPage;
        private int m_zoomPercent = 100;
        /// <summary>The mode the caller asked for through EditModeEnabled.</summary>
        private bool m_editModeEnabled;
        /// <summary>True while this control holds the page-file lock of m_document.</summary>
        private bool m_pageFileLocked;
        private bool m_pagesModified;
        private bool m_updatingZoomCombo;

        #endregion

        public DocumentViewControl()
        {
            InitializeComponent();
            UpdateZoomCombo();
            UpdateToolState();
        }

        #region Public properties

        /// <summary>
        /// The document shown, or null. Setting it ends editing of the previous document (saving
        /// its changes and unlocking it) and shows the first page of the new one.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDocument Document
        {
            get { return m_document; }
            set
            {
                if (ReferenceEquals(value, m_document))
                    return;

                EndEdit(false);
                m_document = value;
                LoadPages();
                if (m_editModeEnabled)
                    BeginEdit();
                UpdateToolState();
            }
        }

        /// <summary>The document manager shared with the tree. The viewer only keeps it.</summary>
        [Browsable(false)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DocumentManager Manager
        {
            get { return m_manager; }
            set { m_manager = value; }
        }

        /// <summary>
        /// Turning it on locks the page file of the document shown. It stays off when that document
        /// is not an editable one or the lock is refused, so reading it back tells whether the mode
        /// took. Turning it off saves a changed document and unlocks it.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Lets the image pages of an editable document be edited and saved.")]
        public bool EditModeEnabled
        {
            get { return m_editModeEnabled; }
            set
            {
                if (value == m_editModeEnabled)
                    return;

                if (value)
                {
                    // Asked for outside the designer only; a form being built has no document yet.
                    m_editModeEnabled = BeginEdit();
                }
                else
                {
                    m_editModeEnabled = false;
                    EndEdit(true);
                }
                UpdateToolState();
            }
        }

        [Category("Appearance")]
        [DefaultValue(true)]
        [Description("Shows the bar of page thumbnails.")]
        public bool ShowPagesBar
        {
            get { return m_showPagesBar; }
            set
            {
                m_showPagesBar = value;
                m_pagesBar.Visible = value;
            }
        }

        /// <summary>
        /// One-based number of the page shown; 0 when nothing is shown. Setting it clamps the value
        /// to the document's pages.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CurrentPage
        {
            get { return m_currentPage; }
            set { ShowPage(value); }
        }

        /// <summary>The percent used while ZoomState is ZoomPercent. Setting it selects that state.</summary>
        [Category("Appearance")]
        [DefaultValue(100)]
        public int ZoomPercent
        {
            get { return m_zoomPercent; }
            set
            {
                m_zoomPercent = Math.Max(1, value);
                m_zoomState = EZoomOptions.ZoomPercent;
                UpdateZoomCombo();
                LayoutPageImage();
            }
        }

        /// <summary>Full page, page width or percent; Error is shown as full page.</summary>
        [Category("Appearance")]
        [DefaultValue(EZoomOptions.ZoomFullPage)]
        public EZoomOptions ZoomState
        {
            get { return m_zoomState; }
            set
            {
                m_zoomState = value;
                UpdateZoomCombo();
                LayoutPageImage();
            }
        }

        #endregion

        #region Loading and showing pages

        private bool IsImageDocument
        {
            get
            {
                return m_document != null &&
                       (m_document.DocumentFormat == EDocumentFormat.Image ||
                        m_document.DocumentFormat == EDocumentFormat.Undefined);
            }
        }

        private IDocumentPage CurrentDocumentPage
        {
            get { return m_currentPage > 0 ? m_pages[m_currentPage - 1] : null; }
        }

        private void LoadPages()
        {
            m_pages = new List<IDocumentPage>();
            if (m_document != null)
            {
                List<IDocumentPage> pages = m_document.DocumentPages;
                if (pages != null)
                    m_pages.AddRange(pages);
            }

            ClearPagesBar();
            for (int i = 0; i < m_pages.Count; i++)
            {
                PageThumbnail thumb = new PageThumbnail(i + 1, MakeThumbnail(m_pages[i]));
                thumb.Click += new EventHandler(Thumbnail_Click);
                m_pagesBar.Controls.Add(thumb);
            }

            m_currentPage = 0;
            ShowPage(m_pages.Count > 0 ? 1 : 0);
        }

        private void ShowPage(int pageNumber)
        {
            CommitEdit();
            pageNumber = Math.Max(m_pages.Count > 0 ? 1 : 0, Math.Min(pageNumber, m_pages.Count));
            m_currentPage = pageNumber;

            SetPageImage(null);
            m_textBox.Clear();
            IDocumentPage page = CurrentDocumentPage;
            if (page != null && (IsImageDocument || page.PageData is Image))
            {
                SetPageImage(LoadPageImage(page));
            }

            bool showText = page != null && m_pageImage == null;
            if (showText)
            {
                ShowPageText(page);
            }
            m_textBox.Visible = showText;
            m_imagePanel.Visible = !showText;

            foreach (PageThumbnail thumb in m_pagesBar.Controls)
            {
                thumb.Selected = thumb.PageNumber == m_currentPage;
                if (thumb.Selected)
                    m_pagesBar.ScrollControlIntoView(thumb);
            }
            LayoutPageImage();
            ShowEditor();
            UpdateToolState();
        }

        private void ShowPageText(IDocumentPage page)
        {
            string text = page.PageData as string;
            if (text == null)
                return;

            if (!IsTextFormat(m_document.DocumentFormat) && File.Exists(text))
            {
                // An image file that cannot be read, or a PDF/Office page, which is a file of its own.
                m_textBox.Text = string.Format("Page {0} ({1}) cannot be shown here.\n{2}",
                    m_currentPage, m_document.DocumentFormat, text);
                return;
            }
            if (text.StartsWith("{\\rtf"))
            {
                try
                {
                    m_textBox.Rtf = text;
                    return;
                }
                catch (ArgumentException)
                {
                    // Not readable as RTF: shown as plain text below.
                }
            }
            m_textBox.Text = text;
        }

        private static bool IsTextFormat(EDocumentFormat format)
        {
            switch (format)
            {
                case EDocumentFormat.Text:
                case EDocumentFormat.RichText:
                case EDocumentFormat.Html:
                case EDocumentFormat.DCXML:
                case EDocumentFormat.DCXMLContainer:
                case EDocumentFormat.CDA:
                case EDocumentFormat.CCDA:
                    return true;
            }
            return false;
        }

        /// <summary>Returns a new image the caller disposes, or null when the page has none.</summary>
        private static Image LoadPageImage(IDocumentPage page)
        {
            Image data = page.PageData as Image;
            if (data != null)
                return new Bitmap(data);

            string fileName = page.PageData as string;
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                return DocumentImporter.SafeLoadDisplayImage(fileName);

            IDocumentImagePage imagePage = page as IDocumentImagePage;
            if (imagePage != null && imagePage.CachedImage != null)
                return new Bitmap(imagePage.CachedImage);
            return null;
        }

        private Image MakeThumbnail(IDocumentPage page)
        {
            Bitmap thumb = new Bitmap(THUMB_WIDTH, THUMB_HEIGHT);
            using (Graphics g = Graphics.FromImage(thumb))
            {
                g.Clear(Color.White);
                Image img = (IsImageDocument || page.PageData is Image) ? LoadPageImage(page) : null;
                if (img != null)
                {
                    using (img)
                    {
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawImage(img, FitRectangle(img.Size, new Rectangle(0, 0, THUMB_WIDTH, THUMB_HEIGHT)));
                    }
                }
                else
                {
                    string text = page.PageData as string ?? "";
                    if (text.StartsWith("{\\rtf"))
                        text = RtfToText(text);
                    using (Font font = new Font(FontFamily.GenericSansSerif, 5f))
                    {
                        g.DrawString(text.Length > 400 ? text.Substring(0, 400) : text, font, Brushes.Black,
                            new RectangleF(2, 2, THUMB_WIDTH - 4, THUMB_HEIGHT - 4));
                    }
                }
            }
            return thumb;
        }

        private static string RtfToText(string rtf)
        {
            try
            {
                using (RichTextBox box = new RichTextBox())
                {
                    box.Rtf = rtf;
                    return box.Text;
                }
            }
            catch (ArgumentException)
            {
                return rtf;
            }
        }

        private static Rectangle FitRectangle(Size image, Rectangle bounds)
        {
            double scale = Math.Min((double)bounds.Width / image.Width, (double)bounds.Height / image.Height);
            int width = Math.Max(1, (int)(image.Width * scale));
            int height = Math.Max(1, (int)(image.Height * scale));
            return new Rectangle(bounds.X + (bounds.Width - width) / 2, bounds.Y + (bounds.Height - height) / 2, width, height);
        }

        private void SetPageImage(Image image)
        {
            m_pictureBox.Image = image;
            if (m_pageImage != null)
                m_pageImage.Dispose();
            m_pageImage = image;
        }

        /// <summary>Sizes and places the picture for the zoom state and the room there is.</summary>
        private void LayoutPageImage()
        {
            if (m_pageImage == null)
            {
                m_pictureBox.Size = Size.Empty;
                return;
            }

            Size room = m_imagePanel.ClientSize;
            int roomWidth = Math.Max(1, room.Width - 2 * PAGE_MARGIN);
            int roomHeight = Math.Max(1, room.Height - 2 * PAGE_MARGIN);
            double scale;
            switch (m_zoomState)
            {
                case EZoomOptions.ZoomPercent:
                    scale = m_zoomPercent / 100.0;
                    break;
                case EZoomOptions.ZoomPageWidth:
                    scale = (double)roomWidth / m_pageImage.Width;
                    if (m_pageImage.Height * scale > roomHeight)
                        scale = (double)Math.Max(1, roomWidth - SystemInformation.VerticalScrollBarWidth) / m_pageImage.Width;
                    break;
                default:
                    scale = Math.Min((double)roomWidth / m_pageImage.Width, (double)roomHeight / m_pageImage.Height);
                    break;
            }

            Size size = new Size(Math.Max(1, (int)(m_pageImage.Width * scale)), Math.Max(1, (int)(m_pageImage.Height * scale)));
            m_imagePanel.AutoScrollPosition = Point.Empty;
            m_pictureBox.Bounds = new Rectangle(
                Math.Max(PAGE_MARGIN, (room.Width - size.Width) / 2),
                Math.Max(PAGE_MARGIN, (room.Height - size.Height) / 2),
                size.Width, size.Height);
            m_imagePanel.AutoScrollMinSize = new Size(size.Width + 2 * PAGE_MARGIN, size.Height + 2 * PAGE_MARGIN);
        }

        private void ClearPagesBar()
        {
            while (m_pagesBar.Controls.Count > 0)
            {
                Control thumb = m_pagesBar.Controls[0];
                m_pagesBar.Controls.RemoveAt(0);
                thumb.Dispose();
            }
        }

        #endregion

        #region Editing

        private IEditableDocument EditableDocument
        {
            get { return m_document as IEditableDocument; }
        }

        /// <summary>Locks the page file of an editable document. Returns false when it cannot.</summary>
        private bool BeginEdit()
        {
            IEditableDocument doc = EditableDocument;
            if (m_pageFileLocked)
                return true;
            if (doc == null || !doc.DocumentDataCanBeEdited)
                return false;

            m_pageFileLocked = doc.LockPageFile();
            m_pagesModified = false;
            ShowEditor();
            return m_pageFileLocked;
        }

        /// <summary>
        /// Saves a changed document and unlocks it. With reloadPages, the pages are read again
        /// afterwards, so the view shows what was kept (a refused save reloads the stored copy).
        /// </summary>
        private void EndEdit(bool reloadPages)
        {
            if (!m_pageFileLocked)
                return;

            CommitEdit();
            IEditableDocument doc = EditableDocument;
            bool modified = m_pagesModified;
            // Cleared first, so a call made while SavePageFile's prompts are up does nothing.
            m_pageFileLocked = false;
            m_pagesModified = false;

            if (modified)
                doc.SavePageFile();
            doc.UnlockPageFile();

            if (modified && reloadPages)
            {
                int page = m_currentPage;
                doc.ClearCachedPageData();
                LoadPages();
                ShowPage(page);
            }
            ShowEditor();
        }

        /// <summary>
        /// While the page file is locked, an image page is shown in the image editor, loaded at full
        /// resolution from its file, so no resolution is lost; otherwise the editor is hidden.
        /// </summary>
        private void ShowEditor()
        {
            IDocumentPage page = CurrentDocumentPage;
            string fileName = page == null ? null : page.PageData as string;
            m_editorPage = m_pageFileLocked && m_pageImage != null && fileName != null && File.Exists(fileName) ? page : null;
            if (m_editorPage != null)
            {
                using (Image image = DocumentImporter.SafeLoadImage(fileName))
                    m_imageEditor.SetOriginalImage(image, true);
            }
            m_imageEditor.Visible = m_editorPage != null;
            m_imagePanel.Visible = m_editorPage == null && (page == null || m_pageImage != null);
        }

        /// <summary>
        /// Writes the editor's changed image to a new file, in the Document Center's compression,
        /// that its page then names; the document takes the pages on its next SavePageFile.
        /// </summary>
        private void CommitEdit()
        {
            IDocumentPage page = m_editorPage;
            m_editorPage = null;
            if (page == null || !m_imageEditor.ImageModified)
                return;

            try
            {
                string newFileName = Path.Combine(Path.GetTempPath(), "DCView" + Guid.NewGuid().ToString("N") +
                    (DCSettingsManager.ImageCompression == EImageCompression.Lossless ? ".png" : ".jpg"));
                if (!DocumentImporter.SaveImageWithDocumentCenterCompressionSettings(newFileName, m_imageEditor.Image))
                    throw new IOException("The changed page could not be written to " + newFileName);

                page.PageData = newFileName;
                IDocumentImagePage imagePage = page as IDocumentImagePage;
                if (imagePage != null && imagePage.CachedImage != null)
                    imagePage.CachedImage = null;
                m_pagesModified = true;
                EditableDocument.DocumentPages = new List<IDocumentPage>(m_pages);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The page could not be changed: " + ex.Message, "Pelnero Dental Systems",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            foreach (PageThumbnail thumb in m_pagesBar.Controls)
            {
                if (thumb.PageNumber == m_pages.IndexOf(page) + 1)
                    thumb.Thumbnail = MakeThumbnail(page);
            }
        }

        #endregion

        #region Tool state and handlers

        private void UpdateToolState()
        {
            m_previousButton.Enabled = m_currentPage > 1;
            m_nextButton.Enabled = m_currentPage < m_pages.Count;
            m_pageLabel.Text = m_pages.Count == 0 ? "No pages" : string.Format("Page {0} of {1}", m_currentPage, m_pages.Count);

            m_editSeparator.Visible = m_pageFileLocked;
            foreach (ToolStripItem button in m_editButtons)
            {
                button.Visible = m_pageFileLocked;
                button.Enabled = m_editorPage != null;
            }
        }

        private void UpdateZoomCombo()
        {
            m_updatingZoomCombo = true;
            switch (m_zoomState)
            {
                case EZoomOptions.ZoomPercent:
                    m_zoomCombo.Text = m_zoomPercent + "%";
                    break;
                case EZoomOptions.ZoomPageWidth:
                    m_zoomCombo.SelectedItem = PAGE_WIDTH_TEXT;
                    break;
                default:
                    m_zoomCombo.SelectedItem = FULL_PAGE_TEXT;
                    break;
            }
            m_updatingZoomCombo = false;
        }

        private void ApplyZoomText(string text)
        {
            if (m_updatingZoomCombo || text == null)
                return;

            int percent;
            if (text == FULL_PAGE_TEXT)
                ZoomState = EZoomOptions.ZoomFullPage;
            else if (text == PAGE_WIDTH_TEXT)
                ZoomState = EZoomOptions.ZoomPageWidth;
            else if (int.TryParse(text.Trim().TrimEnd('%'), out percent) && percent > 0)
                ZoomPercent = percent;
            else
                UpdateZoomCombo();
        }

        private void ZoomCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            ApplyZoomText(m_zoomCombo.SelectedItem as string);
        }

        private void ZoomCombo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ApplyZoomText(m_zoomCombo.Text);
                e.Handled = true;
            }
        }

        private void Thumbnail_Click(object sender, EventArgs e)
        {
            ShowPage(((PageThumbnail)sender).PageNumber);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (!m_zoomCombo.Focused && !m_textBox.Focused)
            {
                switch (keyData)
                {
                    case Keys.PageDown:
                        ShowPage(m_currentPage + 1);
                        return true;
                    case Keys.PageUp:
                        ShowPage(m_currentPage - 1);
                        return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Callers leave edit mode (which saves) before closing; a lock still held here is
                // only released, so no prompt comes up while the window goes away.
                if (m_pageFileLocked)
                {
                    m_pageFileLocked = false;
                    EditableDocument.UnlockPageFile();
                }
                SetPageImage(null);
                ClearPagesBar();
            }
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            m_previousButton = new ToolStripButton("Previous");
            m_previousButton.Name = "previousButton";
            m_previousButton.ToolTipText = "Previous page (Page Up)";
            m_previousButton.Click += delegate { ShowPage(m_currentPage - 1); };
            m_pageLabel = new ToolStripLabel("No pages");
            m_pageLabel.Name = "pageLabel";
            m_nextButton = new ToolStripButton("Next");
            m_nextButton.Name = "nextButton";
            m_nextButton.ToolTipText = "Next page (Page Down)";
            m_nextButton.Click += delegate { ShowPage(m_currentPage + 1); };
            m_zoomCombo = new ToolStripComboBox("zoomCombo");
            m_zoomCombo.AutoSize = false;
            m_zoomCombo.Width = 110;
            m_zoomCombo.ToolTipText = "Zoom";
            m_zoomCombo.Items.Add(FULL_PAGE_TEXT);
            m_zoomCombo.Items.Add(PAGE_WIDTH_TEXT);
            foreach (int percent in ZoomPercents)
                m_zoomCombo.Items.Add(percent + "%");
            m_zoomCombo.SelectedIndexChanged += new EventHandler(ZoomCombo_SelectedIndexChanged);
            m_zoomCombo.KeyDown += new KeyEventHandler(ZoomCombo_KeyDown);
            m_editSeparator = new ToolStripSeparator();
            m_imageEditor = new ImageEditor();
            m_imageEditor.Name = "imageEditor";
            m_imageEditor.Dock = DockStyle.Fill;
            m_imageEditor.Visible = false;
            m_editButtons = new ToolStripItem[] {
                new ToolStripButton("Rotate Left", null, delegate { m_imageEditor.RotateFlipImage(RotateFlipType.Rotate270FlipNone); }),
                new ToolStripButton("Rotate Right", null, delegate { m_imageEditor.RotateFlipImage(RotateFlipType.Rotate90FlipNone); }),
                new ToolStripButton("Invert Colors", null, delegate { m_imageEditor.InvertColors(); }),
                new ToolStripButton("Grey Scale", null, delegate { m_imageEditor.GreyScale(); }),
                new ToolStripButton("Despeckle", null, delegate { m_imageEditor.Despeckel(); }),
                new ToolStripButton("Adjustments...", null, delegate { m_imageEditor.ImageAdjustments(); }),
                new ToolStripButton("Crop", null, delegate { m_imageEditor.CropImage(); }),
                new ToolStripButton("Undo", null, delegate { m_imageEditor.UndoChange(); }),
                new ToolStripButton("Undo All", null, delegate { m_imageEditor.UndoAll(); }) };

            m_toolStrip = new ToolStrip();
            m_toolStrip.Name = "toolStrip";
            m_toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            m_toolStrip.Dock = DockStyle.Top;
            m_toolStrip.Items.AddRange(new ToolStripItem[] {
                m_previousButton, m_pageLabel, m_nextButton, new ToolStripSeparator(), m_zoomCombo, m_editSeparator });
            m_toolStrip.Items.AddRange(m_editButtons);

            m_pagesBar = new FlowLayoutPanel();
            m_pagesBar.Name = "pagesBar";
            m_pagesBar.Dock = DockStyle.Left;
            m_pagesBar.Width = THUMB_WIDTH + 14 + SystemInformation.VerticalScrollBarWidth;
            m_pagesBar.FlowDirection = FlowDirection.TopDown;
            m_pagesBar.WrapContents = false;
            m_pagesBar.AutoScroll = true;
            m_pagesBar.BackColor = SystemColors.ControlDark;

            m_pictureBox = new PictureBox();
            m_pictureBox.Name = "pagePicture";
            m_pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            m_pictureBox.BackColor = Color.White;

            m_imagePanel = new Panel();
            m_imagePanel.Name = "imagePanel";
            m_imagePanel.Dock = DockStyle.Fill;
            m_imagePanel.AutoScroll = true;
            m_imagePanel.BackColor = SystemColors.AppWorkspace;
            m_imagePanel.Controls.Add(m_pictureBox);
            m_imagePanel.Resize += delegate { LayoutPageImage(); };

            m_textBox = new RichTextBox();
            m_textBox.Name = "pageText";
            m_textBox.Dock = DockStyle.Fill;
            m_textBox.ReadOnly = true;
            m_textBox.BackColor = Color.White;
            m_textBox.Visible = false;

            SuspendLayout();
            // Docked last-added first: the toolbar across the top, then the pages bar, then the page.
            Controls.Add(m_imagePanel);
            Controls.Add(m_imageEditor);
            Controls.Add(m_textBox);
            Controls.Add(m_pagesBar);
            Controls.Add(m_toolStrip);
            Name = "DocumentViewControl";
            Size = new Size(400, 300);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>One thumbnail of the pages bar: the page picture, its number, and a frame when current.</summary>
        private class PageThumbnail : Control
        {
            private Image m_thumbnail;
            private bool m_selected;
            public readonly int PageNumber;

            public PageThumbnail(int pageNumber, Image thumbnail)
            {
                PageNumber = pageNumber;
                m_thumbnail = thumbnail;
                Size = new Size(THUMB_WIDTH + 8, THUMB_HEIGHT + 22);
                Margin = new Padding(3);
                Cursor = Cursors.Hand;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            }

            public Image Thumbnail
            {
                set
                {
                    if (m_thumbnail != null)
                        m_thumbnail.Dispose();
                    m_thumbnail = value;
                    Invalidate();
                }
            }

            public bool Selected
            {
                get { return m_selected; }
                set
                {
                    m_selected = value;
                    Invalidate();
                }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(m_selected ? SystemColors.Highlight : (Parent != null ? Parent.BackColor : BackColor));
                if (m_thumbnail != null)
                    e.Graphics.DrawImage(m_thumbnail, 4, 4, THUMB_WIDTH, THUMB_HEIGHT);
                TextRenderer.DrawText(e.Graphics, PageNumber.ToString(), Font,
                    new Rectangle(0, THUMB_HEIGHT + 4, Width, 18),
                    m_selected ? SystemColors.HighlightText : SystemColors.ControlText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing && m_thumbnail != null)
                {
                    m_thumbnail.Dispose();
                    m_thumbnail = null;
                }
                base.Dispose(disposing);
            }
        }
    }
}
