/*
 * Holds one periodontal exam in memory: PerioExam owns teeth 1 to 32, each PerioTooth owns six
 * Site objects, and every tooth and site keeps a reference back to the exam. The site measures,
 * BoneLoss, Plaque, Mobility, the date, the case type and the notes mark the exam Dirty only when
 * their value changes. The Skip list is built lazily from the tooth states passed to
 * InjectDatabase.
 */
using System;
using Rallato.Common.POAssist;
using Rallato.Perio.Common;
using Rallato.Perio.Preferences;

namespace Rallato.Perio.Business
{
	/// <summary>One site of a tooth: its measures, each with a blank flag, and its letters.</summary>
	[Serializable]
	public class Site : ISite
	{
		private PerioExam _exam;
		private int _pocketDepth, _gingivalMargin, _clinicalAttachmentLevel, _mucogingivalJunction, _furcationGrade;
		/// <summary>
		/// Every measure starts blank, so a new site reads as unmeasured; the int alone cannot tell
		/// a measured 0 from no measure.
		/// </summary>
		private bool _pocketDepthBlank = true, _gingivalMarginBlank = true, _clinicalAttachmentLevelBlank = true;
		private bool _mucogingivalJunctionBlank = true, _furcationGradeBlank = true, _bleeding, _suppuration;

		public Site(PerioExam exam)
		{
			_exam = exam;
		}

		/// <summary>
		/// Uses object.Equals on the boxed values, so assigning the current value leaves Dirty as
		/// it was.
		/// </summary>
		private void Set<T>(ref T field, T value)
		{
			if (!Equals(field, value))
			{
				field = value;
				_exam.Dirty = true;
			}
		}

		/// <summary>
		/// Setting a measure does not clear its Blank flag; callers set both, as the previous-exam
		/// merge in PerioExamCollection does.
		/// </summary>
		public int PocketDepth { get { return _pocketDepth; } set { Set(ref _pocketDepth, value); } }
		public bool PocketDepthBlank { get { return _pocketDepthBlank; } set { Set(ref _pocketDepthBlank, value); } }
		public int GingivalMargin { get { return _gingivalMargin; } set { Set(ref _gingivalMargin, value); } }
		public bool GingivalMarginBlank { get { return _gingivalMarginBlank; } set { Set(ref _gingivalMarginBlank, value); } }
		public int ClinicalAttachmentLevel { get { return _clinicalAttachmentLevel; } set { Set(ref _clinicalAttachmentLevel, value); } }
		public bool ClinicalAttachmentLevelBlank { get { return _clinicalAttachmentLevelBlank; } set { Set(ref _clinicalAttachmentLevelBlank, value); } }
		public int MucogingivalJunction { get { return _mucogingivalJunction; } set { Set(ref _mucogingivalJunction, value); } }
		public bool MucogingivalJunctionBlank { get { return _mucogingivalJunctionBlank; } set { Set(ref _mucogingivalJunctionBlank, value); } }
		public bool FurcationGradeBlank { get { return _furcationGradeBlank; } set { Set(ref _furcationGradeBlank, value); } }
		public bool Bleeding { get { return _bleeding; } set { Set(ref _bleeding, value); } }
		public bool Suppuration { get { return _suppuration; } set { Set(ref _suppuration, value); } }

		public int FurcationGrade
		{
			get { return _furcationGrade; }
			set
			{
				// The furcation grade sets its own Blank flag. Grade 0 makes it blank and any
				// other grade does not: setting 2 makes HasFurcationGrade true, and setting 0
				// afterwards makes it false.
				Set(ref _furcationGrade, value);
				Set(ref _furcationGradeBlank, value == 0);
			}
		}

		public bool HasFurcationGrade
		{
			get { return !_furcationGradeBlank && _furcationGrade > 0; }
		}
	}

	/// <summary>A tooth of an exam: its six sites and the tooth-wide findings.</summary>
	[Serializable]
	public class PerioTooth : IPerioTooth
	{
		private PerioExam _exam;
		private byte _toothPosition;
		private ToothNumberingType _toothType;
		private BoneLossEnum _boneLoss;
		private PlaqueEnum _plaque;
		private byte _mobility;
		/// <summary>
		/// Indexed [side, position]: row 0 is facial and row 1 is lingual, and the columns follow
		/// the Laterality value.
		/// </summary>
		private Site[,] _sites = new Site[2, 3];

		public PerioTooth(PerioExam exam, byte toothPosition)
		{
			_exam = exam;
			_toothPosition = toothPosition;
			for (int side = 0; side < 2; side++)
				for (int site = 0; site < 3; site++)
					_sites[side, site] = new Site(exam);
		}

		public byte ToothPosition { get { return _toothPosition; } }

		public ToothNumberingType ToothType
		{
			get { return _toothType; }
			set { _toothType = value; }
		}

		public BoneLossEnum BoneLoss
		{
			get { return _boneLoss; }
			set { if (_boneLoss != value) { _boneLoss = value; _exam.Dirty = true; } }
		}

		public PlaqueEnum Plaque
		{
			get { return _plaque; }
			set { if (_plaque != value) { _plaque = value; _exam.Dirty = true; } }
		}

		public byte Mobility
		{
			get { return _mobility; }
			set { if (_mobility != value) { _mobility = value; _exam.Dirty = true; } }
		}

