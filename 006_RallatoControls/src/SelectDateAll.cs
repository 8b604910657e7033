/*
 * A date-or-all-dates selector: a two-item option set chooses between the date picker (first item)
 * and "All Dates" (second), and the Date and AllDates properties read that choice. Picker changes
 * and option changes both reach subscribers through the one public ValueChanged event. Leaving the
 * picker either records its value as the last valid date or, if it holds DateTime.MinValue, puts
 * that last valid date back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.Controls
{
	public class SelectDateAll : System.Windows.Forms.UserControl
	{
		private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSet1;
		private Infragistics.Win.Misc.UltraLabel Label;
        /// <summary>
        /// When true, Date returns DateTime.MaxValue instead of DateTime.MinValue in All Dates
        /// mode, so an end-of-range control can stand for no upper limit.
        /// </summary>
        private bool m_useMaxDate;
        /// <summary>
        /// Last accepted picker value, set on leave or through the Date setter, and restored when
        /// the picker is left holding DateTime.MinValue.
        /// </summary>
        private DateTime m_LastValidDate;
        private Rallato.Controls.RallatoDateTimePicker rallatoDateTimePicker1;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SelectDateAll()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			ultraOptionSet1.CheckedIndex = 1;
            m_useMaxDate = false;
            this.m_LastValidDate = DateTime.Today;
            // Removing before adding keeps exactly one subscription, because removing a handler
            // that is not attached does nothing.
            rallatoDateTimePicker1.ValueChanged -= new EventHandler(rallatoDateTimePicker1_ValueChanged);
            rallatoDateTimePicker1.ValueChanged += new EventHandler(rallatoDateTimePicker1_ValueChanged);
		}

        public event EventHandler ValueChanged;

        /// <summary>
        /// Passes on the picker as sender, so subscribers see the picker rather than this control
        /// as the source.
        /// </summary>
        private void rallatoDateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(sender, e);
        }

        #region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.ultraOptionSet1 = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.Label = new Infragistics.Win.Misc.UltraLabel();
            this.rallatoDateTimePicker1 = new Rallato.Controls.RallatoDateTimePicker();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraOptionSet1
            // 
            this.ultraOptionSet1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraOptionSet1.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            valueListItem1.DataValue = "";
            valueListItem1.DisplayText = "  ";
            valueListItem2.DataValue = "AllDates";
            valueListItem2.DisplayText = "All Dates";
            this.ultraOptionSet1.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.ultraOptionSet1.ItemSpacingVertical = 10;
            this.ultraOptionSet1.Location = new System.Drawing.Point(40, 1);
            this.ultraOptionSet1.Name = "ultraOptionSet1";
            this.ultraOptionSet1.Size = new System.Drawing.Size(102, 44);
            this.ultraOptionSet1.TabIndex = 1;
            this.ultraOptionSet1.ValueChanged += new System.EventHandler(this.ultraOptionSet1_ValueChanged);
            // 
            // Label
            // 
            appearance1.TextHAlignAsString = "Right";
            this.Label.Appearance = appearance1;
            this.Label.Location = new System.Drawing.Point(0, 16);
            this.Label.Name = "Label";
            this.Label.Size = new System.Drawing.Size(36, 14);
            this.Label.TabIndex = 0;
            this.Label.Text = "&From:";
            // 
            // rallatoDateTimePicker1
            // 
            this.rallatoDateTimePicker1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rallatoDateTimePicker1.Checked = true;
            this.rallatoDateTimePicker1.CustomFormat = "";
            this.rallatoDateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.rallatoDateTimePicker1.Location = new System.Drawing.Point(56, 4);
            this.rallatoDateTimePicker1.MaxValue = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.rallatoDateTimePicker1.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.rallatoDateTimePicker1.Name = "rallatoDateTimePicker1";
            this.rallatoDateTimePicker1.ShowCheckBox = false;
            this.rallatoDateTimePicker1.Size = new System.Drawing.Size(86, 22);
            this.rallatoDateTimePicker1.TabIndex = 2;
            this.rallatoDateTimePicker1.Value = new System.DateTime(2008, 1, 12, 13, 12, 13, 902);
            this.rallatoDateTimePicker1.Leave += new System.EventHandler(this.rallatoDateTimePicker1_Leave);
            // 
            // SelectDateAll
            // 
            this.Controls.Add(this.rallatoDateTimePicker1);
            this.Controls.Add(this.Label);
            this.Controls.Add(this.ultraOptionSet1);
            this.MinimumSize = new System.Drawing.Size(145, 48);
            this.Name = "SelectDateAll";
            this.Size = new System.Drawing.Size(145, 48);
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#endregion

		private void ultraOptionSet1_ValueChanged(object sender, System.EventArgs e)
		{
            // Forwarding is detached while Enabled changes, so only the single ValueChanged raised
            // below reaches subscribers, with the option set as sender.
            rallatoDateTimePicker1.ValueChanged -= new EventHandler(rallatoDateTimePicker1_ValueChanged);
			if (ultraOptionSet1.CheckedIndex == 0)
			{
				rallatoDateTimePicker1.Enabled = true;
			}
			else
			{
				rallatoDateTimePicker1.Enabled = false;
			}
            rallatoDateTimePicker1.ValueChanged += new EventHandler(rallatoDateTimePicker1_ValueChanged);
            if (ValueChanged != null)
                ValueChanged(sender, e);
		}

		public void SetFocusToPicker()
		{
			rallatoDateTimePicker1.Focus();
		}

		#region Properties
        private void rallatoDateTimePicker1_Leave(object sender, System.EventArgs e)
        {
            // DateTime.MinValue counts as no usable date, so the last valid date is put back and
            // left unchanged.
            if (rallatoDateTimePicker1.Value == DateTime.MinValue)
            {
                this.rallatoDateTimePicker1.Value = m_LastValidDate;
                return;
            }

            m_LastValidDate = rallatoDateTimePicker1.Value;
        }
        public string ToFromLabel
		{
			get
			{
				return Label.Text;
			}
			set
			{
				Label.Text = value;
			}
		}
        public bool UseMaxDate
        {
            get { return m_useMaxDate; }
            set { m_useMaxDate = value; }
        }
        public DateTime Date
		{
			get
			{
                // Index 0 means a specific date; any other index, including none checked, means
                // All Dates.
                if (ultraOptionSet1.CheckedIndex == 0)
                {
                    return rallatoDateTimePicker1.Value;
                }
                else
                {
                    if (m_useMaxDate)
                        return DateTime.MaxValue;
                    else
                        return DateTime.MinValue;
                }
			}
			set
			{
                // Both bounds are strict and compare only the date part, so a value on the
                // picker's MinValue day, or DateTime.MinValue, becomes today. The option set is
                // left alone, so in All Dates mode the getter still ignores this value.
                if (value.Date > rallatoDateTimePicker1.MinValue && value.Date < rallatoDateTimePicker1.MaxValue)
                    rallatoDateTimePicker1.Value = value;
                else
                    rallatoDateTimePicker1.Value = DateTime.Today;
                
                this.m_LastValidDate = rallatoDateTimePicker1.Value;
			}
		}

		public bool AllDates
		{
			get
			{
				return !(ultraOptionSet1.CheckedIndex == 0);
			}
			set
			{
				if (value)
				{
					ultraOptionSet1.CheckedIndex = 1;
				}
				else
				{
					ultraOptionSet1.CheckedIndex = 0;
				}
			}
		}
		#endregion		

	}
}
