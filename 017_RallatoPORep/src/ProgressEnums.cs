/*
 * Defines the numbered codes used for charting, treatment areas, teeth, chart paint, patients and
 * cases, plus a flag set of restoration pits and cusps. Many of these enums declare alias members
 * that reuse an earlier member's value. Two spellings of one value therefore compare equal, and a
 * number cast back to the enum cannot tell which spelling was used. A member with no explicit
 * value takes the previous member's value plus one, so the order of declaration fixes most of the
 * numbers.
 */
namespace Rallato.PORep
{
	/// <summary>
	/// Chart status of a procedure, stored as its number. The parts name the same status in
	/// several spellings; each spelling is an alias of one value.
	/// </summary>
	public enum EChartStatus
	{
		/// <summary>
		/// Every status has an explicit number, and changing one changes the meaning of any number
		/// already stored for it.
		/// </summary>
		Completed = 0,
		ExistingWork = 1,
		Existing = 2,
		ExistingOther = 3,
		TreatmentPlanned = 4,
		TreatmentPlan2 = 5,
		TreatmentPlan3 = 6,
		TreatmentPlan3Alt = 7,
		Condition = 8,
		Consult = 9,
		EvaluationReferral = 10,
		Exempted = 11,
		PatientRejected = 12,
		PerioExam = 13,
		PreAuth = 14,
		Referred = 15,
		ReferredCancelled = 16,
		TreatmentPlannedDeferred = 17,

		/// <summary>
		/// Each alias below shares the value of the member it names. A switch can therefore list
		/// only one spelling per value: two aliases of the same value as separate case labels do
		/// not compile.
		/// </summary>
		Complete = Completed,
		Renovation = ExistingWork,
		ConditionOccurring = Condition,
		TreatmentPlan = TreatmentPlanned,
		PlanPotential = TreatmentPlanned,
		PlanApproved = TreatmentPlan2,
		txPlanned = TreatmentPlan2,
		eActive = TreatmentPlan2,
		PlanRejected = TreatmentPlan3,
		txProposed = TreatmentPlan3,
		PlanTaskCompleted = TreatmentPlan3Alt,
		txPlannedChanged = TreatmentPlan3Alt,
		eProposed = TreatmentPlan3Alt,
		ExistingByOthers = ExistingOther,
		PreAuthorize = PreAuth,
		/// <summary>
		/// Tentative continues after the highest status: 17 + 1 = 18, then Predetermined is 19 and
		/// Estimated 20. A new status given 18 after TreatmentPlannedDeferred would share that
		/// value with Tentative.
		/// </summary>
		Tentative = TreatmentPlannedDeferred + 1,
		Predetermined,
		Estimated
	}

	public enum EPreAuthStatus
	{
		/// <summary>
		/// None is the only named value, and it is also what an unset field of this type holds.
		/// </summary>
		None = 0
	}

	/// <summary>What part of the mouth a procedure code treats.</summary>
	public enum EProcedureTreatmentArea
	{
		/// <summary>
		/// Numbered 0 to 10 in declaration order, so Tooth is the value of an unset field.
		/// </summary>
		Tooth = 0,
		Surfaces,
		ToothRange,
		Mouth,
		AreaQuadrant,
		AreaSextant,
		General,
		AllTeeth,
		SpecifiedTeeth,
		Tray,
		Material
	}

	/// <summary>
	/// How a procedure code picks an additional code. For quadrant and sextant codes the number is
	/// also the quadrant or sextant.
	/// </summary>
	public enum EAdditionalCodesFlag
	{
		/// <summary>
		/// MapCode1Surface is 0 and each later member adds one, up to PartialDenture at 4.
		/// </summary>
		MapCode1Surface = 0,
		MapCodeSurface,
		AnteriorPosteriorChoice,
		Denture,
		PartialDenture
	}

	/// <summary>
	/// Stored in one byte and numbered from 1, so a field left at its default of 0 names no
	/// quadrant; OtherQuadrant is 5.
	/// </summary>
	public enum EProcedureQuadrant : byte
	{
		UpperRight = 1,
		UpperLeft = 2,
		LowerLeft = 3,
		LowerRight = 4,
		OtherQuadrant = 5,

