/*
 * Lets the user enter tooth numbers either as a free list of single teeth and hyphenated ranges in
 * one box, or as a start and end in two small boxes joined by a drawn hyphen; split mode is the
 * default. Every text change is parsed, and each key is looked up in a US or international table
 * chosen by ToothNationality. Unknown keys and bad ranges are colored red, and the valid teeth are
 * collected into a shared list. The public getters rerun the same parse and validation, then read
 * that list, the error flag or the recorded error positions. A single flag keeps the handlers from
 * re-entering while parsing rewrites the box text.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Rallato.PORep;

namespace Rallato.Controls.ToothSelectTextBox
{
	public class ToothSelectTextBox : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.RichTextBox ToothTxb;
		private enum ToothBoxType{US, INTERNATIONAL};
		private enum ToothRangeType{UNKNOWN, PRIMARY, PERMANENT};
		/// <summary>
		/// Selects which table GetToothEnum reads; it changes only through ToothNationality, and
		/// changing it does not revalidate text already entered.
		/// </summary>
		private ToothBoxType boxType = ToothBoxType.US;
		private Rallato.POAssist.Progress.Mouth.MouthFilter m_livePatientMouth;
		private Regex rInt = new Regex("((^[1-4][1-8]){1}|(^[5-8][1-5]){1}|(^[9][9]){1})[, -]{1}");
		private Regex rUS = new Regex("((^[1-9]){1}|(^[1-2][0-9]){1}|(^[3][0-2]){1}|(^[a-t]){1}|(^[A-T]){1}|(^[5][1-9]){1}|(^[6-7][0-9]){1}|(^[8][0-2]){1}|(^[a-t][s]){1}|(^[A-T][S]){1})[, -]{1}");
		/// <summary>
		/// Characters Split cuts tokens at; hyphens stay inside tokens so a range survives as one
		/// token.
		/// </summary>
		private char[] delimiters = new char[]{' ', ','};
		private string[] doubleDelimiters = new string[]{",,", ",-", "-,", "--"};
		/// <summary>
		/// Pairs whose leading space ParseToothText deletes, so spaces before a comma or hyphen and
		/// doubled spaces collapse.
		/// </summary>
		private string[] space_Delimiter = new string[]{" ,", " -", "  "};
		/// <summary>
		/// Pairs whose trailing space ParseToothText deletes, so spaces after a comma or hyphen
		/// vanish before splitting.
		/// </summary>
		private string[] delimiter_Space = new string[]{", ", "- "};
		/// <summary>
		/// Result list rebuilt by every validation pass; it holds boxed tooth enums and is read by
		/// GetTeeth.
		/// </summary>
		private ArrayList returnToothArray = new System.Collections.ArrayList();
		/// <summary>
		/// b_ToothTxtError is cleared at the start of each validation and set by any marked error;
		/// processingTextBox stops the TextChanged handlers from running again while parsing or a
		/// getter rewrites box text.
		/// </summary>
		private bool b_ToothTxtError,processingTextBox;
		private Hashtable hUS_Sup_ToothMap = new Hashtable();
		private Hashtable hInt_ToothMap = new Hashtable();
		/// <summary>
		/// Inclusive enum bounds compared by GetToothRangeType; a range may not run from one span
		/// into the other.
		/// </summary>
		private ERallatoToothNumber[] a_PrimaryRange = new ERallatoToothNumber[]{ERallatoToothNumber.Tooth_a, ERallatoToothNumber.Tooth_t};
		private ERallatoToothNumber[] a_PermanentRange = new ERallatoToothNumber[]{ERallatoToothNumber.Tooth_1, ERallatoToothNumber.Tooth_32};
		/// <summary>
		/// When true, MarkSubstringAsError records each marked span; only
		/// ToothSelectionTextboxErrors turns it on.
		/// </summary>
		private bool b_TestMode = false;
		private System.Windows.Forms.RichTextBox ToothSLTxb;
		private System.Windows.Forms.RichTextBox ToothSRTxb;
		/// <summary>
		/// On by default, so the constructor shows the two small boxes.
		/// </summary>
		private bool b_IsSplitTextbox = true;
		private System.Windows.Forms.Panel ToothSHyp;
		/// <summary>
		/// Points whose X is the start position and Y the length of each marked error, filled only
		/// in test mode.
		/// </summary>
		private ArrayList errorTokens = new System.Collections.ArrayList();

		#region Component Designer generated code
		public ToothSelectTextBox()
		{
			/// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Runs after InitializeComponent because it sets visibility on the boxes created
			// there.
			SetTextWindowStyle();
			InitToothMapHashtables();
		}
  
		/// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		private void InitializeComponent()
		{
			this.ToothTxb = new System.Windows.Forms.RichTextBox();
			this.ToothSLTxb = new System.Windows.Forms.RichTextBox();
			this.ToothSRTxb = new System.Windows.Forms.RichTextBox();
			this.ToothSHyp = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// ToothTxb
			// 
			this.ToothTxb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.ToothTxb.AutoSize = true;
			this.ToothTxb.DetectUrls = false;
			this.ToothTxb.Location = new System.Drawing.Point(0, 0);
			this.ToothTxb.MaxLength = 400;
			this.ToothTxb.Multiline = false;
			this.ToothTxb.Name = "ToothTxb";
			this.ToothTxb.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.ToothTxb.Size = new System.Drawing.Size(56, 20);
			this.ToothTxb.TabIndex = 0;
			this.ToothTxb.Text = "";
			this.ToothTxb.WordWrap = false;
			this.ToothTxb.TextChanged += new System.EventHandler(this.ToothTxb_TextChanged);
			// 
			// ToothSLTxb
			// 
			this.ToothSLTxb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.ToothSLTxb.Location = new System.Drawing.Point(0, 0);
			this.ToothSLTxb.MaxLength = 2;
			this.ToothSLTxb.Name = "ToothSLTxb";
			this.ToothSLTxb.Size = new System.Drawing.Size(20, 20);
			this.ToothSLTxb.TabIndex = 1;
			this.ToothSLTxb.Text = "";
			this.ToothSLTxb.TextChanged += new System.EventHandler(this.ToothSLTxb_TextChanged);
			// 
			// ToothSRTxb
			// 
			this.ToothSRTxb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ToothSRTxb.Location = new System.Drawing.Point(36, 0);
			this.ToothSRTxb.MaxLength = 2;
			this.ToothSRTxb.Name = "ToothSRTxb";
			this.ToothSRTxb.Size = new System.Drawing.Size(20, 20);
			this.ToothSRTxb.TabIndex = 2;
			this.ToothSRTxb.Text = "";
			this.ToothSRTxb.TextChanged += new System.EventHandler(this.ToothSRTxb_TextChanged);
			// 
			// ToothSHyp
			// 
			this.ToothSHyp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.ToothSHyp.BackColor = System.Drawing.SystemColors.ControlText;
			this.ToothSHyp.Location = new System.Drawing.Point(25, 9);
			this.ToothSHyp.Name = "ToothSHyp";
			this.ToothSHyp.Size = new System.Drawing.Size(6, 2);
			this.ToothSHyp.TabIndex = 3;
			// 
			// ToothSelectTextBox
			// 
			this.Controls.Add(this.ToothSHyp);
			this.Controls.Add(this.ToothSRTxb);
			this.Controls.Add(this.ToothSLTxb);
			this.Controls.Add(this.ToothTxb);
			this.Name = "ToothSelectTextBox";
			this.Size = new System.Drawing.Size(56, 24);
			this.ResumeLayout(false);

		}
		#endregion

		#region ToothSelectTextBox Processing Helpers
		/// <summary>
		/// Reparses the single box. If the trimmed text is empty, ParseToothText leaves the fresh
		/// array all null, so validation is skipped and the previous tooth list and error flag stay
		/// as they were.
		/// </summary>
		private void ToothTxb_TextChanged(object sender, System.EventArgs e)
		{
			string[] tokens = new String[100];
			// Parsing rewrites ToothTxb.Text, which raises this event again; the flag turns that
			// nested call into a no-op.
			if (!processingTextBox) {
				processingTextBox = true;
				this.ParseToothText(ref tokens);
				if (tokens[0] != null) {
					this.validateTeeth(ref tokens);
				}
				processingTextBox = false;
			}
		}

		/// <summary>
		/// A change in either small box revalidates both, since a range needs both ends;
		/// ParseToothTextSplit never leaves nulls, so validation always runs.
		/// </summary>
		private void ToothSLTxb_TextChanged(object sender, System.EventArgs e)
		{
			string[] tokens = new String[2];
			if (!processingTextBox) {
				processingTextBox = true;
				this.ParseToothTextSplit(ref tokens);
				if (tokens[0] != null) {
					this.validateTeethSplit(ref tokens);
				}
				processingTextBox = false;
			}
		}

		private void ToothSRTxb_TextChanged(object sender, System.EventArgs e)
		{
			string[] tokens = new String[2];
			if (!processingTextBox) {
				processingTextBox = true;
				this.ParseToothTextSplit(ref tokens);
				if (tokens[0] != null) {
					this.validateTeethSplit(ref tokens);
				}
				processingTextBox = false;
			}
		}

		/// <summary>
		/// Classifies by enum ordering against the two inclusive spans; primary is checked first,
		/// and a tooth in neither span is UNKNOWN.
		/// </summary>
		private ToothRangeType GetToothRangeType(ERallatoToothNumber tooth)
		{
			ToothRangeType type = ToothRangeType.UNKNOWN;

			if (tooth >= a_PrimaryRange[0] && tooth <= a_PrimaryRange[1]) {
				type = ToothRangeType.PRIMARY;
			}
			else if (tooth >= a_PermanentRange[0] && tooth <= a_PermanentRange[1]) {
				type = ToothRangeType.PERMANENT;
			}
			return type;
		}

		/// <summary>
		/// Keys are matched in lower case, so "A" and "AS" find the same entries as "a" and "as".
		/// Tooth_None is the not-found signal each caller tests for.
		/// </summary>
		private ERallatoToothNumber GetToothEnum(string toothKey)
		{
			ERallatoToothNumber tooth = ERallatoToothNumber.Tooth_a;

			if (boxType == ToothBoxType.INTERNATIONAL) {
				if(hInt_ToothMap.Contains(toothKey.ToLower())) {
					tooth = (ERallatoToothNumber)hInt_ToothMap[toothKey.ToLower()];
				} 
				else { // signals key was not found
					tooth = ERallatoToothNumber.Tooth_None;
				}
			}
			else {
				if(hUS_Sup_ToothMap.Contains(toothKey.ToLower())) {
					tooth = (ERallatoToothNumber)hUS_Sup_ToothMap[toothKey.ToLower()];
				} 
				else { // signals key was not found
					tooth = ERallatoToothNumber.Tooth_None;
				}
			}
			return tooth;
		}

		/// <summary>
		/// Checks the two split boxes one at a time, coloring an invalid one red and resetting a
		/// valid one to normal text with the caret at its end. When both are valid, they are
		/// rebuilt as "L-R" and handed to parseRangeString with the right box as the place to mark
		/// range errors. With only the left valid, that tooth is stored; otherwise the right value
		/// is stored, which is Tooth_None unless the right box alone is valid, and GetTeeth filters
		/// Tooth_None out.
		/// </summary>
		private void validateTeethSplit(ref string[] tokens)
		{
			bool b_TopTxtBox = false;
			bool b_BottomTxtBox = false;
			ERallatoToothNumber topTooth = ERallatoToothNumber.Tooth_None;
			ERallatoToothNumber bottomTooth = ERallatoToothNumber.Tooth_None;
			this.b_ToothTxtError = false;
			returnToothArray.Clear();
			errorTokens.Clear();

			if (!tokens[0].Equals("")) {
				topTooth = GetToothEnum(tokens[0]);

				if (topTooth == ERallatoToothNumber.Tooth_None) {
					this.MarkSubstringAsError(tokens[0],ref ToothSLTxb);
					this.b_ToothTxtError = true;
				}
				else {
					ToothSLTxb.SelectAll();
					ToothSLTxb.SelectionColor = System.Drawing.SystemColors.ControlText;
					ToothSLTxb.Select(ToothSLTxb.TextLength,0);
					b_TopTxtBox = true;
				}
			}

			if (!tokens[1].Equals("")) {
				bottomTooth = GetToothEnum(tokens[1]);

				if (bottomTooth == ERallatoToothNumber.Tooth_None) {
					this.MarkSubstringAsError(tokens[1],ref ToothSRTxb);
					this.b_ToothTxtError = true;
				}
				else {
					ToothSRTxb.SelectAll();
					ToothSRTxb.SelectionColor = System.Drawing.SystemColors.ControlText;
					ToothSRTxb.Select(ToothSRTxb.TextLength,0);
					b_BottomTxtBox = true;
				}
			}

			if (b_TopTxtBox && b_BottomTxtBox) {
				string rangeString = tokens[0] + "-" + tokens[1];
				// Keys contain no hyphen, so this equals the length of the left text; e.g. "5" and
				// "12" give "5-12" and index 1.
				int hyphenIndex = rangeString.IndexOf('-');

				this.parseRangeString(hyphenIndex,rangeString,ref ToothSRTxb);
			}
			else if (b_TopTxtBox){
				if(!returnToothArray.Contains(topTooth)) {
					returnToothArray.Add(topTooth);
				}
			}
			else {
				if(!returnToothArray.Contains(bottomTooth)) {
					returnToothArray.Add(bottomTooth);
				}
			}

		}

		// loops through each token and mark any that are not valid as red, also creates a
		// total return list of the valid teeth.
		private void validateTeeth(ref string[] tokens)
		{
			// index holds where the last gap ended, so the search for the token before the next
			// gap starts past text already handled.
			int startSearchIndex=0;
			int index = 0;
			string subString = "";
			this.b_ToothTxtError = false;
			this.returnToothArray.Clear();
			errorTokens.Clear();

			// first thing to do is reset the coloring of the textbox back to the default and get rid
			// of any of the red'ed out text
			ToothTxb.SelectAll();
			ToothTxb.SelectionColor = System.Drawing.SystemColors.ControlText;

			// Split yields empty tokens for a leading delimiter, two delimiters in a row or a
			// trailing one; each such gap is located in the text and judged by its delimiter run.
			for (int i=0; i<(tokens.Length); i++) {
				if (tokens[i].Equals("")) {
					if (i==0) {
						startSearchIndex = 0;
						// An empty box has no tokens after this one.
						if (ToothTxb.TextLength == 0)
							break;
					}
					else {
						// The gap starts just after the previous token.
						startSearchIndex = ToothTxb.Text.IndexOf(tokens[i-1],index)+tokens[i-1].Length;
					}
					// The gap ends at the next token, or at the end of the text when this empty
					// token is the last one.
					if (i==tokens.Length-1) {
						if (i==0) {
							// A lone empty token from nonempty text is a single delimiter, because
							// ParseToothText collapses "," to one empty token; index 1 makes it a
							// one-character gap at 0.
							index = 1;
						}
						else {
							index = ToothTxb.TextLength;
						}
					}
					else {
						index = ToothTxb.Text.IndexOf(tokens[i+1],startSearchIndex);
					}
					
					subString = ToothTxb.Text.Substring(startSearchIndex,index-startSearchIndex);

					// Only a doubled comma is an error; e.g. "5,,6" gives the gap ",," from 1 to
					// 3. A trailing "5," yields "," and is accepted.
					if (subString.Equals(",,")) {
						this.MarkSubstringAsError(subString,startSearchIndex,ref ToothTxb);
						this.b_ToothTxtError = true;
					}
						else if (startSearchIndex==0 && index==1) {
							this.MarkSubstringAsError(subString,startSearchIndex,ref ToothTxb);
							this.b_ToothTxtError = true;
					}

					continue;
				}
				
				// A hyphen anywhere in the token makes it a range; parseRangeString records its
				// teeth or marks it.
				int hyphen = tokens[i].IndexOf('-',0);
				if (hyphen>-1) {
					this.parseRangeString(hyphen,tokens[i],ref ToothTxb);
				}
				else {
					ERallatoToothNumber tooth = GetToothEnum(tokens[i]);

					if (tooth!=ERallatoToothNumber.Tooth_None) {
						if (!returnToothArray.Contains(tooth)) {
							returnToothArray.Add(tooth);
						}
					}
					else {
						// Marks the first matching text in the box, so a repeated bad token colors
						// only its first copy.
						this.MarkSubstringAsError(tokens[i],ref ToothTxb);
						this.b_ToothTxtError = true;
					}
				}
			}
			// make sure carrot is at the end of the text near the last character visible
			ToothTxb.Select(ToothTxb.TextLength,0);
		}

		/// <summary>
		/// Splits the range at the hyphen index, looks up both ends and applies checks in order:
		/// hyphen at the start, unknown end, equal ends, then ends of different range types. The
		/// first failure marks the text and skips the rest. Returns true when an error was found;
		/// on success the teeth are appended to returnToothArray.
		/// </summary>
		private bool parseRangeString(int index, string range, ref System.Windows.Forms.RichTextBox rTxtBx)
		{
			ERallatoToothNumber start = ERallatoToothNumber.Tooth_None;
			ERallatoToothNumber end = ERallatoToothNumber.Tooth_None;
			ToothRangeType startRangeType = ToothRangeType.UNKNOWN;
			ToothRangeType endRangeType = ToothRangeType.UNKNOWN;
			int intStart = 0, intEnd = 0;
			bool hadError = false;

			// Index 0 means there is no start key, as in "-5"; a trailing hyphen instead leaves an
			// empty end key, which the lookup turns into Tooth_None.
			if (index==0 || index==range.Length) {
				this.MarkSubstringAsError(range,ref rTxtBx);
				this.b_ToothTxtError = true;
				hadError = true;
			}
			else {
				// After the post-increment, index points just past the hyphen; "3-5-7" makes the
				// end key "5-7", which is not found.
				start = GetToothEnum(range.Substring(0,index++));
				end = GetToothEnum(range.Substring(index,range.Length-index));
				startRangeType = GetToothRangeType(start);
				endRangeType = GetToothRangeType(end);
			}

			if (!hadError && ((start == ERallatoToothNumber.Tooth_None) || (end == ERallatoToothNumber.Tooth_None))) {
				this.MarkSubstringAsError(range,ref rTxtBx);
				this.b_ToothTxtError = true;
				hadError = true;
			}

			// In split mode the part after the hyphen is marked, since that is the text the right
			// box holds.
			if (!hadError && start==end) {
				if (this.b_IsSplitTextbox) {
					int partIndex = range.IndexOf('-')+1;
					this.MarkSubstringAsError(range.Substring(partIndex,range.Length-partIndex),ref rTxtBx);					
				}
				else {
					this.MarkSubstringAsError(range,ref rTxtBx);
				}
				this.b_ToothTxtError = true;
				hadError = true;
			}

			// A range may not mix primary and permanent teeth, e.g. "a-5".
			if (!hadError && startRangeType != endRangeType) {
				if (this.b_IsSplitTextbox) {
					int partIndex = range.IndexOf('-')+1;
					this.MarkSubstringAsError(range.Substring(partIndex,range.Length-partIndex),ref rTxtBx);
				}
				else {
					this.MarkSubstringAsError(range,ref rTxtBx);
				}
				this.b_ToothTxtError = true;
				hadError = true;
			}

			if (!hadError) {
                // Ends are swapped so the loops run upward; "5-3" becomes 3 through 5.
                if (start > end) {
                    ERallatoToothNumber temp = end;
                    end = start;
                    start = temp;
                    int itemp = intEnd;
                    intEnd = intStart;
                    intStart = itemp;
                }

                // US ranges take every enum value from start to end inclusive, skipping ones
                // already in the list.
                if (boxType.Equals(ToothBoxType.US)) {
                    for (ERallatoToothNumber i = start; i < (end + 1); i++) {
                        if (!returnToothArray.Contains(i)) {
                            returnToothArray.Add(i);
                        }
                    }
                }
                else {
                    // International keys are digits, so both ends parse as integers. Keys between
                    // them that the table contains are added: "11-13" adds 11, 12 and 13, and in
                    // "18-21" the key 20 is skipped because it has no entry.
                    string key = "";
                    // index - 1 is the hyphen position after the earlier increment.
                    int keyA = int.Parse(range.Substring(0, index - 1));
                    int keyB = int.Parse(range.Substring(index));
                    intStart = Math.Min(keyA, keyB);
                    intEnd = Math.Max(keyA, keyB);
                    for (int i = intStart; i < (intEnd + 1); i++) {
                        key = i.ToString();
                        if (hInt_ToothMap.ContainsKey(key)) {
                            // Entries are added without a duplicate check.
                            returnToothArray.Add(hInt_ToothMap[key]);
                        }
                    }
                    // Sorting boxed enums orders them by value and reorders the whole list,
                    // including teeth from earlier tokens.
                    returnToothArray.Sort();// sort to provide the tooth info in the correct order
                }
			}
			return hadError;
		}

		private int MarkSubstringAsError(string sub,ref System.Windows.Forms.RichTextBox rtb)
		{
			return MarkSubstringAsError(sub,0,ref rtb);
		}

		/// <summary>
		/// Colors the first case-sensitive match at or after startIndex red, resets the text after
		/// it to normal, and leaves the caret at the end. Returns the match position, or -1 with
		/// nothing changed when the text is not found in the box.
		/// </summary>
		private int	MarkSubstringAsError(string sub, int startIndex, ref System.Windows.Forms.RichTextBox txtBox)
		{
			// Finds the first instance of the substring from the starting index
			int subIndex = txtBox.Find(sub,startIndex,System.Windows.Forms.RichTextBoxFinds.MatchCase);

			if (subIndex>-1) {
				txtBox.Select(subIndex,sub.Length);
				txtBox.SelectionColor = Color.Red;
				txtBox.Select(subIndex+sub.Length,txtBox.TextLength);
				txtBox.SelectionColor = SystemColors.ControlText;
				txtBox.Select(txtBox.TextLength,0);

				if (this.b_TestMode) {// store the start position of the substring, not the end position
					Point errorMarker = new Point(subIndex,sub.Length);
					errorTokens.Add(errorMarker);
				}
			}
			return subIndex;
		}

		/// <summary>
		/// Normalizes the single box in place before splitting. Leading spaces are trimmed, and
		/// spaces around commas and hyphens and doubled spaces are removed one at a time; the text
		/// is then split at spaces and commas. E.g. "3 - 5, 7" becomes "3-5,7", giving the tokens
		/// "3-5" and "7". On empty text the caller's array is left untouched.
		/// </summary>
		private void ParseToothText(ref string[] tokens)
		{
			this.ToothTxb.Text = this.ToothTxb.Text.TrimStart(' ');
			if (this.ToothTxb.Text.Length!=0) {
				int index = 0;
				for (int i = 0;i<space_Delimiter.Length;i++) {
					index = ToothTxb.Find(space_Delimiter[i],System.Windows.Forms.RichTextBoxFinds.MatchCase);
					while (index!=-1) {
						// Each assignment raises TextChanged; every caller holds
						// processingTextBox, so that nested call does nothing.
						ToothTxb.Text = ToothTxb.Text.Remove(index,1);
						index = ToothTxb.Find(space_Delimiter[i],System.Windows.Forms.RichTextBoxFinds.MatchCase);
					}
				}

				for (int i = 0;i<delimiter_Space.Length;i++) {
					index = ToothTxb.Find(delimiter_Space[i],System.Windows.Forms.RichTextBoxFinds.MatchCase);
					while (index!=-1) {
						ToothTxb.Text = ToothTxb.Text.Remove(index+1,1);
						index = ToothTxb.Find(delimiter_Space[i],System.Windows.Forms.RichTextBoxFinds.MatchCase);
					}
				}
				tokens = ToothTxb.Text.Split(delimiters);
				// special case only occurs when user mistakes entire space bar for '-' causing a parsing error below
				if (tokens.Length==2 && tokens[0].Equals("") && tokens[1].Equals("")) {
					// A lone delimiter such as "," splits into two empty tokens; collapsing them
					// to one lets validateTeeth treat it as a single one-character gap.
					tokens = new string[1];
					tokens[0] = "";
				}
			}
		}

		/// <summary>
		/// Copies the two small boxes into tokens[0] and tokens[1], using "" for an empty box so
		/// neither slot is null.
		/// </summary>
		private void ParseToothTextSplit(ref string[] tokens)
		{
			if (this.ToothSLTxb.Text.Length==0) {
				tokens[0] = "";
			}
			else {
				tokens[0] = this.ToothSLTxb.Text;
			}

			if (this.ToothSRTxb.Text.Length==0) {
				tokens[1] = "";
			}
			else {
				tokens[1] = this.ToothSRTxb.Text;
			}
		}
		#endregion

		#region ToothSelectTextBox users interface
		/// <summary>
		/// LivePatientMouth enables reporting of the current state of the patient's mouth.  This allows
		/// ranges that include a missing tooth to be correctly marked as in error.
		/// </summary>
		public Rallato.POAssist.Progress.Mouth.MouthFilter LivePatientMouth 
		{
			get {
				return m_livePatientMouth;
			}
			set {
				m_livePatientMouth = value;
			}
		}

		/// <summary>
		/// Reflects only the most recent validation pass.
		/// </summary>
		public bool ToothTxbError{
			get {
				return this.b_ToothTxtError;
			}
		}

		/// <summary>
		/// Forces a fresh parse and validation of whichever mode is shown, then copies the list
		/// without its Tooth_None entries. Holding processingTextBox keeps the text rewrite from
		/// validating a second time through the handler.
		/// </summary>
		public ERallatoToothNumber[] GetTeeth{
			get {
				ERallatoToothNumber[] teethList;
				int toothCount = 0;
				processingTextBox = true;

				if (b_IsSplitTextbox) {
					string[] tokens = new String[2];

					processingTextBox = true;
					ParseToothTextSplit(ref tokens);
					if (tokens[0] != null) {
						this.validateTeethSplit(ref tokens);
					}
					int count = 0;
					for (int i=0;i<returnToothArray.Count;i++) {
						if (!((ERallatoToothNumber)returnToothArray[i]).Equals(ERallatoToothNumber.Tooth_None)) {
							count++;
						}
					}

					teethList = new ERallatoToothNumber[count];
					toothCount = 0;

					for (int i=0;i<count;i++) {
						if (!((ERallatoToothNumber)returnToothArray[i]).Equals(ERallatoToothNumber.Tooth_None)) {
							teethList[toothCount++] = (ERallatoToothNumber)returnToothArray[i];
						}
					}
					processingTextBox = false;
				}
				else {
					string[] tokens = new String[100];
					// The preset empty first slot lets validateTeeth stop there when the box is
					// empty instead of reading null slots.
					tokens[0]="";
					tokens[1]="";
					ParseToothText(ref tokens);
					validateTeeth(ref tokens);

					int count = 0;
					for (int i=0;i<returnToothArray.Count;i++) {
						if (!((ERallatoToothNumber)returnToothArray[i]).Equals(ERallatoToothNumber.Tooth_None)) {
							count++;
						}
					}

					teethList = new ERallatoToothNumber[count];
					toothCount = 0;
	
					for (int i=0;i<count;i++) {
						if (!((ERallatoToothNumber)returnToothArray[i]).Equals(ERallatoToothNumber.Tooth_None)) {
							teethList[toothCount++] = (ERallatoToothNumber)returnToothArray[i];
						}
					}
					processingTextBox = false;
				}

				return teethList;
			}
		}

		/// <summary>
		/// Runs the single-box validation with recording on and returns the internal error list
		/// itself, which the next validation clears. Each Point holds a start position and a
		/// length; with no errors, the list holds one Point(0,0) instead of being empty.
		/// </summary>
		public ArrayList ToothSelectionTextboxErrors{
			get {
				b_TestMode = true;
				processingTextBox = true;
				string[] tokens = new String[100];
				tokens[0]="";
				this.errorTokens.Clear();
				ParseToothText(ref tokens);
				validateTeeth(ref tokens);
				b_TestMode = false;
				processingTextBox = false;

				if (errorTokens.Count == 0) {
					errorTokens.Add(new Point(0,0));
				}
				return this.errorTokens;
			}
		}

		/// <summary>
		/// The getter yields "US" or "INTERNATIONAL"; the setter matches case-insensitively and
		/// falls back to US for any other text.
		/// </summary>
		public string ToothNationality{
			get {
				return boxType.ToString();
			}
			set {
				if (value.ToLower().Equals("us")) {
					this.boxType = ToothBoxType.US;
				}
				else if (value.ToLower().Equals("international")) {
					this.boxType = ToothBoxType.INTERNATIONAL;
				}
				else {
					this.boxType = ToothBoxType.US;
				}
			}
		}

		// Token strings and Textbox Text Manipulation

		public string ToothSelectionTextboxText {
			get {
				return this.ToothTxb.Text;
			}
			set{
				this.ToothTxb.Text = value;
			}
		}

		/// <summary>
		/// Focuses the single box; a negative index selects all text, and an index past the end is
		/// clamped to the end.
		/// </summary>
		public void ToothSelectionTextboxCarrot( int idx ) {
			this.ActiveControl = ToothTxb;

			if (idx<0) {
				ToothTxb.SelectAll();
			}
			else {
				if (idx>ToothTxb.Text.Length) {
					idx = ToothTxb.Text.Length;
				}
				ToothTxb.Select(idx,0);
			}
		}

		public string ToothSelectionTextboxSplitLeftText {
			get {
				return this.ToothSLTxb.Text;
			}
			set {
				this.ToothSLTxb.Text = value;
			}
		}

		/// <summary>
		/// Same rules as ToothSelectionTextboxCarrot, applied to the left box.
		/// </summary>
		public void ToothSelectionTextboxSplitLeftCarrot( int idx) {
			this.ActiveControl = this.ToothSLTxb;

			if (idx<0) {
				this.ToothSLTxb.SelectAll();
			}
			else {
				if (idx>ToothSLTxb.Text.Length) {
					idx = ToothSLTxb.Text.Length;
				}
				this.ToothSLTxb.Select(idx,0);
			}
		}

		public string ToothSelectionTextboxSplitRightText {
			get {
				return this.ToothSRTxb.Text;
			}
			set{
				this.ToothSRTxb.Text = value;
			}
		}

		/// <summary>
		/// Same rules as ToothSelectionTextboxCarrot, applied to the right box.
		/// </summary>
		public void ToothSelectionTextboxSplitRightCarrot( int idx) {
			this.ActiveControl = this.ToothSRTxb;

			if (idx<0) {
				this.ToothSRTxb.SelectAll();
			}
			else {
				if (idx>ToothSRTxb.Text.Length) {
					idx = ToothSRTxb.Text.Length;
				}
				this.ToothSRTxb.Select(idx,0);
			}
		}

		/// <summary>
		/// Returns null when focus is on none of the three boxes.
		/// </summary>
		public RichTextBox ToothSelectionActiveTextbox() {
			if (ToothTxb == this.ActiveControl) {
				return ToothTxb;
			}
			else if (ToothSLTxb == this.ActiveControl) {
				return ToothSLTxb;
			}
			else if (ToothSRTxb == this.ActiveControl) {
				return ToothSRTxb;
			}
			return null;
		}

		/// <summary>
		/// Changing mode only swaps which boxes are visible; text in the hidden boxes is kept.
		/// </summary>
		public bool SplitTextBox {
			get {
				return this.b_IsSplitTextbox;
			}
			set {
				this.b_IsSplitTextbox = value;
				SetTextWindowStyle();
			}
		}

		/// <summary>
		/// Only the shown mode's boxes are enabled here; leaving split mode hides the small boxes
		/// without disabling them.
		/// </summary>
		private void SetTextWindowStyle() {
			if (this.b_IsSplitTextbox) {
				ToothTxb.Visible = false;
				ToothSLTxb.Visible = true;
				ToothSRTxb.Visible = true;
				ToothSHyp.Visible = true;
				ToothSLTxb.Enabled = true;
				ToothSRTxb.Enabled = true;
				ToothSHyp.Enabled = true;
			}
			else {
				ToothTxb.Visible = true;
				ToothTxb.Enabled = true;
				ToothSLTxb.Visible = false;
				ToothSRTxb.Visible = false;
				ToothSHyp.Visible = false;
			}
		}
		#endregion

		/// <summary>
		/// Fills both lookup tables with lower-case string keys. Each loop steps the enum with ++
		/// or --, so keys match the intended members only if those members are consecutive in the
		/// enum. Clearing first keeps Add from throwing on keys already present.
		/// </summary>
		private void InitToothMapHashtables()
		{
			this.hUS_Sup_ToothMap.Clear();
			this.hInt_ToothMap.Clear();

			ERallatoToothNumber firstToothNumber = ERallatoToothNumber.Tooth_1;
			for (int number=1;number < 33;number++)
			{
				// US keys "1" to "32" map upward from Tooth_1.
				hUS_Sup_ToothMap.Add(number.ToString(),firstToothNumber++);
			}

			firstToothNumber = ERallatoToothNumber.Tooth_a;
			char letter='a';
			// Twenty iterations give the letters a through t.
			for (int number=33;number < 53;number++)
			{
				hUS_Sup_ToothMap.Add(letter.ToString(),firstToothNumber++);
				letter++;
			}

			firstToothNumber = ERallatoToothNumber.Tooth_51;
			// Keys "51" to "82" map upward from Tooth_51.
			for (int number=51;number < 83; number++)
			{
				hUS_Sup_ToothMap.Add(number.ToString(),firstToothNumber++);
			}

			firstToothNumber = ERallatoToothNumber.Tooth_as;
			char[] array = {'a','s'};
			// Only the first character advances, giving "as", "bs" and so on up to "ts".
			for (int i=0;i<20;i++)
			{
				string key = new string(array, 0, 2);
				hUS_Sup_ToothMap.Add(key,firstToothNumber++);
				array[0]++;
			}

			// Populate International ToothMap with values 1-32
			firstToothNumber = ERallatoToothNumber.Tooth_8;
			// Quadrants run in opposite directions: 11 to 18 count down from Tooth_8, so "11" is
			// Tooth_8 and "18" is Tooth_1, while 21 to 28 count up from Tooth_9.
			for (int number=11;number < 19;number++)
			{
				hInt_ToothMap.Add(number.ToString(),firstToothNumber--);
			}

			// this covers the numbering of the first two sextants of international teeth 1-16
			firstToothNumber = ERallatoToothNumber.Tooth_9;
			for (int number=21;number < 29;number++)
			{
				hInt_ToothMap.Add(number.ToString(),firstToothNumber++);
			}

			// numbers 17-32
			firstToothNumber = ERallatoToothNumber.Tooth_24;
			// 31 to 38 count down from Tooth_24 and 41 to 48 count up from Tooth_25, covering
			// Tooth_17 to Tooth_32.
			for (int number=31;number < 39;number++)
			{
				hInt_ToothMap.Add(number.ToString(),firstToothNumber--);
			}

			firstToothNumber = ERallatoToothNumber.Tooth_25;
			for (int number=41;number < 49;number++)
			{
				hInt_ToothMap.Add(number.ToString(),firstToothNumber++);
			}

			// Populate International ToothMap with values a-t
			firstToothNumber = ERallatoToothNumber.Tooth_e;
			// Five keys per quadrant: 51 to 55 count down from Tooth_e to Tooth_a, and 61 to 65
			// count up from Tooth_f to Tooth_j.
			for (int number=51;number < 56;number++)
			{
				hInt_ToothMap.Add(number.ToString(),firstToothNumber--);
			}

			firstToothNumber = ERallatoToothNumber.Tooth_f;
			for (int number=61;number < 66;number++)
			{
				hInt_ToothMap.Add(number.ToString(),firstToothNumber++);
			}

			// 71 to 75 count down from Tooth_o to Tooth_k, and 81 to 85 count up from Tooth_p to
			// Tooth_t.
			firstToothNumber = ERallatoToothNumber.Tooth_o;
			for (int number=71;number < 76;number++)
			{
				hInt_ToothMap.Add(number.ToString(),firstToothNumber--);
			}

			firstToothNumber = ERallatoToothNumber.Tooth_p;
			for (int number=81;number < 86;number++)
			{
				hInt_ToothMap.Add(number.ToString(),firstToothNumber++);
			}

			// These single keys fall outside every loop range above, so Add meets no duplicate.
			hInt_ToothMap.Add("99",ERallatoToothNumber.Tooth_57);
			hInt_ToothMap.Add("19",ERallatoToothNumber.Tooth_51);
			hInt_ToothMap.Add("29",ERallatoToothNumber.Tooth_61);
			hInt_ToothMap.Add("39",ERallatoToothNumber.Tooth_71);
			hInt_ToothMap.Add("49",ERallatoToothNumber.Tooth_81);
		}
	}
}
