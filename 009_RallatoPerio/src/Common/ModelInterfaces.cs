/*
 * Declares the contracts that windows, navigators, voice and data layers use to talk to one
 * another, plus one small base class. The data contracts nest: IPatient extends IPatientDetails
 * and reaches its exams through IExams, an IPerioExam is indexed by tooth position to give an
 * IPerioTooth, and a tooth gives ISite values by side and laterality. Facade contracts such as
 * IGraphicalPerioData, IExamInfoData and IExamComparisonData present the current exam to a window
 * and report changes through SomethingChanged and similar events. Navigator contracts take calls
 * from views and voice, and ITopLevel holds one instance of each main part so they can reach one
 * another. ActivatableNavigator is the only type here with code.
 */
using System;
using System.Collections;
using Rallato.Common.POAssist;

namespace Rallato.Perio.Common
{
	/// <summary>A patient's name parts as Perio shows them.</summary>
	public interface IPatientName
	{
		string FirstName { get; }
		string LastName { get; }
		string MiddleInitial { get; }
		string PreferredName { get; }
		string Name_FML { get; }
		/// <summary>
		/// The parameters run fml, last, middle initial, first, preferred, which is not the order
		/// of the properties above, so arguments must be matched by position with care.
		/// </summary>
		void SetAll(string fml, string last, string middleInitial, string first, string preferred);
	}

	public interface IPatientDetails
	{
		IPatientName Name { get; }
		string ChartNumber { get; set; }
		string SSN { get; set; }
		/// <summary>
		/// Date of birth and SSN are plain strings, so this contract fixes no date or number format
		/// for them.
		/// </summary>
		string DOB { get; set; }
	}

	/// <summary>The patient whose exams Perio shows.</summary>
	public interface IPatient : IPatientDetails
	{
		PatientID PatientId { get; set; }
		ProviderID DefaultDentalProviderID { get; set; }
		bool HasPrivacyRequests { get; set; }
		IExams Exams { get; set; }
		/// <summary>
		/// This getter gives no way to change the choice; IExams.CurrentExam, reached through
		/// Exams, is the settable one.
		/// </summary>
		IPerioExam CurrentExam { get; }
		IPerioExam CreateNewExam(DateTime date, ProviderID provider);
	}

	public interface IPatientProvider
	{
		IPatient Patient { get; }
	}

	public interface ICurrentExamProvider
	{
		IPerioExam CurrentExam { get; }
	}

	/// <summary>The exams of a patient, one a date, and the one shown.</summary>
	public interface IExams : IEnumerable
	{
		int Count { get; }
		/// <summary>
		/// Exams are keyed by DateTime: the indexer, HasExamOn, SelectExam, DeleteExam and
		/// ChangeExamDate all name an exam by its date, and ChangeExamDate takes the old key first
		/// and the new one second.
		/// </summary>
		IPerioExam this[DateTime date] { get; }
		IPerioExam CurrentExam { get; set; }
		IPerioExam CurrentPlusPreviousExam { get; }
		IPerioExam PreviousExamShown { get; }
		bool DoesCurrentExamContainDataFromPreviousExam { get; }
		void Add(IPerioExam exam);
		void ClearExams();
		IPerioExam CreateEmptyExam();
		bool HasExamOn(DateTime date);
		void SelectExam(DateTime date, ProviderID provider);
		void DeleteExam(DateTime date);
		void ChangeExamDate(DateTime oldDate, DateTime newDate);
		/// <summary>
		/// Both overloads return an untyped ArrayList, so callers must cast each element before
		/// they use it.
		/// </summary>
		ArrayList ExistingExamDates();
		ArrayList ExistingExamDates(bool excludeTodaysExamIfNew);
	}