		/// <summary>
		/// The upper-case aliases cover only the four quadrants numbered 1 to 4; OtherQuadrant has
		/// none.
		/// </summary>
		UPPER_RIGHT = UpperRight,
		UPPER_LEFT = UpperLeft,
		LOWER_LEFT = LowerLeft,
		LOWER_RIGHT = LowerRight
	}

	public enum EProcedureSextant : byte
	{
		/// <summary>
		/// Sextant1 to Sextant6 are 1 to 6 and OtherSextant is 7; the default 0 names no sextant.
		/// </summary>
		Sextant1 = 1,
		Sextant2,
		Sextant3,
		Sextant4,
		Sextant5,
		Sextant6,
		OtherSextant,

		/// <summary>
		/// Aliases exist for the six numbered sextants only; OtherSextant has no short spelling.
		/// </summary>
		SEX1 = Sextant1,
		SEX2 = Sextant2,
		SEX3 = Sextant3,
		SEX4 = Sextant4,
		SEX5 = Sextant5,
		SEX6 = Sextant6
	}

	public enum EArch
	{
		/// <summary>
		/// Upper is 0, which an unset field holds, and Lower is 1.
		/// </summary>
		Upper = 0,
		Lower
	}

	public enum EToothPosition
	{
		/// <summary>
		/// Anterior is 0, Premolar 1 and OtherTooth 2. The plural aliases reuse the first two
		/// values, so Posteriors compares equal to Premolar.
		/// </summary>
		Anterior = 0,
		Premolar,
		OtherTooth,

		Anteriors = Anterior,
		Posteriors = Premolar
	}

	/// <summary>
	/// Teeth by number: 1-32 permanent, 33-52 primary, 61-92 permanent supernumerary, 93-112
	/// primary supernumerary.
	/// </summary>
	public enum ERallatoToothNumber
	{
		/// <summary>
		/// Each member's number is the tooth number itself, so a stored integer casts straight to
		/// its tooth; None (0) is also the value of an unset field.
		/// </summary>
		None = 0,
		Tooth1 = 1,
		Tooth2 = 2,
		Tooth3 = 3,
		Tooth4 = 4,
		Tooth5 = 5,
		Tooth6 = 6,
		Tooth7 = 7,
		Tooth8 = 8,
		Tooth9 = 9,
		Tooth10 = 10,
		Tooth11 = 11,
		Tooth12 = 12,
		Tooth13 = 13,
		Tooth14 = 14,
		Tooth15 = 15,
		Tooth16 = 16,
		Tooth17 = 17,
		Tooth18 = 18,
		Tooth19 = 19,
		Tooth20 = 20,
		Tooth21 = 21,
		Tooth22 = 22,
		Tooth23 = 23,
		Tooth24 = 24,
		Tooth25 = 25,
		Tooth26 = 26,
		Tooth27 = 27,
		Tooth28 = 28,
		Tooth29 = 29,
		Tooth30 = 30,
		Tooth31 = 31,
		Tooth32 = 32,
		Tooth33 = 33,
		Tooth34 = 34,
		Tooth35 = 35,
		Tooth36 = 36,
		Tooth37 = 37,
		Tooth38 = 38,
		Tooth39 = 39,
		Tooth40 = 40,
		Tooth41 = 41,
		Tooth42 = 42,
		Tooth43 = 43,
		Tooth44 = 44,
		Tooth45 = 45,
		Tooth46 = 46,
		Tooth47 = 47,
		Tooth48 = 48,
		Tooth49 = 49,
		Tooth50 = 50,
		Tooth51 = 51,
		Tooth52 = 52,
		Tooth53 = 53,
		Tooth54 = 54,
		Tooth55 = 55,
		Tooth56 = 56,
		Tooth57 = 57,
		Tooth58 = 58,
		Tooth59 = 59,
		Tooth60 = 60,
		Tooth61 = 61,
		Tooth62 = 62,
		Tooth63 = 63,
		Tooth64 = 64,
		Tooth65 = 65,
		Tooth66 = 66,
		Tooth67 = 67,
		Tooth68 = 68,
		Tooth69 = 69,
		Tooth70 = 70,
		Tooth71 = 71,
		Tooth72 = 72,
		Tooth73 = 73,
		Tooth74 = 74,
		Tooth75 = 75,
		Tooth76 = 76,
		Tooth77 = 77,
		Tooth78 = 78,
		Tooth79 = 79,
		Tooth80 = 80,
		Tooth81 = 81,
		Tooth82 = 82,
		Tooth83 = 83,
		Tooth84 = 84,
		Tooth85 = 85,
		Tooth86 = 86,
		Tooth87 = 87,
		Tooth88 = 88,
		Tooth89 = 89,
		Tooth90 = 90,
		Tooth91 = 91,
		Tooth92 = 92,
		Tooth93 = 93,
		Tooth94 = 94,
		Tooth95 = 95,
		Tooth96 = 96,
		Tooth97 = 97,
		Tooth98 = 98,
		Tooth99 = 99,
		Tooth100 = 100,
		Tooth101 = 101,
		Tooth102 = 102,
		Tooth103 = 103,
		Tooth104 = 104,
		Tooth105 = 105,
		Tooth106 = 106,
		Tooth107 = 107,
		Tooth108 = 108,
		Tooth109 = 109,
		Tooth110 = 110,
		Tooth111 = 111,
		Tooth112 = 112,

