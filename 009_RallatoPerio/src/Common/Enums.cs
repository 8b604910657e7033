/*
 * Defines the chart's enumerations: tooth sides and sites, exam note kinds, measures, mouth
 * regions, display option bits, colour preferences, views, tooth image sets and many smaller
 * choices. Most enums give one number several names in different cases and spellings, so such
 * names compare equal and a switch can hold only one case label per number. Numeric order matters
 * in places: the six sites split facial from lingual at Site4, and the notes run up to
 * UNKNOWNNOTE, which is also NoteTypeMax. DisplayOptions is the only bit set; the other enums
 * number their values in sequence.
 */
namespace Rallato.Perio.Common
{
	/// <summary>The side of a tooth; First is the facial (buccal, labial) side.</summary>
	public enum ToothSide
	{
		/// <summary>
		/// Only two distinct values exist, 0 and 1; every other name aliases one of them.
		/// </summary>
		Facial = 0,
		Lingual,
		Buccal = Facial,
		Labial = Facial,
		First = Facial,
		FACIAL = Facial,
		LINGUAL = Lingual,
		buccal = Facial,
		lingual = Lingual
	}

	/// <summary>A site across a tooth side.</summary>
	public enum Laterality
	{
		/// <summary>
		/// Right is 0 and Left is 2, the same numbers as Mesial and Distal, so a stored value can't
		/// tell which naming was meant, and ToString may print either name.
		/// </summary>
		Mesial = 0,
		Center,
		Distal,
		Middle = Center,
		mesial = Mesial,
		center = Center,
		distal = Distal,
		Right = Mesial,
		Backwards = Center,
		Left = Distal
	}

	public enum DentalLaterality
	{
		/// <summary>
		/// Built from Laterality's values, so a cast between the two keeps the site:
		/// (DentalLaterality)Laterality.Distal is distal, 2.
		/// </summary>
		mesial = Laterality.Mesial,
		center = Laterality.Center,
		distal = Laterality.Distal
	}

	/// <summary>The six sites of a tooth as the dentist sees them: three facial, three lingual.</summary>
	public enum SiteLocationDentistPOV
	{
		/// <summary>
		/// Sites 1 to 3 (0 to 2) are facial and 4 to 6 (3 to 5) lingual, and Max, 6, is their
		/// count. PerioToothOffset.GetXValue takes the value modulo 3, so Site5 (4) gives 1, the
		/// center X, and GetYValue treats anything below Site4 as facial.
		/// </summary>
		Site1 = 0,
		Site2,
		Site3,
		Site4,
		Site5,
		Site6,
		Max,
		DistalFacial = Site1,
		DirectFacial = Site2,
		MesialFacial = Site3,
		DistalLingual = Site4,
		LingualCenter = Site5,
		MesialLingual = Site6,
		DL = Site4,
		L = Site5,
		BL = Site6
	}

	public enum ToothPosition
	{
		Max = 33
	}

	public enum BoneLossEnum
	{
		/// <summary>
		/// Each severity name shares a number with a kind name, for example MODERATE and angular
		/// are both 2, so once stored the two can't be told apart.
		/// </summary>
		normal = 0,
		horizntal,
		angular,
		terracing,
		NONE = normal,
		MILD = horizntal,
		MODERATE = angular,
		SEVERE = terracing
	}

	public enum PlaqueEnum
	{
		none = 0,
		plaqueLight,
		plaqueMedium,
		plaqueHeavy,
		NONE = none,
		LIGHT = plaqueLight,
		MODERATE = plaqueMedium,
		HEAVY = plaqueHeavy
	}

	public enum ToothNumberingType
	{
		universal = 0,
		primary
	}

