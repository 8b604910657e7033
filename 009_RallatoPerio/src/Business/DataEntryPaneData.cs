/*
 * Reads and writes periodontal measurements for one tooth of the current exam, chosen by
 * SetCurrentToothSide and by the laterality passed to each call. Each per-site accessor first
 * stores the given laterality, then looks up the site again through the injected exam provider,
 * tooth number and tooth side, so it sees whatever exam the provider holds at that moment.
 * Tooth-level values (plaque, mobility, bone loss) skip the site lookup and ignore side and
 * laterality. InjectCurrentExamProvider must run before any accessor, because every one of them
 * dereferences the provider.
 */
using System;
using Rallato.Perio.Common;

namespace Rallato.Perio.Business
{
	#region DataEntryPaneData class
	/// <summary>
	/// Summary description for DataEntryPaneData.
	/// </summary>
	public class DataEntryPaneData : IDataEntryPaneData
	{
		/// <summary>
		/// Set only by InjectCurrentExamProvider and null until then, so any accessor called
		/// earlier fails with a null reference.
		/// </summary>
		private ICurrentExamProvider	_examProvider;
		/// <summary>
		/// Index into the current exam. It stays 0 until SetCurrentToothSide is called.
		/// </summary>
		private byte					CurrentToothNumber;
		private ToothSide				CurrentToothSide;
		/// <summary>
		/// Overwritten by every per-site call, getters included, so after GetBleeding(x) the stored
		/// laterality stays x until the next per-site call.
		/// </summary>
		private Laterality				CurrentLaterality;

		public DataEntryPaneData()
		{
		}

		public void InjectCurrentExamProvider(ICurrentExamProvider examProvider)
		{
			_examProvider = examProvider;
		}

		/// <summary>
		/// Looked up on each access rather than cached, so a change of exam in the provider takes
		/// effect on the next call.
		/// </summary>
		private IPerioTooth CurrentTooth
		{
			get
			{
				return _examProvider.CurrentExam[CurrentToothNumber];
			}
		}

		private ISite CurrentSite
		{
			get
			{
				// Combines the stored side and the stored laterality. Callers set
				// CurrentLaterality immediately before reading this, which is why each per-site
				// method assigns it first.
				return CurrentTooth.GetSite(CurrentToothSide, CurrentLaterality);
			}
		}

		public void SetGingivalMarginToBlank(Laterality side)
		{
			CurrentLaterality = side;
			CurrentSite.GingivalMarginBlank = true;
		}

		public void SetMucogingivalJunctionToBlank(Laterality side)
		{
			CurrentLaterality = side;
			CurrentSite.MucogingivalJunctionBlank = true;
		}

		public bool MucogingivalJunctionIsBlank(Laterality side)
		{
			CurrentLaterality = side;
			return CurrentSite.MucogingivalJunctionBlank;
		}

		public void BlankFurcationGrade(Laterality side)
		{
			CurrentLaterality = side;
			CurrentSite.FurcationGradeBlank = true;
		}

		public bool ProbingDepthIsBlank(Laterality side)
		{
			CurrentLaterality = side;
			return CurrentSite.PocketDepthBlank;
		}

		public void SetProbingDepthToBlank(Laterality side)
		{
			CurrentLaterality = side;
			CurrentSite.PocketDepthBlank = true;
		}

		public bool GingivalMarginIsBlank(Laterality side)
		{
			CurrentLaterality = side;
			return CurrentSite.GingivalMarginBlank;
		}

		public bool ClinicalAttachmentLevelIsBlank(Laterality side)
		{
			CurrentLaterality = side;
			return CurrentSite.ClinicalAttachmentLevelBlank;
		}

		public void SetClinicalAttachmentLevelToBlank(Laterality side)
		{
			CurrentLaterality = side;
			CurrentSite.ClinicalAttachmentLevelBlank = true;
		}

		public int GetProbingDepth(Laterality side)
		{
			CurrentLaterality = side;
			return CurrentSite.PocketDepth;
		}

		public void SetProbingDepth(Laterality side, int value)
		{
			CurrentLaterality = side;
			CurrentSite.PocketDepth = value;
		}

		public bool HasFurcationGrade(Laterality side)
		{
			CurrentLaterality = side;
			return CurrentSite.HasFurcationGrade;
		}

		public void SetSuppuration(Laterality side, bool value)
		{
			CurrentLaterality = side;
			CurrentSite.Suppuration = value;
		}

		public void SetMucogingivalJunction(Laterality side, int value)
		{
			CurrentLaterality = side;
			CurrentSite.MucogingivalJunction = value;
		}

		public bool GetSuppuration(Laterality side)
		{
			CurrentLaterality = side;
			return CurrentSite.Suppuration;
		}

		public int GetMucogingivalJunction(Laterality side)
		{
			CurrentLaterality = side;
			return CurrentSite.MucogingivalJunction;
		}

		public int GetFurcationGrade(Laterality side)
		{
			CurrentLaterality = side;
			return CurrentSite.FurcationGrade;
		}

		public bool GetBleeding(Laterality side)
		{
			CurrentLaterality = side;
			return CurrentSite.Bleeding;
		}

		public void SetClinicalAttachmentLevel(Laterality side, int value)
		{
			CurrentLaterality = side;
			CurrentSite.ClinicalAttachmentLevel = value;
		}

		public void SetGingivalMargin(Laterality side, int value)
		{
			CurrentLaterality = side;
			CurrentSite.GingivalMargin = value;
		}

		public int GetClinicalAttachmentLevel(Laterality side)
		{
			CurrentLaterality = side;
			return CurrentSite.ClinicalAttachmentLevel;
		}

		public void SetBleeding(Laterality side, bool value)
		{
			CurrentLaterality = side;
			CurrentSite.Bleeding = value;
		}

		public int GetGingivalMargin(Laterality side)
		{
			CurrentLaterality = side;
			return CurrentSite.GingivalMargin;
		}

		public void SetFurcationGrade(Laterality side, int value)
		{
			CurrentLaterality = side;
			CurrentSite.FurcationGrade = value;
		}

		/// <summary>
		/// Plaque, mobility and bone loss belong to the whole tooth, so these accessors take no
		/// laterality and leave CurrentLaterality as it was.
		/// </summary>
		public PlaqueEnum GetPlaque()
		{
			return CurrentTooth.Plaque;
		}

		public void SetPlaque(PlaqueEnum value)
		{
			CurrentTooth.Plaque = value;
		}

		public byte GetMobility()
		{
			return CurrentTooth.Mobility;
		}

		public void SetMobility(byte value)
		{
			CurrentTooth.Mobility = value;
		}

		public BoneLossEnum GetBoneLoss()
		{
			return CurrentTooth.BoneLoss;
		}

		public void SetBoneLoss(BoneLossEnum value)
		{
			CurrentTooth.BoneLoss = value;
		}

		public string GetToothCodeLongString()
		{
			throw new Exception("nyi");
		}

		public string GetToothSideString()
		{
			throw new Exception("nyi");
		}

		public event SomethingChanged ToothInformationChanged;

		/// <summary>
		/// Selects the tooth and side for all later calls. Laterality is not reset here, so it
		/// keeps the value from the last per-site call until a new one supplies it.
		/// </summary>
		public void SetCurrentToothSide(byte toothNumber, ToothSide side)
		{
			CurrentToothNumber = toothNumber;
			CurrentToothSide = side;
		}
	}
	#endregion
}