		/// <summary>
		/// The underscore aliases work as follows: Tooth_1 to Tooth_32 keep their numbers, the
		/// letters a to t take 33 to 52, and Tooth_51 to Tooth_82 take values ten higher, 61 to 92.
		/// So Tooth_51 is 61, while Tooth51 is 51, the same value as Tooth_s. Tooth53 to Tooth60
		/// have no underscore alias.
		/// </summary>
		Tooth_None = None,
		Tooth_1 = Tooth1,
		Tooth_2 = Tooth2,
		Tooth_3 = Tooth3,
		Tooth_4 = Tooth4,
		Tooth_5 = Tooth5,
		Tooth_6 = Tooth6,
		Tooth_7 = Tooth7,
		Tooth_8 = Tooth8,
		Tooth_9 = Tooth9,
		Tooth_10 = Tooth10,
		Tooth_11 = Tooth11,
		Tooth_12 = Tooth12,
		Tooth_13 = Tooth13,
		Tooth_14 = Tooth14,
		Tooth_15 = Tooth15,
		Tooth_16 = Tooth16,
		Tooth_17 = Tooth17,
		Tooth_18 = Tooth18,
		Tooth_19 = Tooth19,
		Tooth_20 = Tooth20,
		Tooth_21 = Tooth21,
		Tooth_22 = Tooth22,
		Tooth_23 = Tooth23,
		Tooth_24 = Tooth24,
		Tooth_25 = Tooth25,
		Tooth_26 = Tooth26,
		Tooth_27 = Tooth27,
		Tooth_28 = Tooth28,
		Tooth_29 = Tooth29,
		Tooth_30 = Tooth30,
		Tooth_31 = Tooth31,
		Tooth_32 = Tooth32,
		Tooth_a = Tooth33,
		Tooth_b = Tooth34,
		Tooth_c = Tooth35,
		Tooth_d = Tooth36,
		Tooth_e = Tooth37,
		Tooth_f = Tooth38,
		Tooth_g = Tooth39,
		Tooth_h = Tooth40,
		Tooth_i = Tooth41,
		Tooth_j = Tooth42,
		Tooth_k = Tooth43,
		Tooth_l = Tooth44,
		Tooth_m = Tooth45,
		Tooth_n = Tooth46,
		Tooth_o = Tooth47,
		Tooth_p = Tooth48,
		Tooth_q = Tooth49,
		Tooth_r = Tooth50,
		Tooth_s = Tooth51,
		Tooth_t = Tooth52,
		/// <summary>
		/// From here the number in the alias name is ten below its value; for example, Tooth_82 is
		/// 92.
		/// </summary>
		Tooth_51 = Tooth61,
		Tooth_52 = Tooth62,
		Tooth_53 = Tooth63,
		Tooth_54 = Tooth64,
		Tooth_55 = Tooth65,
		Tooth_56 = Tooth66,
		Tooth_57 = Tooth67,
		Tooth_58 = Tooth68,
		Tooth_59 = Tooth69,
		Tooth_60 = Tooth70,
		Tooth_61 = Tooth71,
		Tooth_62 = Tooth72,
		Tooth_63 = Tooth73,
		Tooth_64 = Tooth74,
		Tooth_65 = Tooth75,
		Tooth_66 = Tooth76,
		Tooth_67 = Tooth77,
		Tooth_68 = Tooth78,
		Tooth_69 = Tooth79,
		Tooth_70 = Tooth80,
		Tooth_71 = Tooth81,
		Tooth_72 = Tooth82,
		Tooth_73 = Tooth83,
		Tooth_74 = Tooth84,
		Tooth_75 = Tooth85,
		Tooth_76 = Tooth86,
		Tooth_77 = Tooth87,
		Tooth_78 = Tooth88,
		Tooth_79 = Tooth89,
		Tooth_80 = Tooth90,
		Tooth_81 = Tooth91,
		Tooth_82 = Tooth92,
		/// <summary>
		/// The letter-plus-s aliases run from Tooth_as at 93 to Tooth_ts at 112.
		/// </summary>
		Tooth_as = Tooth93,
		Tooth_bs = Tooth94,
		Tooth_cs = Tooth95,
		Tooth_ds = Tooth96,
		Tooth_es = Tooth97,
		Tooth_fs = Tooth98,
		Tooth_gs = Tooth99,
		Tooth_hs = Tooth100,
		Tooth_is = Tooth101,
		Tooth_js = Tooth102,
		Tooth_ks = Tooth103,
		Tooth_ls = Tooth104,
		Tooth_ms = Tooth105,
		Tooth_ns = Tooth106,
		Tooth_os = Tooth107,
		Tooth_ps = Tooth108,
		Tooth_qs = Tooth109,
		Tooth_rs = Tooth110,
		Tooth_ss = Tooth111,
		Tooth_ts = Tooth112
	}

