/*
 * Windows Forms dialog where the user picks which letters and exam charts to print for a
 * periodontal exam, then hands the picks to a report generator. Collaborators arrive through the
 * Inject methods before the form is shown. The navigator has to be injected before Load runs,
 * because Load fills both checked lists, reapplies saved customization, shows patient alerts and
 * activates the navigator. Each "All" checkbox is kept in step with its list, and the suppress
 * flags stop a bulk change from recomputing midway. The Populate and Get methods map list
 * positions to integer bit flags, and the Voice methods drive the same controls without a mouse.
 */
using System;
using System.IO;

namespace Rallato.Perio.PrintExam
{
	/// <summary>
	/// This Class creates the PrintExam Dialog Box with its associated controls.  This dialog box
	/// allows the user to select the various export options available to a PerioExam
	/// </summary>
	public class PrintExamView : System.Windows.Forms.Form, Rallato.Customizer.ICustomizable
	{
		#region Variable Declarations and Constructors
        /// <summary>
        /// Position in this array is the bit position used by PopulateLettersWithChecks and
        /// GetLetterOptions: entry i maps to the starting letter flag shifted left i times, so
        /// reordering entries changes which stored bit each row reads and writes.
        /// </summary>
        public static readonly string[] LetterStrings =
            new string[] {"Insurance Consultant", "Patient File", "Patient Initial",
                              "Patient Progress", "Patient Completion",
                              "Referring DentistInitial", "Referring DentistProgress", "Referring DentistCompletion"};

        /// <summary>
        /// Length drives the chart bit loops the same way LetterStrings does; PrintButton_Click
        /// separately picks reports by checked index 0 to 3, so row order in ChartsCLB matters
        /// there too.
        /// </summary>
        public static readonly string[] ChartStrings = new string[] { "Data Chart", "Pocket Depths Only", "Graphic Chart",
                                                                          "Combined Graphic & Data Chart" };

        private System.ComponentModel.Container components = null;
		public System.Windows.Forms.Button PrintBtn;
		public System.Windows.Forms.Button CancelBtn;
		public System.Windows.Forms.CheckBox ChartsAllCB;
		public System.Windows.Forms.CheckBox PrintLetterAutomaticallyCB;
		public System.Windows.Forms.CheckBox LettersALLCB;

		public System.Windows.Forms.CheckedListBox ChartsCLB;
		public System.Windows.Forms.CheckedListBox LettersCLB;

		public System.Windows.Forms.Label ChartsLbl;
		public System.Windows.Forms.Label LettersLbl;
		public Common.IReportOption m_CurrentOptions = null;

		/// <summary>
		/// While true, LettersCLB_MouseUp skips recomputing LettersALLCB, so a bulk check or
		/// uncheck does not flip the "All" box partway through.
		/// </summary>
		public bool SuppressLetterCheck;
		/// <summary>
		/// Same role as SuppressLetterCheck, for ChartsCLB and ChartsAllCB.
		/// </summary>
		public bool SuppressChartCheck;

        /// <summary>
        /// Set by CheckModified once any list or "All" box is touched; nothing in this class clears
        /// it.
        /// </summary>
        public bool m_IsModified = false;
		public bool m_InInject = false;
        private Facades.PrintExamData m_Data;
        private Common.IPrintFacade m_PrintData;
		/// <summary>
		/// Remembered letter row for voice selection and for restoring the highlight when
		/// LettersCLB regains focus; LettersCLB_Leave can store -1 when nothing was selected.
		/// </summary>
		public int Letters_Index = 0;
		/// <summary>
		/// Chart counterpart of Letters_Index, written by the chart voice moves and
		/// ChartsCLB_Leave.
		/// </summary>
		public int Charts_Index = 0;
	    /// <summary>
	    /// Tooth images handed to each renderer built in CreateGraphicFromBitmap.
	    /// </summary>
	    private PerioClasses.PerioToothImages m_Images;
        private PrintExamNavigator _navigator;

		/// <summary>
		/// Constructor initializes all the components of the dialog box
		/// </summary>
		public PrintExamView()
		{
			InitializeComponent();
		}

	    public void InjectImages(PerioClasses.PerioToothImages images)
	    {
	        // Stored only; the images are used later, when a graphic chart is rendered at print
	        // time.
	        m_Images = images;
	    }


	    public void InjectPrintExamData(Common.IPrintExamData printData)
        {
            // The direct cast throws InvalidCastException if the passed implementation is not the
            // concrete facade type; a null argument stays null and Load then skips the patient
            // alerts.
            m_Data = (Facades.PrintExamData)printData;
        }

