/*
 * Two selection modes with implicit values: Single 0, Multiple 1.
 */
using System;

namespace Rallato.Perio.Engine2D
{
    public enum ToothControlSelectionType
    {
        Single,
        Multiple
    }
}
