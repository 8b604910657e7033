// Stand-in for Infragistics.Win.UltraWinToolbars (NetAdvantage for WinForms): UltraToolbarsManager with its tools, shown as ToolStrips in the dock areas and as ContextMenuStrips for popup menus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	#region Enums

	public enum DockedPosition
	{
		Top,
		Bottom,
		Left,
		Right
	}

	public enum GrabHandleStyle
	{
		Default,
		Edge,
		Edges,
		Hidden,
		NoGlyph
	}

	public enum RuntimeCustomizationOptions
	{
		Default,
		None
	}

	public enum ToolbarStyle
	{
		Default,
		Office2003,
		OfficeXP
	}

	public enum ToolDisplayStyle
	{
		Default,
		ImageAndText,
		ImageOnly,
		TextOnlyAlways
	}

	public enum StateButtonMenuDisplayStyle
	{
		Default,
		DisplayCheckmark
	}

	/// <summary>
	/// How a popup menu tool on a toolbar shows its arrow: Segmented splits the button, so that
	/// its face raises ToolClick and only the arrow opens the menu.
	/// </summary>
	public enum DropDownArrowStyle
	{
		Default,
		Standard,
		Segmented
	}

	#endregion

	#region Events

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	public class ToolClickEventArgs : EventArgs
	{
		private readonly ToolBase m_tool;

		public ToolClickEventArgs(ToolBase tool)
		{
			m_tool = tool;
		}

		public ToolBase Tool
		{
			get
			{
				return m_tool;
			}
		}
	}

	#endregion

	#region Tool properties

	/// <summary>
	/// Holds the Appearance of a tool in one image size, and the one it has on menus.
	/// </summary>
	public class ToolAppearances
	{
		private readonly SharedProps m_owner;
		private Appearance m_appearance;
		private Appearance m_appearanceOnMenu;

		internal ToolAppearances(SharedProps owner)
		{
			m_owner = owner;
		}

		public Appearance Appearance
		{
			get
			{
				if (m_appearance == null)
				{
					Appearance = new Appearance();
				}
				return m_appearance;
			}
			set
			{
				Appearance.Hook(ref m_appearance, value, OnAppearanceChanged);
				m_owner.OnSubObjectChanged();
			}
		}

		/// <summary>
		/// The Appearance the tool has on a popup menu; when not set, Appearance is used there too.
		/// </summary>
		public Appearance AppearanceOnMenu
		{
			get
			{
				if (m_appearanceOnMenu == null)
				{
					AppearanceOnMenu = new Appearance();
				}
				return m_appearanceOnMenu;
			}
			set
			{
				Appearance.Hook(ref m_appearanceOnMenu, value, OnAppearanceChanged);
				m_owner.OnSubObjectChanged();
			}
		}

		internal Appearance AppearanceIfSet
		{
			get
			{
				return m_appearance;
			}
		}

		internal Appearance AppearanceOnMenuIfSet
		{
			get
			{
				return m_appearanceOnMenu;
			}
		}

		private void OnAppearanceChanged(object sender, EventArgs e)
		{
			m_owner.OnSubObjectChanged();
		}
	}

	/// <summary>
	/// The properties shared by every instance of a tool (the root tool in the manager's Tools and
	/// its copies on toolbars and menus).
	/// </summary>
	public class SharedProps : SubObjectBase
	{
		private readonly ToolBase m_tool;
		private string m_caption;
		private string m_category;
		private string m_customizerCaption;
		private string m_customizerDescription;
		private string m_toolTipText;
		private bool m_enabled = true;
		private bool m_visible = true;
		private int m_width;
		private int m_minWidth;
		private int m_maxWidth;
		private Shortcut m_shortcut;
		private ToolDisplayStyle m_displayStyle;
		private readonly ToolAppearances m_appearancesSmall;
		private readonly ToolAppearances m_appearancesLarge;

		internal SharedProps(ToolBase tool)
		{
			m_tool = tool;
			m_appearancesSmall = new ToolAppearances(this);
			m_appearancesLarge = new ToolAppearances(this);
		}

		public string Caption
		{
			get
			{
				return m_caption;
			}
			set
			{
				m_caption = value;
				OnSubObjectChanged();
			}
		}

		/// <summary>
		/// The group the Customize dialog lists the tool under.
		/// </summary>
		public string Category
		{
			get
			{
				return m_category;
			}
			set
			{
				m_category = value;
			}
		}

		public string CustomizerCaption
		{
			get
			{
				return m_customizerCaption;
			}
			set
			{
				m_customizerCaption = value;
			}
		}

		/// <summary>
		/// The text the Customize dialog shows for the selected tool.
		/// </summary>
		public string CustomizerDescription
		{
			get
			{
				return m_customizerDescription;
			}
			set
			{
				m_customizerDescription = value;
			}
		}

		/// <summary>
		/// The key that clicks the tool while its form is active; it is shown beside the tool's
		/// menu entries.
		/// </summary>
		public Shortcut Shortcut
		{
			get
			{
				return m_shortcut;
			}
			set
			{
				m_shortcut = value;
				OnSubObjectChanged();
			}
		}

		public string ToolTipText
		{
			get
			{
				return m_toolTipText;
			}
			set
			{
				m_toolTipText = value;
				OnSubObjectChanged();
			}
		}

		public bool Enabled
		{
			get
			{
				return m_enabled;
			}
			set
			{
				m_enabled = value;
				OnSubObjectChanged();
			}
		}

		public bool Visible
		{
			get
			{
				return m_visible;
			}
			set
			{
				m_visible = value;
				OnSubObjectChanged();
			}
		}

		/// <summary>
		/// The width of a combo or label tool on a toolbar; 0 keeps the default width.
		/// </summary>
		public int Width
		{
			get
			{
				return m_width;
			}
			set
			{
				m_width = value;
				OnSubObjectChanged();
			}
		}

		/// <summary>
		/// The least width of a combo or label tool on a toolbar; 0 sets no limit.
		/// </summary>
		public int MinWidth
		{
			get
			{
				return m_minWidth;
			}
			set
			{
				m_minWidth = value;
				OnSubObjectChanged();
			}
		}

		/// <summary>
		/// The greatest width of a combo or label tool on a toolbar; 0 sets no limit.
		/// </summary>
		public int MaxWidth
		{
			get
			{
				return m_maxWidth;
			}
			set
			{
				m_maxWidth = value;
				OnSubObjectChanged();
			}
		}

		/// <summary>
		/// Width kept within MinWidth and MaxWidth; 0 when no width is set.
		/// </summary>
		internal int ResolveWidth()
		{
			int width = m_width;
			if (width <= 0)
			{
				return 0;
			}
			if (m_maxWidth > 0 && width > m_maxWidth)
			{
				width = m_maxWidth;
			}
			if (m_minWidth > 0 && width < m_minWidth)
			{
				width = m_minWidth;
			}
			return width;
		}

		public ToolDisplayStyle DisplayStyle
		{
			get
			{
				return m_displayStyle;
			}
			set
			{
				m_displayStyle = value;
				OnSubObjectChanged();
			}
		}

		public ToolAppearances AppearancesSmall
		{
			get
			{
				return m_appearancesSmall;
			}
		}

		public ToolAppearances AppearancesLarge
		{
			get
			{
				return m_appearancesLarge;
			}
		}

		internal override void OnSubObjectChanged()
		{
			m_tool.OnSharedPropsChanged();
		}
	}

	/// <summary>
	/// The properties of one instance of a tool.
	/// </summary>
	public class InstanceProps : SubObjectBase
	{
		private readonly ToolBase m_tool;
		private bool m_isFirstInGroup;

		internal InstanceProps(ToolBase tool)
		{
			m_tool = tool;
		}

		/// <summary>
		/// Puts a separator before the tool.
		/// </summary>
		public bool IsFirstInGroup
		{
			get
			{
				return m_isFirstInGroup;
			}
			set
			{
				m_isFirstInGroup = value;
				m_tool.OnInstanceLayoutChanged();
			}
		}
	}

	#endregion

	#region Tools

	/// <summary>
	/// A tool. The one added to the manager's Tools is the root tool; toolbars and popup menus hold
	/// instances, which share the root's SharedProps and state (Checked, Text, Control...) and
	/// have their own InstanceProps. An instance finds its root by key when it is used, so it may
	/// be created before its root.
	/// </summary>
	public abstract class ToolBase
	{
		private readonly string m_key;
		private SharedProps m_sharedProps;
		private InstanceProps m_instanceProps;
		private Control m_control;
		internal ToolsCollection m_owner;
		internal bool m_isRoot;

		protected ToolBase(string key)
		{
			m_key = key;
			m_sharedProps = new SharedProps(this);
			m_instanceProps = new InstanceProps(this);
		}

		public string Key
		{
			get
			{
				return m_key;
			}
		}

		public SharedProps SharedProps
		{
			get
			{
				return Root.m_sharedProps;
			}
		}

		public InstanceProps InstanceProps
		{
			get
			{
				return m_instanceProps;
			}
		}

		/// <summary>
		/// The control shown by a popup control container tool.
		/// </summary>
		public Control Control
		{
			get
			{
				return Root.m_control;
			}
			set
			{
				Root.m_control = value;
			}
		}

		/// <summary>
		/// The root tool of the same key, or this tool when it is a root or has none yet.
		/// </summary>
		internal ToolBase Root
		{
			get
			{
				if (m_isRoot || m_owner == null)
				{
					return this;
				}
				UltraToolbarsManager manager = m_owner.Manager;
				if (manager == null)
				{
					return this;
				}
				ToolBase root = manager.Tools.Find(m_key);
				return root ?? this;
			}
		}

		internal UltraToolbarsManager Manager
		{
			get
			{
				return m_owner == null ? null : m_owner.Manager;
			}
		}

		/// <summary>The manager the tool belongs to.</summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				return Manager;
			}
		}

		/// <summary>
		/// A new instance of this tool, for a toolbar or popup menu.
		/// </summary>
		internal ToolBase CreateInstance()
		{
			ToolBase instance = (ToolBase)MemberwiseClone();
			instance.m_owner = null;
			instance.m_isRoot = false;
			instance.m_sharedProps = new SharedProps(instance);
			instance.m_instanceProps = new InstanceProps(instance);
			instance.InitializeInstance();
			return instance;
		}

		/// <summary>
		/// Resets the fields a MemberwiseClone copied but that an instance must not share.
		/// </summary>
		internal virtual void InitializeInstance()
		{
		}

		internal void OnSharedPropsChanged()
		{
			UltraToolbarsManager manager = Root.Manager;
			if (manager != null)
			{
				manager.RefreshTool(Root);
			}
		}

		internal void OnInstanceLayoutChanged()
		{
			if (m_owner != null)
			{
				m_owner.OnChanged(null);
			}
		}

		/// <summary>
		/// Raises the manager's ToolClick for this tool, when it belongs to a manager.
		/// </summary>
		internal void RaiseToolClick()
		{
			UltraToolbarsManager manager = Manager;
			if (manager != null)
			{
				manager.OnToolClick(this);
			}
		}
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key)
		{
		}
	}

	/// <summary>
	/// A button with a checked state. Changing Checked, by a click or in code, raises ToolClick.
	/// The state buttons of one option set are exclusive: checking one clears the others, which
	/// raise no ToolClick for it. A state button is a button, so callers may treat it as one.
	/// </summary>
	public class StateButtonTool : ButtonTool
	{
		private bool m_checked;
		private StateButtonMenuDisplayStyle m_menuDisplayStyle;
		private string m_optionSetKey;

		public StateButtonTool(string key) : base(key)
		{
		}

		public StateButtonTool(string key, string optionSetKey) : base(key)
		{
			m_optionSetKey = optionSetKey;
		}

		public bool Checked
		{
			get
			{
				return ((StateButtonTool)Root).m_checked;
			}
			set
			{
				StateButtonTool root = (StateButtonTool)Root;
				if (root.m_checked == value)
				{
					return;
				}
				root.m_checked = value;
				root.OnSharedPropsChanged();
				if (value)
				{
					root.ClearOtherOptions();
				}
				RaiseToolClick();
			}
		}

		/// <summary>
		/// The key of the option set the button belongs to; empty for none.
		/// </summary>
		public string OptionSetKey
		{
			get
			{
				return ((StateButtonTool)Root).m_optionSetKey ?? "";
			}
			set
			{
				((StateButtonTool)Root).m_optionSetKey = value;
			}
		}

		/// <summary>
		/// The manager's option set of this button, or null.
		/// </summary>
		internal OptionSet OptionSet
		{
			get
			{
				UltraToolbarsManager manager = Root.Manager;
				string key = OptionSetKey;
				if (manager == null || key.Length == 0)
				{
					return null;
				}
				return manager.OptionSets.Find(key);
			}
		}

		/// <summary>
		/// Clears the other root buttons of this root's option set.
		/// </summary>
		private void ClearOtherOptions()
		{
			UltraToolbarsManager manager = Manager;
			string key = OptionSetKey;
			if (manager == null || key.Length == 0)
			{
				return;
			}
			foreach (ToolBase tool in manager.Tools)
			{
				StateButtonTool other = tool as StateButtonTool;
				if (other != null && other != this && other.m_checked && string.Equals(other.OptionSetKey, key, StringComparison.OrdinalIgnoreCase))
				{
					other.m_checked = false;
					other.OnSharedPropsChanged();
				}
			}
		}

		public StateButtonMenuDisplayStyle MenuDisplayStyle
		{
			get
			{
				return ((StateButtonTool)Root).m_menuDisplayStyle;
			}
			set
			{
				((StateButtonTool)Root).m_menuDisplayStyle = value;
			}
		}
	}

	/// <summary>
	/// A caption that cannot be clicked, e.g. a name shown on a toolbar.
	/// </summary>
	public class LabelTool : ToolBase
	{
		public LabelTool(string key) : base(key)
		{
		}
	}

	/// <summary>
	/// A combo box whose choices come from its ValueList.
	/// </summary>
	public class ComboBoxTool : ToolBase
	{
		private ValueList m_valueList;
		private int m_selectedIndex = -1;
		private string m_text = "";

		public ComboBoxTool(string key) : base(key)
		{
			ValueList = new ValueList();
		}

		public ValueList ValueList
		{
			get
			{
				return ((ComboBoxTool)Root).m_valueList;
			}
			set
			{
				ComboBoxTool root = (ComboBoxTool)Root;
				if (root.m_valueList != null)
				{
					root.m_valueList.ValueListItems.Changed -= new EventHandler(root.OnItemsChanged);
				}
				root.m_valueList = value ?? new ValueList();
				root.m_valueList.ValueListItems.Changed += new EventHandler(root.OnItemsChanged);
				root.OnSharedPropsChanged();
			}
		}

		public int SelectedIndex
		{
			get
			{
				return ((ComboBoxTool)Root).m_selectedIndex;
			}
			set
			{
				ComboBoxTool root = (ComboBoxTool)Root;
				IList<string> choices = root.GetChoices();
				if (value < -1 || value >= choices.Count)
				{
					throw new ArgumentOutOfRangeException("value");
				}
				root.m_selectedIndex = value;
				root.m_text = value < 0 ? "" : choices[value];
				root.OnSharedPropsChanged();
			}
		}

		/// <summary>
		/// The selected ValueListItem, or null.
		/// </summary>
		public object SelectedItem
		{
			get
			{
				ComboBoxTool root = (ComboBoxTool)Root;
				ValueListItemsCollection items = root.m_valueList.ValueListItems;
				if (root.m_selectedIndex >= 0 && root.m_selectedIndex < items.Count)
				{
					return items[root.m_selectedIndex];
				}
				return null;
			}
		}

		/// <summary>
		/// The text shown. Setting a text equal to a choice selects that choice.
		/// </summary>
		public string Text
		{
			get
			{
				return ((ComboBoxTool)Root).m_text;
			}
			set
			{
				ComboBoxTool root = (ComboBoxTool)Root;
				root.m_text = value ?? "";
				root.m_selectedIndex = root.GetChoices().IndexOf(root.m_text);
				root.OnSharedPropsChanged();
			}
		}

		internal virtual IList<string> GetChoices()
		{
			List<string> choices = new List<string>();
			foreach (ValueListItem item in m_valueList.ValueListItems)
			{
				choices.Add(item.DisplayText);
			}
			return choices;
		}

		internal override void InitializeInstance()
		{
			m_valueList = new ValueList();
		}

		private void OnItemsChanged(object sender, EventArgs e)
		{
			OnSharedPropsChanged();
		}
	}

	/// <summary>
	/// A combo box of the installed font names.
	/// </summary>
	public class FontListTool : ComboBoxTool
	{
		private static List<string> s_fontNames;

		public FontListTool(string key) : base(key)
		{
		}

		internal override IList<string> GetChoices()
		{
			if (s_fontNames == null)
			{
				s_fontNames = new List<string>();
				foreach (FontFamily family in FontFamily.Families)
				{
					s_fontNames.Add(family.Name);
				}
			}
			return s_fontNames;
		}
	}

	/// <summary>
	/// A button that lets the user pick a colour. Changing SelectedColor raises ToolClick.
	/// </summary>
	public class PopupColorPickerTool : ToolBase
	{
		private Color m_selectedColor = Color.Black;

		public PopupColorPickerTool(string key) : base(key)
		{
		}

		public Color SelectedColor
		{
			get
			{
				return ((PopupColorPickerTool)Root).m_selectedColor;
			}
			set
			{
				PopupColorPickerTool root = (PopupColorPickerTool)Root;
				if (root.m_selectedColor == value)
				{
					return;
				}
				root.m_selectedColor = value;
				root.OnSharedPropsChanged();
				RaiseToolClick();
			}
		}
	}

	/// <summary>
	/// Settings of the menu a popup menu tool opens.
	/// </summary>
	public class PopupMenuSettings
	{
		/// <summary>
		/// How the tools on the menu show: image and text (Default), image only or text only.
		/// </summary>
		public ToolDisplayStyle ToolDisplayStyle { get; set; }
	}

	/// <summary>
	/// A menu of tools: a drop-down on a toolbar, a submenu in a menu, or a context menu.
	/// </summary>
	public class PopupMenuTool : ToolBase
	{
		private ToolsCollection m_tools;
		private PopupMenuSettings m_settings = new PopupMenuSettings();
		private DropDownArrowStyle m_dropDownArrowStyle;

		public PopupMenuTool(string key) : base(key)
		{
			m_tools = new ToolsCollection(this);
		}

		public ToolsCollection Tools
		{
			get
			{
				return ((PopupMenuTool)Root).m_tools;
			}
		}

		public PopupMenuSettings Settings
		{
			get
			{
				return ((PopupMenuTool)Root).m_settings;
			}
		}

		public DropDownArrowStyle DropDownArrowStyle
		{
			get
			{
				return ((PopupMenuTool)Root).m_dropDownArrowStyle;
			}
			set
			{
				PopupMenuTool root = (PopupMenuTool)Root;
				root.m_dropDownArrowStyle = value;
				UltraToolbarsManager manager = root.Manager;
				if (manager != null)
				{
					// The toolbar item changes kind, so the toolbars are made again.
					manager.RebuildAll();
				}
			}
		}

		internal override void InitializeInstance()
		{
			m_tools = new ToolsCollection(this);
			m_settings = new PopupMenuSettings();
		}
	}

	/// <summary>
	/// A menu entry that opens its Control in a drop-down.
	/// </summary>
	public class PopupControlContainerTool : ToolBase
	{
		private ToolStripDropDown m_dropDown;
		private Control m_hostedControl;

		public PopupControlContainerTool(string key) : base(key)
		{
		}

		/// <summary>
		/// Closes the drop-down showing the Control and the menus it was opened from.
		/// </summary>
		public void ClosePopup()
		{
			ToolStripDropDown dropDown = ((PopupControlContainerTool)Root).m_dropDown;
			while (dropDown != null)
			{
				ToolStripItem ownerItem = dropDown.OwnerItem;
				dropDown.Close();
				dropDown = ownerItem == null ? null : ownerItem.Owner as ToolStripDropDown;
			}
		}

		/// <summary>
		/// The drop-down that hosts the Control, or null when no Control is set. One drop-down is
		/// kept per root tool, as a control can only have one parent.
		/// </summary>
		internal ToolStripDropDown GetDropDown()
		{
			PopupControlContainerTool root = (PopupControlContainerTool)Root;
			Control control = root.Control;
			if (control == null)
			{
				return null;
			}
			if (root.m_dropDown == null || root.m_hostedControl != control)
			{
				if (root.m_dropDown != null)
				{
					root.m_dropDown.Dispose();
				}
				ToolStripDropDown dropDown = new ToolStripDropDown();
				dropDown.Padding = Padding.Empty;
				ToolStripControlHost host = new ToolStripControlHost(control);
				// Mono's host disposes its control when finalized, off the UI thread; the host is
				// disposed with the manager instead.
				GC.SuppressFinalize(host);
				host.AutoSize = false;
				host.Margin = Padding.Empty;
				host.Padding = Padding.Empty;
				host.Size = control.Size;
				dropDown.Items.Add(host);
				dropDown.Opening += delegate(object sender, CancelEventArgs e)
				{
					control.Visible = true;
					host.Size = control.Size;
				};
				root.m_dropDown = dropDown;
				root.m_hostedControl = control;
			}
			return root.m_dropDown;
		}

		internal override void InitializeInstance()
		{
			m_dropDown = null;
			m_hostedControl = null;
		}

		/// <summary>
		/// Disposes the drop-down and with it the hosted Control.
		/// </summary>
		internal void DisposeDropDown()
		{
			if (m_dropDown != null)
			{
				m_dropDown.Dispose();
				m_dropDown = null;
				m_hostedControl = null;
			}
		}
	}

	/// <summary>
	/// The tools of a manager (root tools), of a toolbar or of a popup menu (instances).
	/// </summary>
	public class ToolsCollection : IEnumerable
	{
		private readonly List<ToolBase> m_tools = new List<ToolBase>();
		private readonly Dictionary<string, ToolBase> m_byKey;
		private readonly UltraToolbarsManager m_manager;
		private readonly UltraToolbar m_toolbar;
		private readonly PopupMenuTool m_popup;

		internal ToolsCollection(UltraToolbarsManager manager)
		{
			m_manager = manager;
			m_byKey = new Dictionary<string, ToolBase>(StringComparer.OrdinalIgnoreCase);
		}

		internal ToolsCollection(UltraToolbar toolbar)
		{
			m_toolbar = toolbar;
		}

		internal ToolsCollection(PopupMenuTool popup)
		{
			m_popup = popup;
		}

		internal UltraToolbarsManager Manager
		{
			get
			{
				if (m_manager != null)
				{
					return m_manager;
				}
				if (m_toolbar != null)
				{
					return m_toolbar.Manager;
				}
				return m_popup.Manager;
			}
		}

		/// <summary>
		/// The popup menu tool these tools belong to, or null.
		/// </summary>
		internal PopupMenuTool Popup
		{
			get
			{
				return m_popup;
			}
		}

		public int Count
		{
			get
			{
				return m_tools.Count;
			}
		}

		public ToolBase this[string key]
		{
			get
			{
				ToolBase tool = Find(key);
				if (tool == null)
				{
					throw new KeyNotFoundException("No tool with key '" + key + "'.");
				}
				return tool;
			}
		}

		public bool Exists(string key)
		{
			return Find(key) != null;
		}

		/// <summary>
		/// Adds a tool: to the manager's Tools as a root tool (keys must be unique there), or to a
		/// toolbar or popup menu as an instance.
		/// </summary>
		public void Add(ToolBase tool)
		{
			Insert(m_tools.Count, tool);
		}

		public void AddRange(ToolBase[] tools)
		{
			foreach (ToolBase tool in tools)
			{
				Add(tool);
			}
		}

		/// <summary>
		/// Adds a new instance of the manager's tool of this key.
		/// </summary>
		public ToolBase AddTool(string key)
		{
			return InsertTool(m_tools.Count, key);
		}

		public ToolBase InsertTool(int index, string key)
		{
			UltraToolbarsManager manager = Manager;
			ToolBase root = manager == null ? null : manager.Tools.Find(key);
			if (root == null)
			{
				throw new ArgumentException("The manager has no tool with key '" + key + "'.", "key");
			}
			ToolBase instance = root.CreateInstance();
			Insert(index, instance);
			return instance;
		}

		public void Remove(ToolBase tool)
		{
			if (m_tools.Remove(tool))
			{
				if (m_byKey != null)
				{
					m_byKey.Remove(tool.Key);
				}
				tool.m_owner = null;
				tool.m_isRoot = false;
				OnChanged(null);
			}
		}

		/// <summary>
		/// Removes every tool. Clearing the manager's Tools also removes their instances from the
		/// toolbars.
		/// </summary>
		public void Clear()
		{
			foreach (ToolBase tool in m_tools)
			{
				tool.m_owner = null;
				tool.m_isRoot = false;
			}
			m_tools.Clear();
			if (m_manager != null)
			{
				m_byKey.Clear();
				m_manager.OnRootToolsCleared();
			}
			OnChanged(null);
		}

		public IEnumerator GetEnumerator()
		{
			return m_tools.GetEnumerator();
		}

		internal ToolBase Find(string key)
		{
			if (m_byKey != null)
			{
				ToolBase found;
				return key != null && m_byKey.TryGetValue(key, out found) ? found : null;
			}
			foreach (ToolBase tool in m_tools)
			{
				if (string.Equals(tool.Key, key, StringComparison.OrdinalIgnoreCase))
				{
					return tool;
				}
			}
			return null;
		}

		internal void RemoveWhere(Predicate<ToolBase> match)
		{
			if (m_tools.RemoveAll(match) > 0)
			{
				OnChanged(null);
			}
		}

		private void Insert(int index, ToolBase tool)
		{
			if (m_manager != null && Exists(tool.Key))
			{
				throw new ArgumentException("A tool with key '" + tool.Key + "' already exists.", "tool");
			}
			m_tools.Insert(index, tool);
			if (m_byKey != null)
			{
				m_byKey[tool.Key] = tool;
			}
			tool.m_owner = this;
			tool.m_isRoot = m_manager != null;
			OnChanged(index == m_tools.Count - 1 ? tool : null);
		}

		/// <summary>
		/// Tells the owner its tools changed. appended is the tool just added at the end, or null
		/// for any other change.
		/// </summary>
		internal void OnChanged(ToolBase appended)
		{
			if (m_toolbar != null)
			{
				m_toolbar.OnToolsChanged(appended);
			}
			else if (m_manager != null)
			{
				// A new root tool only changes the toolbar items of its key; other changes remake
				// the toolbars.
				if (appended != null)
				{
					m_manager.RefreshTool(appended);
				}
				else
				{
					m_manager.RebuildAll();
				}
			}
		}
	}

	/// <summary>
	/// Groups state buttons, which name it by OptionSetKey, so that one at most is checked.
	/// </summary>
	public class OptionSet
	{
		private readonly string m_key;
		private bool m_allowAllUp = true;

		public OptionSet(string key)
		{
			m_key = key;
		}

		public string Key
		{
			get
			{
				return m_key;
			}
		}

		/// <summary>
		/// True lets a click clear the checked button, leaving none checked; false keeps it
		/// checked until another button of the set is checked.
		/// </summary>
		public bool AllowAllUp
		{
			get
			{
				return m_allowAllUp;
			}
			set
			{
				m_allowAllUp = value;
			}
		}
	}

	public class OptionSetsCollection : IEnumerable
	{
		private readonly List<OptionSet> m_sets = new List<OptionSet>();

		internal OptionSetsCollection()
		{
		}

		public int Count
		{
			get
			{
				return m_sets.Count;
			}
		}

		public OptionSet this[string key]
		{
			get
			{
				OptionSet set = Find(key);
				if (set == null)
				{
					throw new KeyNotFoundException("No option set with key '" + key + "'.");
				}
				return set;
			}
		}

		public void Add(OptionSet optionSet)
		{
			if (Exists(optionSet.Key))
			{
				throw new ArgumentException("An option set with key '" + optionSet.Key + "' already exists.", "optionSet");
			}
			m_sets.Add(optionSet);
		}

		public OptionSet Add(string key)
		{
			OptionSet optionSet = new OptionSet(key);
			Add(optionSet);
			return optionSet;
		}

		public bool Exists(string key)
		{
			return Find(key) != null;
		}

		public IEnumerator GetEnumerator()
		{
			return m_sets.GetEnumerator();
		}

		internal OptionSet Find(string key)
		{
			foreach (OptionSet set in m_sets)
			{
				if (string.Equals(set.Key, key, StringComparison.OrdinalIgnoreCase))
				{
					return set;
				}
			}
			return null;
		}
	}

	#endregion

	#region Toolbars

	/// <summary>
	/// Toolbar options. Only stored: the stand-in toolbars cannot be moved or customized.
	/// </summary>
	public class ToolbarSettings
	{
		public DefaultableBoolean AllowCustomize { get; set; }

		public DefaultableBoolean AllowDockBottom { get; set; }

		public DefaultableBoolean AllowDockLeft { get; set; }

		public DefaultableBoolean AllowDockRight { get; set; }

		public DefaultableBoolean AllowDockTop { get; set; }

		public DefaultableBoolean AllowFloating { get; set; }

		public DefaultableBoolean AllowHiding { get; set; }

		public UIElementBorderStyle BorderStyleDocked { get; set; }

		public DefaultableBoolean FillEntireRow { get; set; }

		public GrabHandleStyle GrabHandleStyle { get; set; }

		public int ToolSpacing { get; set; }
	}

	/// <summary>
	/// A toolbar, shown as a ToolStrip in the manager's top dock area. A main menu bar wraps its
	/// tools onto more rows when they do not fit.
	/// </summary>
	public class UltraToolbar
	{
		private readonly string m_key;
		private readonly ToolsCollection m_tools;
		private readonly ToolbarSettings m_settings = new ToolbarSettings();
		private string m_text;
		private bool m_visible = true;
		private bool m_isMainMenuBar;
		internal UltraToolbarsManager m_manager;
		internal ToolStrip m_strip;

		public UltraToolbar(string key)
		{
			m_key = key;
			m_text = key;
			m_tools = new ToolsCollection(this);
		}

		public string Key
		{
			get
			{
				return m_key;
			}
		}

		public int DockedColumn { get; set; }

		public int DockedRow { get; set; }

		/// <summary>
		/// Where the toolbar would float. Only stored: the stand-in toolbars stay docked.
		/// </summary>
		public Point FloatingLocation { get; set; }

		public Size FloatingSize { get; set; }

		public bool ShowInToolbarList { get; set; }

		public bool IsMainMenuBar
		{
			get
			{
				return m_isMainMenuBar;
			}
			set
			{
				m_isMainMenuBar = value;
				if (m_strip != null)
				{
					m_strip.LayoutStyle = value ? ToolStripLayoutStyle.Flow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
					if (m_manager != null && !m_manager.IsInitializing)
					{
						// Menus on a main menu bar show as captions.
						Rebuild();
						LayoutDockArea();
					}
				}
			}
		}

		public string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				m_text = value;
				if (m_strip != null)
				{
					m_strip.Text = value;
				}
			}
		}

		public bool Visible
		{
			get
			{
				return m_visible;
			}
			set
			{
				m_visible = value;
				if (m_strip != null)
				{
					m_strip.Visible = value;
					LayoutDockArea();
				}
			}
		}

		/// <summary>
		/// The height the toolbar takes in its dock area, wrapped rows included; 0 while it is not
		/// shown.
		/// </summary>
		public int Height
		{
			get
			{
				if (m_strip == null || !m_visible)
				{
					return 0;
				}
				return ComputeHeight(m_strip.Parent == null ? m_strip.Width : m_strip.Parent.Width);
			}
		}

		public ToolbarSettings Settings
		{
			get
			{
				return m_settings;
			}
		}

		public ToolsCollection Tools
		{
			get
			{
				return m_tools;
			}
		}

		internal UltraToolbarsManager Manager
		{
			get
			{
				return m_manager;
			}
		}

		internal void OnToolsChanged(ToolBase appended)
		{
			if (m_strip == null || m_manager == null || m_manager.IsInitializing)
			{
				return;
			}
			if (appended != null)
			{
				m_manager.AddToolbarItems(m_strip, appended, m_tools.Count == 1);
			}
			else
			{
				Rebuild();
			}
			LayoutDockArea();
		}

		/// <summary>
		/// Shows the toolbar in the dock area, making its ToolStrip from its tools.
		/// </summary>
		internal void Show(UltraToolbarsDockArea area)
		{
			if (m_strip == null)
			{
				m_strip = new ToolStrip();
				m_strip.GripStyle = ToolStripGripStyle.Hidden;
				m_strip.AutoSize = false;
				m_strip.Dock = DockStyle.None;
				m_strip.Text = m_text;
			}
			if (m_strip.Parent != area)
			{
				area.Controls.Add(m_strip);
			}
			m_strip.LayoutStyle = m_isMainMenuBar ? ToolStripLayoutStyle.Flow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
			m_strip.Visible = m_visible;
			Rebuild();
		}

		internal void Rebuild()
		{
			m_strip.SuspendLayout();
			List<ToolStripItem> old = new List<ToolStripItem>();
			foreach (ToolStripItem item in m_strip.Items)
			{
				old.Add(item);
			}
			m_strip.Items.Clear();
			foreach (ToolStripItem item in old)
			{
				item.Dispose();
			}
			m_manager.ApplyStripSettings(m_strip);
			bool first = true;
			foreach (ToolBase tool in m_tools)
			{
				m_manager.AddToolbarItems(m_strip, tool, first);
				first = false;
			}
			m_strip.ResumeLayout();
		}

		/// <summary>
		/// The strip height at this width: the tallest item of each row, with rows wrapped for a
		/// main menu bar.
		/// </summary>
		internal int ComputeHeight(int width)
		{
			Padding padding = m_strip.Padding;
			int available = Math.Max(1, width - padding.Horizontal - 4);
			int x = 0;
			int rowHeight = 0;
			int total = 0;
			foreach (ToolStripItem item in m_strip.Items)
			{
				if (!item.Available)
				{
					continue;
				}
				Size size = item.GetPreferredSize(Size.Empty);
				size.Width += item.Margin.Horizontal;
				size.Height += item.Margin.Vertical;
				if (m_isMainMenuBar && x > 0 && x + size.Width > available)
				{
					total += rowHeight;
					x = 0;
					rowHeight = 0;
				}
				x += size.Width;
				rowHeight = Math.Max(rowHeight, size.Height);
			}
			total += rowHeight;
			return Math.Max(total, m_strip.Font.Height + 6) + padding.Vertical + 2;
		}

		/// <summary>
		/// The width the toolbar needs to show all its tools on one row.
		/// </summary>
		internal int ComputeWidth()
		{
			int width = 0;
			foreach (ToolStripItem item in m_strip.Items)
			{
				if (!item.Available)
				{
					continue;
				}
				Size size = item.AutoSize ? item.GetPreferredSize(Size.Empty) : item.Size;
				width += size.Width + item.Margin.Horizontal;
			}
			return width + m_strip.Padding.Horizontal + 4;
		}

		private void LayoutDockArea()
		{
			if (m_strip != null && m_strip.Parent is UltraToolbarsDockArea)
			{
				((UltraToolbarsDockArea)m_strip.Parent).LayoutToolbars();
			}
		}
	}

	public class ToolbarsCollection : IEnumerable
	{
		private readonly UltraToolbarsManager m_manager;
		private readonly List<UltraToolbar> m_toolbars = new List<UltraToolbar>();

		internal ToolbarsCollection(UltraToolbarsManager manager)
		{
			m_manager = manager;
		}

		public int Count
		{
			get
			{
				return m_toolbars.Count;
			}
		}

		public UltraToolbar this[int index]
		{
			get
			{
				return m_toolbars[index];
			}
		}

		public UltraToolbar this[string key]
		{
			get
			{
				foreach (UltraToolbar toolbar in m_toolbars)
				{
					if (string.Equals(toolbar.Key, key, StringComparison.OrdinalIgnoreCase))
					{
						return toolbar;
					}
				}
				throw new KeyNotFoundException("No toolbar with key '" + key + "'.");
			}
		}

		public bool Exists(string key)
		{
			foreach (UltraToolbar toolbar in m_toolbars)
			{
				if (string.Equals(toolbar.Key, key, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		public void AddRange(UltraToolbar[] toolbars)
		{
			foreach (UltraToolbar toolbar in toolbars)
			{
				toolbar.m_manager = m_manager;
				m_toolbars.Add(toolbar);
			}
			m_manager.RebuildAll();
		}

		public UltraToolbar AddToolbar(string key)
		{
			UltraToolbar toolbar = new UltraToolbar(key);
			AddRange(new UltraToolbar[] { toolbar });
			return toolbar;
		}

		public IEnumerator GetEnumerator()
		{
			return m_toolbars.GetEnumerator();
		}
	}

	#endregion

	#region Manager and dock areas

	/// <summary>
	/// Holds tools and toolbars. Toolbars show in the top dock area that names this manager; popup
	/// menus show as context menus. A click on a tool raises ToolClick with the clicked instance.
	/// </summary>
	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		private readonly ToolsCollection m_tools;
		private readonly ToolbarsCollection m_toolbars;
		private readonly OptionSetsCollection m_optionSets = new OptionSetsCollection();
		private readonly ToolbarSettings m_toolbarSettings = new ToolbarSettings();
		private readonly List<UltraToolbarsDockArea> m_dockAreas = new List<UltraToolbarsDockArea>();
		private Appearance m_appearance;
		private ImageList m_imageListSmall;
		private Size m_imageSizeSmall = new Size(16, 16);
		private bool m_enabled = true;
		private bool m_initializing;
		private bool m_syncing;

		public event ToolClickEventHandler ToolClick;

		public UltraToolbarsManager()
		{
			m_tools = new ToolsCollection(this);
			m_toolbars = new ToolbarsCollection(this);
			Appearance = new Appearance();
		}

		public UltraToolbarsManager(IContainer container) : this()
		{
			if (container != null)
			{
				container.Add(this);
			}
		}

		#region Properties

		public ToolsCollection Tools
		{
			get
			{
				return m_tools;
			}
		}

		public ToolbarsCollection Toolbars
		{
			get
			{
				return m_toolbars;
			}
		}

		public ToolbarSettings ToolbarSettings
		{
			get
			{
				return m_toolbarSettings;
			}
		}

		public OptionSetsCollection OptionSets
		{
			get
			{
				return m_optionSets;
			}
		}

		/// <summary>
		/// The back colour and font of the toolbars.
		/// </summary>
		public Appearance Appearance
		{
			get
			{
				return m_appearance;
			}
			set
			{
				Appearance.Hook(ref m_appearance, value ?? new Appearance(), OnAppearanceChanged);
				RebuildAll();
			}
		}

		public int DesignerFlags { get; set; }

		public Control DockWithinContainer { get; set; }

		public bool LockToolbars { get; set; }

		public bool Office2007UICompatibility { get; set; }

		public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }

		public int ShowFullMenusDelay { get; set; }

		public bool ShowQuickCustomizeButton { get; set; }

		public ToolbarStyle Style { get; set; }

		/// <summary>
		/// The list that int Appearance.Image values index.
		/// </summary>
		public ImageList ImageListSmall
		{
			get
			{
				return m_imageListSmall;
			}
			set
			{
				m_imageListSmall = value;
				RebuildAll();
			}
		}

		public Size ImageSizeSmall
		{
			get
			{
				return m_imageSizeSmall;
			}
			set
			{
				m_imageSizeSmall = value;
				RebuildAll();
			}
		}

		/// <summary>
		/// False disables every toolbar and popup menu of this manager.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return m_enabled;
			}
			set
			{
				m_enabled = value;
				foreach (UltraToolbar toolbar in m_toolbars)
				{
					if (toolbar.m_strip != null)
					{
						toolbar.m_strip.Enabled = value;
					}
				}
			}
		}

		internal bool IsInitializing
		{
			get
			{
				return m_initializing;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Gives the control a context menu made from the popup menu tool of this key. The menu is
		/// made each time it opens, so the tool may be added later.
		/// </summary>
		public void SetContextMenuUltra(Control control, string popupMenuKey)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			menu.Opening += delegate(object sender, CancelEventArgs e)
			{
				menu.Items.Clear();
				PopupMenuTool popup = m_tools.Find(popupMenuKey) as PopupMenuTool;
				if (popup != null && m_enabled)
				{
					menu.Items.AddRange(BuildMenuItems(popup.Tools, 0));
				}
				e.Cancel = menu.Items.Count == 0;
			};
			control.ContextMenuStrip = menu;
		}

		/// <summary>
		/// Shows the popup menu tool of this key at the mouse pointer.
		/// </summary>
		public void ShowPopup(string popupMenuKey)
		{
			ShowPopup(popupMenuKey, null, Point.Empty);
		}

		/// <summary>
		/// Opens the Customize dialog: it shows or hides the toolbars and lists the tools by
		/// category.
		/// </summary>
		public void Customize()
		{
			Control container = DockWithinContainer;
			Form owner = container == null ? null : container.FindForm();
			using (CustomizeDialog dialog = new CustomizeDialog(this))
			{
				if (owner != null && owner.Visible)
				{
					dialog.ShowDialog(owner);
				}
				else
				{
					dialog.ShowDialog();
				}
			}
		}

		#endregion

		#region ISupportInitialize

		void ISupportInitialize.BeginInit()
		{
			m_initializing = true;
		}

		void ISupportInitialize.EndInit()
		{
			m_initializing = false;
			RebuildAll();
		}

		#endregion

		#region Building the toolbars and menus

		/// <summary>
		/// Shows the popup menu tool of this key, at location in owner or at the mouse pointer when
		/// owner is null. Returns the menu, or null when nothing was shown.
		/// </summary>
		internal ToolStripDropDown ShowPopup(string popupMenuKey, Control owner, Point location)
		{
			PopupMenuTool popup = m_tools.Find(popupMenuKey) as PopupMenuTool;
			if (popup == null || !m_enabled)
			{
				return null;
			}
			ContextMenuStrip menu = new ContextMenuStrip();
			menu.Items.AddRange(BuildMenuItems(popup.Tools, 0));
			if (menu.Items.Count == 0)
			{
				menu.Dispose();
				return null;
			}
			// A menu made for one showing is disposed once it has closed and its click is handled.
			menu.Closed += delegate(object sender, ToolStripDropDownClosedEventArgs e)
			{
				menu.BeginInvoke(new MethodInvoker(menu.Dispose));
			};
			if (owner != null)
			{
				menu.Show(owner, location);
			}
			else
			{
				menu.Show(Cursor.Position);
			}
			return menu;
		}

		internal void RegisterDockArea(UltraToolbarsDockArea area)
		{
			if (!m_dockAreas.Contains(area))
			{
				m_dockAreas.Add(area);
			}
			RebuildAll();
		}

		internal void UnregisterDockArea(UltraToolbarsDockArea area)
		{
			m_dockAreas.Remove(area);
		}

		/// <summary>
		/// Remakes every toolbar, unless the designer code is still setting the manager up.
		/// </summary>
		internal void RebuildAll()
		{
			if (m_initializing || m_toolbars == null)
			{
				return;
			}
			UltraToolbarsDockArea area = null;
			foreach (UltraToolbarsDockArea candidate in m_dockAreas)
			{
				if (area == null || candidate.DockedPosition == DockedPosition.Top)
				{
					area = candidate;
				}
			}
			if (area == null)
			{
				return;
			}
			foreach (UltraToolbar toolbar in m_toolbars)
			{
				toolbar.Show(area);
			}
			area.LayoutToolbars();
		}

		/// <summary>
		/// After the root tools were cleared, their instances leave the toolbars.
		/// </summary>
		internal void OnRootToolsCleared()
		{
			foreach (UltraToolbar toolbar in m_toolbars)
			{
				toolbar.Tools.RemoveWhere(delegate(ToolBase tool)
				{
					return !m_tools.Exists(tool.Key);
				});
			}
		}

		/// <summary>
		/// Shows changed shared properties or state of a root tool on its toolbar items.
		/// </summary>
		internal void RefreshTool(ToolBase root)
		{
			if (m_initializing)
			{
				return;
			}
			bool layout = false;
			foreach (UltraToolbar toolbar in m_toolbars)
			{
				if (toolbar.m_strip == null)
				{
					continue;
				}
				foreach (ToolStripItem item in toolbar.m_strip.Items)
				{
					ToolBase tool = item.Tag as ToolBase;
					if (tool != null && string.Equals(tool.Key, root.Key, StringComparison.OrdinalIgnoreCase))
					{
						ApplyToolProps(item, tool, false);
						layout = true;
					}
				}
			}
			if (layout)
			{
				foreach (UltraToolbarsDockArea area in m_dockAreas)
				{
					area.LayoutToolbars();
				}
			}
		}

		internal void ApplyStripSettings(ToolStrip strip)
		{
			strip.ImageScalingSize = m_imageSizeSmall;
			strip.Enabled = m_enabled;
			if (!m_appearance.BackColor.IsEmpty)
			{
				strip.BackColor = m_appearance.BackColor;
			}
			Font font = m_appearance.FontData.Apply(Control.DefaultFont);
			if (font != Control.DefaultFont)
			{
				strip.Font = font;
			}
		}

		/// <summary>
		/// Adds the items for one toolbar tool: a separator when it starts a group, then the tool.
		/// </summary>
		internal void AddToolbarItems(ToolStrip strip, ToolBase tool, bool first)
		{
			if (tool.InstanceProps.IsFirstInGroup && !first)
			{
				strip.Items.Add(new ToolStripSeparator());
			}
			ToolStripItem item;
			if (tool is ComboBoxTool)
			{
				item = CreateComboItem((ComboBoxTool)tool);
			}
			else if (tool is PopupMenuTool)
			{
				PopupMenuTool popup = (PopupMenuTool)tool;
				ToolStripDropDownItem button;
				if (popup.DropDownArrowStyle == DropDownArrowStyle.Segmented)
				{
					// The face of a split button is a tool of its own; only the arrow opens the menu.
					ToolStripSplitButton split = new ToolStripSplitButton();
					split.ButtonClick += new EventHandler(OnItemClick);
					button = split;
				}
				else
				{
					button = new ToolStripDropDownButton();
				}
				button.DropDownItems.AddRange(BuildMenuItems(popup.Tools, 1));
				button.DropDownOpening += delegate(object sender, EventArgs e)
				{
					button.DropDownItems.Clear();
					button.DropDownItems.AddRange(BuildMenuItems(popup.Tools, 1));
				};
				item = button;
			}
			else if (tool is LabelTool)
			{
				item = new ToolStripLabel();
			}
			else if (tool is PopupControlContainerTool)
			{
				ToolStripDropDownButton button = new ToolStripDropDownButton();
				ToolStripDropDown dropDown = ((PopupControlContainerTool)tool).GetDropDown();
				if (dropDown != null)
				{
					button.DropDown = dropDown;
				}
				item = button;
			}
			else
			{
				item = new ToolStripButton();
				item.Click += new EventHandler(OnItemClick);
			}
			item.Tag = tool;
			strip.Items.Add(item);
			ApplyToolProps(item, tool, false);
		}

		/// <summary>
		/// The menu items for the tools of a popup menu.
		/// </summary>
		internal ToolStripItem[] BuildMenuItems(ToolsCollection tools, int depth)
		{
			List<ToolStripItem> items = new List<ToolStripItem>();
			ToolDisplayStyle menuStyle = tools.Popup == null ? ToolDisplayStyle.Default : tools.Popup.Settings.ToolDisplayStyle;
			foreach (ToolBase tool in tools)
			{
				if (tool.InstanceProps.IsFirstInGroup && items.Count > 0)
				{
					items.Add(new ToolStripSeparator());
				}
				ToolStripItem item;
				if (tool is ComboBoxTool)
				{
					item = CreateComboItem((ComboBoxTool)tool);
				}
				else if (tool is LabelTool)
				{
					item = new ToolStripLabel();
				}
				else
				{
					ToolStripMenuItem menuItem = new ToolStripMenuItem();
					if (tool is PopupMenuTool)
					{
						// The depth limit stops a menu that contains itself.
						if (depth < 8)
						{
							menuItem.DropDownItems.AddRange(BuildMenuItems(((PopupMenuTool)tool).Tools, depth + 1));
						}
					}
					else if (tool is PopupControlContainerTool)
					{
						ToolStripDropDown dropDown = ((PopupControlContainerTool)tool).GetDropDown();
						if (dropDown != null)
						{
							menuItem.DropDown = dropDown;
						}
					}
					else
					{
						menuItem.Click += new EventHandler(OnItemClick);
					}
					item = menuItem;
				}
				item.Tag = tool;
				ApplyToolProps(item, tool, true, menuStyle);
				items.Add(item);
			}
			return items.ToArray();
		}

		internal void OnToolClick(ToolBase tool)
		{
			if (ToolClick != null)
			{
				ToolClick(this, new ToolClickEventArgs(tool));
			}
		}

		private ToolStripComboBox CreateComboItem(ComboBoxTool tool)
		{
			ToolStripComboBox combo = new ToolStripComboBox();
			combo.SelectedIndexChanged += delegate(object sender, EventArgs e)
			{
				if (!m_syncing && combo.SelectedIndex >= 0)
				{
					tool.SelectedIndex = combo.SelectedIndex;
				}
			};
			combo.TextUpdate += delegate(object sender, EventArgs e)
			{
				if (!m_syncing)
				{
					tool.Text = combo.Text;
				}
			};
			return combo;
		}

		private void ApplyToolProps(ToolStripItem item, ToolBase tool, bool inMenu)
		{
			ApplyToolProps(item, tool, inMenu, ToolDisplayStyle.Default);
		}

		/// <summary>
		/// Shows the root tool's shared properties and state on an item. menuStyle is the display
		/// style the popup menu holding the item sets for its tools.
		/// </summary>
		private void ApplyToolProps(ToolStripItem item, ToolBase tool, bool inMenu, ToolDisplayStyle menuStyle)
		{
			SharedProps props = tool.SharedProps;
			string caption = props.Caption ?? tool.Key;
			item.Text = caption;
			item.ToolTipText = string.IsNullOrEmpty(props.ToolTipText) ? caption.Replace("&", "") : props.ToolTipText;
			item.Enabled = props.Enabled;
			item.Visible = props.Visible;

			Appearance appearance = null;
			if (inMenu)
			{
				appearance = props.AppearancesSmall.AppearanceOnMenuIfSet ?? props.AppearancesLarge.AppearanceOnMenuIfSet;
				// A menu appearance without an image takes the image of the plain one.
				Appearance plain = props.AppearancesSmall.AppearanceIfSet ?? props.AppearancesLarge.AppearanceIfSet;
				if (appearance == null || (appearance.Image == null && plain != null && plain.Image != null))
				{
					appearance = appearance == null ? plain : MergeImage(appearance, plain);
				}
			}
			else
			{
				appearance = props.AppearancesSmall.AppearanceIfSet ?? props.AppearancesLarge.AppearanceIfSet;
			}
			Image image = appearance == null ? null : appearance.ResolveImage(m_imageListSmall);
			if (tool is PopupColorPickerTool && image == null)
			{
				image = MakeSwatch(((PopupColorPickerTool)tool).SelectedColor);
			}
			if (appearance != null)
			{
				Font baseFont = item.Owner == null ? Control.DefaultFont : item.Owner.Font;
				Font font = appearance.FontData.Apply(baseFont);
				if (font != baseFont)
				{
					item.Font = font;
				}
			}
			if (appearance != null)
			{
				if (!appearance.ForeColor.IsEmpty)
				{
					item.ForeColor = appearance.ForeColor;
				}
				if (!appearance.BackColor.IsEmpty)
				{
					item.BackColor = appearance.BackColor;
				}
				if (appearance.TextHAlign != HAlign.Default)
				{
					item.TextAlign = Appearance.ToContentAlignment(appearance.TextHAlign, ContentAlignment.MiddleCenter);
				}
			}
			if (inMenu && tool is StateButtonTool && ((StateButtonTool)tool).MenuDisplayStyle == StateButtonMenuDisplayStyle.DisplayCheckmark)
			{
				// The state shows as a check mark, which a menu entry only draws without an image.
				image = null;
			}
			item.Image = image;
			// A toolbar shows the image alone unless the tool asks for text; a menu shows both
			// unless the menu asks otherwise. TextOnlyAlways drops the image everywhere, and the
			// menus on a main menu bar show their captions unless they ask for an image.
			bool menuOnMenuBar = !inMenu && tool is PopupMenuTool && props.DisplayStyle == ToolDisplayStyle.Default && IsMainMenuBarStrip(item.Owner);
			bool textOnly = image == null || menuOnMenuBar || props.DisplayStyle == ToolDisplayStyle.TextOnlyAlways || (inMenu && menuStyle == ToolDisplayStyle.TextOnlyAlways);
			bool imageOnly = inMenu ? menuStyle == ToolDisplayStyle.ImageOnly : props.DisplayStyle != ToolDisplayStyle.ImageAndText;
			if (textOnly)
			{
				item.DisplayStyle = ToolStripItemDisplayStyle.Text;
			}
			else if (imageOnly)
			{
				item.DisplayStyle = ToolStripItemDisplayStyle.Image;
			}
			else
			{
				item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			}
			if (item is ToolStripMenuItem)
			{
				ToolStripMenuItem menuItem = (ToolStripMenuItem)item;
				try
				{
					menuItem.ShortcutKeys = (Keys)props.Shortcut;
				}
				catch (ArgumentException)
				{
					// A key WinForms does not take as a menu shortcut is left off.
					menuItem.ShortcutKeys = Keys.None;
				}
			}
			if (tool is LabelTool)
			{
				int width = props.ResolveWidth();
				if (width > 0)
				{
					item.AutoSize = false;
					item.Width = width;
				}
			}

			m_syncing = true;
			try
			{
				if (tool is StateButtonTool)
				{
					bool isChecked = ((StateButtonTool)tool).Checked;
					if (item is ToolStripButton)
					{
						((ToolStripButton)item).Checked = isChecked;
					}
					else if (item is ToolStripMenuItem)
					{
						((ToolStripMenuItem)item).Checked = isChecked;
					}
				}
				else if (tool is ComboBoxTool && item is ToolStripComboBox)
				{
					ComboBoxTool comboTool = (ComboBoxTool)tool;
					ToolStripComboBox combo = (ToolStripComboBox)item;
					IList<string> choices = comboTool.Root is ComboBoxTool ? ((ComboBoxTool)comboTool.Root).GetChoices() : comboTool.GetChoices();
					if (combo.Items.Count != choices.Count)
					{
						combo.Items.Clear();
						foreach (string choice in choices)
						{
							combo.Items.Add(choice);
						}
					}
					if (comboTool.SelectedIndex >= 0 && comboTool.SelectedIndex < combo.Items.Count)
					{
						combo.SelectedIndex = comboTool.SelectedIndex;
					}
					else
					{
						combo.Text = comboTool.Text;
					}
					if (props.ResolveWidth() > 0)
					{
						combo.Width = props.ResolveWidth();
					}
				}
			}
			finally
			{
				m_syncing = false;
			}
		}

		private void OnItemClick(object sender, EventArgs e)
		{
			ToolStripItem item = (ToolStripItem)sender;
			ToolBase tool = item.Tag as ToolBase;
			if (tool == null || !m_enabled)
			{
				return;
			}
			if (tool is StateButtonTool)
			{
				StateButtonTool stateTool = (StateButtonTool)tool;
				OptionSet optionSet = stateTool.OptionSet;
				if (stateTool.Checked && optionSet != null && !optionSet.AllowAllUp)
				{
					// The checked button of such a set stays down until another is chosen.
					return;
				}
				stateTool.Checked = !stateTool.Checked;
			}
			else if (tool is PopupColorPickerTool)
			{
				PopupColorPickerTool colorTool = (PopupColorPickerTool)tool;
				using (ColorDialog dialog = new ColorDialog())
				{
					dialog.Color = colorTool.SelectedColor;
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						if (dialog.Color == colorTool.SelectedColor)
						{
							tool.RaiseToolClick();
						}
						else
						{
							colorTool.SelectedColor = dialog.Color;
						}
					}
				}
			}
			else
			{
				tool.RaiseToolClick();
			}
		}

		private void OnAppearanceChanged(object sender, EventArgs e)
		{
			RebuildAll();
		}

		private bool IsMainMenuBarStrip(ToolStrip strip)
		{
			if (strip == null)
			{
				return false;
			}
			foreach (UltraToolbar toolbar in m_toolbars)
			{
				if (toolbar.m_strip == strip)
				{
					return toolbar.IsMainMenuBar;
				}
			}
			return false;
		}

		/// <summary>
		/// A copy of a menu appearance that takes the image of the plain appearance.
		/// </summary>
		private static Appearance MergeImage(Appearance onMenu, Appearance plain)
		{
			Appearance merged = new Appearance();
			merged.BackColor = onMenu.BackColor;
			merged.ForeColor = onMenu.ForeColor;
			merged.BorderColor = onMenu.BorderColor;
			merged.TextHAlign = onMenu.TextHAlign;
			merged.FontData.Name = onMenu.FontData.Name;
			merged.FontData.SizeInPoints = onMenu.FontData.SizeInPoints;
			merged.FontData.Bold = onMenu.FontData.Bold;
			merged.FontData.Italic = onMenu.FontData.Italic;
			merged.FontData.Underline = onMenu.FontData.Underline;
			merged.Image = plain.Image;
			return merged;
		}

		private Image MakeSwatch(Color color)
		{
			Bitmap swatch = new Bitmap(Math.Max(1, m_imageSizeSmall.Width), Math.Max(1, m_imageSizeSmall.Height));
			using (Graphics g = Graphics.FromImage(swatch))
			using (Brush brush = new SolidBrush(color))
			{
				g.FillRectangle(brush, 0, 0, swatch.Width, swatch.Height);
				g.DrawRectangle(Pens.Gray, 0, 0, swatch.Width - 1, swatch.Height - 1);
			}
			return swatch;
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (UltraToolbar toolbar in m_toolbars)
				{
					if (toolbar.m_strip != null)
					{
						toolbar.m_strip.Dispose();
						toolbar.m_strip = null;
					}
				}
				foreach (ToolBase tool in m_tools)
				{
					if (tool is PopupControlContainerTool)
					{
						((PopupControlContainerTool)tool).DisposeDropDown();
					}
				}
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// The strip along one side of the form where the manager shows its toolbars. Its height
	/// follows the toolbars it holds.
	/// </summary>
	public class UltraToolbarsDockArea : Control
	{
		private DockedPosition m_dockedPosition;
		private UltraToolbarsManager m_manager;
		private bool m_inLayout;

		public UltraToolbarsDockArea()
		{
			Dock = DockStyle.Top;
		}

		public DockedPosition DockedPosition
		{
			get
			{
				return m_dockedPosition;
			}
			set
			{
				m_dockedPosition = value;
				switch (value)
				{
					case DockedPosition.Top:
						Dock = DockStyle.Top;
						break;
					case DockedPosition.Bottom:
						Dock = DockStyle.Bottom;
						break;
					case DockedPosition.Left:
						Dock = DockStyle.Left;
						break;
					case DockedPosition.Right:
						Dock = DockStyle.Right;
						break;
				}
				if (m_manager != null)
				{
					m_manager.RebuildAll();
				}
			}
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				return m_manager;
			}
			set
			{
				if (m_manager != null)
				{
					m_manager.UnregisterDockArea(this);
				}
				m_manager = value;
				if (m_manager != null)
				{
					m_manager.RegisterDockArea(this);
				}
			}
		}

		/// <summary>
		/// Stacks the toolbars by DockedRow and sizes the area to them.
		/// </summary>
		internal void LayoutToolbars()
		{
			if (m_inLayout || m_manager == null)
			{
				return;
			}
			m_inLayout = true;
			try
			{
				List<UltraToolbar> toolbars = new List<UltraToolbar>();
				foreach (UltraToolbar toolbar in m_manager.Toolbars)
				{
					if (toolbar.m_strip != null && toolbar.m_strip.Parent == this && toolbar.Visible)
					{
						toolbars.Add(toolbar);
					}
				}
				// By row, then by column; toolbars that tie keep the order they were added in.
				List<UltraToolbar> added = new List<UltraToolbar>(toolbars);
				toolbars.Sort(delegate(UltraToolbar a, UltraToolbar b)
				{
					int result = a.DockedRow.CompareTo(b.DockedRow);
					if (result == 0)
					{
						result = a.DockedColumn.CompareTo(b.DockedColumn);
					}
					return result != 0 ? result : added.IndexOf(a).CompareTo(added.IndexOf(b));
				});
				int y = 0;
				int index = 0;
				while (index < toolbars.Count)
				{
					// The toolbars of one docked row sit side by side; a main menu bar or a toolbar
					// that fills its row takes a row of its own.
					List<UltraToolbar> row = new List<UltraToolbar>();
					row.Add(toolbars[index++]);
					while (index < toolbars.Count && toolbars[index].DockedRow == row[0].DockedRow && !FillsRow(row[0]) && !FillsRow(toolbars[index]))
					{
						row.Add(toolbars[index++]);
					}
					y += LayoutRow(row, y);
				}
				if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
				{
					Height = y;
				}
			}
			finally
			{
				m_inLayout = false;
			}
		}

		/// <summary>
		/// Places the toolbars of one row from the left, each as wide as its tools; the last one
		/// takes the rest of the row. Returns the row height.
		/// </summary>
		private int LayoutRow(List<UltraToolbar> row, int y)
		{
			if (row.Count == 1)
			{
				int height = row[0].ComputeHeight(Width);
				row[0].m_strip.SetBounds(0, y, Width, height);
				return height;
			}
			int x = 0;
			int rowHeight = 0;
			for (int i = 0; i < row.Count; i++)
			{
				int rest = Math.Max(0, Width - x);
				int width = i == row.Count - 1 ? rest : Math.Min(row[i].ComputeWidth(), rest);
				int height = row[i].ComputeHeight(width);
				row[i].m_strip.SetBounds(x, y, width, height);
				x += width;
				rowHeight = Math.Max(rowHeight, height);
			}
			return rowHeight;
		}

		private bool FillsRow(UltraToolbar toolbar)
		{
			DefaultableBoolean fill = toolbar.Settings.FillEntireRow;
			if (fill == DefaultableBoolean.Default)
			{
				fill = m_manager.ToolbarSettings.FillEntireRow;
			}
			return toolbar.IsMainMenuBar || fill == DefaultableBoolean.True;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutToolbars();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_manager != null)
			{
				m_manager.UnregisterDockArea(this);
			}
			base.Dispose(disposing);
		}
	}

	#endregion

	#region Customize dialog

	/// <summary>
	/// The dialog of UltraToolbarsManager.Customize. The Toolbars page shows or hides each
	/// toolbar at once; the Commands page lists the tools by category, with the description of
	/// the one selected.
	/// </summary>
	internal class CustomizeDialog : Form
	{
		private const string AllCommands = "All Commands";
		private readonly UltraToolbarsManager m_manager;
		private readonly CheckedListBox m_toolbarList;
		private readonly ListBox m_categoryList;
		private readonly ListBox m_commandList;
		private readonly Label m_description;
		private readonly List<UltraToolbar> m_toolbars = new List<UltraToolbar>();
		private bool m_filling;

		internal CustomizeDialog(UltraToolbarsManager manager)
		{
			m_manager = manager;
			Text = "Customize";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(440, 340);

			TabControl tabs = new TabControl();
			tabs.SetBounds(8, 8, 424, 290);

			TabPage toolbarsPage = new TabPage("Toolbars");
			Label toolbarsLabel = new Label();
			toolbarsLabel.Text = "Toolbars:";
			toolbarsLabel.SetBounds(8, 8, 300, 16);
			m_toolbarList = new CheckedListBox();
			m_toolbarList.CheckOnClick = true;
			m_toolbarList.SetBounds(8, 28, 398, 224);
			m_toolbarList.ItemCheck += new ItemCheckEventHandler(OnToolbarCheck);
			toolbarsPage.Controls.Add(toolbarsLabel);
			toolbarsPage.Controls.Add(m_toolbarList);

			TabPage commandsPage = new TabPage("Commands");
			Label categoriesLabel = new Label();
			categoriesLabel.Text = "Categories:";
			categoriesLabel.SetBounds(8, 8, 150, 16);
			m_categoryList = new ListBox();
			m_categoryList.SetBounds(8, 28, 150, 184);
			m_categoryList.SelectedIndexChanged += new EventHandler(OnCategoryChanged);
			Label commandsLabel = new Label();
			commandsLabel.Text = "Commands:";
			commandsLabel.SetBounds(166, 8, 200, 16);
			m_commandList = new ListBox();
			m_commandList.SetBounds(166, 28, 240, 184);
			m_commandList.SelectedIndexChanged += new EventHandler(OnCommandChanged);
			m_description = new Label();
			m_description.SetBounds(8, 218, 398, 36);
			commandsPage.Controls.Add(categoriesLabel);
			commandsPage.Controls.Add(m_categoryList);
			commandsPage.Controls.Add(commandsLabel);
			commandsPage.Controls.Add(m_commandList);
			commandsPage.Controls.Add(m_description);

			tabs.TabPages.Add(toolbarsPage);
			tabs.TabPages.Add(commandsPage);

			Button closeButton = new Button();
			closeButton.Text = "Close";
			closeButton.SetBounds(356, 308, 76, 24);
			closeButton.DialogResult = DialogResult.OK;

			Controls.Add(tabs);
			Controls.Add(closeButton);
			AcceptButton = closeButton;
			CancelButton = closeButton;

			FillToolbars();
			FillCategories();
		}

		/// <summary>
		/// A tool's name without its mnemonic marks: the customizer caption, else the caption, else
		/// the key.
		/// </summary>
		private static string DisplayName(ToolBase tool)
		{
			SharedProps props = tool.SharedProps;
			string name = !string.IsNullOrEmpty(props.CustomizerCaption) ? props.CustomizerCaption : (!string.IsNullOrEmpty(props.Caption) ? props.Caption : tool.Key);
			return name.Replace("&&", "\0").Replace("&", "").Replace("\0", "&");
		}

		private void FillToolbars()
		{
			m_filling = true;
			try
			{
				// With hiding not allowed the list only shows which toolbars are there.
				m_toolbarList.Enabled = m_manager.ToolbarSettings.AllowHiding != DefaultableBoolean.False;
				foreach (UltraToolbar toolbar in m_manager.Toolbars)
				{
					m_toolbars.Add(toolbar);
					m_toolbarList.Items.Add(string.IsNullOrEmpty(toolbar.Text) ? toolbar.Key : toolbar.Text, toolbar.Visible);
				}
			}
			finally
			{
				m_filling = false;
			}
		}

		private void FillCategories()
		{
			List<string> categories = new List<string>();
			foreach (ToolBase tool in m_manager.Tools)
			{
				string category = tool.SharedProps.Category;
				if (!string.IsNullOrEmpty(category) && !categories.Contains(category))
				{
					categories.Add(category);
				}
			}
			categories.Sort(StringComparer.CurrentCultureIgnoreCase);
			m_categoryList.Items.Add(AllCommands);
			foreach (string category in categories)
			{
				m_categoryList.Items.Add(category);
			}
			m_categoryList.SelectedIndex = 0;
		}

		private void OnToolbarCheck(object sender, ItemCheckEventArgs e)
		{
			if (!m_filling && e.Index >= 0 && e.Index < m_toolbars.Count)
			{
				m_toolbars[e.Index].Visible = e.NewValue == CheckState.Checked;
			}
		}

		private void OnCategoryChanged(object sender, EventArgs e)
		{
			string category = m_categoryList.SelectedItem as string;
			m_commandList.BeginUpdate();
			m_commandList.Items.Clear();
			foreach (ToolBase tool in m_manager.Tools)
			{
				if (category == AllCommands || string.Equals(tool.SharedProps.Category, category, StringComparison.CurrentCulture))
				{
					m_commandList.Items.Add(new CommandEntry(tool));
				}
			}
			m_commandList.EndUpdate();
			m_description.Text = "";
		}

		private void OnCommandChanged(object sender, EventArgs e)
		{
			CommandEntry entry = m_commandList.SelectedItem as CommandEntry;
			m_description.Text = entry == null ? "" : (entry.Tool.SharedProps.CustomizerDescription ?? "");
		}

		private sealed class CommandEntry
		{
			private readonly ToolBase m_tool;

			internal CommandEntry(ToolBase tool)
			{
				m_tool = tool;
			}

			internal ToolBase Tool
			{
				get
				{
					return m_tool;
				}
			}

			public override string ToString()
			{
				return DisplayName(m_tool);
			}
		}
	}

	#endregion

	#region Image editor

	/// <summary>
	/// A small pixel editor for a tool image: the left button paints with the chosen colour, the
	/// right button erases. IsModified is true when the user changed pixels and pressed OK.
	/// </summary>
	public class CustomizeDialogImageEditor : Form
	{
		private Bitmap m_image;
		private Size m_maximumImageSize;
		private bool m_isModified;
		private bool m_changed;
		private Color m_penColor = Color.Black;
		private readonly Panel m_canvas;
		private readonly Button m_colorButton;

		public CustomizeDialogImageEditor(Size imageSize) : this(new Bitmap(Math.Max(1, imageSize.Width), Math.Max(1, imageSize.Height)))
		{
		}

		public CustomizeDialogImageEditor(Image image)
		{
			m_image = new Bitmap(image);
			Text = "Image Editor";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(420, 360);

			m_canvas = new Panel();
			m_canvas.Location = new Point(10, 10);
			m_canvas.Size = new Size(320, 320);
			m_canvas.BackColor = Color.White;
			m_canvas.Paint += new PaintEventHandler(OnCanvasPaint);
			m_canvas.MouseDown += new MouseEventHandler(OnCanvasMouse);
			m_canvas.MouseMove += new MouseEventHandler(OnCanvasMouse);

			m_colorButton = new Button();
			m_colorButton.Text = "Color...";
			m_colorButton.SetBounds(340, 10, 70, 23);
			m_colorButton.Click += new EventHandler(OnColorClick);

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.SetBounds(340, 276, 70, 23);
			okButton.Click += delegate(object sender, EventArgs e)
			{
				m_isModified = m_changed;
				DialogResult = DialogResult.OK;
			};

			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.SetBounds(340, 306, 70, 23);
			cancelButton.DialogResult = DialogResult.Cancel;

			Controls.Add(m_canvas);
			Controls.Add(m_colorButton);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		/// <summary>
		/// A larger image is scaled down to fit this size.
		/// </summary>
		public Size MaximumImageSize
		{
			get
			{
				return m_maximumImageSize;
			}
			set
			{
				m_maximumImageSize = value;
				if (!value.IsEmpty && (m_image.Width > value.Width || m_image.Height > value.Height))
				{
					m_image = new Bitmap(m_image, new Size(Math.Min(m_image.Width, value.Width), Math.Min(m_image.Height, value.Height)));
					m_canvas.Invalidate();
				}
			}
		}

		public ToolbarStyle ToolbarStyle { get; set; }

		public bool IsModified
		{
			get
			{
				return m_isModified;
			}
		}

		public Image Image
		{
			get
			{
				return m_image;
			}
		}

		private int Zoom
		{
			get
			{
				return Math.Max(1, m_canvas.Width / Math.Max(m_image.Width, m_image.Height));
			}
		}

		private void OnCanvasPaint(object sender, PaintEventArgs e)
		{
			int zoom = Zoom;
			e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
			e.Graphics.DrawImage(m_image, new Rectangle(0, 0, m_image.Width * zoom, m_image.Height * zoom));
			if (zoom >= 4)
			{
				for (int x = 0; x <= m_image.Width; x++)
				{
					e.Graphics.DrawLine(Pens.LightGray, x * zoom, 0, x * zoom, m_image.Height * zoom);
				}
				for (int y = 0; y <= m_image.Height; y++)
				{
					e.Graphics.DrawLine(Pens.LightGray, 0, y * zoom, m_image.Width * zoom, y * zoom);
				}
			}
		}

		private void OnCanvasMouse(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right)
			{
				return;
			}
			int zoom = Zoom;
			int x = e.X / zoom;
			int y = e.Y / zoom;
			if (x < 0 || y < 0 || x >= m_image.Width || y >= m_image.Height)
			{
				return;
			}
			m_image.SetPixel(x, y, e.Button == MouseButtons.Left ? m_penColor : Color.Transparent);
			m_changed = true;
			m_canvas.Invalidate(new Rectangle(x * zoom, y * zoom, zoom + 1, zoom + 1));
		}

		private void OnColorClick(object sender, EventArgs e)
		{
			using (ColorDialog dialog = new ColorDialog())
			{
				dialog.Color = m_penColor;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					m_penColor = dialog.Color;
				}
			}
		}
	}

	#endregion
}