        public void InjectPrintFacade(Common.IPrintFacade printData)
        {
            // Supplies the data for both letter and exam reports and the graphical data and
            // preferences for rendered charts, so it must be set before Print is clicked.
            m_PrintData = printData;
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Dispose of this object
        /// </summary>
        /// <param name="disposing">true if we are disposing.  If true, own objects will be disposed too.</param>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not from finalization.
			if(disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
		    base.Dispose( disposing );
		}


        public void InjectNavigator(PrintExamNavigator navigator)
        {
            // Passing the same instance again throws. Because the field starts null, passing null
            // on the first call also throws.
            if (_navigator == navigator)
            {
                throw new System.ComponentModel.InvalidEnumArgumentException("IPrintExamNavigator parameter already sent with previous inject");
            }
            _navigator = navigator;
        }

	    private void UpdateData()
	    {
	    }

        #endregion Initialization

        #region Wizard Finish
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.PrintBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.ChartsAllCB = new System.Windows.Forms.CheckBox();
            this.ChartsCLB = new System.Windows.Forms.CheckedListBox();
            this.ChartsLbl = new System.Windows.Forms.Label();
            this.PrintLetterAutomaticallyCB = new System.Windows.Forms.CheckBox();
            this.LettersALLCB = new System.Windows.Forms.CheckBox();
            this.LettersLbl = new System.Windows.Forms.Label();
            this.LettersCLB = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // PrintBtn
            // 
            this.PrintBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.PrintBtn.Location = new System.Drawing.Point(294, 252);
            this.PrintBtn.Name = "PrintBtn";
            this.PrintBtn.Size = new System.Drawing.Size(75, 23);
            this.PrintBtn.TabIndex = 7;
            this.PrintBtn.Text = "Print";
            this.PrintBtn.Click += new System.EventHandler(this.PrintButton_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(377, 252);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 8;
            this.CancelBtn.Text = "Cancel";
            // 
            // ChartsAllCB
            // 
            this.ChartsAllCB.Location = new System.Drawing.Point(239, 215);
            this.ChartsAllCB.Name = "ChartsAllCB";
            this.ChartsAllCB.Size = new System.Drawing.Size(200, 28);
            this.ChartsAllCB.TabIndex = 6;
            this.ChartsAllCB.Text = "All";
            this.ChartsAllCB.Click += new System.EventHandler(this.ChartsAllCB_Click);
            // 
            // ChartsCLB
            // 
            this.ChartsCLB.CheckOnClick = true;
            this.ChartsCLB.Location = new System.Drawing.Point(239, 31);
            this.ChartsCLB.Name = "ChartsCLB";
            this.ChartsCLB.Size = new System.Drawing.Size(221, 184);
            this.ChartsCLB.TabIndex = 5;
            this.ChartsCLB.Leave += new System.EventHandler(this.ChartsCLB_Leave);
            this.ChartsCLB.Enter += new System.EventHandler(this.ChartsCLB_Enter);
            this.ChartsCLB.SelectedIndexChanged += new System.EventHandler(this.ChartsCLB_SelectedIndexChanged);
            this.ChartsCLB.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ChartsCLB_MouseUp);
            // 
            // ChartsLbl
            // 
            this.ChartsLbl.Location = new System.Drawing.Point(243, 7);
            this.ChartsLbl.Name = "ChartsLbl";
            this.ChartsLbl.Size = new System.Drawing.Size(200, 23);
            this.ChartsLbl.TabIndex = 4;
            this.ChartsLbl.Text = "&Charts";
            // 
            // PrintLetterAutomaticallyCB
            // 
            this.PrintLetterAutomaticallyCB.Checked = true;
            this.PrintLetterAutomaticallyCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PrintLetterAutomaticallyCB.Location = new System.Drawing.Point(9, 239);
            this.PrintLetterAutomaticallyCB.Name = "PrintLetterAutomaticallyCB";
            this.PrintLetterAutomaticallyCB.Size = new System.Drawing.Size(200, 22);
            this.PrintLetterAutomaticallyCB.TabIndex = 3;
            this.PrintLetterAutomaticallyCB.Text = "&Print Letters Automatically";
            // 
            // LettersALLCB
            // 
            this.LettersALLCB.Location = new System.Drawing.Point(9, 215);
            this.LettersALLCB.Name = "LettersALLCB";
            this.LettersALLCB.Size = new System.Drawing.Size(200, 22);
            this.LettersALLCB.TabIndex = 2;
            this.LettersALLCB.Text = "All";
            this.LettersALLCB.Click += new System.EventHandler(this.LettersALLCB_Click);
            // 
            // LettersLbl
            // 
            this.LettersLbl.Location = new System.Drawing.Point(14, 7);
            this.LettersLbl.Name = "LettersLbl";
            this.LettersLbl.Size = new System.Drawing.Size(200, 23);
            this.LettersLbl.TabIndex = 0;
            this.LettersLbl.Text = "&Letters";
            // 
            // LettersCLB
            // 
            this.LettersCLB.CheckOnClick = true;
            this.LettersCLB.Location = new System.Drawing.Point(9, 31);
            this.LettersCLB.Name = "LettersCLB";
            this.LettersCLB.Size = new System.Drawing.Size(221, 184);
            this.LettersCLB.TabIndex = 1;
            this.LettersCLB.Leave += new System.EventHandler(this.LettersCLB_Leave);
            this.LettersCLB.Enter += new System.EventHandler(this.LettersCLB_Enter);
            this.LettersCLB.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LettersCLB_MouseUp);
            // 
            // PrintExamView
            // 
            this.AcceptButton = this.PrintBtn;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(469, 282);
            this.ControlBox = false;
            this.Controls.Add(this.PrintBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.ChartsAllCB);
            this.Controls.Add(this.ChartsCLB);
            this.Controls.Add(this.ChartsLbl);
            this.Controls.Add(this.PrintLetterAutomaticallyCB);
            this.Controls.Add(this.LettersALLCB);
            this.Controls.Add(this.LettersLbl);
            this.Controls.Add(this.LettersCLB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(455, 255);
            this.Name = "PrintExamView";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Print Perio Exam";
            this.Deactivate += new System.EventHandler(this.PrintExamView_Deactivate);
            this.Activated += new System.EventHandler(this.PrintExamView_Activated);
            this.Load += new System.EventHandler(this.PrintExamView_Load);
            this.ResumeLayout(false);

		}
        /// <summary>
        /// Sets every row of the given list to Checked or Unchecked in one pass.
        /// BeginUpdate/EndUpdate suppress repainting per row, and the finally block re-enables
        /// drawing even if a row throws.
        /// </summary>
        public void ResetCheckStatus(System.Windows.Forms.CheckedListBox clb, bool check)
        {
            clb.BeginUpdate();
            try
            {
                for (int i = 0; i < clb.Items.Count; i++)
                {
                    if (check)
                        clb.SetItemCheckState(i, System.Windows.Forms.CheckState.Checked);
                    else
                        clb.SetItemCheckState(i, System.Windows.Forms.CheckState.Unchecked);
                }
            }
            finally
            {
                clb.EndUpdate();
            }
        }

