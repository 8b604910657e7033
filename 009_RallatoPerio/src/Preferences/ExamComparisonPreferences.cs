/*
 * Holds the exam comparison display colors as sixteen Color fields, each given a default in the
 * constructor and exposed through a get/set property. Every property carries an XMLSingleNode
 * attribute naming the element the XML engine uses for it, and the class is marked Serializable
 * and tagged with the document name ECPrefsDoc. The properties store whatever Color they are
 * given, with no checks. VisualPreferencesProvider.GetColor and SetColor read and write these
 * values directly through the exam comparison preferences.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Perio.Common;
using Rallato.XMLEngine;
namespace Rallato.Perio.Preferences
{
    [Serializable, XMLDocument("ECPrefsDoc")]
    public class ExamComparisonPreferences: IExamComparisonPreferences, IGraphPreferences
    {
        /// <summary>
        /// Backing fields, one per color. The constructor sets them, and otherwise they are read
        /// and written only through the matching property below.
        /// </summary>
        private Color ec_FifthColor;
        private Color ec_FourthColor;
        private Color ec_ThirdColor;
        private Color ec_SecondColor;
        private Color ec_FirstColor;
        private Color ec_RedFlagColor;
        private Color ec_DataColor;
        private Color ec_DataLabelsColor;
        private Color ec_LabelsColor;
        private Color ec_ToothNumbersColor;
        private Color ec_GingivaLinesColor;
        private Color ec_CellBackgroundEndColor;
        private Color ec_CellBackgroundStartColor;
        private Color ec_BackgroundEndColor;
        private Color ec_BackgroundStartColor;
        private Color ec_MGJColor;

        //* Construction	
        public ExamComparisonPreferences()
        {
            // The three-argument FromArgb sets alpha to 255, so every default is fully opaque. A
            // new instance starts with these values until a property is assigned.
            this.ec_FifthColor = Color.FromArgb(222,81,116);
            this.ec_FourthColor = Color.FromArgb(165,175,0);
            this.ec_ThirdColor = Color.FromArgb(50,205,50);
            this.ec_SecondColor = Color.FromArgb(255,218,32);
            this.ec_FirstColor = Color.FromArgb(105,46,153);
            this.ec_RedFlagColor = Color.FromArgb(255,69,0);
            this.ec_DataColor = Color.FromArgb(255,255,255);
            this.ec_DataLabelsColor = Color.FromArgb(255,255,255);
            this.ec_LabelsColor = Color.FromArgb(75,174,235);
            this.ec_ToothNumbersColor = Color.FromArgb(75,174,235);
            this.ec_GingivaLinesColor = Color.FromArgb(0,0,0);
            this.ec_CellBackgroundEndColor = Color.FromArgb(51,63,101);
            this.ec_CellBackgroundStartColor = Color.FromArgb(94,116,191);
            this.ec_BackgroundEndColor = Color.FromArgb(11,23,64);
            this.ec_BackgroundStartColor = Color.FromArgb(38,59,135);
            this.ec_MGJColor = Color.FromArgb(75,174,235);
        }

        /// <summary>
        /// BackgroundStartColor, BackgroundEndColor and ToothNumbersColor carry no EC_ prefix. The
        /// provider reads these same names on the data entry and graphical chart preference
        /// objects, while the EC_ prefixed names exist only on this class.
        /// </summary>
        [XMLSingleNode("ecBackStartClr")]
        public Color BackgroundStartColor
        {
            get {return this.ec_BackgroundStartColor;}
            set{this.ec_BackgroundStartColor = value;}
        }
		[XMLSingleNode("ecBackEndClr")]
		public Color BackgroundEndColor
		{
			get{return this.ec_BackgroundEndColor;}
			set{this.ec_BackgroundEndColor = value;}
		}
		/// <summary>
		/// The cell background start and end colors form a pair, like the background start and end
		/// pair above. The provider exposes each color as its own ColorPreference value.
		/// </summary>
		[XMLSingleNode("ecCellBackStartClr")]
		public Color EC_CellBackgroundStartColor
		{
			get {return this.ec_CellBackgroundStartColor;}
			set{this.ec_CellBackgroundStartColor = value;}
		}
		[XMLSingleNode("ecCellBackEndClr")]
		public Color EC_CellBackgroundEndColor
		{
			get{return this.ec_CellBackgroundEndColor;}
			set{this.ec_CellBackgroundEndColor = value;}
		}
		[XMLSingleNode("ecGingivaLineClr")]
		public Color EC_GingivaLinesColor
		{
			get {return this.ec_GingivaLinesColor;}
			set{this.ec_GingivaLinesColor = value;}
		}
		[XMLSingleNode("ecToothNumberClr")]
		public Color ToothNumbersColor
		{
			get {return this.ec_ToothNumbersColor;}
			set{this.ec_ToothNumbersColor = value;}
		}
		[XMLSingleNode("ecLabelsClr")]
		public Color EC_LabelsColor
		{
			get{return this.ec_LabelsColor;}
			set{this.ec_LabelsColor = value;}
		}
		[XMLSingleNode("ecDataLabelClr")]
		public Color EC_DataLabelsColor
		{
			get {return this.ec_DataLabelsColor;}
			set{this.ec_DataLabelsColor = value;}
		}
		[XMLSingleNode("ecDataClr")]
		public Color EC_DataColor
		{
			get {return this.ec_DataColor;}
			set{this.ec_DataColor = value;}
		}
		[XMLSingleNode("ecRedFlagClr")]
		public Color EC_RedFlagColor
		{
			get{return this.ec_RedFlagColor;}
			set{this.ec_RedFlagColor = value;}
		}
        [XMLSingleNode("ecMGJClr")]
        public Color EC_MGJColor
        {
            get { return this.ec_MGJColor; }
            set { this.ec_MGJColor = value; }
        }
        /// <summary>
        /// The XML engine pairs this node string with EC_FirstColor, so the string is the element
        /// name written and read for that property. Changing it changes the stored element name.
        /// </summary>
        [XMLSingleNode("ecFisrtClr")]
		public Color EC_FirstColor
		{
			get{return this.ec_FirstColor;}
			set{this.ec_FirstColor = value;}
		}
		[XMLSingleNode("ecSecondClr")]
		public Color EC_SecondColor
		{
			get {return this.ec_SecondColor;}
			set{this.ec_SecondColor = value;}
		}
		[XMLSingleNode("ecThirdClr")]
		public Color EC_ThirdColor
		{
			get {return this.ec_ThirdColor;}
			set{this.ec_ThirdColor = value;}
		}
		[XMLSingleNode("ecFourthClr")]
		public Color EC_FourthColor
		{
			get {return this.ec_FourthColor;}
			set{this.ec_FourthColor = value;}
		}
		[XMLSingleNode("ecFifthClr")]
		public Color EC_FifthColor
		{
			get{return this.ec_FifthColor;}
			set{this.ec_FifthColor = value;}
		}
	}
}