	/// <summary>The fourteen exam notes in their stored order, then the markers.</summary>
	public enum NoteType
	{
		/// <summary>
		/// COLOR to STAIN run 0 to 13, and UNKNOWNNOTE is 14, the same as NoteTypeMax, so a loop
		/// from 0 while below NoteTypeMax visits the fourteen notes.
		/// </summary>
		COLOR = 0,
		TEXTURE,
		MARGINS,
		ATTACHMENT,
		PAPILLAE,
		SULCUS,
		CONTOUR,
		BLEEDING,
		SUPPURATION,
		BONE_LOSS,
		BONE_DEFECTS,
		PLAQUE,
		CALCULUS,
		STAIN,
		UNKNOWNNOTE,
		NoteTypeMax = UNKNOWNNOTE,
		Color = COLOR,
		Texture = TEXTURE,
		Margins = MARGINS,
		Attachment = ATTACHMENT,
		Papillae = PAPILLAE,
		Sulcus = SULCUS,
		Contour = CONTOUR,
		Bleeding = BLEEDING,
		Suppuration = SUPPURATION,
		BoneLoss = BONE_LOSS,
		BoneDefects = BONE_DEFECTS,
		Plaque = PLAQUE,
		Calculus = CALCULUS,
		Stain = STAIN,
		GingivaColor = COLOR,
		GingivaTexture = TEXTURE,
		GingivaMargins = MARGINS,
		GingivaAttachment = ATTACHMENT,
		GingivaPapillae = PAPILLAE,
		GingivaSulcus = SULCUS,
		GingivaContour = CONTOUR,
		GingivaBleeding = BLEEDING,
		GingivaSuppuration = SUPPURATION,
		XrayBoneLoss = BONE_LOSS,
		XrayBoneDefects = BONE_DEFECTS,
		OralHygienePlaque = PLAQUE,
		OralHygieneCalculus = CALCULUS,
		OralHygieneStain = STAIN,
		GingivalMargins = MARGINS,
		EpithelialAttachment = ATTACHMENT,
		PapillaeStatus = PAPILLAE,
		SulcusOdor = SULCUS,
		BoneDefect = BONE_DEFECTS,
		SubgingivalCalculusFindings = CALCULUS
	}

	/// <summary>What a data-entry row or a comparison measures.</summary>
	public enum Measure
	{
		/// <summary>
		/// Facial, Gingival, Mesial and Distal are only aliases of the first four measures; Mesial,
		/// for one, is 2, the same as ClinicalAttachmentLevel.
		/// </summary>
		ProbingDepth = 0,
		GingivalMargin,
		ClinicalAttachmentLevel,
		MucogingivalJunction,
		Bleeding,
		Suppuration,
		Mobility,
		Furcation,
		BoneLoss,
		Plaque,
		DataLabel,
		Embrasure,
		ForToothNumbers,
		Gingiva,
		Missing,
		ProbeReading,
		Restoration,
		GraphicalBleedingSite1,
		GraphicalClinicalAttachmentLevelSite1,
		GraphicalFurcationSite1,
		GraphicalMobility,
		GraphicalMucoGingivalJuntionSite1,
		GraphicalRecessionSite1,
		GraphicalSuppurationSite1,
		Facial = ProbingDepth,
		Gingival = GingivalMargin,
		Mesial = ClinicalAttachmentLevel,
		Distal = MucogingivalJunction,
		PROBING_DEPTH = ProbingDepth,
		GINGIVAL_MARGIN = GingivalMargin,
		CLINICAL_ATTACHMENT_LEVEL = ClinicalAttachmentLevel,
		MOBILITY = Mobility,
		FURCATION = Furcation
	}

	public enum MouthQuadrant
	{
		FullMouth = 0,
		OralCavity,
		UpperArch,
		LowerArch,
		LeftArch,
		RightArch,
		UpperLeft,
		UpperRight,
		LowerLeft,
		LowerRight,
		MaxillaryFacial,
		MandibularLingual,
		/// <summary>
		/// The Quad, Full and Mouth names add no regions; each equals an earlier value.
		/// </summary>
		UpperLeftQuad = UpperLeft,
		UpperRightQuad = UpperRight,
		LowerLeftQuad = LowerLeft,
		LowerRightQuad = LowerRight,
		UpperFullArch = UpperArch,
		LowerFullArch = LowerArch,
		LeftMouth = LeftArch,
		RightMouth = RightArch
	}

	public enum SiteType
	{
		nonsite = 0,
		Facial,
		Mesial,
		Distal,
		Attachment,
		Stipple,
		splint
	}

	/// <summary>The display options of the graphical chart and the exam comparison, as bits.</summary>
	public enum DisplayOptions
	{
		/// <summary>
		/// Each option is its own bit, so options combine with |: Bleeding | Suppuration is 0x3.
		/// With no Flags attribute, ToString of such a combination prints the number, not the
		/// names.
		/// </summary>
		Bleeding = 0x1,
		Suppuration = 0x2,
		GingivalMargin = 0x4,
		ClinicalAttachmentLevel = 0x8,
		MucogingivalJunction = 0x10,
		Mobility = 0x20,
		Furcation = 0x40,
		Plaque = 0x80,
		ProbingDepth = 0x100,
		ShowData = 0x200,
		ShowLegend = 0x400,
		Data = 0x800,
		Visuals = 0x1000,
		VDO_DISP_OPTIONS_HIDE_DISPLAY_OPTIONS = 0x2000,
		MucoGingivalJunction = MucogingivalJunction,
		Furcations = Furcation,
		ProbeDepth = ProbingDepth,
		GingivalMarginAttribute = GingivalMargin,
		ToothMobility = Mobility,
		VDO_DISP_OPTION_BLEEDING = Bleeding,
		VDO_DISP_OPTION_FURCATION = Furcation,
		VDO_DISP_OPTION_MGJ = MucogingivalJunction,
		VDO_DISP_OPTION_MOBILITY = Mobility,
		VDO_DISP_OPTION_SUPPURATION = Suppuration
	}

