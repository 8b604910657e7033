/*
 * Result codes for diverging a document; the last four names are aliases that share the values of
 * the earlier members.
 */
using System.Windows.Forms;

namespace Rallato.Document.CommonUtils.HelperForms
{
    public enum EDivergeDocumentResult : byte
    {
        Undefined = 0,
        SaveCanceled,
        SaveFailed,
        SavedAsNewDocument,
        SavedChangesForAll,
        GroupDiverge,
        /// <summary>
        /// Each alias maps onto an earlier member, so CancelDiverge equals SaveCanceled and so on.
        /// </summary>
        CancelDiverge = SaveCanceled,
        SaveChanges = SaveFailed,
        FamilyDiverge = SavedAsNewDocument,
        AllDiverge = SavedChangesForAll
    }
}
