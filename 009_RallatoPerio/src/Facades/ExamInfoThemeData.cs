/*
 * Holds an exam's theme data: a theme name, a case-type selection, notes, two lists of status
 * selections and a theme type, each exposed through a get/set property for the interfaces the
 * class implements. The constructor gives every member except the name a starting value. A new
 * instance therefore has non-null notes and lists, a case-type selection of -1 and the Perio theme
 * type, while the name stays null until set.
 */
using System;
using System.Collections;
using Rallato.Common.Interfaces.Settings;
using Rallato.Perio.Common;
using Rallato.Perio.Preferences;

namespace Rallato.Perio.Facades
{
	/// <summary>
	/// Summary description for ExamInfoThemeData.
	/// </summary>
	[Serializable]
	public class ExamInfoThemeData : IExamInfoThemeData, IExamInfoCommonData, ITheme
	{
		#region fields

		private string themeName;
		private int _caseTypeSel;
		private INotes notes;

		#endregion

		#region constructor

		public ExamInfoThemeData()
		{
			notes = new Notes();
			this.type = EThemeType.Perio;
			CaseTypeSel = -1;
			PerioStatusSelections = new ArrayList();
			PatientStatusSelections = new ArrayList();
		}

		#endregion constructor
		#region methods - interface

		#region setters/getters

		/// <summary>
		/// The setters store the caller's list reference as given, so later changes to that list
		/// show through this object.
		/// </summary>
		public ArrayList PatientStatusSelections
		{
			get 
			{			
				return _patientStatusSelections;
			}
			set 
			{
				_patientStatusSelections = value;
			}
		}

		public ArrayList PerioStatusSelections
		{
			get 
			{			
				return _perioStatusSelections;
			}
			set 
			{
				_perioStatusSelections = value;
			}
		}

		public int  CaseTypeSel
		{
			get 
			{			
				return _caseTypeSel;
			}
			set 
			{
				_caseTypeSel = value;
			}
		}

		public INotes Notes
		{
			get
			{
				return notes;
			}
			set
			{
				notes = value;
			}
		}

		public string ThemeName
		{
			get 
			{				
				return themeName;
			}
			set 
			{
				themeName = value;
			}
		}
		private ArrayList _perioStatusSelections;
		private ArrayList _patientStatusSelections;
		
		private EThemeType type;
		public EThemeType ThemeType
		{
			get{ return type;} 
			set{ type = value;}
		}
		#endregion setters/getters
		#endregion methods - interface
	}
}