        /// <summary>
        /// Returns true only when every row is Checked; an Indeterminate row counts as unchecked.
        /// The loop stops at the first unchecked row, and an empty list returns true.
        /// </summary>
        public bool AllItemsChecked(System.Windows.Forms.CheckedListBox clb)
        {
            int i = 0;
            bool ret = true;

            while (ret && i < clb.Items.Count)
            {
                if (clb.GetItemCheckState(i) == System.Windows.Forms.CheckState.Checked)
                    i++;
                else
                    ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Set the CheckList box status when the "All" checkbox is altered
        /// </summary>
        /// <param name="sender">Object sending the message (not logical)</param>
        /// <param name="e">Event passed with the message</param>
        public void LettersALLCB_Click(object sender, System.EventArgs e)
        {
            // The box's Checked value has already toggled when Click fires, so the list is driven
            // to that new value.
            CheckModified();
            // Raised around the reset so the list's MouseUp handler does not recompute the "All"
            // box from a partially updated list; the finally block always lowers it again.
            SuppressLetterCheck = true;
            try
            {
                ResetCheckStatus(LettersCLB, LettersALLCB.Checked);
            }
            finally
            {
                SuppressLetterCheck = false;
            }
        }

        /// <summary>
        /// Set the Chart List Box status when the "All" checkbox is altered.
        /// </summary>
        /// <param name="sender">Object sending the message (not logical)</param>
        /// <param name="e">Event passed with the message</param>
		private void ChartsAllCB_Click(object sender, System.EventArgs e)
		{
            CheckModified();
            SuppressChartCheck = true;
            try
            {
                ResetCheckStatus(ChartsCLB, ChartsAllCB.Checked);
            }
            finally
            {
                SuppressChartCheck = false;
            }
		}

        /// <summary>
        /// Renders the perio chart to a graphical bitmap.
        /// </summary>
        /// <returns>Bitmap produced</returns>
        public System.Drawing.Bitmap CreateGraphicFromBitmap(
                   bool a_DataView,
                   Rallato.Perio.Common.IGraphicalPerioData a_GraphicalPerioData,
                   Rallato.Perio.Common.IVisualDisplayOptions visualOptions)
        {
            // Builds a temporary rendering control, configures it from the display options, paints
            // it into a fresh bitmap and disposes the control. Only the bitmap reaches the caller,
            // who owns it.
            Rallato.Perio.Engine2D.Rallato2DPerioTeethControl v_PerioTeethControl = null;
            System.Drawing.Bitmap result = null;
            v_PerioTeethControl =
                new Rallato.Perio.Engine2D.Rallato2DPerioTeethControl(a_DataView, null);
            try
            {
                // Preferences, images and data are injected before the Show flags are set and
                // before painting, so PaintToBitmap sees the complete configuration.
                v_PerioTeethControl.InjectVisualPreferencesProvider(
                    a_GraphicalPerioData.VPProvider);
                v_PerioTeethControl.InjectImages(m_Images);
                v_PerioTeethControl.GraphicalPerioData = a_GraphicalPerioData;
                v_PerioTeethControl.ShowBleeding = visualOptions.GetDisplayOption(
                    Common.DisplayOptions.Bleeding);
                v_PerioTeethControl.ShowSuppuration =
                    visualOptions.GetDisplayOption(
                    Common.DisplayOptions.Suppuration);
                v_PerioTeethControl.ShowGingivalMargin = visualOptions.GetDisplayOption(
                    Common.DisplayOptions.GingivalMargin);
                v_PerioTeethControl.ShowClinicalAttachmentLevel = visualOptions.GetDisplayOption(
                    Common.DisplayOptions.ClinicalAttachmentLevel);
                v_PerioTeethControl.ShowMucogingivalJunction = visualOptions.GetDisplayOption(
                    Common.DisplayOptions.MucoGingivalJunction);
                v_PerioTeethControl.ShowFurcation = visualOptions.GetDisplayOption(
                    Common.DisplayOptions.Furcations);
                v_PerioTeethControl.ShowMobility = visualOptions.GetDisplayOption(
                    Common.DisplayOptions.Mobility);
                v_PerioTeethControl.ShowProbeDepth = visualOptions.GetDisplayOption(
                    Common.DisplayOptions.Plaque);
                // A fixed 1870 by 1311 pixel canvas; at the 300 dpi set below this prints at about
                // 6.23 by 4.37 inches.
                result = new System.Drawing.Bitmap(
                    1870, 1311);
                v_PerioTeethControl.PaintToBitmap(result);
                // Only changes the stored DPI metadata after painting, so print layout scales the
                // image to physical size; the pixels are not resampled.
                result.SetResolution(300.0f, 300.0f);
            }
            finally
            {
                // Runs even if painting throws, so the temporary control's resources are released;
                // the bitmap is then not returned.
                v_PerioTeethControl.Dispose();
            }
            return (result);
        }

        /// <summary>
        /// This fires whenever the Print Exam button is clicked.  It will printout
        /// the selected chart and fire off the any letter generation process.
        /// </summary>
        /// <param name="sender">Object sending the message (not logical)</param>
        /// <param name="e">Event passed with the message</param>
        public void PrintButton_Click(object sender, System.EventArgs e)
        {
            // Save our configuration
            Rallato.Customizer.Customization.Save("", this);

            // Letters are sent as one batch: each checked row's text is added by name, and the
            // generator runs only if at least one letter was checked.
            bool v_ReportSelected = false;
            Rallato.Common.Reports.Perio.IPerioLetters v_PerioReportLetters = new Facades.PerioLetters(m_PrintData);
            // Passes the "Print Letters Automatically" choice on to the letters facade before any
            // letters are added.
            v_PerioReportLetters.PrintAutomatically = PrintLetterAutomaticallyCB.Checked;
            foreach (string v_LetterString in LettersCLB.CheckedItems)
            {
                v_PerioReportLetters.AddReport(v_LetterString);
                v_ReportSelected = true;
            }
            Rallato.ReportEngine.ReportGenerator v_ReportGenerator = new Rallato.ReportEngine.ReportGenerator();
            if (v_ReportSelected)
            {
                v_ReportGenerator.RunReport("PerioLetters", "", v_PerioReportLetters);
            }

            // Print out the Perio Exam Report
            v_ReportSelected = false;
            // Exam charts form a second, separate batch after the letters, built from checked row
            // positions rather than row text.
            Rallato.Common.Reports.Perio.IPerioExams v_PerioReportReports = new Facades.perioExamData();
            v_PerioReportReports.InjectPrintFacade(m_PrintData);
            System.Drawing.Bitmap v_BitMap;
            // Index 0 and 1 add data-only reports with no image. Index 2 and 3 render a bitmap
            // from the print facade first, passing false and true respectively for the data-view
            // flag. Any other checked index marks the batch as selected without adding a report.
            foreach (int i in ChartsCLB.CheckedIndices)
            {
                v_ReportSelected = true;
                switch (i)
                {
                    case 0:
                        v_PerioReportReports.AddReport("Data Chart", null, false, Common.EPerioViewFlavor.epvfPrint);
                        break;
                    case 1:
                        v_PerioReportReports.AddReport("Pocket Depths Only", null, false, Common.EPerioViewFlavor.epvfPrint);
                        break;
                    case 2:
                        v_BitMap = CreateGraphicFromBitmap(false,
                            m_PrintData.GraphicalPerioData, m_PrintData.Preferences.GCDisplayOption);
                        v_PerioReportReports.AddReport("Perio Graphic Chart", v_BitMap, true, Common.EPerioViewFlavor.epvfPrint);
                        break;
                    case 3:
                        v_BitMap = CreateGraphicFromBitmap(true,
                           m_PrintData.GraphicalPerioData, m_PrintData.Preferences.GCDisplayOption);
                        v_PerioReportReports.AddReport("Perio Data and Graphic Chart", v_BitMap, true, Common.EPerioViewFlavor.epvfPrint);
                        break;
                }
            }
            if (v_ReportSelected)
            {
                v_ReportGenerator.RunReport("PerioExamReports", "", v_PerioReportReports);
            }
        }

        /// <summary>
        /// Re-creates the dialog box display
        /// </summary>
        /// <param name="sender">Object sending the message (not logical)</param>
        /// <param name="e">Event passed with the message</param>
        private void PrintExamView_Load(object sender, System.EventArgs e)
        {
            // Both lists are cleared and refilled from the facades on every load, so nothing from
            // an earlier load remains.
            LettersCLB.Items.Clear();
            ChartsCLB.Items.Clear();
            Facades.ReportsToPrint v_ReportsToPrint = new Facades.ReportsToPrint();
            Facades.LetterMerge v_LetterMerges = new Facades.LetterMerge();
            // Let's fill in the checklistbox
            System.Collections.ArrayList v_Reports = v_ReportsToPrint.GetListOfReportsToPrint();
            foreach (string v_String in v_Reports)
            {
                ChartsCLB.Items.Add(v_String);
            }
            System.Collections.ArrayList v_Letters = v_LetterMerges.GetListOfLetterMerges();
            foreach (string v_String in v_Letters)
            {
                LettersCLB.Items.Add(v_String);
            }
            // Applied after the lists are filled, because ApplyResourceSetting finds saved rows by
            // exact text and a row not yet added cannot be rechecked.
            Rallato.Customizer.Customization.Apply("", this);
            // Patient alerts are shown only when exam data was injected.
            if (m_Data != null)
            {
                m_Data.ShowPatientAlerts();
            }
            // Throws if InjectNavigator was never called, since the field is still null at this
            // point.
            _navigator.Activate();
        }

		// Send some advanced warning that there was a possible change to the data
		public void CheckModified()
		{
            // Marks the form modified on the first user change. While m_InInject is true, changes
            // are not recorded, so programmatic loading does not count as an edit.
            if( ( m_IsModified == false ) && ( m_InInject == false ) )
            {
                m_IsModified = true;
            }
		}

        // Something got changed on this form, check the "All" checkbox
        private void ChartsCLB_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // MouseUp fires after CheckOnClick has toggled the row, so AllItemsChecked sees the
            // new state.
            CheckModified();
            if (SuppressChartCheck == false)
            {
                ChartsAllCB.Checked = AllItemsChecked(ChartsCLB);
            }
        }

        private void LettersCLB_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            CheckModified();
            if (SuppressLetterCheck == false)
            {
                LettersALLCB.Checked = AllItemsChecked(LettersCLB);
            }
        }

