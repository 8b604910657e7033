/*
 * Holds state and tables shared by all preferences: the registry root for Perio's keys, the
 * case-type, case-code, status and note-value tables, and the visual-preference change event. Each
 * table getter returns a copy, so callers cannot alter the shared arrays. Index lookups on case
 * types give an empty string when out of range, while note lookups index the table directly.
 */
using System;
using Microsoft.Win32;
using Rallato.Perio.Common;

namespace Rallato.Perio.Preferences
{
	/// <summary>
	/// What every preference shares: the registry root of Perio's keys, the string tables of the
	/// exam information (case types, statuses, note values) and the visual-preference change event.
	/// </summary>
	public static class AllPreferences
	{
		/// <summary>The registry root under HKEY_CURRENT_USER that Perio's keys hang from.</summary>
		public static string resources = "Software\\Pelnero\\";

		// The case types and statuses the exam information pane and the template editor list.
		private static readonly string[] _caseTypes = new string[] { "<None>", "Type I - Gingival Diseases",
			"Type II - Chronic Periodontitis", "Type III - Agressive Periodontitis",
			"Type IV - Periodontitis as a Manifestation of Systemic Diseases", "Type V - Necrotizing Periodontal Diseases",
			"Type VI - Abscesses of the Periodontium", "Type VII - Periodontitis Associated With Endodontic Lesions",
			"Type VIII - Developmental or Acquired Deformities and Conditions" };
		/// <summary>
		/// Parallel to _caseTypes by position, so CaseCode(3) gives "III" and index 0,
		/// "&lt;None&gt;", has an empty code.
		/// </summary>
		private static readonly string[] _caseCodes = new string[] { "", "I", "II", "III", "IV", "V", "VI", "VII", "VIII" };
		private static readonly string[] _patientStatus = new string[] { "Adult", "Juvenile", "Pregnant" };
		private static readonly string[] _perioStatus = new string[] { "Chronic", "Acute" };
		/// <summary>
		/// One row per NoteType, picked by (int)type, so the rows must stay in the enum's order.
		/// Each row begins with an empty string.
		/// </summary>
		private static readonly string[][] _noteStrings = new string[][]
		{
			new string[] { "", "Pink", "Red", "Bluish Red", "Pale" },
			new string[] { "", "Stippled", "Smooth", "Edematous", "Fibrotic" },
			new string[] { "", "Knife Edge", "Rolled", "Recessed", "Hyperplastic" },
			new string[] { "", "Normal", "Early Loss", "Moderate Loss", "Severe Loss" },
			new string[] { "", "Normal", "Blunted", "Bulbous", "Cratered" },
			new string[] { "", "Normal", "Odor", "Exudate" },
			new string[] { "", "Normal", "Irregular", "Clefts", "Festoons" },
			new string[] { "", "None", "Localized", "Generalized" },
			new string[] { "", "None", "Localized", "Generalized" },
			new string[] { "", "None", "Mild", "Moderate", "Severe" },
			new string[] { "", "None", "Horizontal", "Vertical", "Furcation Involvement" },
			new string[] { "", "None", "Light", "Moderate", "Heavy" },
			new string[] { "", "None", "Light", "Moderate", "Heavy" },
			new string[] { "", "None", "Light", "Moderate", "Heavy" }
		};

		public static event SomethingChanged OnVisualPreferenceChanged;

		/// <summary>Tells every listener that the visual preferences changed.</summary>
		public static void VisualPreferenceChanged()
		{
			// Copies the handler first, so a listener that unsubscribes between the check and the
			// call cannot leave a null to invoke.
			SomethingChanged handler = OnVisualPreferenceChanged;
			if (handler != null)
				handler();
		}

		public static void CreateRegistryTreeIfNotThere()
		{
			// CreateSubKey opens the key Software\Pelnero\Perio under HKEY_CURRENT_USER, creating
			// it if absent. The handle is closed at once since only its existence matters.
			Registry.CurrentUser.CreateSubKey(resources + "Perio").Close();
		}

		public static string[] CaseTypes()
		{
			// A copy each call; ExamInfoData.SetCaseType relies on positions in it matching the
			// stored case-type index.
			return (string[])_caseTypes.Clone();
		}

		public static string CaseType(int caseType)
		{
			// Any index outside the table, such as -1 or 9, gives an empty string instead of
			// throwing.
			return caseType >= 0 && caseType < _caseTypes.Length ? _caseTypes[caseType] : "";
		}

		public static string CaseCode(int caseType)
		{
			return caseType >= 0 && caseType < _caseCodes.Length ? _caseCodes[caseType] : "";
		}

		public static string[] PatientStatusStrings()
		{
			return (string[])_patientStatus.Clone();
		}

		public static string[] PerioStatusStrings()
		{
			return (string[])_perioStatus.Clone();
		}

		public static string[] PerioNoteStrings(NoteType type)
		{
			return (string[])_noteStrings[(int)type].Clone();
		}
	}
}