	/// <summary>
	/// The paint a procedure code puts on the tooth chart.
	/// </summary>
	public enum EPaintType
	{
		/// <summary>
		/// Only None has an explicit number, and every later member counts up from it. Inserting or
		/// removing a member above the alias block renumbers every member after it.
		/// </summary>
		None = 0,
		Extracted,
		Unerupted,
		Implant_Body,
		Implant_Crown,
		Crown_Gold,
		Crown_PFM,
		Crown_Porcelain,
		PFM,
		AllCeramic,
		Amalgam,
		CompositeRestoration,
		Inlay,
		Onlay,
		Veneer,
		Sealant,
		Fluoride,
		RootCanal,
		PostAndCore,
		Abscess,
		Fracture,
		Rotated,
		ToothMobility,
		Cemented,
		Denture_Upper,
		Denture_Lower,
		Denture_Bridge,
		PartialDenture,
		Pontic_AC,
		Pontic_Gold,
		Pontic_PFM,
		RetainerCrown_Gold,
		RetainerCrown_PFM,
		RetainerCrown_Porcelain,
		UpperPontic,
		LowerPontic,
		ImpactedUpperTeeth,
		ImpactedLowerTeeth,
		MixedPonticKludgeNoncholantType,
		/// <summary>
		/// The E_PAINT_ members are values of their own, not aliases. E_PAINT_PONTIC is 39 and
		/// E_PAINT_VENEER is 40, which are unequal to Pontic_AC (28) and Veneer (14).
		/// </summary>
		E_PAINT_PONTIC,
		E_PAINT_VENEER,
		E_PAINT_BRIDGE,
		E_PAINT_MOBILITY,
		E_PAINT_SEALANT,
		E_PAINT_DENTURE,
		E_PAINT_HATCHED,
		E_PAINT_OUTLINED,
		E_PAINT_CROWN,
		E_PAINT_CIRCLE,
		E_PAINT_TRANSLUCENT,
		E_PAINT_IGNORE,
		E_PAINT_SQUARE,
		E_PAINT_CIRCLE_OUTLINE,
		E_PAINT_ROOT,
		E_PAINT_UNERUPTED,
		E_PAINT_ARROW_RIGHT,
		E_PAINT_ARROW_LEFT,
		E_PAINT_IMPLANT_MULTIPLE,
		E_PAINT_IMPLANT_SINGLE,
		E_PAINT_FURCATION_BURL,
		E_PAINT_FURCATION_LEVEL_1,
		E_PAINT_FURCATION_CASP,
		/// <summary>
		/// GoldInlay continues at 62, and the count runs up to SmallArch at 68.
		/// </summary>
		GoldInlay,
		PFMInlay,
		GoldVeneer,
		PFMVeneer,
		SuperConstruction,
		Arch,
		SmallArch,
		/// <summary>
		/// The aliases below take explicit values and do not move the count. A new member added
		/// after Filling without a value would be Amalgam + 1 = 11, the same as
		/// CompositeRestoration.
		/// </summary>
		Normal = None,
		Gold = Crown_Gold,
		Pontic = Pontic_AC,
		GoldPontic = Pontic_Gold,
		PFMPontic = Pontic_PFM,
		RetainerCrown = RetainerCrown_Porcelain,
		GoldRetainer = RetainerCrown_Gold,
		PFMRetainer = RetainerCrown_PFM,
		Implant = Implant_Body,
		Post = PostAndCore,
		Filling = Amalgam
	}