		// Initialize the display for the letters
		public void PopulateLettersWithChecks(Common.IReportOption reportOption)
		{
			// Suppression keeps the letters MouseUp logic from reacting while rows are set one by
			// one; the "All" box is computed once afterwards, outside the try block.
			this.SuppressLetterCheck = true;
			try
			{
				// Walks one bit per row starting at the first letter flag. For example, if rows 0
				// and 2 are set in the options, rows 0 and 2 become Checked and the rest
				// Unchecked. LettersCLB must hold at least LetterStrings.Length rows or
				// SetItemCheckState throws.
				int bitPos = (int)Common.Letters.InsuranceConsultant;
				// Set the Letters Check List Box with the options
				for( int i = 0; i < LetterStrings.Length; i++ )
				{
					if( reportOption.GetLetter( (Common.Letters)bitPos ) == true )
					{
						this.LettersCLB.SetItemCheckState( i, System.Windows.Forms.CheckState.Checked );
					}
					else
					{
						this.LettersCLB.SetItemCheckState( i, System.Windows.Forms.CheckState.Unchecked );
					}
					// The shift keeps the bit in step with the row index i, which is why
					// LetterStrings order has to match the flag order.
					bitPos <<= 1;
				}
			}
			finally
			{
				this.SuppressLetterCheck = false;
			}

			this.LettersALLCB.Checked = AllItemsChecked( LettersCLB );
		}

