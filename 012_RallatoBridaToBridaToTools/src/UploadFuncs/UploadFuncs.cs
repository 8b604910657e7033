/*
 * Declares five progress callback signatures sharing one shape: the count handled so far, then the
 * total count. A handler can derive a percentage from them, for example 30 of 120 gives 25.
 */
using System.Windows.Forms;
using System.Web.Services.Protocols;

namespace Rallato.BridaTo.BridaToTools.UploadFuncs
{
    public delegate void PatUploadProgressHandler(int a_patsSoFar, int a_TotalPats);
    public delegate void RefUploadProgressHandler(int a_refsSoFar, int a_TotalRefs);
    public delegate void ClaimUploadProgressHandler(int a_claimsSoFar, int a_TotalClaims);
    public delegate void CorrUploadProgressHandler(int a_corrsSoFar, int a_TotalCorrs);
    public delegate void EligUploadProgressHandler(int a_eligsSoFar, int a_TotalEligs);
}
