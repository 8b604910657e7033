/*
 * Enums used by the document settings: a flag set reporting which settings changed, the zoom
 * preview modes, the image export formats, and the choices for lowering image resolution.
 */
using System;
using System.Drawing.Printing;

namespace Rallato.Document.CommonUtils.Settings
{
    #region Enums
    /// <summary>
    /// Each change has its own bit, so several changes can be combined and tested at once; for
    /// example, color plus zoom gives 2 | 4 = 6.
    /// </summary>
    [Flags]
    public enum EDCSettingChangedItem : byte
    {
        NoChange = 0,
        PrinterSettingChanged = 1,
        DisplayColorChanged = 2,
        DisplayZoomChanged = 4,
        DisplaySortOrderChanged = 8,
        DocumentPathChanged = 16,
        ImageExportChanged = 32,
        ImageCompressionChanged = 64,
        /// <summary>
        /// These two names are aliases of single bits above and add no new flags.
        /// </summary>
        SortOrder = DisplaySortOrderChanged,
        EDCSCI_ColorChanged = DisplayColorChanged
    }
    public enum EZoomPreviewType
    {
        None,
        Percent,
        WholeDocument,
        DocumentWidth,
        DocumentHeight
    }
    public enum EImageExportFormat
    {
        Invalid,
        Png,
        JPeg,
        Bmp,
        Tiff
    }
    public enum EDowngrageImageResolution
    {
        Invalid,
        Ask,
        DowngradeImage,
        DoNotDowngrade,
        /// <summary>
        /// Same value as DowngradeImage, so either name selects the downgrade choice.
        /// </summary>
        Normal_150_DPI = DowngradeImage
    }

    #endregion
}
