/*
 * Draws a periodontal chart as a WinForms control. It paints a gradient or solid background with a
 * center line, side and arch labels and a ladder of gingival reference lines, then 32 tooth
 * images, then each tooth's measurement lines, pocket-depth bars, bleeding, suppuration, furcation
 * and mobility icons, plus numeric cell rows in the data view. PaintBackground runs before
 * PaintTeeth, and PaintTeeth ends with PaintPerio, which picks tooth ranges for the current
 * EPerioViewFlavor and hands each range to PaintPerioRange. PaintBackground also stores
 * m_TransGingivalLineSize, the pixel height of one measurement step that every later line and bar
 * is scaled by, so it must run first in every paint. ViewDataChanged rebuilds the per-view offset
 * tables whenever the view or data mode changes. One drawing path serves on-screen paints,
 * CloneCurrentView's PNG export and PaintToBitmap; the last two switch m_VirtualDraw and
 * m_ExcludeBackground while they draw.
 */
using System;

namespace Rallato.Perio.Engine2D {
    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    using Rallato.Perio.Common;
    using Rallato.PerioResources;
    
    /// <summary>
    /// The Rallato 2D Teeth Control for Perio.
    /// </summary>
    ///
    public class Rallato2DPerioTeethControl : Rallato2DPerioTeethBase {
        /// <summary>
        /// The graphical chart data needed.
        /// </summary>
        protected IGraphicalPerioData graphicalPerioData;
        /// <summary>
        /// Only X and Y of this rectangle are written in this class, from the left-button press
        /// point when selection is enabled; its width and height stay zero here.
        /// </summary>
        protected System.Drawing.Rectangle m_SelectionRect = new Rectangle(0,0,0,0);
        /// <summary>
        /// Set during CloneCurrentView and PaintToBitmap. While true, the background fill is
        /// skipped, data cells get a light gray outline instead of a filled strip, data text and
        /// D/C/M letters turn black, and the red-flag color still marks flagged values when prefs
        /// exist.
        /// </summary>
        protected bool m_ExcludeBackground = false;
        /// <summary>
        /// Starts as Multiple; assigning through SelectionType clears the current selection before
        /// the new mode is stored.
        /// </summary>
        protected ToothControlSelectionType m_SelectionType = ToothControlSelectionType.Multiple;
        /// <summary>
        /// PaintPerioRange reads these three switches each paint: the mucogingival one gates the
        /// blue MGJ lines on both sides, the furcation one gates furcation icons and the mobility
        /// one gates mobility icons.
        /// </summary>
        protected bool m_ShowMucogingivalJunction = true;
        protected bool m_ShowFurcation = true;
        protected bool m_ShowMobility = true;

        /// <summary>
        /// Gates only the left-button branch of Teeth2DControl_MouseDown; the right-click view
        /// reset works whatever this holds.
        /// </summary>
        protected bool m_selectionEnabled = true;

        /// <summary>
        /// Form notified through ViewChanged after a right click resets the view; null is allowed
        /// and only skips that notification.
        /// </summary>
        protected IPerioChartForm m_PerioChartForm = null;

        /// <summary>
        /// InitializeComponent runs first so the Resize and MouseDown handlers are attached, and
        /// the form is stored before Init so a later right click can reach it.
        /// </summary>
        public Rallato2DPerioTeethControl(bool aDataView, IPerioChartForm perioChartForm) {
            InitializeComponent();

            m_PerioChartForm = perioChartForm;

            this.Init(aDataView);
        }

        /// <summary>
        /// Sets the data-mode flag, the model height of one gingival step and the Normal view, then
        /// rebuilds the per-view tables through OnViewDataChanged before any tooth images are
        /// loaded.
        /// </summary>
        protected override void Init(bool aDataView) {
            m_DataView = aDataView;

            if (m_DataView) {
                // The same 14 versus 21 choice is repeated in ViewDataChanged, so both places must
                // change together or the step size would depend on which one ran last.
                m_GingivalLineSize = 14;
            }
            else {
                m_GingivalLineSize = 21;
            }

            m_PerioView = EPerioViewFlavor.Normal;

            // Called after m_PerioView is set because every table ViewDataChanged builds is keyed
            // on the view.
            OnViewDataChanged();

            // Double buffering with all painting done in WM_PAINT keeps the separate background
            // and teeth passes from flickering.
            this.SetStyle(ControlStyles.UserPaint |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.DoubleBuffer, true);

            // Setup tooth image sets.
            EToothSets tss = default(EToothSets);
            // Without chart preferences the default tooth set is used. GCPref is non-null only
            // when VP is, so VP is non-null inside this branch.
            if (GCPref != null) {
                tss = VP.ToothStyle;
            }
            // The chosen set is recorded, then the teeth are built and the image set and implant
            // images applied, in that order.
            m_CurrentToothSet = tss;
            this.InitTeeth();
            this.SetTeethImageSet(tss);
            SetImplantImages();

            m_DrawingTools[0] = new TreatmentDrawingTools(System.Drawing.Color.Red);
            m_DrawingTools[1] = new TreatmentDrawingTools(System.Drawing.Color.Blue);
            m_DrawingTools[2] = new TreatmentDrawingTools(System.Drawing.Color.Gray);
            m_DrawingTools[3] = new TreatmentDrawingTools(System.Drawing.Color.LightGray);
            m_DrawingTools[4] = new TreatmentDrawingTools(System.Drawing.Color.Green);
        }

        /// <summary>
        /// Attaches the Resize and MouseDown handlers; each call adds another subscription, since
        /// += does not replace an existing one.
        /// </summary>
        protected void InitializeComponent() {
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "Rallato2DTeethControl";
            this.Resize += new System.EventHandler(this.Teeth2DControl_Resize);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Teeth2DControl_MouseDown);
        }

        /// <summary>
        /// If not designed in Visual Studio, you must call this when appropriate to update the control.
        /// </summary>
        public void CallDataChanged() {
            // Invokes OnViewDataChanged only when it is non-null; Init calls it without this
            // check.
            if (OnViewDataChanged != null)
                OnViewDataChanged();
        }

        /// <summary>
        /// Pushes the data-mode flag into every tooth bitmap set, reapplies the 14/21 gingival step
        /// and rebuilds every lookup table for the current m_PerioView. All offsets used by
        /// PaintPerioRange, DrawDataRectangle and the mobility and furcation drawing come from
        /// these tables. After m_PerioView or m_DataView changes, this must run before the next
        /// paint, or positions from the old view are used.
        /// </summary>
        protected override void ViewDataChanged() {
            // The image collection and its set list may both be null before images are loaded; the
            // loop is then skipped.
            if (m_Images != null && m_Images.ToothImageSetCollection != null) {
                foreach (RallatoToothBmpSet bmps in m_Images.ToothImageSetCollection)
                    bmps.DataView = m_DataView;
            }
            if (m_DataView) {
                m_GingivalLineSize = 14;
            }
            else {
                m_GingivalLineSize = 21;
            }

            // The first group is read when m_DataView is true and the second otherwise;
            // PaintPerioRange picks between paired tables such as m_ptdoa and m_ptoa for each
            // tooth.
            m_ptdoa = new PerioToothDataOffsetArray(m_PerioView);
            m_ptbdoa = new PerioToothBloodDataOffsetArray(m_PerioView);
            m_ptmda = new PerioToothMobilityDataArray(m_PerioView);
            m_ptfdo = new PerioToothFurcationDataOffsetArray(m_PerioView);
            m_dra = new DataRectangleArray(m_PerioView);
            m_pdbf = new PerioDataBorderFactor(m_PerioView);
            m_pdflff = new PerioDataFacialLingualFontFactor(m_PerioView);
            m_pDCMMCD = new PerioDCMMCDArray(m_PerioView);
            
            m_ptoa = new PerioToothOffsetArray(m_PerioView);
            m_ptboa = new PerioToothBloodOffsetArray(m_PerioView);
            m_ptma = new PerioToothMobilityArray(m_PerioView);
            m_ptfo = new PerioToothFurcationOffsetArray(m_PerioView);
            m_bsf = new BitmapSizeFactors(m_PerioView);
        }

        /// <summary>
        /// Per-view tables rebuilt in ViewDataChanged. In the data view PaintPerioRange reads
        /// m_ptdoa, m_ptbdoa, m_ptfdo and m_ptmda, and otherwise m_ptoa, m_ptboa, m_ptfo and
        /// m_ptma. m_dra supplies the data-row offsets and height, m_pdflff the divisor for the
        /// vertical end-title font, and m_pDCMMCD the y offset of the D/C/M letters.
        /// </summary>
        private PerioToothDataOffsetArray m_ptdoa;
        private PerioToothBloodDataOffsetArray m_ptbdoa;
        private PerioToothMobilityDataArray m_ptmda;
        private PerioToothFurcationDataOffsetArray m_ptfdo;
        private PerioToothOffsetArray m_ptoa;
        private PerioToothBloodOffsetArray m_ptboa;
        private PerioToothMobilityArray m_ptma;
        private PerioToothFurcationOffsetArray m_ptfo;
        private DataRectangleArray m_dra;
        private PerioDataFacialLingualFontFactor m_pdflff;
        private PerioDCMMCDArray m_pDCMMCD;

        /// <summary>
        /// Clone the current view of the 2D teeth control to a file.
        /// </summary>
        public void CloneCurrentView(string fileName, bool excludeBackground, int newWidth, int newHeight) {
            this.Width = newWidth;
            this.Height = newHeight;
            m_ExcludeBackground = excludeBackground;

            try {
                // Width and Height are read after the resize, so the bitmap takes whatever size
                // the control accepted.
                using (Bitmap dataView = new Bitmap(Width, Height)) {
                    using (Graphics gView = Graphics.FromImage(dataView)) {
                        PaintOptions ops = new PaintOptions();
                        // Gingival lines are drawn when there are no chart preferences and
                        // otherwise follow VP.ShowGingivaLines, the same rule OnPaintBackground
                        // uses.
                        ops.DrawGingivalLines = this.GCPref == null ? true : this.VP.ShowGingivaLines;
                        // With excludeBackground the bitmap starts white, and PaintBackground then
                        // skips its own fill because m_ExcludeBackground is already true.
                        if (excludeBackground) {
                            using (SolidBrush sb = new SolidBrush(Color.White)) {
                                RectangleF bkgRect = new RectangleF(0, 0, Width, Height);
                                gView.FillRectangle(sb, bkgRect);
                            }
                        }
                        // The background must be painted before the teeth because PaintBackground
                        // sets m_TransGingivalLineSize, which scales the perio lines PaintTeeth
                        // draws.
                        PaintBackground(gView, ops);
                        PaintTeeth(gView);
                        // Save runs inside both using blocks, before the Graphics and Bitmap are
                        // disposed. An exception from painting or saving still reaches the caller
                        // after finally has reset the flag.
                        dataView.Save(fileName, ImageFormat.Png);
                    }
                }
            }
            finally {
                // Reset to false rather than to a saved value, so a caller that had it set loses
                // that setting.
                m_ExcludeBackground = false;
            }
        }

        /// <summary>
        /// The selection is cleared before the mode changes, so no selection made under the old
        /// mode survives.
        /// </summary>
        public ToothControlSelectionType SelectionType {
            get { return this.m_SelectionType; }
            set {
                this.SelectedToothPositions = null;
                this.m_SelectionType = value;
            }
        }

        /// <summary>
        /// Scans the whole m_ToothCollection each time it is read; returns zero when no tooth is
        /// selected.
        /// </summary>
        public int SelectionCount {
            get {
                int result = 0;
                foreach (PerioTooth2D ptt in m_ToothCollection) {
                    if (ptt.Selected)
                        result++;
                }
                return result;
            }
        }

        /// <summary>
        /// Return / set the graphical perio data.
        /// </summary>
        public IGraphicalPerioData GraphicalPerioData {
            // When this is null, PaintPerio draws no measurements and PaintTeeth numbers teeth in
            // the US system. DrawPocketDepth reads it directly, so it depends on PaintPerio's null
            // check having passed.
            get {
                return this.graphicalPerioData;
            }
            // Assigning stores the reference only and does not repaint; the new data appears on
            // the next paint.
            set {
                this.graphicalPerioData = value;
            }
        }

        /// <summary>
        /// Read by PaintPerioRange for both the facial and the lingual MGJ line; changes take
        /// effect on the next paint.
        /// </summary>
        public bool ShowMucogingivalJunction {
            get {
                return this.m_ShowMucogingivalJunction;
            }
            set {
                this.m_ShowMucogingivalJunction = value;
            }
        }

        public bool ShowBleeding {
            get {
                return this.m_ShowBleeding;
            }
            set {
                this.m_ShowBleeding = value;
            }
        }

