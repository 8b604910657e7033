/*
 * Provides a modal dialog that edits the procedure buttons on the first toolbar of a ProcButtons
 * control, working directly on that control's toolbar manager and image list. On load it fills an
 * owner-drawn list from the toolbar's tools, taking each tool's Tag as a ProcButtonInfo. Add,
 * edit, delete, move and reset act on the list and the toolbar together, so list positions and
 * toolbar tool positions stay in step. The classic-buttons action rebuilds the set from older
 * registry settings and hands it to the parent control to load.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using Rallato.Controls.ProcButtons;
using Rallato.POAssist;
using Rallato.Strings;
using Rallato.Shared.Nondb;
using Rallato.PORep;

namespace Rallato.Controls.ProcButtons
{
	public class ProcButtonsSetup : System.Windows.Forms.Form
	{
		private UltraButton AddButton;
		private UltraButton DeleteButton;
		private System.Windows.Forms.ListBox ButtonList;
		private System.ComponentModel.Container components = null;
		private UltraButton MoveUpButton;
		private System.Windows.Forms.Label label1;
		private UltraButton MoveDownButton;
		private UltraButton ModifySelectionButton;
		private UltraButton ResetButton;
		private UltraButton CloseButton;

		/// <summary>
		/// Shared with the parent control, not owned here; every change made through it shows on
		/// the live toolbar at once.
		/// </summary>
		private UltraToolbarsManager m_ProcButtonsToolbarMgr;
		private Infragistics.Win.UltraWinToolbars.UltraToolbar m_Toolbar;
		private RallatoImageList m_Images;
		private ProcButtons m_ParentControl;
		/// <summary>
		/// Padding in pixels around the small image, used for both the row height and the image's
		/// offset in each drawn row.
		/// </summary>
		private int m_ImageBorderSize = 2;
		/// <summary>
		/// Gap in pixels between the image area and the code text in a drawn row.
		/// </summary>
		private int m_ImageTextSpacing = 4;
		private UltraButton Use11SettingsBtn;

		public ProcButtonsSetup(ProcButtons PBControl)
		{
			InitializeComponent();
			m_ParentControl = PBControl;
			m_ProcButtonsToolbarMgr = PBControl.ToolbarManager;
			// Only the first toolbar is edited, and the dialog assumes the manager has at least
			// one.
			m_Toolbar = PBControl.ToolbarManager.Toolbars[0];
			m_Images = PBControl.ImageList;
		}

		public RallatoImageList ImageList
		{
			get {return m_Images;}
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

		private void InitializeComponent()
		{
			this.AddButton = new Infragistics.Win.Misc.UltraButton();
			this.DeleteButton = new Infragistics.Win.Misc.UltraButton();
			this.MoveUpButton = new Infragistics.Win.Misc.UltraButton();
			this.MoveDownButton = new Infragistics.Win.Misc.UltraButton();
			this.ModifySelectionButton = new Infragistics.Win.Misc.UltraButton();
			this.ResetButton = new Infragistics.Win.Misc.UltraButton();
			this.CloseButton = new Infragistics.Win.Misc.UltraButton();
			this.ButtonList = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.Use11SettingsBtn = new Infragistics.Win.Misc.UltraButton();
			this.SuspendLayout();
			// 
			// AddButton
			// 
			this.AddButton.Location = new System.Drawing.Point(184, 24);
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(144, 23);
			this.AddButton.TabIndex = 2;
			this.AddButton.Text = "&New...";
			this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
			// 
			// DeleteButton
			// 
			this.DeleteButton.Location = new System.Drawing.Point(184, 88);
			this.DeleteButton.Name = "DeleteButton";
			this.DeleteButton.Size = new System.Drawing.Size(144, 23);
			this.DeleteButton.TabIndex = 3;
			this.DeleteButton.Text = "&Delete";
			this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
			// 
			// MoveUpButton
			// 
			this.MoveUpButton.Location = new System.Drawing.Point(184, 160);
			this.MoveUpButton.Name = "MoveUpButton";
			this.MoveUpButton.Size = new System.Drawing.Size(144, 23);
			this.MoveUpButton.TabIndex = 4;
			this.MoveUpButton.Text = "Move U&p";
			this.MoveUpButton.Click += new System.EventHandler(this.MoveUpButton_Click);
			// 
			// MoveDownButton
			// 
			this.MoveDownButton.Location = new System.Drawing.Point(184, 192);
			this.MoveDownButton.Name = "MoveDownButton";
			this.MoveDownButton.Size = new System.Drawing.Size(144, 23);
			this.MoveDownButton.TabIndex = 5;
			this.MoveDownButton.Text = "Move Do&wn";
			this.MoveDownButton.Click += new System.EventHandler(this.MoveDownButton_Click);
			// 
			// ModifySelectionButton
			// 
			this.ModifySelectionButton.Location = new System.Drawing.Point(184, 56);
			this.ModifySelectionButton.Name = "ModifySelectionButton";
			this.ModifySelectionButton.Size = new System.Drawing.Size(144, 23);
			this.ModifySelectionButton.TabIndex = 6;
			this.ModifySelectionButton.Text = "&Edit...";
			this.ModifySelectionButton.Click += new System.EventHandler(this.ModifySelectionButton_Click);
			// 
			// ResetButton
			// 
			this.ResetButton.Location = new System.Drawing.Point(184, 280);
			this.ResetButton.Name = "ResetButton";
			this.ResetButton.Size = new System.Drawing.Size(144, 23);
			this.ResetButton.TabIndex = 7;
			this.ResetButton.Text = "&Restore Defaults";
			this.ResetButton.Click += new System.EventHandler(this.ResetButton_Click);
			// 
			// CloseButton
			// 
			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.CloseButton.Location = new System.Drawing.Point(253, 368);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(75, 23);
			this.CloseButton.TabIndex = 8;
			this.CloseButton.Text = "Close";
			// 
			// ButtonList
			// 
			this.ButtonList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.ButtonList.ItemHeight = 30;
			this.ButtonList.Location = new System.Drawing.Point(16, 24);
			this.ButtonList.Name = "ButtonList";
			this.ButtonList.Size = new System.Drawing.Size(160, 360);
			this.ButtonList.TabIndex = 1;
			this.ButtonList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ButtonList_DrawItem);
			this.ButtonList.DoubleClick += new System.EventHandler(this.ButtonList_DoubleClick);
			this.ButtonList.SelectedIndexChanged += new System.EventHandler(this.ButtonList_SelectedIndexChanged);
			this.ButtonList.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.ButtonList_MeasureItem);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Buttons:";
			// 
			// Use11SettingsBtn
			// 
			this.Use11SettingsBtn.Location = new System.Drawing.Point(184, 312);
			this.Use11SettingsBtn.Name = "Use11SettingsBtn";
			this.Use11SettingsBtn.Size = new System.Drawing.Size(144, 23);
			this.Use11SettingsBtn.TabIndex = 7;
			this.Use11SettingsBtn.Text = "&Use Classic Buttons";
			this.Use11SettingsBtn.Click += new System.EventHandler(this.Use11SettingsBtn_Click);
			// 
			// ProcButtonsSetup
			// 
			this.AcceptButton = this.CloseButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CloseButton;
			this.ClientSize = new System.Drawing.Size(338, 398);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ButtonList);
			this.Controls.Add(this.ResetButton);
			this.Controls.Add(this.AddButton);
			this.Controls.Add(this.DeleteButton);
			this.Controls.Add(this.MoveUpButton);
			this.Controls.Add(this.MoveDownButton);
			this.Controls.Add(this.ModifySelectionButton);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(this.Use11SettingsBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProcButtonsSetup";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Procedure Buttons Setup";
			this.Load += new System.EventHandler(this.ProcButtonsSetup_Load);
			this.ResumeLayout(false);

		}

		private void ProcButtonsSetup_Load(object sender, System.EventArgs e)
		{
			if (RegFuncs.GetAppSettingsString("Chart", "IconButton1", "").Length == 0)  //Hide button if no 1.1 settings found
			{
				this.Use11SettingsBtn.Enabled = false;
				this.Use11SettingsBtn.Visible = false;
			}
			LoadButtonList();
		}


		/// <summary>
		/// Load the buttons from the parent toolbar.
		/// </summary>
		private void LoadButtonList()
		{
			// With no tools, nothing is selected, so the action buttons are disabled.
			if (m_Toolbar.Tools.Count == 0)
			{
				DeleteButton.Enabled = false;
				MoveUpButton.Enabled = false;
				MoveDownButton.Enabled = false;
				this.ModifySelectionButton.Enabled = false;
				return;
			}

			foreach (Infragistics.Win.UltraWinToolbars.ToolBase Tool in m_Toolbar.Tools)
			{
				// Each tool's Tag is added as the list item, and the drawing, move and edit code
				// casts items back to ProcButtonInfo, so list index i and toolbar tool i describe
				// the same button.
				ButtonList.Items.Add(Tool.InstanceProps.Tag);
			}
			// Setting the index raises SelectedIndexChanged, which sets the Move Down state from
			// the item count.
			ButtonList.SelectedIndex = 0;
			MoveUpButton.Enabled = false;
			DeleteButton.Enabled = true;
			this.ModifySelectionButton.Enabled = true;
		}

		/// <summary>
		/// Draw the given item, which is a ProceduButtonInfo object that references
		/// the appropriate button.  Try and match what the toolbar button would look
		/// like.
		/// </summary>
		private void ButtonList_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// Selected rows get a highlight fill and a one-pixel outline; other rows keep the
			// standard background and get a gradient strip behind the image.
			bool Selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
			if (Selected)
			{
				SolidBrush br = new SolidBrush(Office2003ColorTable.Colors.HighlightPopupMenuItem);
				e.Graphics.FillRectangle(br, e.Bounds);
				br.Dispose();
				Rectangle r = e.Bounds;
				// The outline is one pixel shorter than the bounds so its bottom edge stays inside
				// the row.
				Rectangle r2 = new Rectangle(r.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height -1);
				e.Graphics.DrawRectangle(SystemPens.Highlight, r2);
			}
			else
			{
				e.DrawBackground();
			}

			ProcButtonInfo Info = ButtonList.Items[e.Index] as ProcButtonInfo;
			// Draw the normal button.
			SizeF sz = e.Graphics.MeasureString(Info.Code, ButtonList.Font);
			// With a 16-pixel small image and a border of 2, the strip is 20 pixels wide, the
			// image sits at X+2 to X+18, and at X=0 the text starts at 22.
			RectangleF MenuLeftEdgeRect = new RectangleF(e.Bounds.Location.X, e.Bounds.Y,
				m_ProcButtonsToolbarMgr.ImageSizeSmall.Width + m_ImageBorderSize*2,
				e.Bounds.Height);
			RectangleF ImageRect = new RectangleF(e.Bounds.X + m_ImageBorderSize,
				e.Bounds.Y + m_ImageBorderSize,
				m_ProcButtonsToolbarMgr.ImageSizeSmall.Width,
				m_ProcButtonsToolbarMgr.ImageSizeSmall.Height);
			RectangleF TextRect = new RectangleF(e.Bounds.X + ImageRect.Right + m_ImageTextSpacing, 
				e.Bounds.Y + (e.Bounds.Height - sz.Height) / 2, sz.Width, sz.Height);

			// Instead of the grey background, use blue
			if (!Selected)
			{
				LinearGradientBrush br = new LinearGradientBrush(MenuLeftEdgeRect,
					Office2003Colors.MenuIconAreaGradientLight,
					Office2003Colors.MenuIconAreaGradientDark,
					LinearGradientMode.Horizontal);
				e.Graphics.FillRectangle(br, MenuLeftEdgeRect);
				br.Dispose();
			}
			// Get the appropriate image and display it, if possible.
			Bitmap image = null;
			// An ImageIndex of -1 marks a button with no image, so only the code text is drawn.
			if (Info.ImageIndex != -1)
				image = m_Images[Info.ImageIndex];
			if (image != null)
				e.Graphics.DrawImage(image, ImageRect);
			e.Graphics.DrawString(Info.Code, ButtonList.Font, new SolidBrush(ButtonList.ForeColor),
				TextRect);
		}

		private void ButtonList_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			// The item height will be the size of the image with a border.
			e.ItemHeight = m_ProcButtonsToolbarMgr.ImageSizeSmall.Height + 2 * m_ImageBorderSize;
		}

		private void ResetButton_Click(object sender, System.EventArgs e)
		{
			// The list is emptied first because LoadButtonList only appends.
			ButtonList.Items.Clear();
			m_ParentControl.LoadDefaultButtons();
			LoadButtonList();
		}

		/// <summary>
		/// Delete the selected item, after getting confirmation, and move the next item up for selection.
		/// </summary>
		private void DeleteButton_Click(object sender, System.EventArgs e)
		{
			string Confirm = StringMgr.RallatoGetString(StringMgr.Module.MsgBox,"DeleteProcButtonConfirmText");
			string Caption = StringMgr.RallatoGetString(StringMgr.Module.MsgBox, "ErrorMessageBoxTitle");
			if (MessageBox.Show(this, Confirm, Caption, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// The index is kept before removal so the item now in that slot can be selected
				// afterwards.
				int index = ButtonList.SelectedIndex;
				ProcButtonInfo Info = ButtonList.SelectedItem as ProcButtonInfo;

				ButtonList.Items.RemoveAt(ButtonList.SelectedIndex);
				// The tool is looked up by its code, so codes must be unique on the toolbar.
				m_Toolbar.Tools.Remove(m_Toolbar.Tools[Info.Code]);
				if (ButtonList.Items.Count == 0)
				{
					DeleteButton.Enabled = false;
					MoveUpButton.Enabled = false;
					MoveDownButton.Enabled = false;
					this.ModifySelectionButton.Enabled = false;
				}
				if (ButtonList.Items.Count == 0)
					return;
				// Deleting the last of three items leaves two, so the index drops from 2 to 1 and
				// selection moves to the new last item.
				if (index >= ButtonList.Items.Count)
					index --;
				ButtonList.SelectedIndex = index;
			}
		}

		/// <summary>
		/// Respond to a change in the list, enabling and disabling the up and down buttons as appropriate.
		/// </summary>
		private void ButtonList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ButtonList.Items.Count == 0)
				return;
			// Up is disabled on the first row and Down on the last, so the move handlers never
			// shift an item past either end.
			if (ButtonList.SelectedIndex == 0)
				MoveUpButton.Enabled = false;
			else
				MoveUpButton.Enabled = true;

			if (ButtonList.SelectedIndex == (ButtonList.Items.Count - 1))
				MoveDownButton.Enabled = false;
			else
				MoveDownButton.Enabled = true;
		}


		private void MoveUpButton_Click(object sender, System.EventArgs e)
		{
			int index = ButtonList.SelectedIndex;
			ProcButtonInfo Info = ButtonList.SelectedItem as ProcButtonInfo;

			// The item and its tool are removed and then inserted one slot higher at the same
			// index in both collections, which keeps the list and toolbar order matched.
			ButtonList.Items.RemoveAt(ButtonList.SelectedIndex);
			m_Toolbar.Tools.Remove(m_Toolbar.Tools[Info.Code]);
			index--;
			ButtonList.Items.Insert(index, Info);
			Infragistics.Win.UltraWinToolbars.ToolBase tool = m_Toolbar.Tools.InsertTool(index, Info.Code);
			// A newly inserted tool carries none of the button's settings, so they are applied
			// again from the stored info.
			Info.Apply(tool as ButtonTool, m_Images);
			ButtonList.SelectedIndex = index;
		}

		private void MoveDownButton_Click(object sender, System.EventArgs e)
		{
			int index = ButtonList.SelectedIndex;
			ProcButtonInfo Info = ButtonList.SelectedItem as ProcButtonInfo;

			ButtonList.Items.RemoveAt(ButtonList.SelectedIndex);
			m_Toolbar.Tools.Remove(m_Toolbar.Tools[Info.Code]);
			index++;
			ButtonList.Items.Insert(index, Info);
			Infragistics.Win.UltraWinToolbars.ToolBase tool = m_Toolbar.Tools.InsertTool(index, Info.Code);
			Info.Apply(tool as ButtonTool, m_Images);
			ButtonList.SelectedIndex = index;
		}

		/// <summary>
		/// Add a new button to the end of the list.
		/// </summary>
		private void AddButton_Click(object sender, System.EventArgs e)
		{
			ProcButtonInfo Info = new ProcButtonInfo();
			AddEditProcBtn Dlg = new AddEditProcBtn(this, Info);
			// The dialog fills in the new info object; on OK the button is added only if its code
			// is not already on this toolbar, otherwise nothing happens.
			if (Dlg.ShowDialog(this) == DialogResult.OK)
			{
				if (ToolExists(Info.Code) == false)
				{
					// The manager-level tool is created first when missing, since the toolbar can
					// only add an instance of a key the manager already holds.
					if (m_ProcButtonsToolbarMgr.Tools.Exists(Info.Code) == false)
					{
						m_ParentControl.AddProcTool(Info.Code);
					}
					Infragistics.Win.UltraWinToolbars.ButtonTool tool = m_Toolbar.Tools.AddTool(Info.Code) as Infragistics.Win.UltraWinToolbars.ButtonTool;
					if (tool != null)
					{
						Info.Apply(tool, m_Images);
						// The new item goes to the end of the list, matching AddTool placing the
						// tool last on the toolbar.
						ButtonList.SelectedIndex = ButtonList.Items.Add(Info);
						DeleteButton.Enabled = true;
						this.ModifySelectionButton.Enabled = true;
						ButtonList.Invalidate(ButtonList.GetItemRectangle(ButtonList.SelectedIndex));
					}
				}
			}
		}

		/// <summary>
		/// Checks the toolbar's own tools, not the manager's, so a code known to the manager but
		/// not shown on this toolbar is reported as absent.
		/// </summary>
		public bool ToolExists(string Code)
		{
			return m_Toolbar.Tools.Exists(Code);
		}

		private void ModifySelection()
		{
			int index = ButtonList.SelectedIndex;
			ProcButtonInfo Info = ButtonList.SelectedItem as ProcButtonInfo;
			// The dialog edits the selected info object in place, so the old code is saved
			// beforehand to see whether the key changed.
			string OldCode = Info.Code;

			AddEditProcBtn Dlg = new AddEditProcBtn(this, Info);
			if (Dlg.ShowDialog(this) == DialogResult.OK)
			{
				if (Info.Code != OldCode)
				{
					// A changed code needs a new tool key, so the old tool is replaced by one
					// inserted at the same position.
					m_Toolbar.Tools.Remove(m_Toolbar.Tools[OldCode]);
					if (m_ProcButtonsToolbarMgr.Tools.Exists(Info.Code) == false)
					{
						m_ParentControl.AddProcTool(Info.Code);
					}
					Infragistics.Win.UltraWinToolbars.ButtonTool tool = m_Toolbar.Tools.InsertTool(index, Info.Code) as Infragistics.Win.UltraWinToolbars.ButtonTool;
					Info.Apply(tool, m_Images);
				}
				else
				{
					// With the same code, the existing tool is only updated with the edited
					// settings.
					Infragistics.Win.UltraWinToolbars.ButtonTool tool = m_Toolbar.Tools[Info.Code] as Infragistics.Win.UltraWinToolbars.ButtonTool;
					Info.Apply(tool, m_Images);
				}
				// Only the edited row is redrawn.
				ButtonList.Invalidate(ButtonList.GetItemRectangle(ButtonList.SelectedIndex));
			}
		}

		private void ModifySelectionButton_Click(object sender, System.EventArgs e)
		{
			ModifySelection();
		}


		private void ButtonList_DoubleClick(object sender, System.EventArgs e)
		{
			ModifySelection();
		}

		private void Use11SettingsBtn_Click(object sender, System.EventArgs e)  //Create Proc Buttons from 1.1 registry
		{
			// The 24 registry values are read in the order given by this table, so the order of
			// this array is the order of the resulting buttons.
			int [] index11 = new int []  {1,9,17, 2,10,18, 3,11,19, 4,12,20, 5,13,21, 6,14,22, 7,15,23, 8,16,24};
			int [] ImgIndex = new Int32[] {98,99,101, 124,125,103, 104,105,106, 108,109,110, 111,112,113, 16,23,24,
											 25,26,114, 37,38,39, 40,115, 51,52,53, 54,116, 117,118,119, 120,121,122,
											 123,100,126, 127,128,129, 130,131,132, 133,134,107, 136,137,135, 138,139,140,
											 141,142,143, 144,145,146, 147,95,96,97};
			string val11;
			ArrayList btnSettings = new ArrayList();
			for (int i=0; i<24; i++)
			{
				val11 = RegFuncs.GetAppSettingsString("Chart", "IconButton" + index11[i].ToString(), "");
				if (val11.Length != 0)
				{
					string [] parms = val11.Split(new Char [] {','});
					// Entries with fewer than five comma-separated fields are skipped, as are
					// those whose second field is not a known procedure code.
					if (parms.Length >= 5)
					{
						ProcedureCodeRecord pcRec = RallatoSysCache.ProcedureCodes.LookUpByADACode(parms[1]);
						if (pcRec != null)
						{
							ProcButtonInfo Info = new ProcButtonInfo();
							// A procedure record with a nonzero DiagnosisCode gives a diagnostic
							// button; otherwise a procedure button.
							if (pcRec.DiagnosisCode == 0)
								Info.ButtonType = ProcButtonType.ProcedureButtonType;
							else
								Info.ButtonType = ProcButtonType.DiagnosticButtonType;
							Info.Code = parms[1];
							// The marker value selects the procedure description as the tooltip;
							// any other text becomes a custom tooltip.
							if (parms[4] == "<PCDesc>")
							{
								Info.TooltipType = ProcButtonTooltipType.ProcedureDescriptionTTType;
								Info.CustomToolTip = "";
							}
							else
							{
								Info.TooltipType = ProcButtonTooltipType.CustomTTType;
								Info.CustomToolTip = parms[4];
							}
							// Buttons default to text faces; a sixth field, when present, sets the
							// font.
							Info.FaceType = ProcButtonFaceType.TextButtonFaceType;
							if (parms.Length > 5)
								Info.FontName = parms[5];
							// Unless the first field is "2", the third field is read as a decimal
							// index into ImgIndex; for example 3 picks the fourth entry, and the
							// image face is used only if that entry is within the image list's
							// count.
							if (parms[0] != "2")
							{
								int val2 = Convert.ToInt16(parms[2],10);
								if (val2 < ImgIndex.Length)
								{
									int val3 = ImgIndex[val2];
									if (val3 < m_Images.Count)
									{
										Info.FaceType = ProcButtonFaceType.ImageButtonFaceType;
										Info.ImageIndex = val3;
									}
								}
							}
							btnSettings.Add(Info);
						}
					}
				}			
			}

			// The list is cleared and the parent rebuilds its toolbar from the collected settings
			// before the list is reloaded from that toolbar.
			this.ButtonList.Items.Clear();
			this.m_ParentControl.LoadButtons(btnSettings);
			LoadButtonList();
		}

	}
}
