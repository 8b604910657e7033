/*
 * Provides drop-down choice lists for periodontal note properties: each converter class is the
 * same StringConverter pattern, bound to one NoteType. When a class is first used, its static
 * array is filled once from Preferences.AllPreferences.PerioNoteStrings for that note type.
 * GetStandardValues wraps whatever array is current at the moment of the call. SetStandardValues
 * swaps in a new array for every property using that converter. The class-level Supported and
 * Exclusive overrides tell a caller such as a property grid to offer only the listed strings, so
 * behavior changes must be made to each class separately.
 */
namespace Rallato.Perio.SummaryPane
{
	#region Using Directives
	using System.ComponentModel;

	using Rallato.Perio.Common;

	#endregion

    /// <summary>
    /// Summary description for SulcusConverter.
    /// </summary>
    public class SulcusConverter : StringConverter
    {

		#region Data Members

		/// <summary>
		/// Static, so the list is shared by every SulcusConverter instance. It is filled by the
		/// type initializer from the SulcusOdor note strings, so preferences are read only once,
		/// and later preference edits are not seen unless SetStandardValues is called. If
		/// PerioNoteStrings throws here, the first use of this class fails with a
		/// TypeInitializationException.
		/// </summary>
		private static string[] _stringlist = Preferences.AllPreferences.PerioNoteStrings(NoteType.SulcusOdor);

		#endregion

		#region Constructors

		#endregion

		#region Properties

		#endregion

		#region Public Methods

		/// <summary>
		/// A new collection is built from the current array on every call, and the result depends
		/// only on that static array. For example, after SetStandardValues receives a three-string
		/// array, the next drop-down shows exactly those three strings.
		/// </summary>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(_stringlist);
		}

		/// <summary>
		/// The caller's array reference is stored as is, not copied. Later changes to that array's
		/// elements will therefore show up in the list the next time GetStandardValues runs.
		/// </summary>
		public static void SetStandardValues( string[] stringlist)
		{
			_stringlist = stringlist;
		}

		/// <summary>
		/// Always true, so a list of standard values is offered for any property using this
		/// converter.
		/// </summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Always true, so the standard values are a closed set and free text outside _stringlist
		/// is not one of the offered choices.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		#endregion

		#region Event Handlers

		#endregion

		#region Overrides

		#endregion

		#region Delegates

		#endregion

		#region Implementation

		#endregion

		#region Private Methods

