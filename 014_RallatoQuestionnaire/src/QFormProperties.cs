/*
 * Exposes the questionnaire web address, email and style as properties that read and write keys in
 * the "General" section through RegFuncs on each get and set, so no value is held in the object
 * itself.
 */
using Rallato.Shared.Nondb;

namespace Rallato.Questionnaire
{
    public class QFormProperties
    {
        private static readonly string SECTION_STR = "General";
        private static readonly string WEBSITE_KEY = "webAddress";
        private static readonly string EMAIL_KEY = "email";
        private static readonly string STYLE_KEY = "questionnaire_style";

        public string WebAddress
        {
            get { return RegFuncs.GetInfString(SECTION_STR, WEBSITE_KEY, "");  }
            set { RegFuncs.WriteInfString(SECTION_STR, WEBSITE_KEY, value); }
        }

        public string Email
        {
            get { return RegFuncs.GetInfString(SECTION_STR, EMAIL_KEY, ""); }
            set { RegFuncs.WriteInfString(SECTION_STR, EMAIL_KEY, value); }
        }

        public string Style
        {
            // Unlike the web address and email keys, an absent style key falls back to "Default"
            // instead of an empty string.
            get { return RegFuncs.GetInfString(SECTION_STR, STYLE_KEY, "Default"); }
            set { RegFuncs.WriteInfString(SECTION_STR, STYLE_KEY, value); }
        }
    }
}
