/*
 * A modal dialog that edits one mouth navigation script: an ordered list of PathSideToothList
 * lines (tooth navigation path, tooth side, tooth list), plus an automatic calculation option and
 * a checkbox flag. The constructor loads these from IScriptSetupData when a name is given. Every
 * edit changes m_PathSideToothLists first and then rebuilds the list view from it. EnableButtons
 * then recomputes which buttons are enabled. OK sends the old name, new name, calculation type,
 * lines and checkbox state to m_Data.Update, and the dialog stays open if that returns false.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Perio.Common;
using System.Globalization;
using Rallato.Shared.Nondb;

namespace Rallato.Perio
{
	public class MouthNavigationSetupView : Form
	{
		private IScriptSetupData m_Data;
		/// <summary>
		/// Ordered script lines being edited. The list view is rebuilt from this list, so row i
		/// always shows element i, and Delete and Move rely on that match.
		/// </summary>
		private ArrayList m_PathSideToothLists;
		/// <summary>
		/// Name passed to the constructor. It is the key for loading and is passed to Update as the
		/// old name; null or empty means a new script.
		/// </summary>
		private string m_ScriptName;
		private System.ComponentModel.IContainer components;
		private ComboBox m_cboCalculation;
		private Label m_lblCalculationOptions;
		private Button m_btnCancel;
		private Button m_btnSetupToothNavigationScripts;
		private Button m_btnOK;
		private Label m_lblScriptName;
		private ComboBox m_cboToothNavigation;
		private ListView listView1;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private Button MoveUpButton;
		private Button MoveDownButton;
		private Button DeleteButon;
		private Button AddButton;
		private TextBox m_NameTextBox;
		private ComboBox m_cboSide;
		private CheckBox checkBox1;
		private Label label1;
		private Label label2;
		private Label label3;
		private TextBox m_Teeth;

		/// <summary>
		/// Returns the edited name, which differs from m_ScriptName when the user renamed the
		/// script.
		/// </summary>
		public string ScriptName()
		{
			return m_NameTextBox.Text;
		}

		public MouthNavigationSetupView(IScriptSetupData data, string name)
		{
			m_Data = data;
			m_ScriptName = name;

			// Must run before any control is touched below.
			InitializeComponent();

			if (name != null)
			{
				m_NameTextBox.Text = name;
			}

			m_PathSideToothLists = new ArrayList();
			// Replaces the designer's placeholder path entries with the real paths from m_Data.
			LoadPathsListBox();
			if (!string.IsNullOrEmpty(name))
			{
				m_PathSideToothLists = m_Data.GetLines((Rallato.Perio.Common.ScriptName)name);
				// Casts the stored option straight to an index, so it depends on the enum's
				// numeric values lining up with the combo's entry order.
				m_cboCalculation.SelectedIndex = (int)m_Data.GetCalculationOption((Rallato.Perio.Common.ScriptName)name);
			}
			else
			{
				// New scripts default to the first entry, index 0.
				m_cboCalculation.SelectedIndex = m_cboCalculation.Items.IndexOf("CAL = PD + GM");
			}
			LoadScriptLineListBox();
			// Side defaults to Facial.
			m_cboSide.SelectedIndex = 0;

			if(!string.IsNullOrEmpty(name))
			{
				checkBox1.Checked = m_Data.GetLettersTrail((Rallato.Perio.Common.ScriptName)name);
			}
			EnableButtons();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Reloads name, lines, calculation and paths from the new data using m_ScriptName; the
		/// checkbox is not reloaded here.
		/// </summary>
		public void InjectData(IScriptSetupData data)
		{
			m_Data = data;
			m_NameTextBox.Text = m_ScriptName;
			m_PathSideToothLists = m_Data.GetLines((Rallato.Perio.Common.ScriptName)m_ScriptName);
			ComputeCalculationTypeIndex();
			LoadPathsListBox();
			LoadScriptLineListBox();
		}
		public void InjectScript()
		{
		}
		/// <summary>
		/// Explicit enum-to-index mapping; a value matching no case leaves the current selection
		/// unchanged.
		/// </summary>
		private void ComputeCalculationTypeIndex()
		{
			switch(m_Data.GetCalculationOption((Rallato.Perio.Common.ScriptName)m_ScriptName))
			{
				case RecalculationType.CAL:
					m_cboCalculation.SelectedIndex = 0;
					break;
				case RecalculationType.PD:
					m_cboCalculation.SelectedIndex = 1;
					break;
				case RecalculationType.GM:
					m_cboCalculation.SelectedIndex = 2;
					break;
				case RecalculationType.NONE:
					m_cboCalculation.SelectedIndex = 3;
					break;
			}
		}

		public void LoadPathsListBox()
		{
			// The combo has Sorted set, so entries appear alphabetically rather than in ToothPaths
			// order.
			m_cboToothNavigation.Items.Clear();
			foreach(string tooth in m_Data.ToothPaths)
			{
				m_cboToothNavigation.Items.Add(tooth);
			}
			// Select the first tooth path in the ToothPaths collection
			if (m_cboToothNavigation.Items.Count > 0)
			{
				// A selected path is one of the conditions EnableButtons needs before it enables
				// Add.
				m_cboToothNavigation.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// LoadScriptLineListBox loads the list with the script lines
		/// </summary>
		public void LoadScriptLineListBox()
		{
			// A rebuild clears any selection and then selects the first row, so callers that want
			// a different row (Add, Move) select it afterwards.
			listView1.Items.Clear();
			listView1.SuspendLayout();

			if (m_Data != null)
			{
				foreach(PathSideToothList psl in m_PathSideToothLists)
				{
					ListViewItem item = new ListViewItem(psl.Name.Value, 0);
					item.SubItems.Add(psl.Side.ToString());
					// International numbering is used when the region is not US or the
					// IntlToothNum setting is 1; AddButton_Click parses with the same test, so
					// display and input agree.
					if ((RegionInfo.CurrentRegion.Name != "US") || (RegFuncs.GetAppSettingsInt("General", "IntlToothNum", 0) == 1))
					{
						item.SubItems.Add(psl.Teeth.ToothListInternational.ToString());
					}
					else
					{
						item.SubItems.Add(psl.Teeth.ToothList.ToString());
					}
					listView1.Items.Add(item);
				}
				if (listView1.Items.Count > 0)
				{
					listView1.Items[0].Selected = true;
				}
			}
			listView1.ResumeLayout();
		}

		public bool ValidateToothString() 
		{
			String sPattern, sInputString;
			char[] iCharArray;
			
			// characters not allowed in user input for tooth naviagation
			sPattern = "ABCDEFGHIJKLMNOPQRSTUVWXYZ{}[]!@#$%^&*()_+=`~\\|,.<>?/";  
			iCharArray = sPattern.ToCharArray();
			
			bool ValidString = true;
			// Upper-casing makes the letter check also reject lower-case letters. For example,
			// "2-5" passes because digits, spaces and hyphens are not listed, while "2,5" fails on
			// the comma. Empty text returns true.
			sInputString = m_Teeth.Text.ToUpper();
			if (sInputString.LastIndexOfAny(iCharArray)>-1)
			{
				ValidString = false;
			}
			return ValidString;
		}

		private void EnableButtons()
		{
			if (listView1.SelectedIndices.Count > 0)
			{
				DeleteButon.Enabled = true;
				// With 3 rows, index 0 disables Move Up and index 2 disables Move Down.
				MoveUpButton.Enabled = (listView1.SelectedIndices[0] > 0);
				MoveDownButton.Enabled = (listView1.SelectedIndices[0] < listView1.Items.Count - 1);
			}
			else
			{
				DeleteButon.Enabled = false;
				MoveUpButton.Enabled = false;
				MoveDownButton.Enabled = false;
			}
			// Add needs a path, a side and non-empty tooth text.
			AddButton.Enabled	=	( (m_cboToothNavigation.SelectedIndex > -1) 
									&& (m_cboSide.SelectedIndex > -1 )
									&& (m_Teeth.Text != "") 
									); 
			// OK needs at least one line, a name and a calculation choice.
			m_btnOK.Enabled		= ( listView1.Items.Count > 0
									&& (m_NameTextBox.Text != "")
									&& (m_cboCalculation.SelectedIndex != -1)
									);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.m_cboCalculation = new System.Windows.Forms.ComboBox();
			this.m_lblCalculationOptions = new System.Windows.Forms.Label();
			this.m_btnSetupToothNavigationScripts = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_btnOK = new System.Windows.Forms.Button();
			this.m_lblScriptName = new System.Windows.Forms.Label();
			this.m_NameTextBox = new System.Windows.Forms.TextBox();
			this.m_cboToothNavigation = new System.Windows.Forms.ComboBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.MoveUpButton = new System.Windows.Forms.Button();
			this.MoveDownButton = new System.Windows.Forms.Button();
			this.DeleteButon = new System.Windows.Forms.Button();
			this.AddButton = new System.Windows.Forms.Button();
			this.m_Teeth = new System.Windows.Forms.TextBox();
			this.m_cboSide = new System.Windows.Forms.ComboBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_cboCalculation
			// 
			this.m_cboCalculation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cboCalculation.Items.AddRange(new object[] {
															  "CAL = PD + GM",
															  "PD = CAL - GM",
															  "GM = CAL - PD",
															  "<No Calculation>"});
			this.m_cboCalculation.Location = new System.Drawing.Point(407, 9);
			this.m_cboCalculation.Name = "m_cboCalculation";
			this.m_cboCalculation.Size = new System.Drawing.Size(179, 21);
			this.m_cboCalculation.TabIndex = 3;
			// 
			// m_lblCalculationOptions
			// 
			this.m_lblCalculationOptions.Location = new System.Drawing.Point(286, 12);
			this.m_lblCalculationOptions.Name = "m_lblCalculationOptions";
			this.m_lblCalculationOptions.Size = new System.Drawing.Size(120, 15);
			this.m_lblCalculationOptions.TabIndex = 2;
			this.m_lblCalculationOptions.Text = "Automatic &Calculation:";
			// 
			// m_btnSetupToothNavigationScripts
			// 
			this.m_btnSetupToothNavigationScripts.Location = new System.Drawing.Point(16, 321);
			this.m_btnSetupToothNavigationScripts.Name = "m_btnSetupToothNavigationScripts";
			this.m_btnSetupToothNavigationScripts.Size = new System.Drawing.Size(186, 23);
			this.m_btnSetupToothNavigationScripts.TabIndex = 16;
			this.m_btnSetupToothNavigationScripts.Text = "&Setup Tooth Navigation Scripts...";
			this.m_btnSetupToothNavigationScripts.Click += new System.EventHandler(this.m_btnSetupToothNavigationScripts_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Location = new System.Drawing.Point(511, 321);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 18;
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
			// 
			// m_btnOK
			// 
			this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOK.Location = new System.Drawing.Point(430, 321);
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.Size = new System.Drawing.Size(75, 23);
			this.m_btnOK.TabIndex = 17;
			this.m_btnOK.Text = "OK";
			this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
			// 
			// m_lblScriptName
			// 
			this.m_lblScriptName.AutoSize = true;
			this.m_lblScriptName.Location = new System.Drawing.Point(13, 12);
			this.m_lblScriptName.Name = "m_lblScriptName";
			this.m_lblScriptName.Size = new System.Drawing.Size(38, 13);
			this.m_lblScriptName.TabIndex = 0;
			this.m_lblScriptName.Text = "&Name:";
			// 
			// m_NameTextBox
			// 
			this.m_NameTextBox.Location = new System.Drawing.Point(57, 9);
			this.m_NameTextBox.MaxLength = 75;
			this.m_NameTextBox.Name = "m_NameTextBox";
			this.m_NameTextBox.Size = new System.Drawing.Size(203, 20);
			this.m_NameTextBox.TabIndex = 1;
			this.m_NameTextBox.TextChanged += new System.EventHandler(this.m_NameTextBox_TextChanged);
			// 
			// m_cboToothNavigation
			// 
			this.m_cboToothNavigation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cboToothNavigation.Items.AddRange(new object[] {
																	  "Path 1",
																	  "Path 2",
																	  "Path 3",
																	  "Path 4",
																	  "Path 5",
																	  "Path 6"});
			this.m_cboToothNavigation.Location = new System.Drawing.Point(16, 269);
			this.m_cboToothNavigation.Name = "m_cboToothNavigation";
			this.m_cboToothNavigation.Size = new System.Drawing.Size(189, 21);
			this.m_cboToothNavigation.Sorted = true;
			this.m_cboToothNavigation.TabIndex = 6;
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader1,
																						this.columnHeader2,
																						this.columnHeader3});
			this.listView1.FullRowSelect = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(16, 42);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(480, 195);
			this.listView1.TabIndex = 4;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Tooth Nav.";
			this.columnHeader1.Width = 221;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Side of Tooth";
			this.columnHeader2.Width = 81;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Mouth Nav.";
			this.columnHeader3.Width = 163;
			// 
			// MoveUpButton
			// 
			this.MoveUpButton.Location = new System.Drawing.Point(511, 42);
			this.MoveUpButton.Name = "MoveUpButton";
			this.MoveUpButton.Size = new System.Drawing.Size(75, 23);
			this.MoveUpButton.TabIndex = 13;
			this.MoveUpButton.Text = "Move &Up";
			this.MoveUpButton.Click += new System.EventHandler(this.MoveUpButton_Click);
			// 
			// MoveDownButton
			// 
			this.MoveDownButton.Location = new System.Drawing.Point(511, 71);
			this.MoveDownButton.Name = "MoveDownButton";
			this.MoveDownButton.Size = new System.Drawing.Size(75, 23);
			this.MoveDownButton.TabIndex = 14;
			this.MoveDownButton.Text = "Move Do&wn";
			this.MoveDownButton.Click += new System.EventHandler(this.MoveDownButton_Click);
			// 
			// DeleteButon
			// 
			this.DeleteButon.Location = new System.Drawing.Point(511, 240);
			this.DeleteButon.Name = "DeleteButon";
			this.DeleteButon.Size = new System.Drawing.Size(75, 23);
			this.DeleteButon.TabIndex = 12;
			this.DeleteButon.Text = "&Delete";
			this.DeleteButon.Click += new System.EventHandler(this.DeleteButton_Click);
			// 
			// AddButton
			// 
			this.AddButton.Location = new System.Drawing.Point(511, 269);
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(75, 23);
			this.AddButton.TabIndex = 11;
			this.AddButton.Text = "&Add";
			this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
			// 
			// m_Teeth
			// 
			this.m_Teeth.Location = new System.Drawing.Point(322, 269);
			this.m_Teeth.Name = "m_Teeth";
			this.m_Teeth.Size = new System.Drawing.Size(174, 20);
			this.m_Teeth.TabIndex = 10;
			this.m_Teeth.TextChanged += new System.EventHandler(this.m_Teeth_TextChanged);
			// 
			// m_cboSide
			// 
			this.m_cboSide.Cursor = System.Windows.Forms.Cursors.Default;
			this.m_cboSide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cboSide.Items.AddRange(new object[] {
														   "Facial",
														   "Lingual"});
			this.m_cboSide.Location = new System.Drawing.Point(216, 269);
			this.m_cboSide.Name = "m_cboSide";
			this.m_cboSide.Size = new System.Drawing.Size(96, 21);
			this.m_cboSide.TabIndex = 8;
			this.m_cboSide.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_cboSide_KeyPress);
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(17, 295);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(443, 24);
			this.checkBox1.TabIndex = 15;
			this.checkBox1.Text = "&Enter Bleeding, Suppuration, and Furcation before measured data instead of after.";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(19, 250);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(130, 17);
			this.label1.TabIndex = 5;
			this.label1.Text = "&Tooth Navigation";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(216, 250);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(94, 17);
			this.label2.TabIndex = 7;
			this.label2.Text = "S&ide of Tooth";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(322, 250);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(93, 17);
			this.label3.TabIndex = 9;
			this.label3.Text = "&Mouth Navigation";
			// 
			// MouthNavigationSetupView
			// 
			this.AcceptButton = this.m_btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_btnCancel;
			this.ClientSize = new System.Drawing.Size(598, 353);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.m_cboSide);
			this.Controls.Add(this.m_Teeth);
			this.Controls.Add(this.m_NameTextBox);
			this.Controls.Add(this.m_lblScriptName);
			this.Controls.Add(this.AddButton);
			this.Controls.Add(this.DeleteButon);
			this.Controls.Add(this.MoveDownButton);
			this.Controls.Add(this.MoveUpButton);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.m_cboToothNavigation);
			this.Controls.Add(this.m_btnSetupToothNavigationScripts);
			this.Controls.Add(this.m_btnOK);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_cboCalculation);
			this.Controls.Add(this.m_lblCalculationOptions);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MouthNavigationSetupView";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Perio Mouth Navigation Setup";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void DeleteButton_Click(object sender, System.EventArgs e)
		{
			int selectedIndex = listView1.SelectedIndices[0];
			if (listView1.Items.Count > 0)
			{
				// Removes the line at the selected row; the rebuild then selects the first
				// remaining row.
				m_PathSideToothLists.RemoveAt(selectedIndex);
				LoadScriptLineListBox();
				if (listView1.Items.Count == 0)
				{
					DeleteButon.Enabled = false;
					EnableButtons();
				}
			}
			else
			{
				DeleteButon.Enabled = false;
				EnableButtons();
			}
		}

		private void m_btnSetupToothNavigationScripts_Click(object sender, System.EventArgs e)
		{
			// Collects the path names used by the current lines and passes them to the tooth
			// navigation dialog.
			ArrayList allPPLStrings = new ArrayList();
			foreach(PathSideToothList ppl in m_PathSideToothLists)
			{
				allPPLStrings.Add(ppl.Name.Value);
			}
			ToothNavigationSetupView dlg = new ToothNavigationSetupView(m_Data.PathSetupData, allPPLStrings);
			dlg.ShowDialog();
			// Refreshes the path combo from m_Data.ToothPaths so it shows whatever that dialog
			// left.
			LoadPathsListBox();
		}

		private void AddButton_Click(object sender, System.EventArgs e)
		{
			ToothListString toothString;

			// check to see if invalid characters are entered into the Tooth String box
			if (!ValidateToothString())
			{
				RallatoMessageBox.Show("Invalid Entry", "Pelnero", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Index 0 means FACIAL; any other index means LINGUAL.
			ToothSide ts = (m_cboSide.SelectedIndex == 0) ? ToothSide.FACIAL : ToothSide.LINGUAL;
			PathName pn = new PathName(m_cboToothNavigation.Text);

			// Use the international tooth numbering scheme
			if ((RegionInfo.CurrentRegion.Name != "US") || (RegFuncs.GetAppSettingsInt("General", "IntlToothNum", 0) == 1))
			{
				toothString = new ToothListString(m_Teeth.Text, true); // a "true" here denotes international tooth numbering
			}
			else  // otherwise, assume usa numbering
			{
				toothString = new ToothListString(m_Teeth.Text);
			}

			// If parsing yields no teeth, nothing is added and no message is shown.
			if (toothString.Teeth.Count > 0)
			{
				PathSideToothList pp = new PathSideToothList(ts, pn, toothString);
				m_PathSideToothLists.Add(pp);
				LoadScriptLineListBox();
				// Selects the newly appended last row.
				listView1.Items[listView1.Items.Count-1].Selected = true;
				DeleteButon.Enabled = true;
			}
		}

		private void MoveUpButton_Click(object sender, System.EventArgs e)
		{
			PathSideToothList temp;
			int sourceIndex = listView1.SelectedIndices[0];
			temp = (PathSideToothList) m_PathSideToothLists[sourceIndex];
			m_PathSideToothLists.RemoveAt(sourceIndex);
			// Removing and re-inserting one slot earlier swaps the line with its predecessor, e.g.
			// index 2 moves to 1. The button is only enabled when the index is above 0.
			m_PathSideToothLists.Insert(sourceIndex-1, temp);
			LoadScriptLineListBox();
			listView1.Focus();
			listView1.Items[sourceIndex-1].Selected = true;
		}

		private void MoveDownButton_Click(object sender, System.EventArgs e)
		{
			PathSideToothList temp;
			int sourceIndex = listView1.SelectedIndices[0];
			temp = (PathSideToothList) m_PathSideToothLists[sourceIndex];
			m_PathSideToothLists.RemoveAt(sourceIndex);
			// Mirror of Move Up; EnableButtons keeps the last row from being moved down.
			m_PathSideToothLists.Insert(sourceIndex+1, temp);
			LoadScriptLineListBox();
			listView1.Focus();
			listView1.Items[sourceIndex+1].Selected = true;
		}

		private RecalculationType ComputeRecalculationTypeFromSelectedIndex(int index)
		{
			// Reverse of ComputeCalculationTypeIndex; any other index, including -1, gives NONE.
			switch(index)
			{
				case 0:
					return RecalculationType.CAL;
				case 1:
					return RecalculationType.PD;
				case 2:
					return RecalculationType.GM;
				default:
					return RecalculationType.NONE;
			}
		}

		private void m_btnOK_Click(object sender, System.EventArgs e)
		{
			RecalculationType recalctype = ComputeRecalculationTypeFromSelectedIndex(m_cboCalculation.SelectedIndex);
			// Update gets both the old and the new name, so a rename and a content change are
			// saved in one call.
			if(m_Data.Update((Rallato.Perio.Common.ScriptName)m_ScriptName, (Rallato.Perio.Common.ScriptName)this.m_NameTextBox.Text, recalctype, m_PathSideToothLists, this.checkBox1.Checked))
				Close();
			else
			{
				m_NameTextBox.Focus();
				m_NameTextBox.SelectAll();
				// The button's OK DialogResult is applied before this handler runs; resetting it
				// to None keeps the form open so the user can correct the name.
				this.DialogResult = DialogResult.None;
			}
		}

		private void m_btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			EnableButtons();
		}

		private void m_Teeth_TextChanged(object sender, System.EventArgs e)
		{
			EnableButtons();		
		}

		private void m_cboSide_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// F or f selects Facial, L or l selects Lingual, and any other key falls back to
			// Facial.
			switch (e.KeyChar)
			{
				case 'F':
				case 'f':
					m_cboSide.Text = "Facial";
					break;
				case 'L':
				case 'l':
					m_cboSide.Text = "Lingual";
					break;
				default:
					m_cboSide.Text = "Facial";
					break;
			}
			// Marking the key handled stops the combo's own key handling from changing the
			// selection.
			e.Handled = true;
		}

		private void m_NameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Re-evaluates OK, which depends on the name being non-empty.
			EnableButtons();
			m_NameTextBox.Focus();
		}
	}
}
