using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace Rallato.BridaTo.BridaToTools.IdentLiveServices
{
    using System.Xml.Serialization;
    using System.Web.Services;

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void verifyAccountCompletedEventHandler(object sender, verifyAccountCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void uploadQuestionnairesCompletedEventHandler(object sender, uploadQuestionnairesCompletedEventArgs e);
}