	/// <summary>One periodontal exam: 32 teeth, notes, statuses.</summary>
	public interface IPerioExam
	{
		/// <summary>
		/// There are two indexers by tooth position. An int argument binds to the int indexer, and
		/// so does an unsuffixed literal such as 5, because an identity conversion beats the
		/// constant conversion to byte. A byte variable binds to the byte indexer.
		/// </summary>
		IPerioTooth this[byte toothPosition] { get; }
		IPerioTooth this[int toothPosition] { get; }
		PatientID PatientId { get; set; }
		DateTime DateOfExam { get; set; }
		ProviderID DentalProviderId { get; set; }
		int CaseType { get; set; }
		string MiscellaneousNotes { get; set; }
		/// <summary>
		/// Both status sets are get-only. Replacing them whole goes through SetAllPerioStatus and
		/// SetAllPatientStatus, which take every bit as one int, and only perio status has a
		/// whole-int getter.
		/// </summary>
		NamedBitArray PatientStatus { get; }
		NamedBitArray PerioStatus { get; }
		bool Dirty { get; set; }
		bool HasExamBeenSaved { get; set; }
		IPerioMouthFilter MouthState { get; }
		ISkip Skip { get; set; }
		INotes GetNotesList();
		INote GetNote(NoteType type);
		int GetAllPerioStatus();
		void SetAllPerioStatus(int bits);
		void SetAllPatientStatus(int bits);
	}

	public interface IPerioTooth
	{
		/// <summary>
		/// This is the byte that ColumnDescriptor.ComputeColumnNumber and
		/// RowDescriptor.ComputeRowNumber take: 16 and below counts as the upper arch, and anything
		/// above as the lower.
		/// </summary>
		byte ToothPosition { get; }
		ToothNumberingType ToothType { get; set; }
		BoneLossEnum BoneLoss { get; set; }
		PlaqueEnum Plaque { get; set; }
		byte Mobility { get; set; }
		int Sextant { get; }
		/// <summary>
		/// The grid puts a Laterality at column 1 + place*3 + (int)laterality. For example, tooth 1
		/// with laterality value 2 lands in column 3, so only values 0 to 2 stay inside a tooth's
		/// three columns.
		/// </summary>
		ISite GetSite(ToothSide side, Laterality laterality);
		ISite GetSite(ToothSide side, DentalLaterality laterality);
		ISite GetSite(SiteLocationDentistPOV location);
	}

	public interface ISite
	{
		/// <summary>
		/// Each measure is an int paired with a Blank flag. An int cannot itself mark an empty
		/// cell, so the flag, not the number, says whether the cell is blank.
		/// </summary>
		int PocketDepth { get; set; }
		bool PocketDepthBlank { get; set; }
		int GingivalMargin { get; set; }
		bool GingivalMarginBlank { get; set; }
		int ClinicalAttachmentLevel { get; set; }
		bool ClinicalAttachmentLevelBlank { get; set; }
		int MucogingivalJunction { get; set; }
		bool MucogingivalJunctionBlank { get; set; }
		int FurcationGrade { get; set; }
		bool FurcationGradeBlank { get; set; }
		/// <summary>
		/// This flag is read-only, unlike the others, and is separate from FurcationGradeBlank.
		/// </summary>
		bool HasFurcationGrade { get; }
		/// <summary>
		/// Bleeding and Suppuration are plain flags with no Blank pair.
		/// </summary>
		bool Bleeding { get; set; }
		bool Suppuration { get; set; }
	}

	public interface INote
	{
		/// <summary>
		/// Value holds the note as a byte, while ValueDisplayString and SetValueByString read and
		/// write the same note as text.
		/// </summary>
		byte Value { get; set; }
		string ValueDisplayString { get; }
		void SetValueByString(string value);
	}

	public interface IMeasurement
	{
		/// <summary>
		/// Only LegacyPathNumber is settable; the measure and the laterality stay fixed for the
		/// object.
		/// </summary>
		int LegacyPathNumber { get; set; }
		Measure Measuring { get; }
		Laterality Position { get; }
	}

	public interface IToothSidePath
	{
		byte ToothPosition { get; }
		ToothSide Side { get; }
		IPath ThePath { get; }
	}

	public interface IScript
	{
		/// <summary>
		/// Length and the indexer read the sequence of tooth-side paths. ToothSidePathList exposes
		/// that sequence as an untyped ArrayList that can be replaced whole, and AddPosition adds
		/// one entry.
		/// </summary>
		int Length { get; }
		IToothSidePath this[int index] { get; }
		ScriptLegacyString LegacyStringValue { get; set; }
		bool LettersTrail { get; set; }
		RecalculationType Recalculation { get; set; }
		ArrayList ToothSidePathList { get; set; }
		void AddPosition(IToothSidePath position);
	}

