/*
 * Edits the information for one periodontal exam through a property grid of note values, a case
 * type drop-down, two checked lists for patient and perio status, and a free-text notes box. Each
 * edit is written back to the injected IExamInfoData and marks the exam dirty, and the
 * Data_DataChanged refresh fills the controls from that data again. Stored templates, loaded
 * through a ThemeManager, can overwrite all these controls at once. When a control gains focus or
 * opens its drop-down, the pane tells the injected navigator and passes a list of phrases for that
 * control. The navigator then drives the controls through the public examInfoCtrl methods and
 * ListFindItem. InjectExamData and InjectNavigator must both run before the user interacts,
 * because most handlers use Data and _navigator without a null check.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using BRIVINO;
using Rallato.Controls;
using Rallato.Customizer;
using Rallato.Customizer.ThemeManager;
using Rallato.Shared.Forms;
using Rallato.Common;
using Rallato.Common.Interfaces.Settings;
using Rallato.Perio.Common;
using Rallato.Perio.Preferences;
using BRIVINO.Interfaces;
using Rallato.Perio.Facades;

namespace Rallato.Perio.SummaryPane
{
	public class ExamInfoPane : System.Windows.Forms.UserControl
	{
    /// <summary>
    /// Name of the template store handed to the ThemeManager that the constructor creates.
    /// </summary>
    public const string CUST_FILE_NAME = "PerioExamInfoTemplates";

    #region User Controls
    private System.Windows.Forms.Label label2;
    public System.Windows.Forms.PropertyGrid propertyGrid1;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ComboBox PeriodontalCaseComboBox;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.CheckedListBox PatientStatusListBox;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.CheckedListBox PerioStatusListBox;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.RichTextBox NotesRichTextBox;
    private System.Windows.Forms.Button CopyToClipboardBtn;
    private System.Windows.Forms.Button SaveOptionsBtn;
    private Rallato.Customizer.ThemeManager.ThemeManager manager;

    #endregion

    private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set only by InjectExamData. Apart from the clipboard button, every handler that uses it
		/// dereferences it directly.
		/// </summary>
		private Rallato.Perio.Common.IExamInfoData Data;

    private System.Windows.Forms.ComboBox ThemeCbo;
    private System.Windows.Forms.ContextMenuStrip MiscNotesMenu;
    private System.Windows.Forms.ToolStripMenuItem Undo;
    private System.Windows.Forms.ToolStripMenuItem Cut;
    private System.Windows.Forms.ToolStripMenuItem Copy;
    private System.Windows.Forms.ToolStripMenuItem Paste;
    private System.Windows.Forms.ToolStripMenuItem Delete;
    private System.Windows.Forms.ToolStripMenuItem SelectAll;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.Label label1;

    private System.Windows.Forms.ToolTip toolTip1;

    /// <summary>
    /// Null until InjectNavigator runs. Every focus and drop-down handler calls it.
    /// </summary>
    public IMainNavigator _navigator = null;
    /// <summary>
    /// Set when the case type drop-down opens, so that only the next selection change marks the
    /// exam dirty. Selection changes made in code leave the exam clean.
    /// </summary>
    private bool isPeriodontalCaseComboBoxDropped = false;
    /// <summary>
    /// Pairs phrases with numeric offsets by position: vocab[i] maps to offset[i].
    /// </summary>
    private struct dynVoiceTbl {
      public int[] offset;
      public string[] vocab;
      public dynVoiceTbl(int[] inOffset, string[] inVocab) { offset = inOffset; vocab = inVocab;}
      /// <summary>
      /// Returns the offset at the position of the first vocab entry equal to inStr, or -1 when
      /// none matches. For vocab {"None"} and offset {0}, "None" gives 0 and any other text gives
      /// -1.
      /// </summary>
      public int GetOffset(string inStr) {
        int ret_val = -1;
        int i = -1;
        foreach (string cur_str in vocab) {
          i++;

          if (cur_str == inStr) {
            ret_val = offset[i];
            break;
          }
        }
        return ret_val;
      }
    }
    /// <summary>
    /// These tables start with null arrays. They are filled only when their control gains focus or
    /// opens its drop-down, so ListFindItem for a key works only after that event has run.
    /// </summary>
    private dynVoiceTbl PerioNotes_Voice_tbl = new dynVoiceTbl();
    private dynVoiceTbl PeriodontalCase_Voice_tbl = new dynVoiceTbl();
    private dynVoiceTbl PatientStatus_Voice_tbl = new dynVoiceTbl();
    private dynVoiceTbl PerioStatus_Voice_tbl = new dynVoiceTbl();
	  public ExamInfoPane()
	  {
      //
      // Required for designer support.
      //
      InitializeComponent();

      // The theme manager is skipped when running inside the designer, so manager stays null
      // there.
      if (!DesignMode)
      {
        //
        // Setup the theme manager and populate the theme combobox.
        //
        manager = new ThemeManager("", CUST_FILE_NAME, EThemeManagerFlavor.Record);
        manager.PopulateListControl(ThemeCbo, true);
      }

      //
      // Setup the exam info property grid.
      //
      PerioProperties prop = new PerioProperties();
      // The grid edits a PerioProperties object. Later code casts SelectedObject back to
      // PerioProperties to write note values into it.
      propertyGrid1.SelectedObject = prop;

      // Sets the initial enabled state of the notes menu. At this point the box is empty, so only
      // Paste can be enabled, and only when the clipboard holds text.
      SetRichNotesTextBoxContextMenuItems();

      //
      // Setup tooltips
      //
      
      toolTip1 = new ToolTip();
      toolTip1.Active = true;
    }

    /// <summary>
    /// True only when the hosting process is named "devenv". This replaces the inherited DesignMode
    /// check inside this class.
    /// </summary>
    public bool DesignMode{
      get { return System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv";  }
    }

		//---------------------------------------------------------------------
		/**
		* InjectExamData - sets the Data ExamInfo object, so the
		* page can display and manipulate source data.  The
		* Data should already by initialized.
		*/
		public void InjectExamData(IExamInfoData data)
		{
			Data = data;
			// Both events lead to Data_DataChanged, which reloads every control from the data.
			Data.DataChanged += new SomethingChanged(Data_DataChanged);
			Data.CurrentExamChanged +=new ExamChangedEventHandler(Data_CurrentExamChanged);
			// The cast requires the concrete ExamInfoData facade; any other IExamInfoData
			// implementation throws here. The controls are filled immediately only when a provider
			// is already set.
			if (((Rallato.Perio.Facades.ExamInfoData)Data).Provider != null)
			{
				Data_DataChanged();
			}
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

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExamInfoPane));
      this.label2 = new System.Windows.Forms.Label();
      this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
      this.label3 = new System.Windows.Forms.Label();
      this.PeriodontalCaseComboBox = new System.Windows.Forms.ComboBox();
      this.label4 = new System.Windows.Forms.Label();
      this.PatientStatusListBox = new System.Windows.Forms.CheckedListBox();
      this.label5 = new System.Windows.Forms.Label();
      this.PerioStatusListBox = new System.Windows.Forms.CheckedListBox();
      this.label6 = new System.Windows.Forms.Label();
      this.NotesRichTextBox = new System.Windows.Forms.RichTextBox();
      this.MiscNotesMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.Undo = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.Cut = new System.Windows.Forms.ToolStripMenuItem();
      this.Copy = new System.Windows.Forms.ToolStripMenuItem();
      this.Paste = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.SelectAll = new System.Windows.Forms.ToolStripMenuItem();
      this.Delete = new System.Windows.Forms.ToolStripMenuItem();
      this.CopyToClipboardBtn = new System.Windows.Forms.Button();
      this.SaveOptionsBtn = new System.Windows.Forms.Button();
      this.ThemeCbo = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.MiscNotesMenu.SuspendLayout();
      this.SuspendLayout();
      // 
      // label2
      // 
      this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label2.Location = new System.Drawing.Point(8, 48);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(288, 16);
      this.label2.TabIndex = 2;
      this.label2.Text = "&Perio Notes:";
      // 
      // propertyGrid1
      // 
      this.propertyGrid1.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      this.propertyGrid1.HelpVisible = false;
      this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
      this.propertyGrid1.Location = new System.Drawing.Point(8, 64);
      this.propertyGrid1.Name = "propertyGrid1";
      this.propertyGrid1.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.propertyGrid1.Size = new System.Drawing.Size(308, 276);
      this.propertyGrid1.TabIndex = 3;
      this.propertyGrid1.ToolbarVisible = false;
      this.propertyGrid1.Enter += new System.EventHandler(this.propertyGrid1_Enter);
      this.propertyGrid1.Leave += new System.EventHandler(this.propertyGrid1_Leave);
      this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
      // 
      // label3
      // 
      this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label3.Location = new System.Drawing.Point(8, 346);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(296, 16);
      this.label3.TabIndex = 4;
      this.label3.Text = "Periodontal Case &Type:";
      // 
      // PeriodontalCaseComboBox
      // 
      this.PeriodontalCaseComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PeriodontalCaseComboBox.DropDownWidth = 325;
      this.PeriodontalCaseComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.PeriodontalCaseComboBox.Items.AddRange(new object[] {
            "<None>",
            "Type I - Gingival Diseases",
            "Type II - Chronic Periodontitis",
            "Type III - Agressive Periodontitis",
            "Type IV - Periodontitis as a Manifestation of Systemic Diseases",
            "Type V - Necrotizing Periodontal Diseases",
            "Type VI - Abscesses of the Periodontium",
            "Type VII - Periodontitis Associated With Endodontic Lesions",
            "Type VIII - Developmental or Acquired Deformities and Conditions"});
      this.PeriodontalCaseComboBox.Location = new System.Drawing.Point(8, 365);
      this.PeriodontalCaseComboBox.MaxDropDownItems = 9;
      this.PeriodontalCaseComboBox.Name = "PeriodontalCaseComboBox";
      this.PeriodontalCaseComboBox.Size = new System.Drawing.Size(308, 21);
      this.PeriodontalCaseComboBox.TabIndex = 5;
      this.PeriodontalCaseComboBox.SelectedIndexChanged += new System.EventHandler(this.PeriodontalCaseComboBox_SelectedIndexChanged);
      this.PeriodontalCaseComboBox.DropDownClosed += new System.EventHandler(this.PeriodontalCaseComboBox_DropDownClosed);
      this.PeriodontalCaseComboBox.DropDown += new System.EventHandler(this.PeriodontalCaseComboBox_DropDown);
      // 
      // label4
      // 
      this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label4.Location = new System.Drawing.Point(8, 392);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(144, 16);
      this.label4.TabIndex = 6;
      this.label4.Text = "P&atient Status:";
      // 
      // PatientStatusListBox
      // 
      this.PatientStatusListBox.CheckOnClick = true;
      this.PatientStatusListBox.Items.AddRange(new object[] {
            "Adult",
            "Juvenile",
            "Pregnant"});
      this.PatientStatusListBox.Location = new System.Drawing.Point(8, 411);
      this.PatientStatusListBox.Name = "PatientStatusListBox";
      this.PatientStatusListBox.Size = new System.Drawing.Size(150, 49);
      this.PatientStatusListBox.TabIndex = 7;
      this.PatientStatusListBox.SelectedIndexChanged += new System.EventHandler(this.PatientStatusListBox_SelectedIndexChanged);
      this.PatientStatusListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.PatientStatusListBox_ItemCheck);
      this.PatientStatusListBox.LostFocus += new System.EventHandler(this.PatientStatusListBox_LostFocus);
      this.PatientStatusListBox.GotFocus += new System.EventHandler(this.PatientStatusListBox_GotFocus);
      // 
      // label5
      // 
      this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label5.Location = new System.Drawing.Point(166, 392);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(144, 16);
      this.label5.TabIndex = 8;
      this.label5.Text = "Pe&rio Status:";
      // 
      // PerioStatusListBox
      // 
      this.PerioStatusListBox.CheckOnClick = true;
      this.PerioStatusListBox.Items.AddRange(new object[] {
            "Chronic",
            "Acute"});
      this.PerioStatusListBox.Location = new System.Drawing.Point(166, 411);
      this.PerioStatusListBox.Name = "PerioStatusListBox";
      this.PerioStatusListBox.Size = new System.Drawing.Size(150, 49);
      this.PerioStatusListBox.TabIndex = 9;
      this.PerioStatusListBox.SelectedIndexChanged += new System.EventHandler(this.PerioStatusListBox_SelectedIndexChanged);
      this.PerioStatusListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.PerioStatusListBox_ItemCheck);
      this.PerioStatusListBox.LostFocus += new System.EventHandler(this.PerioStatusListBox_LostFocus);
      this.PerioStatusListBox.GotFocus += new System.EventHandler(this.PerioStatusListBox_GotFocus);
      // 
      // label6
      // 
      this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label6.Location = new System.Drawing.Point(8, 466);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(296, 16);
      this.label6.TabIndex = 10;
      this.label6.Text = "&Miscellaneous Notes:";
      // 
      // NotesRichTextBox
      // 
      this.NotesRichTextBox.ContextMenuStrip = this.MiscNotesMenu;
      this.NotesRichTextBox.Location = new System.Drawing.Point(8, 486);
      this.NotesRichTextBox.Name = "NotesRichTextBox";
      this.NotesRichTextBox.Size = new System.Drawing.Size(308, 96);
      this.NotesRichTextBox.TabIndex = 11;
      this.NotesRichTextBox.Text = "";
      this.NotesRichTextBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NotesRichTextBox_MouseUp);
      this.NotesRichTextBox.LostFocus += new System.EventHandler(this.NotesRichTextBox_LostFocus);
      this.NotesRichTextBox.GotFocus += new System.EventHandler(this.NotesRichTextBox_GotFocus);
      this.NotesRichTextBox.TextChanged += new System.EventHandler(this.NotesRichTextBox_TextChanged);
      // 
      // MiscNotesMenu
      // 
      this.MiscNotesMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Undo,
            this.toolStripSeparator1,
            this.Cut,
            this.Copy,
            this.Paste,
            this.toolStripSeparator2,
            this.SelectAll,
            this.Delete});
      this.MiscNotesMenu.Name = "MiscNotesMenu";
      this.MiscNotesMenu.Size = new System.Drawing.Size(111, 148);
      // 
      // Undo
      // 
      this.Undo.Image = ((System.Drawing.Image)(resources.GetObject("Undo.Image")));
      this.Undo.Name = "Undo";
      this.Undo.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z;
      this.Undo.ShowShortcutKeys = false;
      this.Undo.Size = new System.Drawing.Size(110, 22);
      this.Undo.Text = "Undo";
      this.Undo.Click += new System.EventHandler(this.Undo_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(107, 6);
      // 
      // Cut
      // 
      this.Cut.Image = ((System.Drawing.Image)(resources.GetObject("Cut.Image")));
      this.Cut.Name = "Cut";
      this.Cut.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X;
      this.Cut.ShowShortcutKeys = false;
      this.Cut.Size = new System.Drawing.Size(110, 22);
      this.Cut.Text = "Cut";
      this.Cut.Click += new System.EventHandler(this.Cut_Click);
      // 
      // Copy
      // 
      this.Copy.Image = ((System.Drawing.Image)(resources.GetObject("Copy.Image")));
      this.Copy.Name = "Copy";
      this.Copy.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
      this.Copy.ShowShortcutKeys = false;
      this.Copy.Size = new System.Drawing.Size(110, 22);
      this.Copy.Text = "Copy";
      this.Copy.Click += new System.EventHandler(this.Copy_Click);
      // 
      // Paste
      // 
      this.Paste.Image = ((System.Drawing.Image)(resources.GetObject("Paste.Image")));
      this.Paste.Name = "Paste";
      this.Paste.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V;
      this.Paste.ShowShortcutKeys = false;
      this.Paste.Size = new System.Drawing.Size(110, 22);
      this.Paste.Text = "Paste";
      this.Paste.Click += new System.EventHandler(this.Paste_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(107, 6);
      // 
      // SelectAll
      // 
      this.SelectAll.Name = "SelectAll";
      this.SelectAll.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A;
      this.SelectAll.ShowShortcutKeys = false;
      this.SelectAll.Size = new System.Drawing.Size(110, 22);
      this.SelectAll.Text = "Select All";
      this.SelectAll.Click += new System.EventHandler(this.SelectAll_Click);
      // 
      // Delete
      // 
      this.Delete.Name = "Delete";
      this.Delete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
      this.Delete.ShowShortcutKeys = false;
      this.Delete.Size = new System.Drawing.Size(110, 22);
      this.Delete.Text = "Delete";
      this.Delete.Click += new System.EventHandler(this.Delete_Click);
      // 
      // CopyToClipboardBtn
      // 
      this.CopyToClipboardBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.CopyToClipboardBtn.Location = new System.Drawing.Point(24, 590);
      this.CopyToClipboardBtn.Name = "CopyToClipboardBtn";
      this.CopyToClipboardBtn.Size = new System.Drawing.Size(128, 32);
      this.CopyToClipboardBtn.TabIndex = 12;
      this.CopyToClipboardBtn.Text = "&Copy To Clipboard";
      this.CopyToClipboardBtn.Click += new System.EventHandler(this.CopyToClipboardBtn_Click);
      // 
      // SaveOptionsBtn
      // 
      this.SaveOptionsBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.SaveOptionsBtn.Location = new System.Drawing.Point(168, 590);
      this.SaveOptionsBtn.Name = "SaveOptionsBtn";
      this.SaveOptionsBtn.Size = new System.Drawing.Size(128, 32);
      this.SaveOptionsBtn.TabIndex = 13;
      this.SaveOptionsBtn.Text = "&Setup Templates";
      this.SaveOptionsBtn.Click += new System.EventHandler(this.SaveOptionsBtn_Click);
      // 
      // ThemeCbo
      // 
      this.ThemeCbo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ThemeCbo.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.ThemeCbo.Location = new System.Drawing.Point(8, 24);
      this.ThemeCbo.Name = "ThemeCbo";
      this.ThemeCbo.Size = new System.Drawing.Size(160, 21);
      this.ThemeCbo.TabIndex = 14;
      this.ThemeCbo.SelectedIndexChanged += new System.EventHandler(this.ThemeCbo_SelectedIndexChanged);
      this.ThemeCbo.DropDownClosed += new System.EventHandler(this.ThemeCbo_DropDownClosed);
      this.ThemeCbo.DropDown += new System.EventHandler(this.ThemeCbo_DropDown);
      // 
      // label1
      // 
      this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label1.Location = new System.Drawing.Point(8, 8);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(160, 16);
      this.label1.TabIndex = 15;
      this.label1.Text = "Exam Information Templates:";
      // 
      // ExamInfoPane
      // 
      this.Controls.Add(this.label1);
      this.Controls.Add(this.ThemeCbo);
      this.Controls.Add(this.SaveOptionsBtn);
      this.Controls.Add(this.CopyToClipboardBtn);
      this.Controls.Add(this.NotesRichTextBox);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.PerioStatusListBox);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.PatientStatusListBox);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.PeriodontalCaseComboBox);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.propertyGrid1);
      this.Controls.Add(this.label2);
      this.Name = "ExamInfoPane";
      this.Size = new System.Drawing.Size(323, 622);
      this.Load += new System.EventHandler(this.ExamInfoPane_Load);
      this.MiscNotesMenu.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

		#endregion

    /// <summary>
    /// Stores the navigator that receives control state changes and phrase lists.
    /// </summary>
    public void InjectNavigator(IMainNavigator navigator) {
		  _navigator = navigator;
		}

    /// <summary>
    /// Gives focus to the control chosen by key, and opens the list of the two combo boxes. Any
    /// other key throws.
    /// </summary>
    public void examInfoCtrlEnter(ActiveCtrlKey ctrl) {
      switch(ctrl) {
      case ActiveCtrlKey.ExamInfoThemeKey:
        ThemeCbo.Focus();
        ThemeCbo.DroppedDown = true;
        break;
      case ActiveCtrlKey.PerioNotesKey:
        propertyGrid1.Focus();
        break;
      case ActiveCtrlKey.PeriodontalCaseKey:
        PeriodontalCaseComboBox.Focus();
        PeriodontalCaseComboBox.DroppedDown = true;
        break;
      case ActiveCtrlKey.PatientStatusKey:
        PatientStatusListBox.Select();
        break;
      case ActiveCtrlKey.PerioStatusKey:
        PerioStatusListBox.Select();
        break;
      case ActiveCtrlKey.MiscNotesKey:
        NotesRichTextBox.Focus();
        break;
      default:
        throw new Exception("Invalid control on Enter");
      }
    }
    /// <summary>
    /// Closes an open combo box list on the active control.
    /// </summary>
    public void examInfoCtrlCloseUp() {
      if (this.ActiveControl is ComboBox) { // Just incase the Drop Down is still Visable
        int i = ((this.ActiveControl as ListControl).SelectedIndex);
        string s = ((this.ActiveControl as ListControl).Text);
        (this.ActiveControl as ComboBox).DroppedDown = false;
        // The text captured before closing is written back only when an item was selected.
        if (i >= 0) {
          (this.ActiveControl as ListControl).Text = s;
        }
      }
    }
    /// <summary>
    /// Toggles the checked state of the selected item in the active checked list and returns the
    /// new state. The result is false when the active control is not a checked list or nothing is
    /// selected. For example, an unchecked item becomes checked and the method returns true.
    /// </summary>
    public bool examInfoCtrlSelect() {
      bool ret_val = false;
      if (this.ActiveControl is CheckedListBox) {
        int i = (this.ActiveControl as CheckedListBox).SelectedIndex;
        if (i >= 0) {
          // SetItemChecked raises ItemCheck, so the change also reaches Data through the ItemCheck
          // handlers.
          ret_val = (this.ActiveControl as CheckedListBox).GetItemChecked(i);
          (this.ActiveControl as CheckedListBox).SetItemChecked(i, !ret_val);
          ret_val = !ret_val;
        }
      }
      return ret_val;
    }
    /// <summary>
    /// Selects the first item of the active list. For the case type combo, this raises
    /// SelectedIndexChanged, which stores the case type in Data.
    /// </summary>
    public void examInfoCtrlTop() {
      if (this.ActiveControl is CheckedListBox && (this.ActiveControl as CheckedListBox).Items.Count > 0) {
        (this.ActiveControl as CheckedListBox).SelectedIndex = 0;
      }
      if (this.ActiveControl is ComboBox && (this.ActiveControl as ComboBox).Items.Count > 0) {
        (this.ActiveControl as ComboBox).SelectedIndex = 0;
      }
    }
    /// <summary>
    /// Selects the last item of the active list, which is index Count - 1.
    /// </summary>
    public void examInfoCtrlBottom() {
      if (this.ActiveControl is CheckedListBox && (this.ActiveControl as CheckedListBox).Items.Count > 0) {
        (this.ActiveControl as CheckedListBox).SelectedIndex = (this.ActiveControl as CheckedListBox).Items.Count - 1;
      }
      if (this.ActiveControl is ComboBox && (this.ActiveControl as ComboBox).Items.Count > 0) {
        (this.ActiveControl as ComboBox).SelectedIndex = (this.ActiveControl as ComboBox).Items.Count - 1;
      }
    }
    /// <summary>
    /// Moves the selection of the active list by movement steps and clamps the result to the list
    /// bounds. It returns true only when the selection actually changed.
    /// </summary>
    public bool examInfoCtrlMove(int movement) {
      if (this.ActiveControl is ListControl) {
        int count = 0;
        if (this.ActiveControl is CheckedListBox) {
          count = (this.ActiveControl as CheckedListBox).Items.Count;
        }
        if (this.ActiveControl is ComboBox) {
          count = (this.ActiveControl as ComboBox).Items.Count;
        }
        // An empty list, or a ListControl that is neither of the two handled kinds, returns false.
        if (count == 0) {
          return false;
        }
        // With no selection, cur_index is -1, so a movement of +1 lands on item 0.
        int cur_index = (this.ActiveControl as ListControl).SelectedIndex;
        int new_index = cur_index + movement;
        // Example: with count 3, index 1 and movement +5, new_index is 6, which is clamped to 2. A
        // later +1 from 2 stays at 2 and returns false.
        if (new_index < 0) {
          new_index = 0;
        }
        if (new_index >= count) {
          new_index = count-1;
        }
        if (new_index != (this.ActiveControl as ListControl).SelectedIndex) {
          (this.ActiveControl as ListControl).SelectedIndex = new_index;
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// Applies recognized text to the control chosen by key and returns that control. The theme key
    /// only returns the combo box. Unknown keys throw.
    /// </summary>
    public Control ListFindItem(ActiveCtrlKey ctrl, string ParentTxt, string RecogTxt) {
      Control retControl = null;
      switch(ctrl) {
      case ActiveCtrlKey.ExamInfoThemeKey:
        retControl = ThemeCbo;
        break;
      case ActiveCtrlKey.PerioNotesKey:
        // Dots are trimmed from both ends of the parent text before it is matched against grid
        // labels.
        SelectDataGridItem(ParentTxt.Trim('.'), RecogTxt);
        retControl = propertyGrid1;
        break;
      case ActiveCtrlKey.PeriodontalCaseKey:
        retControl = PeriodontalCaseComboBox;
        // Text that is not in the table gives -1, which clears the combo selection.
        PeriodontalCaseComboBox.SelectedIndex = PeriodontalCase_Voice_tbl.GetOffset(RecogTxt);
        break;
      case ActiveCtrlKey.PatientStatusKey:
        retControl = PatientStatusListBox;
        // The matched offset is used as the list box index. The item is highlighted, and
        // examInfoCtrlSelect then toggles its check.
        PatientStatusListBox.SetSelected(PatientStatus_Voice_tbl.GetOffset(RecogTxt), true);
        examInfoCtrlSelect();
        break;
      case ActiveCtrlKey.PerioStatusKey:
        retControl = PerioStatusListBox;
        PerioStatusListBox.SetSelected(PerioStatus_Voice_tbl.GetOffset(RecogTxt), true);
        examInfoCtrlSelect();
        break;
      default:
        throw new Exception("Invalid control");
      }
      return retControl;
    }

    #region Events forwarded to Navigator
    /// <summary>
    /// Opening and closing the theme list only reports state to the navigator. No phrase list is
    /// passed.
    /// </summary>
    private void ThemeCbo_DropDown(object sender, System.EventArgs e) {
      _navigator.examInfoControlStateChange(ActiveCtrlKey.ExamInfoThemeKey, true, null);
    }

    private void ThemeCbo_DropDownClosed(object sender, System.EventArgs e) {
      _navigator.examInfoControlStateChange(ActiveCtrlKey.ExamInfoThemeKey, false, null);
    }

    /// <summary>
    /// Finds the grid property whose label matches ParentTxt and writes the value part of RecogTxt
    /// into the matching note of the PerioProperties object.
    /// </summary>
    private void SelectDataGridItem(string ParentTxt, string RecogTxt) {
      // The value starts one character after the parent text, past the separator. For "Bone
      // Defects,<value>" with parent "Bone Defects", ValTxt is "<value>".
      string ValTxt = RecogTxt.Substring(ParentTxt.Length+1);
      // Alphabetical sorting removes the category rows, so the parent of the selected item holds
      // the properties as siblings. This relies on the grid already having a selected item.
      propertyGrid1.PropertySort = PropertySort.Alphabetical;
      GridItem item = propertyGrid1.SelectedGridItem;
      GridItem v = item.Parent;
      foreach(GridItem g in v.GridItems) {
        // Grid labels use underscores, so "Bone Defects" matches the label "Bone_Defects".
        if (ParentTxt == g.Label || ParentTxt == g.Label.Replace('_',' ')) {
          g.Select();
          foreach(string name in Enum.GetNames(typeof(NoteType))) {
            NoteType nt = (NoteType)Enum.Parse(typeof(NoteType), name);
            // Each name of a note type is tried, as ToString gives only one of its names. Also
            // accepts the text with spaces removed, or with a leading "Perio " stripped. Note
            // types from Color up to, but not including, NoteTypeMax are reached.
            if (nt < NoteType.NoteTypeMax && (ParentTxt == name ||
                ParentTxt.Replace(" ","") == name ||
                (ParentTxt.Length > "Perio ".Length &&
                 name == ParentTxt.Substring("Perio ".Length)))) {
              ((PerioProperties)(propertyGrid1.SelectedObject)).SetValue(nt,ValTxt);
              propertyGrid1.Refresh();
              propertyGrid1.PropertySort = PropertySort.CategorizedAlphabetical;
              return;
            }
          }
        }
      }
      // The categorized sort is restored on both the match path and the no-match path.
      propertyGrid1.PropertySort = PropertySort.CategorizedAlphabetical;
    }
    /// <summary>
    /// Builds one phrase per standard value of each note's converter, in the form "Label,value",
    /// and passes the list to the navigator. SelectDataGridItem later splits those phrases at the
    /// comma.
    /// </summary>
    private void propertyGrid1_Enter(object sender, System.EventArgs e) {
      List<int>    offset = new List<int>();
      List<string> vocab = new List<string>();
      offset.Add((int)NoteType.Attachment);
      foreach (object o in (new AttachmentConverter()).GetStandardValues()) {
        vocab.Add("Attachment," + o.ToString());
      }
      offset.Add((int)NoteType.Bleeding);
      foreach (object o in (new BleedingConverter()).GetStandardValues()) {
        vocab.Add("Bleeding," + o.ToString());
      }
      offset.Add((int)NoteType.Color);
      foreach (object o in (new ColorConverter()).GetStandardValues()) {
        vocab.Add("Color," + o.ToString());
      }
      offset.Add((int)NoteType.Contour);
      foreach (object o in (new ContourConverter()).GetStandardValues()) {
        vocab.Add("Contour," + o.ToString());
      }
      offset.Add((int)NoteType.Margins);
      foreach (object o in (new MarginsConverter()).GetStandardValues()) {
        vocab.Add("Margins," + o.ToString());
      }
      offset.Add((int)NoteType.Papillae);
      foreach (object o in (new PapillaeConverter()).GetStandardValues()) {
        vocab.Add("Papillae," + o.ToString());
      }
      offset.Add((int)NoteType.Sulcus);
      foreach (object o in (new SulcusConverter()).GetStandardValues()) {
        vocab.Add("Sulcus," + o.ToString());
      }
      offset.Add((int)NoteType.Suppuration);
      foreach (object o in (new SuppurationConverter()).GetStandardValues()) {
        vocab.Add("Suppuration," + o.ToString());
      }
      offset.Add((int)NoteType.Texture);
      foreach (object o in (new TextureConverter()).GetStandardValues()) {
        vocab.Add("Texture," + o.ToString());
      }
      offset.Add((int)NoteType.Calculus);
      foreach (object o in (new CalculusConverter()).GetStandardValues()) {
        vocab.Add("Calculus," + o.ToString());
      }
      offset.Add((int)NoteType.Plaque);
      foreach (object o in (new PlaqueConverter()).GetStandardValues()) {
        vocab.Add("Plaque," + o.ToString());
      }
      offset.Add((int)NoteType.Stain);
      foreach (object o in (new StainConverter()).GetStandardValues()) {
        vocab.Add("Stain," + o.ToString());
      }
      offset.Add((int)NoteType.BoneDefects);
      foreach (object o in (new BoneDefectsConverter()).GetStandardValues()) {
        vocab.Add("Bone Defects," + o.ToString());
      }
      offset.Add((int)NoteType.BoneLoss);
      foreach (object o in (new BoneLossConverter()).GetStandardValues()) {
        vocab.Add("Bone Loss," + o.ToString());
      }
      PerioNotes_Voice_tbl.offset = offset.ToArray();
      PerioNotes_Voice_tbl.vocab = vocab.ToArray();

      // The phrase array is rebuilt on every entry into the grid.
      _navigator.examInfoControlStateChange(ActiveCtrlKey.PerioNotesKey, true, PerioNotes_Voice_tbl.vocab);
    }
    private void propertyGrid1_Leave(object sender, System.EventArgs e) {
      _navigator.examInfoControlStateChange(ActiveCtrlKey.PerioNotesKey, false, null);
    }
    /// <summary>
    /// Raises the dirty flag for the coming selection, then publishes a one-phrase table.
    /// </summary>
    private void PeriodontalCaseComboBox_DropDown(object sender, System.EventArgs e) {
      isPeriodontalCaseComboBoxDropped = true;
      List<int> offset = new List<int>();
      List<string> vocab = new List<string>();
      // "None" maps to index 0, which is the first entry of the case type list.
      offset.Add(0);
      vocab.Add("None");
      PeriodontalCase_Voice_tbl.offset = offset.ToArray();
      PeriodontalCase_Voice_tbl.vocab = vocab.ToArray();
      _navigator.examInfoControlStateChange(ActiveCtrlKey.PeriodontalCaseKey, true, PeriodontalCase_Voice_tbl.vocab);
    }
    private void PeriodontalCaseComboBox_DropDownClosed(object sender, System.EventArgs e) {
      _navigator.examInfoControlStateChange(ActiveCtrlKey.PeriodontalCaseKey, false, null);
    }
    #endregion

    /// <summary>
    /// Nothing is copied before exam data is injected.
    /// </summary>
    private void CopyToClipboardBtn_Click(object sender, System.EventArgs e) {
      //
      // If exam data was injected, copy the notes to the clipboard.
      //
      if (Data != null)
      {
        String s = Data.CopyToClipboard();
        // Passing true keeps the text on the clipboard after the application exits.
        Clipboard.SetDataObject(s, true);
      }
    }

    /// <summary>
    /// Retrieves or sets the currently selected exam theme.
    /// </summary>
    private ExamInfoThemeData SelectedExamTheme
    {
      // Returns null when nothing is selected. The cast throws if the combo holds an item of
      // another type.
      get
      {
        ExamInfoThemeData theme = null;

        if (ThemeCbo.SelectedItem != null)
        {
          theme = (ExamInfoThemeData)(ThemeCbo.SelectedItem);
        }

        return theme;
      }
      // Selecting a theme also fires ThemeCbo_SelectedIndexChanged when the selection actually
      // changes, so ApplyThemeToDialog can run from both places.
      set
      {
        // Clearing the selection leads, through the change handler, to ApplyThemeToDialog(null),
        // which does nothing.
        if (value == null)
        {
          ThemeCbo.SelectedItem = null;
          return;
        }

        if (ThemeCbo.Items.Contains(value))
        {
          // Provided theme exists in collection, mate display settings back to the data.
          ThemeCbo.SelectedItem = value;
          ApplyThemeToDialog(value);
        }
        else
        {
          // Theme does not exist in collection, compare other values and apply to the dialog.
          foreach (ITheme item in ThemeCbo.Items)
          {
            // Falls back to matching on name and type. After the list is repopulated, an equal
            // theme may be a different object that Contains does not find.
            if ((item.ThemeName == value.ThemeName) && (item.ThemeType == value.ThemeType))
            {
              ThemeCbo.SelectedItem = item;
              ApplyThemeToDialog((ExamInfoThemeData)item);

              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Opens the template setup dialog modally for the current theme. When it closes, the themes
    /// are reloaded and the dialog's theme is selected again.
    /// </summary>
    private void SaveOptionsBtn_Click(object sender, System.EventArgs e) {
      ExamInfoThemeView examTheme = new ExamInfoThemeView(this.SelectedExamTheme);
      examTheme.ExamTheme = this.SelectedExamTheme;
      examTheme.UseOnlyCancelBtnOnDlg("Close");
      examTheme.ShowDialog();
      // The dialog may have changed the values, but until getting a closed status the displayed values need to be correct.
      manager.ResetThemes();
      // Repopulating the combo replaces its items, so the old selection is restored through the
      // setter's name-and-type match.
      manager.PopulateListControl(ThemeCbo, true);
      // manager is null in design mode, so this handler needs the runtime path.
      this.SelectedExamTheme = (ExamInfoThemeData)examTheme.ExamTheme;
    }

		/// <summary>
		/// Takes the selected exam theme data and and sets
		/// the settings in this exam notes dialog to the
		/// theme values.
		/// </summary>
		/// <param name="theme">The selected exam theme</param>
		private void ApplyThemeToDialog(ExamInfoThemeData theme)
		{
			// A null theme leaves every control unchanged.
			if (theme != null)
			{
				//
				// Update the notes for each valid NoteType
				//
				for (NoteType i = NoteType.Color;
					i < NoteType.NoteTypeMax;
					i++)
				{
					((PerioProperties)propertyGrid1.SelectedObject).SetValue(i, theme.Notes[i].ValueDisplayString);
					// The exam takes each note, as InvalidatePropGridData takes the one picked in the grid.
					SetNote(i, theme.Notes[i].ValueDisplayString);
				}

				//
				// Update the periodontal case type setting
        // The theme combobox value may have been changed by its dropdown (if the dialog was
        // closed by the user). In this instance apply the index not the theme.
				//
        if (theme.CaseTypeSel == -1) {
          // -1 means the theme stores no index, so the entry matching the combo's current text is
          // used. FindString returns -1 when no entry starts with that text, which clears the
          // selection.
          PeriodontalCaseComboBox.SelectedIndex = PeriodontalCaseComboBox.FindString(PeriodontalCaseComboBox.Text);
        } else {
				  PeriodontalCaseComboBox.SelectedIndex = theme.CaseTypeSel;
        }

				//
				// Uncheck all the checkboxed values in the patient status
				// and perio status list boxes.
				//
				foreach (int index in new System.Collections.ArrayList(PatientStatusListBox.CheckedIndices))
				{
					// The loop walks a copy of CheckedIndices, because unchecking items changes
					// that collection while it is being enumerated.
					PatientStatusListBox.SetItemChecked(index, false);
				}
				foreach (int index in new System.Collections.ArrayList(PerioStatusListBox.CheckedIndices))
				{
					PerioStatusListBox.SetItemChecked(index, false);
				}

				//
				// Find each status from the ThemeData and update the
				// list box values.
				//
				foreach (string patStatus in theme.PatientStatusSelections)
				{
          // Each check raises ItemCheck, so every status set by the theme is also stored in Data.
          PatientStatusListBox.SetItemChecked(PatientStatusListBox.Items.IndexOf(patStatus), true);
				}
				foreach (string perioStatus in theme.PerioStatusSelections)
				{
          PerioStatusListBox.SetItemChecked(PerioStatusListBox.Items.IndexOf(perioStatus), true);
				}

				//
				// Refresh all the list boxes.
				//
        propertyGrid1.Refresh();
        PeriodontalCaseComboBox.Refresh();
        PatientStatusListBox.Refresh();
        PerioStatusListBox.Refresh();
        // Writes the value of the grid item that currently has focus into the exam, after the loop
        // above has already written every note.
        InvalidatePropGridData();
			}
		}

    /// <summary>
    /// Called by ExamNotesDialog to call the
    /// SaveOptionsBtn_Click method.
    /// </summary>
    public void SaveOptionsButton()
    {
      // The click handler does not use its EventArgs, so null is passed.
      SaveOptionsBtn_Click(this, null);
    }

    /// <summary>
    /// When the list gains focus, the first item is highlighted if nothing is, and a phrase table
    /// built from the preference status strings is published.
    /// </summary>
    private void PatientStatusListBox_GotFocus(object sender, System.EventArgs e) 
    {
      int iSel;
      iSel=PatientStatusListBox.SelectedIndex;
      if (iSel<0) 
      {
        PatientStatusListBox.SetSelected(0,true);
      }
      List<int> offset = new List<int>();
      List<string> vocab = new List<string>();
      iSel=0;
      // Each phrase's offset is its position in the preference list. ListFindItem uses that
      // position directly as the list box index.
      foreach(String s in AllPreferences.PatientStatusStrings()) {
        offset.Add(iSel);
        vocab.Add(s);
        iSel++;
      }
      PatientStatus_Voice_tbl.offset = offset.ToArray();
      PatientStatus_Voice_tbl.vocab = vocab.ToArray();

      _navigator.examInfoControlStateChange(ActiveCtrlKey.PatientStatusKey, true, PatientStatus_Voice_tbl.vocab);
		}
    
    /// <summary>
    /// Removes the highlight when focus leaves. This raises SelectedIndexChanged, which marks the
    /// exam dirty.
    /// </summary>
    private void PatientStatusListBox_LostFocus(object sender, System.EventArgs e) 
    {
      int iSel;
      iSel=PatientStatusListBox.SelectedIndex;
      if (iSel>=0) 
      {
        PatientStatusListBox.SetSelected(iSel,false);
      }
      _navigator.examInfoControlStateChange(ActiveCtrlKey.PatientStatusKey, false, null);
		}

    /// <summary>
    /// Mirrors the patient status focus handler for the perio status list.
    /// </summary>
    private void PerioStatusListBox_GotFocus(object sender, System.EventArgs e) 
    {
      int iSel;
      iSel=PerioStatusListBox.SelectedIndex;
      if (iSel<0) 
      {
        PerioStatusListBox.SetSelected(0,true);
      }
      List<int> offset = new List<int>();
      List<string> vocab = new List<string>();
      iSel=0;
      foreach(String s in AllPreferences.PerioStatusStrings()) {
        offset.Add(iSel);
        vocab.Add(s);
        iSel++;
      }
      PerioStatus_Voice_tbl.offset = offset.ToArray();
      PerioStatus_Voice_tbl.vocab = vocab.ToArray();
      _navigator.examInfoControlStateChange(ActiveCtrlKey.PerioStatusKey, true, PerioStatus_Voice_tbl.vocab);
    }
    /// <summary>
    /// Mirrors the patient status leave handler, so leaving also marks the exam dirty.
    /// </summary>
    private void PerioStatusListBox_LostFocus(object sender, System.EventArgs e) 
    {
      int iSel;
      iSel=PerioStatusListBox.SelectedIndex;
      if (iSel>=0) 
      {
        PerioStatusListBox.SetSelected(iSel,false);
      }
      _navigator.examInfoControlStateChange(ActiveCtrlKey.PerioStatusKey, false, null);
    }
	  
    private void ExamInfoPane_Load(object sender, System.EventArgs e)
    {
    
    }

    /// <summary>
    /// SelectedExamTheme is null when the selection is cleared, and ApplyThemeToDialog ignores
    /// null.
    /// </summary>
    private void ThemeCbo_SelectedIndexChanged(object sender, System.EventArgs e) {
      //
      // Make sure to account for the fact that the table may have been
      // deleted.
      //
      ApplyThemeToDialog(SelectedExamTheme);
    }

    #region Exam Info Data Methods
		//-------------------------------------------------------------
		private void Data_DataChanged()
		{
			// Rebuilds both status lists from Data, with each item's checked state read from Data,
			// then the case types, the notes and the free text. The lists are cleared first so
			// items are not added twice.
			PatientStatusListBox.Items.Clear();
			foreach(string s in Data.PatientStatusStrings()) {
				PatientStatusListBox.Items.Add(s, Data.GetPatientStatus(s));
			}
			PerioStatusListBox.Items.Clear();
			foreach(string s in Data.PerioStatusStrings()) {
				PerioStatusListBox.Items.Add(s, Data.GetPerioStatus(s));
			}

			PeriodontalCaseComboBox.Items.Clear();
			foreach(string s in Data.CaseTypeStrings()) {
				PeriodontalCaseComboBox.Items.Add(s);
			}
			// Setting the index raises SelectedIndexChanged and stores the case type again. The
			// dirty flag is not raised, so the exam stays clean.
			PeriodontalCaseComboBox.SelectedIndex = Data.CaseTypeSel;

		  for (NoteType nt = NoteType.Color; nt < NoteType.NoteTypeMax; nt++) {
        ((PerioProperties)(propertyGrid1.SelectedObject)).SetValue(nt,Data.Notes[nt].ValueDisplayString);
		  }

      // The new text equals Data.MiscellaneousNotes, so TextChanged does not mark the exam dirty.
      NotesRichTextBox.Text = Data.MiscellaneousNotes;
			
      propertyGrid1.Refresh();
      PeriodontalCaseComboBox.Refresh();
      PatientStatusListBox.Refresh();
      PerioStatusListBox.Refresh();
		}

		/// <summary>
		/// A change of exam reloads every control through the same path as a data change.
		/// </summary>
		public void Data_CurrentExamChanged(IPerioExam newExam)
		{
			Data_DataChanged();
		}

		/// <summary>
		/// ItemCheck fires before the check state changes, so the new state is read from
		/// e.NewValue.
		/// </summary>
		private void PatientStatusListBox_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e) {
		  Data.SetPatientStatus(PatientStatusListBox.Items[e.Index].ToString(), e.NewValue == CheckState.Checked);
		}

		private void PerioStatusListBox_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e) {
		  Data.SetPerioStatus(PerioStatusListBox.Items[e.Index].ToString(), e.NewValue == CheckState.Checked); 
		}

		/// <summary>
		/// Any selection change in this list marks the exam dirty, including the changes made by
		/// the focus handlers.
		/// </summary>
		private void PatientStatusListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Data.SetExamDirty(true);
		}
		private void PerioStatusListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Data.SetExamDirty(true);
		}

		private void PeriodontalCaseComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only a change that follows an opened drop-down marks the exam dirty, and the flag is
			// then cleared.
			if (isPeriodontalCaseComboBoxDropped)
			{
				Data.SetExamDirty(true);
				isPeriodontalCaseComboBoxDropped = false;
			}
				 if (PeriodontalCaseComboBox.SelectedIndex >= 0)
        {
				  // The case type is stored by its text, not by its index.
				  Data.SetCaseType(PeriodontalCaseComboBox.Items[PeriodontalCaseComboBox.SelectedIndex].ToString());
        }
				if (PeriodontalCaseComboBox.SelectedItem != null)
				{
				  // The tooltip shows the full text of the selected case type.
				  toolTip1.SetToolTip(PeriodontalCaseComboBox, PeriodontalCaseComboBox.SelectedItem.ToString());
				}

		}

		private void NotesRichTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Mono raises TextChanged also when the exam's notes are shown; only an edit marks the exam.
			if (NotesRichTextBox.Text != Data.MiscellaneousNotes)
				Data.SetExamDirty(true);
			// The text is stored on every change, including programmatic ones. The menu items
			// below are recomputed so the notes menu matches the new text and selection.
			Data.MiscellaneousNotes = NotesRichTextBox.Text;

      if (NotesRichTextBox.CanUndo) {
        Undo.Enabled = true;
      } else {
        Undo.Enabled = false;
      }

      if (NotesRichTextBox.Text.Length > 0) {
        SelectAll.Enabled = true;
      }
      else {
        SelectAll.Enabled = false;
      }

      if (Clipboard.ContainsText()) {
        Paste.Enabled = true;
      } else {
        Paste.Enabled = false;
      }

      if (NotesRichTextBox.SelectedText.Length > 0) {
        Cut.Enabled = true;
        Copy.Enabled = true;
        Delete.Enabled = true;
      } else {
        Cut.Enabled = false;
        Copy.Enabled = false;
        Delete.Enabled = false;
      }

		}
    #endregion

    /// <summary>
    /// The notes box publishes no phrase list. It only reports that it has focus.
    /// </summary>
    private void NotesRichTextBox_GotFocus(object sender, System.EventArgs e) 
    {   
      _navigator.examInfoControlStateChange(ActiveCtrlKey.MiscNotesKey, true, null);
      if (NotesRichTextBox.CanUndo) {
        Undo.Enabled = true;
      }
    }
    private void NotesRichTextBox_LostFocus(object sender, System.EventArgs e) 
    {
      _navigator.examInfoControlStateChange(ActiveCtrlKey.MiscNotesKey, false, null);
    }

    private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
      InvalidatePropGridData();
    }
    /// <summary>
    /// Writes the focused grid item's value into the exam note that matches its label.
    /// </summary>
    private void InvalidatePropGridData()
    {
      // A label with no match yields NoteTypeMax.
      NoteType nType = GetNoteTypeLabelIndex(propertyGrid1.SelectedGridItem.Label);
      // An empty (null) value selected from the properties list has no
      // matching entry in the notes collection, so it is skipped.
      if (propertyGrid1.SelectedGridItem.Value != null)
      {
          string value = propertyGrid1.SelectedGridItem.Value.ToString();
          SetNote(nType, value);
      }
    }

    /// <summary>Writes the note's value into the exam.</summary>
    private void SetNote(NoteType nType, string value)
    {
          // A note is written, and the exam marked dirty, only when the new value differs from the
          // stored one, so repeating a value does nothing.
          if (Data.Notes[nType].ValueDisplayString != value)
          {
              Data.SetExamDirty(true);
              Data.Notes[nType].SetValueByString(value);
          }
    }
    /// <summary>
    /// Returns the notes box itself rather than a copy of its text.
    /// </summary>
    public RichTextBox GetExamInfoNotesRTB()
    {
      return NotesRichTextBox;
    }

    /// <summary>
    /// Maps grid labels to note types. Two-word labels contain underscores.
    /// </summary>
    private NoteType GetNoteTypeLabelIndex(string label) 
    {
      switch(label) 
      {
        case "Color":
          return NoteType.Color;
        case "Texture":
          return NoteType.Texture;
        case "Margins":
          return NoteType.Margins;
        case "Attachment":
          return NoteType.Attachment;
        case "Papillae":
          return NoteType.Papillae;
        case "Sulcus":
          return NoteType.Sulcus;
        case "Contour":
          return NoteType.Contour;
        case "Bleeding":
          return NoteType.Bleeding;
        case "Suppuration":
          return NoteType.Suppuration;
        case "Bone_Loss":
          return NoteType.BoneLoss;
        case "Bone_Defects":
          return NoteType.BoneDefects;
        case "Plaque":
          return NoteType.Plaque;
        case "Calculus":
          return NoteType.Calculus;
        case "Stain":
          return NoteType.Stain;
        default:
          // Any unknown label returns NoteTypeMax, which serves as the no-match value.
          return NoteType.NoteTypeMax;
      }
    }

    #region Context Menu
    private void Undo_Click(object sender, System.EventArgs e) {
      NotesRichTextBox.Undo();
    }

    private void Cut_Click(object sender, System.EventArgs e) {
      NotesRichTextBox.Cut();
    }

    private void Copy_Click(object sender, System.EventArgs e) {
      NotesRichTextBox.Copy();
    }

    private void Paste_Click(object sender, System.EventArgs e) {
      NotesRichTextBox.Paste();
    }

    private void Delete_Click(object sender, System.EventArgs e) {
      // Replacing the selection with an empty string removes the selected text without touching
      // the clipboard.
      NotesRichTextBox.SelectedText = "";
    }

    private void SelectAll_Click(object sender, System.EventArgs e) {
      NotesRichTextBox.SelectAll();
    }

    /// <summary>
    /// Recomputes the menu after each mouse release, so a selection made by dragging enables Cut,
    /// Copy and Delete.
    /// </summary>
    private void NotesRichTextBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
      SetRichNotesTextBoxContextMenuItems();
    }

    /// <summary>
    /// Enables each notes menu item from the current box state. Undo depends on CanUndo, Select All
    /// on non-empty text, Paste on text in the clipboard, and Cut, Copy and Delete on a non-empty
    /// selection.
    /// </summary>
    private void SetRichNotesTextBoxContextMenuItems() {
      if (NotesRichTextBox.CanUndo) {
        Undo.Enabled = true;
      } else {
        Undo.Enabled = false;
      }

      if (NotesRichTextBox.Text.Length > 0) {
        SelectAll.Enabled = true;
      }
      else {
        SelectAll.Enabled = false;
      }

      if (Clipboard.ContainsText()) {
        Paste.Enabled = true;
      } else {
        Paste.Enabled = false;
      }

      if (NotesRichTextBox.SelectedText.Length > 0) {
        Cut.Enabled = true;
        Copy.Enabled = true;
        Delete.Enabled = true;
      } else {
        Cut.Enabled = false;
        Copy.Enabled = false;
        Delete.Enabled = false;
      }
    }

    #endregion
	}
}
