/*
 * Declares the contracts the chart's parts are wired through: the data behind choosing, opening,
 * deleting and re-dating exams, the database and provider lookups, the preference and colour sets
 * of the data-entry, graphical and comparison views, and the print, path, script and skip
 * settings. Only members are declared here, no bodies. The three view preference sets extend
 * IGraphPreferences and each redeclares its ToothNumbersColor, which hides the base member; one
 * public property in an implementing class satisfies both. IVisualPreferences gathers the
 * appearance settings with those three sets, and IVisualPreferencesProvider pairs one of them with
 * a change event.
 */
using System;
using System.Collections;
using System.Drawing;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.POAssist;
using System.Windows.Forms;
using Rallato.Perio.Facades;

namespace Rallato.Perio.Common
{
	/// <summary>
	/// Every part is a plain settable string; nothing here constrains the state or zip format.
	/// </summary>
	public interface IAddress
	{
		string Line1 { get; set; }
		string Line2 { get; set; }
		string City { get; set; }
		string State { get; set; }
		string Zip { get; set; }
	}

	/// <summary>
	/// Settings are addressed by a section and a key, and each getter takes a fallback of the same
	/// type as its result.
	/// </summary>
	public interface IAppSettings
	{
		string GetAppSettingsString(string section, string key, string defaultValue);
		int GetAppSettingsInt(string section, string key, int defaultValue);
		bool GetAppSettingsBool(string section, string key, bool defaultValue);
		void WriteAppSettingsString(string section, string key, string value);
		void WriteAppSettingsInt(string section, string key, int value);
		void WriteAppSettingsBool(string section, string key, bool value);
	}

	/// <summary>
	/// ChangeExamDate takes no arguments, so whatever it changes must come from the object's own
	/// state, such as OldDate and NewDate set beforehand.
	/// </summary>
	public interface IChangeExamDateData
	{
		ArrayList ExistingExamDates { get; set; }
		DateTime OldDate { get; set; }
		DateTime NewDate { get; set; }
		void ChangeExamDate();
		bool DateWasSelected { get; set; }
	}

	/// <summary>
	/// IDeleteExamData and IOpenExamData extend this without adding members, so one implementation
	/// can serve choosing, opening and deleting; the two ExamDates overloads differ only by the
	/// bool.
	/// </summary>
	public interface IChooseExamData
	{
		ArrayList SelectedExamDates { get; set; }
		DateTime Date { get; set; }
		ArrayList ExamDates();
		ArrayList ExamDates(bool ExcludeTodaysExamIfNew);
	}

	/// <summary>
	/// Declares no members, like IDataEntryPaneData, IMainVoice, IReport and several others here;
	/// implementing one adds only the type.
	/// </summary>
	public interface IChooseExamViewNavigation
	{
	}

	/// <summary>
	/// Both this and IExamComparisonView carry a settable IExamComparisonData, so keeping the two
	/// in step is up to whoever sets them.
	/// </summary>
	public interface IComparisonGraph
	{
		IExamComparisonView ExamComparisonView { get; set; }
		Rallato.Perio.Common.IExamComparisonData GraphData { get; set; }
	}

	/// <summary>
	/// The load and select methods return no provider or patient of their own; their only way to
	/// hand data back is the IDentalProvider or IPatient passed in, or the implementer's state.
	/// ChangeExamDate takes both the old and the new exam.
	/// </summary>
	public interface IDataBase
	{
		void SelectAndLoadProvider( IDentalProvider dentalProvider );
		void LoadDentalProvider( string providerID, IDentalProvider dentalProvider );
		IPerioMouthFilter GetToothCodeStates( DateTime asOfWhen );
		void InitNewExam( IPerioExam exam, DateTime date, ProviderID dentalProvider );
		bool DeleteExam( IPerioExam exam );
		void ChangeExamDate( IPerioExam exam, IPerioExam newExam, DateTime newDate, ProviderID dentalProvider );
		void CopyExam( IPerioExam inExam, IPerioExam outExam );
		bool SelectAndLoadPatient( IPatient patient );
		object ChartPatient { get; }
		bool SelectPatient ( PatientID PatientId, IPatient patient );
		bool WriteExamToDatabase( IPerioExam exam );
		bool SelectInitialPatient( PatientID patientID, IPatient patient );
	}

