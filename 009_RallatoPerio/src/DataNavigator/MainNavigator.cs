using System;
using System.Windows.Forms;
using Rallato.Perio.Business;
using Rallato.Perio.Common;
using Rallato.Perio.DataGrid;
using Rallato.Perio.Main;
using Rallato.Perio.Trails;

namespace Rallato.Perio.DataNavigator
{
	/// <summary>
	/// The main window's controller. It moves the data-entry cursor along the chosen script (the
	/// Trail), writes what is typed or spoken into the current exam at the cursor, shows both in the
	/// grid, and relays the exam-information pane's states between the pane and the voice.
	/// </summary>
	public class MainNavigator : IMainNavigator
	{
		private enum EntryMode
		{
			Measures,
			BoneLoss,
			Plaque,
			Mobility,
			Furcation
		}

		/// <summary>
		/// The root site type (ToothRootInformation) of each site, facial then lingual, mesial to distal,
		/// as the record keeps the furcations (ExamToRecord.EncodeFurcationGrades).
		/// </summary>
		private static readonly SiteType[,] RootSiteTypes = new SiteType[,] {
			{ SiteType.splint, SiteType.Facial, SiteType.Distal },
			{ SiteType.Attachment, SiteType.Stipple, SiteType.Mesial } };
		private readonly Trail _trail = new Trail();
		private MainView _view;
		private MainVoice _voice;
		private CursorPosition _position;
		private EntryMode _mode = EntryMode.Measures;

		public void InjectMainView(MainView view)
		{
			_view = view;
		}

		public void InjectVoice(MainVoice voice)
		{
			_voice = voice;
		}

		private IPerioExam Exam
		{
			get { return _view.TopLevel.Business.Patient.CurrentExam; }
		}

		private PerioGrid Grid
		{
			get { return _view.perioGrid1; }
		}

		private ISite CurrentSite
		{
			get { return Exam[_position.ToothPosition].GetSite(_position.Side, _position.Laterality); }
		}

		private void Show()
		{
			Grid.ShowExam(Exam, _view.TopLevel.Business.Patient.Exams.PreviousExamShown);
			Grid.ShowCursor(_position);
		}

		/// <summary>Shows a value just changed, in the grid and in the open graphic charts and exam comparisons.</summary>
		private void ShowChange()
		{
			Show();
			_view.TopLevel.Business.OnExamDataChanged();
		}

		private void MoveTo(CursorPosition position)
		{
			_position = position;
			_trail.ResumeCursorPosition = position;
			Show();
		}

		public CursorPosition CurrentPosition
		{
			get { return _position; }
			set { MoveTo(value); }
		}

		public byte CurrentToothPosition
		{
			set { MoveTo(_trail.ComputeFirstPositionForTooth(value, _position)); }
		}

		public void NavigateUp() { MoveTo(_trail.Up(_position)); }
		public void NavigateDown() { MoveTo(_trail.Down(_position)); }
		public void NavigateLeft() { MoveTo(_trail.Left(_position)); }
		public void NavigateRight() { MoveTo(_trail.Right(_position)); }
		public void NavigateLeftTooth() { MoveTo(_trail.LeftTooth(_position)); }
		public void NavigateRightTooth() { MoveTo(_trail.RightTooth(_position)); }
		public void NavigatePreviousInScript() { MoveTo(_trail.Prev(_position)); }
		public void ToggleSide() { MoveTo(_trail.ToggleSide(_position)); }
		public void ToggleArch() { MoveTo(_trail.ToggleArch(_position)); }

		public bool NavigateNextTooth()
		{
			CursorPosition next = _trail.NextTooth(_position);
			bool moved = next != _position;
			MoveTo(next);
			return moved;
		}

		public bool NavigatePreviousTooth()
		{
			CursorPosition previous = _trail.PreviousTooth(_position);
			bool moved = previous != _position;
			MoveTo(previous);
			return moved;
		}

		/// <summary>Steps to the next position of the script; asked to, it passes positions already filled.</summary>
		public void NavigateNextInScript(bool skipFilled)
		{
			CursorPosition start = _position;
			MoveTo(_trail.Next(_position));
			while (skipFilled && _position != start && !CellIsBlank())
				MoveTo(_trail.Next(_position));
		}

		/// <summary>Moves the cursor to the site, keeping its measure; false when the script does not pass there.</summary>
		public bool MoveToSite(byte tooth, ToothSide side, Laterality laterality)
		{
			CursorPosition site = _position;
			site.ToothPosition = tooth;
			site.Side = side;
			site.Laterality = laterality;
			int index = _trail.IndexOf(site);
			if (index >= 0)
				MoveTo(_trail[index]);
			return index >= 0;
		}