	/// <summary>The colours of the visual preferences.</summary>
	public enum ColorPreference
	{
		/// <summary>
		/// The CP_ values run without gaps from 0 to AreaText at 41; every name after that is an
		/// alias. DEBackgroundStart aliases the general background, while CP_DEBackgroundStart is
		/// reached as DEDataBackgroundStart.
		/// </summary>
		CP_GeneralBackgroundStart = 0,
		CP_GeneralBackgroundEnd,
		CP_DEBackgroundStart,
		CP_DEBackgroundEnd,
		CP_DEData,
		CP_DEMeasurements,
		CP_DERedFlag,
		CP_DESelectedData,
		CP_DESelectedFocus,
		CP_DEToothNumbers,
		CP_GCBackgroundStart,
		CP_GCBackgroundEnd,
		CP_GCCAMGJ,
		CP_GCClinicalAttachmentLevel,
		CP_GCDataBackground,
		CP_GCDataText,
		CP_GCGingivaLines,
		CP_GCGingivaMargin,
		CP_GCPaintTypes,
		CP_GCProbingDepth,
		CP_GCRedFlag,
		CP_GCToothNumbers,
		CP_GCZooming,
		CP_ECBackgroundStart,
		CP_ECBackgroundEnd,
		CP_ECBarFirst,
		CP_ECBarSecond,
		CP_ECBarThird,
		CP_ECBarFourth,
		CP_ECBarFifth,
		CP_ECCellBackgroundStart,
		CP_ECCellBackgroundEnd,
		CP_ECData,
		CP_ECDataLabels,
		CP_ECGingivaLines,
		CP_ECMGJ,
		CP_ECRedFlag,
		CP_ECToothNumbers,
		ExamComparison_LegendColor,
		ExamComparison_LowerGingivaColor,
		ExamComparison_UpperGingivaColor,
		AreaText,
		DEBackgroundStart = CP_GeneralBackgroundStart,
		DEBackgroundEnd = CP_GeneralBackgroundEnd,
		DEDataBackgroundStart = CP_DEBackgroundStart,
		DEDataBackgroundEnd = CP_DEBackgroundEnd,
		DEData = CP_DEData,
		DEDataLabels = CP_DEMeasurements,
		DERedFlag = CP_DERedFlag,
		DESelectedData = CP_DESelectedData,
		DESelectedFocus = CP_DESelectedFocus,
		DEToothNumber = CP_DEToothNumbers,
		GCBackgroundStart = CP_GCBackgroundStart,
		GCBackgroundEnd = CP_GCBackgroundEnd,
		GCMGJ = CP_GCCAMGJ,
		GCCAL = CP_GCClinicalAttachmentLevel,
		GCDataBackground = CP_GCDataBackground,
		GCGingivaLines = CP_GCGingivaLines,
		GCGM = CP_GCGingivaMargin,
		GCPaintTypes = CP_GCPaintTypes,
		GCPD = CP_GCProbingDepth,
		GCRedFlag = CP_GCRedFlag,
		GCToothNumber = CP_GCToothNumbers,
		GCZooming = CP_GCZooming,
		ECBackgroundStart = CP_ECBackgroundStart,
		ECBackgroundEnd = CP_ECBackgroundEnd,
		ECFirstBar = CP_ECBarFirst,
		ECSecondBar = CP_ECBarSecond,
		ECThirdBar = CP_ECBarThird,
		ECFourthBar = CP_ECBarFourth,
		ECFifthBar = CP_ECBarFifth,
		ECCellBackgroundStart = CP_ECCellBackgroundStart,
		ECCellBackgroundEnd = CP_ECCellBackgroundEnd,
		ECData = CP_ECData,
		ECDataLabels = CP_ECDataLabels,
		ECGingivaLines = CP_ECGingivaLines,
		ECRedFlag = CP_ECRedFlag,
		ECToothNumbers = CP_ECToothNumbers,
		BackgroundStart = CP_GeneralBackgroundStart,
		BackgroundEnd = CP_GeneralBackgroundEnd,
		Data = CP_DEData,
		DataBackgroundStart = CP_DEBackgroundStart,
		DataBackgroundEnd = CP_DEBackgroundEnd,
		Label = CP_DEMeasurements,
		RedFlag = CP_DERedFlag,
		SelectedData = CP_DESelectedData,
		SelectedFocus = CP_DESelectedFocus,
		ToothNumbers = CP_DEToothNumbers,
		GC_BackgroundStart = CP_GCBackgroundStart,
		GC_BackgroundEnd = CP_GCBackgroundEnd,
		GC_CAL = CP_GCClinicalAttachmentLevel,
		GC_DataBackground = CP_GCDataBackground,
		GC_DataText = CP_GCDataText,
		GC_GM = CP_GCGingivaMargin,
		GC_GingivaLines = CP_GCGingivaLines,
		GC_MGJ = CP_GCCAMGJ,
		GC_PD = CP_GCProbingDepth,
		GC_PaintTypes = CP_GCPaintTypes,
		GC_RedFlag = CP_GCRedFlag,
		GC_ToothNumbers = CP_GCToothNumbers,
		GC_Zooming = CP_GCZooming,
		EC_BackgroundStart = CP_ECBackgroundStart,
		EC_BackgroundEnd = CP_ECBackgroundEnd,
		EC_CAL1 = CP_ECBarFirst,
		EC_CAL2 = CP_ECBarSecond,
		EC_CAL3 = CP_ECBarThird,
		EC_CAL4 = CP_ECBarFourth,
		EC_CAL5 = CP_ECBarFifth,
		EC_CellBackgroundStart = CP_ECCellBackgroundStart,
		EC_CellBackgroundEnd = CP_ECCellBackgroundEnd,
		EC_Data = CP_ECData,
		EC_GingivaLines = CP_ECGingivaLines,
		EC_Labels = CP_ECDataLabels,
		EC_MGJ = CP_ECMGJ,
		EC_RedFlag = CP_ECRedFlag,
		EC_ToothNumbers = CP_ECToothNumbers
	}

