/*
 * A modal picker that lists every RscProvRecord row in a two-column list, ID then "Last, First",
 * and hands back the chosen ID through the provider property. The list is filled once in the
 * constructor, so rows added later appear only on a new form. A choice is taken by double-click,
 * or by OK with exactly one row selected. Cancel, or closing without a choice, leaves provider at
 * its starting value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Drawing.Drawing2D;
using Rallato.Persist;
using Rallato.Controls;

using System.Data.SqlClient;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
	public class GetProvider : Rallato.Controls.RallatoForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView lvProviders;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnOK;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnCancel;
		private string m_provider = "<ALL>";

		public GetProvider()
		{
			InitializeComponent();

			this.lvProviders.Columns.Add("ID",75,HorizontalAlignment.Left);
			this.lvProviders.Columns.Add("Name",190,HorizontalAlignment.Left);

			EntityCollection entityRecords = RscProvRecord.LoadAll();
			ListViewItem lvi;
			foreach(RscProvRecord er in entityRecords)
			{
				lvi = new ListViewItem(er.RscId);
				lvi.SubItems.Add(er.Last + ", " + er.First);
				this.lvProviders.Items.Add(lvi);
			}
		}
		public string provider
		{
			get {return this.m_provider;}
			set { this.m_provider = value;}
		}

		private void lvProviders_DoubleClick(object sender, System.EventArgs e)
		{
			ListView.SelectedListViewItemCollection items;
			items = lvProviders.SelectedItems;
			this.provider = items[0].Text;
			this.Close();
		}

		private void bttnOK_Click(object sender, System.EventArgs e)
		{
			// OK does nothing unless exactly one row is selected, so the dialog stays open rather
			// than returning without a choice.
			if(lvProviders.SelectedItems.Count == 1)
			{
				ListView.SelectedListViewItemCollection items;
				items = lvProviders.SelectedItems;
				this.provider = items[0].Text;
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void bttnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lvProviders = new System.Windows.Forms.ListView();
			this.bttnOK = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.bttnCancel = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.SuspendLayout();
			// 
			// lvProviders
			// 
			this.lvProviders.FullRowSelect = true;
			this.lvProviders.Location = new System.Drawing.Point(12, 12);
			this.lvProviders.MultiSelect = false;
			this.lvProviders.Name = "lvProviders";
			this.lvProviders.Size = new System.Drawing.Size(275, 121);
			this.lvProviders.TabIndex = 3;
			this.lvProviders.UseCompatibleStateImageBehavior = false;
			this.lvProviders.View = System.Windows.Forms.View.Details;
			this.lvProviders.DoubleClick += new System.EventHandler(this.lvProviders_DoubleClick);
			// 
			// bttnOK
			// 
			this.bttnOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(236)), ((System.Byte)(233)), ((System.Byte)(216)));
			this.bttnOK.DefaultScheme = true;
			this.bttnOK.DialogResult = System.Windows.Forms.DialogResult.None;
			this.bttnOK.Hint = "";
			this.bttnOK.Location = new System.Drawing.Point(66, 147);
			this.bttnOK.Name = "bttnOK";
			this.bttnOK.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.bttnOK.Size = new System.Drawing.Size(76, 23);
			this.bttnOK.TabIndex = 30;
			this.bttnOK.Text = "OK";
			this.bttnOK.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
			this.bttnOK.Click += new System.EventHandler(this.bttnOK_Click);
			// 
			// bttnCancel
			// 
			this.bttnCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(236)), ((System.Byte)(233)), ((System.Byte)(216)));
			this.bttnCancel.DefaultScheme = true;
			this.bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttnCancel.Hint = "";
			this.bttnCancel.Location = new System.Drawing.Point(166, 147);
			this.bttnCancel.Name = "bttnCancel";
			this.bttnCancel.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.bttnCancel.Size = new System.Drawing.Size(76, 23);
			this.bttnCancel.TabIndex = 29;
			this.bttnCancel.Text = "Cancel";
			this.bttnCancel.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
			this.bttnCancel.Click += new System.EventHandler(this.bttnCancel_Click);
			// 
			// GetProvider
			// 
			this.AcceptButton = this.bttnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bttnCancel;
			this.ClientSize = new System.Drawing.Size(308, 192);
			this.Controls.Add(this.bttnOK);
			this.Controls.Add(this.bttnCancel);
			this.Controls.Add(this.lvProviders);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GetProvider";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Select Provider";
			this.ResumeLayout(false);

		}
		#endregion

	}
}