        // Initialize the display for the charts
		public void PopulateChartsWithChecks(Common.IReportOption reportOption)
		{
			this.SuppressChartCheck = true;
			try
			{
				// Same bit walk as the letters, starting at the first chart flag and covering
				// ChartStrings.Length rows of ChartsCLB.
				int bitPos = (int)Common.Charts.DataChart;
				// Set the Charts Check List Box with the options
				for( int i = 0; i < ChartStrings.Length; i++ )
				{
					if( reportOption.GetChart( (Common.Charts)bitPos ) == true )
					{
						this.ChartsCLB.SetItemCheckState( i, System.Windows.Forms.CheckState.Checked );
					}
					else
					{
						this.ChartsCLB.SetItemCheckState( i, System.Windows.Forms.CheckState.Unchecked );
					}
					bitPos <<= 1;
				}
			}
			finally
			{
				this.SuppressChartCheck = false;
			}

			this.ChartsAllCB.Checked = AllItemsChecked( ChartsCLB );
		}

        // Initialize the display for the other options
		public void PopulateOtherOptionsWithChecks(Common.IReportOption reportOption)
		{
			// Only the automatic-print flag is read from the other options.
			this.PrintLetterAutomaticallyCB.Checked = reportOption.GetOtherOptions( Common.OtherOptions.PrintAutomatically );
		}