		/// <summary>1 to 6: upper right, upper anterior, upper left, lower left, lower anterior, lower right.</summary>
		public int Sextant
		{
			get
			{
				// Holds the first tooth of each sextant, with 33 as a sentinel past tooth 32.
				// Example: tooth 14 is at or past 6 and 12 but not 17, so the sextant ends at 3.
				int[] firstTeeth = new int[] { 1, 6, 12, 17, 22, 28, 33 };
				int sextant = 1;
				while (_toothPosition >= firstTeeth[sextant])
					sextant++;
				return sextant;
			}
		}

		public ISite GetSite(ToothSide side, Laterality laterality)
		{
			return _sites[side == ToothSide.Lingual ? 1 : 0, (int)laterality];
		}

		public ISite GetSite(ToothSide side, DentalLaterality laterality)
		{
			// Converts by numeric value, so DentalLaterality must share the values of Laterality.
			return GetSite(side, (Laterality)laterality);
		}

		/// <summary>Sites 1-3 are facial, 4-6 lingual, each three from the dentist's left to right.</summary>
		public ISite GetSite(SiteLocationDentistPOV location)
		{
			// Example: location 4 is lingual, and 4 % 3 = 1 gives the second of the three sites.
			int index = (int)location;
			return GetSite(index < 3 ? ToothSide.Facial : ToothSide.Lingual, (Laterality)(index % 3));
		}
	}

	/// <summary>A periodontal exam of a patient on a date.</summary>
	[Serializable]
	public class PerioExam : IPerioExam
	{
		/// <summary>
		/// Index 0 is never filled because teeth are addressed directly by position 1 to 32, so
		/// this[0] returns null.
		/// </summary>
		private PerioTooth[] _teeth = new PerioTooth[33];
		private Notes _notes = new Notes();
		private NamedBitArray _patientStatus = new NamedBitArray(AllPreferences.PatientStatusStrings());
		private NamedBitArray _perioStatus = new NamedBitArray(AllPreferences.PerioStatusStrings());
		private PatientID _patientId;
		private DateTime _dateOfExam;
		private ProviderID _dentalProviderId;
		private int _caseType;
		private string _miscellaneousNotes = "";
		private bool _dirty;
		private bool _hasExamBeenSaved;
		/// <summary>
		/// Not serialized, so a deserialized exam has no tooth states until InjectDatabase is
		/// called again.
		/// </summary>
		[NonSerialized]
		private IPerioMouthFilter _mouthState;
		private ISkip _skip;

		public PerioExam()
		{
			for (byte tooth = 1; tooth <= 32; tooth++)
				_teeth[tooth] = new PerioTooth(this, tooth);
		}

		/// <summary>Gives the exam the tooth states (crowns, implants, missing teeth) as of its date.</summary>
		public void InjectDatabase(IPerioMouthFilter mouthState)
		{
			_mouthState = mouthState;
			// Drops the cached skip list so that the next read of Skip rebuilds it from these
			// tooth states.
			_skip = null;
		}

		public IPerioTooth this[byte toothPosition] { get { return _teeth[toothPosition]; } }
		public IPerioTooth this[int toothPosition] { get { return _teeth[toothPosition]; } }

		public PatientID PatientId { get { return _patientId; } set { _patientId = value; } }

		public DateTime DateOfExam
		{
			get { return _dateOfExam; }
			// Changes to PatientId, DentalProviderId and ToothType do not mark the exam dirty.
			set { if (_dateOfExam != value) { _dateOfExam = value; _dirty = true; } }
		}

		public ProviderID DentalProviderId { get { return _dentalProviderId; } set { _dentalProviderId = value; } }

		public int CaseType
		{
			get { return _caseType; }
			set { if (_caseType != value) { _caseType = value; _dirty = true; } }
		}

		public string MiscellaneousNotes
		{
			get { return _miscellaneousNotes; }
			// Null is stored as an empty string. The comparison runs before that conversion, so
			// assigning null over empty notes still sets Dirty.
			set { if (_miscellaneousNotes != value) { _miscellaneousNotes = value ?? ""; _dirty = true; } }
		}

		public NamedBitArray PatientStatus { get { return _patientStatus; } }
		public NamedBitArray PerioStatus { get { return _perioStatus; } }
		public bool Dirty { get { return _dirty; } set { _dirty = value; } }
		public bool HasExamBeenSaved { get { return _hasExamBeenSaved; } set { _hasExamBeenSaved = value; } }
		public IPerioMouthFilter MouthState { get { return _mouthState; } }

		/// <summary>The teeth data entry skips; set to null, it is made again from the tooth states and the saved skip conditions.</summary>
		public ISkip Skip
		{
			get
			{
				// Before InjectDatabase this returns null, or whatever value was last assigned.
				if (_skip == null && _mouthState != null)
				{
					Skip skip = new Skip(_mouthState);
					new SkipTeethWithSelectedConditionsPreferences().LoadSkipConditions(skip);
					_skip = skip;
				}
				return _skip;
			}
			set { _skip = value; }
		}

		public INotes GetNotesList()
		{
			return _notes;
		}

		public INote GetNote(NoteType type)
		{
			return _notes[type];
		}

		public int GetAllPerioStatus()
		{
			// The status bits are read and written as one int, and these calls do not mark the
			// exam dirty.
			return _perioStatus.Bits;
		}

		public void SetAllPerioStatus(int bits)
		{
			_perioStatus.Bits = bits;
		}

		public void SetAllPatientStatus(int bits)
		{
			_patientStatus.Bits = bits;
		}
	}
}
