using System.Web.Services;

namespace Rallato.BridaTo.BridaToTools.IdentBetaServices
{
	/// <summary>
	/// The beta server's "services2": the same service as the live one at another address.
	/// </summary>
	[WebServiceBinding(Name = "services2SoapBinding", Namespace = IdentLiveServices.services2Service.Services2Namespace)]
	public class services2Service : IdentLiveServices.services2Service
	{
		public services2Service()
		{
			this.Url = "https://betaservices.portal.example/services/services2";
		}
	}
}
