#region Usings

using System;
using System.Collections;
using System.Windows.Forms;

using BRIVINO.Interfaces.Voice;
using Rallato.XMLEngine;
using Rallato.Perio.Common;

#endregion

namespace Rallato.Perio.ChooseExam
{
	/// <summary>
	/// Wires the view, navigator and optional voice for one dialog kind, then turns the user's
	/// choice into Data.SelectedExamDates.
	/// </summary>
	public class ChooseExamDialog
	{
		#region Private members

		protected IChooseExamData       _data;
		protected ChooseExamView        _view;
		protected ChooseExamNavigator   _navigator;
		
		private ChooseExamDialogKind    _dlgKind;

		#endregion
		#region Enumerations

		/// <summary>
		/// An enumeration for the type of Choose Exam dialog we are displaying.
		/// </summary>
		public enum ChooseExamDialogKind
		{
			Open,
			Delete,
			SelectExams
		}

		#endregion
               
		#region Constructors and Destructors

		public ChooseExamDialog( IChooseExamData data, 
			IVoiceProvider voiceProvider, ChooseExamDialogKind dlgKind )
		{
            Data = data;
			_dlgKind = dlgKind;

			// Create and feed the MVN objects for this dialog
			View = new ChooseExamView( dlgKind );
			Navigator = new ChooseExamNavigator();
			Navigator.InjectView( View );
			if ( voiceProvider != null )
			{
				ChooseExamVoice voice = new ChooseExamVoice( dlgKind );
				voice.InjectVoiceSend( voiceProvider );
				voice.InjectNavigator( Navigator );
				Navigator.InjectVoice( voice );
			}
			View.InjectNavigator( Navigator );
			View.InjectDataSource( Data );
		}

		#endregion
    
		#region View

		public ChooseExamView View
		{
			get { return _view; }
			set { _view = value; }
		}

		#endregion
		#region Navigator

		public ChooseExamNavigator Navigator
		{
			get { return _navigator; }
			set { _navigator = value; }
		}

		#endregion
		#region Data

		public IChooseExamData Data
		{
			get { return _data;}
			set { _data = value; }
		}

		#endregion
		#region Other Public Methods

		/// <summary>
		/// Show the dialog in a MODAL state.
		/// </summary>
		/// <returns>A DialogResult indicating the user's intention.</returns>
		public DialogResult ShowDialog()
		{
			// List entries are turned back into dates with DateTime.Parse under the current
			// culture. Their text must therefore be in a form that culture can parse.
			DialogResult result = View.ShowDialog();
			if ( result == DialogResult.OK )
			{
				ArrayList exams = new ArrayList();	
				if ( _dlgKind == ChooseExamDialogKind.SelectExams )
				{
					// In select mode the checked items must be strings. If nothing is checked, an
					// empty list is stored.
					foreach ( object exam in ( (object)View.ExamsListBox as CheckedListBox ).CheckedItems )
					{
						exams.Add( DateTime.Parse( exam as string ) );
					}
				}
				else
				{
					// Open and Delete need a selected item when OK is returned. A null
					// SelectedItem would throw here.
					exams.Add( DateTime.Parse( View.ExamsListBox.SelectedItem.ToString() ) );
				}
				Data.SelectedExamDates = exams;
			}
			else
			{
				// Any result other than OK empties the existing list in place, so
				// SelectedExamDates must not be null.
				Data.SelectedExamDates.Clear();
			}
			return result;
		}

		#endregion
		#region Static Public Methods

		/// <summary> 
		/// Based upon the kind of dialog, return an appropriate OK button name.
		/// Call this function when you need to set the OK button name based upon
		/// the chooseExamDialogKindparameter, which is an ENUM.
		/// </summary>
		public static string OKButtonName( ChooseExamDialogKind dlgKind )
		{
			if ( dlgKind == ChooseExamDialogKind.Open)
			{
				// The ampersand makes the following letter the button's access key.
				return "&Open";
			}
			else if ( dlgKind == ChooseExamDialogKind.Delete)
			{
				return "&Delete";
			}
			else if ( dlgKind == ChooseExamDialogKind.SelectExams)
			{
				return "&OK";
			}
			else
			{
				// Reached only for a value cast into the enum that none of its members cover.
				throw new Exception("Invalid ChooseExamDialogKind given to OKButtonName()");
			}
		}

		/// <summary> 
		/// Based upon the kind of dialog, return an appropriate title bar string.
		/// Call this function when you need to set the title text based upon
		/// the chooseExamDialogKindparameter, which is an ENUM.
		/// </summary>
		public static string TitleBarText( ChooseExamDialogKind dlgKind )
		{
			if ( dlgKind == ChooseExamDialogKind.Open )
			{
				return "Open Exam";
			}
			else if ( dlgKind == ChooseExamDialogKind.Delete )
			{
				return "Delete Exam";
			}
			else if ( dlgKind == ChooseExamDialogKind.SelectExams )
			{
				return "Select Exams";
			}
			else
			{
				throw new Exception("Invalid ChooseExamDialogKind given to TitleBarText()");
			}
		}

		#endregion
	}
}