	public interface IDataEntryPaneData
	{
	}

	/// <summary>
	/// DE_DataFromOldExamColor and DE_RedFlagForOldExamColor have no setter, so they can't be
	/// assigned through this interface.
	/// </summary>
	public interface IDataEntryPreferences : IGraphPreferences
	{
		Color BackgroundStartColor { get; set; }
		Color BackgroundEndColor { get; set; }
		Color DE_DataBackgroundStartColor { get; set; }
		Color DE_DataBackgroundEndColor { get; set; }
		Color ToothNumbersColor { get; set; }
		Color DE_DataLabelColor { get; set; }
		Color DE_DataColor { get; set; }
		Color DE_RedFlagColor { get; set; }
		Color DE_SelectedDataColor { get; set; }
		Color DE_SelectedFocusColor { get; set; }
		Color DE_DataFromOldExamColor { get; }
		Color DE_RedFlagForOldExamColor { get; }
	}

	public interface IDeleteExamData : IChooseExamData
	{
	}

	/// <summary>
	/// The address is held as an IAddress, the identity as a ProviderID and the role as a
	/// ProviderType.
	/// </summary>
	public interface IDentalProvider
	{
		ProviderID ProviderId { get; set; }
		IAddress Address { get; set; }
		string EMail { get; set; }
		string FullName { get; set; }
		string Phone { get; set; }
		string ShortName { get; set; }
		ProviderType Type { get; set; }
		string WebAddress { get; set; }
	}

	public interface IEntrySettingsData
	{
		bool Crown { get; set; }
		bool ImplantAndCrown { get; set; }
		bool Implant { get; set; }
		bool ImpactedMesial { get; set; }
		bool ImpactedDistal { get; set; }
		bool Pontic { get; set; }
		bool Unerupted { get; set; }
	}

	/// <summary>
	/// The five bar colours line up with ColorPreference's CP_ECBarFirst to CP_ECBarFifth.
	/// </summary>
	public interface IExamComparisonPreferences : IGraphPreferences
	{
		Color EC_FifthColor { get; set; }
		Color EC_FourthColor { get; set; }
		Color EC_ThirdColor { get; set; }
		Color EC_SecondColor { get; set; }
		Color EC_FirstColor { get; set; }
		Color EC_MGJColor { get; set; }
		Color EC_RedFlagColor { get; set; }
		Color EC_DataColor { get; set; }
		Color EC_DataLabelsColor { get; set; }
		Color ToothNumbersColor { get; set; }
		Color EC_GingivaLinesColor { get; set; }
		Color EC_CellBackgroundEndColor { get; set; }
		Color EC_CellBackgroundStartColor { get; set; }
		Color BackgroundEndColor { get; set; }
		Color BackgroundStartColor { get; set; }
	}

	/// <summary>
	/// GetDate maps an index to a date; no range for the index is set here.
	/// </summary>
	public interface IExamComparisonView
	{
		Rallato.Perio.Common.IVisualPreferencesProvider VisualPreferenceData { get; set; }
		Rallato.Perio.Common.IExamComparisonData ExamComparisonData { get; set; }
		DateTime GetDate(int index);
	}

	public interface IExamInfoCommonData
	{
	}

	public interface IExamInfoThemeData : IExamInfoCommonData
	{
	}

	public interface IGraphPreferences
	{
		Color ToothNumbersColor { get; set; }
	}

	public interface IGraphicalChartPreferences : IGraphPreferences
	{
		Color GC_RedFlagColor { get; set; }
		Color GC_PDColor { get; set; }
		Color GC_MGJColor { get; set; }
		Color GC_CALColor { get; set; }
		Color GC_GMColor { get; set; }
		Color GC_PaintTypesColor { get; set; }
		Color GC_ZoomingColor { get; set; }
		Color ToothNumbersColor { get; set; }
		Color GC_GingivaLinesColor { get; set; }
		Color GC_DataTextColor { get; set; }
		Color GC_DataBackgroundColor { get; set; }
		Color BackgroundEndColor { get; set; }
		Color BackgroundStartColor { get; set; }
	}

