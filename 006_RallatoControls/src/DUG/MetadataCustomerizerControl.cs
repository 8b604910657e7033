/*
 * Lets a user reorder metadata columns and tick which ones are shown, using a checked list box
 * with Move Up, Move Down, Show and Hide buttons. MetaData or Refresh copies a DUGMetaData into
 * the list through PopulateListControl. Each element's text becomes one row, which is ticked when
 * the element's column state is the default-show value. After that the list, not m_metaData, holds
 * the user's edits, and callers read them back through Count, ItemText and ItemChecked. The button
 * handlers and the two list events keep the buttons' enabled states in step with the selected row,
 * and a row whose text is "Description" is kept ticked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Misc;
using System.Runtime.Serialization.Formatters;
using Rallato.PORep;

namespace Rallato.Controls.DUG
{
	/// <summary>
	/// Customerizer control for metadata.  User interface component
	/// for ordering columns and choosing which are shown.
	/// </summary>
	public class MetadataCustomerizerControl : System.Windows.Forms.UserControl 
	{
		/// <summary>
		/// Explorer bar that does not process Tab itself; instead Tab moves focus forward, with
		/// wrapping, from the control two levels up.
		/// </summary>
		private class CheckExplorerBarControlHelper : UltraExplorerBar
		{
			protected override void OnLostFocus(EventArgs e)
			{
				base.OnLostFocus (e);
			}

			protected override void OnKeyDown(KeyEventArgs e)
			{
				System.Windows.Forms.Keys key = e.KeyCode;

				if(key == Keys.Tab)
				{
					e.Handled = true;
					this.Parent.Parent.SelectNextControl(Parent.Parent,true, true,true,true);

				}
				else
					base.OnKeyDown (e);
			}
		}
		private Rallato.PORep.DUGMetaData m_metaData;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Infragistics.Win.Misc.UltraButton buttonMoveUp;
		private Infragistics.Win.Misc.UltraButton buttonMoveDown;
		private Infragistics.Win.Misc.UltraButton buttonShow;
		private Infragistics.Win.Misc.UltraButton buttonHide;
        private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckedListBox listBoxColumns;
		/// <summary>
		/// Set while a move removes and reinserts a row, so the SelectedIndexChanged handler skips
		/// its button updates; the move calls EnableUpDownButtons itself once the row is in place.
		/// </summary>
		private bool m_itemMoving;
		public MetadataCustomerizerControl()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			// PopulateListControl selects the first row, so the buttons start in the state for
			// index 0.
			buttonMoveUp.Enabled = false;
			buttonMoveDown.Enabled = true;
			m_itemMoving = false;
		}

		/// <summary>
		/// With only Show and Hide visible, they take over the Up and Down slots. Otherwise they
		/// stack below Move Down at the same pitch: tops of 16 and 48 give a spacer of 32, which
		/// puts Show at 80 and Hide at 112.
		/// </summary>
		public void SetVisibleButtons(bool ButtonsUpDown, bool ButtonsHideShow)
		{
			buttonMoveUp.Visible = ButtonsUpDown;
			buttonMoveDown.Visible = ButtonsUpDown;
			buttonShow.Visible = ButtonsHideShow;
			buttonHide.Visible = ButtonsHideShow;

			if(!ButtonsUpDown && ButtonsHideShow)
			{
				buttonShow.Top = buttonMoveUp.Top;
				buttonHide.Top = buttonMoveDown.Top;
			}
			else
			{
				int buttonspacer = buttonMoveDown.Top - buttonMoveUp.Top;
				buttonShow.Top = buttonMoveDown.Top + buttonspacer;
				buttonHide.Top = buttonShow.Top + buttonspacer;
			}
		}
		public Rallato.PORep.DUGMetaData MetaData
		{
			set
			{
				// Null is ignored; unlike Refresh, this setter does not sort the metadata first.
				if(value != null)
				{
					m_metaData = value;
					PopulateListControl(m_metaData);
				}

			}
			get
			{
				return m_metaData;
			}

		}

		public int Count()
		{
			return listBoxColumns.Items.Count;
		}

		public string ItemText(int index)
		{
			return listBoxColumns.Items[index].ToString();
		}

		public bool ItemChecked(int index)
		{
			return listBoxColumns.GetItemChecked(index);
		}
		public void Refresh(Rallato.PORep.DUGMetaData meta)
		{
			if(meta!= null)
			{
				m_metaData = meta;
				m_metaData.Sort(); // makes certain we display properly
				PopulateListControl(m_metaData);
			}
		}

		/// <summary>
		/// Rebuilds the list from scratch in the metadata's enumeration order, which discards any
		/// reordering or ticking the user has done.
		/// </summary>
		internal void PopulateListControl(Rallato.PORep.DUGMetaData meta)
		{
			listBoxColumns.Items.Clear();
			int index = 0;
			foreach(DUGMetaDataElement element in meta)
			{
				bool checkstate = element.ColumnState  == EDefaultColumnState.DGC_DEFAULT_SHOW;
				listBoxColumns.Items.Add(element.ToString());
				listBoxColumns.SetItemChecked(index, checkstate );
				//force this column to be visible
				if(element.ToString() == "Description")
				{
					listBoxColumns.SetItemChecked(index, true);
				}
				index++;
			}
			listBoxColumns.SetSelected(0,true);
		}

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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MetadataCustomerizerControl));
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.listBoxColumns = new System.Windows.Forms.CheckedListBox();
            this.buttonMoveUp = new Infragistics.Win.Misc.UltraButton();
            this.buttonMoveDown = new Infragistics.Win.Misc.UltraButton();
            this.buttonShow = new Infragistics.Win.Misc.UltraButton();
            this.buttonHide = new Infragistics.Win.Misc.UltraButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox1.Controls.Add(this.listBoxColumns);
            this.ultraGroupBox1.Controls.Add(this.buttonMoveUp);
            this.ultraGroupBox1.Controls.Add(this.buttonMoveDown);
            this.ultraGroupBox1.Controls.Add(this.buttonShow);
            this.ultraGroupBox1.Controls.Add(this.buttonHide);
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(240, 312);
            this.ultraGroupBox1.SupportThemes = false;
            this.ultraGroupBox1.TabIndex = 0;
            this.ultraGroupBox1.Text = "&Columns:";
            // 
            // listBoxColumns
            // 
            this.listBoxColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listBoxColumns.Location = new System.Drawing.Point(8, 16);
            this.listBoxColumns.Name = "listBoxColumns";
            this.listBoxColumns.Size = new System.Drawing.Size(136, 289);
            this.listBoxColumns.TabIndex = 5;
            this.listBoxColumns.SelectedIndexChanged += new System.EventHandler(this.listBoxColumns_SelectedIndexChanged);
            this.listBoxColumns.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listBoxColumns_ItemCheck);
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveUp.Location = new System.Drawing.Point(152, 16);
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.TabIndex = 0;
            this.buttonMoveUp.Text = "Move &Up";
            this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveDown.Location = new System.Drawing.Point(152, 48);
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.TabIndex = 1;
            this.buttonMoveDown.Text = "Move &Down";
            this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
            // 
            // buttonShow
            // 
            this.buttonShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShow.Location = new System.Drawing.Point(152, 80);
            this.buttonShow.Name = "buttonShow";
            this.buttonShow.TabIndex = 2;
            this.buttonShow.Text = "&Show";
            this.buttonShow.Click += new System.EventHandler(this.buttonShow_Click);
            // 
            // buttonHide
            // 
            this.buttonHide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHide.Location = new System.Drawing.Point(152, 112);
            this.buttonHide.Name = "buttonHide";
            this.buttonHide.TabIndex = 3;
            this.buttonHide.Text = "&Hide";
            this.buttonHide.Click += new System.EventHandler(this.buttonHide_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // MetadataCustomerizerControl
            // 
            this.Controls.Add(this.ultraGroupBox1);
            this.Name = "MetadataCustomerizerControl";
            this.Size = new System.Drawing.Size(240, 312);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void buttonMoveUp_Click(object sender, System.EventArgs e)
		{
			int index = listBoxColumns.SelectedIndex;
			object ob = listBoxColumns.SelectedItem;
			//check min condition
			if(index > 0)  // can't go above the first one
			{
				// RemoveAt and Insert do not carry the tick with the item, so it is saved here and
				// reapplied at the new position.
				bool state = listBoxColumns.GetItemChecked(index);
				m_itemMoving = true;
				listBoxColumns.Items.RemoveAt(index);
				listBoxColumns.Items.Insert(index-1, ob);
				listBoxColumns.SelectedIndex = index-1;
				listBoxColumns.SetItemChecked(index-1, state);
				EnableUpDownButtons();
				m_itemMoving = false;
			}
		}

		private void buttonMoveDown_Click(object sender, System.EventArgs e)
		{
			int index = listBoxColumns.SelectedIndex;
			object ob = listBoxColumns.SelectedItem;

			//check max condition
			if(index != -1 && index < listBoxColumns.Items.Count-1) // can't go below the last one
			{
				bool state = listBoxColumns.GetItemChecked(index);
				m_itemMoving = true;
				listBoxColumns.Items.RemoveAt(index);
				listBoxColumns.Items.Insert(index+1, ob);
				listBoxColumns.SelectedIndex = index+1;
				listBoxColumns.SetItemChecked(index+1, state);
				EnableUpDownButtons();
				m_itemMoving = false;
			}
		}

		private void buttonShow_Click(object sender, System.EventArgs e)
		{
			int index = listBoxColumns.SelectedIndex;
			listBoxColumns.SetItemChecked(index, true);
			buttonHide.Enabled = true;
			buttonShow.Enabled = false;
			EnableUpDownButtons();
		}

		private void buttonHide_Click(object sender, System.EventArgs e)
		{
			int index = listBoxColumns.SelectedIndex;
			listBoxColumns.SetItemChecked(index, false);
			buttonHide.Enabled = false;
			buttonShow.Enabled = true;
			EnableUpDownButtons();
		}

		/// <summary>
		/// With one row or none, both move buttons are off. The last row can only go up, the first
		/// can only go down, and any other index gets both, including -1 when nothing is selected.
		/// For example, with 3 rows and index 2, only Move Up is enabled.
		/// </summary>
		private void EnableUpDownButtons()
		{
			int index = listBoxColumns.SelectedIndex;
			int maxcount = listBoxColumns.Items.Count;  // index is 0 based
			if(maxcount <= 1)
			{
				buttonMoveUp.Enabled = false;
				buttonMoveDown.Enabled = false;
			}
			else if(index == maxcount-1)
			{
				buttonMoveUp.Enabled = true;
				buttonMoveDown.Enabled = false;
			}
			else if(index == 0)
			{
				buttonMoveUp.Enabled = false;
				buttonMoveDown.Enabled = true;
			}
			else
			{
				buttonMoveUp.Enabled = true;
				buttonMoveDown.Enabled = true;
			}
		}

		private void listBoxColumns_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//control when the buttons get enabled or disabled
			if(!m_itemMoving)
			{
				int index = listBoxColumns.SelectedIndex;
				if(index > -1)
				{
					object itemObject = listBoxColumns.SelectedItem;
					bool state = listBoxColumns.GetItemChecked(index);
					// Neither button acts on Description, and the row is re-ticked if it is found
					// unticked.
					if(listBoxColumns.GetItemText(itemObject) == "Description")
					{
						//make it show
						buttonShow.Enabled = false;
						buttonHide.Enabled = false;
						if(state == false)
							listBoxColumns.SetItemChecked(index, true);

					}
					else
					{
						buttonShow.Enabled = !state;
						buttonHide.Enabled = state;
					}
				}
				EnableUpDownButtons();
			}
		}

		/// <summary>
		/// ItemCheck is raised before the new value is applied, so GetItemChecked still returns the
		/// old one. That is why the Show and Hide assignments below are the inverse of those in
		/// SelectedIndexChanged.
		/// </summary>
		private void listBoxColumns_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			int index = listBoxColumns.SelectedIndex;
			if(index > -1)
			{
				object itemObject = listBoxColumns.SelectedItem;
				bool state = listBoxColumns.GetItemChecked(index);
				if(listBoxColumns.GetItemText(itemObject) == "Description")
				{
					//make it show
					buttonShow.Enabled = false;
					buttonHide.Enabled = false;
					// Replacing the new value keeps a ticked Description row ticked when the user
					// tries to clear it.
					if(e.CurrentValue == CheckState.Checked)
						e.NewValue = CheckState.Checked;
				}
				else
				{
						buttonShow.Enabled = state;
						buttonHide.Enabled = !state;
				}
			}
			EnableUpDownButtons();
		}
	}
}
