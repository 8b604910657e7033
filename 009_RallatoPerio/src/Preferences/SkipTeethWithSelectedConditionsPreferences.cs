/*
 * Saves and loads the eight skip-tooth condition flags as True/False strings in one registry key
 * under the per-user resources path. The static constructor makes sure the preference tree exists
 * and fixes the key path before any member runs.
 */
using Microsoft.Win32;
using Rallato.Perio.Common;

namespace Rallato.Perio.Preferences
{
	public class SkipTeethWithSelectedConditionsPreferences : ISkipConditionsPreferences
	{



		#region implementation
        static string Key;
        
        static SkipTeethWithSelectedConditionsPreferences()
        {
            AllPreferences.CreateRegistryTreeIfNotThere();
            // Registry key names ignore case, so this Perio branch is the same one other files
            // write as PERIO.
            Key = AllPreferences.resources + "Perio\\Skip Conditions Preferences";
        }

		/// <summary>
		/// Creates or opens the key on every access, so each SetValue or GetValue below gets a
		/// fresh key handle.
		/// </summary>
		public static RegistryKey SkipRegistryKey
		{
			get
			{
				return Registry.CurrentUser.CreateSubKey(Key);
			}
		}

		#endregion implementation









		#region ISkipConditionsPreferences Members

		public void SaveSkipConditions(ISkipConditions skipConditions)
		{
			SkipRegistryKey.SetValue("Skip Crown", skipConditions.SkipCrown.ToString());
			SkipRegistryKey.SetValue("Skip Extracted", skipConditions.SkipExtracted.ToString());
			SkipRegistryKey.SetValue("Skip Impacted Distal", skipConditions.SkipImpactedDistal.ToString());
			SkipRegistryKey.SetValue("Skip Impacted Mesial", skipConditions.SkipImpactedMesial.ToString());
			SkipRegistryKey.SetValue("Skip Implant", skipConditions.SkipImplant.ToString());
			SkipRegistryKey.SetValue("Skip Implant And Crown", skipConditions.SkipImplantAndCrown.ToString());
			SkipRegistryKey.SetValue("Skip Pontic", skipConditions.SkipPontic.ToString());
			SkipRegistryKey.SetValue("Skip Unerupted", skipConditions.SkipUnerupted.ToString());
		}

		/// <summary>
		/// Flags that were never saved take defaults: crown, implant and implant-and-crown are
		/// false, and the other five are true. bool.Parse ignores case, so both the saved
		/// "True"/"False" and the lowercase defaults parse. A non-string value makes the cast
		/// throw, and any other text makes bool.Parse throw FormatException.
		/// </summary>
		public void LoadSkipConditions(ISkipConditions skipConditions)
		{
			skipConditions.SkipCrown = bool.Parse((string) SkipRegistryKey.GetValue("Skip Crown", "false"));
			skipConditions.SkipExtracted = bool.Parse((string) SkipRegistryKey.GetValue("Skip Extracted", "true"));
			skipConditions.SkipImpactedDistal = bool.Parse((string) SkipRegistryKey.GetValue("Skip Impacted Distal", "true"));
			skipConditions.SkipImpactedMesial = bool.Parse((string) SkipRegistryKey.GetValue("Skip Impacted Mesial", "true"));
			skipConditions.SkipImplant = bool.Parse((string) SkipRegistryKey.GetValue("Skip Implant", "false"));
			skipConditions.SkipImplantAndCrown = bool.Parse((string) SkipRegistryKey.GetValue("Skip Implant And Crown", "false"));
			skipConditions.SkipPontic = bool.Parse((string) SkipRegistryKey.GetValue("Skip Pontic", "true"));
			skipConditions.SkipUnerupted = bool.Parse((string) SkipRegistryKey.GetValue("Skip Unerupted", "true"));
		}

		#endregion
	}
}