        // Store things back into an object
		public int GetLetterOptions()
		{
			// Inverse of PopulateLettersWithChecks: each Checked row ORs in its bit. With rows 0
			// and 2 checked, the result is start | (start << 2), where start is the first letter
			// flag.
			int result = 0;
			int bitPos = (int)Common.Letters.InsuranceConsultant;

			for( int i = 0; i < LetterStrings.Length; i++ )
			{
				if( LettersCLB.GetItemCheckState( i ) == System.Windows.Forms.CheckState.Checked )
				{
					result |= bitPos;
				}
				bitPos <<= 1;
			}

			return result;
		}

		public int GetChartOptions()
		{
			// Chart counterpart of GetLetterOptions, covering the first ChartStrings.Length rows
			// of ChartsCLB.
			int result = 0;
			int bitPos = (int)Common.Charts.DataChart;

			for( int i = 0; i < ChartStrings.Length; i++ )
			{
				if( ChartsCLB.GetItemCheckState( i ) == System.Windows.Forms.CheckState.Checked )
				{
					result |= bitPos;
				}
				bitPos <<= 1;
			}

			return result;		
		}

		public int GetOtherOptions()
		{
			// Returns 0 when the automatic-print box is clear, otherwise just that one flag.
			int result = 0;

			if( PrintLetterAutomaticallyCB.Checked == true )
			{
				result |= (int)Common.OtherOptions.PrintAutomatically;
			}

			return result;		
		}

		private void ChartsCLB_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

        /// <summary>
        /// This leaves the Customizer Framework to store the user's preferences
        /// </summary>
        /// <param name="CustInfo">The customization information module</param>
        /// <returns>Stores the object that is to be saved</returns>
        public object GetSaveSetting(Rallato.Customizer.CustomizationInfo CustInfo)
        {
            // First we need to creat a CustomizerCollection
            Rallato.Customizer.CustomizerCollection myCol = new Rallato.Customizer.CustomizerCollection();
            Rallato.Customizer.CustomizerArrayList LettersList = new Rallato.Customizer.CustomizerArrayList();
            Rallato.Customizer.CustomizerArrayList ChartsList = new Rallato.Customizer.CustomizerArrayList();

            foreach (object s in this.LettersCLB.CheckedItems)
            {
                LettersList.Add(s.ToString());
            }
            foreach(object s in this.ChartsCLB.CheckedItems)
            {
                ChartsList.Add(s.ToString());
            }
            myCol.AddItem("LettersList", LettersList);
            myCol.AddItem("ChartsList", ChartsList);
            // The automatic-print checkbox is saved as a control, and ApplyResourceSetting
            // restores it the same way.
            myCol.AddControl("Automatically", PrintLetterAutomaticallyCB);

            // Return the object!
            return myCol;
        }

        /// <summary>
        /// Gets the key name that the Customizer will use for this object
        /// </summary>
        public string LookupKey
        {
            // Fixed key under which the Customizer saves and applies this form's settings;
            // changing it makes previously saved choices unreachable.
            get { return "PerioPrintExam"; }
        }

        /// <summary>
        /// Determines whether this object is to be saved to the registry or not
        /// </summary>
        /// <param name="CustInfo">The customization information module</param>
        /// <returns>True if we should not save.  False if we should save</returns>
        public bool SkipSave(Rallato.Customizer.CustomizationInfo CustInfo)
        {
            // Always false, so settings are saved whenever Save is called.
            return false;
        }

