/*
 * Gives the data-entry and graph preferences their starting colors through field initializers and
 * plain get/set properties. Two read-only colors are derived on every read: the old-exam data
 * color and the old-exam red-flag color. Each is the matching current color with its brightness
 * divided by 1.625, rebuilt through ColorConverter.ColorFromAhsb, so it follows whatever value
 * that color is later set to.
 */
namespace Rallato.Perio.Preferences
{
    using System.Drawing;

    using Rallato.Perio.Common;

    /// <summary>
    ///  Summary description for DefaultDataEntryPreferences.
    /// </summary>
    public class DefaultDataEntryPreferences : IDataEntryPreferences, IGraphPreferences
    {
        #region members

        private Color _BackgroundStartColor = Color.FromArgb(39, 57, 133);
        private Color _BackgroundEndColor = Color.FromArgb(12, 25, 68);
        private Color _DE_DataBackgroundStartColor = Color.White;
        private Color _DE_DataBackgroundEndColor = Color.Gray;
        private Color _ToothNumbersColor = Color.FromArgb(74, 176, 238);
        private Color _DE_DataLabelColor = Color.FromArgb(74, 176, 238);
        private Color _DE_DataColor = Color.White;
        private Color _DE_RedFlagColor = Color.Red;
        private Color _DE_SelectedDataColor = Color.Black;
        private Color _DE_SelectedFocusColor = Color.Gray;

        #endregion // members

        #region properties


        public Color BackgroundStartColor
        {
            get { return _BackgroundStartColor; }
            set { _BackgroundStartColor = value; }
        }


        public Color BackgroundEndColor
        {
            get { return _BackgroundEndColor; }
            set { _BackgroundEndColor = value; }
        }


        public Color DE_DataBackgroundStartColor
        {
            get { return _DE_DataBackgroundStartColor; }
            set { _DE_DataBackgroundStartColor = value; }
        }


        public Color DE_DataBackgroundEndColor
        {
            get { return _DE_DataBackgroundEndColor; }
            set { _DE_DataBackgroundEndColor = value; }
        }


        public Color ToothNumbersColor
        {
            get { return _ToothNumbersColor; }
            set { _ToothNumbersColor = value; }
        }


        public Color DE_DataLabelColor
        {
            get { return _DE_DataLabelColor; }
            set { _DE_DataLabelColor = value; }
        }


        public Color DE_DataColor
        {
            get { return _DE_DataColor; }
            set { _DE_DataColor = value; }
        }


        public Color DE_DataFromOldExamColor
        {
            get
            {
                // GetBrightness on White returns 1, which divides to about 0.615. With zero
                // saturation, ColorFromAhsb then returns grey (157, 157, 157).
                Color refPreferenceColor = DE_DataColor;
                float brightness = refPreferenceColor.GetBrightness();
                brightness /= 1.625f;
                // Alpha, hue and saturation pass through unchanged; only brightness is reduced.
                return ColorConverter.ColorFromAhsb(refPreferenceColor.A,
                    refPreferenceColor.GetHue(), refPreferenceColor.GetSaturation(), brightness);
            }
        }


        public Color DE_RedFlagColor
        {
            get { return _DE_RedFlagColor; }
            set { _DE_RedFlagColor = value; }
        }


        public Color DE_RedFlagForOldExamColor
        {
            get
            {
                // Red has hue 0, saturation 1 and brightness 0.5, which becomes about 0.308. Then
                // fMax ≈ 0.615 and fMin = 0, which gives (157, 0, 0) with alpha 255.
                Color refPreferenceColor = DE_RedFlagColor;
                float brightness = refPreferenceColor.GetBrightness();
                brightness /= 1.625f;
                return ColorConverter.ColorFromAhsb(refPreferenceColor.A,
                    refPreferenceColor.GetHue(), refPreferenceColor.GetSaturation(), brightness);
            }
        }


        public Color DE_SelectedDataColor
        {
            get { return _DE_SelectedDataColor; }
            set { _DE_SelectedDataColor = value; }
        }


        public Color DE_SelectedFocusColor
        {
            get { return _DE_SelectedFocusColor; }
            set { _DE_SelectedFocusColor = value; }
        }

        #endregion // properties
    }
}
