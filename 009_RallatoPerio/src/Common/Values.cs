/*
 * Defines the small shared values: event delegate types, wrappers that give patient, provider,
 * script and path identifiers and stored text their own types, the cursor position, status bits
 * and exceptions. The name wrappers compare by their text and turn a null string into empty text.
 * ToothListString parses typed tooth lists, in universal numbers or two-digit international
 * numbers, into universal numbers 1 to 32, and writes them back in either form. NamedBitArray
 * packs a set of named flags into a single int.
 */
using System;
using System.Collections;

namespace Rallato.Perio.Common
{
	public delegate void SomethingChanged();
	public delegate void VisualPreferenceChangedEventHandler(object sender);
	public delegate void ToothChangedHandler(byte toothPosition);
	public delegate void ExamChangedEventHandler(IPerioExam exam);
	public delegate void GUIClientChangedEventHandler(object sender, object client);
	public delegate void ExamStatusChange(bool examOpen);
	public delegate void ButtonStatusChange();

	/// <summary>A patient number; 0 and below name no patient.</summary>
	[Serializable]
	public class PatientID
	{
		private int _value;

		public PatientID(int value)
		{
			_value = value;
		}

		public int Value
		{
			get { return _value; }
			set { _value = value; }
		}

		/// <summary>
		/// Only positive values are legal: 1 is, while 0 and -5 are not. Value has a setter, so
		/// legality can change after construction.
		/// </summary>
		public bool IsLegal
		{
			get { return _value > 0; }
		}
	}

	/// <summary>A provider's id, such as "DDS1".</summary>
	[Serializable]
	public class ProviderID
	{
		private string _id;

