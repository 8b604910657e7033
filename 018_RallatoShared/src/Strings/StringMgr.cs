using System.Reflection;
using System.Resources;

namespace Rallato.Strings
{
	/// <summary>
	/// The product's string tables, one module a section; a string is looked up by its module and
	/// id. An unknown id gives null.
	/// </summary>
	public static class StringMgr
	{
		public enum Module
		{
			INFOCENTER,
			Common,
			_DIALOG,
			Run_Client,
			MsgBox,
			Controls,
			PathBook
		}

		private static readonly ResourceManager m_strings = new ResourceManager("Rallato.Strings.StringMgr", Assembly.GetExecutingAssembly());

		public static string RallatoGetString(Module a_module, string a_id)
		{
			return m_strings.GetString(a_module + "." + a_id);
		}
	}
}
