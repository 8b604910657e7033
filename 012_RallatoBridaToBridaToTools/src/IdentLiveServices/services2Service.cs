/*
 * Calls the services2 SOAP operations synchronously. Each public method hands its arguments, in
 * declared order, to SoapHttpClientProtocol.Invoke, which reads the method's attributes to build a
 * wrapped request element named after the method in urn:services2, posts it to Url and
 * deserializes the reply. Element 0 of the array it returns is the result, cast to the method's
 * return type. A fault reply is thrown as a SoapException instead of being returned. Every
 * operation takes the account's username and password as its first two arguments.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rallato.BridaTo.BridaToTools.IdentLiveServices
{
	/// <summary>
	/// Client of the eCentral "services2" web service (document/literal, parameters unqualified,
	/// each result in a "method"Return element), written from IdentServices' calls.
	/// </summary>
	[WebServiceBinding(Name = "services2SoapBinding", Namespace = Services2Namespace)]
	public class services2Service : SoapHttpClientProtocol
	{
		/// <summary>
		/// A constant, so attributes can use it; the beta subclass's binding names the same
		/// namespace through it, keeping both clients' requests alike.
		/// </summary>
		public const string Services2Namespace = "urn:services2";

		public services2Service()
		{
			// The live endpoint; the beta subclass's constructor runs after this one and
			// overwrites Url, and a caller may still change Url before the first call.
			this.Url = "https://services.portal.example/services/services2";
		}

		/// <summary>
		/// The empty action string sends an empty SOAPAction header, so the operation is known only
		/// by the request's wrapper element.
		/// </summary>
		[SoapDocumentMethod("", RequestNamespace = Services2Namespace, ResponseNamespace = Services2Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("checkAvailableUpdatesReturn", Form = XmlSchemaForm.Unqualified)]
		public string checkAvailableUpdates([XmlElement(Form = XmlSchemaForm.Unqualified)] string username, [XmlElement(Form = XmlSchemaForm.Unqualified)] string password, [XmlElement(Form = XmlSchemaForm.Unqualified)] string software, [XmlElement(Form = XmlSchemaForm.Unqualified)] string version)
		{
			// The name given to Invoke must match this C# method's name, since Invoke finds the
			// serialization rules by it, and the object array must follow the parameter order.
			// Invoke returns the return value first and then any out values; these methods have
			// none, so only element 0 is read.
			return (string)this.Invoke("checkAvailableUpdates", new object[] { username, password, software, version })[0];
		}

		[SoapDocumentMethod("", RequestNamespace = Services2Namespace, ResponseNamespace = Services2Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("downloadPatientRequestedAccountInformationReturn", Form = XmlSchemaForm.Unqualified)]
		public string downloadPatientRequestedAccountInformation([XmlElement(Form = XmlSchemaForm.Unqualified)] string username, [XmlElement(Form = XmlSchemaForm.Unqualified)] string password)
		{
			// Like the other download operations, it sends only the sign-in pair and returns the
			// reply text unchanged, leaving its contents for the caller to parse.
			return (string)this.Invoke("downloadPatientRequestedAccountInformation", new object[] { username, password })[0];
		}

		[SoapDocumentMethod("", RequestNamespace = Services2Namespace, ResponseNamespace = Services2Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("downloadPaymentInformationReturn", Form = XmlSchemaForm.Unqualified)]
		public string downloadPaymentInformation([XmlElement(Form = XmlSchemaForm.Unqualified)] string username, [XmlElement(Form = XmlSchemaForm.Unqualified)] string password)
		{
			return (string)this.Invoke("downloadPaymentInformation", new object[] { username, password })[0];
		}

		[SoapDocumentMethod("", RequestNamespace = Services2Namespace, ResponseNamespace = Services2Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("downloadUpdatedPatientInformationReturn", Form = XmlSchemaForm.Unqualified)]
		public string downloadUpdatedPatientInformation([XmlElement(Form = XmlSchemaForm.Unqualified)] string username, [XmlElement(Form = XmlSchemaForm.Unqualified)] string password)
		{
			return (string)this.Invoke("downloadUpdatedPatientInformation", new object[] { username, password })[0];
		}

		[SoapDocumentMethod("", RequestNamespace = Services2Namespace, ResponseNamespace = Services2Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("verifyAccountReturn", Form = XmlSchemaForm.Unqualified)]
		public bool verifyAccount([XmlElement(Form = XmlSchemaForm.Unqualified)] string username, [XmlElement(Form = XmlSchemaForm.Unqualified)] string password)
		{
			// The reply's boolean element is deserialized to a boxed bool, which the cast unboxes.
			return (bool)this.Invoke("verifyAccount", new object[] { username, password })[0];
		}

		[SoapDocumentMethod("", RequestNamespace = Services2Namespace, ResponseNamespace = Services2Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("getCommTypesEnabledStatusReturn", Form = XmlSchemaForm.Unqualified)]
		public string getCommTypesEnabledStatus([XmlElement(Form = XmlSchemaForm.Unqualified)] string username, [XmlElement(Form = XmlSchemaForm.Unqualified)] string password)
		{
			return (string)this.Invoke("getCommTypesEnabledStatus", new object[] { username, password })[0];
		}

		[SoapDocumentMethod("", RequestNamespace = Services2Namespace, ResponseNamespace = Services2Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("setCommTypesEnabledStatusReturn", Form = XmlSchemaForm.Unqualified)]
		public bool setCommTypesEnabledStatus([XmlElement(Form = XmlSchemaForm.Unqualified)] string username, [XmlElement(Form = XmlSchemaForm.Unqualified)] string password, [XmlElement(Form = XmlSchemaForm.Unqualified)] string xml)
		{
			// The xml argument travels as an ordinary string element, so the serializer escapes
			// its markup as text rather than embedding it.
			return (bool)this.Invoke("setCommTypesEnabledStatus", new object[] { username, password, xml })[0];
		}

		[SoapDocumentMethod("", RequestNamespace = Services2Namespace, ResponseNamespace = Services2Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("getConfirmedAppointmentsReturn", Form = XmlSchemaForm.Unqualified)]
		public string getConfirmedAppointments([XmlElement(Form = XmlSchemaForm.Unqualified)] string username, [XmlElement(Form = XmlSchemaForm.Unqualified)] string password)
		{
			return (string)this.Invoke("getConfirmedAppointments", new object[] { username, password })[0];
		}

		/// <summary>
		/// The base64Binary data type makes the serializer decode the reply element's text into
		/// bytes.
		/// </summary>
		[SoapDocumentMethod("", RequestNamespace = Services2Namespace, ResponseNamespace = Services2Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("downloadQuestionnaireResponseSetsReturn", Form = XmlSchemaForm.Unqualified, DataType = "base64Binary")]
		public byte[] downloadQuestionnaireResponseSets([XmlElement(Form = XmlSchemaForm.Unqualified)] string username, [XmlElement(Form = XmlSchemaForm.Unqualified)] string password)
		{
			return (byte[])this.Invoke("downloadQuestionnaireResponseSets", new object[] { username, password })[0];
		}

		/// <summary>
		/// The questionnaire bytes go out as base64 text in their own element, after the two
		/// sign-in values.
		/// </summary>
		[SoapDocumentMethod("", RequestNamespace = Services2Namespace, ResponseNamespace = Services2Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: XmlElement("uploadQuestionnairesReturn", Form = XmlSchemaForm.Unqualified)]
		public bool uploadQuestionnaires([XmlElement(Form = XmlSchemaForm.Unqualified)] string username, [XmlElement(Form = XmlSchemaForm.Unqualified)] string password, [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "base64Binary")] byte[] questionnaires)
		{
			return (bool)this.Invoke("uploadQuestionnaires", new object[] { username, password, questionnaires })[0];
		}
	}
}