	public interface IGraphicalPerioView
	{
	}

	/// <summary>
	/// A cell reports what it measures, which site across the tooth, and its float bounds; ResizeMe
	/// takes no size, so it must work from state the cell can reach itself.
	/// </summary>
	public interface IGridCell
	{
		void ResizeMe();
		Rallato.Perio.Common.Measure Measurement { get; }
		Laterality Lateralness { get; }
		RectangleF BoundsF { get; }
	}

	/// <summary>
	/// OpenExam and PrinterSetup each have a parameterless overload and one that takes the date or
	/// print options up front.
	/// </summary>
	public interface IMainCommands
	{
		void SelectPatient();
		void GraphicChart();
		void ExamComparison();
		void SelectProvider();
		void NewExam();
		void OpenExam();
		void OpenExam(DateTime date);
		void DeleteExam();
		bool SaveExam();
		void PrintExam();
		void ChangeExamDate();
		DialogResult PrinterSetup();
		DialogResult PrinterSetup(PrintOptionsData data );
	}

	public interface IMainVoice
	{
	}

	/// <summary>
	/// SelectAndLoadProvider here takes no argument, unlike IDataBase's, which is handed the
	/// IDentalProvider to fill.
	/// </summary>
	public interface INewExamData
	{
		ProviderID DentalProviderId { get; set; }
		bool DateWasSelected { get; set; }
		DateTime SelectedDate { get; set; }
		ArrayList ExistingExamDates { get; set; }
		bool DoesDateExist(DateTime dateOfProposedNewExam);
		bool IsSelectedExamCurrentExamAndNotSaved(DateTime selectedDate);
		void SelectAndLoadProvider();
	}

	/// <summary>
	/// Notes are indexed by NoteType rather than by position, and the non-generic enumeration
	/// yields objects.
	/// </summary>
	public interface INotes : System.Collections.IEnumerable
	{
		INote this[NoteType index] { get; set; }
	}

	public interface IOpenExamData : IChooseExamData
	{
	}

	public interface IPaintShape
	{
		void Draw(Graphics g, Pen DrawPen, Brush DrawBrush);
	}

	public interface IPath
	{
		PathName PathName { get; set; }
		PathLegacyString LegacyPathString { get; set; }
	}

	/// <summary>
	/// Length has no setter, while Measurements and the int indexer can both be set.
	/// </summary>
	public interface IPathInformation
	{
		PathName PathName { get; set; }
		int Length { get; }
		ArrayList Measurements { get; set; }
		IMeasurement this[int index] { get; set; }
	}

	/// <summary>
	/// Path lookup returns a plain string, while script lookup returns a ScriptLegacyString.
	/// </summary>
	public interface IPathScriptPreferences
	{
		string LookUpPathStringByNameFromRegistry(Rallato.Perio.Common.PathName pathName);
		void WritePathToRegistry(Rallato.Perio.Common.IPath path);
		void PurgePathFromRegistry(Rallato.Perio.Common.PathName pathName);
		ScriptLegacyString LookUpScriptStringByNameFromRegistry(ScriptName scriptName);
		void WriteScriptToRegistry(ScriptName _name, ScriptLegacyString ScriptString);
		void PurgeScript(ScriptName scriptName);
	}

	/// <summary>
	/// Update is keyed by the old name, so one call can both rename a path and replace its content.
	/// </summary>
	public interface IPathSetupData
	{
		bool InUse(PathName name);
		void Delete(PathName pathName);
		ArrayList Paths { get; }
		Common.IPathInformation GetPathFromName(string name);
		void Add(IPathInformation path);
		void Update(PathName oldName, IPathInformation newPath);
	}

