using System.Resources;
using System.Reflection;

namespace Rallato.Controls
{
	/// <summary>
	/// Provides access to the localized strings of this assembly.
	/// </summary>
	internal sealed class StringManager
	{
        /// <summary>
        /// The base name must match the embedded Strings resource. An unknown ID returns null.
        /// </summary>
        private static System.Resources.ResourceManager ResMgr = new System.Resources.ResourceManager("Rallato.Controls.Strings", Assembly.GetExecutingAssembly());

        public static string GetString(string StringID)
        {
            return ResMgr.GetString(StringID);
        }
	}
}