	public interface IScriptsList
	{
		ArrayList CurrentScripts();
	}

	public interface IScriptManager : IScriptsList
	{
		/// <summary>
		/// Scripts are named by ScriptName, which compares by text and converts implicitly from
		/// string, so a string literal can be passed to GetScript and Purge.
		/// </summary>
		IScript GetScript(ScriptName name);
		void SaveScript(IScript script);
		void Purge(ScriptName name);
	}

	public interface IPathManager
	{
		ArrayList AllPathNames();
		/// <summary>
		/// GetPath returns IPathInformation while SetPath takes IPath, so what is read back is not
		/// declared as the type that was stored. PathName needs an explicit cast from string.
		/// </summary>
		IPathInformation GetPath(PathName name);
		void SetPath(IPath path);
		void Purge(PathName name);
	}

	public interface IReportOption
	{
		string OptionName { get; set; }
		/// <summary>
		/// Report choices are read one at a time by Charts, Letters or OtherOptions value; this
		/// contract has no setters for them.
		/// </summary>
		bool GetChart(Charts chart);
		bool GetLetter(Letters letter);
		bool GetOtherOptions(OtherOptions option);
	}

	public interface IReportOptionList
	{
		void Add(IReportOption option);
		void Update(IReportOption option);
		string[] GetReportOptionNames();
	}

	/// <summary>
	/// This interface declares no members, so any class can implement it, and code that holds one
	/// can only pass it on or test its type.
	/// </summary>
	public interface IPrintPerioExamData
	{
	}

	/// <summary>
	/// This interface is memberless as well.
	/// </summary>
	public interface IPrintGraphicalChartData
	{
	}
}

namespace Rallato.Perio.Common
{
	public interface IReportGraphicalPerioData
	{
		/// <summary>
		/// Only pocket depth is declared here, so code that needs nothing else can depend on this
		/// narrower type. The tooth is an int here, whereas IPerioExam, IPerioTooth and the grid
		/// use byte positions.
		/// </summary>
		int GetPocketDepth(int tooth, SiteLocationDentistPOV site);
	}

	/// <summary>The current exam as the graphical chart and its print show it.</summary>
	public interface IGraphicalPerioData : IReportGraphicalPerioData
	{
		/// <summary>
		/// SomethingChanged carries no arguments, so a handler must read Exam and the Get methods
		/// again to learn the new state.
		/// </summary>
		event SomethingChanged DataChanged;
		event SomethingChanged TimeToClose;
		IPerioExam Exam { get; }
		IVisualDisplayOptions GCVisualDisplayOptions { get; }
		IVisualPreferencesProvider VPProvider { get; }
		UIToothNumberingSystem InternationalNumbers { get; }
		string TitleBarText { get; }
		int GetGingivalMargin(int tooth, SiteLocationDentistPOV site);
		int GetClinicalAttachmentLevel(int tooth, SiteLocationDentistPOV site);
		int GetMucogingivalJunction(int tooth, SiteLocationDentistPOV site);
		bool GetBleeding(int tooth, SiteLocationDentistPOV site);
		bool GetSuppuration(int tooth, SiteLocationDentistPOV site);
		int GetFurcation(int tooth, SiteLocationDentistPOV site);
		bool HasFurcation(int tooth, SiteLocationDentistPOV site);
		/// <summary>
		/// Mobility belongs to the whole tooth, so this method takes no site.
		/// </summary>
		int GetMobility(int tooth);
	}

