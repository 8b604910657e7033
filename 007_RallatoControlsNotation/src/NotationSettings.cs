/*
 * Dialog that lets the user edit five stored pen or highlighter presets, with the mode chosen by
 * the title passed to the constructor. The constructor fills the active preset array with
 * placeholder objects, ReadInkSettings then overwrites them from stored comma-separated strings or
 * hard-coded colors, and the list box shows one description per preset. Selecting a list item
 * loads that preset into the two combos and the color picker, and editing those writes back into
 * the same preset and rewrites its list text. OK persists the presets plus three current-selection
 * values through RegFuncs and closes, while Cancel only closes. Only one of penDefaults and
 * highlighterDefaults is filled per instance, so every method branches on penOptionsSelected.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;



using Microsoft.Ink;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

using System.Security.Permissions;


using Rallato.Shared.Nondb;

namespace Rallato.Controls.Notation
{
	public class NotationSettings : System.Windows.Forms.Form
	{
		public string TitleString
		{
			get { return m_titleString; }
			set { m_titleString = value; }
		}

		/// <summary>
		/// Five presets per kind; this sizes both preset arrays and both key arrays, and every
		/// read, write and list-building loop runs over slots 0 to 4.
		/// </summary>
		const int numberOfDefaults = 5;
		/// <summary>
		/// Matches the four items added to ultraComboEditor1, so a combo index doubles as a
		/// penThickness index and as a stored ThicknessPos.
		/// </summary>
		const int numberOfPenThickness = 4;
		const int numberOfPenTips = 2;

		private UltraLabel ultraLabel1;
		private UltraLabel ultraLabel2;
		private UltraLabel ultraLabel3;
		private UltraComboEditor ultraComboEditor1;
		private UltraComboEditor ultraComboEditor2;
		private UltraColorPicker ultraColorPicker1;
		private string m_titleString;
		private int m_CurrentlySelectedPen;
		private int m_CurrentlySelectedHighlighter;
		private int m_CurrentlySelectedEraser;
		private UltraButton ultraButton1;
		private UltraButton ultraButton2;
		/// <summary>
		/// True only when the title was exactly "Pen Settings"; decides which preset array and
		/// which key set every method uses.
		/// </summary>
		private bool penOptionsSelected;
		private ListBox listBox1;
		private UltraLabel ultraLabel4;
		private bool saveAsDefault;

		/// <summary>
		/// Only the array for the active mode is filled; the other keeps five null slots, so
		/// touching it from the wrong mode throws NullReferenceException.
		/// </summary>
		private InkSettingsDefaults[] penDefaults = new InkSettingsDefaults[numberOfDefaults];
		private InkSettingsDefaults[] highlighterDefaults = new InkSettingsDefaults[numberOfDefaults];

		/// <summary>
		/// Storage keys, one per slot; key i always pairs with preset i in penDefaults, and the
		/// same holds for the highlight keys.
		/// </summary>
		private string[] inkPenDefinitions = new string[numberOfDefaults];
		private string[] inkHighlightDefinitions = new string[numberOfDefaults];

		/// <summary>
		/// Lookup tables that CreateDescription indexes directly by thickness or tip number to get
		/// display text.
		/// </summary>
		private InkSettings[] penThickness = new InkSettings[numberOfPenThickness];
		private InkSettings[] penTips = new InkSettings[numberOfPenTips];

		public NotationSettings(string titleString)
		{
			// CompareTo returns 0 only for an equal string, so any other title, such as
			// "Highlighter Settings", selects highlighter mode; a null title throws
			// NullReferenceException here.
			if(titleString.CompareTo("Pen Settings") ==0)
				penOptionsSelected = true;

			TitleString = titleString;

			// Must run before the combo and list setup below, because it creates those controls.
			InitializeComponent();

			// Item order must match penThickness positions 0 to 3, because the selected index is
			// stored directly as ThicknessPos.
			ultraComboEditor1.Items.Clear();
			ultraComboEditor1.Items.Add("Fine");
			ultraComboEditor1.Items.Add("Medium");
			ultraComboEditor1.Items.Add("Thick");
			ultraComboEditor1.Items.Add("Marker");

			ultraComboEditor2.Items.Clear();
			ultraComboEditor2.Items.Add("Point");
			ultraComboEditor2.Items.Add("Chisel");

			// This sets up the default settings for the pen settings/ highlighter settings
			if(penOptionsSelected)
			{
				// Placeholder objects; ReadInkSettings writes into these existing instances rather
				// than creating new ones, so they must exist first or it throws
				// NullReferenceException.
				penDefaults[0] = new InkSettingsDefaults(0, (byte)0, (byte)0);
				penDefaults[1] = new InkSettingsDefaults(0, (byte)1, (byte)0);
				penDefaults[2] = new InkSettingsDefaults(0, (byte)2, (byte)0);
				penDefaults[3] = new InkSettingsDefaults(0, (byte)3, (byte)0);
				penDefaults[4] = new InkSettingsDefaults(0, (byte)3, (byte)1);
				// Set after InitializeComponent, so this replaces the "Notation Settings" caption
				// assigned there.
				this.Text = "Pen Settings";
			}
			else
			{
				highlighterDefaults[0] = new InkSettingsDefaults(0,(byte)0, (byte)0);
				highlighterDefaults[1] = new InkSettingsDefaults(0,(byte)1, (byte)0);
				highlighterDefaults[2] = new InkSettingsDefaults(0,(byte)2, (byte)0);
				highlighterDefaults[3] = new InkSettingsDefaults(0, (byte)3, (byte)0);
				highlighterDefaults[4] = new InkSettingsDefaults(0, (byte)3, (byte)1);
				this.Text = "Highlighter Settings";
			}

			inkPenDefinitions[0] = "INKPENDEF1";
			inkPenDefinitions[1] = "INKPENDEF2";
			inkPenDefinitions[2] = "INKPENDEF3";
			inkPenDefinitions[3] = "INKPENDEF4";
			inkPenDefinitions[4] = "INKPENDEF5";

			inkHighlightDefinitions[0] = "INKHLDEF1";
			inkHighlightDefinitions[1] = "INKHLDEF2";
			inkHighlightDefinitions[2] = "INKHLDEF3";
			inkHighlightDefinitions[3] = "INKHLDEF4";
			inkHighlightDefinitions[4] = "INKHLDEF5";

			penThickness[0] = new InkSettings("Fine", 0);
			penThickness[1] = new InkSettings("Medium", 1);
			penThickness[2] = new InkSettings("Thick", 2);
			penThickness[3] = new InkSettings("Marker", 3);

			penTips[0] = new InkSettings("Point", 0);
			penTips[1] = new InkSettings("Chisel", 0);

			// Replaces each placeholder's values with stored settings or hard-coded presets.
			ReadInkSettings();

			// Adds entries in slot order, so list index equals preset array index for every later
			// lookup.
			for(int i=0; i<numberOfDefaults; i++)
			{
				if(penOptionsSelected)
				{
					listBox1.Items.Add(this.CreateDescription(penDefaults[i].ThicknessPos,penDefaults[i].TipPos));
				}
				else
				{
					listBox1.Items.Add(this.CreateDescription(highlighterDefaults[i].ThicknessPos,highlighterDefaults[i].TipPos));
				}
			}

			// Selecting item 0 raises listBox1_SelectedIndexChanged, which loads preset 0 into the
			// editors.
			listBox1.SelectedIndex = 0;
			
			if(penOptionsSelected)
			{
				ultraComboEditor1.SelectedIndex = (int)penDefaults[0].ThicknessPos;
				ultraComboEditor2.SelectedIndex = (int)penDefaults[0].TipPos;
				ultraColorPicker1.ColorWin32 = penDefaults[0].Color;
			}
			else
			{
				ultraComboEditor1.SelectedIndex = (int)highlighterDefaults[0].ThicknessPos;
				ultraComboEditor2.SelectedIndex = (int)highlighterDefaults[0].TipPos;
				ultraColorPicker1.ColorWin32 = highlighterDefaults[0].Color;
			}
			listBox1.SelectedIndex = 0;
		}

		public bool WriteInkSettings()
		{
			if (penOptionsSelected)
				WritePenSettings();
			else
				WriteHighlighterSettings();
			
			RegFuncs.WriteAppSettings("NOTATION", "CurSelPen", m_CurrentlySelectedPen);
			RegFuncs.WriteAppSettings("NOTATION", "CurSelHL", m_CurrentlySelectedHighlighter);
			RegFuncs.WriteAppSettings("NOTATION", "CurSelEraser", m_CurrentlySelectedEraser);
			return true;
		}

		/// <summary>
		/// Serializes each preset as "color,thickness,tip" in decimal, e.g. a red Fine Point preset
		/// gives "255,0,0"; ReadPenSettings parses exactly this format.
		/// </summary>
		public void WritePenSettings()
		{
			for(int i=0; i<numberOfDefaults; i++)
			{
				string color, pens, pen_tip, line;
					
					// Concatenating with "" turns each number into its ToString text.
					color = "" + penDefaults[i].Color;
					pens = "" + penDefaults[i].ThicknessPos;
					pen_tip = "" + penDefaults[i].TipPos;

				line = color+ "," +  pens + "," + pen_tip;
				RegFuncs.WriteAppSettings("NOTATION",inkPenDefinitions[i].ToString(), line);
			}
		}

		/// <summary>
		/// Same format and rules as WritePenSettings, but stored under the highlight keys.
		/// </summary>
		public void WriteHighlighterSettings()
		{
			for(int i=0; i<numberOfDefaults; i++)
			{
				string color, pens, pen_tip, line;
					
					color = "" + highlighterDefaults[i].Color;
					pens = "" + highlighterDefaults[i].ThicknessPos;
					pen_tip = "" + highlighterDefaults[i].TipPos;

				line = color+ "," +  pens + "," + pen_tip;
				RegFuncs.WriteAppSettings("NOTATION",inkHighlightDefinitions[i].ToString(), line);
			}
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
		
		}

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void label3_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Creates, positions and wires the controls; ultraButton2 is both CancelButton and
		/// DialogResult.Cancel, so Escape closes the dialog through cancelbutton_click.
		/// </summary>
		private void InitializeComponent()
		{
			this.ultraColorPicker1 = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraComboEditor1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraComboEditor2 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
			this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.ultraColorPicker1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor2)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraColorPicker1
			// 
			this.ultraColorPicker1.Location = new System.Drawing.Point(16, 168);
			this.ultraColorPicker1.Name = "ultraColorPicker1";
			this.ultraColorPicker1.Size = new System.Drawing.Size(144, 24);
			this.ultraColorPicker1.TabIndex = 7;
			this.ultraColorPicker1.Text = "Control";
			this.ultraColorPicker1.ColorOleChanged += new System.EventHandler(this.ultraColorPicker1_ColorOleChanged);
			this.ultraColorPicker1.ColorWin32Changed += new System.EventHandler(this.ultraColorPicker1_ColorWin32Changed);
			this.ultraColorPicker1.ColorHtmlChanged += new System.EventHandler(this.ultraColorPicker1_ColorHtmlChanged);
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(16, 144);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(96, 16);
			this.ultraLabel1.TabIndex = 9;
			this.ultraLabel1.Text = "Color:";
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Location = new System.Drawing.Point(184, 144);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(100, 16);
			this.ultraLabel2.TabIndex = 10;
			this.ultraLabel2.Text = "Thickness:";
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.Location = new System.Drawing.Point(336, 144);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(100, 24);
			this.ultraLabel3.TabIndex = 11;
			this.ultraLabel3.Text = "Tip Style:";
			// 
			// ultraComboEditor1
			// 
			this.ultraComboEditor1.Location = new System.Drawing.Point(184, 168);
			this.ultraComboEditor1.Name = "ultraComboEditor1";
			this.ultraComboEditor1.Size = new System.Drawing.Size(128, 24);
			this.ultraComboEditor1.TabIndex = 12;
			this.ultraComboEditor1.ValueChanged += new System.EventHandler(this.ultraComboEditor1_ValueChanged);
			// 
			// ultraComboEditor2
			// 
			this.ultraComboEditor2.Location = new System.Drawing.Point(336, 168);
			this.ultraComboEditor2.Name = "ultraComboEditor2";
			this.ultraComboEditor2.Size = new System.Drawing.Size(112, 24);
			this.ultraComboEditor2.TabIndex = 13;
			this.ultraComboEditor2.ValueChanged += new System.EventHandler(this.ultraComboEditor2_ValueChanged);
			// 
			// ultraButton1
			// 
			this.ultraButton1.Location = new System.Drawing.Point(288, 208);
			this.ultraButton1.Name = "ultraButton1";
			this.ultraButton1.Size = new System.Drawing.Size(74, 23);
			this.ultraButton1.TabIndex = 14;
			this.ultraButton1.Text = "OK";
			this.ultraButton1.Click += new System.EventHandler(this.okbutton_click);
			// 
			// ultraButton2
			// 
			this.ultraButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ultraButton2.Location = new System.Drawing.Point(376, 208);
			this.ultraButton2.Name = "ultraButton2";
			this.ultraButton2.TabIndex = 15;
			this.ultraButton2.Text = "Cancel";
			this.ultraButton2.Click += new System.EventHandler(this.cancelbutton_click);

			// 
			// listBox1
			// 
			this.listBox1.ItemHeight = 16;
			this.listBox1.Location = new System.Drawing.Point(16, 32);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(392, 84);
			this.listBox1.TabIndex = 16;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// ultraLabel4
			// 
			this.ultraLabel4.Location = new System.Drawing.Point(16, 8);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(96, 16);
			this.ultraLabel4.TabIndex = 17;
			this.ultraLabel4.Text = "Current Pens:";
			// 
			// NotationSettings
			// 
			this.AcceptButton = this.ultraButton1;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.CancelButton = this.ultraButton2;
			this.ClientSize = new System.Drawing.Size(457, 249);
			this.ControlBox = false;
			this.Controls.Add(this.ultraLabel4);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.ultraButton2);
			this.Controls.Add(this.ultraButton1);
			this.Controls.Add(this.ultraComboEditor2);
			this.Controls.Add(this.ultraComboEditor1);
			this.Controls.Add(this.ultraLabel3);
			this.Controls.Add(this.ultraLabel2);
			this.Controls.Add(this.ultraLabel1);
			this.Controls.Add(this.ultraColorPicker1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NotationSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Notation Settings";
			this.Load += new System.EventHandler(this.NotationSettings_Load);
			((System.ComponentModel.ISupportInitialize)(this.ultraColorPicker1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor2)).EndInit();
			this.ResumeLayout(false);

		}

		private void NotationSettings_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Fills only the active mode's presets and returns true whatever was found.
		/// </summary>
		public bool ReadInkSettings()
		{
			if (penOptionsSelected)
				ReadPenSettings();
			else
				ReadHighlighterSettings();
			
			return true;
		}

		/// <summary>
		/// For each slot, parses a stored line longer than one character, otherwise applies that
		/// slot's hard-coded preset.
		/// </summary>
		public bool ReadPenSettings()
		{
			for(int i=0; i<numberOfDefaults; i++)
			{
				// A one-character result, such as the "0" given as the third argument, fails the
				// length test below and takes the hard-coded branch.
				string line = RegFuncs.GetAppSettingsString("NOTATION",inkPenDefinitions[i].ToString(), "0");

				// The shortest valid line, "0,0,0", has five characters, so any value of length 0
				// or 1 counts as unset.
				if(line.Length > 1)
				{
					char []delimiters = {','};
					// A limit of 3 keeps any further commas inside the third part, so "1,2,3,4"
					// gives a tip of "3,4", which Convert.ToByte rejects with FormatException.
					string []values = line.Split(delimiters,3);
					// Fewer than three parts, e.g. "12,3", leaves this preset at its placeholder
					// values: color 0 and the constructor's positions.
					if(values.Length == 3)
					{
						// Convert throws FormatException on non-numbers and Convert.ToByte throws
						// OverflowException above 255; nothing here catches either.
						penDefaults[i].Color = Convert.ToInt32(values[0]);
						penDefaults[i].ThicknessPos = Convert.ToByte(values[1]);
						penDefaults[i].TipPos = Convert.ToByte(values[2]);
					}
				}
				else
				{
					// Hard-coded presets repeat the constructor's positions and add colors; slot 4
					// uses thickness 3 with tip 1, shown as "Marker Chisel".
					switch(i)
					{
						case 0:
							// ColorTranslator.ToWin32 packs colors as 0x00BBGGRR, so red becomes
							// 255.
							penDefaults[i].Color = ColorTranslator.ToWin32(Color.Red); ;
							penDefaults[i].ThicknessPos = (byte)0;
							penDefaults[i].TipPos = (byte)0;
							break;
						case 1:
							penDefaults[i].Color = ColorTranslator.ToWin32(Color.LimeGreen);
							penDefaults[i].ThicknessPos = (byte)1;
							penDefaults[i].TipPos = (byte)0;
							break;
						case 2:
							penDefaults[i].Color = ColorTranslator.ToWin32(Color.Blue);
							penDefaults[i].ThicknessPos = (byte)2;
							penDefaults[i].TipPos = (byte)0;
							break;
						case 3:
							penDefaults[i].Color = ColorTranslator.ToWin32(Color.DimGray);
							penDefaults[i].ThicknessPos = (byte)3;
							penDefaults[i].TipPos = (byte)0;
							break;
						case 4:
							penDefaults[i].Color = ColorTranslator.ToWin32(Color.Green);
							penDefaults[i].ThicknessPos = (byte)3;
							penDefaults[i].TipPos = (byte)1;
							break;
						default:
							penDefaults[i].Color = 255;
							penDefaults[i].ThicknessPos = (byte)0;
							penDefaults[i].TipPos = (byte)0;
							break;	
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Builds "&lt;thickness&gt; &lt;tip&gt;" text, e.g. (0,0) gives "Fine Point" and (3,1)
		/// gives "Marker Chisel".
		/// </summary>
		public string CreateDescription(byte thicknessPos,byte tipPos)
		{
			string strStatusPanelStatus = "";

			// Values 0 to 3 index penThickness; 4 and 5 are spelled "Marker" without a lookup, and
			// anything above 5 returns an empty string.
			if(thicknessPos <= 3)
			{
				strStatusPanelStatus = penThickness[thicknessPos].Description;
				strStatusPanelStatus += " ";

				// tipPos has no range check; a value above 1 throws IndexOutOfRangeException.
				strStatusPanelStatus += penTips[tipPos].Description;
			}
			else if(thicknessPos == 4 || thicknessPos == 5)
			{
				strStatusPanelStatus = "Marker";
				strStatusPanelStatus += " ";

				strStatusPanelStatus += penTips[tipPos].Description;
			}

			return strStatusPanelStatus;
		}

		/// <summary>
		/// Same parsing, length test and fallback rules as ReadPenSettings, but with highlight keys
		/// and highlighter colors.
		/// </summary>
		public bool ReadHighlighterSettings()
		{
			for(int i=0; i<numberOfDefaults; i++)
			{
				string line = RegFuncs.GetAppSettingsString("NOTATION",inkHighlightDefinitions[i].ToString(), "0");

				if(line.Length > 1)
				{
					char []delimiters = {','};
					string []values = line.Split(delimiters,3);
					if(values.Length == 3)
					{
						highlighterDefaults[i].Color = Convert.ToInt32(values[0]);
						highlighterDefaults[i].ThicknessPos = Convert.ToByte(values[1]);
						highlighterDefaults[i].TipPos = Convert.ToByte(values[2]);
					}
				}
				else
				{
					switch(i)
					{
						case 0:
							highlighterDefaults[i].Color = ColorTranslator.ToWin32(Color.Orange);
							highlighterDefaults[i].ThicknessPos = (byte)0;
							highlighterDefaults[i].TipPos = (byte)0;
							break;
						case 1:
							highlighterDefaults[i].Color = ColorTranslator.ToWin32(Color.Yellow);
							highlighterDefaults[i].ThicknessPos = (byte)1;
							highlighterDefaults[i].TipPos = (byte)0;
							break;
						case 2:
							highlighterDefaults[i].Color = ColorTranslator.ToWin32(Color.Green);
							highlighterDefaults[i].ThicknessPos = (byte)2;
							highlighterDefaults[i].TipPos = (byte)0;
							break;
						case 3:
							highlighterDefaults[i].Color = ColorTranslator.ToWin32(Color.Blue);
							highlighterDefaults[i].ThicknessPos = (byte)3;
							highlighterDefaults[i].TipPos = (byte)0;
							break;
						case 4:
							highlighterDefaults[i].Color = ColorTranslator.ToWin32(Color.Magenta);
							highlighterDefaults[i].ThicknessPos = (byte)3;
							highlighterDefaults[i].TipPos = (byte)1;
							break;
						default:
							highlighterDefaults[i].Color = 255;
							highlighterDefaults[i].ThicknessPos = (byte)0;
							highlighterDefaults[i].TipPos = (byte)0;
							break;	
					}
				}
			}
			return true;
		}


		/// <summary>
		/// Copies the selected preset into the three editors; an index of -1 (no selection) leaves
		/// them unchanged.
		/// </summary>
		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int index = listBox1.SelectedIndex;

			if(index >= 0)
			{
				if(penOptionsSelected)
				{
					// Detaching the combo handlers keeps updateListBoxSelections from running
					// after the first combo changes; it would otherwise save the new thickness
					// together with the previous preset's tip into this preset before the second
					// combo is set.
					this.ultraComboEditor1.ValueChanged -= new EventHandler(this.ultraComboEditor1_ValueChanged);
					this.ultraComboEditor2.ValueChanged -= new EventHandler(this.ultraComboEditor2_ValueChanged);
					ultraComboEditor1.SelectedIndex = (int)penDefaults[index].ThicknessPos;
					ultraComboEditor2.SelectedIndex = (int)penDefaults[index].TipPos;
					// Any color-changed handler this raises stores the same value back into this
					// preset, so the picker needs no detaching.
					ultraColorPicker1.ColorWin32 = penDefaults[index].Color;
					this.ultraComboEditor1.ValueChanged += new EventHandler(this.ultraComboEditor1_ValueChanged);
					this.ultraComboEditor2.ValueChanged += new EventHandler(this.ultraComboEditor2_ValueChanged);
				}
				else
				{
					this.ultraComboEditor1.ValueChanged -= new EventHandler(this.ultraComboEditor1_ValueChanged);
					this.ultraComboEditor2.ValueChanged -= new EventHandler(this.ultraComboEditor2_ValueChanged);
					ultraComboEditor1.SelectedIndex = (int)highlighterDefaults[index].ThicknessPos;
					ultraComboEditor2.SelectedIndex = (int)highlighterDefaults[index].TipPos;
					ultraColorPicker1.ColorWin32 = highlighterDefaults[index].Color;
					this.ultraComboEditor1.ValueChanged += new EventHandler(this.ultraComboEditor1_ValueChanged);
					this.ultraComboEditor2.ValueChanged += new EventHandler(this.ultraComboEditor2_ValueChanged);
				}
			}
		}

		private void DoNothingWhenChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Persists before closing, so storage ends up reflecting every edit made while the dialog
		/// was open.
		/// </summary>
		private void okbutton_click(object sender, System.EventArgs e)
		{
			WriteInkSettings();
			Close();
		}

		/// <summary>
		/// Edits live only in this form's arrays, so closing without writing leaves the stored
		/// settings as they were.
		/// </summary>
		private void cancelbutton_click(object sender, System.EventArgs e)
		{
			Close();
		}




		private void ultraComboEditor1_ValueChanged(object sender, System.EventArgs e)
		{
			updateListBoxSelections();
		}

		private void ultraComboEditor2_ValueChanged(object sender, System.EventArgs e)
		{
			updateListBoxSelections();
		}

		/// <summary>
		/// Saves the combos' current choices into the selected preset and refreshes that list
		/// item's text; color is handled separately by the picker handlers.
		/// </summary>
		private void updateListBoxSelections()
		{
			int listboxIndex = listBox1.SelectedIndex;
			int thicknessIndex = ultraComboEditor1.SelectedIndex;
			int tipIndex = ultraComboEditor2.SelectedIndex;


			// Both combos need a selection; -1 from either skips the update. Example: Thick (2)
			// with Chisel (1) gives "Thick Chisel".
			if((thicknessIndex >= 0) && (thicknessIndex <= 4) && (tipIndex >=0) && (tipIndex <=1))
			{
				string newName = this.CreateDescription((byte)thicknessIndex,(byte)tipIndex);

				// Remove then insert at the same index replaces the text in place, so list order
				// still matches the preset array.
				listBox1.Items.RemoveAt(listboxIndex);
				listBox1.Items.Insert(listboxIndex,newName);

				// Removing the selected item clears the selection; reselecting with the handler
				// detached stops listBox1_SelectedIndexChanged from reloading the combos from the
				// not-yet-updated preset, which would undo the user's choice.
				listBox1.SelectedIndexChanged -= new EventHandler(this.listBox1_SelectedIndexChanged);
				listBox1.SelectedIndex = listboxIndex;
				listBox1.SelectedIndexChanged += new EventHandler(this.listBox1_SelectedIndexChanged);

				if(penOptionsSelected)
				{
					penDefaults[listboxIndex].ThicknessPos = (byte)thicknessIndex;
					penDefaults[listboxIndex].TipPos = (byte)tipIndex;
				}
				else
				{
					highlighterDefaults[listboxIndex].ThicknessPos = (byte)thicknessIndex;
					highlighterDefaults[listboxIndex].TipPos = (byte)tipIndex;
				}
			}
		}

		private void listBox_SelectedValue_Changed(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Stores the picker's Win32 color into the selected preset; all three color events do the
		/// same, so whichever one the picker raises keeps the preset current.
		/// </summary>
		private void ultraColorPicker1_ColorHtmlChanged(object sender, System.EventArgs e)
		{
			int listboxIndex = listBox1.SelectedIndex;

			if(penOptionsSelected)
			{
				penDefaults[listboxIndex].Color = ultraColorPicker1.ColorWin32;
			}
			else
			{
				highlighterDefaults[listboxIndex].Color = ultraColorPicker1.ColorWin32;
			}
		}

		private void ultraColorPicker1_ColorOleChanged(object sender, System.EventArgs e)
		{
			int listboxIndex = listBox1.SelectedIndex;

			if(penOptionsSelected)
			{
				penDefaults[listboxIndex].Color = ultraColorPicker1.ColorWin32;
			}
			else
			{
				highlighterDefaults[listboxIndex].Color = ultraColorPicker1.ColorWin32;
			}
		}

		private void ultraColorPicker1_ColorWin32Changed(object sender, System.EventArgs e)
		{
			int listboxIndex = listBox1.SelectedIndex;

			if(penOptionsSelected)
			{
				penDefaults[listboxIndex].Color = ultraColorPicker1.ColorWin32;
			}
			else
			{
				highlighterDefaults[listboxIndex].Color = ultraColorPicker1.ColorWin32;
			}
		}

	}
}
