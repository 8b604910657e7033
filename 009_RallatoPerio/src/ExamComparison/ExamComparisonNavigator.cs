using System;
using Rallato.Perio.Common;

namespace Rallato.Perio.ExamComparison
{
	/// <summary>
	/// Relays the exam comparison window's commands (from the voice) to the view, and the view's
	/// activation and drop-list modes to the voice.
	/// </summary>
	public class ExamComparisonNavigator : ActivatableNavigator
	{
		private ExamComparisonView _view;
		private ExamComparisonVoice _voice;
		private bool _closingUp;

		public void InjectView(ExamComparisonView view)
		{
			_view = view;
		}

		public void InjectVoice(ExamComparisonVoice voice)
		{
			_voice = voice;
		}

		public void BringToTop()
		{
			if (_voice != null)
				_voice.ActivateWin(_view.getViewHandle());
		}

		public bool GetDisplayOptions() { return _view.GetDisplayOptions(); }
		public void BtnSelectExams() { _view.BtnSelectExams(); }
		public bool BtnShowOptions(object sender, EventArgs e) { return _view.BtnShowOptions(sender, e); }
		public bool MucogingivalNavigator() { return _view.DoMucogingival(); }
		public bool BleedingNavigator() { return _view.DoBleeding(); }
		public bool SuppurationNavigator() { return _view.DoSuppuration(); }
		public bool MobilityNavigator() { return _view.DoMobility(); }
		public bool FurcationNavigator() { return _view.DoFurcation(); }
		public void PrintNavigator() { _view.DoPrint(); }
		public void btnCloseNavigator() { _view.Close(); }
		public void DropListDropDown(ActiveCtrlKey key) { _view.DoDropListDropDown(key); }
		/// <summary>Closes the open list; the view tells of it again while it closes, which this call ends.</summary>
		public void DropListCloseUp()
		{
			if (_closingUp)
				return;
			_closingUp = true;
			try
			{
				_view.DoDropListCloseUp();
				if (_voice != null)
					_voice.LeaveListbox();
			}
			finally
			{
				_closingUp = false;
			}
		}
		public bool DropListMove(int count) { return _view.DoDropListMove(count); }
		public void DropListTop() { _view.DoDropListTop(); }
		public void DropListBottom() { _view.DoDropListBottom(); }

		/// <summary>The compare list is open: the voice listens for its items.</summary>
		public void EnterCompareMode()
		{
			if (_voice != null)
				_voice.EnterCompareMode();
		}

		public void EnterDisplayOptionsForMode()
		{
			if (_voice != null)
				_voice.EnterDisplayOptionsForMode();
		}
	}
}
