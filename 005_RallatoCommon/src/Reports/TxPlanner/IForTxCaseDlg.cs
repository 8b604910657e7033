/*
 * Tells the dialog whether its snapshot checkbox is shown and enabled.
 */
namespace Rallato.Common.Reports.TxPlanner
{
    public interface IForTxCaseDlg
    {
        bool ShowSnapshotCheckbox { get; }
        bool EnableSnapshotCheckbox { get; }
    }
}
