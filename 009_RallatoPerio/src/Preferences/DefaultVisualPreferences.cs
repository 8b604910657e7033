/*
 * Gives an IVisualPreferences whose data-entry preferences are a DefaultDataEntryPreferences
 * created on first read, and whose DataLineOffset is a stored integer. Every other property and
 * method, including the ITheme members, throws NotImplementedException. Callers that hold this
 * object through the interface can therefore use only those two properties.
 */
namespace Rallato.Perio.Preferences
{
	using System;
	using System.Drawing;

	using Rallato.Perio.Common;
    using Rallato.Common.Interfaces.Settings;

	/// <summary>
	/// Summary description for DefaultVisualPreferences. Placeholder preferences: only the
    /// data entry preferences are implemented, all other members throw NotImplementedException.
	/// </summary>
	public class DefaultVisualPreferences : IVisualPreferences
	{
		/// <summary>
		/// This stays null until DataEntryPrefs is first read or assigned.
		/// </summary>
		private DefaultDataEntryPreferences dataEntryPrefs;

		#region IVisualPreferences properties

		public IDataEntryPreferences DataEntryPrefs
		{
			get
			{
				// The instance is created lazily, so later reads return the same object and
				// changes made through it are kept.
				if (dataEntryPrefs == null)
					dataEntryPrefs = new DefaultDataEntryPreferences();
				return dataEntryPrefs;
			}
			set
			{
				// The value must be a DefaultDataEntryPreferences, or the cast throws
				// InvalidCastException. Null passes the cast, and the next read then creates a
				// fresh default.
				dataEntryPrefs = (DefaultDataEntryPreferences) value;
			}
		}

		public IGraphicalChartPreferences GraphicalChartPrefs
		{
			// Reading or writing this property throws, as do all the members that follow, except
			// DataLineOffset.
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public IExamComparisonPreferences ExamComparisonPrefs
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public int PaintTypes
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public bool GradientOnBackground
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}
		/// <summary>How far the data-entry numbers are moved down in the data view, in pixels.</summary>
		public int DataLineOffset
		{
			get { return m_DataLineOffset; }
			set { m_DataLineOffset = value; }
		}
		/// <summary>
		/// This field has no initializer, so the offset is 0 until it is set.
		/// </summary>
		private int m_DataLineOffset;


		public bool ShowGingivaLines
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public bool ShowLeftRightLegend
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public EToothSets ToothStyle
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public bool TeethPointSameDirection
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public bool HasProbingDepthRedFlagLimit
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public int ProbingDepthRedFlagLimit
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public bool ShowEntireMeasurementInRedFlagColor
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public bool HasClinicalAttachmentLevelRedFlagLimit
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public int ClinicalAttachmentLevelRedFlagLimit
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public int ExamComparisonMaxWindows
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public int ExamHistoryMaxWindows
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public Rallato.Perio.Common.IAppSettings AppSettings
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		#endregion

        /// <summary>
        /// Color lookups throw here, so colors are available only through DataEntryPrefs.
        /// </summary>
        public Color GetColor(ColorPreference whichColor)
        {
            throw new NotImplementedException();
        }

        public void SetColor(ColorPreference whichColor, Color color)
        {
            throw new NotImplementedException();
        }

        public bool GetShowPaintType(PaintType whichPaintType)
        {
            throw new NotImplementedException();
        }

        public void SetShowPaintType(PaintType whichPaintType, bool showIt)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Commit, BeginUpdate and EndUpdate all throw, so no update batching happens through this
        /// object.
        /// </summary>
        public void Commit()
        {
            throw new NotImplementedException();
        }

        public void BeginUpdate()
        {
            throw new NotImplementedException();
        }

        public void EndUpdate()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// No tooth-number conversion is available from this object; this call always throws.
        /// </summary>
        public string GetToothNum(int internalToothNum, UIToothNumberingSystem numberingSystem)
        {
            throw new NotImplementedException();
        }

        #region ITheme Members


        /// <summary>
        /// The ITheme members throw as well, so this object has no theme name or type to report.
        /// </summary>
        public string ThemeName
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public EThemeType ThemeType
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion
    }
}