	/// <summary>The exam information (notes, case type, statuses) of the current exam.</summary>
	public interface IExamInfoData
	{
		/// <summary>
		/// CurrentExamChanged hands handlers an IPerioExam, unlike the argument-less DataChanged.
		/// </summary>
		event ExamChangedEventHandler CurrentExamChanged;
		event SomethingChanged DataChanged;
		/// <summary>
		/// The case type is read back as an int, while SetCaseType, SetPatientStatus and
		/// SetPerioStatus take text. The three String methods list the texts as
		/// IEnumerable&lt;string&gt;.
		/// </summary>
		int CaseTypeSel { get; }
		string MiscellaneousNotes { get; set; }
		INotes Notes { get; }
		System.Collections.Generic.IEnumerable<string> CaseTypeStrings();
		System.Collections.Generic.IEnumerable<string> PatientStatusStrings();
		System.Collections.Generic.IEnumerable<string> PerioStatusStrings();
		bool GetPatientStatus(string status);
		bool GetPerioStatus(string status);
		void SetPatientStatus(string status, bool value);
		void SetPerioStatus(string status, bool value);
		void SetCaseType(string caseType);
		void SetExamDirty(bool dirty);
		string CopyToClipboard();
	}

	/// <summary>Two to five exams of a patient side by side.</summary>
	public interface IExamComparisonData
	{
		event SomethingChanged TimeToClose;
		event SomethingChanged Update;
		event ToothChangedHandler ToothChanged;
		int CompareSelection { get; set; }
		IVisualDisplayOptions DisplayOptions { get; }
		IVisualDisplayOptions ECVisualDisplayOptions { get; }
		ArrayList ExamDates { get; set; }
		IPatient Patient { get; }
		UIToothNumberingSystem InternationalNumbers { get; }
		BRIVINO.Interfaces.Voice.IVoiceProvider VoiceProvider { get; set; }
		bool ShowBleeding { get; set; }
		bool ShowFurcation { get; set; }
		bool ShowMGJ { get; set; }
		bool ShowMobility { get; set; }
		bool ShowSuppuration { get; set; }
		IVisualPreferencesProvider GetVisualPreferencesProvider();
		string TitleBarText(string title);
		/// <summary>
		/// GetComparison takes two exam dates and one site, named by measure, tooth, quadrant, side
		/// and laterality. GetSiteData and SiteIsBlank read that kind of site from a single exam,
		/// and SiteIsBlank carries the blank state that an int cannot.
		/// </summary>
		int GetComparison(DateTime first, DateTime second, Measure measure, byte tooth, MouthQuadrant quadrant, ToothSide side, Laterality laterality);
		int GetSiteData(DateTime date, Measure measure, byte tooth, MouthQuadrant quadrant, ToothSide side, Laterality laterality);
		bool SiteIsBlank(DateTime date, Measure measure, byte tooth, MouthQuadrant quadrant, ToothSide side, Laterality laterality);
	}
}

namespace Rallato.Perio.Common
{
	/// <summary>
	/// IActivate and IDeactivate are separate contracts; ActivatableNavigator below implements
	/// both.
	/// </summary>
	public interface IActivate
	{
		event SomethingChanged Activated;
		void Activate();
	}

	public interface IDeactivate
	{
		event SomethingChanged Deactivated;
		void Deactivate();
	}

	/// <summary>What the exam-choosing view and its voice ask of their navigator.</summary>
	public interface IChooseExamNavigator
	{
		void InjectView(Rallato.Perio.ChooseExam.ChooseExamView view);
		bool OK();
		void Cancel();
		/// <summary>
		/// Move and OK report a result as a bool, while Page, Top, Bottom and Cancel return
		/// nothing.
		/// </summary>
		bool Move(int count);
		void Page(int count);
		void Top();
		void Bottom();
		void Select();
		void BringToTop();
	}
}

namespace Rallato.Common.Perio.Dialogs
{
	/// <summary>A set of tooth images that draws a tooth, turned and scaled by a matrix.</summary>
	public interface IRallatoToothImageSet
	{
		void DrawTooth(int internalToothNumber, int toothImageId, System.Drawing.Graphics graphics,
			System.Drawing.Drawing2D.Matrix matrix, bool teethGoSameDirection, bool paint, System.Drawing.Color paintColor);
	}
}