	public interface IPerioChartForm
	{
		void ViewChanged();
	}

	/// <summary>
	/// Every member is get-only, a read view of the grid's colours.
	/// </summary>
	public interface IPerioGridColors
	{
		Color SelectedDataColor { get; }
		Color RedFlagForOldExamColor { get; }
		Color RedFlagColor { get; }
		Color DataFromOldExamColor { get; }
		Color DataColor { get; }
		Color DataLabelColor { get; }
		Color ToothNumbersColor { get; }
	}

	public interface IPerioGridKeyHandler
	{
	}

	/// <summary>
	/// The exam and the notes travel as byte arrays and the three statuses as shorts; the provider
	/// id is a plain string here, not a ProviderID.
	/// </summary>
	public interface IPerioRecord
	{
		byte[] ExamData { get; set; }
		byte[] Notes { get; set; }
		short PatientStatus { get; set; }
		short PerioStatus { get; set; }
		short CaseType { get; set; }
		PatientID PatientId { get; set; }
		DateTime Date { get; set; }
		String ProviderId { get; set; }
		String MiscNotes { get; set; }
	}

	public interface IPerioSuperCell
	{
		int StartRow { get; }
		int StartColumn { get; }
	}

	/// <summary>
	/// The graphical chart and the exam comparison keep separate display options.
	/// </summary>
	public interface IPreferences
	{
		IPrintPerioOptionsPreferences PrintOptions { get; set; }
		IVisualPreferencesProvider VisualPreferencesProvider { get; set; }
		IVisualDisplayOptions GCDisplayOption { get; set; }
		UIToothNumberingSystem ToothNumberingSystem { get; set; }
		IVisualDisplayOptions ECDisplayOption { get; set; }
	}

	public interface IPrintExamData
	{
	}

	/// <summary>
	/// PrintPerioExam takes the exam data as its argument; everything else it uses is settable
	/// state.
	/// </summary>
	public interface IPrintFacade
	{
		IGraphicalPerioData GraphicalPerioData { get; set; }
		IPrintOptionsData PrintOptionData { get; set; }
		IPatient Patient { get; set; }
		IDentalProvider DentalProvider { get; set; }
		IPreferences Preferences { get; set; }
		IVisualDisplayOptions VisualDisplayOption { get; set; }
		Rallato.Perio.Common.UIToothNumberingSystem NumberingSystem { get; set; }
		void PrintPerioExam(IPrintPerioExamData data);
	}

	/// <summary>
	/// Has the same eight settings, by name and type, as IPrintPerioOptionsDetails, plus Update, so
	/// one class can implement both.
	/// </summary>
	public interface IPrintOptionsData
	{
		bool PrintPreview { get; set; }
		bool PrintCoverPage { get; set; }
		string Email { get; set; }
		string WebAddress { get; set; }
		bool HideSSN { get; set; }
		bool HideChartNumber { get; set; }
		bool HideBirthday { get; set; }
		bool DisplayPrintOptions { get; set; }
		void Update();
	}

	public interface IPrintPerioExamDataDetails
	{
	}

	public interface IPrintPerioOptionsDetails
	{
		string WebAddress { get; set; }
		string Email { get; set; }
		bool PrintPreview { get; set; }
		bool PrintCoverPage { get; set; }
		bool DisplayPrintOptions { get; set; }
		bool HideSSN { get; set; }
		bool HideChartNumber { get; set; }
		bool HideBirthday { get; set; }
	}

	public interface IPrintPerioOptionsPreferences
	{
		void StorePrintDetails(IPrintPerioOptionsDetails details);
	}

	public interface IReport
	{
	}

	public interface IReportDetails
	{
	}

