using System;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using Rallato.Strings;
using Rallato.Imaging;
using Rallato.Controls;

namespace Rallato.Controls
{
	/// <summary>
	/// Summary description for RallatoDateRangePickerControl.
	/// </summary>
	public class RallatoDateRangePickerControl : UserControl
	{
		private System.ComponentModel.IContainer components;

		private Rallato.Controls.SelectDateAll toDatePicker;
		private Rallato.Controls.SelectDateAll formDatePicker;
		private Rallato.Controls.RallatoErrorProvider rallatoErrorProvider1;
		
		public event EventHandler ValueChanged;

		/// <summary>
		/// Constructor for the RallatoDateRangePickerControl class. If the form to date is greater than the to date,
		/// an error is shown within using a rallatoErrorProvider
		/// </summary>
		public RallatoDateRangePickerControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Processes the changes in the date selected by the user within the control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void selectDateAll_ValueChanged(object sender, System.EventArgs e)
		{
			//if from date or to date is entered in wrong order
			if (this.FromDate > this.ToDate)
			{
				// A reversed range shows the error icon on the whole control, 2 pixels out.
				// Setting "" clears it. ValueChanged is raised either way, with the inner picker
				// as sender.
				string errorString = StringMgr.RallatoGetString(StringMgr.Module.INFOCENTER, "InvalidDateRange");
				this.rallatoErrorProvider1.SetIconPadding(this, 2);
				this.rallatoErrorProvider1.SetError(this, errorString);
			}
			else
			{
				this.rallatoErrorProvider1.SetError(this, "");
			}
			if(this.ValueChanged != null)
			{
				this.ValueChanged(sender, e);						
			}
		}

		/// <summary>
		/// Overridden method
		/// </summary>
		/// <param name="e">Layout args</param>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout (e);
			LayoutSetupStuff();
		}

		/// <summary>
		/// Overridden method
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			LayoutSetupStuff();
		}
		
		/// <summary>
		/// When the size of the control has changed. Resizes the individual date pickers accordingly and moves
		/// the second control next to the first or underneath it.
		/// </summary>
		private void LayoutSetupStuff()
		{
			// Reserves 4 pixels of the width.
			int workingWidth = this.Width - 4;

			//if the control is higher or equal to what it would take to stack the labels on top of each other
			if(this.Height >= this.toDatePicker.MinimumSize.Height * 2 + 4)
			{
				if(this.toDatePicker.Location.X != this.formDatePicker.Location.X)
				{
					this.toDatePicker.Location = new Point(this.formDatePicker.Location.X, this.formDatePicker.Height + 2);
				}
			}
			//otherwise they'll be next to each other
			else
			{
				// Width 313 gives (313 - 4) / 2 = 154. That meets the 152 minimum, so the To
				// picker starts at X 154 (the margins are 0).
				workingWidth = workingWidth / 2;
				if(workingWidth >= this.formDatePicker.MinimumSize.Width)
				{
					this.toDatePicker.Location = new Point(workingWidth + this.formDatePicker.Margin.Right + this.formDatePicker.Margin.Left,
						                                this.formDatePicker.Location.Y);
				}
				else 
				{
					this.toDatePicker.Location = new Point(this.formDatePicker.MinimumSize.Width,
						this.formDatePicker.Location.Y);					
				}
			}
			//if the working width is big enough, resize the labels
			if(workingWidth >= this.toDatePicker.MinimumSize.Width)
				this.toDatePicker.Width =  workingWidth;
			
			if(workingWidth >= this.toDatePicker.MinimumSize.Width)
				this.formDatePicker.Width = workingWidth;
		}

        /// <summary>
        /// Gets whether or not the RallatoDateRangeControl control has a valid range in it.
        /// </summary>
        public bool IsValidRange
        {
            get
            {
                // Equal dates count as a valid range.
                bool isValid = (this.FromDate <= this.ToDate);
                return isValid;
            }
        }
        
		#region Wrappers for  SelectDateAll controls

		/// <summary>
		/// Gets or sets the from Date time. If it is passed a date of zero, it will represent this control
		/// as "all" from dates.
		/// </summary>
		[Category("Data")]
		public DateTime FromDate
		{
			get{return this.formDatePicker.Date;}
			set
			{
				this.formDatePicker.Date = value;
                // Any time on the MinValue day means "all" from dates, and any other day turns
                // "all" off. ToDate does the same with the MaxValue day.
                this.formDatePicker.AllDates = value.Date == DateTime.MinValue.Date;
			}
		}

		/// <summary>
		/// Gets or sets the to Date time. If it is passed a date of maximum value, it will represent this control
		/// as "all" to dates.
		/// </summary>
		[Category("Data")]
		public DateTime ToDate
		{
			get{return this.toDatePicker.Date;}
			set
			{
				toDatePicker.Date = value;
				toDatePicker.AllDates = value.Date == DateTime.MaxValue.Date;
			}
		}


		#endregion
		
		/// <summary>
		/// Disposes any remaining unmanaged or managed resources
		/// </summary>
		/// <param name="disposing"></param>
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

		#region Generated Component Designer code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RallatoDateRangePickerControl));
			this.toDatePicker = new Rallato.Controls.SelectDateAll();
			this.formDatePicker = new Rallato.Controls.SelectDateAll();
			this.rallatoErrorProvider1 = new Rallato.Controls.RallatoErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// toDatePicker
			// 
			this.toDatePicker.AllDates = true;
			this.toDatePicker.Date = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.toDatePicker.Location = new System.Drawing.Point(157, 3);
			this.toDatePicker.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.toDatePicker.MinimumSize = new System.Drawing.Size(152, 50);
			this.toDatePicker.Name = "toDatePicker";
			this.toDatePicker.Size = new System.Drawing.Size(152, 50);
			this.toDatePicker.TabIndex = 1;
			this.toDatePicker.ToFromLabel = "&To:";
			this.toDatePicker.UseMaxDate = true;
			this.toDatePicker.ValueChanged += new System.EventHandler(this.selectDateAll_ValueChanged);
			// 
			// formDatePicker
			// 
			this.formDatePicker.AllDates = true;
			this.formDatePicker.Date = new System.DateTime(0);
			this.formDatePicker.Location = new System.Drawing.Point(0, 2);
			this.formDatePicker.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.formDatePicker.MinimumSize = new System.Drawing.Size(152, 50);
			this.formDatePicker.Name = "formDatePicker";
			this.formDatePicker.Size = new System.Drawing.Size(152, 50);
			this.formDatePicker.TabIndex = 0;
			this.formDatePicker.ToFromLabel = "&From:";
			this.formDatePicker.UseMaxDate = false;
			this.formDatePicker.ValueChanged += new System.EventHandler(this.selectDateAll_ValueChanged);
			// 
			// rallatoErrorProvider1
			// 
			this.rallatoErrorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.rallatoErrorProvider1.ContainerControl = this;
			this.rallatoErrorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider1.Icon")));
			// 
			// RallatoDateRangePickerControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.toDatePicker);
			this.Controls.Add(this.formDatePicker);
			this.Name = "RallatoDateRangePickerControl";
			this.Size = new System.Drawing.Size(313, 52);
			((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