namespace Rallato.Perio.Common
{
	/// <summary>
	/// The main window's controller: it moves the data-entry cursor along the script, puts what is
	/// typed or spoken into the current exam, and relays the exam-information pane's voice states.
	/// </summary>
	public interface IMainNavigator
	{
		/// <summary>
		/// CursorPosition is a struct, so the getter returns a copy. C# rejects setting a member of
		/// the returned value directly, so changes must be made on a local copy and assigned back
		/// through the setter to move the cursor. CurrentToothPosition, below, can only be set.
		/// </summary>
		CursorPosition CurrentPosition { get; set; }
		byte CurrentToothPosition { set; }
		void NavigateUp();
		void NavigateDown();
		void NavigateLeft();
		void NavigateRight();
		void NavigateLeftTooth();
		void NavigateRightTooth();
		/// <summary>
		/// These two tooth moves and MoveToSite return a bool, unlike the other navigation calls.
		/// </summary>
		bool NavigateNextTooth();
		bool NavigatePreviousTooth();
		void NavigateNextInScript(bool skipFilled);
		void NavigatePreviousInScript();
		void GoToScriptBegin();
		bool MoveToSite(byte tooth, ToothSide side, Laterality laterality);
		void Resume();
		void ChooseScript(ScriptName name);
		void InjectSkip(ISkip skip);
		int GetIndexOfCursorPosition();
		CursorPosition GetCursorFromCursorArray(int index);
		string CursorSide();
		void ToggleSide();
		void ToggleArch();
		void ToggleBleeding();
		void ToggleSuppuration();
		void SetBleedingAndSuppuration();
		void UpdateBleedingSpots(string spots);
		void UpdateSuppurationSpots(string spots);
		void InputNumberToCurrentMeasurement(int number);
		void ClearCurrentCell();
		void ClearCurrentToothSide();
		void EnterBoneLossMode();
		void EnterPlaqueMode();
		void EnterMobilityMode();
		void EnterFurcationMode();
		void SetBoneLossForCurrentTooth(BoneLossEnum boneLoss);
		void SetPlaqueForCurrentTooth(PlaqueEnum plaque);
		void SetFurcationForCurrentSite(int grade);
		void SetMobilityForCurrentTooth(int mobility);
		bool IsCursorAtFurcationLocation();
		bool IsCursorAtGingivalMarginLocation();
		bool IsInHistoryMode();
		bool IsExamInformationMode();
		bool IsSummaryMode();
		bool IsPerioPanelVisible();
		void ShowPerioPanel();
		void HidePerioPanel();
		bool IncludeMissingMeasurements();
		System.Windows.Forms.Control GetCurControl();
		System.Windows.Forms.RichTextBox GetExamInfoNotesRTB();
		void examInfoControlStateChange(ActiveCtrlKey key, bool active, string[] vocabulary);
		void examInfoCtrlEnter(ActiveCtrlKey key);
		void examInfoCtrlCloseUp();
		bool examInfoCtrlSelect();
		void examInfoCtrlTop();
		void examInfoCtrlBottom();
		bool examInfoCtrlMove(int count);
		void examInfoCtrlFindItem(ActiveCtrlKey key, string parent, string recognised);
	}
}

namespace Rallato.Perio.Common
{
	/// <summary>What the graphical chart's voice asks of its navigator.</summary>
	public interface IGraphicalChartNavigator
	{
		/// <summary>
		/// These events are declared directly rather than by extending IActivate and IDeactivate,
		/// so this contract has no Activate or Deactivate methods to raise them.
		/// </summary>
		event SomethingChanged Activated;
		event SomethingChanged Deactivated;
		void InjectView(Rallato.Perio.GraphicalPerio.GraphicalChartView view);
		IntPtr getViewHandle();
		bool IsOptionsVisable();
		void ZoomToQuadrant(MouthQuadrant quadrant);
		bool ChkBoxShowData();
		bool ChkBoxBleeding();
		bool ChkBoxSuppuration();
		bool ChkBoxGingivalMargin();
		bool ChkBoxClinicalAttachmentLevel();
		bool ChkBoxMucogingivalJunction();
		bool ChkBoxMobility();
		bool ChkBoxFurcation();
		bool ChkBoxProbingDepth();
		bool BtnShowLegend();
		void BtnPrint();
		void BtnClose();
	}