		public ProviderID(string id)
		{
			_id = id;
		}

		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}
	}

	/// <summary>The name of a data-entry script.</summary>
	[Serializable]
	public class ScriptName
	{
		private string _value;

		public ScriptName(string value)
		{
			// Null becomes empty text, and the value has no setter, so Value, ToString and
			// GetHashCode never see null.
			_value = value ?? "";
		}

		public string Value
		{
			get { return _value; }
		}

		public override bool Equals(object obj)
		{
			// A ScriptName equals another ScriptName or a plain string with the same text,
			// compared ordinally by string ==. So new ScriptName("A").Equals("A") is true, but
			// Equals("a") is false.
			return (obj is ScriptName && ((ScriptName)obj)._value == _value) || (obj is string && (string)obj == _value);
		}

		public override int GetHashCode()
		{
			// Hashes the text, so equal ScriptNames hash alike.
			return _value.GetHashCode();
		}

		public override string ToString()
		{
			return _value;
		}

		public static bool operator ==(ScriptName a, ScriptName b)
		{
			// This operator is null-aware: two nulls are equal, null against a name is not, and
			// otherwise Equals decides.
			return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
		}

		public static bool operator !=(ScriptName a, ScriptName b)
		{
			return !(a == b);
		}

		/// <summary>
		/// The conversion is implicit, so a string can stand wherever a ScriptName is expected. A
		/// null string variable gives a name with empty text, not a null reference.
		/// </summary>
		public static implicit operator ScriptName(string value)
		{
			return new ScriptName(value);
		}
	}

	/// <summary>The name of a tooth-navigation path.</summary>
	[Serializable]
	public class PathName
	{
		private string _value;

		public PathName(string value)
		{
			_value = value ?? "";
		}

		public string Value
		{
			get { return _value; }
		}

		public override bool Equals(object obj)
		{
			// Unlike ScriptName, a PathName equals only another PathName, never a string.
			return obj is PathName && ((PathName)obj)._value == _value;
		}

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		public override string ToString()
		{
			return _value;
		}

		public static bool operator ==(PathName a, PathName b)
		{
			return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
		}

		public static bool operator !=(PathName a, PathName b)
		{
			return !(a == b);
		}

		/// <summary>
		/// The conversion is explicit, so a string must be cast to become a PathName.
		/// </summary>
		public static explicit operator PathName(string value)
		{
			return new PathName(value);
		}
	}

	/// <summary>A script as stored: "F,P1,1,2,...,L,P2,..." (side letter, path name, then its teeth).</summary>
	[Serializable]
	public class ScriptLegacyString
	{
		private string _value;

		public ScriptLegacyString(string value)
		{
			_value = value ?? "";
		}

		public string Value
		{
			get { return _value; }
		}

		public static explicit operator ScriptLegacyString(string value)
		{
			return new ScriptLegacyString(value);
		}
	}

	/// <summary>A path as stored: its legacy measurement numbers, comma separated.</summary>
	[Serializable]
	public class PathLegacyString
	{
		private string _value;

		public PathLegacyString(string value)
		{
			_value = value ?? "";
		}

		public string Value
		{
			get { return _value; }
		}

		public string[] Split(char[] separators)
		{
			// Splits the stored text: "3,5,7" split on ',' gives three parts, while empty text
			// gives one empty part.
			return _value.Split(separators);
		}

		public static explicit operator PathLegacyString(string value)
		{
			return new PathLegacyString(value);
		}
	}

	/// <summary>A list of teeth written "1,2,3" or "1-8"; international numbers when asked.</summary>
	public class ToothListString
	{
		private string _text;
		private ArrayList _teeth = new ArrayList();

		public ToothListString(string text) : this(text, false)
		{
		}

		public ToothListString(string text, bool international)
		{
			_text = text ?? "";
			// Parts are split on commas and spaces with empty entries dropped, so "1, 2,,3" gives
			// 1, 2 and 3, and null or empty text gives no teeth.
			foreach (string part in _text.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				// A part with a dash is a range, and only its first two numbers count, so "1-3-5"
				// reads as 1-3.
				string[] range = part.Split('-');
				byte first = ToUniversal(range[0], international);
				byte last = range.Length > 1 ? ToUniversal(range[1], international) : first;
				// A number that names no tooth gives no teeth.
				if (first == 0 || last == 0)
					continue;
				// The range runs up or down and includes both ends: "1-3" gives 1, 2, 3 and "3-1"
				// gives 3, 2, 1. Repeats are kept, so "2,2" gives two entries.
				int step = last >= first ? 1 : -1;
				for (int tooth = first; ; tooth += step)
				{
					_teeth.Add((byte)tooth);
					if (tooth == last)
						break;
				}
			}
		}

		/// <summary>The universal number of the tooth, or 0 where the text names none.</summary>
		private static byte ToUniversal(string text, bool international)
		{
			int number;
			// Text that is not a whole number, such as the empty first part left by "-3", gives 0,
			// so that part adds no teeth.
			if (!int.TryParse(text.Trim(), out number))
				return 0;
			if (!international)
				return number >= 1 && number <= 32 ? (byte)number : (byte)0;
			// International numbers are a quadrant digit then a place digit. 11 to 18 map to 8
			// down to 1, 21 to 28 map to 9 to 16, 31 to 38 map to 24 down to 17, and 41 to 48 map
			// to 25 to 32. Place 0 or 9, or any other quadrant, gives 0.
			int quadrant = number / 10, place = number % 10;
			if (place < 1 || place > 8)
				return 0;
			switch (quadrant)
			{
				case 1: return (byte)(9 - place);
				case 2: return (byte)(8 + place);
				case 3: return (byte)(25 - place);
				case 4: return (byte)(24 + place);
				default: return 0;
			}
		}

		/// <summary>
		/// Returns the list itself, not a copy, so changes made through it show in ToothList and
		/// ToothListInternational.
		/// </summary>
		public ArrayList Teeth
		{
			get { return _teeth; }
		}

		/// <summary>
		/// Writes out the expanded numbers, so "1-3" reads back as "1,2,3".
		/// </summary>
		public string ToothList
		{
			get
			{
				string[] list = new string[_teeth.Count];
				for (int i = 0; i < _teeth.Count; i++)
					list[i] = _teeth[i].ToString();
				return string.Join(",", list);
			}
		}

		public string ToothListInternational
		{
			get
			{
				string[] list = new string[_teeth.Count];
				for (int i = 0; i < _teeth.Count; i++)
				{
					int t = (byte)_teeth[i];
					// This reverses the international mapping in ToUniversal: 1 to 8 become 18
					// down to 11, 9 to 16 become 21 to 28, 17 to 24 become 38 down to 31, and 25
					// to 32 become 41 to 48. For example, tooth 3 gives 16 and tooth 30 gives 46.
					list[i] = (t <= 8 ? 19 - t : t <= 16 ? 12 + t : t <= 24 ? 55 - t : 16 + t).ToString();
				}
				return string.Join(",", list);
			}
		}
	}

	/// <summary>One line of a script: a side, a path and the teeth it walks.</summary>
	public class PathSideToothList
	{
		private ToothSide _side;
		private PathName _name;
		private ToothListString _teeth;

		/// <summary>
		/// Leaves Name and Teeth null and Side at its default value until the setters are called.
		/// </summary>
		public PathSideToothList()
		{
		}

		public PathSideToothList(ToothSide side, PathName name, ToothListString teeth)
		{
			_side = side;
			_name = name;
			_teeth = teeth;
		}

		public ToothSide Side
		{
			get { return _side; }
			set { _side = value; }
		}

		public PathName Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public ToothListString Teeth
		{
			get { return _teeth; }
			set { _teeth = value; }
		}
	}

	/// <summary>Where the data-entry cursor stands: tooth, side, site, measure and its grid cell.</summary>
	public struct CursorPosition
	{
		/// <summary>
		/// As a struct, a CursorPosition is copied on assignment, so a copy taken from a property
		/// or a list changes on its own and the original keeps its values.
		/// </summary>
		private byte _toothPosition;
		private ToothSide _side;
		private Laterality _laterality;
		private Measure _measurement;
		private bool _lettersTrail;
		private int _row;
		private int _column;

		public CursorPosition(byte toothPosition, ToothSide side, Laterality laterality, Measure measurement, bool lettersTrail, int row, int column)
		{
			_toothPosition = toothPosition;
			_side = side;
			_laterality = laterality;
			_measurement = measurement;
			_lettersTrail = lettersTrail;
			_row = row;
			_column = column;
		}

		/// <summary>
		/// LettersTrail is false for positions built with this overload.
		/// </summary>
		public CursorPosition(byte toothPosition, ToothSide side, Laterality laterality, Measure measurement, int row, int column)
			: this(toothPosition, side, laterality, measurement, false, row, column)
		{
		}

		public byte ToothPosition
		{
			get { return _toothPosition; }
			set { _toothPosition = value; }
		}

		public ToothSide Side
		{
			get { return _side; }
			set { _side = value; }
		}

		public Laterality Laterality
		{
			get { return _laterality; }
			set { _laterality = value; }
		}

		public Measure Measurement
		{
			get { return _measurement; }
			set { _measurement = value; }
		}

		public bool LettersTrail
		{
			get { return _lettersTrail; }
			set { _lettersTrail = value; }
		}

		public int Row
		{
			get { return _row; }
			set { _row = value; }
		}

		public int Column
		{
			get { return _column; }
			set { _column = value; }
		}

		public static bool operator ==(CursorPosition a, CursorPosition b)
		{
			// LettersTrail is left out, so two positions that differ only in that field are equal.
			return a._toothPosition == b._toothPosition && a._side == b._side && a._laterality == b._laterality &&
				a._measurement == b._measurement && a._row == b._row && a._column == b._column;
		}

		public static bool operator !=(CursorPosition a, CursorPosition b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is CursorPosition && this == (CursorPosition)obj;
		}

		public override int GetHashCode()
		{
			// The hash uses only row and column, which equal positions always share; row 3, column
			// 7 hashes to 3007.
			return _row * 1000 + _column;
		}
	}

	/// <summary>A set of named status bits (patient or perio status of an exam).</summary>
	[Serializable]
	public class NamedBitArray
	{
		/// <summary>
		/// A single int holds every bit, and Length counts the names, not the set bits.
		/// </summary>
		private int _bits;
		private string[] _strings;

		public NamedBitArray(string[] strings)
		{
			_strings = strings;
		}

		public int Bits
		{
			get { return _bits; }
			set { _bits = value; }
		}

		public int Length
		{
			get { return _strings.Length; }
		}

		public string[] Strings
		{
			get { return _strings; }
		}

		public bool GetValue(int index)
		{
			// The index selects 1 << index, so index 2 tests value 4. C# uses only the low five
			// bits of an int shift count, so index 32 acts like index 0.
			return (_bits & (1 << index)) != 0;
		}

		public void SetValue(int index, bool value)
		{
			// Sets or clears one bit and leaves the rest alone: bits 5 (binary 101) become 4 after
			// SetValue(0, false).
			if (value)
				_bits |= 1 << index;
			else
				_bits &= ~(1 << index);
		}
	}

	public class NonExistantPatient : Exception
	{
		/// <summary>
		/// A null id gives "No patient " with nothing after it, while id 42 gives "No patient 42".
		/// </summary>
		public NonExistantPatient(PatientID id)
			: base("No patient " + (id == null ? "" : id.Value.ToString()))
		{
		}
	}

	public class IllegalPatientID : Exception
	{
		public IllegalPatientID()
			: base("Illegal patient id")
		{
		}
	}
}

namespace Rallato.Perio.Business
{
	public class FurcationOutOfRange : Exception
	{
		/// <summary>
		/// The message carries the grade, for example "Furcation grade out of range: 5".
		/// </summary>
		public FurcationOutOfRange(int grade)
			: base("Furcation grade out of range: " + grade)
		{
		}
	}
}
