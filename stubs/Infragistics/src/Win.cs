// Stand-in for Infragistics.Win (NetAdvantage for WinForms): Appearance, ValueList, UIElement, enums and the draw/data filter interfaces, plus UltraWinScrollBar.ScrollBarUIElement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region Enums

	public enum DefaultableBoolean
	{
		Default,
		True,
		False
	}

	public enum UIElementBorderStyle
	{
		Default,
		None,
		Solid,
		Dashed,
		Dotted
	}

	public enum UIElementButtonStyle
	{
		Default,
		Button
	}

	public enum GradientStyle
	{
		Default,
		None,
		Vertical,
		Horizontal
	}

	/// <summary>
	/// What a gradient spans: the element itself, or the whole form it is on.
	/// </summary>
	public enum GradientAlignment
	{
		Default,
		Element,
		Form
	}

	public enum ScaleImage
	{
		Default,
		Never,
		OnlyWhenNeeded,
		Always
	}

	public enum HAlign
	{
		Default,
		Left,
		Center,
		Right
	}

	public enum VAlign
	{
		Default,
		Top,
		Middle,
		Bottom
	}

	public enum HeaderStyle
	{
		Default,
		WindowsXPCommand
	}

	public enum TextTrimming
	{
		Default,
		None,
		Word
	}

	public enum DropDownStyle
	{
		Default,
		DropDown,
		DropDownList
	}

	[Flags]
	public enum DrawPhase
	{
		None = 0,
		BeforeDrawElement = 1
	}

	[Flags]
	public enum AppearancePropFlags
	{
		ForeColor = 1
	}

	public enum ConversionDirection
	{
		EditorToOwner,
		OwnerToEditor,
		EditorToDisplay,
		DisplayToEditor
	}

	#endregion

	#region Appearance

	/// <summary>
	/// Font settings of an Appearance. Empty values (and Default for the styles) leave the owner's
	/// font as it is.
	/// </summary>
	public class FontData
	{
		private string m_name;
		private float m_sizeInPoints;
		private DefaultableBoolean m_bold;
		private DefaultableBoolean m_italic;
		private DefaultableBoolean m_underline;
		internal event EventHandler Changed;

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
				OnChanged();
			}
		}

		public float SizeInPoints
		{
			get
			{
				return m_sizeInPoints;
			}
			set
			{
				m_sizeInPoints = value;
				OnChanged();
			}
		}

		public DefaultableBoolean Bold
		{
			get
			{
				return m_bold;
			}
			set
			{
				m_bold = value;
				OnChanged();
			}
		}

		public DefaultableBoolean Italic
		{
			get
			{
				return m_italic;
			}
			set
			{
				m_italic = value;
				OnChanged();
			}
		}

		public DefaultableBoolean Underline
		{
			get
			{
				return m_underline;
			}
			set
			{
				m_underline = value;
				OnChanged();
			}
		}

		private void OnChanged()
		{
			if (Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The style with one flag set (True), cleared (False) or left (Default).
		/// </summary>
		internal static FontStyle ApplyStyle(FontStyle style, FontStyle flag, DefaultableBoolean value)
		{
			if (value == DefaultableBoolean.True)
			{
				return style | flag;
			}
			if (value == DefaultableBoolean.False)
			{
				return style & ~flag;
			}
			return style;
		}

		/// <summary>
		/// The baseFont with this name, size and styles applied, or baseFont itself when none is
		/// set.
		/// </summary>
		internal Font Apply(Font baseFont)
		{
			FontStyle style = ApplyStyle(baseFont.Style, FontStyle.Bold, m_bold);
			style = ApplyStyle(style, FontStyle.Italic, m_italic);
			style = ApplyStyle(style, FontStyle.Underline, m_underline);
			if (string.IsNullOrEmpty(m_name) && m_sizeInPoints <= 0 && style == baseFont.Style)
			{
				return baseFont;
			}
			string name = string.IsNullOrEmpty(m_name) ? baseFont.FontFamily.Name : m_name;
			float size = m_sizeInPoints > 0 ? m_sizeInPoints : baseFont.SizeInPoints;
			try
			{
				return new Font(name, size, style, GraphicsUnit.Point);
			}
			catch (ArgumentException)
			{
				return baseFont;
			}
		}
	}

	/// <summary>
	/// A set of display settings. The controls read the settings they can show; the others are
	/// only stored. Changed is raised on every property change so owners can redraw.
	/// </summary>
	public class Appearance
	{
		/// <summary>Puts value into the field, moving the change handler from the old appearance to it.</summary>
		internal static void Hook(ref Appearance field, Appearance value, EventHandler changed)
		{
			if (field != null)
			{
				field.Changed -= changed;
			}
			field = value;
			if (field != null)
			{
				field.Changed += changed;
			}
		}

		private Color m_backColor = Color.Empty;
		private Color m_backColor2 = Color.Empty;
		private Color m_borderColor = Color.Empty;
		private Color m_foreColor = Color.Empty;
		private GradientStyle m_backGradientStyle;
		private GradientAlignment m_backGradientAlignment;
		private object m_image;
		private HAlign m_imageHAlign;
		private VAlign m_imageVAlign;
		private HAlign m_textHAlign;
		private TextTrimming m_textTrimming;
		private FontData m_fontData;
		private Image m_loadedImage;
		private string m_loadedImageName;

		internal event EventHandler Changed;

		public Appearance()
		{
			m_fontData = new FontData();
			m_fontData.Changed += delegate(object sender, EventArgs e)
			{
				OnChanged();
			};
		}

		public Appearance(string key) : this()
		{
		}

		public Color BackColor
		{
			get
			{
				return m_backColor;
			}
			set
			{
				m_backColor = value;
				OnChanged();
			}
		}

		public Color BackColor2
		{
			get
			{
				return m_backColor2;
			}
			set
			{
				m_backColor2 = value;
				OnChanged();
			}
		}

		public GradientStyle BackGradientStyle
		{
			get
			{
				return m_backGradientStyle;
			}
			set
			{
				m_backGradientStyle = value;
				OnChanged();
			}
		}

		public GradientAlignment BackGradientAlignment
		{
			get
			{
				return m_backGradientAlignment;
			}
			set
			{
				m_backGradientAlignment = value;
				OnChanged();
			}
		}

		public Color BorderColor
		{
			get
			{
				return m_borderColor;
			}
			set
			{
				m_borderColor = value;
				OnChanged();
			}
		}

		public Color ForeColor
		{
			get
			{
				return m_foreColor;
			}
			set
			{
				m_foreColor = value;
				OnChanged();
			}
		}

		/// <summary>
		/// An Image, or an int index into the owner's small image list.
		/// </summary>
		public object Image
		{
			get
			{
				return m_image;
			}
			set
			{
				m_image = value;
				OnChanged();
			}
		}

		public HAlign ImageHAlign
		{
			get
			{
				return m_imageHAlign;
			}
			set
			{
				m_imageHAlign = value;
				OnChanged();
			}
		}

		public VAlign ImageVAlign
		{
			get
			{
				return m_imageVAlign;
			}
			set
			{
				m_imageVAlign = value;
				OnChanged();
			}
		}

		public HAlign TextHAlign
		{
			get
			{
				return m_textHAlign;
			}
			set
			{
				m_textHAlign = value;
				OnChanged();
			}
		}

		/// <summary>
		/// TextHAlign by name, e.g. "Right".
		/// </summary>
		public string TextHAlignAsString
		{
			get
			{
				return m_textHAlign.ToString();
			}
			set
			{
				TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true);
			}
		}

		public TextTrimming TextTrimming
		{
			get
			{
				return m_textTrimming;
			}
			set
			{
				m_textTrimming = value;
				OnChanged();
			}
		}

		public FontData FontData
		{
			get
			{
				return m_fontData;
			}
		}

		private void OnChanged()
		{
			if (Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The Image as a picture: an Image as is, an int looked up in images, a string as the
		/// name of a picture file (relative names from the program's folder), otherwise null.
		/// </summary>
		internal Image ResolveImage(ImageList images)
		{
			if (m_image is Image)
			{
				return (Image)m_image;
			}
			if (m_image is string)
			{
				return LoadImageFile((string)m_image);
			}
			if (m_image is int && images != null)
			{
				int index = (int)m_image;
				if (index >= 0 && index < images.Images.Count)
				{
					return images.Images[index];
				}
			}
			return null;
		}

		/// <summary>
		/// The picture in the named file, loaded once; null when there is no such picture.
		/// </summary>
		private Image LoadImageFile(string fileName)
		{
			if (m_loadedImage != null && m_loadedImageName == fileName)
			{
				return m_loadedImage;
			}
			string path = fileName;
			try
			{
				if (string.IsNullOrEmpty(path))
				{
					return null;
				}
				if (!System.IO.Path.IsPathRooted(path))
				{
					path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
				}
				if (!System.IO.File.Exists(path))
				{
					return null;
				}
				// A copy, so that the file is not kept open.
				using (Image fromFile = System.Drawing.Image.FromFile(path))
				{
					m_loadedImage = new Bitmap(fromFile);
				}
				m_loadedImageName = fileName;
				return m_loadedImage;
			}
			catch (Exception e)
			{
				if (e is OutOfMemoryException || e is ArgumentException || e is System.IO.IOException || e is NotSupportedException || e is UnauthorizedAccessException)
				{
					return null;
				}
				throw;
			}
		}

		internal static ContentAlignment ToContentAlignment(HAlign align, ContentAlignment fallback)
		{
			switch (align)
			{
				case HAlign.Left:
					return ContentAlignment.MiddleLeft;
				case HAlign.Center:
					return ContentAlignment.MiddleCenter;
				case HAlign.Right:
					return ContentAlignment.MiddleRight;
			}
			return fallback;
		}
	}

	/// <summary>
	/// Resolved appearance values, filled by ResolveAppearance.
	/// </summary>
	public struct AppearanceData
	{
		private Color m_foreColor;

		public Color ForeColor
		{
			get
			{
				return m_foreColor;
			}
			set
			{
				m_foreColor = value;
			}
		}
	}

	#endregion

	#region ValueList

	public class ValueListItem
	{
		private object m_dataValue;
		private string m_displayText;

		public ValueListItem()
		{
		}

		internal ValueListItem(object dataValue)
		{
			m_dataValue = dataValue;
		}

		public object DataValue
		{
			get
			{
				return m_dataValue;
			}
			set
			{
				m_dataValue = value;
			}
		}

		/// <summary>
		/// The text shown; when not set, the data value as text.
		/// </summary>
		public string DisplayText
		{
			get
			{
				if (m_displayText != null)
				{
					return m_displayText;
				}
				return m_dataValue == null ? "" : m_dataValue.ToString();
			}
			set
			{
				m_displayText = value;
			}
		}

		public override string ToString()
		{
			return DisplayText;
		}
	}

	/// <summary>
	/// The items of a ValueList, an option set or a combo tool.
	/// </summary>
	public class ValueListItemsCollection : IEnumerable
	{
		private readonly List<ValueListItem> m_items = new List<ValueListItem>();
		internal event EventHandler Changed;

		internal int Count
		{
			get
			{
				return m_items.Count;
			}
		}

		internal ValueListItem this[int index]
		{
			get
			{
				return m_items[index];
			}
		}

		/// <summary>
		/// Adds a ValueListItem as is; any other value becomes the data value of a new item.
		/// </summary>
		public ValueListItem Add(object dataValue)
		{
			ValueListItem item = dataValue as ValueListItem;
			if (item == null)
			{
				item = new ValueListItem(dataValue);
			}
			m_items.Add(item);
			OnChanged();
			return item;
		}

		public void AddRange(ValueListItem[] items)
		{
			m_items.AddRange(items);
			OnChanged();
		}

		public void Clear()
		{
			m_items.Clear();
			OnChanged();
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.GetEnumerator();
		}

		private void OnChanged()
		{
			if (Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}
	}

	public class ValueList
	{
		private readonly ValueListItemsCollection m_items = new ValueListItemsCollection();

		public ValueList()
		{
		}

		public ValueList(int key)
		{
		}

		public ValueListItemsCollection ValueListItems
		{
			get
			{
				return m_items;
			}
		}
	}

	#endregion

	#region UI elements and filters

	/// <summary>
	/// A rectangle of a control's drawing, with the element it lies in as parent.
	/// </summary>
	public class UIElement
	{
		private readonly UIElement m_parent;
		private Rectangle m_rect;

		internal UIElement(UIElement parent, Rectangle rect)
		{
			m_parent = parent;
			m_rect = rect;
		}

		internal UIElement Parent
		{
			get
			{
				return m_parent;
			}
		}

		public Rectangle Rect
		{
			get
			{
				return m_rect;
			}
			internal set
			{
				m_rect = value;
			}
		}

		public Rectangle RectInsideBorders
		{
			get
			{
				return m_rect;
			}
		}

		/// <summary>
		/// The nearest enclosing element of the given type, not counting this one; null if none.
		/// </summary>
		public UIElement GetAncestor(Type type)
		{
			for (UIElement element = m_parent; element != null; element = element.m_parent)
			{
				if (type.IsInstanceOfType(element))
				{
					return element;
				}
			}
			return null;
		}

		/// <summary>
		/// The innermost element at the point, or null when the point is outside this one.
		/// </summary>
		public virtual UIElement ElementFromPoint(Point point)
		{
			return m_rect.Contains(point) ? this : null;
		}
	}

	public struct UIElementDrawParams
	{
		private readonly UIElement m_element;
		private readonly Graphics m_graphics;
		private readonly Font m_font;

		internal UIElementDrawParams(UIElement element, Graphics graphics, Font font)
		{
			m_element = element;
			m_graphics = graphics;
			m_font = font;
		}

		public UIElement Element
		{
			get
			{
				return m_element;
			}
		}

		public Graphics Graphics
		{
			get
			{
				return m_graphics;
			}
		}

		public Font Font
		{
			get
			{
				return m_font;
			}
		}
	}

	/// <summary>
	/// Lets a caller draw some elements itself. DrawElement returns true when it drew the element
	/// and the default drawing must be skipped.
	/// </summary>
	public interface IUIElementDrawFilter
	{
		DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);

		bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
	}

	public class EditorDataFilterConvertArgs
	{
		private readonly ConversionDirection m_direction;
		private readonly object m_value;

		internal EditorDataFilterConvertArgs(ConversionDirection direction, object value)
		{
			m_direction = direction;
			m_value = value;
		}

		public ConversionDirection Direction
		{
			get
			{
				return m_direction;
			}
		}

		public object Value
		{
			get
			{
				return m_value;
			}
		}

		public bool IsValid { get; set; }

		public bool Handled { get; set; }
	}

	/// <summary>
	/// Converts values between the data and the shown text. A result counts only when the filter
	/// sets Handled.
	/// </summary>
	public interface IEditorDataFilter
	{
		object Convert(EditorDataFilterConvertArgs conversionArgs);
	}

	#endregion

	#region Office 2003 colours

	public class Office2003ColorTable
	{
		private static readonly Office2003ColorTable s_colors = new Office2003ColorTable();

		private Office2003ColorTable()
		{
		}

		public static Office2003ColorTable Colors
		{
			get
			{
				return s_colors;
			}
		}

		public Color HighlightPopupMenuItem
		{
			get
			{
				return Color.FromArgb(255, 238, 194);
			}
		}
	}

	public static class Office2003Colors
	{
		public static Color MenuIconAreaGradientLight
		{
			get
			{
				return Color.FromArgb(227, 239, 255);
			}
		}

		public static Color MenuIconAreaGradientDark
		{
			get
			{
				return Color.FromArgb(135, 173, 228);
			}
		}
	}

	#endregion
}

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// A scroll bar element. The stand-in controls use native scroll bars, which are drawn outside
	/// their client area, so no element of this type is ever reported.
	/// </summary>
	public class ScrollBarUIElement : UIElement
	{
		internal ScrollBarUIElement(UIElement parent, System.Drawing.Rectangle rect) : base(parent, rect)
		{
		}
	}
}