        /// <summary>
        /// This is used by the Customizer framework to repopulate the fields
        /// </summary>
        /// <param name="CustInfo">The customization information module</param>
        /// <param name="savedSettings">This is what we had originally returned from GetSaveSetting</param>
        public void ApplyResourceSetting(Rallato.Customizer.CustomizationInfo CustInfo, object savedSettings)
        {
            // First cast the object back to a CustomizerCollection
            Rallato.Customizer.CustomizerCollection myCol = (Rallato.Customizer.CustomizerCollection)savedSettings;

            // First uncheck each of the items in the Charts
            for (int j=0; j < ChartsCLB.Items.Count; j++)
                ChartsCLB.SetItemChecked(j, false);

            // Now do the same for the Letters
            for (int j = 0; j < LettersCLB.Items.Count; j++)
                LettersCLB.SetItemChecked(j, false);

            // Now re-Check each of the items from the LetterList
            Rallato.Customizer.CustomizerArrayList LettersList = (Rallato.Customizer.CustomizerArrayList)myCol.GetItem("LettersList");
            if (LettersList != null)
            {
                foreach (string s in LettersList)
                {
                    // Saved text that matches no current row returns -1 and is skipped, so a
                    // renamed or removed report is simply ignored.
                    int index = LettersCLB.FindStringExact(s);
                    if (index >= 0)
                        LettersCLB.SetItemChecked(index, true);
                }
            }

            // Now re-check each of the items in the ChartsList
            Rallato.Customizer.CustomizerArrayList ChartsList = (Rallato.Customizer.CustomizerArrayList)myCol.GetItem("ChartsList");
            if (ChartsList != null)
            {
                foreach (string s in ChartsList)
                {
                    int index = ChartsCLB.FindStringExact(s);
                    if (index >= 0)
                        ChartsCLB.SetItemChecked(index, true);
                }
            }

            // Re-do the ALL Checkboxes since we didn't call the ALLChecked for each One
            ChartsAllCB.Checked = (ChartsCLB.Items.Count == ChartsCLB.CheckedItems.Count ? true : false);
            LettersALLCB.Checked = (LettersCLB.Items.Count == LettersCLB.CheckedItems.Count ? true : false);

            // And set the controls
            myCol.ApplyControl("Automatically", PrintLetterAutomaticallyCB);

            return;
        }

        // the HWND where underlying automation will go
        public IntPtr ViewHandle
        {
            // Returns IntPtr.Zero once the form is disposed, because reading Handle on a disposed
            // control throws.
            get { return IsDisposed ? IntPtr.Zero : this.Handle; }
        }

        #endregion Wizard Finish

        #region navigator Control
        private void PrintExamView_Activated(object sender, System.EventArgs e)
        {
            // Each time the form gains focus the navigator is activated, and each time it loses
            // focus it is deactivated, so the navigator follows this window's focus.
            this._navigator.Activate();
        }

        private void PrintExamView_Deactivate(object sender, System.EventArgs e)
        {
            this._navigator.Deactivate();
        }

        private void PrintExamView_Closed(object sender, System.EventArgs e)
        {
            this._navigator.Close();
        }
        #endregion

        #region Voice Callbacks

        public bool Voice_PrintLettersAutomatically()
        {
            // Toggles the checkbox and returns the new state so the voice caller can report it.
            this.PrintLetterAutomaticallyCB.Checked = !this.PrintLetterAutomaticallyCB.Checked;
            return PrintLetterAutomaticallyCB.Checked;
        }

        public bool Voice_LettersAll()
        {
            // Setting Checked from code does not raise Click, so the Click handler is called
            // directly to apply the new state to every row and mark the form modified.
            this.LettersALLCB.Checked = !this.LettersALLCB.Checked;
            this.LettersALLCB_Click(this, null);
            return this.LettersALLCB.Checked;
        }

        public bool Voice_ChartAll()
        {
            this.ChartsAllCB.Checked = !this.ChartsAllCB.Checked;
            this.ChartsAllCB_Click(this, null);
            return this.ChartsAllCB.Checked;
        }

        public bool Voice_LettersItem(int i)
        {
            // Flips the row at i and returns its new checked state. An i outside the list range
            // throws from the CheckedListBox call.
            if (this.LettersCLB.GetItemCheckState(i) == System.Windows.Forms.CheckState.Checked)
            {
                this.LettersCLB.SetItemCheckState(i, System.Windows.Forms.CheckState.Unchecked);
                return false;
            }
            this.LettersCLB.SetItemCheckState(i, System.Windows.Forms.CheckState.Checked);
            return true;
        }

        public bool Voice_ChartItem(int i)
        {
            if (this.ChartsCLB.GetItemCheckState(i) == System.Windows.Forms.CheckState.Checked)
            {
                this.ChartsCLB.SetItemCheckState(i, System.Windows.Forms.CheckState.Unchecked);
                return false;
            }
            this.ChartsCLB.SetItemCheckState(i, System.Windows.Forms.CheckState.Checked);
            return true;
        }

        /// <summary>
        /// Runs the same print path as the Print button and then closes the dialog.
        /// </summary>
        public void Voice_Print()
        {
            this.PrintButton_Click(this, null);
            this.Close();

        }
        public void Voice_Cancel()
        {
            this.Close();
        }

