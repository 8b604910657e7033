using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Rallato.CustomForms;
using Rallato.POAssist.Documents;
using Rallato.POAssist.Forms;
using Rallato.Document.Controls;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

using VintaSoft.TwainDotNet;
using VintaSoft.TwainDotNet.WinForms;

using Rallato.Common.Logger;
using Rallato.Common.Services;
using Rallato.POAssist.Documents.ImageManipulation;
using Rallato.Document.CommonUtils.Properties;
using Infragistics.Win.Misc;
using Rallato.Common.Images;

namespace Rallato.Document.CommonUtils.Controls
{
    /// <summary>
    /// The numbers are explicit and consecutive from 0, so a new template should take the next free
    /// number.
    /// </summary>
    internal enum EQuickScanTemplate
    {
        BlackAndWhiteText = 0,
        TextWithImage = 1,
        Image = 2,
        GSImage = 3,
        HRGSImage = 4
    }
    /// <summary>
    /// Receives the acquired images as a list of strings.
    /// </summary>
    public delegate void ImagesAcquiredHandler(List<string> acquiredImages);
}
