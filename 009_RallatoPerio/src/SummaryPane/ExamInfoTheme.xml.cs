/*
 * A dialog for editing exam information templates: a property grid of perio notes, a periodontal
 * case type list and two checked lists for patient and perio status. The theme manager base class
 * drives it, calling ApplyThemeToDialog to push a template into the controls and
 * GetThemeFromDialog to build a new ExamInfoThemeData from them. _returnTheme carries the template
 * in and out; it is set by the constructor or ApplyThemeToSettingManager and read by
 * GetStartupTheme and ExamTheme. Edits to the controls call SetThemeModifiedBit, except while the
 * constructor fills the case type list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Rallato.Common.Interfaces.Settings;
using Rallato.Customizer.ThemeManager;
using Rallato.Perio.Common;

namespace Rallato.Perio.SummaryPane
{
	public class ExamInfoThemeView : Rallato.Customizer.ThemeManager.ThemeFormBase
	{
		// Private members ------------------------------------------
		private Rallato.Perio.Facades.ExamInfoThemeData	_data;
		private System.Windows.Forms.CheckedListBox PerioStatusListBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckedListBox PatientStatusListBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox PeriodontalCaseComboBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.PropertyGrid propertyGrid1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// True only while the constructor fills and preselects the case type list, so
		/// SelectedIndexChanged ignores that selection.
		/// </summary>
		private bool initDialogInProgress;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Template handed to and from the theme manager; it is held as ITheme and exposed as
		/// IExamInfoThemeData.
		/// </summary>
		private ITheme _returnTheme;

		// Public Methods -------------------------------------------
		/// <summary>
		/// Exam info theme: Used by theme manager.
		/// </summary>
		public Rallato.Perio.Common.IExamInfoThemeData ExamTheme
		{
			get
			{
				// The cast goes through object so it compiles whatever the two interfaces'
				// relation; at run time it throws if the stored theme does not implement
				// IExamInfoThemeData.
				return (Rallato.Perio.Common.IExamInfoThemeData)(object)_returnTheme;
			}
			set
			{
				_returnTheme = (ITheme)value;
			}
		}


		/// <summary>
		/// Ctor - called by theme manager.
		/// </summary>
		public ExamInfoThemeView(Rallato.Perio.Common.IExamInfoThemeData data):
			base( (""), EThemeManagerFlavor.ExamFormThemes, "PerioExamInfoTemplates")
		{
			_data = new Rallato.Perio.Facades.ExamInfoThemeData();
			ExamTheme = data;

			InitializeComponent();

			PerioProperties pp = new PerioProperties();
			// The grid edits this PerioProperties object; the theme methods below read it back
			// through SelectedObject and cast it.
			propertyGrid1.SelectedObject = pp;

			initDialogInProgress = true;

			// Templates store the case type as a position in this list (CaseTypeSel), so the order
			// of CaseTypes() decides which entry a saved index selects.
			foreach (String caseType in Rallato.Perio.Preferences.AllPreferences.CaseTypes())
			{
				PeriodontalCaseComboBox.Items.Add(caseType);
			}
			if (PeriodontalCaseComboBox.Items.Count > 0)
				PeriodontalCaseComboBox.Text = PeriodontalCaseComboBox.Items[0].ToString();

			// Setting Text above selects an item and raises SelectedIndexChanged; the flag made
			// that handler skip toolTip1, which is only created below.
			initDialogInProgress = false;		// end of initialization

			m_globalizedVersion = true;
			// Init the tooltip
			toolTip1 = new System.Windows.Forms.ToolTip();
			toolTip1.Active = true;
			toolTip1.SetToolTip(this.PeriodontalCaseComboBox, PeriodontalCaseComboBox.SelectedItem.ToString());
		}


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

		// Component Designer generated code
		private void InitializeComponent()
		{
			this.PerioStatusListBox = new System.Windows.Forms.CheckedListBox();
			this.label5 = new System.Windows.Forms.Label();
			this.PatientStatusListBox = new System.Windows.Forms.CheckedListBox();
			this.label4 = new System.Windows.Forms.Label();
			this.PeriodontalCaseComboBox = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// themesLabel
			// 
			this.themesLabel.Size = new System.Drawing.Size(168, 16);
			this.themesLabel.Text = "Exam Information &Templates:";
			// 
			// saveThemeButton
			// 
			this.saveThemeButton.Location = new System.Drawing.Point(182, 24);
			this.saveThemeButton.Size = new System.Drawing.Size(124, 23);
			this.saveThemeButton.Text = "S&ave Template...";
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(172, 494);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(244, 494);
			// 
			// manageThemeButton
			// 
			this.manageThemeButton.Location = new System.Drawing.Point(11, 495);
			this.manageThemeButton.Size = new System.Drawing.Size(124, 23);
			this.manageThemeButton.Text = "&Manage Templates...";
			// 
			// PerioStatusListBox
			// 
			this.PerioStatusListBox.Items.AddRange(new object[] {
																	"Chronic",
																	"Acute"});
			this.PerioStatusListBox.Location = new System.Drawing.Point(161, 424);
			this.PerioStatusListBox.Name = "PerioStatusListBox";
			this.PerioStatusListBox.Size = new System.Drawing.Size(144, 64);
			this.PerioStatusListBox.TabIndex = 31;
			this.PerioStatusListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.PerioStatusListBox_ItemCheck);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(161, 408);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(144, 16);
			this.label5.TabIndex = 30;
			this.label5.Text = "Pe&rio Status:";
			// 
			// PatientStatusListBox
			// 
			this.PatientStatusListBox.Items.AddRange(new object[] {
																		"Adult",
																		"Juvenile",
																		"Pregnant"});
			this.PatientStatusListBox.Location = new System.Drawing.Point(9, 424);
			this.PatientStatusListBox.Name = "PatientStatusListBox";
			this.PatientStatusListBox.Size = new System.Drawing.Size(144, 64);
			this.PatientStatusListBox.TabIndex = 29;
			this.PatientStatusListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.PatientStatusListBox_ItemCheck);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(9, 408);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(144, 16);
			this.label4.TabIndex = 28;
			this.label4.Text = "Pa&tient Status:";
			// 
			// PeriodontalCaseComboBox
			// 
			this.PeriodontalCaseComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PeriodontalCaseComboBox.DropDownWidth = 325;
			this.PeriodontalCaseComboBox.Location = new System.Drawing.Point(9, 384);
			this.PeriodontalCaseComboBox.Name = "PeriodontalCaseComboBox";
			this.PeriodontalCaseComboBox.Size = new System.Drawing.Size(296, 21);
			this.PeriodontalCaseComboBox.TabIndex = 27;
			this.PeriodontalCaseComboBox.SelectedIndexChanged += new System.EventHandler(this.PeriodontalCaseComboBox_SelectedIndexChanged);
			this.PeriodontalCaseComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PeriodontalCaseComboBox_KeyPress);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(9, 368);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(296, 16);
			this.label3.TabIndex = 26;
			this.label3.Text = "Periodontal Case &Type:";
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.HelpVisible = false;
			this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid1.Location = new System.Drawing.Point(11, 69);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.Size = new System.Drawing.Size(296, 292);
			this.propertyGrid1.TabIndex = 25;
			this.propertyGrid1.ToolbarVisible = false;
			this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(7, 53);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(288, 16);
			this.label2.TabIndex = 24;
			this.label2.Text = "Perio &Notes:";
			// 
			// ExamInfoThemeView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(317, 523);
			this.Controls.Add(this.PerioStatusListBox);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.PatientStatusListBox);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.PeriodontalCaseComboBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.propertyGrid1);
			this.Controls.Add(this.label2);
			this.Name = "ExamInfoThemeView";
			this.ShowInTaskbar = false;
			this.Text = "Setup Exam Information Templates";
			this.Controls.SetChildIndex(this.themesLabel, 0);
			this.Controls.SetChildIndex(this.themeComboBox, 0);
			this.Controls.SetChildIndex(this.saveThemeButton, 0);
			this.Controls.SetChildIndex(this.OKButton, 0);
			this.Controls.SetChildIndex(this.cancelButton, 0);
			this.Controls.SetChildIndex(this.manageThemeButton, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.propertyGrid1, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.PeriodontalCaseComboBox, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.PatientStatusListBox, 0);
			this.Controls.SetChildIndex(this.label5, 0);
			this.Controls.SetChildIndex(this.PerioStatusListBox, 0);
			this.ResumeLayout(false);
		}

		// Overridden operations

		public override ITheme GetStartupTheme()
		{
			// Returns the theme given to the constructor, or the one last stored by
			// ApplyThemeToSettingManager.
			return _returnTheme;
		}

		/// <summary>
		/// Build a theme from the dialog's current values and return it to the base class.
		/// </summary>
		public override ITheme GetThemeFromDialog()
		{
			Rallato.Perio.Facades.ExamInfoThemeData	data = new Rallato.Perio.Facades.ExamInfoThemeData();
			// Expects the grid to still hold the PerioProperties set in the constructor.
			PerioProperties						propGrid = (PerioProperties)propertyGrid1.SelectedObject;

			// Setup the notes application data
			for (NoteType Note = NoteType.COLOR; Note <= NoteType.STAIN; Note++)
			{
				Rallato.Perio.Preferences.Note				pNote;

				pNote = new Rallato.Perio.Preferences.Note(Note);
				// Each note takes the grid's string for its NoteType, for every type from COLOR
				// through STAIN in enum order.
				pNote.SetValueByString(propGrid.GetValue(Note));
				data.Notes[Note] = pNote;
			}
			// SelectedIndex is -1 when nothing is selected; ApplyThemeToDialog then keeps the
			// current case type.
			data.CaseTypeSel = PeriodontalCaseComboBox.SelectedIndex;

			// Setup the patient status
			data.PatientStatusSelections.Clear();
			// Checked items are stored by their display text and matched back with FindStringExact
			// when applied.
			for (int i=0; i<PatientStatusListBox.CheckedItems.Count; ++i)
			{
				data.PatientStatusSelections.Add(PatientStatusListBox.CheckedItems[i].ToString());
			}

			// Setup the perio status
			data.PerioStatusSelections.Clear();
			for (int i=0; i<PerioStatusListBox.CheckedItems.Count; ++i)
			{
				data.PerioStatusSelections.Add(PerioStatusListBox.CheckedItems[i].ToString());
			}
			return data;	// return to base class
		}


		/// <summary>
		/// Applies a theme to the dialog's controls. Down-casts the theme 
		/// for this dialog.
		/// </summary>
		/// <param name="theme" type="Rallato.Common.Interfaces.Settings.ITheme"></param>
		public override void ApplyThemeToDialog(ITheme theme)
		{
			// Assume that it is the right theme
			Rallato.Perio.Facades.ExamInfoThemeData		data = (Rallato.Perio.Facades.ExamInfoThemeData)theme;
			PerioProperties							propGrid = (PerioProperties)propertyGrid1.SelectedObject;

			// Retrieve the notes application data
			for (NoteType Note = NoteType.COLOR; Note <= NoteType.STAIN; Note++)
			{
				Rallato.Perio.Common.INote				pNote;

				// Notes is indexed by NoteType; each value's display string goes into the grid
				// property of the same name.
				pNote = data.Notes[Note];
				switch (Note)
				{
					case NoteType.COLOR:
						propGrid.Color = pNote.ValueDisplayString;
						break;
					case NoteType.TEXTURE:
						propGrid.Texture = pNote.ValueDisplayString;
						break;
					case NoteType.MARGINS:
						propGrid.Margins = pNote.ValueDisplayString;
						break;
					case NoteType.ATTACHMENT:
						propGrid.Attachment = pNote.ValueDisplayString;
						break;
					case NoteType.PAPILLAE:
						propGrid.Papillae = pNote.ValueDisplayString;
						break;
					case NoteType.SULCUS:
						propGrid.Sulcus = pNote.ValueDisplayString;
						break;
					case NoteType.CONTOUR:
						propGrid.Contour = pNote.ValueDisplayString;
						break;
					case NoteType.BLEEDING:
						propGrid.Bleeding = pNote.ValueDisplayString;
						break;
					case NoteType.SUPPURATION:
						propGrid.Suppuration = pNote.ValueDisplayString;
						break;
					case NoteType.BONE_LOSS:
						propGrid.Bone_Loss = pNote.ValueDisplayString;
						break;
					case NoteType.BONE_DEFECTS:
						propGrid.Bone_Defects = pNote.ValueDisplayString;
						break;
					case NoteType.PLAQUE:
						propGrid.Plaque = pNote.ValueDisplayString;
						break;
					case NoteType.CALCULUS:
						propGrid.Calculus = pNote.ValueDisplayString;
						break;
					case NoteType.STAIN:
						propGrid.Stain = pNote.ValueDisplayString;
						break;
				}
			}
			// Hands the same edited object back to the grid so it shows the values set on it
			// above.
			propertyGrid1.SelectedObject = propGrid;

			// Periodontal case type; -1 means the template has none, and the current one stays.
			if (data.CaseTypeSel != -1)
				PeriodontalCaseComboBox.SelectedIndex = data.CaseTypeSel;

			// Patient Status
			foreach (int i in new System.Collections.ArrayList(PatientStatusListBox.CheckedIndices))
			{
				// CheckedIndices is copied into an ArrayList first, because unchecking changes
				// that collection while it is being walked.
				PatientStatusListBox.SetItemChecked(i, false);
			}


			// Perio Status
			foreach (int i in new System.Collections.ArrayList(PerioStatusListBox.CheckedIndices))
			{
				PerioStatusListBox.SetItemChecked(i, false);
			}

			// Set the appropriate checkboxes
			for (int i=0; i<data.PatientStatusSelections.Count; i++)
			{
				// FindStringExact turns the stored text back into an item index, e.g. "Juvenile"
				// gives 1.
				PatientStatusListBox.SetItemChecked(PatientStatusListBox.FindStringExact((string)data.PatientStatusSelections[i]), true);
			}		
			for (int i=0; i<data.PerioStatusSelections.Count; i++)
			{
				PerioStatusListBox.SetItemChecked(PerioStatusListBox.FindStringExact((string)data.PerioStatusSelections[i]), true);
			}
		}

		private void  propertyGrid1_PropertyValueChanged(Object s, PropertyValueChangedEventArgs e)
		{
			SetThemeModifiedBit();
		}

		private void PeriodontalCaseComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Skipped during construction, when toolTip1 does not exist yet.
			if (!initDialogInProgress)
			{
				SetThemeModifiedBit();
				// The tooltip shows the full case text, since the list's dropdown (325) is wider
				// than the box (296).
				toolTip1.SetToolTip(this.PeriodontalCaseComboBox, PeriodontalCaseComboBox.SelectedItem.ToString());
			}
		}

		private void PatientStatusListBox_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			SetThemeModifiedBit();
		}

		private void PerioStatusListBox_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			SetThemeModifiedBit();
		}

		public override void ApplyThemeToSettingManager(ITheme theme)
		{
			// Keeps the theme so GetStartupTheme and ExamTheme return it.
			_returnTheme = theme;
		}

		/// <summary>
		/// Hides the OK button and relabels the cancel button.
		/// </summary>
		/// <param name="btnText"></param>
		public void UseOnlyCancelBtnOnDlg(String btnText)
		{
			// hide and disable the OK button
			this.OKButton.Visible = false;
			this.OKButton.Enabled = false;
	
			// Update the Cancel button
			this.cancelButton.Text = btnText;
		}

		private void PeriodontalCaseComboBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Marking every key press handled stops typed characters from changing the case
			// selection.
			e.Handled = true;
		}
	}
}