	/// <summary>
	/// Update takes both the old and the new name, so it can rename and rewrite a script in one
	/// call, and reports its outcome as a bool.
	/// </summary>
	public interface IScriptSetupData
	{
		void CopyScript(ScriptName oldName, ScriptName scriptName);
		string GetScriptAsString(ScriptName name);
		void CreateScriptFromLegacyText(ScriptName n, ScriptLegacyString t);
		ArrayList GetPathsUsedInScript(ScriptName n);
		ArrayList GetAllDefinedPaths();
		RecalculationType GetCalculationOption(ScriptName name);
		ArrayList ToothPaths { get; }
		IPathSetupData PathSetupData { get; set; }
		bool Update(ScriptName oldName, ScriptName scriptName, RecalculationType calcOption, ArrayList lines, bool LettersTrail );
		ArrayList GetLines(ScriptName name);
		bool GetLettersTrail(ScriptName name);
	}

	/// <summary>
	/// ShouldSkip is asked per tooth position as a byte, using the eight conditions inherited from
	/// ISkipConditions.
	/// </summary>
	public interface ISkip : ISkipConditions
	{
		bool ShouldSkip(byte toothPosition);
	}

	public interface ISkipConditions
	{
		bool SkipExtracted { get; set; }
		bool SkipUnerupted { get; set; }
		bool SkipPontic { get; set; }
		bool SkipImplant { get; set; }
		bool SkipCrown { get; set; }
		bool SkipImplantAndCrown { get; set; }
		bool SkipImpactedDistal { get; set; }
		bool SkipImpactedMesial { get; set; }
	}

	/// <summary>
	/// LoadSkipConditions returns nothing; it fills the ISkipConditions object it is given.
	/// </summary>
	public interface ISkipConditionsPreferences
	{
		void SaveSkipConditions(ISkipConditions skipConditions);
		void LoadSkipConditions(ISkipConditions skipConditions);
	}

	public interface ITrail
	{
	}

	public interface ITrailManager
	{
	}

	public interface ITreatment
	{
	}

	/// <summary>
	/// One option per call; DisplayOptions values are single bits, so an implementer can keep them
	/// all in one int mask.
	/// </summary>
	public interface IVisualDisplayOptions
	{
		bool GetDisplayOption(DisplayOptions option);
		void SetDisplayOption(DisplayOptions option, bool on);
	}

	/// <summary>
	/// Each red-flag limit comes as a Has flag plus its number. When a caller passes
	/// TeethPointSameDirection as false to PerioToothOffset.GetYValue, lingual sites are mirrored
	/// to 100 minus their Y, so the default 70 becomes 30.
	/// </summary>
	public interface IVisualPreferences : ITheme
	{
		bool HasProbingDepthRedFlagLimit { get; set; }
		int ProbingDepthRedFlagLimit { get; set; }
		bool ShowEntireMeasurementInRedFlagColor { get; set; }
		bool HasClinicalAttachmentLevelRedFlagLimit { get; set; }
		int ClinicalAttachmentLevelRedFlagLimit { get; set; }
		IAppSettings AppSettings { get; set; }
		IDataEntryPreferences DataEntryPrefs { get; set; }
		IGraphicalChartPreferences GraphicalChartPrefs { get; set; }
		IExamComparisonPreferences ExamComparisonPrefs { get; set; }
		bool GetShowPaintType( PaintType whichPaintType );
		void SetShowPaintType( PaintType whichPaintType, bool showIt );
		int PaintTypes { get; set; }
		bool GradientOnBackground { get; set; }
		bool ShowGingivaLines { get; set; }
		bool ShowLeftRightLegend { get; set; }
		EToothSets ToothStyle { get; set; }
		bool TeethPointSameDirection { get; set; }
		string GetToothNum( int internalToothNum, UIToothNumberingSystem numberingSystem );
		int DataLineOffset { get; set; }
		Color GetColor( ColorPreference whichColor );
		void SetColor( ColorPreference whichColor, Color color );
	}

	/// <summary>
	/// Pairs the current preferences with the VisualPreferenceChanged event listeners subscribe to.
	/// </summary>
	public interface IVisualPreferencesProvider
	{
		IVisualPreferences VisualPreferences { get; set; }
		event VisualPreferenceChangedEventHandler VisualPreferenceChanged;
	}

	public interface IVoiceGraphicalChartNavigation
	{
	}
}
