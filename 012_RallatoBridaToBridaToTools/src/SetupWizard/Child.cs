/*
 * Ten members numbered 0 (Start) through 9 (Finish) by declaration order; inserting one renumbers
 * every later member.
 */
using System.Windows.Forms;
using Rallato.BridaTo.BridaToTools.WebDownload;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
    public enum Child {
        Start,
        WebSync,
        Corr,
        PatUp,
        QuestUp,
        PatFin,
        RefUp,
        InsElig,
        InsTrack,
        Finish
    }
}