	public enum ECopyProcedureCodeNoteTo
	{
		/// <summary>
		/// None is 0, Clinical is 1 and Receipt is 2.
		/// </summary>
		None = 0,
		Clinical,
		Receipt
	}

	public enum EPatientStatus
	{
		/// <summary>
		/// Patient is 0, so an unset field reads as Patient; Deceased is 4.
		/// </summary>
		Patient = 0,
		NonPatient,
		Inactive,
		Archived,
		Deceased
	}

	/// <summary>A person's place in the family; 2 is a married head of house or spouse.</summary>
	public enum eFamPos : short
	{
		spouse = 2
	}

	/// <summary>
	/// With Flags, values combine by bits and ToString lists the parts, but None is the only named
	/// value.
	/// </summary>
	[System.Flags]
	public enum EPrivacyFlag
	{
		None = 0
	}
}

namespace Rallato.PORep.Progress
{
	/// <summary>The pits and cusps a restoration covers.</summary>
	[System.Flags]
	public enum SurfaceRestorationFlags
	{
		None = 0,
		/// <summary>
		/// Each member is its own bit, so a restoration's coverage is an OR of them. MesialPit |
		/// DistalPit is 0x3, and all ten together are 0x3FF; a bitwise AND or HasFlag tests for one
		/// member.
		/// </summary>
		MesialPit = 0x1,
		DistalPit = 0x2,
		MesiobuccalCusp = 0x4,
		MesiobuccalPit = 0x8,
		MesiolingualCusp = 0x10,
		MesiolingualPit = 0x20,
		DistobuccalCusp = 0x40,
		DistobuccalPit = 0x80,
		DistolingualCusp = 0x100,
		DistolingualPit = 0x200
	}
}

namespace Rallato.PORep
{
	public enum ECaseStatus
	{
		/// <summary>
		/// Created is 0 and Completed is 5. These numbers are separate from EChartStatus, where
		/// Completed is 0.
		/// </summary>
		Created = 0,
		Proposed,
		Presented,
		Accepted,
		Rejected,
		Completed
	}

	public enum ECasePriority
	{
		/// <summary>
		/// Normal is the only named priority and is the value of an unset field.
		/// </summary>
		Normal = 0
	}
}