        public bool Voice_LettersMove(int movement)
        {
            // Moves the highlight by a relative offset and clamps it to the list bounds. For
            // example, with 4 rows, index 1 and movement -3 gives 0, while movement 10 gives 3.
            // With no current selection, index is -1, so a movement of 1 lands on row 0.
            int numItems = this.LettersCLB.Items.Count;
            if (numItems == 0)
            {
                return false;
            }
            int index = this.LettersCLB.SelectedIndex;
            int newIndex = index + movement;
            if (newIndex < 0)
            {
                newIndex = 0;
            }
            if (newIndex >= numItems)
            {
                newIndex = numItems - 1;
            }

            this.LettersCLB.SelectedItem = this.LettersCLB.Items[newIndex];
            // Records the new row so Voice_LettersSelect and the Enter handler act on it.
            Letters_Index = newIndex;
            return true;
        }

        public void Voice_LettersTop()
        {
            if (this.LettersCLB.Items.Count > 0)
            {
                this.LettersCLB.SelectedIndex = 0;
                this.Letters_Index = 0;
            }
        }

        public void Voice_LettersBottom()
        {
            // An empty list gives end = -1, so nothing is selected.
            int end = this.LettersCLB.Items.Count - 1;
            if (end >= 0)
            {
                this.LettersCLB.SelectedIndex = end;
                Letters_Index = end;
            }
        }

        public bool Voice_LettersSelect()
        {
            // Toggles the remembered row rather than the current selection. If Letters_Index holds
            // -1 from a Leave with no selection, the call throws.
            if (this.LettersCLB.GetItemCheckState(Letters_Index) == System.Windows.Forms.CheckState.Checked)
            {
                this.LettersCLB.SetItemCheckState(Letters_Index, System.Windows.Forms.CheckState.Unchecked);
                return false;
            }
            this.LettersCLB.SetItemCheckState(Letters_Index, System.Windows.Forms.CheckState.Checked);
            return true;
        }

        public bool Voice_ChartsMove(int movement)
        {
            // Same clamped relative move as Voice_LettersMove, applied to the chart list.
            int numItems = this.ChartsCLB.Items.Count;
            if (numItems == 0)
            {
                return false;
            }
            int index = this.ChartsCLB.SelectedIndex;
            int newIndex = index + movement;
            if (newIndex < 0)
            {
                newIndex = 0;
            }
            if (newIndex >= numItems)
            {
                newIndex = numItems - 1;
            }

            this.ChartsCLB.SelectedItem = this.ChartsCLB.Items[newIndex];
            Charts_Index = newIndex;
            return true;
        }

        public void Voice_ChartsTop()
        {
            if (this.ChartsCLB.Items.Count > 0)
            {
                this.ChartsCLB.SelectedIndex = 0;
                this.Charts_Index = 0;
            }
        }

        public void Voice_ChartsBottom()
        {
            int end = this.ChartsCLB.Items.Count - 1;
            if (end >= 0)
            {
                this.ChartsCLB.SelectedIndex = end;
                this.Charts_Index = end;
            }
        }

        public bool Voice_ChartsSelect()
        {
            if (this.ChartsCLB.GetItemCheckState(Charts_Index) == System.Windows.Forms.CheckState.Checked)
            {
                this.ChartsCLB.SetItemCheckState(Charts_Index, System.Windows.Forms.CheckState.Unchecked);
                return false;
            }
            this.ChartsCLB.SetItemCheckState(Charts_Index, System.Windows.Forms.CheckState.Checked);
            return true;
        }

        private void LettersCLB_Leave(object sender, System.EventArgs e)
        {
            // Remembers the highlighted row and then clears the highlight, so only the focused
            // list shows a selection; the Enter handler restores it.
            Letters_Index = this.LettersCLB.SelectedIndex;
            this.LettersCLB.ClearSelected();
        }

        private void ChartsCLB_Leave(object sender, System.EventArgs e)
        {
            Charts_Index = this.ChartsCLB.SelectedIndex;
            this.ChartsCLB.ClearSelected();
        }

        private void LettersCLB_Enter(object sender, System.EventArgs e)
        {
            // Restores the remembered row on focus. If the stored index is -1, nothing is selected
            // after the assignment and the first row is highlighted instead.
            if (this.LettersCLB.Items.Count > 0)
            {
                this.LettersCLB.SelectedIndex = Letters_Index;
                if (this.LettersCLB.SelectedIndex >= 0)
                {
                    this.LettersCLB.SetSelected(this.LettersCLB.SelectedIndex, true);
                }
                else
                {
                    this.LettersCLB.SetSelected(0, true);
                }
            }
        }

        private void ChartsCLB_Enter(object sender, System.EventArgs e)
        {
            // Same restore as LettersCLB_Enter but without the row-count check, so it relies on
            // the chart list already having rows.
            this.ChartsCLB.SelectedIndex = Charts_Index;
            if (this.ChartsCLB.SelectedIndex >= 0)
            {
                this.ChartsCLB.SetSelected(ChartsCLB.SelectedIndex, true);
            }
            else
            {
                this.ChartsCLB.SetSelected(0, true);
            }
        }
        #endregion
	}
}