        public bool ShowSuppuration {
            get {
                return this.m_ShowSuppuration;
            }
            set {
                this.m_ShowSuppuration = value;
            }
        }

        /// <summary>
        /// PaintPerioRange checks this last, after HasFurcation and a positive furcation X, so
        /// hiding it skips only the furcation icons.
        /// </summary>
        public bool ShowFurcation {
            get {
                return this.m_ShowFurcation;
            }
            set {
                this.m_ShowFurcation = value;
            }
        }

        /// <summary>
        /// When false, PaintPerioRange skips the mobility icon for every tooth.
        /// </summary>
        public bool ShowMobility {
            get {
                return this.m_ShowMobility;
            }
            set {
                this.m_ShowMobility = value;
            }
        }

        /// <summary>
        /// Passed as drawProbeDepth to the gingival-margin DrawFacialLine and DrawLingualLine
        /// calls; on the facial side that draws a pocket-depth bar at each of the three sites.
        /// </summary>
        public bool ShowProbeDepth {
            get {
                return this.m_ShowProbeDepth;
            }
            set {
                this.m_ShowProbeDepth = value;
            }
        }

        /// <summary>
        /// Paints, in order, the background fill, the center line with its fading ends, the R/L
        /// legend, the LINGUAL/FACIAL and arch labels, and the ladder of gingival reference lines.
        /// Model coordinates become client pixels through m_Matrix; usually a model point is
        /// transformed only to read its Y, and X is then replaced with a client or virtual edge.
        /// m_TransGingivalLineSize is set even when no lines are drawn, because later drawing needs
        /// it.
        /// </summary>
        protected void PaintBackground(Graphics WindowGraphics, PaintOptions PaintOpts) {

            RectangleF LowerLeft;
            float Center;
            LinearGradientBrush gradient;

            // A scratch pair reused by every section. Each section overwrites the coordinates it
            // needs before transforming, except the R/L legend, which keeps the center-line Ys for
            // most views.
            PointF[] temporaryPoints = new PointF[2];
            temporaryPoints[0] = new PointF(0f, 0f);
            temporaryPoints[1] = new PointF(0f, 0f);

            //
            // Calculate the bottom and top rectangles
            //
            LinearGradientBrush gradientRect;
            // Skipped entirely when the caller turns off FillBackground or when exporting without
            // a background.
            if (PaintOpts.FillBackground && !m_ExcludeBackground) {
                // A null VP falls into the gradient branch with gray-to-black colors, because
                // GCPref is then null too.
                if (VP == null || VP.GradientOnBackground) {
                    gradientRect = null;
                    try {
                        Rectangle TestRectangle1 = this.ClientRectangle;
                        Rectangle rect1 = new Rectangle(TestRectangle1.Location, this.ClientRectangle.Size);
                        // Transforming the model origin gives the client Y of the center line;
                        // only that Y is used.
                        m_Matrix.TransformPoints(temporaryPoints);
                        // For any style but Lower, the gradient rectangle runs from the client top
                        // down to the center line; with a center Y of 200 and top 0 it is 201
                        // pixels tall.
                        if (m_HorizontalStyle != ControlHorizontalStyle.Lower) {
                            //
                            // Draw Top Teeth
                            //
                            rect1.Height = (int)temporaryPoints[0].Y - rect1.Top + 1;
                            if (GCPref != null) {
                                gradientRect = new LinearGradientBrush(rect1,
                                   GCPref.BackgroundStartColor, GCPref.BackgroundEndColor,
                                   LinearGradientMode.Vertical);
                            }
                            else {
                                gradientRect = new LinearGradientBrush(rect1,
                                   Color.Gray, Color.Black,
                                   LinearGradientMode.Vertical);
                            }
                        }
                        else {
                            //
                            // Draw Bottom Teeth
                            //
                            rect1.Height = rect1.Bottom - (int)temporaryPoints[0].Y + 1;
                            // For the Lower style the height runs from the center line to the
                            // bottom, and Y is set that far above the center line. With center 200
                            // and bottom 400 the height is 201 and Y is -1, so the brush again
                            // ends at the center line.
                            rect1.Y = (int)temporaryPoints[0].Y - rect1.Height;
                            if (GCPref != null) {
                                gradientRect = new LinearGradientBrush(rect1,
                                   GCPref.BackgroundStartColor, GCPref.BackgroundEndColor,
                                   LinearGradientMode.Vertical);
                            }
                            else {
                                gradientRect = new LinearGradientBrush(rect1,
                                   Color.Gray, Color.Black,
                                   LinearGradientMode.Vertical);
                            }
                        }

                        // TileFlipXY mirrors the gradient beyond its rectangle, so filling the
                        // whole client area gives the start color at the outer edge, the end color
                        // at the center line and the reverse past it.
                        gradientRect.WrapMode = System.Drawing.Drawing2D.WrapMode.TileFlipXY;

                        // Fill in background.
                        WindowGraphics.FillRectangle(gradientRect, this.ClientRectangle);
                    }
                    finally {
                        // Disposal sits in finally so the brush is released even if the fill
                        // throws; it stays null if creating the brush failed.
                        if (gradientRect != null)
                            gradientRect.Dispose();
                    }
                }
                else {
                    // Solid mode fills everything with the start color, then paints a band in the
                    // end color between model Y -720 and 690.
                    Rectangle TestRectangle1 = this.ClientRectangle;
                    RectangleF rectf1 = new RectangleF(TestRectangle1.Location, this.ClientRectangle.Size);
                    SolidBrush sb;
                    if (GCPref != null) {
                        sb = new SolidBrush(this.GCPref.BackgroundStartColor);
                    }
                    else {
                        sb = new SolidBrush(Color.Gray);
                    }
                    using (sb) {
                        // Fill in background.
                        WindowGraphics.FillRectangle(sb, this.ClientRectangle);

                        // The same brush is recolored and reused for the band; without prefs the
                        // band is black on gray.
                        sb.Color = this.GCPref != null ? this.GCPref.BackgroundEndColor : Color.Black;
                        // The X values are still 0 from the start of the method; only the
                        // transformed Ys are used, and the rectangle keeps the client's X and
                        // width.
                        temporaryPoints[0].Y = -720;
                        temporaryPoints[1].Y = 690;
                        m_Matrix.TransformPoints(temporaryPoints);
                        rectf1.Y = temporaryPoints[0].Y;
                        rectf1.Height = temporaryPoints[1].Y - temporaryPoints[0].Y;
                        WindowGraphics.FillRectangle(sb, rectf1);
                    }
                }
            }

            //
            // Draw Center Line
            //
            Pen pen2 = new Pen(PaintOpts.CenterLineColor, 1.5F);

            // Model x of -1440 and 1440 at y 0 are transformed to find the center-line Y; the
            // transformed X values are then replaced.
            temporaryPoints[0].X = -1440;
            temporaryPoints[0].Y = 0;
            temporaryPoints[1].X = 1440;
            temporaryPoints[1].Y = 0;
            m_Matrix.TransformPoints(temporaryPoints);
            //
            // Center Line
            //
            {
                Rectangle TestRect = this.ClientRectangle;
                // Center is the client width less its left edge. The line spans 20% to 80% of it,
                // so with width 1000 and left 0 it runs from x 200 to 800.
                Center = TestRect.Width - this.ClientRectangle.Left;
            }
            temporaryPoints[0].X = Center * 0.2F;
            temporaryPoints[1].X = Center * 0.8F;
            WindowGraphics.DrawLine(pen2,
                                             temporaryPoints[0],
                                             temporaryPoints[1]);

            // Draw Fade on each end
            LowerLeft = new RectangleF();
            // Each fade piece is 1 pixel tall at the line's Y and 15% wide: the left one covers 5%
            // to 20% and the right one 80% to 95%, so both meet the line's ends. With width 1000
            // that is 50 to 200 and 800 to 950.
            LowerLeft.X = Center * 0.05F;
            LowerLeft.Width = Center * 0.15F;
            LowerLeft.Y = temporaryPoints[1].Y;
            LowerLeft.Height = 1;

            Color gradientColorTopGradient = Color.Black;
            if (GCPref != null) {
                gradientColorTopGradient = this.GCPref.BackgroundEndColor;
            }
            // On screen, the ends fade from the background end color into the line color. In
            // virtual draw no gradient is used; a 2-pixel black line spans 5% to 95% over the
            // thinner center line instead.
            if (!m_VirtualDraw) {
                gradient = new LinearGradientBrush(LowerLeft,
                                                  gradientColorTopGradient,
                                                  PaintOpts.CenterLineColor,
                                                  LinearGradientMode.Horizontal);
                try {
                    WindowGraphics.FillRectangle(gradient, LowerLeft);

                    LowerLeft.X = Center * 0.8F;
                    // The first brush is disposed before the mirrored one replaces it, and finally
                    // disposes whichever brush is current.
                    gradient.Dispose();
                    gradient = new LinearGradientBrush(LowerLeft,
                                                       PaintOpts.CenterLineColor,
                                                       gradientColorTopGradient,
                                                       LinearGradientMode.Horizontal);
                    WindowGraphics.FillRectangle(gradient, LowerLeft);
                }
                finally {
                    gradient.Dispose();
                }
            }
            else {
                using (Pen blackPen = new Pen(Brushes.Black, 2)) {
                    Rectangle TestRect = this.ClientRectangle;
                    Center = TestRect.Width - this.ClientRectangle.Left;
                    temporaryPoints[0].X = Center * 0.05F;
                    temporaryPoints[1].X = Center * 0.95F;
                    WindowGraphics.DrawLine(blackPen,
                                                     temporaryPoints[0],
                                                     temporaryPoints[1]);
                }
            }

            // Legend X comes from the virtual size's edges when drawing to a bitmap and from the
            // client rectangle otherwise. Y is still the center-line Y from the earlier transform,
            // unless one of the buccal or lingual single views below replaces it.
            if (m_VirtualDraw) {
                temporaryPoints[0].X = 0;
                temporaryPoints[1].X = m_VirtualClientSize.Width - 1;
            }
            else {
                temporaryPoints[0].X = this.ClientRectangle.Left;
                temporaryPoints[1].X = this.ClientRectangle.Right;
            }

            if (VP == null || VP.ShowLeftRightLegend) {
                // Legend font size is a quarter of the tooth window width, floored at 1 so a tiny
                // or empty window never asks Font for a size of zero, which it rejects.
                Single fontSizeMD = this.m_ToothWindowSize.Width / 4;
                if (fontSizeMD < 1)
                    fontSizeMD = 1;
                // Virtual draw or a missing VP gives black text; otherwise the AreaText color from
                // VP is used.
                SolidBrush SB = new SolidBrush((m_VirtualDraw || VP == null) ? Color.Black : VP.GetColor(ColorPreference.AreaText));
                using (SB) {
                    Font F = new Font("Arial", fontSizeMD, FontStyle.Bold);

                    // Adjust the y-offset if we're showing the inside of the mouth
                    if (m_PerioView == EPerioViewFlavor.PerioBuccal_Upper || m_PerioView == EPerioViewFlavor.Buccal_Lower) {
                        PointF[] fontOffsetPts = new PointF[2];
                        fontOffsetPts[0] = new PointF(-1440, -30);
                        fontOffsetPts[1] = new PointF(1440, -30);
                        m_Matrix.TransformPoints(fontOffsetPts);
                        temporaryPoints[0].Y = fontOffsetPts[0].Y;
                        temporaryPoints[1].Y = fontOffsetPts[1].Y;
                    }
                    else if (m_PerioView == EPerioViewFlavor.Lingual_Lower || m_PerioView == EPerioViewFlavor.Lingual_Upper) {
                        PointF[] fontOffsetPts = new PointF[2];
                        fontOffsetPts[0] = new PointF(-1440, 40);
                        fontOffsetPts[1] = new PointF(1440, 40);
                        m_Matrix.TransformPoints(fontOffsetPts);
                        temporaryPoints[0].Y = fontOffsetPts[0].Y;
                        temporaryPoints[1].Y = fontOffsetPts[1].Y;
                    }

                    using (F) {
                        using (StringFormat facialFormat = new StringFormat()) {
                            facialFormat.Alignment = StringAlignment.Near;
                            facialFormat.LineAlignment = StringAlignment.Center;

                            // Virtual draw has one hand-placed case per view, with small pixel
                            // nudges; views not listed, such as Both_Upper, get no legend.
                            if (m_VirtualDraw) {
                                if (m_PerioView == EPerioViewFlavor.Normal) {
                                    WindowGraphics.DrawString("R", F, SB, temporaryPoints[0], facialFormat);
                                    // Adding DirectionRightToLeft makes Near alignment mean the
                                    // right side, so "L" ends at the right-edge point instead of
                                    // starting there. The flag stays set for later strings drawn
                                    // with this format.
                                    facialFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                                    WindowGraphics.DrawString("L", F, SB, temporaryPoints[1], facialFormat);
                                }
                                else if (m_PerioView == EPerioViewFlavor.Lingual_Upper) {
                                    facialFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                                    WindowGraphics.DrawString("L", F, SB, temporaryPoints[1].X, temporaryPoints[1].Y - 15, facialFormat);
                                }
                                else if (m_PerioView == EPerioViewFlavor.Buccal_Lower) {
                                    facialFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                                    WindowGraphics.DrawString("L", F, SB, temporaryPoints[1].X, temporaryPoints[1].Y + 30, facialFormat);
                                }
                                else if (m_PerioView == EPerioViewFlavor.PerioBuccal_Both) {
                                    WindowGraphics.DrawString("R", F, SB, temporaryPoints[0].X, temporaryPoints[0].Y + 5, facialFormat);
                                    facialFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                                    WindowGraphics.DrawString("L", F, SB, temporaryPoints[1].X, temporaryPoints[1].Y + 5, facialFormat);
                                }
                                else if (m_PerioView == EPerioViewFlavor.Lingual_Both) {
                                    WindowGraphics.DrawString("R", F, SB, temporaryPoints[0], facialFormat);
                                    facialFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                                    WindowGraphics.DrawString("L", F, SB, temporaryPoints[1], facialFormat);
                                }
                                else if (m_PerioView == EPerioViewFlavor.PerioLingual_Child) {
                                    facialFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                                    WindowGraphics.DrawString("L", F, SB, temporaryPoints[1].X, temporaryPoints[1].Y + 5, facialFormat);
                                }
                                else if (m_PerioView == EPerioViewFlavor.Lingual_Lower) {
                                    WindowGraphics.DrawString("R", F, SB, temporaryPoints[0].X, temporaryPoints[0].Y - 10, facialFormat);
                                }
                                else if (m_PerioView == EPerioViewFlavor.PerioBuccal_Upper) {
                                    WindowGraphics.DrawString("R", F, SB, temporaryPoints[0].X, temporaryPoints[0].Y + 30, facialFormat);
                                }
                                else if (m_PerioView == EPerioViewFlavor.PerioBuccal_Both_Child) {
                                    WindowGraphics.DrawString("R", F, SB, temporaryPoints[0].X, temporaryPoints[0].Y + 5, facialFormat);
                                }
                            }
                            else {
                                // Hide the left/right markers on single-view perio charts.
                                if (m_PerioView != EPerioViewFlavor.Lingual_Upper && m_PerioView != EPerioViewFlavor.Buccal_Lower && m_PerioView != EPerioViewFlavor.PerioLingual_Child) {
                                    // On screen, "R" is drawn for every view except the three
                                    // listed, and "L" below follows the same pattern with its own
                                    // three exclusions.
                                    WindowGraphics.DrawString("R", F, SB, temporaryPoints[0], facialFormat);
                                }
                                facialFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                                // Hide the left/right markers on single-view perio charts.
                                if (m_PerioView != EPerioViewFlavor.Lingual_Lower && m_PerioView != EPerioViewFlavor.PerioBuccal_Upper && m_PerioView != EPerioViewFlavor.PerioBuccal_Both_Child) {
                                    WindowGraphics.DrawString("L", F, SB, temporaryPoints[1], facialFormat);
                                }
                            }
                        }
                    }
                    // The LINGUAL/FACIAL font is an eighth of the tooth window width, half the
                    // legend size, again floored at 1. The legend font is already disposed by the
                    // using above, while SB stays alive for these labels.
                    fontSizeMD = this.m_ToothWindowSize.Width / 8;
                    if (fontSizeMD < 1)
                        fontSizeMD = 1;
                    F = new Font("Arial", fontSizeMD, FontStyle.Bold);
                    using (F) {

                        // Model y of -100 and 100 give the two label rows beside the center line;
                        // X is then replaced by the left edge.
                        temporaryPoints[0].X = -2400;
                        temporaryPoints[0].Y = -100;
                        temporaryPoints[1].X = -2400;
                        temporaryPoints[1].Y = 100;
                        m_Matrix.TransformPoints(temporaryPoints);

                        if (m_VirtualDraw) {
                            temporaryPoints[0].X = 0;
                            temporaryPoints[1].X = temporaryPoints[0].X;
                        }
                        else {
                            temporaryPoints[0].X = this.ClientRectangle.Left;
                            temporaryPoints[1].X = temporaryPoints[0].X;
                        }

                        // NoWrap and NoClip keep each label on one line even at the client edge.
                        StringFormat facialFormat = new StringFormat(
                          StringFormatFlags.NoWrap |
                          StringFormatFlags.NoClip);
                        using (facialFormat) {
                            // Side labels appear only outside the data view; there,
                            // DrawDataRectangle puts LINGUAL and FACIAL end titles beside the data
                            // rows instead.
                            if (!m_DataView) {
                                facialFormat.Alignment = StringAlignment.Near;
                                facialFormat.LineAlignment = StringAlignment.Center;

                                if (m_VirtualDraw) {
                                    // In virtual draw, Normal gets both rows. The next if starts a
                                    // new chain in which Normal matches no case, so it is not
                                    // drawn twice.
                                    if (m_PerioView == EPerioViewFlavor.Normal) {
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[0], facialFormat);
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[1], facialFormat);
                                    }
                                    if (m_PerioView == EPerioViewFlavor.PerioBuccal_Both) {
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[0].X, temporaryPoints[0].Y + 10, facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.PerioBuccal_Upper || m_PerioView == EPerioViewFlavor.Buccal_Lower) {
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[0].X, temporaryPoints[0].Y + 10, facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.Lingual_Both) {
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[1], facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.Lingual_Lower || m_PerioView == EPerioViewFlavor.Lingual_Upper) {
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[1], facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.PerioBuccal_Both_Child || m_PerioView == EPerioViewFlavor.PerioLingual_Child) {
                                        // Draw the lingual label for both the upper and lower arches in the "both" view.
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[0], facialFormat);
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[1], facialFormat);
                                    }
                                }
                                else {
                                    // On screen, the first-row label is left out for the lingual
                                    // views and the second-row label for the buccal views.
                                    if (m_PerioView != EPerioViewFlavor.Lingual_Both && m_PerioView != EPerioViewFlavor.Lingual_Upper && m_PerioView != EPerioViewFlavor.Lingual_Lower) {
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[0], facialFormat);
                                    }
                                    if (m_PerioView != EPerioViewFlavor.PerioBuccal_Both && m_PerioView != EPerioViewFlavor.Buccal_Lower && m_PerioView != EPerioViewFlavor.PerioBuccal_Upper) {
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[1], facialFormat);
                                    }
                                }
                                // Far alignment right-aligns the same labels at the right edge,
                                // which is the virtual width less one in bitmaps and the client
                                // right on screen.
                                facialFormat.Alignment = StringAlignment.Far;
                                if (m_VirtualDraw) {
                                    temporaryPoints[0].X = m_VirtualClientSize.Width - 1;
                                    temporaryPoints[1].X = temporaryPoints[0].X;
                                    if (m_PerioView == EPerioViewFlavor.Normal) {
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[0], facialFormat);
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[1], facialFormat);
                                    }
                                    if (m_PerioView == EPerioViewFlavor.PerioBuccal_Upper || m_PerioView == EPerioViewFlavor.Buccal_Lower) {
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[0].X, temporaryPoints[0].Y + 10, facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.PerioBuccal_Both) {
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[0].X, temporaryPoints[0].Y + 10, facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.Lingual_Both) {
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[1], facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.Lingual_Lower || m_PerioView == EPerioViewFlavor.Lingual_Upper) {
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[1], facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.PerioBuccal_Both_Child || m_PerioView == EPerioViewFlavor.PerioLingual_Child) {
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[0], facialFormat);
                                        WindowGraphics.DrawString("LINGUAL", F, SB, temporaryPoints[1], facialFormat);
                                    }
                                }
                                else {
                                    temporaryPoints[0].X = this.ClientRectangle.Right;
                                    temporaryPoints[1].X = temporaryPoints[0].X;
                                    if (m_PerioView != EPerioViewFlavor.Lingual_Both && m_PerioView != EPerioViewFlavor.Lingual_Upper && m_PerioView != EPerioViewFlavor.Lingual_Lower) {
                                        WindowGraphics.DrawString("LINGUAL",
                                          F, SB,
                                          temporaryPoints[0],
                                          facialFormat);
                                    }
                                    if (m_PerioView != EPerioViewFlavor.PerioBuccal_Both && m_PerioView != EPerioViewFlavor.Buccal_Lower && m_PerioView != EPerioViewFlavor.PerioBuccal_Upper) {
                                        WindowGraphics.DrawString("LINGUAL",
                                          F, SB,
                                          temporaryPoints[1],
                                          facialFormat);
                                    }
                                }
                            }

                            // Model y of -1250 and 1250 give the outer rows used by the FACIAL
                            // labels, beyond the LINGUAL ones; X again becomes the left edge.
                            temporaryPoints[0].X = -2400;
                            temporaryPoints[0].Y = -1250;
                            temporaryPoints[1].X = 2400;
                            temporaryPoints[1].Y = 1250;
                            m_Matrix.TransformPoints(temporaryPoints);

                            if (m_VirtualDraw) {
                                temporaryPoints[0].X = 0;
                                temporaryPoints[1].X = temporaryPoints[0].X;
                            }
                            else {
                                temporaryPoints[0].X = this.ClientRectangle.Left;
                                temporaryPoints[1].X = temporaryPoints[0].X;
                            }
    
                            // MANDIBULAR and MAXILLARY are drawn only into bitmaps, in the data
                            // view too. SmoothingMode stays HighQuality on this Graphics for
                            // everything drawn afterwards.
                            if (m_VirtualDraw) {
                                facialFormat.Alignment = StringAlignment.Center;
                                facialFormat.LineAlignment = StringAlignment.Near;
                                WindowGraphics.SmoothingMode = SmoothingMode.HighQuality;
                                // The child views place both arch names at fixed offsets from the
                                // left and bottom or top; the buccal views show no MANDIBULAR
                                // label.
                                if (m_PerioView == EPerioViewFlavor.PerioBuccal_Both_Child || m_PerioView == EPerioViewFlavor.PerioLingual_Child) {
                                    WindowGraphics.DrawString("MANDIBULAR", F, SB,
                                        this.ClientRectangle.Left + 120, this.ClientRectangle.Bottom - 30, facialFormat);
                                }
                                else if (m_PerioView == EPerioViewFlavor.Buccal_Lower || m_PerioView == EPerioViewFlavor.PerioBuccal_Both || m_PerioView == EPerioViewFlavor.PerioBuccal_Upper) {
                                    // Do nothing because there should be no MANDIBULAR label for these flavors.
                                }
                                else {
                                    // The center X is half the usable width plus 8, and the label
                                    // sits one font height above the bottom.
                                    WindowGraphics.DrawString("MANDIBULAR", F, SB,
                                      (this.ClientRectangle.Width - this.ClientRectangle.Left) / 2 + 8,
                                      this.ClientRectangle.Bottom - F.GetHeight(), facialFormat);
                                }
                                // Lingual_Both shows no MAXILLARY label; the two child views were
                                // already taken by the first branch.
                                if (m_PerioView == EPerioViewFlavor.PerioBuccal_Both_Child || m_PerioView == EPerioViewFlavor.PerioLingual_Child) {
                                    WindowGraphics.DrawString("MAXILLARY", F, SB, this.ClientRectangle.Left + 100, this.ClientRectangle.Top + 30, facialFormat);
                                }
                                else if (m_PerioView == EPerioViewFlavor.PerioBuccal_Both_Child || m_PerioView == EPerioViewFlavor.Lingual_Both || m_PerioView == EPerioViewFlavor.PerioLingual_Child) {
                                    // Do nothing since there should be no MAXILLARY label for these flavors.
                                }
                                else {
                                    WindowGraphics.DrawString("MAXILLARY", F, SB,
                                        (this.ClientRectangle.Width - this.ClientRectangle.Left) / 2,
                                        this.ClientRectangle.Top, facialFormat);
                                }
                            }

                            // FACIAL labels follow the LINGUAL pattern: outside the data view
                            // only, left column with Near alignment first, then the right column
                            // with Far.
                            if (!m_DataView) {
                                facialFormat.Alignment = StringAlignment.Near;
                                if (m_VirtualDraw) {
                                    if (m_PerioView == EPerioViewFlavor.Normal) {
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[0].X, temporaryPoints[0].Y - 15, facialFormat);
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[1].X, temporaryPoints[1].Y - 15, facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.PerioBuccal_Both) {
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[0].X, temporaryPoints[0].Y - 20, facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.Buccal_Lower || m_PerioView == EPerioViewFlavor.PerioBuccal_Upper) {
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[0].X, temporaryPoints[0].Y - 50, facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.Lingual_Both) {
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[1].X, temporaryPoints[1].Y - 10, facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.Lingual_Upper || m_PerioView == EPerioViewFlavor.Lingual_Lower) {
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[1].X, temporaryPoints[1].Y - 15, facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.PerioBuccal_Both_Child || m_PerioView == EPerioViewFlavor.PerioLingual_Child) {
                                        // Draw the FACIAL label for both the upper and lower arches in the "both" view.
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[0].X, temporaryPoints[0].Y - 20, facialFormat);
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[1], facialFormat);
                                    }
                                }
                                else {
                                    if (m_PerioView != EPerioViewFlavor.Lingual_Both && m_PerioView != EPerioViewFlavor.Lingual_Upper && m_PerioView != EPerioViewFlavor.Lingual_Lower) {
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[0], facialFormat);
                                    }
                                    if (m_PerioView != EPerioViewFlavor.PerioBuccal_Both && m_PerioView != EPerioViewFlavor.Buccal_Lower && m_PerioView != EPerioViewFlavor.PerioBuccal_Upper) {
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[1], facialFormat);
                                    }
                                }
                                facialFormat.Alignment = StringAlignment.Far;
                                if (m_VirtualDraw) {
                                    temporaryPoints[0].X = m_VirtualClientSize.Width - 1;
                                    temporaryPoints[1].X = temporaryPoints[0].X;
                                    if (m_PerioView == EPerioViewFlavor.Normal) {
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[0].X, temporaryPoints[0].Y - 15, facialFormat);
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[1].X, temporaryPoints[1].Y - 15, facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.PerioBuccal_Both) {
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[0].X, temporaryPoints[0].Y - 20, facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.Buccal_Lower || m_PerioView == EPerioViewFlavor.PerioBuccal_Upper) {
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[0].X, temporaryPoints[0].Y - 50, facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.Lingual_Both) {
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[1].X, temporaryPoints[1].Y - 10, facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.Lingual_Upper || m_PerioView == EPerioViewFlavor.Lingual_Lower) {
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[1].X, temporaryPoints[1].Y - 15, facialFormat);
                                    }
                                    else if (m_PerioView == EPerioViewFlavor.PerioBuccal_Both_Child || m_PerioView == EPerioViewFlavor.PerioLingual_Child) {
                                        // Draw the FACIAL label for both the upper and lower arches in the "both" view.
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[0].X, temporaryPoints[0].Y - 20, facialFormat);
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[1], facialFormat);
                                    }
                                }
                                else {
                                    temporaryPoints[0].X = this.ClientRectangle.Right;
                                    temporaryPoints[1].X = temporaryPoints[0].X;
                                    if (m_PerioView != EPerioViewFlavor.Lingual_Both && m_PerioView != EPerioViewFlavor.Lingual_Upper && m_PerioView != EPerioViewFlavor.Lingual_Lower) {
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[0], facialFormat);
                                    }
                                    if (m_PerioView != EPerioViewFlavor.PerioBuccal_Both && m_PerioView != EPerioViewFlavor.Buccal_Lower && m_PerioView != EPerioViewFlavor.PerioBuccal_Upper) {
                                        WindowGraphics.DrawString("FACIAL", F, SB, temporaryPoints[1], facialFormat);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Draw horizontal gingival line and the lines
            // above them.
            temporaryPoints[0].X = -2400;
            // Model heights 910 and 910 plus one gingival step are transformed, and their
            // difference is the client height of one step. For example, a matrix that halves Y
            // with a step of 21 stores 10.5 pixels.
            temporaryPoints[1].X = -2400;
            temporaryPoints[0].Y = 910;
            temporaryPoints[1].Y = (float)(910 + this.m_GingivalLineSize);
            //
            // Convert points to client co-ords
            //
            m_Matrix.TransformPoints(temporaryPoints);
            this.m_TransGingivalLineSize = temporaryPoints[1].Y - temporaryPoints[0].Y;

            // Only the reference lines depend on this option; m_TransGingivalLineSize is already
            // stored either way.
            if (PaintOpts.DrawGingivalLines) {
                int baseYOffset;
                if (m_DataView) {
                    baseYOffset = 1022;
                }
                else {
                    baseYOffset = 910;
                }
                // The loop steps two gingival steps at a time until model y 1225. With step 21
                // from 910 it draws at 910, 952, up to 1204; with step 14 from 1022 it draws at
                // 1022, 1050, up to 1218. Both give 8 passes.
                int yOffset = baseYOffset;
                int cnt = 1;

                while (yOffset < 1225) {

                    // On screen the line color comes from prefs; bitmaps always use black.
                    Color sc = Color.Black;
                    if (GCPref != null && !m_VirtualDraw) {
                        sc = GCPref.GC_GingivaLinesColor;
                    }

                    Pen pen;
                    // Passes 1 to 4 are opaque, and passes 5 to 8 use alpha 178, 140, 99 and 68,
                    // so the ladder fades outward. In virtual draw every pass uses an opaque
                    // 2-pixel pen.
                    switch (cnt) {
                        case 5:
                            if (!m_VirtualDraw)
                                pen = new Pen(Color.FromArgb(178, sc.R, sc.G, sc.B), 1.5F);
                            else
                                pen = new Pen(sc, 2);
                            break;
                        case 6:
                            if (!m_VirtualDraw)
                                pen = new Pen(Color.FromArgb(140, sc.R, sc.G, sc.B), 1.5F);
                            else
                                pen = new Pen(sc, 2);
                            break;
                        case 7:
                            if (!m_VirtualDraw)
                                pen = new Pen(Color.FromArgb(99, sc.R, sc.G, sc.B), 1.5F);
                            else
                                pen = new Pen(sc, 2);
                            break;
                        case 8:
                            if (!m_VirtualDraw)
                                pen = new Pen(Color.FromArgb(68, sc.R, sc.G, sc.B), 1.5F);
                            else
                                pen = new Pen(sc, 2);
                            break;
                        default:
                            if (!m_VirtualDraw)
                                pen = new Pen(sc, 1.5F);
                            else
                                pen = new Pen(sc, 2);
                            break;
                    }

                    // The first pair is drawn for any horizontal style other than the enum's
                    // default value. Each model Y is transformed and the line spans the full
                    // client width.
                    if (m_HorizontalStyle != default(ControlHorizontalStyle)) {
                        // Line above Upper Row
                        temporaryPoints[0].X = -2400;
                        temporaryPoints[0].Y = yOffset;
                        temporaryPoints[1].X = -2400;
                        temporaryPoints[1].Y = yOffset;
                        m_Matrix.TransformPoints(temporaryPoints);
                        temporaryPoints[0].X = this.ClientRectangle.Left;
                        temporaryPoints[1].X = this.ClientRectangle.Right;
                        WindowGraphics.DrawLine(pen,
                                                         temporaryPoints[0],
                                                         temporaryPoints[1]);
                        // Line above Lower Row
                        temporaryPoints[0].X = -2400;
                        temporaryPoints[1].X = -2400;
                        // When teeth point the same way, the second line repeats the first line's
                        // spacing from model y 214; otherwise it mirrors it as 1350 minus yOffset.
                        // For the first pass from base 910 that gives 214 or 440.
                        if (VP != null && VP.TeethPointSameDirection) {
                            temporaryPoints[0].Y = (214 + (yOffset - baseYOffset));
                            temporaryPoints[1].Y = (214 + (yOffset - baseYOffset));
                        }
                        else {
                            temporaryPoints[0].Y = -(yOffset) + 1350;
                            temporaryPoints[1].Y = -(yOffset) + 1350;
                        }
                        m_Matrix.TransformPoints(temporaryPoints);
                        temporaryPoints[0].X = this.ClientRectangle.Left;
                        temporaryPoints[1].X = this.ClientRectangle.Right;
                        WindowGraphics.DrawLine(pen,
                                                         temporaryPoints[0],
                                                         temporaryPoints[1]);
                    }

                    // The second pair, drawn for every style except Lower, uses the negated Y and
                    // the negated mirror. For the first pass at 910 it draws at -910 and at -214
                    // or -440.
                    if (m_HorizontalStyle != ControlHorizontalStyle.Lower) {
                        // Line below Upper Row
                        temporaryPoints[0].X = -2400;
                        temporaryPoints[0].Y = -yOffset;
                        temporaryPoints[1].X = -2400;
                        temporaryPoints[1].Y = -yOffset;
                        m_Matrix.TransformPoints(temporaryPoints);
                        temporaryPoints[0].X = this.ClientRectangle.Left;
                        temporaryPoints[1].X = this.ClientRectangle.Right;
                        WindowGraphics.DrawLine(pen,
                                                         temporaryPoints[0],
                                                         temporaryPoints[1]);
                        // Line below Lower Row
                        temporaryPoints[0].X = -2400;
                        temporaryPoints[1].X = -2400;
                        if (VP != null && VP.TeethPointSameDirection) {
                            temporaryPoints[0].Y = -1 * (214 + (yOffset - baseYOffset));
                            temporaryPoints[1].Y = -1 * (214 + (yOffset - baseYOffset));
                        }
                        else {
                            temporaryPoints[0].Y = yOffset - 1350;
                            temporaryPoints[1].Y = yOffset - 1350;
                        }
                        m_Matrix.TransformPoints(temporaryPoints);
                        temporaryPoints[0].X = this.ClientRectangle.Left;
                        temporaryPoints[1].X = this.ClientRectangle.Right;
                        WindowGraphics.DrawLine(pen,
                                                         temporaryPoints[0],
                                                         temporaryPoints[1]);
                    }
                    // Each pass creates its own pen and disposes it before the next pass.
                    pen.Dispose();
                    yOffset = yOffset + this.m_GingivalLineSize * 2;
                    cnt++;
                }
            }
            pen2.Dispose();
        }

        /// <summary>
        /// Replaces the default background erase with the full chart background, using default
        /// PaintOptions except for the gingival-line switch. WinForms runs this ahead of OnPaint in
        /// the same paint cycle, which gives OnPaint a current m_TransGingivalLineSize.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent) {
            PaintOptions ops = new PaintOptions();
            ops.DrawGingivalLines = this.GCPref == null ? true : this.VP.ShowGingivaLines;
            this.PaintBackground(pevent.Graphics, ops);
        }

        /// <summary>
        /// Draws one row of measurement cells for one tooth: a row title left of the first tooth, a
        /// vertical end title right of the last, the cell background and the three site values.
        /// After a 2% margin on each side, the tooth width is split into seven equal cells, and
        /// values go into cells 1, 3 and 5. For a tooth 70 pixels wide at left 100, cellWidth is
        /// 9.6 and xOffset 101.4, so value cells start at 111, 130 and 149 after int truncation.
        /// </summary>
        protected void DrawDataRectangle(bool atStart, String title, ref PerioTooth2D tooth, int left, int center, int right, Graphics WindowGraphics, float yOffset, float rowHeight,
          float textOffset, bool atEnd, String endTitle, Brush cellBrush) {
            
            float xOffset = tooth.Left + 0.02F * tooth.Width;
            float yOffsetTooth = tooth.Top + yOffset;
            float cellWidth = 0.96F * tooth.Width / 7;
            float cellHeight = 0.85F * rowHeight;
            StringFormat facialFormat;
            RectangleF titleRect;

            Color titleColor = Color.Cyan;
            if (GCPref != null) {
                titleColor = GCPref.ToothNumbersColor;
            }

            // Font size is the smaller of cellWidth/1.8 and 85% of the row height. With cellWidth
            // 9.6 and row height 10 that is min(5.33, 8.5), about 5.33.
            Font dataFont = new Font("Arial Narrow", Math.Min(cellWidth / 1.8F, cellHeight), FontStyle.Bold);
            using (dataFont) {
                // Only the first tooth of a range gets the row title, right-aligned in the
                // textOffset-wide band left of the tooth.
                if (atStart) {
                    SolidBrush titleSB;
                    if (!m_VirtualDraw)
                        titleSB = new SolidBrush(titleColor);
                    else
                        titleSB = new SolidBrush(Color.Black);

                    using (titleSB) {
                        titleRect = new RectangleF(tooth.Left - textOffset, yOffsetTooth, textOffset * 0.95F, rowHeight);
                        facialFormat = new StringFormat();

                        using (facialFormat) {
                            facialFormat.Alignment = StringAlignment.Far;
                            facialFormat.LineAlignment = StringAlignment.Center;
                            // The title font takes the size GetFontThatFitsRect returns for the
                            // sample "MGJ" in the title rectangle, so every row title of equal
                            // height shares that size.
                            Font titleFont = new Font("Arial Narrow", fontSizeCalculator.GetFontThatFitsRect(dataFont, "MGJ", titleRect), FontStyle.Bold);

                            WindowGraphics.DrawString(title, titleFont, titleSB, titleRect, facialFormat);
                        }
                    }
                }
                // The end title goes only on the last tooth and only when non-empty;
                // PaintPerioRange passes one only on MGJ rows. It is drawn vertically in a band
                // five rows tall, starting 3.5 rows above this row, just right of the tooth.
                if (atEnd && endTitle != "") {
                    Font titleFont = new Font("Arial Narrow", cellWidth / m_pdflff.FacialLingualFontFactor, FontStyle.Bold);
                    using (titleFont) {
                        float titleX = tooth.Left + tooth.Width;
                        float titleY = yOffsetTooth - 3.5F * rowHeight;
                        float titleHeight = 5 * rowHeight;
                        titleRect = new RectangleF(titleX, titleY, textOffset, titleHeight);
                        facialFormat = new StringFormat();

                        using (facialFormat) {
                            facialFormat.Alignment = StringAlignment.Center;
                            facialFormat.LineAlignment = StringAlignment.Far;
                            facialFormat.FormatFlags |= (StringFormatFlags.DirectionRightToLeft | StringFormatFlags.DirectionVertical | StringFormatFlags.NoWrap | StringFormatFlags.NoClip);

                            SolidBrush titleSB;
                            if (!m_VirtualDraw)
                                titleSB = new SolidBrush(titleColor);
                            else
                                titleSB = new SolidBrush(Color.Black);

                            using (titleSB) {
                                WindowGraphics.DrawString(endTitle, titleFont, titleSB, titleRect, facialFormat);
                            }
                        }
                    }
                }

                // Normally the seven-cell strip is filled with cellBrush; when exporting without
                // background, a light gray outline of the full tooth width and row height is drawn
                // instead.
                if (!m_ExcludeBackground) {
                    // Cell background
                    RectangleF r2 = new RectangleF(xOffset, yOffsetTooth, cellWidth * 7, cellHeight);
                    WindowGraphics.FillRectangle(cellBrush, r2);
                } else {
                    using (Pen pn = new Pen(Brushes.LightGray, 2.0F)) {
                        WindowGraphics.DrawRectangle(pn, tooth.Left, yOffsetTooth, tooth.Width, rowHeight);
                    }
                }

                // redDataSB holds the normal value color and redValueSB the flag color; without
                // prefs both are black, so nothing stands out.
                SolidBrush dataSB = null, redDataSB = null, redValueSB = null;

                if (!this.m_ExcludeBackground) {
                    if (this.GCPref != null) {
                        redDataSB = new SolidBrush(GCPref.GC_DataTextColor);
                        redValueSB = new SolidBrush(GCPref.GC_RedFlagColor);
                    }
                    else {
                        redDataSB = new SolidBrush(Color.Black);
                        redValueSB = new SolidBrush(Color.Black);
                    }
                }
                else {
                    if (this.GCPref != null) {
                        redDataSB = new SolidBrush(Color.Black);
                        redValueSB = new SolidBrush(GCPref.GC_RedFlagColor);
                    }
                    else {
                        redDataSB = new SolidBrush(Color.Black);
                        redValueSB = new SolidBrush(Color.Black);
                    }
                }

                using (redDataSB) {
                    using (redValueSB) {
                        // Text
                        Rectangle numRect = new Rectangle(
                          (int)(xOffset + cellWidth),
                          (int)yOffsetTooth,
                          (int)cellWidth,
                          (int)cellHeight);
                        StringFormat numFormat = new StringFormat(
                          StringFormatFlags.NoWrap |
                          StringFormatFlags.NoClip);
                        using (numFormat) {
                            numFormat.Alignment = StringAlignment.Center;
                            numFormat.LineAlignment = StringAlignment.Center;

                            // Add an offset for the data line
                            numRect.Location = new Point(numRect.Location.X, numRect.Location.Y + (int)VP.DataLineOffset);

                            // Only the PD and CAL rows are compared with a limit: a value at or
                            // above an enabled red-flag limit uses the flag brush. With a PD limit
                            // of 4, values 3, 4 and 6 draw in the normal, flag and flag colors.
                            if ((title == "PD" && this.VP.HasProbingDepthRedFlagLimit && this.VP.ProbingDepthRedFlagLimit <= left) ||
                                (title == "CAL" && this.VP.HasClinicalAttachmentLevelRedFlagLimit && this.VP.ClinicalAttachmentLevelRedFlagLimit <= left))
                            {
                                dataSB = redValueSB;
                            }
                            else
                            {
                                dataSB = redDataSB;
                            }
                            DrawWindowGraphicTextAndCellBackground(WindowGraphics, left, dataFont, dataSB, numRect, numFormat);
                           
                            // The same rectangle moves to cells 3 and 5 for the center and right
                            // values; its width and height stay one cell.
                            numRect.X = (int)(xOffset + cellWidth * 3);
                            if ((title == "PD" && this.VP.HasProbingDepthRedFlagLimit && this.VP.ProbingDepthRedFlagLimit <= center) ||
                                (title == "CAL" && this.VP.HasClinicalAttachmentLevelRedFlagLimit && this.VP.ClinicalAttachmentLevelRedFlagLimit <= center))
                            {
                                dataSB = redValueSB;
                            }
                            else
                            {
                                dataSB = redDataSB;
                            }
                            DrawWindowGraphicTextAndCellBackground(WindowGraphics, center, dataFont, dataSB, numRect, numFormat);
                           
                            numRect.X = (int)(xOffset + cellWidth * 5);
                            if ((title == "PD" && this.VP.HasProbingDepthRedFlagLimit && this.VP.ProbingDepthRedFlagLimit <= right) ||
                                (title == "CAL" && this.VP.HasClinicalAttachmentLevelRedFlagLimit && this.VP.ClinicalAttachmentLevelRedFlagLimit <= right))
                            {
                                dataSB = redValueSB;
                            }
                            else
                            {
                                dataSB = redDataSB;
                            }
                            DrawWindowGraphicTextAndCellBackground(WindowGraphics, right, dataFont, dataSB, numRect, numFormat);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws one cell value. -100 draws an empty string, negative values show their magnitude
        /// on a cell filled with the gingiva line color, and any magnitude above 9 shows "&gt;".
        /// For example 5 draws "5", -3 draws "3" on a filled cell, and both 12 and -12 draw "&gt;".
        /// </summary>
        private void DrawWindowGraphicTextAndCellBackground(Graphics g, int value, Font dataFont, SolidBrush dataSB, Rectangle numRect, StringFormat numFormat) {
            if (value == -100){
                g.DrawString("", dataFont, dataSB, numRect, numFormat);
            }
            else if (value < 0) {
                SolidBrush fillSB;
                // The fill comes from VP's chart preferences, or black when there is no VP.
                if (this.VP != null)
                    fillSB = new SolidBrush(this.VP.GraphicalChartPrefs.GC_GingivaLinesColor);
                else
                    fillSB = new SolidBrush(Color.Black);
                
                // In bitmaps the text over the filled cell turns white so it stays readable on the
                // dark fill.
                if (m_VirtualDraw) {
                    dataSB = new SolidBrush(Color.White);
                }
                // The fill is one pixel taller above and below the text rectangle. Rectangle is a
                // struct passed by value, so the caller's numRect is untouched, and shrinking it
                // back only restores this copy for the text.
                numRect.Inflate(0, 1);
                g.FillRectangle(fillSB, numRect);
                numRect.Inflate(0, -1);

                if (value < -9) {
                    g.DrawString(">", dataFont, dataSB, numRect, numFormat);
                }
                else {
                    value *= -1;
                    g.DrawString(value.ToString(), dataFont, dataSB, numRect, numFormat);
                }
                fillSB.Dispose();
            }
            else {
                if (value > 9) {
                    g.DrawString(">", dataFont, dataSB, numRect, numFormat);

                }
                else {
                    g.DrawString(value.ToString(), dataFont, dataSB, numRect, numFormat);
                }
            }
        }

        // This function does the DCM or MCD value on the panels
        protected void Draw_DCM_MCD(bool dcm, ref PerioTooth2D tooth, Graphics WindowGraphics, float yOffset, bool maxillary)
        {
            // Writes three letters in cells 1, 3 and 5, the columns DrawDataRectangle uses for
            // values: D, C, M when dcm is true and M, C, D otherwise. PaintPerioRange passes true
            // for tooth indices below 8 or above 23. With maxillary the text hangs below yOffset
            // (top-aligned); otherwise it sits above it (bottom-aligned).
            PerioTooth2D ttt = tooth;
            float xOffset = ttt.Left + 0.02F * ttt.Width;
            float yOffsetTooth = ttt.Top + yOffset;
            float cellWidth = 0.96F * ttt.Width / 7;
            // The font size equals the full cell width, so these letters are larger than the data
            // values.
            Font dataFont = new Font("Arial Narrow", cellWidth, FontStyle.Regular);
            StringFormat facialFormat = new StringFormat();
            using (dataFont)
            using (facialFormat) {
                if (maxillary) {
                    facialFormat.Alignment = StringAlignment.Near;
                    facialFormat.LineAlignment = StringAlignment.Near;
                }
                else {
                    facialFormat.Alignment = StringAlignment.Near;
                    facialFormat.LineAlignment = StringAlignment.Far;
                }

                SolidBrush sb;
                // The tooth-number color from prefs on screen; black when exporting without
                // background or when there are no prefs.
                if (!m_ExcludeBackground && GCPref != null)
                    sb = new SolidBrush(GCPref.ToothNumbersColor);
                else
                    sb = new SolidBrush(Color.Black);

                using (sb) {
                    if (dcm) {
                        WindowGraphics.DrawString("D", dataFont, sb,
                          xOffset + cellWidth, yOffsetTooth,
                          facialFormat);
                        WindowGraphics.DrawString("C", dataFont, sb,
                          xOffset + 3 * cellWidth, yOffsetTooth,
                          facialFormat);
                        WindowGraphics.DrawString("M", dataFont, sb,
                          xOffset + 5 * cellWidth, yOffsetTooth,
                          facialFormat);
                    }
                    else {
                        WindowGraphics.DrawString("M", dataFont, sb,
                          xOffset + cellWidth, yOffsetTooth,
                          facialFormat);
                        WindowGraphics.DrawString("C", dataFont, sb,
                          xOffset + 3 * cellWidth, yOffsetTooth,
                          facialFormat);
                        WindowGraphics.DrawString("D", dataFont, sb,
                          xOffset + 5 * cellWidth, yOffsetTooth,
                          facialFormat);
                    }
                }
            }
        }

        /// <summary>
        /// Draws one tooth's part of a facial measurement polyline, from the previous tooth's end
        /// point or the tooth's left edge through the distal, direct and mesial facial sites, and
        /// on the last tooth on to the right edge. Each site's Y is the tooth top plus the site's
        /// model offset times xTrans plus the value times m_TransGingivalLineSize, so a value of 3
        /// moves the point three gingival steps. lastPoint and haveLastPoint carry the join between
        /// calls, and drawProbeDepth adds a DrawPocketDepth bar at each site.
        /// </summary>
        protected void DrawFacialLine(bool atStart, bool atEnd, ref PointF lastPoint, ref PerioTooth2D tooth, float xTrans,
          ref PerioToothOffset pto, ref PointF[] pnt, ref Pen linePen, int left, int center, int right,
          Graphics WindowGraphics, bool negative, bool drawProbeDepth, int toothNumber, int mjLeft, int mjCenter, int mjRight, bool inputCheck, ref bool haveLastPoint, SolidBrush pocketDepthSB, SolidBrush redLimitSB)
        {       
            // The half width of a pocket-depth bar is 10 model units; with xTrans 0.25 that is
            // 2.5, giving a bar 5 pixels wide.
            float queryOffset = 10 * xTrans;
            // A missing value (-100) is drawn as 0, and its mucogingival value is zeroed with it,
            // so that point falls back to the site's base position.
            if (left == -100) {
                left = 0;
                mjLeft = 0;
            }
            if (center == -100) {
                center = 0;
                mjCenter = 0;
            }
            if (right == -100) {
                right = 0;
                mjRight = 0;
            }
            // Top-row calls pass negative as true, which flips each value and its mucogingival
            // value so the line moves the other way from the base.
            if (negative) {
                if (left != -100) {
                    left = -left;
                    mjLeft = -mjLeft;
                }
                if (center != -100) {
                    center = -center;
                    mjCenter = -mjCenter;
                }
                if (right != -100) {
                    right = -right;
                    mjRight = -mjRight;
                }
            }
            // A continuing tooth starts at the previous tooth's last point so the line stays
            // unbroken; if the previous tooth left no point, the segment starts at this tooth's
            // left edge at the DistalFacial Y.
            if (!atStart) {
                if (haveLastPoint) {
                    pnt[0].X = lastPoint.X;
                    pnt[0].Y = lastPoint.Y;
                }
                else {
                    pnt[0].X = tooth.Left;
                    pnt[0].Y = tooth.Top + xTrans * pto.GetYValue(SiteLocationDentistPOV.DistalFacial, VP.TeethPointSameDirection)
                        + left * m_TransGingivalLineSize;
                }
            }
            else {
                pnt[0].X = tooth.Left;
                pnt[0].Y = tooth.Top + xTrans * pto.GetYValue(SiteLocationDentistPOV.DistalFacial, VP.TeethPointSameDirection)
                        + left * m_TransGingivalLineSize;
            }
            // Site X offsets are model units from the tooth's left edge, scaled by xTrans like the
            // Y offsets.
            pnt[1].X = tooth.Left + xTrans * pto.FacialLeftX;
            pnt[1].Y = tooth.Top + xTrans * pto.FacialLeftY + left * m_TransGingivalLineSize;
            // With inputCheck false every segment is drawn; the GM and CAL calls pass true and the
            // MGJ calls pass false.
            if ((inputCheck && left != -100) || !inputCheck)
            {
                WindowGraphics.DrawLine(linePen, pnt[0], pnt[1]);
            }
            if (drawProbeDepth)
            {
               
                if (left != -100)
                {
                    DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.DistalFacial, pnt[1].X, pnt[1].Y, queryOffset, negative, pocketDepthSB, redLimitSB);
                }
                else
                {
                    pnt[1].Y = tooth.Top + xTrans * pto.FacialLeftY + mjLeft * m_TransGingivalLineSize;
                    DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.DistalFacial, pnt[1].X, pnt[1].Y, queryOffset, negative, pocketDepthSB, redLimitSB);
                }
            }
            // Each segment starts where the previous one ended.
            pnt[0].X = pnt[1].X;
            pnt[0].Y = pnt[1].Y;
            pnt[1].X = tooth.Left + xTrans * pto.FacialCenterX;
            pnt[1].Y = tooth.Top + xTrans * pto.FacialCenterY + center * m_TransGingivalLineSize;
            if ((inputCheck && left != -100 && center != -100) || !inputCheck)
            {
                WindowGraphics.DrawLine(linePen, pnt[0], pnt[1]);
            }
            if (drawProbeDepth)
            {
               
                if (center != -100)
                {
                    DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.DirectFacial, pnt[1].X, pnt[1].Y, queryOffset, negative, pocketDepthSB, redLimitSB);
                }
                else
                {
                    pnt[1].Y = tooth.Top + xTrans * pto.FacialCenterY + mjCenter * m_TransGingivalLineSize;
                    DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.DirectFacial, pnt[1].X, pnt[1].Y, queryOffset, negative, pocketDepthSB, redLimitSB);
                }
            }
            pnt[0].X = pnt[1].X;
            pnt[0].Y = pnt[1].Y;
            pnt[1].X = tooth.Left + xTrans * pto.FacialRightX;
            pnt[1].Y = tooth.Top + xTrans * pto.FacialRightY + right * m_TransGingivalLineSize;
            // lastPoint is updated when the final segment is drawn, or when only the mesial value
            // exists; otherwise haveLastPoint goes false and the next tooth starts at its own left
            // edge.
            if ((inputCheck && center != -100 && right != -100) || !inputCheck)
            {
                lastPoint.X = pnt[1].X;
                lastPoint.Y = pnt[1].Y;
                haveLastPoint = true;
                WindowGraphics.DrawLine(linePen, pnt[0], pnt[1]);
            }
            else if (right != -100)
            {
                // Allow for middle pocket depth values to be null.
                lastPoint.X = pnt[1].X;
                lastPoint.Y = pnt[1].Y;
                haveLastPoint = true;
            }
            else
            {
                haveLastPoint = false;
            }
            if (drawProbeDepth)
            {
                if (right != -100)
                {
                    DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.MesialFacial, pnt[1].X, pnt[1].Y, queryOffset, negative, pocketDepthSB, redLimitSB);
                }
                else
                {
                    pnt[1].Y = tooth.Top + xTrans * pto.FacialRightY + mjRight * m_TransGingivalLineSize;
                    DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.MesialFacial, pnt[1].X, pnt[1].Y, queryOffset, negative, pocketDepthSB, redLimitSB);
                }
            }
            // On the last tooth of the range, the line continues horizontally to the tooth's right
            // edge at the mesial Y.
            if ((inputCheck && right != -100) || !inputCheck)
            {
                if (atEnd)
                {
                    pnt[0].X = pnt[1].X;
                    pnt[0].Y = pnt[1].Y;
                    pnt[1].X = tooth.Left + tooth.Width;
                    WindowGraphics.DrawLine(linePen, pnt[0], pnt[1]);
                }
            }
        }

        /// <summary>
        /// Draws a vertical bar, pocket depth times m_TransGingivalLineSize tall and 2*xOffset
        /// wide, at (x, y): downward from y, or upward when negative. Without prefs the limit is 4
        /// and enabled, and only the part past the limit is red. With limit 4 and depth 6, the
        /// first 3 steps use pocketDepthSB and the next 3 use redLimitSB, stacked. With
        /// ShowEntireMeasurementInRedFlagColor all 6 steps are red. Depth 3 is all pocketDepthSB,
        /// and -100 draws nothing.
        /// </summary>
        protected override void DrawPocketDepth(System.Drawing.Graphics WindowGraphics, int toothNumber, SiteLocationDentistPOV site, float x, float y, float xOffset, bool negative, SolidBrush pocketDepthSB, SolidBrush redLimitSB) {
            float bottom, packetHeight;
            int pd = -100;
            // The depth is looked up here by tooth number and site rather than passed in, so the
            // bar shows the PD value even while the GM line is drawn.
            pd = graphicalPerioData.GetPocketDepth(toothNumber, site);
           
            bool showPDInRedColor = false;
            bool hasLimit = true;
            int limit = 4; 
            if (GCPref != null)
            {
                showPDInRedColor = this.VP.ShowEntireMeasurementInRedFlagColor;
                hasLimit = this.VP.HasProbingDepthRedFlagLimit;
                limit = this.VP.ProbingDepthRedFlagLimit;
            }
            
            if (pd != -100)
            {
                if (pd >= limit && hasLimit)
                {
                    if (showPDInRedColor)
                    {
                        bottom = pd * this.m_TransGingivalLineSize;
                        if (negative)
                        {
                            WindowGraphics.FillRectangle(redLimitSB, x - xOffset, y - bottom, xOffset * 2, bottom);
                        }
                        else
                        {
                            WindowGraphics.FillRectangle(redLimitSB, x - xOffset, y, xOffset * 2, bottom);
                        }
                    }
                    else
                    {
                        // The normal part is limit minus one steps, so the red part begins with
                        // the step that reaches the limit.
                        packetHeight = (limit - 1) * this.m_TransGingivalLineSize;
                        if (negative)
                        {
                            WindowGraphics.FillRectangle(pocketDepthSB, x - xOffset, y - packetHeight, xOffset * 2, packetHeight);
                        }
                        else
                        {
                            WindowGraphics.FillRectangle(pocketDepthSB, x - xOffset, y, xOffset * 2, packetHeight);
                        }
                        bottom = (pd - (limit - 1)) * this.m_TransGingivalLineSize;
                        if (negative)
                        {
                            WindowGraphics.FillRectangle(redLimitSB, x - xOffset, y - (packetHeight + bottom), xOffset * 2, bottom);
                        }
                        else
                        {
                            WindowGraphics.FillRectangle(redLimitSB, x - xOffset, y + packetHeight, xOffset * 2, bottom);
                        }
                    }
                }
                else
                {
                    // Below the limit, or with the limit turned off, the whole depth is drawn in
                    // pocketDepthSB; a depth of 0 gives a zero-height rectangle.
                    packetHeight = pd * this.m_TransGingivalLineSize;
                    if (negative)
                    {
                        WindowGraphics.FillRectangle(pocketDepthSB, x - xOffset, y - packetHeight, xOffset * 2, packetHeight);
                    }
                    else
                    {
                        WindowGraphics.FillRectangle(pocketDepthSB, x - xOffset, y, xOffset * 2, packetHeight);
                    }
                }
            }
        }

        /// <summary>
        /// Draws every perio overlay for teeth start to end of one row: data cells in the data
        /// view, MGJ, GM and CAL lines on the facial and lingual sides, bleeding, suppuration and
        /// furcation icons per site, and a mobility icon per tooth. subtractIndex walks the tooth
        /// collection backwards from toothOffset. subOffset makes the table index toothOffset minus
        /// (i plus mouthAdjustment) and also picks which mobility Y is used. bottomRow chooses
        /// which side's lines are flipped and the order of the data rows.
        /// </summary>
        protected void PaintPerioRange(int start, int end, int toothOffset, bool subtractIndex, bool subOffset, Graphics WindowGraphics, int mouthAdjustment, bool bottomRow)
        {
            bool useMx;
            // Each line has its own last-point pair, so every polyline stays continuous across
            // teeth within this call. The initial true values have no effect on the facial lines,
            // because DrawFacialLine ignores them when atStart is set for the first tooth.
            bool haveLastPointCal = true, haveLastPointGM = true, haveLastPointCalNeg = true;
            bool haveLastPointCalLin = true, haveLastPointGMLin = true, haveLastPointCalNegLin = true;
            PerioTooth2D tooth;
            PerioToothOffset allignment, allignmentBD, fufo;
            PointF lastPointCal = new PointF(0, 0), lastPointGM = new PointF(0, 0), lastPointCalNeg = new PointF(0, 0);
            PointF[] tempPnt = new PointF[2];

            PointF lastPointCalLin = new PointF(0, 0), lastPointGMLin = new PointF(0, 0), lastPointCalNegLin = new PointF(0, 0);

            tempPnt[0] = new PointF(0, 0);
            tempPnt[1] = new PointF(0, 0);

            // xTrans converts model units to pixels from the teeth rectangle width; a rectangle
            // 1152 pixels wide gives 0.25.
            float xTrans = (float)this.m_TeethRect.Width / 4608;

            int center;
            // Get these values in their transparent window coords.
            if (m_DataView) {
                // center is the model Y offset of the mobility icon; !subOffset selects between
                // the table's two values.
                center = m_ptmda.GetYOffset(!subOffset);
            }
            else {
                center = m_ptma.GetYOffset(!subOffset);
            }

            float bA = BorderSpaceX;

            // Default pens and brushes used without prefs; with prefs they are replaced by colors
            // from GCPref, 4 pixels wide for bitmaps and 1.75 on screen.
            Pen redPen = new Pen(Color.FromArgb(255, 70, 70), 1.75F);
            Pen yellowPen = new Pen(Color.FromArgb(255, 219, 37), 1.75F);
            Pen darkRedPen = new Pen(Color.FromArgb(255, 0, 0));
            Pen bluePen = new Pen(Color.FromArgb(75, 174, 235), 1.75F);
            // #4B AE EB
            SolidBrush greenSB = new SolidBrush(Color.FromArgb(0, 255, 0));
            SolidBrush pocketDepthSB = new SolidBrush(Color.FromArgb(255, 0, 0));
            SolidBrush lightGraySB = new SolidBrush(Color.LightGray);

            try {
                if (this.GCPref != null) {
                    if (m_VirtualDraw) {
                        redPen = new Pen(this.GCPref.GC_GMColor, 4);
                        yellowPen = new Pen(this.GCPref.GC_CALColor, 4);
                        bluePen = new Pen(this.GCPref.GC_MGJColor, 4);
                    } else {
                        redPen = new Pen(this.GCPref.GC_GMColor, 1.75F);
                        yellowPen = new Pen(this.GCPref.GC_CALColor, 1.75F);
                        bluePen = new Pen(this.GCPref.GC_MGJColor, 1.75F);
                    }
                    greenSB = new SolidBrush(this.GCPref.GC_PDColor);
                    pocketDepthSB = new SolidBrush(this.GCPref.GC_RedFlagColor);
                    darkRedPen = new Pen(this.GCPref.GC_RedFlagColor);
                    lightGraySB = new SolidBrush(this.GCPref.GC_DataBackgroundColor);
                }

                // The tooth index runs forward from toothOffset, or backward with subtractIndex,
                // and the tooth number given to graphicalPerioData is always index plus one. In
                // the Normal view's second call, toothOffset 31 with i from 0 to 15 gives indices
                // 31 down to 16, teeth 32 to 17.
                for (int i = start; i <= end; i++) {
                    int offset;
                    if (subtractIndex)
                    {
                        offset = (toothOffset - i);
                        // Each visited tooth receives the current VP before its bounds are read,
                        // as PaintTeeth also does.
                        m_ToothCollection[offset].ToothVisualPreferences = this.VP;
                        tooth = m_ToothCollection[offset];
                    }
                    else
                    {
                        offset = (i + toothOffset);
                        m_ToothCollection[offset].ToothVisualPreferences = this.VP;
                        tooth = m_ToothCollection[offset];
                    }
                    // Indices below 8 or above 23 get the D-C-M letter order in the data view; the
                    // rest get M-C-D.
                    if (offset < 8 || offset > 23) {
                        useMx = true;
                    }
                    else {
                        useMx = false;
                    }
                    // With subOffset, for example PerioLingual_Child's second call (toothOffset
                    // 23, mouthAdjustment 8), indices 23 to 16 read table entries 15 to 8. Without
                    // it, entry i is read, from 0 to 7 or 0 to 15.
                    if (subOffset) {
                        if (m_DataView) {
                            allignment = m_ptdoa.GetToothOffset(toothOffset - (i + mouthAdjustment));
                            allignmentBD = m_ptbdoa.GetToothOffset(toothOffset - (i + mouthAdjustment));
                            fufo = m_ptfdo.GetToothOffset(toothOffset - (i + mouthAdjustment));
                        }
                        else {
                            allignment = m_ptoa.GetToothOffset(toothOffset - (i + mouthAdjustment));
                            allignmentBD = m_ptboa.GetToothOffset(toothOffset - (i + mouthAdjustment));
                            fufo = m_ptfo.GetToothOffset(toothOffset - (i + mouthAdjustment));
                        }
                    }
                    else {
                        if (m_DataView) {
                            allignment = m_ptdoa.GetToothOffset(i);
                            allignmentBD = m_ptbdoa.GetToothOffset(i);
                            fufo = m_ptfdo.GetToothOffset(i);
                        }
                        else {
                            allignment = m_ptoa.GetToothOffset(i);
                            allignmentBD = m_ptboa.GetToothOffset(i);
                            fufo = m_ptfo.GetToothOffset(i);
                        }
                    }

                    // The data view uses nine equal row slots, each m_dra.Height/9 scaled by
                    // xTrans. PD, GM, CAL and MGJ fill slots 0 to 3, slot 4 is skipped by adding
                    // two heights after MGJ and holds the D/C/M letters, and the other side's four
                    // rows fill slots 5 to 8. The bottom row lists lingual first and facial
                    // second; the top row does the reverse.
                    if (m_DataView) {
                        if (bottomRow == true) {
                            float yOff = m_dra.LowerYOffset * xTrans;
                            float height = m_dra.Height / 9f * xTrans;
                            float yUpdate = 0;
                            // i == start gives the row title on the first tooth and i == end the
                            // end title on the last; only the MGJ rows carry a LINGUAL or FACIAL
                            // end title.
                            DrawDataRectangle(i == start, "PD", ref tooth,
                              graphicalPerioData.GetPocketDepth(offset + 1, SiteLocationDentistPOV.DistalLingual), graphicalPerioData.GetPocketDepth(offset + 1, SiteLocationDentistPOV.LingualCenter), graphicalPerioData.GetPocketDepth(offset + 1, SiteLocationDentistPOV.MesialLingual),
                              WindowGraphics, yOff, height, bA, i == end, "", lightGraySB);
                            yUpdate += height;
                            DrawDataRectangle(i == start, "GM", ref tooth,
                             graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.DistalLingual), graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.LingualCenter), graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.MesialLingual),
                             WindowGraphics, yOff + yUpdate, height, bA, i == end, "", lightGraySB);
                            yUpdate += height;
                            DrawDataRectangle(i == start, "CAL", ref tooth,
                                graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.DistalLingual), graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.LingualCenter), graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.MesialLingual),
                                WindowGraphics, yOff + yUpdate, height, bA, i == end, "", lightGraySB);
                            yUpdate += height;
                            DrawDataRectangle(i == start, "MGJ", ref tooth,
                              graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.DistalLingual), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.LingualCenter), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.MesialLingual),
                              WindowGraphics, yOff + yUpdate, height, bA, i == end, "LINGUAL", lightGraySB);
                            // The letters use their own y offset from m_pDCMMCD, not yUpdate.
                            Draw_DCM_MCD(useMx, ref tooth, WindowGraphics, m_pDCMMCD.GetYOffset(false) * xTrans, !bottomRow);
                            yUpdate += height * 2;
                            DrawDataRectangle(i == start, "PD", ref tooth,
                              graphicalPerioData.GetPocketDepth(offset + 1, SiteLocationDentistPOV.DistalFacial), graphicalPerioData.GetPocketDepth(offset + 1, SiteLocationDentistPOV.DirectFacial), graphicalPerioData.GetPocketDepth(offset + 1, SiteLocationDentistPOV.MesialFacial),
                              WindowGraphics, yOff + yUpdate, height, bA, i == end, "", lightGraySB);
                            yUpdate += height;
                            DrawDataRectangle(i == start, "GM", ref tooth,
                             graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.DistalFacial), graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.DirectFacial), graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.MesialFacial),
                             WindowGraphics, yOff + yUpdate, height, bA, i == end, "", lightGraySB);
                            yUpdate += height;
                            DrawDataRectangle(i == start, "CAL", ref tooth,
                                graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.DistalFacial), graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.DirectFacial), graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.MesialFacial),
                                WindowGraphics, yOff + yUpdate, height, bA, i == end, "", lightGraySB);
                            yUpdate += height;
                            DrawDataRectangle(i == start, "MGJ", ref tooth,
                              graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.DistalFacial), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.DirectFacial), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.MesialFacial),
                              WindowGraphics, yOff + yUpdate, height, bA, i == end, "FACIAL", lightGraySB);
                        }
                        else {
                            float yOff = m_dra.UpperYOffset * xTrans;
                            float height = m_dra.Height / 9f * xTrans;
                            float yUpdate = 0;
                            DrawDataRectangle(i == start, "PD", ref tooth,
                              graphicalPerioData.GetPocketDepth(offset + 1, SiteLocationDentistPOV.DistalFacial), graphicalPerioData.GetPocketDepth(offset + 1, SiteLocationDentistPOV.DirectFacial), graphicalPerioData.GetPocketDepth(offset + 1, SiteLocationDentistPOV.MesialFacial),
                              WindowGraphics, yOff, height, bA, i == end, "", lightGraySB);
                            yUpdate += height;
                            DrawDataRectangle(i == start, "GM", ref tooth,
                             graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.DistalFacial), graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.DirectFacial), graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.MesialFacial),
                             WindowGraphics, yOff + yUpdate, height, bA, i == end, "", lightGraySB);
                            yUpdate += height;
                            DrawDataRectangle(i == start, "CAL", ref tooth,
                                graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.DistalFacial), graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.DirectFacial), graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.MesialFacial),
                                WindowGraphics, yOff + yUpdate, height, bA, i == end, "", lightGraySB);
                            yUpdate += height;
                            DrawDataRectangle(i == start, "MGJ", ref tooth,
                              graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.DistalFacial), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.DirectFacial), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.MesialFacial),
                              WindowGraphics, yOff + yUpdate, height, bA, i == end, "FACIAL", lightGraySB);
                            Draw_DCM_MCD(useMx, ref tooth, WindowGraphics, m_pDCMMCD.GetYOffset(true) * xTrans, !bottomRow);
                            yUpdate += height * 2;
                            DrawDataRectangle(i == start, "PD", ref tooth,
                              graphicalPerioData.GetPocketDepth(offset + 1, SiteLocationDentistPOV.DistalLingual), graphicalPerioData.GetPocketDepth(offset + 1, SiteLocationDentistPOV.LingualCenter), graphicalPerioData.GetPocketDepth(offset + 1, SiteLocationDentistPOV.MesialLingual),
                              WindowGraphics, yOff + yUpdate, height, bA, i == end, "", lightGraySB);
                            yUpdate += height;
                            DrawDataRectangle(i == start, "GM", ref tooth,
                             graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.DistalLingual), graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.LingualCenter), graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.MesialLingual),
                             WindowGraphics, yOff + yUpdate, height, bA, i == end, "", lightGraySB);
                            yUpdate += height;
                            DrawDataRectangle(i == start, "CAL", ref tooth,
                                graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.DistalLingual), graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.LingualCenter), graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.MesialLingual),
                                WindowGraphics, yOff + yUpdate, height, bA, i == end, "", lightGraySB);
                            yUpdate += height;
                            DrawDataRectangle(i == start, "MGJ", ref tooth,
                              graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.DistalLingual), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.LingualCenter), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.MesialLingual),
                              WindowGraphics, yOff + yUpdate, height, bA, i == end, "LINGUAL", lightGraySB);
                        }
                    }
                    // Facial lines are flipped on the top row; the lingual lines below are flipped
                    // on the bottom row instead.
                    if (this.m_ShowMucogingivalJunction) {
                        // The MGJ line uses its own values with zero mucogingival fallbacks,
                        // inputCheck off and no bars.
                        DrawFacialLine(i == start, i == end, ref lastPointCal,
                          ref tooth, xTrans, ref allignment, ref tempPnt, ref bluePen,  graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.DistalFacial),
                          graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.DirectFacial), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.MesialFacial),
                          WindowGraphics, !bottomRow, false, (offset + 1), 0, 0, 0,
                          false, ref haveLastPointCal, greenSB, pocketDepthSB);
                    }
                    // When the gingival margin is hidden, the line still runs with a transparent
                    // pen, so the probe-depth bars controlled by m_ShowProbeDepth still appear.
                    if (!this.m_ShowGingivalMargin) {
                        redPen = new Pen(Color.Transparent);
                    }
                    // The GM line takes the mucogingival values as fallbacks, turns inputCheck on
                    // and draws pocket-depth bars when m_ShowProbeDepth is set.
                    DrawFacialLine(i == start, i == end, ref lastPointGM,
                      ref tooth, xTrans, ref allignment, ref tempPnt, ref redPen, graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.DistalFacial), graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.DirectFacial), graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.MesialFacial),
                      WindowGraphics, !bottomRow, m_ShowProbeDepth, (offset + 1),
                      graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.DistalFacial), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.DirectFacial), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.MesialFacial),
                      true, ref haveLastPointGM, greenSB, pocketDepthSB);

                    // The CAL line takes the same fallbacks and inputCheck as GM but draws no
                    // bars.
                    if (this.m_ShowClinicalAttachmentLevel)
                    {
                        DrawFacialLine(i == start, i == end, ref lastPointCalNeg,
                            ref tooth, xTrans, ref allignment, ref tempPnt, ref yellowPen, graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.DistalFacial), graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.DirectFacial), graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.MesialFacial),
                            WindowGraphics, !bottomRow, false, (offset + 1),
                            graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.DistalFacial), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.DirectFacial), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.MesialFacial),
                            true, ref haveLastPointCalNeg, greenSB, pocketDepthSB);
                    }
                    
                    // The lingual counterparts use the lingual sites, the bottomRow flip and
                    // separate last-point pairs; they take the same allignment table as the facial
                    // calls.
                    if (this.m_ShowMucogingivalJunction) {
                        DrawLingualLine(i == start, i == end, ref lastPointCalLin,
                          ref tooth, xTrans, ref allignment, ref tempPnt, ref bluePen, graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.DistalLingual), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.LingualCenter), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.MesialLingual),
                          WindowGraphics, bottomRow, false, (offset + 1), 0, 0, 0,
                          false, ref haveLastPointCalLin, greenSB, pocketDepthSB);
                    }
                    if (!this.m_ShowGingivalMargin) {
                        redPen = new Pen(Color.Transparent);
                    }
                    DrawLingualLine(i == start, i == end, ref lastPointGMLin,
                      ref tooth, xTrans, ref allignment, ref tempPnt, ref redPen, graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.DistalLingual), graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.LingualCenter), graphicalPerioData.GetGingivalMargin(offset + 1, SiteLocationDentistPOV.MesialLingual),
                      WindowGraphics, bottomRow, m_ShowProbeDepth, (offset + 1),
                      graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.DistalLingual), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.LingualCenter), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.MesialLingual),
                      true, ref haveLastPointGMLin, greenSB, pocketDepthSB);
                    if (this.m_ShowClinicalAttachmentLevel)
                    {
                        DrawLingualLine(i == start, i == end, ref lastPointCalNegLin,
                            ref tooth, xTrans, ref allignment, ref tempPnt, ref yellowPen, graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.DistalLingual), graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.LingualCenter), graphicalPerioData.GetClinicalAttachmentLevel(offset + 1, SiteLocationDentistPOV.MesialLingual),
                            WindowGraphics, bottomRow, false, (offset + 1),
                            graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.DistalLingual), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.LingualCenter), graphicalPerioData.GetMucogingivalJunction(offset + 1, SiteLocationDentistPOV.MesialLingual),
                            true, ref haveLastPointCalNegLin, greenSB, pocketDepthSB);
                    }
                    // Walks every site from DistalFacial to MesialLingual by incrementing the
                    // enum, which relies on those enum values being contiguous and in that order.
                    for (SiteLocationDentistPOV sites = SiteLocationDentistPOV.DistalFacial; sites <= SiteLocationDentistPOV.MesialLingual; sites++)
                    {
                        // A null image or a scale of zero or less means nothing is drawn for that
                        // site; otherwise the icon is centered on the site's X from the
                        // allignmentBD table.
                        float bitScale = GetBitmapForBleedingSuppuration(graphicalPerioData.GetBleeding(offset + 1, sites), graphicalPerioData.GetSuppuration(offset + 1, sites), out Image bitmap);
                        if (bitmap != null && bitScale > 0) {
                            // Icon size is its pixel size times xTrans times the returned scale;
                            // with xTrans 0.25, a 40-pixel-wide image and scale 2 it is 20 pixels
                            // wide.
                            float zoom = (xTrans * bitmap.Width) * bitScale;
                            float xpos = tooth.Left + xTrans * allignmentBD.GetXValue(sites) - zoom / 2F;
                            float ypos = tooth.Top + xTrans * allignmentBD.GetYValue(sites, VP.TeethPointSameDirection);
                            WindowGraphics.DrawImage(bitmap, xpos, ypos, zoom, xTrans * bitmap.Height * bitScale);
                        }
                        // Furcation is drawn only when the table exists, the data reports one, the
                        // site's table X is positive and furcation display is on; a zero X skips
                        // sites that have no furcation position.
                        if (fufo != null && graphicalPerioData.HasFurcation(offset + 1, sites) && fufo.GetXValue(sites) > 0 && this.m_ShowFurcation) {
                            Image furcation = GetBitmapForFurcation(graphicalPerioData.GetFurcation(offset + 1, sites));
                            if (furcation != null) {
                                float hzoom = (xTrans * furcation.Height) * m_bsf.Furcation;
                                // Lingual sites on indices below 16 and facial sites on 16 and
                                // above get a negative height, which makes DrawImage draw the icon
                                // flipped, extending upward from ypos.
                                if ((sites >= SiteLocationDentistPOV.DistalLingual && sites <= SiteLocationDentistPOV.MesialLingual && offset < 16) ||
                                  (sites >= SiteLocationDentistPOV.DistalFacial && sites <= SiteLocationDentistPOV.MesialFacial && offset >= 16)) {
                                    hzoom *= -1.0F;
                                }

                                // The icon is centered on the site's X using the same
                                // m_bsf.Furcation scaling as its drawn width.
                                float xpos = tooth.Left + xTrans * fufo.GetXValue(sites) - (xTrans * furcation.Width * m_bsf.Furcation) / 2;
                                float ypos = tooth.Top + xTrans * (fufo.GetYValue(sites, VP.TeethPointSameDirection));
                                WindowGraphics.DrawImage(furcation, xpos, ypos, xTrans * furcation.Width * m_bsf.Furcation, hzoom);
                            }
                        }
                    }
                    if (m_ShowMobility) {
                        Image mobilityBitmap = GetBitmapForMobility(graphicalPerioData.GetMobility(offset + 1));
                        if (mobilityBitmap != null) {
                            // Make mobility a bit smaller w/ data.
                            float mobilityZoom = xTrans * mobilityBitmap.Width * (m_DataView ? m_bsf.Mobility - 1.0F : m_bsf.Mobility);
                            float xpos = tooth.Left + xTrans * allignmentBD.LingualCenterX - mobilityZoom / 2;
                            WindowGraphics.DrawImage(mobilityBitmap, xpos, tooth.Top + xTrans * center
                                , mobilityZoom, xTrans * mobilityBitmap.Height * (m_DataView ? m_bsf.Mobility - 1.0F : m_bsf.Mobility));
                        }
                    }
                }
            }
            finally {
                // Every pen and brush is disposed here, even when drawing throws.
                redPen.Dispose();
                yellowPen.Dispose();
                darkRedPen.Dispose();
                bluePen.Dispose();
                greenSB.Dispose();
                pocketDepthSB.Dispose();
                lightGraySB.Dispose();
            }
        }

        /// <summary>
        /// Maps the view to one or two PaintPerioRange calls, and draws nothing when there is no
        /// graphicalPerioData. Top-row calls walk forward from index 0 or 8, bottom-row calls walk
        /// backward from 31 or 23, and the child views use mouthAdjustment 16 or 8 to reach the
        /// right table entries.
        /// </summary>
        protected void PaintPerio(Graphics WindowGraphics)
        {
            // Draw periodontal exam information.
            if (this.graphicalPerioData != null) {
                switch (m_PerioView) {
                    // The Both and Proposed views draw no measurements.
                    case (EPerioViewFlavor.Both_Upper):
                    case (EPerioViewFlavor.Both_Lower):
                    case (EPerioViewFlavor.Proposed_Upper):
                    case (EPerioViewFlavor.Proposed_Lower):
                    case (EPerioViewFlavor.Proposed_Both):
                        break;
                    // Normal draws indices 0 to 15 on the top row and 31 down to 16 on the bottom
                    // row.
                    case (EPerioViewFlavor.Normal):
                        this.PaintPerioRange(0, 15, 0, false, false, WindowGraphics, 0, false);
                        this.PaintPerioRange(0, 15, 31, true, true, WindowGraphics, 0, true);
                        break;
                    case (EPerioViewFlavor.PerioBuccal_Upper):
                        this.PaintPerioRange(0, 7, 0, false, false, WindowGraphics, 0, false);
                        break;
                    case (EPerioViewFlavor.Buccal_Lower):
                        this.PaintPerioRange(0, 7, 8, false, false, WindowGraphics, 0, false);
                        break;
                    case (EPerioViewFlavor.Lingual_Upper):
                        this.PaintPerioRange(0, 7, 23, true, false, WindowGraphics, 0, true);
                        break;
                    case (EPerioViewFlavor.Lingual_Lower):
                        this.PaintPerioRange(0, 7, 31, true, false, WindowGraphics, 0, true);
                        break;
                    case (EPerioViewFlavor.PerioBuccal_Both):
                        this.PaintPerioRange(0, 15, 0, false, false, WindowGraphics, 0, false);
                        break;
                    case (EPerioViewFlavor.Lingual_Both):
                        this.PaintPerioRange(0, 15, 31, true, false, WindowGraphics, 0, true);
                        break;
                    // Child buccal draws 0 to 7 on top and 31 down to 24 below, the latter reading
                    // table entries 15 to 8.
                    case (EPerioViewFlavor.PerioBuccal_Both_Child):
                        this.PaintPerioRange(0, 7, 0, false, false, WindowGraphics, 0, false);
                        this.PaintPerioRange(0, 7, 31, true, true, WindowGraphics, 16, true);
                        break;
                    // Child lingual draws 8 to 15 on top and 23 down to 16 below, the latter
                    // reading table entries 15 to 8.
                    case (EPerioViewFlavor.PerioLingual_Child):
                        this.PaintPerioRange(0, 7, 8, false, false, WindowGraphics, 0, false);
                        this.PaintPerioRange(0, 7, 23, true, true, WindowGraphics, 8, true);
                        break;
                }
            }
        }

        /// <summary>
        /// Draws teeth 0 to 31, giving each the current VP and the numbering system from the data
        /// (US when there is no data), then overlays the perio drawing, so m_ToothCollection must
        /// hold at least 32 teeth.
        /// </summary>
        protected void PaintTeeth(Graphics WindowGraphics)
        {
            // Paint each individual tooth.
            for (int i = 0; i < 32; i++) {
                m_ToothCollection[i].ToothVisualPreferences = this.VP;
                m_ToothCollection[i].DrawTooth(WindowGraphics, this.m_VirtualDraw, this.graphicalPerioData != null ? this.graphicalPerioData.InternationalNumbers : UIToothNumberingSystem.US, this.GCPref);
            }
            // Draw on top of teeth.
            PaintPerio(WindowGraphics);
        }

        /// <summary>
        /// PaintMouth runs before the teeth. The background and m_TransGingivalLineSize come from
        /// OnPaintBackground earlier in the same paint cycle.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            this.PaintMouth();
            this.PaintTeeth(e.Graphics);
        }

        /// <summary>
        /// A left press records the selection start when selection is enabled. A right press in any
        /// view other than Normal switches back to Normal and tells the chart form; in Normal a
        /// right press does nothing.
        /// </summary>
        protected void Teeth2DControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && m_selectionEnabled)
            {
                m_SelectionRect.X = e.X;
                m_SelectionRect.Y = e.Y;
            }
            if (e.Button == MouseButtons.Right && m_PerioView != EPerioViewFlavor.Normal) {
                this.PerioView = EPerioViewFlavor.Normal;
                if (this.m_PerioChartForm != null)
                    m_PerioChartForm.ViewChanged();
            }
        }

        public bool SelectionEnabled
        {
            get
            {
                return this.m_selectionEnabled;
            }
            set
            {
                this.m_selectionEnabled = value;
            }
        }

        /// <summary>
        /// Selection changes need no action in this control.
        /// </summary>
        internal override void OnSelectionChanged()
        {
        }

        /// <summary>
        /// Renders the chart into bmp at 1.25 times its resolution, with virtual draw and
        /// background exclusion on. The control is moved to (0,0) and sized to the bitmap, the
        /// teeth windows are resized, and the bitmap is cleared to white and painted with lines,
        /// number circles and black numbers but no fill. Only the two flags are restored
        /// afterwards; location and size keep the bitmap's values. It returns true whenever it does
        /// not throw.
        /// </summary>
        public bool PaintToBitmap(Bitmap bmp)
        {
            float xScale = bmp.HorizontalResolution;
            float yScale = bmp.VerticalResolution;
            // Mono gives a new bitmap no resolution, where Windows gives it the screen's.
            if (xScale == 0 || yScale == 0)
                xScale = yScale = 96;
            // For example, a 96 dpi bitmap becomes 120 dpi.
            bmp.SetResolution(xScale * 1.25F, yScale * 1.25F);

            bool savedVirtualDraw = this.m_VirtualDraw;
            bool savedExcludeBackground = this.m_ExcludeBackground;
            // m_VirtualDraw is set before the try, and the finally restores both saved flags even
            // if sizing or painting throws.
            this.m_VirtualDraw = true;
            try
            {
                this.m_ExcludeBackground = true;
                Location = new Point(0, 0);
                this.Size = bmp.Size;
                // m_VirtualClientSize gives the legend and label code the bitmap width for placing
                // text at the right edge.
                m_VirtualClientSize = bmp.Size;
                // ResizeTeethWindows runs after the size change so the tooth bounds match the
                // bitmap before painting.
                ResizeTeethWindows();

                using (Graphics gView = Graphics.FromImage(bmp))
                {
                    gView.Clear(Color.White);
                    PaintOptions ops = new PaintOptions();
                    ops.DrawGingivalLines = true;
                    // FillBackground off combined with m_ExcludeBackground on leaves the white
                    // clear as the only background.
                    ops.FillBackground = false;
                    ops.NumberColor = Color.Black;
                    ops.DrawNumberCircles = true;
                    PaintBackground(gView, ops);
                    PaintTeeth(gView);
                }
            }
            finally
            {
                this.m_VirtualDraw = savedVirtualDraw;
                this.m_ExcludeBackground = savedExcludeBackground;
            }
            return true;
        }

        /// <summary>
        /// Returns the graphical chart prefs used by the derived control.
        /// </summary>
        private IGraphicalChartPreferences GCPref {
            // Null whenever VP is null, so code that checks GCPref first can read VP inside that
            // branch without a check of its own.
            get {
                if (this.VP != null)
                    return this.VP.GraphicalChartPrefs;
                return null;
            }
        }
    }
}
