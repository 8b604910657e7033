/*
 * Builds the new-exam dialog by wiring the exam data, the view and the navigator together, plus a
 * voice handler that drives the navigator when a voice provider is given. ShowDialog runs the view
 * modally and writes the outcome back into the data object.
 */
using System;
using BRIVINO.Interfaces;
using BRIVINO.Interfaces.Voice;

using Rallato.Controls;
using Rallato.Perio.Common;

namespace Rallato.Perio.NewExam
{
	#region NewExamDialog class
	/// <summary>
	/// Summary description for NewExamDialog.
	/// </summary>
	public class NewExamDialog
	{
		private INewExamData	_data;
		private NewExamView		_view;
		private NewExamNavigator _navigator;

		public NewExamDialog(INewExamData data, IVoiceProvider _voiceProvider)
		{
			_data = data;
			// Checked before the view is created, because InjectNewExamData reads
			// DentalProviderId.Id right away.
			if(_data.DentalProviderId == null)
				throw new Exception("Must init empty provider before calling NewExamDialog.");
			_view = new NewExamView();
			_view.InjectNewExamData(_data);

			_navigator = new NewExamNavigator();
			_view.InjectNavigator(_navigator);
			_navigator.InjectView(_view);

			if(_voiceProvider != null)
			{
				NewExamVoice ve = new NewExamVoice();
				ve.InjectVoiceSend(_voiceProvider);
				ve.InjectNavigator(_navigator);
				_navigator.InjectVoice(ve);
			}
		}

		public NewExamView View
		{
			get
			{
				return _view;
			}
		}

		public NewExamNavigator Navigator
		{
			get
			{
				return _navigator;
			}
		}

		public void ShowDialog()
		{
			System.Windows.Forms.DialogResult res = _view.ShowDialog();
			// OK and Yes record the calendar's selection. Any other result, such as Cancel, clears
			// the flag and stores DateTime.MinValue.
			switch(res)
			{
				case System.Windows.Forms.DialogResult.OK:
				case System.Windows.Forms.DialogResult.Yes:
				{
					_data.DateWasSelected = true;
					_data.SelectedDate = _view.GetSelectedDate();
					break;
				}
				default:
				{
					_data.DateWasSelected = false;
					_data.SelectedDate = DateTime.MinValue;
					break;
				}
			}
		}

		public void Close()
		{
			View.Close();
		}

	}
	#endregion
}
