/*
 * Central access point for the document-center preferences, persisted through RegFuncs under the
 * "DocCenter" section key. DCSettingsManager is static and holds the single DCPrinterSettings and
 * DCZoomSettings instances created by its static constructor. Most properties read storage on
 * every get, falling back to a default. Their setters write only when the new value differs from
 * the current one, then raise DCSettingsChangedEvent with an item naming the group that changed.
 * DateSortOrder caches its value, DocumentsRootPath and ImageCompression delegate to
 * GenericDocumentSettings, and DisplayZedFileName, DowngrageImageResolution and UseIfNone write
 * without raising the event.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Rallato.Common.Documents;
using Rallato.Shared.Nondb;
using Rallato.POAssist.Documents;

namespace Rallato.Document.CommonUtils.Settings
{
	/// <summary>
	/// Summary description for DCSettingsManager.
	/// </summary>
	public static class DCSettingsManager
	{
		public delegate void DCSettingChanged(EDCSettingChangedItem changedItem);
		/// <summary>
		/// Raised from OnSettingChanged; handlers run synchronously inside the setter that caused
		/// the change.
		/// </summary>
		public static event DCSettingChanged DCSettingsChangedEvent;
		
		
		/// <summary>
		/// Shared by all callers; created once in the static constructor, before any member of the
		/// class is first used.
		/// </summary>
		private static DCPrinterSettings m_printer; 
		private static DCZoomSettings m_zoom;
		/// <summary>
		/// Internal so the printer and zoom classes store their keys in the same section.
		/// </summary>
		internal const string DOC_CENTER_SETTINGS_KEY = "DocCenter";

		/// <summary>
		/// None marks "not yet loaded", so DateSortOrder reads storage on first use.
		/// </summary>
		private static SortOrder m_sortOrder = SortOrder.None;
		
		#region Registry Keys Strings
		private const string TOPCOLOR_KEY = "TopGradientColor";
		private const string BOTTOMCOLOR_KEY = "BottomGradientColor";
		
		private const string SORTORDER_KEY = "SortOrder";
		private const string IMAGEEXPORT_KEY = "ImageExport";
		private const string SHOWZEDNAME_KEY ="ShowFileName";
		#endregion
		static DCSettingsManager()
		{
			m_printer = new DCPrinterSettings();
			m_zoom = new DCZoomSettings();
		}
		/// <summary>
		/// Does nothing when there are no subscribers.
		/// </summary>
		internal static void OnSettingChanged(EDCSettingChangedItem changedItem)
		{
			if(DCSettingsChangedEvent != null)
				 DCSettingsChangedEvent(changedItem);
		}
		public static DCPrinterSettings Printer
		{
			get {
				return m_printer;
			}
		}
		public static DCZoomSettings Zoom
		{
			get {
				return m_zoom;
			}
		}
		/// <summary>
		/// Stored as a short date string in the current culture, with no time. A missing value
		/// defaults to the short string of DateTime.MinValue, and a value that does not parse also
		/// returns MinValue. The setter writes unconditionally and raises no event.
		/// </summary>
		public static DateTime DisplayZedFileName
		{
			get {
				try {
					return DateTime.Parse(RegFuncs.GetAppSettingsString(DOC_CENTER_SETTINGS_KEY,SHOWZEDNAME_KEY,DateTime.MinValue.ToShortDateString()));
				}catch {
					return DateTime.MinValue;
				}
			}
			set {
				RegFuncs.WriteAppSettings(DOC_CENTER_SETTINGS_KEY,SHOWZEDNAME_KEY,value.ToShortDateString());
			}
		}

		private const string DOWNGRADERESOULTION = "AutoDownGrade";
		/// <summary>
		/// Stored as an integer, defaulting to Normal_150_DPI; the setter writes without a change
		/// check or event.
		/// </summary>
		public static EDowngrageImageResolution DowngrageImageResolution
		{
			get {
				return (EDowngrageImageResolution)(int) RegFuncs.GetAppSettingsInt(DOC_CENTER_SETTINGS_KEY, DOWNGRADERESOULTION, (uint)EDowngrageImageResolution.Normal_150_DPI);
			}
			set {
				RegFuncs.WriteAppSettings(DOC_CENTER_SETTINGS_KEY,DOWNGRADERESOULTION,value);
			}
		}
		/// <summary>
		/// Stored as the colour's ARGB bits in an unsigned integer. For example, Gray is
		/// 0xFF808080; cast back to int it is negative, and FromArgb rebuilds the same colour from
		/// those bits.
		/// </summary>
		public static Color DisplayColor_Top
		{
			get {
				return Color.FromArgb((int)RegFuncs.GetAppSettingsInt(DOC_CENTER_SETTINGS_KEY,TOPCOLOR_KEY,(uint)Color.Gray.ToArgb()));
			}
			set {
				if(value != DisplayColor_Top)
				{
					RegFuncs.WriteAppSettings(DOC_CENTER_SETTINGS_KEY,TOPCOLOR_KEY,(uint)value.ToArgb());
					OnSettingChanged(EDCSettingChangedItem.DisplayColorChanged);
				}
			}
		}
		public static Color DisplayColor_Bottom
		{
			get {
				return Color.FromArgb((int)RegFuncs.GetAppSettingsInt(DOC_CENTER_SETTINGS_KEY,BOTTOMCOLOR_KEY,(uint)Color.WhiteSmoke.ToArgb()));
			}
			set {
				if(value != DisplayColor_Bottom)
				{
					RegFuncs.WriteAppSettings(DOC_CENTER_SETTINGS_KEY,BOTTOMCOLOR_KEY,(uint)value.ToArgb());
					OnSettingChanged(EDCSettingChangedItem.DisplayColorChanged);
				}
			}
		}
		/// <summary>
		/// Loaded from storage on the first get (default Ascending) and served from the cache
		/// afterwards. If storage holds None, storage is read again on every get. The setter
		/// compares against the cache, not storage, and updates storage and cache together.
		/// </summary>
		public static SortOrder DateSortOrder
		{
			get {
				if (m_sortOrder == SortOrder.None)
				{
					m_sortOrder = (SortOrder) RegFuncs.GetAppSettingsInt(DOC_CENTER_SETTINGS_KEY,SORTORDER_KEY,(uint)SortOrder.Ascending);
				}
				return m_sortOrder;
			}
			set {
				if(value != m_sortOrder)
				{
					RegFuncs.WriteAppSettings(DOC_CENTER_SETTINGS_KEY,SORTORDER_KEY,(int) value);
					m_sortOrder = value;
					OnSettingChanged(EDCSettingChangedItem.DisplaySortOrderChanged);
				}
			}
		}
		
		/// <summary>
		/// Defaults to Tiff when nothing is stored.
		/// </summary>
		public static EImageExportFormat ExportImageFormat
		{
			get{
				return (EImageExportFormat)(int)RegFuncs.GetAppSettingsInt(DOC_CENTER_SETTINGS_KEY,IMAGEEXPORT_KEY,(uint)EImageExportFormat.Tiff);
			}
			set{
				if(value != ExportImageFormat)
				{
					RegFuncs.WriteAppSettings(DOC_CENTER_SETTINGS_KEY,IMAGEEXPORT_KEY,(uint)(int)value);
					OnSettingChanged(EDCSettingChangedItem.ImageExportChanged);	
				}
			}
		}

		/// <summary>
		/// Storage lives in GenericDocumentSettings; this wrapper only adds change detection and
		/// the DocumentPathChanged notification.
		/// </summary>
		public static String DocumentsRootPath
		{
			get {
				return GenericDocumentSettings.DocumentsRootPath;
			}
			set {
				if (value != DocumentsRootPath)
				{
					GenericDocumentSettings.DocumentsRootPath = value;
					OnSettingChanged(EDCSettingChangedItem.DocumentPathChanged);
				}
			}
		}
		public static Rallato.Common.Documents.EImageCompression ImageCompression
		{
			get {
				return GenericDocumentSettings.ImageCompression;
			}
			set {
				if (value != ImageCompression)
				{
					GenericDocumentSettings.ImageCompression = value;
					OnSettingChanged(EDCSettingChangedItem.ImageCompressionChanged);
				}
			}
		}
	}
	/// <summary>
	/// Printer preferences; the internal constructor means callers reach the single instance
	/// through DCSettingsManager.Printer.
	/// </summary>
	public class DCPrinterSettings
	{
		/// <summary>
		/// Sentinel meaning "use the system default printer"; ThirdPartyImagePrint turns it into an
		/// empty name.
		/// </summary>
		public const string DEFAULT_PRINTER_STRING = "<Default Printer>";
		#region Constants
		private const string PRINTERPAGELAYOUT_KEY = "PrinterPageSetup";
		private const string PRINTERFOOTER_KEY ="PrinterShowFooter";
		private const string PRINTERNAME_KEY ="DefaultPrinter";
		#endregion
		internal DCPrinterSettings()
		{
		}
		public EDCPrinterPageLayoutSettings PageLayoutSettings
		{
			get{
				// Defaults to Landscape; any change raises PrinterSettingChanged.
				return (EDCPrinterPageLayoutSettings) RegFuncs.GetAppSettingsInt(DCSettingsManager.DOC_CENTER_SETTINGS_KEY,PRINTERPAGELAYOUT_KEY,(uint)EDCPrinterPageLayoutSettings.Landscape);
			}
			set {
				if(PageLayoutSettings != value)
				{
					RegFuncs.WriteAppSettings(DCSettingsManager.DOC_CENTER_SETTINGS_KEY,PRINTERPAGELAYOUT_KEY,(int)value);
					DCSettingsManager.OnSettingChanged(EDCSettingChangedItem.PrinterSettingChanged);
				}
			}
		}
		public bool IncludeFooter
		{
			get{
				// Footers are on unless storage says otherwise.
				return RegFuncs.GetAppSettingsBool(DCSettingsManager.DOC_CENTER_SETTINGS_KEY,PRINTERFOOTER_KEY,true);
			}
			set {
				if(value != IncludeFooter)
				{
					RegFuncs.WriteAppSettings(DCSettingsManager.DOC_CENTER_SETTINGS_KEY,PRINTERFOOTER_KEY,value);
					DCSettingsManager.OnSettingChanged(EDCSettingChangedItem.PrinterSettingChanged);
				}
			}
		}
		public string DefaultPrinterName
		{
			get {
				// Returns the sentinel when no printer name has been saved.
				return RegFuncs.GetAppSettingsString(DCSettingsManager.DOC_CENTER_SETTINGS_KEY,PRINTERNAME_KEY,DEFAULT_PRINTER_STRING);
			}
			set {
				if(value != DefaultPrinterName)
				{
					RegFuncs.WriteAppSettings(DCSettingsManager.DOC_CENTER_SETTINGS_KEY,PRINTERNAME_KEY,value);
					DCSettingsManager.OnSettingChanged(EDCSettingChangedItem.PrinterSettingChanged);
				}
			}
		}
	}
	/// <summary>
	/// Zoom and preview preferences; changes raise DisplayZoomChanged, except for UseIfNone.
	/// </summary>
	public class DCZoomSettings
	{
		#region Registry Keys
		private const string VIEWFSCREEN_KEY = "VFOnDClick";
		

		private const string DEFZOOMPVIEW_KEY="DefPreViewZoom";
		private const string ZOOMFACTOR_KEY = "ZoomFactor";
		private const string DEFZOOM_IFNONE_KEY = "DefIfNone";
		#endregion
		
		internal DCZoomSettings()
		{
		}
		public bool ViewFullScreenOnDClick
		{
			get {
				return RegFuncs.GetAppSettingsBool(DCSettingsManager.DOC_CENTER_SETTINGS_KEY,VIEWFSCREEN_KEY,true);
			}
			set {
				if(ViewFullScreenOnDClick != value)
				{
					RegFuncs.WriteAppSettings(DCSettingsManager.DOC_CENTER_SETTINGS_KEY,VIEWFSCREEN_KEY,(bool)value);
					DCSettingsManager.OnSettingChanged(EDCSettingChangedItem.DisplayZoomChanged);
				}
			}
		}
		/// <summary>
		/// Has no try/catch, so a stored string that ZoomPreviewFactor.Parse rejects throws to the
		/// caller. The setter writes the value's string form without raising an event.
		/// </summary>
		internal ZoomPreviewFactor UseIfNone
		{
			get {
				return ZoomPreviewFactor.Parse(RegFuncs.GetAppSettingsString(DCSettingsManager.DOC_CENTER_SETTINGS_KEY,DEFZOOM_IFNONE_KEY,"Whole Document"));
			}
			set {
				if(UseIfNone != value)
				{
					RegFuncs.WriteAppSettings(DCSettingsManager.DOC_CENTER_SETTINGS_KEY,DEFZOOM_IFNONE_KEY, value.ToString());
				}
			}
		}
		/// <summary>
		/// A parse failure is logged to the console and gives a factor of type None, so this getter
		/// does not throw on bad stored text.
		/// </summary>
		public ZoomPreviewFactor ZoomPreviewDefault
		{
			get{
				try
				{
					return ZoomPreviewFactor.Parse(RegFuncs.GetAppSettingsString(DCSettingsManager.DOC_CENTER_SETTINGS_KEY,DEFZOOMPVIEW_KEY,"<None>"));
				}
				catch(Exception ex)
				{
					Console.WriteLine("Error parsing ZoomPreviewDefault : " + ex.Message);
				}
				return new ZoomPreviewFactor(EZoomPreviewType.None);
			}
			set{
				if(ZoomPreviewDefault != value)
				{
					RegFuncs.WriteAppSettings(DCSettingsManager.DOC_CENTER_SETTINGS_KEY,DEFZOOMPVIEW_KEY, value.ToString());
					DCSettingsManager.OnSettingChanged(EDCSettingChangedItem.DisplayZoomChanged);
				}
			}
		}
		public int ZoomFactor
		{
			get {
				// Defaults to 50 when nothing is stored.
				return (int)RegFuncs.GetAppSettingsInt(DCSettingsManager.DOC_CENTER_SETTINGS_KEY,ZOOMFACTOR_KEY,50);
			}
			set {
				if(ZoomFactor != value)
				{
					RegFuncs.WriteAppSettings(DCSettingsManager.DOC_CENTER_SETTINGS_KEY,ZOOMFACTOR_KEY, value);
					DCSettingsManager.OnSettingChanged(EDCSettingChangedItem.DisplayZoomChanged);
				}
			}
		}
	}
}
