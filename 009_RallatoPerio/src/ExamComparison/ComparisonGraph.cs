/*
 * A WinForms user control that shows a 2D teeth control for comparing exams. The teeth control
 * sits between a top strip labelled "MAXILLARY" and a bottom strip labelled "MANDIBULAR". Both
 * constructors run InitializeComponent before CreateTeethControl, because the teeth control is
 * parented to ClientPnl, which InitializeComponent creates. Exam data is reached only through the
 * ExamComparisonView property: GraphData forwards to it, and the strip colours come from its
 * visual preferences. Resize lays the three panels out by hand, while RefreshPerio and
 * CloneCurrentView forward to the teeth control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Rallato.Perio.Common;
using Rallato.Perio.Engine2D;

namespace Rallato.Perio.ExamComparison
{
	/// <summary>
	/// Graph to compare similar measures across multiple exams.
	/// </summary>
	public class ComparisonGraph : System.Windows.Forms.UserControl, IComparisonGraph, Rallato.Perio.Common.IPerioChartForm
	{
        /// <summary>
        /// ClientPnl hosts the teeth control. TopPnl and BottomPnl are 15-pixel label strips whose
        /// bounds ComparisonGraph_Resize recomputes.
        /// </summary>
        private System.Windows.Forms.Panel ClientPnl;
        private System.Windows.Forms.Panel BottomPnl;
        private System.Windows.Forms.Panel TopPnl;
        private System.ComponentModel.Container components = null;

        #region Constructor(s) and Such
        public ComparisonGraph()
            : base()
		{
            this.BackColor = Color.FromName("Black");

			// With no view, GraphData returns null and both strip handlers fall back to black
			// until InjectParentView or the property supplies a view.
			this.ExamComparisonView = null;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // create the teeth control
            CreateTeethControl(false);
		}

        /// <summary>
        /// Stores the view before the designer setup, so preference colours are available at first
        /// paint; unlike the default constructor it leaves BackColor unchanged.
        /// </summary>
        public ComparisonGraph(ExamComparisonView view)
        {
            this.ExamComparisonView = view;
            // This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // create the teeth control
            CreateTeethControl(false);
        }

        #endregion
        #region Public Properties

        public IExamComparisonView ExamComparisonView
        {
            get { return _ExamComparisonView; }
            set { _ExamComparisonView = value; }
        }
        IExamComparisonView _ExamComparisonView = null;

		/// <summary>
		/// Pure pass-through to the view's data: the getter yields null and the setter does nothing
		/// when no view is attached.
		/// </summary>
		public Rallato.Perio.Common.IExamComparisonData GraphData
		{
			get 
			{ 
				if (ExamComparisonView != null)
				{
					return ExamComparisonView.ExamComparisonData;
				}
				return null;
			}
			set 
			{
				if (ExamComparisonView != null)
				{
					ExamComparisonView.ExamComparisonData = value;
				}
			}
		}
        #endregion
        #region Dispose

        protected override void Dispose(bool disposing)
		{
            // The teeth control is disposed and nulled whatever the disposing flag is, so
            // RefreshPerio and the strip Paint handlers skip it afterwards.
            if (m_teeth2dControlForExamComparison != null)
            {
                m_teeth2dControlForExamComparison.Dispose();
                m_teeth2dControlForExamComparison = null;
            }

			if (disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
        #endregion
        #region web components code
        /// <summary>
        /// The positions and sizes set here are only initial; ComparisonGraph_Resize replaces them
        /// whenever the control is resized.
        /// </summary>
        private void InitializeComponent()
		{
            this.ClientPnl = new System.Windows.Forms.Panel();
            this.BottomPnl = new System.Windows.Forms.Panel();
            this.TopPnl = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // ClientPnl
            // 
            this.ClientPnl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ClientPnl.Location = new System.Drawing.Point(272, 161);
            this.ClientPnl.Name = "ClientPnl";
            this.ClientPnl.Size = new System.Drawing.Size(304, 160);
            this.ClientPnl.TabIndex = 6;
            // 
            // BottomPnl
            // 
            this.BottomPnl.BackColor = System.Drawing.Color.Black;
            this.BottomPnl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BottomPnl.Location = new System.Drawing.Point(0, 466);
            this.BottomPnl.Name = "BottomPnl";
            this.BottomPnl.Size = new System.Drawing.Size(846, 15);
            this.BottomPnl.TabIndex = 7;
            this.BottomPnl.Paint += new System.Windows.Forms.PaintEventHandler(this.BottomPnl_Paint);
            // 
            // TopPnl
            // 
            this.TopPnl.BackColor = System.Drawing.Color.Black;
            this.TopPnl.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.TopPnl.Location = new System.Drawing.Point(0, 0);
            this.TopPnl.Name = "TopPnl";
            this.TopPnl.Size = new System.Drawing.Size(845, 16);
            this.TopPnl.TabIndex = 8;
            this.TopPnl.Paint += new System.Windows.Forms.PaintEventHandler(this.TopPnl_Paint);
            // 
            // ComparisonGraph
            // 
            this.Controls.Add(this.TopPnl);
            this.Controls.Add(this.BottomPnl);
            this.Controls.Add(this.ClientPnl);
            this.Name = "ComparisonGraph";
            this.Size = new System.Drawing.Size(848, 482);
            this.Resize += new System.EventHandler(this.ComparisonGraph_Resize);
            this.Load += new System.EventHandler(this.ComparisonGraph_Load);
            this.ResumeLayout(false);
        }
		#endregion
        #region The Damn Old Code

        private void ComparisonGraph_Load(object sender, System.EventArgs e)
		{
		
		}
        protected override void OnPaint(PaintEventArgs e)
        {
            // Allocates a control-sized bitmap and its Graphics, and the using blocks dispose both
            // on exit; visible drawing comes from the child teeth control and the strip Paint
            // handlers.
            using (Bitmap BackBuffer = new Bitmap(this.Width, this.Height))
            using (Graphics g_bb = Graphics.FromImage(BackBuffer))
            {
                RectangleF[,] TeethScreenPos = new RectangleF[24, 22];
            }
        }

        /// <summary>
        /// Left empty so the control's own background is not erased; the child panels paint their
        /// areas.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        public void SetMouthFilter(DateTime dt)
        {
            // ToDate is set only when data, a patient and a mouth all exist; the teeth control
            // itself is expected to exist, which both constructors ensure.
            if (GraphData != null && GraphData.Patient != null && m_teeth2dControlForExamComparison.Mouth != null)
            {
                m_teeth2dControlForExamComparison.Mouth.ToDate = dt;
            }
        }

        #endregion

        #region Data

		/// <summary>
		/// Works from GraphData (the view's data), not from the argument. It first narrows the
		/// mouth to the teeth control's DisplayDate, then feeds that same date's exam mouth state
		/// back into the teeth control, so a view with data and a patient must be attached.
		/// </summary>
		public void InjectData(Rallato.Perio.Common.IExamComparisonData ExamComparisonData)
        {

            // update member mouth from data
            SetMouthFilter(m_teeth2dControlForExamComparison.DisplayDate);

            // The exam lookup is keyed by the same DisplayDate used for the filter above, keeping
            // the filter and the shown mouth state in step.
            m_teeth2dControlForExamComparison.UpdateTeethProperties(GraphData.Patient.Exams[m_teeth2dControlForExamComparison.DisplayDate].MouthState);
        }

		public void InjectParentView(Rallato.Perio.ExamComparison.ExamComparisonView ecv)
		{
			ExamComparisonView = ecv;
		}

        #endregion
        #region Teeth Controls
        /// <summary>
        /// Creates the teeth control only once, passing dataView and this control as its owner;
        /// both constructors pass false.
        /// </summary>
        private void CreateTeethControl(bool dataView)
        {
            if (m_teeth2dControlForExamComparison == null)
            {
                m_teeth2dControlForExamComparison = new Rallato.Perio.Engine2D.Rallato2DPerioTeethControlForExamComparison(dataView, this);

                // Filling ClientPnl makes the teeth control follow the panel bounds set in
                // ComparisonGraph_Resize.
                m_teeth2dControlForExamComparison.Parent = ClientPnl;
                m_teeth2dControlForExamComparison.Dock = DockStyle.Fill;
                m_teeth2dControlForExamComparison.Show();
            }
        }

        #endregion
        #region IPerioChartForm Interface
        public Rallato2DPerioTeethControlForExamComparison m_teeth2dControlForExamComparison;
        public Measure measure;
        #region Refreshing the View
        public void RefreshPerio()
        {
            // Guarded because Dispose nulls the field.
            if (m_teeth2dControlForExamComparison != null)
            {
                m_teeth2dControlForExamComparison.Refresh();
            }
        }

        #endregion
        #region ViewChanged
        public void ViewChanged()
        {
        }
        #endregion
        #endregion
        /// <summary>
        /// Layout is suspended first and resumed after all bounds are set. For a 848x482 client
        /// area: TopPnl is 0..15, BottomPnl starts at 467 with height 15, and ClientPnl starts at
        /// 15 with height 482 - 30 = 452, all 848 wide.
        /// </summary>
        private void ComparisonGraph_Resize(object sender, System.EventArgs e)
        {
            ClientPnl.SuspendLayout();
            this.TopPnl.SuspendLayout();
            this.BottomPnl.SuspendLayout();

            this.TopPnl.Left = 0;
            this.TopPnl.Top = 0;
            this.TopPnl.Width = this.ClientSize.Width;
            this.TopPnl.Height = 15;
            // Refresh forces the strip to repaint at once, so its centred label follows the new
            // width.
            this.TopPnl.Refresh();

            this.BottomPnl.Left = 0;
            this.BottomPnl.Top = this.ClientSize.Height - 15;
            this.BottomPnl.Width = this.ClientSize.Width;
            this.BottomPnl.Height = 15;
            this.BottomPnl.Refresh();

            this.ClientPnl.Top = 15;
            this.ClientPnl.Height = this.ClientSize.Height - 30;
            this.ClientPnl.Left = 0;
            this.ClientPnl.Width = this.ClientSize.Width;

            this.ClientPnl.ResumeLayout();
            this.TopPnl.ResumeLayout();
            this.BottomPnl.ResumeLayout();
        }

        #region Show Information
        /// <summary>
        /// Paints only once the teeth control exists. It fills the strip with BackgroundStartColor
        /// (black without preferences), then draws "MAXILLARY" in 7pt bold Arial using
        /// ToothNumbersColor. Each GDI object is disposed in its own finally block.
        /// </summary>
        private void TopPnl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            TopPnl.SuspendLayout();

            // draw the top/bottom information
            Color cc = Color.Black;
            if (ExamComparisonView != null && ExamComparisonView.VisualPreferenceData != null)
            {
                cc = ExamComparisonView.VisualPreferenceData.VisualPreferences.ExamComparisonPrefs.BackgroundStartColor;
            }

            if (m_teeth2dControlForExamComparison != null)
            {
                SolidBrush cb = new SolidBrush(cc);
                try
                {
                    e.Graphics.FillRectangle(cb, TopPnl.ClientRectangle);
                }
                finally
                {
                    cb.Dispose();
                }

                Font f = new Font("Arial", 7, FontStyle.Bold);
                try
                {
                    StringFormat sf = new StringFormat();
                    try
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Near;
                        SolidBrush t = new SolidBrush(Color.Black);
                        if (ExamComparisonView != null && ExamComparisonView.VisualPreferenceData != null)
                        {
                            t = new SolidBrush(ExamComparisonView.VisualPreferenceData.VisualPreferences.ExamComparisonPrefs.ToothNumbersColor);
                        }
                        try
                        {
                            // The x coordinate is centre-aligned by the StringFormat; e.g. Width
                            // 848 and Left 0 put the label's centre at 424, 5 pixels down.
                            e.Graphics.DrawString("MAXILLARY", f, t, (TopPnl.Width - TopPnl.Left) / 2, 5, sf);
                        }
                        finally
                        {
                            t.Dispose();
                        }
                    }
                    finally
                    {
                        sf.Dispose();
                    }
                }
                finally
                {
                    f.Dispose();
                }
                TopPnl.ResumeLayout();
            }
        }

        /// <summary>
        /// Mirrors TopPnl_Paint for the lower strip, but draws "MANDIBULAR" at y = 0. Here the
        /// layout suspend and resume bracket the whole handler.
        /// </summary>
        private void BottomPnl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Color cc = Color.Black;
            if (ExamComparisonView != null && ExamComparisonView.VisualPreferenceData != null)
            {
                cc = ExamComparisonView.VisualPreferenceData.VisualPreferences.ExamComparisonPrefs.BackgroundStartColor;
            }

            BottomPnl.SuspendLayout();
            if (m_teeth2dControlForExamComparison != null)
            {
                SolidBrush cb = new SolidBrush(cc);
                try
                {
                    e.Graphics.FillRectangle(cb, BottomPnl.ClientRectangle);
                }
                finally
                {
                    cb.Dispose();
                }

                Font f = new Font("Arial", 7, FontStyle.Bold);
                try
                {
                    StringFormat sf = new StringFormat();
                    try
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Near;
                        SolidBrush t = new SolidBrush(Color.Black);
                        if (ExamComparisonView != null && ExamComparisonView.VisualPreferenceData != null)
                        {
                            t = new SolidBrush(ExamComparisonView.VisualPreferenceData.VisualPreferences.ExamComparisonPrefs.ToothNumbersColor);
                        }
                        try
                        {
                            // Same centring as the top strip: (Width - Left) / 2, e.g. 424 for a
                            // width of 848.
                            e.Graphics.DrawString("MANDIBULAR", f, t, (BottomPnl.Width - BottomPnl.Left) / 2, 0, sf);
                        }
                        finally
                        {
                            t.Dispose();
                        }
                    }
                    finally
                    {
                        sf.Dispose();
                    }
                }
                finally
                {
                    f.Dispose();
                }
            }
            BottomPnl.ResumeLayout();
        }
        #endregion
        #region Update Graph...?????!!!!!!
        private void data_CurrentExamChanged()
        {
            // Repaints the teeth control through RefreshPerio, which skips it once disposed.
            RefreshPerio();
        }
        #endregion
        /// <summary>
        /// Delegates to the teeth control. Any exception, including a disposed or null control, is
        /// written to the console and null is returned, so callers must check the result for null.
        /// </summary>
        public Bitmap CloneCurrentView(bool excludeBackground, int newWidth, int newHeight)
        {
            Bitmap b = null;
            try
            {
                b = m_teeth2dControlForExamComparison.CloneCurrentView(excludeBackground, newWidth, newHeight);
            }
            catch (Exception e)
            {
                Console.WriteLine("An ComparisonGraph.CloneCurrentView :" + e.Message);
            }
            return b;
        }
    }
}
