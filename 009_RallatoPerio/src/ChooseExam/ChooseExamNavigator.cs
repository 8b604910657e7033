using System;
using Rallato.Perio.Common;

namespace Rallato.Perio.ChooseExam
{
	/// <summary>
	/// Relays the exam-choosing commands (from the voice or the keys) to the view, and tells the voice
	/// when the view is activated or deactivated.
	/// </summary>
	public class ChooseExamNavigator : ActivatableNavigator, IChooseExamNavigator
	{
		private ChooseExamView _view;
		private ChooseExamVoice _voice;

		public void InjectView(ChooseExamView view)
		{
			_view = view;
		}

		public void InjectVoice(ChooseExamVoice voice)
		{
			_voice = voice;
		}

		public bool OK()
		{
			return _view.InvokeOk();
		}

		public void Cancel()
		{
			_view.InvokeCancel();
		}

		public bool Move(int count)
		{
			return _view.InvokeMoveRelative(count);
		}

		public void Page(int count)
		{
			_view.InvokePageRelative(count);
		}

		public void Top()
		{
			_view.SelectFirstItem();
		}

		public void Bottom()
		{
			_view.SelectLastItem();
		}

		public void Select()
		{
			_view.SelectCurItem();
		}

		public void BringToTop()
		{
			if (_voice != null)
				_voice.ActivateWin(_view.getViewHandle());
		}
	}
}
