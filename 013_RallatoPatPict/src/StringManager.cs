using System.Reflection;
using System.Resources;

namespace Rallato.PatPicture
{
	/// <summary>The strings of Pelnero Patient Picture, by id.</summary>
	internal static class StringManager
	{
		private static readonly ResourceManager m_strings = new ResourceManager("Rallato.PatPicture.StringResource", Assembly.GetExecutingAssembly());

		public static string GetString(string a_id)
		{
			return m_strings.GetString(a_id);
		}
	}
}
