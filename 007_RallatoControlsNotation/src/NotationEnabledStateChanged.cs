/*
 * Declares the callback signature that receives a Notation control and its new enabled flag.
 */
using System.Windows.Forms;

namespace Rallato.Controls.Notation
{
    public delegate void NotationEnabledStateChanged(Notation control, bool enabled);
}
