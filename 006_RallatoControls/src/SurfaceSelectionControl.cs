/*
 * Builds a comma-separated list of tooth-surface codes in an upper-casing text box, either typed
 * directly or appended from the checkboxes when Add is pressed. A two-item option set decides
 * whether that text is read as one entry or split on commas into several. Changes to the option
 * set are raised as ProcPostOptionChanged. Checkbox and text changes are forwarded unchanged as
 * CheckedChangedEvent and SurfacesTextChangedEvent. The public ValidateSurfaceString first folds
 * any still-checked boxes into the text, then checks each entry and shows a message box on the
 * first failure.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using Rallato.Controls;

namespace Rallato.Controls
{
	public delegate void ProcPostOptionEventHandler(Object sender, ProcPostingOptionChangedEventArgs procOption);

	public class SurfaceSelectionControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private UltraTextEditor surfaceTextBox;
		public System.Windows.Forms.CheckBox MesialCheckEditor;
		public System.Windows.Forms.CheckBox IncisalCheckEditor;
		public System.Windows.Forms.CheckBox DistalCheckEditor;
		public System.Windows.Forms.CheckBox LingualCheckEditor;
		public System.Windows.Forms.CheckBox FacialCheckEditor;
		public System.Windows.Forms.CheckBox ClassFiveCheckEditor;
		private Infragistics.Win.Misc.UltraButton AddButton;
		/// <summary>
		/// Returned by the ShowProcPostingOptions getter and written only by its setter, so it
		/// reads true until that setter runs.
		/// </summary>
		private bool m_ShowPostingOptions = true;
		private Infragistics.Win.Misc.UltraGroupBox SurfacesGroupBox;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet ProcPostOptionSet;
		private bool m_UseIncisorSurfaces;
		/// <summary>
		/// Zero means the narrow text-box width has not been captured yet; ShowProcPostingOptions
		/// captures it on its first set.
		/// </summary>
		private int m_SurfaceTextBoxSmallWidth;

		public event ProcPostOptionEventHandler ProcPostOptionChanged;
		public event System.EventHandler CheckedChangedEvent;
		public event System.EventHandler SurfacesTextChangedEvent;

		public SurfaceSelectionControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Surrounding spaces and trailing commas are removed, so " MOD,DO, " reads as "MOD,DO".
		/// </summary>
		public string SurfacesString
		{
			get
			{
				string surfaces = surfaceTextBox.Text.Trim();
				return surfaces.TrimEnd(',');
			}
			set
			{
				surfaceTextBox.Text = value;
			}
		}

		/// <summary>
		/// With option index 0 this returns SurfacesString as a one-element array. Otherwise it
		/// splits on commas, trims each piece and drops blank ones, so "MO, ,D," gives {"MO","D"}.
		/// It never returns an empty array.
		/// </summary>
		public string[] SurfacesStrings
		{
			get
			{
				if (ProcPostOptionSet.CheckedIndex==0)
				{
					string surfaceString = surfaceTextBox.Text.Trim();
					string[] surfaceStringArray = new string[]{surfaceString.TrimEnd(',')};
					return surfaceStringArray;
				}
				else
				{
					string surfaces = surfaceTextBox.Text;
					string[] surfacesArray = surfaces.Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);
					// Text such as ",," splits into nothing, so a single empty entry is
					// substituted and validation still reports that no surface was chosen.
					if (surfacesArray.Length == 0)
					{
						surfacesArray = new string[]{""};
					}
					else
					{
					
						ArrayList tempArray = new ArrayList(surfacesArray.Length);
						for (int i=0; i<surfacesArray.Length;i++)
						{
							surfacesArray[i] = surfacesArray[i].Trim();
							if (surfacesArray[i].Length > 0)
								tempArray.Add(surfacesArray[i]);
						}
						// Pieces made only of spaces survive RemoveEmptyEntries and are dropped
						// here after trimming.
						if (tempArray.Count == 0)
						{
							surfacesArray = new string[]{""};
						}
						else
						{
							surfacesArray = (string[]) tempArray.ToArray(typeof(string));
						}
					}
					return surfacesArray;
				}
			}
		}
		public bool UseIncisorSurfaces
		{
			get { return m_UseIncisorSurfaces; }
			set { m_UseIncisorSurfaces = value; }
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
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			this.AddButton = new Infragistics.Win.Misc.UltraButton();
			this.surfaceTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.MesialCheckEditor = new System.Windows.Forms.CheckBox();
			this.IncisalCheckEditor = new System.Windows.Forms.CheckBox();
			this.DistalCheckEditor = new System.Windows.Forms.CheckBox();
			this.LingualCheckEditor = new System.Windows.Forms.CheckBox();
			this.FacialCheckEditor = new System.Windows.Forms.CheckBox();
			this.ClassFiveCheckEditor = new System.Windows.Forms.CheckBox();
			this.SurfacesGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
			this.ProcPostOptionSet = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			((System.ComponentModel.ISupportInitialize)(this.surfaceTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SurfacesGroupBox)).BeginInit();
			this.SurfacesGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ProcPostOptionSet)).BeginInit();
			this.SuspendLayout();
			// 
			// AddButton
			// 
			this.AddButton.Location = new System.Drawing.Point(4, 120);
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(98, 23);
			this.AddButton.TabIndex = 6;
			this.AddButton.Text = "&Add";
			this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
			// 
			// surfaceTextBox
			// 
			this.surfaceTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.surfaceTextBox.Location = new System.Drawing.Point(4, 23);
			this.surfaceTextBox.MaxLength = 19;
			this.surfaceTextBox.Name = "surfaceTextBox";
			this.surfaceTextBox.Size = new System.Drawing.Size(84, 21);
			this.surfaceTextBox.TabIndex = 0;
			this.surfaceTextBox.TextChanged += new System.EventHandler(this.surfaceTextBox_TextChanged);
			// 
			// MesialCheckEditor
			// 
			this.MesialCheckEditor.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.MesialCheckEditor.Location = new System.Drawing.Point(4, -3);
			this.MesialCheckEditor.Name = "MesialCheckEditor";
			this.MesialCheckEditor.Size = new System.Drawing.Size(120, 20);
			this.MesialCheckEditor.TabIndex = 0;
			this.MesialCheckEditor.Text = "&Mesial";
			this.MesialCheckEditor.CheckedChanged += new System.EventHandler(this.CheckChanged);
			// 
			// IncisalCheckEditor
			// 
			this.IncisalCheckEditor.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.IncisalCheckEditor.Location = new System.Drawing.Point(4, 17);
			this.IncisalCheckEditor.Name = "IncisalCheckEditor";
			this.IncisalCheckEditor.Size = new System.Drawing.Size(120, 20);
			this.IncisalCheckEditor.TabIndex = 1;
			this.IncisalCheckEditor.Text = "&Incisal/Occlusal";
			this.IncisalCheckEditor.CheckedChanged += new System.EventHandler(this.CheckChanged);
			// 
			// DistalCheckEditor
			// 
			this.DistalCheckEditor.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DistalCheckEditor.Location = new System.Drawing.Point(4, 37);
			this.DistalCheckEditor.Name = "DistalCheckEditor";
			this.DistalCheckEditor.Size = new System.Drawing.Size(120, 20);
			this.DistalCheckEditor.TabIndex = 2;
			this.DistalCheckEditor.Text = "&Distal";
			this.DistalCheckEditor.CheckedChanged += new System.EventHandler(this.CheckChanged);
			// 
			// LingualCheckEditor
			// 
			this.LingualCheckEditor.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.LingualCheckEditor.Location = new System.Drawing.Point(4, 57);
			this.LingualCheckEditor.Name = "LingualCheckEditor";
			this.LingualCheckEditor.Size = new System.Drawing.Size(120, 20);
			this.LingualCheckEditor.TabIndex = 3;
			this.LingualCheckEditor.Text = "&Lingual";
			this.LingualCheckEditor.CheckedChanged += new System.EventHandler(this.CheckChanged);
			// 
			// FacialCheckEditor
			// 
			this.FacialCheckEditor.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FacialCheckEditor.Location = new System.Drawing.Point(4, 77);
			this.FacialCheckEditor.Name = "FacialCheckEditor";
			this.FacialCheckEditor.Size = new System.Drawing.Size(120, 20);
			this.FacialCheckEditor.TabIndex = 4;
			this.FacialCheckEditor.Text = "&Facial/Buccal";
			this.FacialCheckEditor.CheckedChanged += new System.EventHandler(this.CheckChanged);
			// 
			// ClassFiveCheckEditor
			// 
			this.ClassFiveCheckEditor.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ClassFiveCheckEditor.Location = new System.Drawing.Point(4, 97);
			this.ClassFiveCheckEditor.Name = "ClassFiveCheckEditor";
			this.ClassFiveCheckEditor.Size = new System.Drawing.Size(120, 20);
			this.ClassFiveCheckEditor.TabIndex = 5;
			this.ClassFiveCheckEditor.Text = "&Class Five";
			this.ClassFiveCheckEditor.CheckedChanged += new System.EventHandler(this.CheckChanged);
			// 
			// SurfacesGroupBox
			// 
			this.SurfacesGroupBox.Controls.Add(this.ProcPostOptionSet);
			this.SurfacesGroupBox.Controls.Add(this.surfaceTextBox);
			this.SurfacesGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.SurfacesGroupBox.Location = new System.Drawing.Point(0, 143);
			this.SurfacesGroupBox.Name = "SurfacesGroupBox";
			this.SurfacesGroupBox.Size = new System.Drawing.Size(208, 56);
			this.SurfacesGroupBox.TabIndex = 7;
			this.SurfacesGroupBox.Text = "&Surfaces";
			// 
			// ProcPostOptionSet
			// 
			this.ProcPostOptionSet.BackColor = System.Drawing.Color.Transparent;
			this.ProcPostOptionSet.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.ProcPostOptionSet.CheckedIndex = 0;
			valueListItem1.DataValue = "Default Item";
			valueListItem1.DisplayText = "For &One Procedure";
			valueListItem2.DataValue = "ValueListItem1";
			valueListItem2.DisplayText = "For Sepa&rate Proc.";
			this.ProcPostOptionSet.Items.AddRange(new Infragistics.Win.ValueListItem[] {
																							valueListItem1,
																							valueListItem2});
			this.ProcPostOptionSet.ItemSpacingVertical = 3;
			this.ProcPostOptionSet.Location = new System.Drawing.Point(94, 16);
			this.ProcPostOptionSet.Name = "ProcPostOptionSet";
			this.ProcPostOptionSet.Size = new System.Drawing.Size(116, 37);
			this.ProcPostOptionSet.TabIndex = 1;
			this.ProcPostOptionSet.Text = "For &One Procedure";
			this.ProcPostOptionSet.UseMnemonics = true;
			this.ProcPostOptionSet.ValueChanged += new System.EventHandler(this.ProcPostOptionSet_ValueChanged);
			// 
			// SurfaceSelectionControl
			// 
			this.Controls.Add(this.SurfacesGroupBox);
			this.Controls.Add(this.ClassFiveCheckEditor);
			this.Controls.Add(this.FacialCheckEditor);
			this.Controls.Add(this.LingualCheckEditor);
			this.Controls.Add(this.DistalCheckEditor);
			this.Controls.Add(this.IncisalCheckEditor);
			this.Controls.Add(this.MesialCheckEditor);
			this.Controls.Add(this.AddButton);
			this.Name = "SurfaceSelectionControl";
			this.Size = new System.Drawing.Size(208, 199);
			((System.ComponentModel.ISupportInitialize)(this.surfaceTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SurfacesGroupBox)).EndInit();
			this.SurfacesGroupBox.ResumeLayout(false);
			this.SurfacesGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ProcPostOptionSet)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void CheckChanged(object sender, System.EventArgs e)
		{
			if (CheckedChangedEvent != null)
				CheckedChangedEvent(sender, e); //forward to parent form
		}

		protected virtual void OnProcOptionChanged(ProcPostingOptionChangedEventArgs e)
		{
			if(ProcPostOptionChanged != null)
				ProcPostOptionChanged(this,e);  // bubble up to parent
		}

		public bool ShowProcPostingOptions
		{
			get
			{
				return m_ShowPostingOptions;
			}
			set
			{
				// The width is captured before any resize so that showing the options again
				// restores the original narrow width.
				if (m_SurfaceTextBoxSmallWidth == 0)
				{
					m_SurfaceTextBoxSmallWidth = surfaceTextBox.Width;
				}

				if (value)
				{
					ProcPostOptionSet.Enabled = true;
					ProcPostOptionSet.Visible = true;
					surfaceTextBox.Width = m_SurfaceTextBoxSmallWidth;
				}
				else
				{
					// Hiding the options forces index 0, so ProcedurePostingOption and
					// SurfacesStrings fall back to single-procedure behaviour.
					ProcPostOptionSet.CheckedIndex = 0;
					ProcPostOptionSet.Enabled = false;
					ProcPostOptionSet.Visible = false;
					// The box widens to fill the group box, using its left offset as the margin on
					// both sides: 208 - 2*4 = 200.
					int spacing = surfaceTextBox.Location.X;
					surfaceTextBox.Width = (SurfacesGroupBox.Width) - (spacing * 2);
				}
				// Cache current state
				m_ShowPostingOptions = value;
			}
		}

		
		/// <summary>
		/// Any index other than 0 reads as MultipleProcsPost; the setter writes index 1 or 0.
		/// </summary>
		public ProcPostingOption ProcedurePostingOption
		{
			get
			{
				if (ProcPostOptionSet.CheckedIndex != 0)
				{
					return ProcPostingOption.MultipleProcsPost;
				}
				else
				{
					return ProcPostingOption.SingleProcPost;
				}
			}
			set
			{
				if (ProcPostingOption.MultipleProcsPost == value)
				{
					ProcPostOptionSet.CheckedIndex = 1;
				}
				else
				{
					ProcPostOptionSet.CheckedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Letters are appended in the fixed order M, I/O, D, L, F/B, 5, so
		/// Mesial+Incisal/Occlusal+Distal with molar codes gives "MOD".
		/// </summary>
		public void AddSelectedSurfacesToString()
		{
			string tempString = "";
			if (MesialCheckEditor.Checked)
			{
				tempString += "M";
			}
			if (IncisalCheckEditor.Checked && m_UseIncisorSurfaces)
			{
				tempString += "I";
			}
			if (IncisalCheckEditor.Checked && !m_UseIncisorSurfaces)
			{
				tempString += "O";
			}
			if (DistalCheckEditor.Checked)
			{
				tempString += "D";
			}
			if (LingualCheckEditor.Checked)
			{
				tempString += "L";
			}
			if (FacialCheckEditor.Checked && m_UseIncisorSurfaces)
			{
				tempString += "F";
			}
			if (FacialCheckEditor.Checked && !m_UseIncisorSurfaces)
			{
				tempString += "B";
			}
			if (ClassFiveCheckEditor.Checked)
			{
				tempString += "5";
			}

			if (tempString.Length > 0)
			{
				// Swap a leading OD to DO
				if (tempString.Length > 1)
				{
					// With only Occlusal and Distal checked the fixed order yields "OD", which
					// becomes "DO"; "ODL" becomes "DOL".
					if (tempString.Substring(0,2) == "OD")
					{
						tempString = "DO" + tempString.Substring(2);
					}
				}
				tempString += ",";
				// The group plus its comma is appended only if the total stays below the text
				// box's MaxLength of 19. A 15-character text plus "MOD," (4) makes 19, so that
				// group is dropped without a message.
				if (surfaceTextBox.Text.Length + tempString.Length < 19)
				{
					surfaceTextBox.Text += tempString;
				}
			}
			// The boxes are cleared even when the length check rejected the group.
			MesialCheckEditor.Checked = false;
			IncisalCheckEditor.Checked = false;
			DistalCheckEditor.Checked = false;
			LingualCheckEditor.Checked = false;
			FacialCheckEditor.Checked = false;
			ClassFiveCheckEditor.Checked = false;
		}

		private void AddButton_Click(object sender, System.EventArgs e)
		{
			AddSelectedSurfacesToString();
		}

		private void surfaceTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (SurfacesTextChangedEvent != null)
				SurfacesTextChangedEvent(sender, e); //forward to parent form
		}

		/// <summary>
		/// Returns the index of the first character of SearchString missing from SetString, or -1
		/// when all are present, which includes an empty SearchString. The match is case-sensitive.
		/// </summary>
		private int FindFirstCharNotInSet(string SearchString, string SetString)
		{
			int i = 0;
			foreach (char achar in SearchString.ToCharArray())
			{
				int at = SetString.IndexOf(achar);
				if (at == -1)
				{
					return i;
				}

				++i;
			}

			return -1;
		}

		/// <summary>
		/// In the first pass, any character outside the surface letters, comma and space fails. In
		/// the second pass, at least one character other than '5', comma or space is required, so
		/// "5," and "" both fail. Each failure shows a message and puts focus back in the text box.
		/// </summary>
		private bool ValidateSurfaceString(string surfString)
		{
			string totalValidString = "MOIDLPFB5, ";
			string validString = "5, ";

			// Check that all characters in string are valid M, O, I, D, L, P, F, B, 5, comma and space.
			int at = FindFirstCharNotInSet(surfString, totalValidString);
			if (at != -1)
			{
				RallatoMessageBox.Show (this, "Invalid surface entry.", "Pelnero Dental Systems");
				surfaceTextBox.Select();
				return false;
			}

			// Check that surfaceString contains at least one more character in a valid position, other than a comma or space.
			at = FindFirstCharNotInSet(surfString, validString);
			if (at == -1)
			{
				RallatoMessageBox.Show (this, "A surface(s) must be selected for this procedure.", "Pelnero Dental Systems");
				surfaceTextBox.Select();
				return false;
			}

			return true;
		}

		public bool ValidateSurfaceString()
		{
			// Boxes that are checked but not yet added are included before checking. In separate
			// mode validation stops at the first bad entry, so only one message is shown.
			AddSelectedSurfacesToString();
			if (ProcedurePostingOption == ProcPostingOption.SingleProcPost)
			{
				return ValidateSurfaceString(SurfacesString);
			}
			else
			{
				string[] surfacesArray = SurfacesStrings;
				foreach (string aSurface in surfacesArray)
				{
					if (!ValidateSurfaceString(aSurface))
					{
						 return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Maps the checked index to the enum exactly as the ProcedurePostingOption getter does.
		/// </summary>
		private void ProcPostOptionSet_ValueChanged(object sender, System.EventArgs e)
		{
			if (ProcPostOptionSet.CheckedIndex == 0)
			{
				this.OnProcOptionChanged (new ProcPostingOptionChangedEventArgs( 
					ProcPostingOption.SingleProcPost));
			}
			else
			{
				this.OnProcOptionChanged (new ProcPostingOptionChangedEventArgs( 
					ProcPostingOption.MultipleProcsPost));
			}
		}

	
		
	}

	/// <summary>
	/// Carries the newly selected option to ProcPostOptionChanged handlers; the control does not
	/// read the value back after raising the event.
	/// </summary>
	public class ProcPostingOptionChangedEventArgs:EventArgs
	{
		private ProcPostingOption m_ProcOption;

		public ProcPostingOptionChangedEventArgs(ProcPostingOption option)
		{
			m_ProcOption = option;
		}

		public ProcPostingOption ProcOption
		{
			get { return m_ProcOption; }
			set {m_ProcOption = value;}
		}
	}
}
