/*
 * Holds a prompt's control type and a list of string values; a single value can act as a default
 * or as a marker constant instead of a real choice.
 */
using System;
using System.Collections;

namespace Rallato.POAssist.CNSupport
{
	public class CNPromptControl
	{
		public const string			MULTISELECT_CONST			= "~~MulitSel~~";
		public const string			DEFAULT_TO_TODAY			= "~~Def2Today~~";

		private ArrayList			m_choiceValues				= new ArrayList();
		private EPromptControlTypes m_eType;

		public EPromptControlTypes Type
		{
			get { return m_eType; }
			set { m_eType = value; }
		}

		public string DefaultStringValue
		{
			get 
			{
				// A default exists only when exactly one value is held; zero or several values
				// give an empty string.
				if( m_choiceValues.Count == 1 )
				{
					return(string)m_choiceValues[0];
				}
				return String.Empty;
			}
		}

		public DateTime DefaultDateTime
		{
			get 
			{
				DateTime dt = DateTime.Today;
				// Falls back to today when there is not exactly one value, when that value is the
				// today marker, or when parsing it fails.
				if( (m_choiceValues.Count == 1) && ((string)m_choiceValues[0] != DEFAULT_TO_TODAY) )
				{
					try
					{
						dt = DateTime.Parse( (string)m_choiceValues[0] );
					}
					catch
					{
						Console.WriteLine( "Error Parsing defualt date." );
					}
				}
				return dt;
			}
		}

		public bool IsMultiSelect
		{
			get
			{
				if( m_choiceValues.Count == 1 && (string)m_choiceValues[0] == MULTISELECT_CONST )
				{
					return true;
				}
				return false;
			}
		}

		public string[] Values
		{
			get{ return (string[])m_choiceValues.ToArray( typeof(string)); }
			set
			{
				// Setting replaces all values, and null just clears them. Values set here get &
				// rewritten as and, while AddValue stores its argument unchanged.
				m_choiceValues.Clear();
				if( value != null )
				{
					foreach( string s in value )
					{
						m_choiceValues.Add( s.Replace( "&", "and" ) );
					}
				}
			}
		}
		
		public void AddValue( string newValue )
		{
			m_choiceValues.Add( newValue );
		}
	}
}
