/*
 * Reads, writes and deletes named path strings and named script strings in the registry, under
 * PERIO\NAMEDPERIOPATHS and PERIO\PERIOSCRIPT. The static constructor runs the old-format path
 * conversion once, before any member of the type is first used, so lookups see converted data.
 */
using System.Windows.Forms; // Messagebox, MessageBoxButtons, DialogResult, MessageBoxIcon
using Microsoft.Win32; // RegistryKey
using System.Text; // StringBuilder
using Rallato.Perio.Common;

namespace Rallato.Perio.Preferences
{
	public class PathScriptPreferences : IPathScriptPreferences
	{
		static PathScriptPreferences()
		{
			PathConverter.ConvertFromOldFormatToNewFormatAsNecessary();
		}

		#region private fields

		/// <summary>
		/// DefaultScriptString returns this value, and script lookups use it as the fallback.
		/// </summary>
		private ScriptLegacyString defaultScriptString = new ScriptLegacyString("F,P1,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,L,P2,16,15,14,13,12,11,10,9,8,7,6,5,4,3,2,1,F,P1,32,31,30,29,28,27,26,25,24,23,22,21,20,19,18,17,L,P2,17,18,19,20,21,22,23,24,25,26,27,28,29,30,31,32");

		#endregion private fields




		#region constructor

		public PathScriptPreferences()
		{
		}

		#endregion constructor




		#region IPathScriptPreferences Members

		/// <summary>
		/// Returns "1,2,3" when the name has no stored value.
		/// </summary>
		public string LookUpPathStringByNameFromRegistry(Rallato.Perio.Common.PathName pathName)
		{
			string pathString = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString( "PERIO\\NAMEDPERIOPATHS", pathName.Value, "1,2,3");
			return pathString;
		}

		/// <summary>
		/// A missing key or value is ignored: the key is only opened, not created, and DeleteValue
		/// is told not to throw.
		/// </summary>
		public void PurgePathFromRegistry(Rallato.Perio.Common.PathName pathName)
		{
			string pathToKey = AllPreferences.resources + "PERIO\\NAMEDPERIOPATHS";
			Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(pathToKey, true);

			if ( rk != null )
			{
				rk.DeleteValue(pathName.Value, false);
			}
		}

		/// <summary>
		/// Paths with an empty name are not stored.
		/// </summary>
		public void WritePathToRegistry(Rallato.Perio.Common.IPath path)
		{
			if (path.PathName.Value.Length > 0)
			{
				Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("PERIO\\NAMEDPERIOPATHS", path.PathName.Value, path.LegacyPathString.Value);
			}
		}

		/// <summary>
		/// True only while the old PERIOPATH key still exists; PathConverter deletes that key after
		/// converting.
		/// </summary>
		public bool PathConversionNecessary()
		{
			RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(AllPreferences.resources + "PERIOPATH");
			return rk != null;
		}

		#endregion IPathScriptPreferences Members




		#region IPathScriptPreferences Members

		public ScriptLegacyString DefaultScriptString
		{
			get
			{
				return defaultScriptString;
			}
		}

        /// <summary>
        /// A name with no stored value yields a new ScriptLegacyString holding the default text.
        /// </summary>
        public ScriptLegacyString LookUpScriptStringByNameFromRegistry(ScriptName scriptName)
		{
			string scriptString = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("PERIO\\PERIOSCRIPT", scriptName.Value, DefaultScriptString.Value);
			return new ScriptLegacyString(scriptString);
		}

        public void PurgeScript(ScriptName scriptName)
		{
			string pathToKey = AllPreferences.resources + "PERIO\\PERIOSCRIPT";
			Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( pathToKey, true );
            
			if ( rk != null )
			{
				rk.DeleteValue( scriptName.Value, false );
			}
		}

		/// <summary>
		/// As with paths, an empty script name writes nothing.
		/// </summary>
		public void WriteScriptToRegistry(ScriptName _name, ScriptLegacyString ScriptString)
		{
			if( _name.Value.Length > 0 )
			{
				Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("PERIO\\PERIOSCRIPT", _name.Value, ScriptString.Value );
			}
		}
    
		#endregion
	}
}
