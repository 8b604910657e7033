/*
 * Defines small internal enums for the notation control's ink tools: which tool was chosen before,
 * the pen tip shape, and fixed pen and eraser sizes.
 */
#region --[Using directives]-------------------------------------------
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Microsoft.Ink;

using Rallato.Shared.Nondb;
using Rallato.Controls;
using Rallato.Customizer;

using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using System.Drawing.Printing;
#endregion

namespace Rallato.Controls.Notation
{
    internal enum PreviouslySelectedOption
    {
        penSelected         = 0,
        highlightSelected   = 1,
        eraserSelected      = 2
    }

    internal enum InkPenTip
    {
        IPT_BALL        = 0,    // circular tip.
        IPT_RECTANGLE   = 1     // rectangular tip.
    }

    /// <summary>
    /// Each member has an explicit numeric value, so casting it to int gives that size directly.
    /// </summary>
    internal enum PenSize
    {
        penSizeFine     = 5,
        penSizeMedium   = 30,
        penSizeThick    = 55,
        penSizeMarker   = 150
    }

    /// <summary>
    /// The widths rise in steps of fifty, from small to large.
    /// </summary>
    internal enum EraserWidths
    {
        eraserSizeSmall   = 50,
        eraserSizeMedium  = 100,
        eraserSizeLarge   = 150,
    }
}