	/// <summary>Paint types shown on the graphical chart, as bits of VisualPreferences.PaintTypes.</summary>
	public enum PaintType
	{
		None = 0
	}

	/// <summary>
	/// The chart's views. The engine reads a quadrant (1-4), an arch (10, 11), a half (20, 21) and the full mouth (30)
	/// from these numbers, and a single tooth as 41 plus its 0-based index; the other views lie past those.
	/// </summary>
	public enum EPerioViewFlavor
	{
		/// <summary>
		/// NoView is 73 and the names after it count on from 74 to epvfPrint at 92, so inserting
		/// one shifts every later number. UpperRight is Adult1 and UpperLeft Adult2, and RightArch
		/// is 20 while LeftArch is 21.
		/// </summary>
		Adult1 = 1, Adult2, Adult3, Adult4, Adult10 = 10, Adult11, Adult20 = 20, Adult21, Pedo30 = 30,
		NoView = 73,
		Both_Lower, Both_Upper, Buccal_Lower, Lingual_Both, Lingual_Lower, Lingual_Upper,
		PerioBuccal_Both, PerioBuccal_Both_Child, PerioBuccal_Upper, PerioLingual_Child,
		Proposed_Both, Proposed_Lower, Proposed_Upper,
		Final_FacialView, Final_LingualView, Final_LowerFacial, Final_UpperFacial,
		PerioViewExamComparison, epvfPrint,
		Normal = Pedo30, FullMouth = Pedo30, ExamComparison_Graph = Pedo30,
		UpperArch = Adult10, LowerArch = Adult11, LeftArch = Adult21, RightArch = Adult20,
		UpperLeft = Adult2, UpperRight = Adult1, LowerLeft = Adult3, LowerRight = Adult4
	}

	/// <summary>The tooth image sets, from NoToothSet to Outline75 without gaps; the older names are the full-crown set.</summary>
	public enum EToothSets
	{
		/// <summary>
		/// Values 0 to 6; Universal, Sets_National and adults are all 1.
		/// </summary>
		NoToothSet = 0,
		CrownImage,
		CrownImage75,
		Hatched,
		Hatched75,
		OutlineOnly,
		Outline75,
		Universal = CrownImage,
		Sets_National = CrownImage,
		adults = CrownImage
	}