		public void GoToScriptBegin()
		{
			MoveTo(_trail.ComputeFirstPosition());
		}

		public void Resume()
		{
			MoveTo(_trail.ResumeCursorPosition);
		}

		public void ChooseScript(ScriptName name)
		{
			_trail.ChooseScript(name);
		}

		public void InjectSkip(ISkip skip)
		{
			_trail.InjectSkip(skip);
		}

		public int GetIndexOfCursorPosition()
		{
			return _trail.IndexOf(_position);
		}

		public CursorPosition GetCursorFromCursorArray(int index)
		{
			return _trail.GetCursorPositionFromCursorPositions(index);
		}

		public string CursorSide()
		{
			return _position.Side == ToothSide.Lingual ? "Lingual" : "Facial";
		}

		private bool CellIsBlank()
		{
			ISite site = CurrentSite;
			switch (_position.Measurement)
			{
				case Measure.Facial: return site.PocketDepthBlank;
				case Measure.Gingival: return site.GingivalMarginBlank;
				case Measure.Mesial: return site.ClinicalAttachmentLevelBlank;
				default: return site.MucogingivalJunctionBlank;
			}
		}

		private void SetMeasure(ISite site, int value, bool blank)
		{
			switch (_position.Measurement)
			{
				case Measure.Facial: site.PocketDepth = value; site.PocketDepthBlank = blank; break;
				case Measure.Gingival: site.GingivalMargin = value; site.GingivalMarginBlank = blank; break;
				case Measure.Mesial: site.ClinicalAttachmentLevel = value; site.ClinicalAttachmentLevelBlank = blank; break;
				default: site.MucogingivalJunction = value; site.MucogingivalJunctionBlank = blank; break;
			}
		}

		/// <summary>
		/// A number typed or spoken: in the measure mode it is the measure at the cursor, which then
		/// moves on along the script; in a tooth mode (bone loss, plaque, mobility, furcation) it is
		/// that finding, and the measure mode returns. A finding the exam does not keep (bone loss and
		/// plaque above 3, mobility and furcation above 4, a furcation off a furcation site) is refused.
		/// </summary>
		public void InputNumberToCurrentMeasurement(int number)
		{
			EntryMode mode = _mode;
			_mode = EntryMode.Measures;
			switch (mode)
			{
				case EntryMode.BoneLoss: SetBoneLossForCurrentTooth((BoneLossEnum)number); return;
				case EntryMode.Plaque: SetPlaqueForCurrentTooth((PlaqueEnum)number); return;
				case EntryMode.Mobility: SetMobilityForCurrentTooth(number); return;
				case EntryMode.Furcation: SetFurcationForCurrentSite(number); return;
			}
			SetMeasure(CurrentSite, number, false);
			NavigateNextInScript(false);
			_view.TopLevel.Business.OnExamDataChanged();
		}

		public void ClearCurrentCell()
		{
			SetMeasure(CurrentSite, 0, true);
			ShowChange();
		}

		public void ClearCurrentToothSide()
		{
			IPerioTooth tooth = Exam[_position.ToothPosition];
			foreach (Laterality laterality in new Laterality[] { Laterality.Mesial, Laterality.Center, Laterality.Distal })
				SetMeasure(tooth.GetSite(_position.Side, laterality), 0, true);
			ShowChange();
		}

		public void ToggleBleeding()
		{
			CurrentSite.Bleeding = !CurrentSite.Bleeding;
			ShowChange();
		}

		public void ToggleSuppuration()
		{
			CurrentSite.Suppuration = !CurrentSite.Suppuration;
			ShowChange();
		}

		public void SetBleedingAndSuppuration()
		{
			CurrentSite.Bleeding = true;
			CurrentSite.Suppuration = true;
			ShowChange();
		}

		/// <summary>Marks the sites named (All, Central, Distal, Mesial, None; empty means the cursor's site).</summary>
		private void UpdateSpots(string spots, bool bleeding)
		{
			IPerioTooth tooth = Exam[_position.ToothPosition];
			foreach (Laterality laterality in new Laterality[] { Laterality.Mesial, Laterality.Center, Laterality.Distal })
			{
				bool on;
				if (spots == null || spots.Length == 0)
				{
					if (laterality != _position.Laterality)
						continue;
					on = true;
				}
				else
					on = spots.IndexOf("All", StringComparison.OrdinalIgnoreCase) >= 0 ||
						spots.IndexOf(laterality == Laterality.Center ? "Central" : laterality.ToString(), StringComparison.OrdinalIgnoreCase) >= 0;
				ISite site = tooth.GetSite(_position.Side, laterality);
				if (bleeding)
					site.Bleeding = on;
				else
					site.Suppuration = on;
			}
			ShowChange();
		}

