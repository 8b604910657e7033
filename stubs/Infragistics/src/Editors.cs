// Stand-in for Infragistics.Win.UltraWinEditors (NetAdvantage for WinForms): text, check, option set, combo, font name, colour and picture editors on the WinForms controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	#region Editor buttons

	public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);

	public delegate void BeforeEditorButtonDropDownEventHandler(object sender, BeforeEditorButtonDropDownEventArgs e);

	public class EditorButtonEventArgs : EventArgs
	{
		private readonly EditorButtonBase m_button;

		public EditorButtonEventArgs(EditorButtonBase button)
		{
			m_button = button;
		}

		public EditorButtonBase Button
		{
			get
			{
				return m_button;
			}
		}
	}

	public class BeforeEditorButtonDropDownEventArgs : CancelEventArgs
	{
		private readonly EditorButtonBase m_button;

		public BeforeEditorButtonDropDownEventArgs(EditorButtonBase button)
		{
			m_button = button;
		}

		public EditorButtonBase Button
		{
			get
			{
				return m_button;
			}
		}
	}

	/// <summary>
	/// A button shown at the side of an UltraTextEditor.
	/// </summary>
	public abstract class EditorButtonBase
	{
		private string m_key;
		internal UltraTextEditor m_editor;

		protected EditorButtonBase(string key)
		{
			m_key = key;
		}

		public string Key
		{
			get
			{
				return m_key;
			}
			set
			{
				m_key = value;
			}
		}

		/// <summary>
		/// The editor the button belongs to.
		/// </summary>
		public UltraTextEditor Editor
		{
			get
			{
				return m_editor;
			}
		}

		internal abstract void OnClick();

		internal virtual void Dispose()
		{
		}
	}

	/// <summary>
	/// A button that drops its Control down under the editor. The editor raises
	/// BeforeEditorButtonDropDown before it opens and AfterEditorButtonCloseUp after it closes.
	/// </summary>
	public class DropDownEditorButton : EditorButtonBase
	{
		private static readonly Dictionary<Control, DropDownEditorButton> s_byControl = new Dictionary<Control, DropDownEditorButton>();
		private Control m_control;
		private DefaultableBoolean m_rightAlignDropDown;
		private ToolStripDropDown m_dropDown;
		private Control m_hostedControl;

		public DropDownEditorButton(string key) : base(key)
		{
		}

		public Control Control
		{
			get
			{
				return m_control;
			}
			set
			{
				if (m_control != null)
				{
					s_byControl.Remove(m_control);
				}
				m_control = value;
				if (m_control != null)
				{
					s_byControl[m_control] = this;
				}
			}
		}

		/// <summary>
		/// False drops the control down from the editor's left edge; otherwise it is aligned to the
		/// right edge.
		/// </summary>
		public DefaultableBoolean RightAlignDropDown
		{
			get
			{
				return m_rightAlignDropDown;
			}
			set
			{
				m_rightAlignDropDown = value;
			}
		}

		/// <summary>
		/// The button whose Control this is, or null.
		/// </summary>
		public static DropDownEditorButton FromControl(Control control)
		{
			DropDownEditorButton button;
			if (control != null && s_byControl.TryGetValue(control, out button))
			{
				return button;
			}
			return null;
		}

		/// <summary>
		/// Closes the drop-down.
		/// </summary>
		public void CloseUp()
		{
			if (m_dropDown != null && m_dropDown.Visible)
			{
				m_dropDown.Close();
			}
		}

		internal override void OnClick()
		{
			if (m_editor == null || m_control == null)
			{
				return;
			}
			if (m_dropDown != null && m_dropDown.Visible)
			{
				CloseUp();
				return;
			}
			BeforeEditorButtonDropDownEventArgs args = new BeforeEditorButtonDropDownEventArgs(this);
			m_editor.OnBeforeEditorButtonDropDown(args);
			if (args.Cancel)
			{
				return;
			}
			if (m_dropDown == null || m_hostedControl != m_control)
			{
				if (m_dropDown != null)
				{
					m_dropDown.Dispose();
				}
				m_dropDown = new ToolStripDropDown();
				m_dropDown.Padding = Padding.Empty;
				ToolStripControlHost host = new ToolStripControlHost(m_control);
				// Mono's host disposes its control when finalized, off the UI thread; the host is
				// disposed with the editor instead.
				GC.SuppressFinalize(host);
				host.AutoSize = false;
				host.Margin = Padding.Empty;
				host.Padding = Padding.Empty;
				host.Size = m_control.Size;
				m_dropDown.Items.Add(host);
				m_dropDown.Closed += new ToolStripDropDownClosedEventHandler(OnDropDownClosed);
				m_hostedControl = m_control;
			}
			m_control.Visible = true;
			int x = m_rightAlignDropDown == DefaultableBoolean.False ? 0 : m_editor.Width - m_control.Width;
			m_dropDown.Show(m_editor, new Point(x, m_editor.Height));
			m_control.Focus();
		}

		internal override void Dispose()
		{
			if (m_control != null)
			{
				s_byControl.Remove(m_control);
			}
			if (m_dropDown != null)
			{
				m_dropDown.Dispose();
				m_dropDown = null;
			}
		}

		private void OnDropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			if (m_editor != null)
			{
				m_editor.OnAfterEditorButtonCloseUp(new EditorButtonEventArgs(this));
			}
		}
	}

	public class EditorButtonsCollection
	{
		private readonly UltraTextEditor m_editor;
		private readonly List<EditorButtonBase> m_buttons = new List<EditorButtonBase>();

		internal EditorButtonsCollection(UltraTextEditor editor)
		{
			m_editor = editor;
		}

		public EditorButtonBase this[string key]
		{
			get
			{
				foreach (EditorButtonBase button in m_buttons)
				{
					if (string.Equals(button.Key, key, StringComparison.OrdinalIgnoreCase))
					{
						return button;
					}
				}
				throw new KeyNotFoundException("No editor button with key '" + key + "'.");
			}
		}

		public void Add(EditorButtonBase button)
		{
			button.m_editor = m_editor;
			m_buttons.Add(button);
			m_editor.AddButton(button);
		}

		internal List<EditorButtonBase> ToList()
		{
			return new List<EditorButtonBase>(m_buttons);
		}
	}

	#endregion

	/// <summary>
	/// A TextBox with optional buttons at its right side.
	/// </summary>
	public class UltraTextEditor : UserControl, ISupportInitialize
	{
		private readonly TextBox m_textBox;
		private readonly EditorButtonsCollection m_buttonsRight;

		public event EditorButtonEventHandler AfterEditorButtonCloseUp;

		public event BeforeEditorButtonDropDownEventHandler BeforeEditorButtonDropDown;

		public UltraTextEditor()
		{
			m_textBox = new TextBox();
			m_textBox.Dock = DockStyle.Fill;
			m_textBox.TextChanged += delegate(object sender, EventArgs e)
			{
				OnTextChanged(e);
			};
			Controls.Add(m_textBox);
			m_buttonsRight = new EditorButtonsCollection(this);
			Size = new Size(100, m_textBox.PreferredHeight);
		}

		public override string Text
		{
			get
			{
				return m_textBox.Text;
			}
			set
			{
				m_textBox.Text = value;
			}
		}

		/// <summary>
		/// The text being edited.
		/// </summary>
		public string CurrentEditText
		{
			get
			{
				return m_textBox.Text;
			}
		}

		/// <summary>
		/// The value of the editor, which is its text.
		/// </summary>
		public object Value
		{
			get
			{
				return m_textBox.Text;
			}
			set
			{
				m_textBox.Text = value == null ? "" : value.ToString();
			}
		}

		public CharacterCasing CharacterCasing
		{
			get
			{
				return m_textBox.CharacterCasing;
			}
			set
			{
				m_textBox.CharacterCasing = value;
			}
		}

		public int MaxLength
		{
			get
			{
				return m_textBox.MaxLength;
			}
			set
			{
				m_textBox.MaxLength = value;
			}
		}

		public EditorButtonsCollection ButtonsRight
		{
			get
			{
				return m_buttonsRight;
			}
		}

		/// <summary>
		/// Moves the input focus into the text.
		/// </summary>
		public new void Select()
		{
			m_textBox.Select();
		}

		public new bool Focus()
		{
			return m_textBox.Focus();
		}

		internal void AddButton(EditorButtonBase editorButton)
		{
			Button button = new Button();
			button.Text = "\u25BC";
			button.Font = new Font(Font.FontFamily, 6f);
			button.Width = 18;
			button.Dock = DockStyle.Right;
			button.TabStop = false;
			button.Click += delegate(object sender, EventArgs e)
			{
				editorButton.OnClick();
			};
			Controls.Add(button);
			m_textBox.BringToFront();
		}

		internal void OnBeforeEditorButtonDropDown(BeforeEditorButtonDropDownEventArgs e)
		{
			if (BeforeEditorButtonDropDown != null)
			{
				BeforeEditorButtonDropDown(this, e);
			}
		}

		internal void OnAfterEditorButtonCloseUp(EditorButtonEventArgs e)
		{
			if (AfterEditorButtonCloseUp != null)
			{
				AfterEditorButtonCloseUp(this, e);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (EditorButtonBase button in m_buttonsRight.ToList())
				{
					button.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}

	public class UltraCheckEditor : CheckBox
	{
		public bool UseMnemonics
		{
			get
			{
				return UseMnemonic;
			}
			set
			{
				UseMnemonic = value;
			}
		}
	}

	/// <summary>
	/// A column of radio buttons, one per item. CheckedIndex is the checked item (-1 for none);
	/// ValueChanged is raised whenever it changes, by a click or in code.
	/// </summary>
	public class UltraOptionSet : Panel, ISupportInitialize
	{
		private readonly ValueListItemsCollection m_items = new ValueListItemsCollection();
		private readonly List<RadioButton> m_radios = new List<RadioButton>();
		private int m_checkedIndex = -1;
		private int m_itemSpacingVertical;
		private UIElementBorderStyle m_borderStyle;
		private bool m_useMnemonics;
		private bool m_syncing;

		public event EventHandler ValueChanged;

		public UltraOptionSet()
		{
			m_items.Changed += delegate(object sender, EventArgs e)
			{
				RebuildRadios();
			};
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public ValueListItemsCollection Items
		{
			get
			{
				return m_items;
			}
		}

		public int CheckedIndex
		{
			get
			{
				return m_checkedIndex;
			}
			set
			{
				if (value == m_checkedIndex)
				{
					return;
				}
				m_checkedIndex = value;
				SyncRadios();
				if (ValueChanged != null)
				{
					ValueChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// The display text of the checked item. Setting the text of an item checks it.
		/// </summary>
		public override string Text
		{
			get
			{
				if (m_checkedIndex >= 0 && m_checkedIndex < m_items.Count)
				{
					return m_items[m_checkedIndex].DisplayText;
				}
				return "";
			}
			set
			{
				for (int i = 0; i < m_items.Count; i++)
				{
					if (m_items[i].DisplayText == value)
					{
						CheckedIndex = i;
						return;
					}
				}
			}
		}

		public int ItemSpacingVertical
		{
			get
			{
				return m_itemSpacingVertical;
			}
			set
			{
				m_itemSpacingVertical = value;
				LayoutRadios();
			}
		}

		public new UIElementBorderStyle BorderStyle
		{
			get
			{
				return m_borderStyle;
			}
			set
			{
				m_borderStyle = value;
				Invalidate();
			}
		}

		public bool UseMnemonics
		{
			get
			{
				return m_useMnemonics;
			}
			set
			{
				m_useMnemonics = value;
				foreach (RadioButton radio in m_radios)
				{
					radio.UseMnemonic = value;
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_borderStyle == UIElementBorderStyle.Solid || m_borderStyle == UIElementBorderStyle.Dashed || m_borderStyle == UIElementBorderStyle.Dotted)
			{
				using (Pen pen = new Pen(SystemColors.ControlDark))
				{
					if (m_borderStyle == UIElementBorderStyle.Dashed)
					{
						pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
					}
					else if (m_borderStyle == UIElementBorderStyle.Dotted)
					{
						pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					}
					e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutRadios();
		}

		private void RebuildRadios()
		{
			foreach (RadioButton radio in m_radios)
			{
				Controls.Remove(radio);
				radio.Dispose();
			}
			m_radios.Clear();
			for (int i = 0; i < m_items.Count; i++)
			{
				RadioButton radio = new RadioButton();
				radio.Text = m_items[i].DisplayText;
				radio.UseMnemonic = m_useMnemonics;
				radio.BackColor = Color.Transparent;
				radio.AutoCheck = true;
				int index = i;
				radio.CheckedChanged += delegate(object sender, EventArgs e)
				{
					if (!m_syncing && radio.Checked)
					{
						CheckedIndex = index;
					}
				};
				m_radios.Add(radio);
				Controls.Add(radio);
			}
			LayoutRadios();
			SyncRadios();
		}

		private void LayoutRadios()
		{
			int y = 2;
			foreach (RadioButton radio in m_radios)
			{
				int height = Font.Height + 4;
				radio.SetBounds(3, y, Math.Max(10, Width - 6), height);
				y += height + m_itemSpacingVertical;
			}
		}

		private void SyncRadios()
		{
			m_syncing = true;
			try
			{
				for (int i = 0; i < m_radios.Count; i++)
				{
					m_radios[i].Checked = i == m_checkedIndex;
				}
			}
			finally
			{
				m_syncing = false;
			}
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}

	/// <summary>
	/// A combo box of the installed font names.
	/// </summary>
	public class UltraFontNameEditor : UltraComboBase, ISupportInitialize
	{
		public UltraFontNameEditor()
		{
			foreach (FontFamily family in FontFamily.Families)
			{
				Items.Add(family.Name);
			}
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}

	/// <summary>
	/// A ComboBox whose drop-down style is set in Infragistics's terms.
	/// </summary>
	public class UltraComboBase : ComboBox
	{
		private DropDownStyle m_dropDownStyle;

		public new DropDownStyle DropDownStyle
		{
			get
			{
				return m_dropDownStyle;
			}
			set
			{
				m_dropDownStyle = value;
				base.DropDownStyle = value == Infragistics.Win.DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
			}
		}
	}

	/// <summary>
	/// A ComboBox that raises ValueChanged and SelectionChanged when its selection changes.
	/// </summary>
	public class UltraComboEditor : UltraComboBase, ISupportInitialize
	{
		public event EventHandler ValueChanged;

		public event EventHandler SelectionChanged;

		public event EventHandler AfterDropDown;

		public event EventHandler AfterCloseUp;

		/// <summary>Opens the list.</summary>
		public new void DropDown()
		{
			DroppedDown = true;
		}

		/// <summary>Closes the list.</summary>
		public void CloseUp()
		{
			DroppedDown = false;
		}

		protected override void OnDropDown(EventArgs e)
		{
			base.OnDropDown(e);
			if (AfterDropDown != null)
			{
				AfterDropDown(this, EventArgs.Empty);
			}
		}

		protected override void OnDropDownClosed(EventArgs e)
		{
			base.OnDropDownClosed(e);
			if (AfterCloseUp != null)
			{
				AfterCloseUp(this, EventArgs.Empty);
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (ValueChanged != null)
			{
				ValueChanged(this, EventArgs.Empty);
			}
			if (SelectionChanged != null)
			{
				SelectionChanged(this, EventArgs.Empty);
			}
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}

	/// <summary>
	/// Shows a colour with its name; a click opens a colour dialog. Every colour change raises
	/// ColorWin32Changed, ColorOleChanged and ColorHtmlChanged. Until a colour is chosen or set,
	/// the DefaultColor is shown.
	/// </summary>
	public class UltraColorPicker : Control, ISupportInitialize
	{
		private Color m_color = Color.Black;
		private Color m_defaultColor = Color.Black;
		private bool m_hasValue;

		public event EventHandler ColorWin32Changed;

		public event EventHandler ColorOleChanged;

		public event EventHandler ColorHtmlChanged;

		public event EventHandler ColorChanged;

		/// <summary>The colour chosen.</summary>
		public Color Color
		{
			get
			{
				return m_color;
			}
			set
			{
				SetColor(value);
			}
		}

		public UltraColorPicker()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			Size = new Size(144, 21);
		}

		/// <summary>
		/// The colour as a Win32 COLORREF (0x00BBGGRR).
		/// </summary>
		public int ColorWin32
		{
			get
			{
				return ColorTranslator.ToWin32(m_color);
			}
			set
			{
				SetColor(ColorTranslator.FromWin32(value));
			}
		}

		/// <summary>
		/// The colour, always a boxed Color. Setting a Color selects it, a string selects the
		/// colour of that name (as Text), and null or DBNull goes back to the DefaultColor.
		/// </summary>
		public object Value
		{
			get
			{
				return m_color;
			}
			set
			{
				if (value is Color)
				{
					SetColor((Color)value);
				}
				else if (value is string)
				{
					Text = (string)value;
				}
				else if (value == null || value is DBNull)
				{
					SetColor(m_defaultColor);
					m_hasValue = false;
				}
			}
		}

		/// <summary>
		/// The colour shown while no colour has been chosen or set.
		/// </summary>
		public Color DefaultColor
		{
			get
			{
				return m_defaultColor;
			}
			set
			{
				m_defaultColor = value;
				if (!m_hasValue)
				{
					SetColor(value);
					m_hasValue = false;
				}
			}
		}

		/// <summary>
		/// The colour's name. Setting a known colour name selects that colour.
		/// </summary>
		public override string Text
		{
			get
			{
				return m_color.IsNamedColor ? m_color.Name : ColorTranslator.ToHtml(m_color);
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					return;
				}
				Color color = Color.FromName(value);
				if (color.IsKnownColor)
				{
					SetColor(color);
				}
				else if (value.StartsWith("#"))
				{
					SetColor(ColorTranslator.FromHtml(value));
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle bounds = ClientRectangle;
			e.Graphics.FillRectangle(Enabled ? SystemBrushes.Window : SystemBrushes.Control, bounds);
			ControlPaint.DrawBorder3D(e.Graphics, bounds, Border3DStyle.Sunken);
			Rectangle swatch = new Rectangle(4, 4, Math.Max(4, Height - 8) * 2, Math.Max(4, Height - 8));
			using (Brush brush = new SolidBrush(m_color))
			{
				e.Graphics.FillRectangle(brush, swatch);
			}
			e.Graphics.DrawRectangle(Pens.Black, swatch);
			Rectangle textBounds = new Rectangle(swatch.Right + 4, 0, Width - swatch.Right - 24, Height);
			TextRenderer.DrawText(e.Graphics, Text, Font, textBounds, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			ControlPaint.DrawComboButton(e.Graphics, new Rectangle(Width - 19, 2, 17, Height - 4), Enabled ? ButtonState.Normal : ButtonState.Inactive);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			using (ColorDialog dialog = new ColorDialog())
			{
				dialog.Color = m_color;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					SetColor(dialog.Color);
				}
			}
		}

		private void SetColor(Color color)
		{
			m_hasValue = true;
			if (color == m_color)
			{
				return;
			}
			m_color = color;
			Invalidate();
			OnTextChanged(EventArgs.Empty);
			if (ColorChanged != null)
			{
				ColorChanged(this, EventArgs.Empty);
			}
			if (ColorWin32Changed != null)
			{
				ColorWin32Changed(this, EventArgs.Empty);
			}
			if (ColorOleChanged != null)
			{
				ColorOleChanged(this, EventArgs.Empty);
			}
			if (ColorHtmlChanged != null)
			{
				ColorHtmlChanged(this, EventArgs.Empty);
			}
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}

	/// <summary>
	/// A PictureBox that fits its image into the DisplayRectangle: with MaintainAspectRatio the
	/// image keeps its proportions and is centred along the spare side, otherwise it is stretched
	/// to fill. The background comes from the Appearance (BackColor, with BackColor2 as a
	/// vertical or horizontal gradient over the control or the whole form), else from BackColor.
	/// </summary>
	public class UltraPictureBox : PictureBox
	{
		private UIElementBorderStyle m_borderStyle;
		private Appearance m_appearance;
		private bool m_maintainAspectRatio = true;
		private ScaleImage m_scaleImage;

		public UltraPictureBox()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			Appearance = new Appearance();
			base.SizeMode = PictureBoxSizeMode.Zoom;
		}

		public new UIElementBorderStyle BorderStyle
		{
			get
			{
				return m_borderStyle;
			}
			set
			{
				m_borderStyle = value;
				base.BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
			}
		}

		public Color BorderShadowColor { get; set; }

		public Color ImageTransparentColor { get; set; }

		public Appearance Appearance
		{
			get
			{
				return m_appearance;
			}
			set
			{
				Appearance.Hook(ref m_appearance, value ?? new Appearance(), OnAppearanceChanged);
				Invalidate();
			}
		}

		/// <summary>
		/// True keeps the image's proportions (the default); false stretches it to the control.
		/// </summary>
		public bool MaintainAspectRatio
		{
			get
			{
				return m_maintainAspectRatio;
			}
			set
			{
				m_maintainAspectRatio = value;
				base.SizeMode = value ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.StretchImage;
			}
		}

		/// <summary>
		/// Only stored: the image is always fitted to the DisplayRectangle, where callers that map
		/// mouse positions onto the image expect it.
		/// </summary>
		public ScaleImage ScaleImage
		{
			get
			{
				return m_scaleImage;
			}
			set
			{
				m_scaleImage = value;
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Color backColor = m_appearance.BackColor.IsEmpty ? BackColor : m_appearance.BackColor;
			// A picture box with no colour of its own shows a window background.
			if (backColor.A == 0)
			{
				backColor = SystemColors.Window;
			}
			Color backColor2 = m_appearance.BackColor2;
			GradientStyle style = m_appearance.BackGradientStyle;
			if (backColor2.IsEmpty || (style != GradientStyle.Vertical && style != GradientStyle.Horizontal))
			{
				using (Brush brush = new SolidBrush(backColor))
				{
					e.Graphics.FillRectangle(brush, ClientRectangle);
				}
				return;
			}
			Rectangle span = ClientRectangle;
			Form form = FindForm();
			if (m_appearance.BackGradientAlignment == GradientAlignment.Form && form != null)
			{
				span = RectangleToClient(form.RectangleToScreen(form.ClientRectangle));
			}
			if (span.Width <= 0 || span.Height <= 0)
			{
				return;
			}
			LinearGradientMode mode = style == GradientStyle.Vertical ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
			using (LinearGradientBrush brush = new LinearGradientBrush(span, backColor, backColor2, mode))
			{
				e.Graphics.FillRectangle(brush, ClientRectangle);
			}
		}

		private void OnAppearanceChanged(object sender, EventArgs e)
		{
			Invalidate();
		}
	}
}
