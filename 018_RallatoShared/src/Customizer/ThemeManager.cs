using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Rallato.Common.Interfaces.Settings;
using Rallato.XMLEngine;

namespace Rallato.Customizer.ThemeManager
{
	/// <summary>
	/// The named themes of one theme set (a visual-preferences theme, an exam-information template):
	/// each is kept in the file "name.theme" of the set's folder, Themes\set in PELNERO_HOME, as XML
	/// when its class carries XMLDocument, else serialized (base64).
	/// </summary>
	public class ThemeManager
	{
		private readonly string m_folder;
		private readonly EThemeManagerFlavor m_flavor;

		public ThemeManager(string a_title, string a_fileName, EThemeManagerFlavor a_flavor)
		{
			m_folder = Path.Combine(Path.Combine(Rallato.Shared.Nondb.RegFuncs.GetSettingsFolder(), "Themes"), a_fileName);
			m_flavor = a_flavor;
		}

		public EThemeManagerFlavor Flavor
		{
			get { return m_flavor; }
		}

		private string FileOf(string a_name)
		{
			foreach (char bad in Path.GetInvalidFileNameChars())
				a_name = a_name.Replace(bad, '_');
			return Path.Combine(m_folder, a_name + ".theme");
		}

		/// <summary>
		/// Fills the list with the themes in name order (they are always sorted here), shown by name. None is
		/// selected, so that a theme is applied only when it is picked.
		/// </summary>
		public void PopulateListControl(ComboBox a_list, bool a_sorted)
		{
			a_list.Items.Clear();
			a_list.DisplayMember = "ThemeName";
			if (Directory.Exists(m_folder))
			{
				string[] files = Directory.GetFiles(m_folder, "*.theme");
				Array.Sort(files);
				foreach (string file in files)
					a_list.Items.Add(Load(Path.GetFileNameWithoutExtension(file)));
			}
		}

		/// <summary>Forgets the themes read so far; this manager reads them from their files each time.</summary>
		public void ResetThemes()
		{
		}

		/// <summary>Removes the saved theme of that name.</summary>
		public void Delete(string a_name)
		{
			File.Delete(FileOf(a_name));
		}

		/// <summary>Saves the theme under its name; the first line of the file names its type.</summary>
		public void Save(ITheme a_theme)
		{
			Directory.CreateDirectory(m_folder);
			string text;
			if (Attribute.IsDefined(a_theme.GetType(), typeof(XMLDocument)))
				text = new XLMGenerator().ToXML(a_theme);
			else
				using (MemoryStream stream = new MemoryStream())
				{
					new BinaryFormatter().Serialize(stream, a_theme);
					text = Convert.ToBase64String(stream.ToArray());
				}
			File.WriteAllText(FileOf(a_theme.ThemeName), a_theme.GetType().AssemblyQualifiedName + "\n" + text);
		}

