/*
 * Holds the default values for the exam-information fields as a named theme. The constructor
 * assigns each of the eighteen exam strings a starting value and marks the theme as
 * EThemeType.DefaultTheme with a fixed name. Every property is a plain get/set over its own field,
 * with no validation, so any string, including null, can be stored.
 */
namespace Rallato.Perio.Preferences
{
    using Rallato.Common.Interfaces.Settings;


    /// <summary>
    /// 
    /// </summary>
    public class ExamInfoTheme : Rallato.Common.Perio.Preferences.IExamInfoDataTheme
    {
        public ExamInfoTheme()
        {

            // Note and the three status and case-type fields start as empty strings rather than
            // null, so they can be appended or compared without a null check.
            note = "";
            periosStatus = "";
            patientStatus = "";
            caseType = "";
            // The clinical findings start with fixed words such as "None" or "Normal"; code that
            // compares against them must match the exact spelling and case.
            boneDefects = "None";
            bleeding = "None";
            contour = "Normal";
            stain = "None";
            calculus = "None";
            texture = "Stippled";
            papillae = "Scalloped";
            attachment = "Normal";
            plaque = "None";
            boneLoss = "None";
            // The underscores in these two values are part of the stored text and are kept exactly
            // as written.
            perioMargins = "Knife_Edged";
            perioColor = "Coral_Pink";
            suppuration = "None";
            sulcus = "None";

            // The type and name set here mark this as the built-in theme. Both can be replaced
            // through their setters without any check.
            themeType = EThemeType.DefaultTheme;
            themeName = "Pelnero Default Exam Information";
        }

        #region ITheme Members

        /// <summary>
        /// This field backs ThemeName and is filled by the constructor.
        /// </summary>
        private string themeName;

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



        /// <summary>
        /// This field backs ThemeType and starts as DefaultTheme.
        /// </summary>
        private EThemeType themeType;

        public Rallato.Common.Interfaces.Settings.EThemeType ThemeType
        {
            get
            {
                return themeType;
            }
            set
            {
                themeType = value;
            }
        }

        #endregion

        #region IExamInfoDataTheme Members

        /// <summary>
        /// The note field is declared here, but its property, Note, comes at the end of the class.
        /// </summary>
        private string note;
        
        public string Sulcus
        {
            get
            {
                return sulcus;
            }
            set
            {
                sulcus = value;
            }
        }

        /// <summary>
        /// This field backs Sulcus and starts as "None".
        /// </summary>
        private string sulcus;
        
        public string Suppuration
        {
            get
            {
                return suppuration;
            }
            set
            {
                suppuration = value;
            }
        }

        private string suppuration;
        
        public string PerioColor
        {
            get
            {
                return perioColor;
            }
            set
            {
                perioColor = value;
            }
        }

        /// <summary>
        /// This field backs PerioColor and starts as "Coral_Pink".
        /// </summary>
        private string perioColor;
        
        public string PerioMargins
        {
            get
            {
                return perioMargins;
            }
            set
            {
                perioMargins = value;
            }
        }

        /// <summary>
        /// This field backs PerioMargins and starts as "Knife_Edged".
        /// </summary>
        private string perioMargins;
        
        public string BoneLoss
        {
            get
            {
                return boneLoss;
            }
            set
            {
                boneLoss = value;
            }
        }

        private string boneLoss;
        
        public string Plaque
        {
            get
            {
                return plaque;
            }
            set
            {
                plaque = value;
            }
        }

        private string plaque;
        
        public string Attachment
        {
            get
            {
                return attachment;
            }
            set
            {
                attachment = value;
            }
        }

        private string attachment;
        
        public string Papillae
        {
            get
            {
                return papillae;
            }
            set
            {
                papillae = value;
            }
        }

        /// <summary>
        /// This field backs Papillae and starts as "Scalloped".
        /// </summary>
        private string papillae;
        
        public string Texture
        {
            get
            {
                return texture;
            }
            set
            {
                texture = value;
            }
        }

        /// <summary>
        /// This field backs Texture and starts as "Stippled".
        /// </summary>
        private string texture;
        
        public string Calculus
        {
            get
            {
                return calculus;
            }
            set
            {
                calculus = value;
            }
        }

        private string calculus;
        
        public string Stain
        {
            get
            {
                return stain;
            }
            set
            {
                stain = value;
            }
        }

        private string stain;
        
        public string Contour
        {
            get
            {
                return contour;
            }
            set
            {
                contour = value;
            }
        }

        private string contour;
        
        public string Bleeding
        {
            get
            {
                return bleeding;
            }
            set
            {
                bleeding = value;
            }
        }

        private string bleeding;
        
        public string BoneDefects
        {
            get
            {
                return boneDefects;
            }
            set
            {
                boneDefects = value;
            }
        }

        private string boneDefects;
        

        public string CaseType
        {
            get
            {
                return caseType;
            }
            set
            {
                caseType = value;
            }
        }

        /// <summary>
        /// This field backs CaseType and starts empty.
        /// </summary>
        private string caseType;
        

        public string PatientStatus
        {
            get
            {
                return patientStatus;
            }
            set
            {
                patientStatus = value;
            }
        }

        private string patientStatus;
        

        public string PeriosStatus
        {
            get
            {
                return periosStatus;
            }
            set
            {
                periosStatus = value;
            }
        }

        /// <summary>
        /// This field backs PeriosStatus, which is a separate field from PatientStatus; both start
        /// empty.
        /// </summary>
        private string periosStatus;
        


        public string Note
        {
            get
            {
                return note;
            }
            set
            {
                note = value;
            }
        }

        #endregion


    }
}
