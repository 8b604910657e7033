using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Rallato.Customizer
{
	public enum ECustomizationType
	{
		CtUserTemplate = 0
	}

	/// <summary>What kind of customization is being saved or applied.</summary>
	public class CustomizationInfo
	{
		private readonly ECustomizationType m_type;

		public CustomizationInfo(ECustomizationType type)
		{
			m_type = type;
		}

		public ECustomizationType Type
		{
			get { return m_type; }
		}
	}

	/// <summary>A form or control that saves its layout for each user and applies it again.</summary>
	public interface ICustomizable
	{
		string LookupKey { get; }
		bool SkipSave(CustomizationInfo CustInfo);
		object GetSaveSetting(CustomizationInfo CustInfo);
		void ApplyResourceSetting(CustomizationInfo CustInfo, object savedSettings);
	}

	/// <summary>Named settings of one customizable object.</summary>
	[Serializable]
	public class CustomizerCollection
	{
		private readonly Dictionary<string, object> m_items = new Dictionary<string, object>();

		public CustomizerCollection()
		{
		}

		public void AddItem(string key, object value)
		{
			m_items[key] = value;
		}

		/// <summary>The setting saved under the key, or null.</summary>
		public object GetItem(string key)
		{
			object value;
			return m_items.TryGetValue(key, out value) ? value : null;
		}

		/// <summary>Keeps whether a check box is checked.</summary>
		public void AddControl(string key, CheckBox box)
		{
			m_items[key] = box.Checked;
		}

		public void ApplyControl(string key, CheckBox box)
		{
			object value = GetItem(key);
			if (value is bool)
				box.Checked = (bool)value;
		}

		/// <summary>Keeps a form's place and size (its normal ones when it is maximized or minimized).</summary>
		public void AddFormPosAndSize(string key, Form form)
		{
			m_items[key] = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
		}

		/// <summary>Keeps whether a form is maximized; a minimized form is kept as normal.</summary>
		public void AddFormState(string key, Form form)
		{
			m_items[key] = form.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : form.WindowState;
		}

		public void ApplyFormState(string key, Form form)
		{
			object state = GetItem(key);
			if (state is FormWindowState)
				form.WindowState = (FormWindowState)state;
		}

		/// <summary>Keeps which of the manager's toolbars are shown.</summary>
		public void AddUltraToolbarManager(string key, UltraToolbarsManager manager)
		{
			Dictionary<string, bool> shown = new Dictionary<string, bool>();
			foreach (UltraToolbar toolbar in manager.Toolbars)
				shown[toolbar.Key] = toolbar.Visible;
			m_items[key] = shown;
		}

		public void ApplyUltraToolbarManager(string key, UltraToolbarsManager manager)
		{
			Dictionary<string, bool> shown = GetItem(key) as Dictionary<string, bool>;
			if (shown == null)
				return;
			foreach (UltraToolbar toolbar in manager.Toolbars)
				if (shown.ContainsKey(toolbar.Key))
					toolbar.Visible = shown[toolbar.Key];
		}

		/// <summary>Puts a form back where AddFormPosAndSize found it, when anything was kept under the key.</summary>
		public void ApplyFormPosAndSize(string key, Form form)
		{
			object bounds = GetItem(key);
			if (bounds is Rectangle)
			{
				form.StartPosition = FormStartPosition.Manual;
				form.Bounds = (Rectangle)bounds;
			}
		}
	}

	/// <summary>A list that can be saved among the settings.</summary>
	[Serializable]
	public class CustomizerArrayList : ArrayList
	{
	}

	/// <summary>
	/// Saves the settings of a control and of every ICustomizable control inside it, for one user,
	/// in the user's customization file beside PELNERO.INI, and applies them again.
	/// </summary>
	public static class Customization
	{
		private static readonly CustomizationInfo m_userTemplate = new CustomizationInfo(ECustomizationType.CtUserTemplate);

		private static string FileName(string a_user)
		{
			string user = string.IsNullOrEmpty(a_user) ? "default" : a_user.Trim();
			foreach (char bad in Path.GetInvalidFileNameChars())
				user = user.Replace(bad, '_');
			return Path.Combine(Rallato.Shared.Nondb.RegFuncs.GetSettingsFolder(), "Customize_" + user + ".dat");
		}

		private static IEnumerable<ICustomizable> Customizables(object a_root)
		{
			if (a_root is ICustomizable)
				yield return (ICustomizable)a_root;
			Control control = a_root as Control;
			if (control == null)
				yield break;
			foreach (Control child in control.Controls)
				foreach (ICustomizable found in Customizables(child))
					yield return found;
		}

		private static Dictionary<string, object> Load(string a_user)
		{
			string file = FileName(a_user);
			if (!File.Exists(file))
				return new Dictionary<string, object>();
			using (FileStream stream = File.OpenRead(file))
				return (Dictionary<string, object>)new BinaryFormatter().Deserialize(stream);
		}

		public static void Save(string a_user, object a_root)
		{
			Dictionary<string, object> settings = Load(a_user);
			foreach (ICustomizable customizable in Customizables(a_root))
			{
				if (!customizable.SkipSave(m_userTemplate))
					settings[customizable.LookupKey] = customizable.GetSaveSetting(m_userTemplate);
			}
			using (FileStream stream = File.Create(FileName(a_user)))
				new BinaryFormatter().Serialize(stream, settings);
		}

		public static void Apply(string a_user, object a_root)
		{
			Dictionary<string, object> settings = Load(a_user);
			foreach (ICustomizable customizable in Customizables(a_root))
			{
				object saved;
				if (settings.TryGetValue(customizable.LookupKey, out saved) && saved != null)
					customizable.ApplyResourceSetting(m_userTemplate, saved);
			}
		}
	}
}
