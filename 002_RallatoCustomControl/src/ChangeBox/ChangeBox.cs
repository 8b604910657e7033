using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.CustomControl.ChangeBox
{
	/// <summary>
	/// A ChangeBox Control. Combines an Editable TextBox
	/// with a Label Control that displays its original value.
	/// </summary>
	public class ChangeBox : UserControl
	{        
		private string m_orginalTextboxValue = "";
		
		private Label descriptionLabel;
		private TextBox secondaryLabel;
		private ChangeEditBox editTextBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Label descriptionLabelControl;

		private Color m_changedOriginalColor;
		private Color m_changedLabelColor ;

		/// <summary>
		/// The text for the Primary Description Label
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue("Label:")]
		public string DescriptionLabel
		{
			get
			{
				return descriptionLabel.Text;
			}
			set
			{
				descriptionLabel.Text = value;
				// Re-colour because the edit text colour depends on the label texts as well as the
				// edit text.
				this.UpdateForeColors();
				this.Invalidate();
			}
		}
		/// <summary>
		/// The text for the SeconadaryLabel. Typically used to show the other 'state' of the item.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public string SecondaryLabel
		{
			get
			{
				return secondaryLabel.Text;
			}
			set
			{
				secondaryLabel.Text = value;
				this.UpdateForeColors();
				this.Invalidate();
			}
		}
		/// <summary>
		/// The value of the textbox portion of the control.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public string TextBoxValue
		{
			get
			{
				return editTextBox.Text;
			}
			set
			{
				editTextBox.Text = value;
				this.UpdateForeColors();
				this.Invalidate();
			}
		}

		/// <summary>
		/// The initial Value of the underline bits of information
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public string InitialText
		{
			get
			{
				return m_orginalTextboxValue;
			}
			set
			{
				// Store the original before writing the text box, because the write raises
				// TextChanged and the colour check compares against m_orginalTextboxValue.
				m_orginalTextboxValue = value;
				editTextBox.Text = m_orginalTextboxValue;

				this.UpdateForeColors();
				this.Invalidate();	
			}
		}
		/// <summary>
		/// The Maximum text length allowed for the editable text field.
		/// </summary>
		public int MaxLength
		{
			get
			{
				return this.editTextBox.MaxLength;
			}
			set
			{
				this.editTextBox.MaxLength = value;
			}
		}
		/// <summary>
		/// Gets and Sets the Read only state.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				return this.editTextBox.Readonly;
			}
			set
			{
				this.editTextBox.Readonly = value;
			}
		}

		/// <summary>
		/// The Label for the Description label
		/// </summary>
		public Label LabelControl
		{
			get
			{
				return descriptionLabelControl;
			}
			set
			{
				// Only stored; this label is never added to Controls here, so it is not drawn by
				// the ChangeBox itself.
				descriptionLabelControl = value;
				this.UpdateForeColors();
				this.Invalidate();
			}
		}

		/// <summary>
		/// Color of the Changed Label.
		/// </summary>
		[DefaultValue("Red")]
		public Color ChangedLabelColor
		{
			get
			{
				// ChangedLabelColor reads and writes m_changedOriginalColor, which
				// UpdateForeColors uses when the text matches InitialText but not SecondaryLabel.
				return m_changedOriginalColor;
			}
			set
			{
				this.m_changedOriginalColor = value;
				UpdateForeColors();
				this.Invalidate();
			}
		}

		/// <summary>
		/// Get/Set the Color of the LinkedLabel, the Secondary Description.
		/// </summary>
		[DefaultValue("Navy")]
		public Color LinkedLabelColor
		{
			get
			{
				// LinkedLabelColor reads and writes m_changedLabelColor, which UpdateForeColors
				// uses once the text differs from InitialText.
				return m_changedLabelColor;
			}
			set
			{
				this.m_changedLabelColor = value;
				UpdateForeColors();
				this.Invalidate();
			}
		}

		/// <summary>
		/// Has the textbox been modified from its initial value?
		/// </summary>
		public bool TextHadBeenModified
		{
			get
			{
				// Plain ordinal comparison, so a change in case or a trailing space counts as
				// modified.
				return editTextBox.Text != this.m_orginalTextboxValue;
			}
		}



		                    
		/// <summary>
		/// Inner class to handle readonly logic with backgroundcolor.
		/// </summary>
		private class ChangeEditBox:TextBox
		{
			private bool m_readOnly = false;

			/// <summary>
			/// While read-only, every key message is reported as handled, so typing, Delete and
			/// shortcuts never reach the text box.
			/// </summary>
			protected override bool ProcessKeyMessage(ref Message msg)
			{
				if(m_readOnly)
					return true;
				else
					return base.ProcessKeyMessage(ref msg);
			}

			public bool Readonly
			{
				get
				{
					return m_readOnly;
				}
				set
				{
					m_readOnly =value;
					// Only the background changes here; the box is still focusable and selectable,
					// and TextBox.ReadOnly is left untouched.
					if(value)
					{
						this.BackColor = SystemColors.Control;
					}
					else
					{
						this.BackColor= System.Drawing.SystemColors.Window;
					}
				}
			}
		}

		public ChangeBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.descriptionLabel = new System.Windows.Forms.Label();
			this.secondaryLabel = new System.Windows.Forms.TextBox();
			this.editTextBox = new Rallato.CustomControl.ChangeBox.ChangeBox.ChangeEditBox();
			this.SuspendLayout();
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.AutoSize=true;
			this.descriptionLabel.Location = new System.Drawing.Point(0, 0);
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.Size  = new System.Drawing.Size(32, 16);
			this.descriptionLabel.TabIndex = 0;
			this.descriptionLabel.Text = "Label";
			this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.descriptionLabel.Enter+=new EventHandler(Label_EnterFocus);
			// 
			// secondaryLabel
			//
			this.secondaryLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.secondaryLabel.BackColor = System.Drawing.SystemColors.Control;
			this.secondaryLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.secondaryLabel.ForeColor = System.Drawing.Color.DimGray;
			this.secondaryLabel.Location = new System.Drawing.Point(64, 2);
			this.secondaryLabel.Name = "secondaryLabel";
			this.secondaryLabel.ReadOnly = true;
			this.secondaryLabel.Size = new System.Drawing.Size(128, 13);
			this.secondaryLabel.TabIndex = 1;
			this.secondaryLabel.TabStop = false;
			this.secondaryLabel.Text = "Orginal Value";
			this.secondaryLabel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// editTextBox;
			// 
			this.editTextBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.editTextBox.Location = new System.Drawing.Point(0, 16);
			this.editTextBox.Name = "editTextBox;";
			this.editTextBox.Size = new System.Drawing.Size(194, 20);
			this.editTextBox.TabIndex = 2;
			this.editTextBox.Text = "";
			this.editTextBox.TextChanged+=new EventHandler(TextBox_TextChanged);
			// 
			// ChangeBox
			//            
			this.Controls.Add(this.editTextBox);
			this.Controls.Add(this.secondaryLabel);
			this.Controls.Add(this.descriptionLabel);
			this.Name = "ChangeBox";
			this.Size = new System.Drawing.Size(200, 40);
			this.ResumeLayout(false);

		}
		#endregion

		#region Delegates and Event Handlers  

		/// <summary>
		/// Picks the edit text colour from two comparisons, checked in this order: text differs
		/// from InitialText gives LinkedLabelColor; text still equals InitialText but differs from
		/// SecondaryLabel gives ChangedLabelColor; otherwise black.
		/// </summary>
		private void UpdateForeColors()
		{
			if(m_orginalTextboxValue != this.editTextBox.Text)
			{
				editTextBox.ForeColor = m_changedLabelColor;
			}
			else if (editTextBox.Text != secondaryLabel.Text)
			{
				editTextBox.ForeColor = this.m_changedOriginalColor;
			}
			else
			{
				editTextBox.ForeColor = Color.Black;
			}  
		}
		private void TextBox_TextChanged(object sender, System.EventArgs e)
		{
			UpdateForeColors();		
		}
		/// <summary>
		/// Label Enter hands focus to the edit box, so tabbing to or clicking the description lands
		/// in the editable field.
		/// </summary>
		private void Label_EnterFocus(object sender, System.EventArgs e)
		{      
			editTextBox.Focus();
		}
		#endregion


	}
}