		#endregion
    }

    /// <summary>
    /// Summary description for SuppurationConverter.
    /// </summary>
    public class SuppurationConverter : StringConverter
    {

		#region Data Members

		/// <summary>
		/// Shared by all SuppurationConverter instances and filled once from the Suppuration note
		/// strings, when the class is first used.
		/// </summary>
		private static string[] _stringlist = Preferences.AllPreferences.PerioNoteStrings(NoteType.Suppuration);

		#endregion

		#region Constructors

		#endregion

		#region Properties

		#endregion

		#region Public Methods

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(_stringlist);
		}

		/// <summary>
		/// Replaces the list for every property typed with this converter. The new list applies
		/// from the next GetStandardValues call, not to a list already open.
		/// </summary>
		public static void SetStandardValues( string[] stringlist)
		{
			_stringlist = stringlist;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// True marks the Suppuration strings as the only allowed values, the same rule every
		/// converter in this file keeps.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		#endregion

		#region Event Handlers

		#endregion

		#region Overrides

		#endregion

		#region Delegates

		#endregion

		#region Implementation

		#endregion

		#region Private Methods

		#endregion
    }

    /// <summary>
    /// Summary description for ColorConverter.
    /// </summary>
    public class ColorConverter : StringConverter
    {

		#region Data Members

		/// <summary>
		/// ColorConverter's list comes from the Color note strings. It is static and filled on
		/// first use of the class, so every property using this converter shares one list.
		/// </summary>
		private static string[] _stringlist = Preferences.AllPreferences.PerioNoteStrings(NoteType.Color);

		#endregion

		#region Constructors

		#endregion

		#region Properties

		#endregion

		#region Public Methods

		/// <summary>
		/// The array is wrapped in a new collection on each call, so a list already handed out does
		/// not pick up a later SetStandardValues call; only the next request does.
		/// </summary>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(_stringlist);
		}

		/// <summary>
		/// The stored reference is replaced outright, so the old list is no longer reachable
		/// through this class.
		/// </summary>
		public static void SetStandardValues( string[] stringlist)
		{
			_stringlist = stringlist;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		#endregion

		#region Event Handlers

		#endregion

		#region Overrides

		#endregion

		#region Delegates

		#endregion

		#region Implementation

		#endregion

		#region Private Methods

		#endregion
    }

    /// <summary>
    /// Summary description for MarginsConverter.
    /// </summary>
    public class MarginsConverter : StringConverter
    {

		#region Data Members

		/// <summary>
		/// MarginsConverter reads the GingivalMargins note strings, once per class, when the type
		/// is first touched.
		/// </summary>
		private static string[] _stringlist = Preferences.AllPreferences.PerioNoteStrings(NoteType.GingivalMargins);

		#endregion

		#region Constructors

		#endregion

		#region Properties

		#endregion

		#region Public Methods

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(_stringlist);
		}

		/// <summary>
		/// One call updates the choices for every margins property at once, because the field is
		/// static and not per instance.
		/// </summary>
		public static void SetStandardValues( string[] stringlist)
		{
			_stringlist = stringlist;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		#endregion

		#region Event Handlers

		#endregion

		#region Overrides

		#endregion

		#region Delegates

		#endregion

		#region Implementation

		#endregion

		#region Private Methods

		#endregion
    }

    /// <summary>
    /// Summary description for BoneLossConverter.
    /// </summary>
    public class BoneLossConverter : StringConverter
    {

		#region Data Members

		/// <summary>
		/// BoneLossConverter's shared list, filled from the BoneLoss note strings at type
		/// initialization.
		/// </summary>
		private static string[] _stringlist = Preferences.AllPreferences.PerioNoteStrings(NoteType.BoneLoss);

		#endregion

		#region Constructors

		#endregion

		#region Properties

		#endregion

		#region Public Methods

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(_stringlist);
		}

		/// <summary>
		/// Only the reference changes. Its elements stay whatever the caller put in the array.
		/// </summary>
		public static void SetStandardValues( string[] stringlist)
		{
			_stringlist = stringlist;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		#endregion

		#region Event Handlers

		#endregion

		#region Overrides

		#endregion

		#region Delegates

		#endregion

		#region Implementation

		#endregion

		#region Private Methods

		#endregion
    }

    /// <summary>
    /// Summary description for PlaqueConverter.
    /// </summary>
    public class PlaqueConverter : StringConverter
    {

		#region Data Members

		/// <summary>
		/// PlaqueConverter's shared list, loaded once from the Plaque note strings; it stays as
		/// loaded until replaced.
		/// </summary>
		private static string[] _stringlist = Preferences.AllPreferences.PerioNoteStrings(NoteType.Plaque);

		#endregion

		#region Constructors

		#endregion

		#region Properties

		#endregion

		#region Public Methods

		/// <summary>
		/// Reads the field at call time, so the order of the strings in the array is the order the
		/// choices are listed.
		/// </summary>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(_stringlist);
		}

		public static void SetStandardValues( string[] stringlist)
		{
			_stringlist = stringlist;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		#endregion

		#region Event Handlers

		#endregion

		#region Overrides

		#endregion

		#region Delegates

		#endregion

		#region Implementation

		#endregion

		#region Private Methods

		#endregion
    }

    /// <summary>
    /// Summary description for AttachmentConverter.
    /// </summary>
    public class AttachmentConverter : StringConverter
    {

		#region Data Members

		/// <summary>
		/// AttachmentConverter draws on the EpithelialAttachment note strings, fetched when the
		/// class is first used.
		/// </summary>
		private static string[] _stringlist = Preferences.AllPreferences.PerioNoteStrings(NoteType.EpithelialAttachment);

		#endregion

		#region Constructors

		#endregion

		#region Properties

		#endregion

		#region Public Methods

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(_stringlist);
		}

		public static void SetStandardValues( string[] stringlist)
		{
			_stringlist = stringlist;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Exclusive, as in the other converters, so attachment values are limited to the loaded
		/// strings.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		#endregion

		#region Event Handlers

		#endregion

		#region Overrides

		#endregion

		#region Delegates

		#endregion

		#region Implementation

		#endregion

		#region Private Methods

		#endregion
    }

    /// <summary>
    /// Summary description for PapillaeConverter.
    /// </summary>
    public class PapillaeConverter : StringConverter
    {

		#region Data Members

		/// <summary>
		/// PapillaeConverter's shared list, taken once from the PapillaeStatus note strings.
		/// </summary>
		private static string[] _stringlist = Preferences.AllPreferences.PerioNoteStrings(NoteType.PapillaeStatus);

		#endregion

		#region Constructors

		#endregion

		#region Properties

		#endregion

		#region Public Methods

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(_stringlist);
		}

		/// <summary>
		/// Setting a new array here affects only PapillaeConverter; each class keeps its own static
		/// field.
		/// </summary>
		public static void SetStandardValues( string[] stringlist)
		{
			_stringlist = stringlist;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		#endregion

		#region Event Handlers

		#endregion

		#region Overrides

		#endregion

		#region Delegates

		#endregion

		#region Implementation

		#endregion

		#region Private Methods

		#endregion
    }

    /// <summary>
    /// Summary description for TextureConverter.
    /// </summary>
    public class TextureConverter : StringConverter
    {

		#region Data Members

		/// <summary>
		/// TextureConverter's list is filled from the Texture note strings on first use of the
		/// class.
		/// </summary>
		private static string[] _stringlist = Preferences.AllPreferences.PerioNoteStrings(NoteType.Texture);

		#endregion

		#region Constructors

		#endregion

		#region Properties

		#endregion

		#region Public Methods

		/// <summary>
		/// Builds a fresh collection around the current texture array on each request.
		/// </summary>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(_stringlist);
		}

		public static void SetStandardValues( string[] stringlist)
		{
			_stringlist = stringlist;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		#endregion

		#region Event Handlers

		#endregion

		#region Overrides

		#endregion

		#region Delegates

		#endregion

		#region Implementation

		#endregion

		#region Private Methods

		#endregion
    }

    /// <summary>
    /// Summary description for CalculusConverter.
    /// </summary>
    public class CalculusConverter : StringConverter
    {

		#region Data Members

		/// <summary>
		/// CalculusConverter's list comes from the SubgingivalCalculusFindings note strings, loaded
		/// once per class.
		/// </summary>
		private static string[] _stringlist = Preferences.AllPreferences.PerioNoteStrings(NoteType.SubgingivalCalculusFindings);

		#endregion

		#region Constructors

		#endregion

		#region Properties

		#endregion

		#region Public Methods

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(_stringlist);
		}

		/// <summary>
		/// Replaces the findings list for all properties that use this converter, from the next
		/// request onward.
		/// </summary>
		public static void SetStandardValues( string[] stringlist)
		{
			_stringlist = stringlist;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		#endregion

		#region Event Handlers

		#endregion

		#region Overrides

		#endregion

		#region Delegates

		#endregion

		#region Implementation

		#endregion

		#region Private Methods

		#endregion
    }

    /// <summary>
    /// Summary description for StainConverter.
    /// </summary>
    public class StainConverter : StringConverter
    {

		#region Data Members

		/// <summary>
		/// StainConverter's shared list, read once from the Stain note strings when the type
		/// initializes.
		/// </summary>
		private static string[] _stringlist = Preferences.AllPreferences.PerioNoteStrings(NoteType.Stain);

		#endregion

		#region Constructors

		#endregion

		#region Properties

		#endregion

		#region Public Methods

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(_stringlist);
		}

		public static void SetStandardValues( string[] stringlist)
		{
			_stringlist = stringlist;
		}

		/// <summary>
		/// Always true, so stain properties get a drop-down of the stored strings.
		/// </summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		#endregion

		#region Event Handlers

		#endregion

		#region Overrides

		#endregion

		#region Delegates

		#endregion

		#region Implementation

		#endregion

		#region Private Methods

		#endregion
    }

    /// <summary>
    /// Summary description for ContourConverter.
    /// </summary>
    public class ContourConverter : StringConverter
    {

		#region Data Members

		/// <summary>
		/// ContourConverter's shared list, loaded once from the Contour note strings.
		/// </summary>
		private static string[] _stringlist = Preferences.AllPreferences.PerioNoteStrings(NoteType.Contour);

		#endregion

		#region Constructors

		#endregion

		#region Properties

		#endregion

		#region Public Methods

		/// <summary>
		/// The contour list returned here is whatever array was last assigned, the preference
		/// strings or a SetStandardValues argument.
		/// </summary>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(_stringlist);
		}

		public static void SetStandardValues( string[] stringlist)
		{
			_stringlist = stringlist;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		#endregion

		#region Event Handlers

		#endregion

		#region Overrides

		#endregion

		#region Delegates

		#endregion

		#region Implementation

		#endregion

		#region Private Methods

		#endregion
    }

    /// <summary>
    /// Summary description for BleedingConverter.
    /// </summary>
    public class BleedingConverter : StringConverter
    {

		#region Data Members

		/// <summary>
		/// BleedingConverter's shared list, taken from the Bleeding note strings at first use of
		/// the class.
		/// </summary>
		private static string[] _stringlist = Preferences.AllPreferences.PerioNoteStrings(NoteType.Bleeding);

		#endregion

		#region Constructors

		#endregion

		#region Properties

		#endregion

		#region Public Methods

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(_stringlist);
		}

		public static void SetStandardValues( string[] stringlist)
		{
			// Stores the new reference for all bleeding properties; the preference-loaded array is
			// no longer used after this.
			_stringlist = stringlist;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		#endregion

		#region Event Handlers

		#endregion

		#region Overrides

		#endregion

		#region Delegates

		#endregion

		#region Implementation

		#endregion

		#region Private Methods

		#endregion
    }

    /// <summary>
    /// Summary description for BoneDefectsConverter.
    /// </summary>
    public class BoneDefectsConverter : StringConverter
    {

		#region Data Members

		/// <summary>
		/// BoneDefectsConverter's list comes from the BoneDefect note strings, read once when the
		/// class is first used.
		/// </summary>
		private static string[] _stringlist = Preferences.AllPreferences.PerioNoteStrings(NoteType.BoneDefect);

		#endregion

		#region Constructors

		#endregion

		#region Properties

		#endregion

		#region Public Methods

		/// <summary>
		/// Wraps the current bone-defect array in a new collection each time a caller asks for
		/// choices.
		/// </summary>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(_stringlist);
		}

		public static void SetStandardValues( string[] stringlist)
		{
			_stringlist = stringlist;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// True limits bone-defect values to the stored strings, the same closed-list rule as
			// the other converters.
			return true;
		}

		#endregion

		#region Event Handlers

		#endregion

		#region Overrides

		#endregion

		#region Delegates

		#endregion

		#region Implementation

		#endregion

		#region Private Methods

		#endregion
    }

}