		/// <summary>The saved theme of that name, or null.</summary>
		public ITheme Load(string a_name)
		{
			string file = FileOf(a_name);
			if (!File.Exists(file))
				return null;
			string text = File.ReadAllText(file);
			int newLine = text.IndexOf('\n');
			Type type = Type.GetType(text.Substring(0, newLine), true);
			ITheme theme;
			if (Attribute.IsDefined(type, typeof(XMLDocument)))
				theme = (ITheme)new XLMGenerator().ToClass(type, text.Substring(newLine + 1));
			else
				using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(text.Substring(newLine + 1))))
					theme = (ITheme)new BinaryFormatter().Deserialize(stream);
			theme.ThemeName = a_name;
			return theme;
		}
	}

	/// <summary>
	/// A dialog whose settings can be saved as named themes: it lists the saved themes, applies the
	/// one picked, saves the dialog's settings under a name, and on OK hands them to the settings.
	/// </summary>
	public class ThemeFormBase : Form
	{
		protected Label themesLabel = new Label();
		protected ComboBox themeComboBox = new ComboBox();
		protected Button saveThemeButton = new Button();
		protected Button OKButton = new Button();
		protected Button cancelButton = new Button();
		protected Button manageThemeButton = new Button();
		protected bool m_globalizedVersion;
		private readonly ThemeManager m_manager;
		private bool m_themeModified;

		public ThemeFormBase() : this("", EThemeManagerFlavor.Theme, "Themes")
		{
		}

		public ThemeFormBase(string a_title, EThemeManagerFlavor a_flavor, string a_fileName)
			: this(a_title, a_flavor, a_fileName, null)
		{
		}

		public ThemeFormBase(string a_title, EThemeManagerFlavor a_flavor, string a_fileName, Type a_themeType)
		{
			m_manager = new ThemeManager(a_title, a_fileName, a_flavor);
			Text = a_title;
			themesLabel.Location = new Point(8, 8);
			themesLabel.AutoSize = true;
			themeComboBox.Location = new Point(8, 26);
			themeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			saveThemeButton.Text = "&Save Theme...";
			OKButton.Text = "OK";
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			manageThemeButton.Text = "&Manage Themes...";
			Controls.AddRange(new Control[] { themesLabel, themeComboBox, saveThemeButton, OKButton, cancelButton, manageThemeButton });
			AcceptButton = OKButton;
			CancelButton = cancelButton;
			themeComboBox.SelectionChangeCommitted += delegate { ApplySelectedTheme(); };
			saveThemeButton.Click += delegate { SaveTheme(); };
			OKButton.Click += delegate { ApplyThemeToSettingManager(GetThemeFromDialog()); DialogResult = DialogResult.OK; };
			manageThemeButton.Click += delegate { DeleteSelectedTheme(); };
		}

		protected ThemeManager Manager
		{
			get { return m_manager; }
		}

		protected bool ThemeModified
		{
			get { return m_themeModified; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			m_manager.PopulateListControl(themeComboBox, false);
			ITheme startup = GetStartupTheme();
			if (startup != null)
				ApplyThemeToDialog(startup);
			m_themeModified = false;
		}

		private void ApplySelectedTheme()
		{
			if (themeComboBox.SelectedItem == null)
				return;
			ITheme theme = m_manager.Load(themeComboBox.Text);
			if (theme != null)
			{
				ApplyThemeToDialog(theme);
				m_themeModified = false;
			}
		}

		private void SaveTheme()
		{
			string name = AskName(themeComboBox.Text);
			if (string.IsNullOrEmpty(name))
				return;
			ITheme theme = GetThemeFromDialog();
			if (theme == null)
				return;
			theme.ThemeName = name;
			m_manager.Save(theme);
			m_manager.PopulateListControl(themeComboBox, false);
			themeComboBox.SelectedIndex = themeComboBox.FindStringExact(name);
			m_themeModified = false;
		}

		private void DeleteSelectedTheme()
		{
			if (themeComboBox.SelectedItem == null)
				return;
			m_manager.Delete(themeComboBox.Text);
			m_manager.PopulateListControl(themeComboBox, false);
		}

		private string AskName(string a_current)
		{
			using (Form ask = new Form())
			{
				TextBox name = new TextBox { Text = a_current, Dock = DockStyle.Top };
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
				ask.Text = "Theme Name";
				ask.ClientSize = new Size(240, 56);
				ask.Controls.Add(name);
				ask.Controls.Add(ok);
				ask.AcceptButton = ok;
				return ask.ShowDialog(this) == DialogResult.OK ? name.Text.Trim() : null;
			}
		}

		/// <summary>Marks the dialog's settings as changed since the theme was applied.</summary>
		protected void SetThemeModifiedBit()
		{
			m_themeModified = true;
		}

		public virtual void ApplyThemeToDialog(ITheme a_theme)
		{
		}

		public virtual ITheme GetThemeFromDialog()
		{
			return null;
		}

		public virtual ITheme GetStartupTheme()
		{
			return null;
		}

		public virtual void ApplyThemeToSettingManager(ITheme a_theme)
		{
		}
	}
}
