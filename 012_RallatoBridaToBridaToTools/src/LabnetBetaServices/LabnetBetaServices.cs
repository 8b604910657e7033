using System.Web.Services;
using System.Web.Services.Protocols;
namespace Rallato.BridaTo.BridaToTools.LabnetBetaServices
{
    using System.Xml.Serialization;
    using System.Web.Services;

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void getRegisteredLabListCompletedEventHandler(object sender, getRegisteredLabListCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void uploadLabCaseCompletedEventHandler(object sender, uploadLabCaseCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void casePickupRequestCompletedEventHandler(object sender, casePickupRequestCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void getLabCaseUploadResponsesCompletedEventHandler(object sender, getLabCaseUploadResponsesCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void getLabInfoCompletedEventHandler(object sender, getLabInfoCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void updateLabCaseStatusCompletedEventHandler(object sender, updateLabCaseStatusCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void getAccountBalanceCompletedEventHandler(object sender, getAccountBalanceCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void makePaymentCompletedEventHandler(object sender, makePaymentCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void cancelLabCaseCompletedEventHandler(object sender, cancelLabCaseCompletedEventArgs e);
}
