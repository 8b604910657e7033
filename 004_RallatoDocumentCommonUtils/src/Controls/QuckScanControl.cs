/*
 * Lists the quick-scan template choices and the callback signature that receives the acquired
 * images as a list of strings.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Rallato.POAssist.Documents;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;


using Infragistics.Win.Misc;

namespace Rallato.Document.CommonUtils.Controls
{
    internal enum EQuickScanTemplate
    {
        BlackAndWhiteText = 0,
        TextWithImage = 1,
        Image = 2,
        GSImage = 3,
        HRGSImage = 4,
        /// <summary>
        /// Alias that shares value 1 with TextWithImage, so the two cannot be told apart at run
        /// time.
        /// </summary>
        ColorImage = TextWithImage
    }
    public delegate void ImagesAcquiredHandler(List<string> acquiredImages);
}
