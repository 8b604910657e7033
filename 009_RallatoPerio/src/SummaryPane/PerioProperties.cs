/*
 * Holds one text value for each note type in an array indexed by the type's number, and exposes
 * each value as a string property. Each property's TypeConverter supplies its choices and its
 * Category groups it. Every property reads and writes that shared array through GetValue and
 * SetValue, so a value is never null.
 */
using System.ComponentModel;
using Rallato.Perio.SummaryPane;

namespace Rallato.Perio.Common
{
	/// <summary>
	/// The exam notes as the property grid shows them: one text property a note, picked from the
	/// note type's values by its converter.
	/// </summary>
	public class PerioProperties
	{
		/// <summary>
		/// The array is sized by NoteTypeMax, so each NoteType below NoteTypeMax has a slot;
		/// casting a type at or past NoteTypeMax to an index throws IndexOutOfRangeException.
		/// </summary>
		private readonly string[] _values = new string[(int)NoteType.NoteTypeMax];

		public PerioProperties()
		{
			// Filling the slots with empty strings stops GetValue from returning null before a
			// property is first set.
			for (int i = 0; i < _values.Length; i++)
				_values[i] = "";
		}

		public string GetValue(NoteType type)
		{
			return _values[(int)type];
		}

		public void SetValue(NoteType type, string value)
		{
			// Null is stored as an empty string, the same as a note that was never set.
			_values[(int)type] = value ?? "";
		}

		/// <summary>
		/// Category puts Color and the next eight properties under Gingiva, the following two under
		/// X-Ray, and the last three under Oral Hygiene.
		/// </summary>
		[Category("Gingiva"), TypeConverter(typeof(ColorConverter))]
		public string Color { get { return GetValue(NoteType.Color); } set { SetValue(NoteType.Color, value); } }

		[Category("Gingiva"), TypeConverter(typeof(TextureConverter))]
		public string Texture { get { return GetValue(NoteType.Texture); } set { SetValue(NoteType.Texture, value); } }

		[Category("Gingiva"), TypeConverter(typeof(MarginsConverter))]
		public string Margins { get { return GetValue(NoteType.Margins); } set { SetValue(NoteType.Margins, value); } }

		[Category("Gingiva"), TypeConverter(typeof(AttachmentConverter))]
		public string Attachment { get { return GetValue(NoteType.Attachment); } set { SetValue(NoteType.Attachment, value); } }

		[Category("Gingiva"), TypeConverter(typeof(PapillaeConverter))]
		public string Papillae { get { return GetValue(NoteType.Papillae); } set { SetValue(NoteType.Papillae, value); } }

		[Category("Gingiva"), TypeConverter(typeof(SulcusConverter))]
		public string Sulcus { get { return GetValue(NoteType.Sulcus); } set { SetValue(NoteType.Sulcus, value); } }

		[Category("Gingiva"), TypeConverter(typeof(ContourConverter))]
		public string Contour { get { return GetValue(NoteType.Contour); } set { SetValue(NoteType.Contour, value); } }

		[Category("Gingiva"), TypeConverter(typeof(BleedingConverter))]
		public string Bleeding { get { return GetValue(NoteType.Bleeding); } set { SetValue(NoteType.Bleeding, value); } }

		[Category("Gingiva"), TypeConverter(typeof(SuppurationConverter))]
		public string Suppuration { get { return GetValue(NoteType.Suppuration); } set { SetValue(NoteType.Suppuration, value); } }

		/// <summary>
		/// A grid shows the property name, not the NoteType, so this one appears as Bone_Loss while
		/// its value is stored under NoteType.BoneLoss.
		/// </summary>
		[Category("X-Ray"), TypeConverter(typeof(BoneLossConverter))]
		public string Bone_Loss { get { return GetValue(NoteType.BoneLoss); } set { SetValue(NoteType.BoneLoss, value); } }

		[Category("X-Ray"), TypeConverter(typeof(BoneDefectsConverter))]
		public string Bone_Defects { get { return GetValue(NoteType.BoneDefects); } set { SetValue(NoteType.BoneDefects, value); } }

		[Category("Oral Hygiene"), TypeConverter(typeof(PlaqueConverter))]
		public string Plaque { get { return GetValue(NoteType.Plaque); } set { SetValue(NoteType.Plaque, value); } }

		[Category("Oral Hygiene"), TypeConverter(typeof(CalculusConverter))]
		public string Calculus { get { return GetValue(NoteType.Calculus); } set { SetValue(NoteType.Calculus, value); } }

		[Category("Oral Hygiene"), TypeConverter(typeof(StainConverter))]
		public string Stain { get { return GetValue(NoteType.Stain); } set { SetValue(NoteType.Stain, value); } }
	}
}