	/// <summary>The patient named in a window's title bar.</summary>
	public interface ITitleBarData
	{
		event GUIClientChangedEventHandler clientChanged;
		string GetFirstName();
		string GetLastName();
		string GetMiddleName();
		string GetPreferredName();
		string GetRequests();
	}
}

namespace Rallato.Perio.Common
{
	/// <summary>The main window as its commands see it.</summary>
	public interface IMainView
	{
		void InvalidateAll();
		void LaunchMoreInfo();
		void LaunchPelneroFlagExit(string exitEvent, string program, string arguments);
		void ResetMedicalAlertIcons(Rallato.POAssist.Patient patient);
		void ResetPatientAlertIcons(Rallato.POAssist.Patient patient);
		void ResetReferralIcons(Rallato.POAssist.Patient patient);
	}

	/// <summary>The patient of the main window, its exam information and summary.</summary>
	public interface IMainBusiness : IPatientProvider
	{
		IExamInfoData ExamInfoData { get; }
		Rallato.Perio.Business.SummaryPaneData SummaryPaneData { get; }
		bool SelectPatient();
		void Watch(Rallato.Perio.Facades.GraphicalPerioData chart);
		void Watch(Rallato.Perio.Facades.ExamComparisonData comparison);
		void OnExamDataChanged();
	}

	/// <summary>The objects of the program that its parts reach one another through.</summary>
	public interface ITopLevel
	{
		/// <summary>
		/// Navigator is get-only, while every other part can be assigned after the object is built.
		/// </summary>
		IMainCommands Commands { get; set; }
		IMainView View { get; set; }
		IMainBusiness Business { get; set; }
		IMainNavigator Navigator { get; }
		IDataBase DataBase { get; set; }
		IMainVoice Voice { get; set; }
		IPrintFacade Printer { get; set; }
		ITrailManager TrailInfo { get; set; }
		IPreferences Preferences { get; set; }
	}

	/// <summary>The data-entry grid as its cells see it.</summary>
	public interface IPerioGrid
	{
		IPerioGridColors Colors { get; }
		System.Drawing.Color FocusBrushColor { get; }
		System.Drawing.Color ForegroundColor { get; }
		System.Drawing.Font Font { get; }
		/// <summary>
		/// Sizes are floats looked up by row or column index. RowDescriptor and ColumnDescriptor
		/// supply the starting sizes: 20 for each row, 90 for column 0 and 16 for every other
		/// column.
		/// </summary>
		float ColumnWidth(int column);
		float RowHeight(int row);
		float ColumnHeightSum(int column);
		float RowHeightSum(int row);
		void Invalidate(System.Drawing.Rectangle rectangle);
	}

	/// <summary>The grid as its merged cells (tooth numbers) see it.</summary>
	public interface ISuperCellParent
	{
		System.Drawing.Color BackColor { get; }
		System.Drawing.Color ForeColor { get; }
		System.Drawing.Font Font { get; }
		System.Drawing.Font NumberFont { get; }
		IGridCell this[int row, int column] { get; }
		void Invalidate(System.Drawing.Rectangle rectangle);
	}
}

namespace Rallato.Perio.Common
{
	/// <summary>A dialog's navigator that tells its voice when the dialog is activated or deactivated.</summary>
	public abstract class ActivatableNavigator : IActivate, IDeactivate
	{
		/// <summary>
		/// Subclasses inherit both events and both raise methods, and because the events are
		/// public, any holder of the navigator can subscribe.
		/// </summary>
		public event SomethingChanged Activated;
		public event SomethingChanged Deactivated;

		/// <summary>
		/// A field-like event with no subscribers is null, and invoking a null delegate throws
		/// NullReferenceException, so the check makes a call with no handlers do nothing.
		/// </summary>
		public void Activate()
		{
			if (Activated != null)
				Activated();
		}

		/// <summary>
		/// This uses the same null check as Activate, so with no subscribers the call does nothing.
		/// </summary>
		public void Deactivate()
		{
			if (Deactivated != null)
				Deactivated();
		}
	}
}