	public enum UIToothNumberingSystem
	{
		/// <summary>
		/// International and ADA are both 1, UNT_USA and US both 0.
		/// </summary>
		US = 0,
		ADA,
		International = ADA,
		UNT_USA = US
	}

	/// <summary>In the order of the script setup's calculation list, which shows a script's value at that index.</summary>
	public enum RecalculationType
	{
		/// <summary>
		/// NONE is 3, the last index of that list.
		/// </summary>
		CAL = 0,
		PD,
		GM,
		NONE
	}

	public enum PerioReportType
	{
		Data = 0,
		Graphical,
		PerioReportExamData = Data,
		PerioReportExamGraphic = Graphical
	}

	public enum GridCellLayout
	{
		/// <summary>
		/// NormalText and ShowImage alias Text and Image, leaving five distinct layouts, 0 to 4.
		/// </summary>
		Text = 0,
		Image,
		ShowImageWithText,
		ShowCellBitmap,
		CenteredStringCircled,
		NormalText = Text,
		ShowImage = Image
	}

	public enum EPerioHelpType
	{
		eMainHelp = 0,
		eHelpTopics,
		eHelpTerms,
		eAboutHelp,
		UsingHelp = eMainHelp,
		HelpContents = eHelpTopics,
		DentalTerms = eHelpTerms,
		AboutPelnero = eAboutHelp
	}

	public enum ActiveCtrlKey
	{
		NotesTemplates = 0,
		PerioNotes,
		PeriodonticCaseType,
		PatientStatus,
		PerioStatus,
		MiscellaneousNotes,
		Compare,
		Display,
		ExamInfoThemeKey = NotesTemplates,
		PerioNotesKey = PerioNotes,
		PeriodontalCaseKey = PeriodonticCaseType,
		PatientStatusKey = PatientStatus,
		PerioStatusKey = PerioStatus,
		MiscNotesKey = MiscellaneousNotes,
		COMPARE = Compare,
		DISPLAY_OPTIONS_FOR = Display
	}

	public enum ProviderType
	{
		Provider = 0,
		Hygenist,
		Labrep
	}

	public enum DentistPOV
	{
		Left = 0,
		Right
	}

	/// <summary>
	/// Done is 0, so an unset field of this type reads as Done.
	/// </summary>
	public enum SaveExamStates
	{
		Done = 0,
		Cancel,
		Discarded,
		UnSaved
	}

	public enum Charts
	{
		DataChart = 0,
		PocketDepthsOnly,
		GraphicChart,
		CombinedGraphicAndDataChart
	}

	public enum Letters
	{
		InsuranceConsultant = 0,
		PatientFile,
		PatientInitial,
		PatientProgress,
		PatientCompletion,
		ReferringDentistInitial,
		ReferringDentistProgress,
		ReferringDentistCompletion
	}

	public enum OtherOptions
	{
		/// <summary>
		/// Only one member, 0, which is also the value of an unset field of this type.
		/// </summary>
		PrintAutomatically = 0
	}

	public enum EBackgroundStyle
	{
		/// <summary>
		/// As with OtherOptions, the single member is 0, the default value of the type.
		/// </summary>
		paleBlue = 0
	}
}

namespace Rallato.Perio.Common
{
	/// <summary>Which appearance setting changed.</summary>
	public enum EChangedSettingsFlag
	{
		/// <summary>
		/// The flags count 0 to 28 in sequence and are not bits, so each value names one setting;
		/// OR-ing csfBorderColor (1) with csfClinicalAttachmentLevelLineColor (2) gives 3, which is
		/// csfClinicalAttachmentLevelWarning.
		/// </summary>
		csfBackgroundStyle = 0, csfBorderColor, csfClinicalAttachmentLevelLineColor, csfClinicalAttachmentLevelWarning,
		csfExamColors, csfExamComparison, csfExamHistory, csfGingivaColor, csfGingivalLinesLineColor,
		csfGingivalMarginLineColor, csfInnerColor, csfLandRLegends, csfMucogingivalJunctionLineColor, csfNumberColor,
		csfNumberSystem, csfPaintTypesColor, csfPrintDirectory, csfProbeDepthWarning, csfProbingDepthRectangleColor,
		csfRedFlagLimitRectangleColor, csfRootDirection, csfSelectedPaintTypes, csfSelectedShowMeasurements,
		csfSelectionColor, csfShowAllRedFlag, csfShowGingivaLines, csfUseClinicalAttachmentLevelWarning,
		csfUseProbeDepthWarning, csfView3DTeeth
	}
}
