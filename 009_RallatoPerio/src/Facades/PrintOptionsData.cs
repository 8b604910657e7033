/*
 * Holds the print options a user can change, loaded from stored settings when constructed: web
 * address and email from the GENERAL section, and the preview, cover page, options-dialog and hide
 * flags from PERIO\\Print. Setters only change the in-memory values. Update hands the whole object
 * to the preferences' print options store, the only step in this class that passes the values on.
 * The same object serves three interfaces, so the flags the perio report adapters read through
 * PrintOptionData are these fields.
 */
using Rallato.Perio.Common;
using Rallato.Shared.Nondb;
using Rallato.Shared.Forms;
using Rallato.POAssist;	

namespace Rallato.Perio.Facades
{
	/// <summary>
	/// Summary description for PrintOptionsData.
	/// </summary>
	public class PrintOptionsData: IPrintOptionsData, IPrintPerioExamDataDetails, IPrintPerioOptionsDetails
	{
		
		#region Methods public

		#region Constructor

		public PrintOptionsData(IPreferences preferences)
		{
			m_WebAddress = RegFuncs.GetInfString("GENERAL", "webAddress", "");
			m_EMail = RegFuncs.GetInfString("GENERAL", "email", "");
            // Preview, cover page and displayPrintOptions are read with true as the last argument,
            // and the three hide flags below with false.
            this.m_PrintPreview = RegFuncs.GetAppSettingsBool("PERIO\\Print", "preview", true);
			this.m_CoverPage = RegFuncs.GetAppSettingsBool("PERIO\\Print", "coverpage", true);

            this.m_DisplayPrintOptions = RegFuncs.GetAppSettingsBool("PERIO\\Print", "displayPrintOptions", true);
            this.m_HideSSN = RegFuncs.GetAppSettingsBool("PERIO\\Print", "hideSSN", false);
            this.m_HideChartNumber = RegFuncs.GetAppSettingsBool("PERIO\\Print", "hideChartNumber", false);
            this.m_HideBirthday = RegFuncs.GetAppSettingsBool("PERIO\\Print", "hideBirthday", false);
			// Kept for Update. A null preferences argument is accepted here and only fails when
			// Update dereferences it.
			_preferences = preferences;
		}
		#endregion

		public void SaveOptionsAndPrint()
		{
			
		}
		#endregion

		#region Access methods public

		#region IPrintOptionsData
		public bool PrintCoverPage 
		{
			get 
			{ 
				return m_CoverPage; 
			}
			set 
			{ 
				m_CoverPage = value; 
			} 
		}

		public string Email 
		{
			get 
			{ 
				return m_EMail; 
			}
			set 
			{ 
				m_EMail = value; 
			} 
		}
		
		public bool PrintPreview 
		{
			get 
			{ 
				return m_PrintPreview; 
			}
			set 
			{ 
				m_PrintPreview = value; 
			} 
		}
		
		public bool DisplayPrintOptions 
		{
			get 
			{ 
				return m_DisplayPrintOptions; 
			}
			set 
			{ 
				m_DisplayPrintOptions = value; 
			} 
		}
		#endregion
		#region IPrintPerioExamDataDetails
		public bool HideSSN 
		{
			get 
			{ 
				return m_HideSSN; 
			}
			set 
			{ 
				m_HideSSN = value; 
			} 
		}

		public bool HideChartNumber
		{
			get 
			{ 
				return m_HideChartNumber; 
			}
			set 
			{ 
				m_HideChartNumber = value; 
			} 
		}

		public bool HideBirthday
		{
			get 
			{ 
				return m_HideBirthday; 
			}
			set 
			{ 
				m_HideBirthday = value; 
			} 
		}

		/// <summary>
		/// Passes this object itself, so the store receives every field, including values that came
		/// from settings and were never changed.
		/// </summary>
		public void Update()
		{
			this.Preferences.PrintOptions.StorePrintDetails(this);
		}

		#endregion
		
		#region IPrintPerioOptionsDetails

		public string WebAddress
		{
			get
			{
				return m_WebAddress;
			}
			set
			{
				m_WebAddress = value;
			}
		}
		#endregion
		#endregion
        
		#region Fields private

		#region Access methods private
		private bool m_DisplayPrintOptions;

		private bool m_HideSSN;

		private bool m_HideChartNumber;

		private bool m_HideBirthday;

		private IPreferences _preferences;
		
		/// <summary>
		/// The constructor overwrites this field and the other initialised fields with the stored
		/// settings, so these initial values never survive construction.
		/// </summary>
		private string m_WebAddress = "www.dental-vendor.example";

		private string m_EMail = "";

		private bool m_CoverPage = true;

		private bool m_PrintPreview = true;
		#endregion

		#region Access properties private
		/// <summary>
		/// Private wrapper over _preferences, used by Update.
		/// </summary>
		private IPreferences Preferences
		{
			get
			{
				return _preferences;
			}
			set
			{
				_preferences = value;
			}
		}


		#endregion
		#endregion
    }
}