		public void UpdateBleedingSpots(string spots) { UpdateSpots(spots, true); }
		public void UpdateSuppurationSpots(string spots) { UpdateSpots(spots, false); }

		public void EnterBoneLossMode() { _mode = EntryMode.BoneLoss; }
		public void EnterPlaqueMode() { _mode = EntryMode.Plaque; }
		public void EnterMobilityMode() { _mode = EntryMode.Mobility; }
		public void EnterFurcationMode() { _mode = EntryMode.Furcation; }

		public void SetBoneLossForCurrentTooth(BoneLossEnum boneLoss)
		{
			if (boneLoss < BoneLossEnum.normal || boneLoss > BoneLossEnum.terracing)
				return;
			Exam[_position.ToothPosition].BoneLoss = boneLoss;
			ShowChange();
		}

		public void SetPlaqueForCurrentTooth(PlaqueEnum plaque)
		{
			if (plaque < PlaqueEnum.none || plaque > PlaqueEnum.plaqueHeavy)
				return;
			Exam[_position.ToothPosition].Plaque = plaque;
			ShowChange();
		}

		public void SetFurcationForCurrentSite(int grade)
		{
			if (grade < 0 || grade > 4 || !IsCursorAtFurcationLocation())
				return;
			CurrentSite.FurcationGrade = grade;
			ShowChange();
		}

		public void SetMobilityForCurrentTooth(int mobility)
		{
			if (mobility < 0 || mobility > 4)
				return;
			Exam[_position.ToothPosition].Mobility = (byte)mobility;
			ShowChange();
		}

		public bool IsCursorAtFurcationLocation()
		{
			SiteType site = RootSiteTypes[_position.Side == ToothSide.Lingual ? 1 : 0, (int)_position.Laterality];
			ToothRootInformation roots = new ToothRootInformation(_position.ToothPosition);
			for (int index = 0; index < 4; index++)
				if (roots[index] == site)
					return true;
			return false;
		}

		public bool IsCursorAtGingivalMarginLocation()
		{
			return _position.Measurement == Measure.Gingival;
		}

		/// <summary>An exam of an earlier day is history.</summary>
		public bool IsInHistoryMode()
		{
			return Exam.DateOfExam.Date < DateTime.Today;
		}

		public bool IsExamInformationMode() { return _view.IsExamInformationPaneSelected; }
		public bool IsSummaryMode() { return _view.IsSummaryPaneSelected; }
		public bool IsPerioPanelVisible() { return _view.PerioPanelVisible; }
		public void ShowPerioPanel() { _view.PerioPanelVisible = true; }
		public void HidePerioPanel() { _view.PerioPanelVisible = false; }

		/// <summary>Whether data entry stops at teeth the skip rules leave out.</summary>
		public bool IncludeMissingMeasurements()
		{
			return false;
		}

		public Control GetCurControl() { return _view.ActiveControl; }
		public RichTextBox GetExamInfoNotesRTB() { return _view.examInfoPane1.GetExamInfoNotesRTB(); }

		public void examInfoControlStateChange(ActiveCtrlKey key, bool active, string[] vocabulary)
		{
			if (_voice != null)
				_voice.examInfoControlStateChange(key, active, vocabulary);
		}

		public void examInfoCtrlEnter(ActiveCtrlKey key)
		{
			_view.examInfoPane1.examInfoCtrlEnter(key);
		}

		public void examInfoCtrlCloseUp() { _view.examInfoPane1.examInfoCtrlCloseUp(); }
		public bool examInfoCtrlSelect() { return _view.examInfoPane1.examInfoCtrlSelect(); }
		public void examInfoCtrlTop() { _view.examInfoPane1.examInfoCtrlTop(); }
		public void examInfoCtrlBottom() { _view.examInfoPane1.examInfoCtrlBottom(); }
		public bool examInfoCtrlMove(int count) { return _view.examInfoPane1.examInfoCtrlMove(count); }

		public void examInfoCtrlFindItem(ActiveCtrlKey key, string parent, string recognised)
		{
			_view.examInfoPane1.ListFindItem(key, parent, recognised);
		}
	}
}
