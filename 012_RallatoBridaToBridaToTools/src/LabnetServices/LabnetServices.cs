/*
 * Forwards lab web-service calls to one of two generated SOAP client proxies, chosen once in the
 * constructor from a private-profile setting. Each public method passes its arguments unchanged to
 * whichever proxy is active and returns the service's string reply. Any exception raised by the
 * service call is caught, and its message is returned in place of the reply, so callers get error
 * text and normal results through the same string. The constructor also installs a certificate
 * policy on the static ServicePointManager, which governs later HTTPS requests in the app domain.
 * uploadLabCase first reads an optional local file into a byte array to send with the case XML.
 */
using System;
using Rallato.BizRules;
using System.Web.Services.Protocols;
using System.Net;
using System.IO;

namespace Rallato.BridaTo.BridaToTools.LabnetServices
{
	public class LabnetServices : ILabnetServicesClass
	{
		/// <summary>
		/// Only one of the two proxies is ever created; the flag below chooses which one every
		/// method calls, and the other stays null.
		/// </summary>
		LabnetBetaServices.IdentPelneroService m_BetaServices = null;
		LabnetLiveServices.IdentPelneroService m_LiveServices = null;
		bool m_bUseLiveServices = false;

		public LabnetServices()
		{
			string urlval = RegFuncs.GetPrivateProfileEntry("Ident", "LabcaseWebServiceURL", "Live");

			// ServicePointManager.CertificatePolicy is static, so each construction replaces the
			// policy for the whole app domain, not just for these proxies.
			ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();

			// Matching ignores case: "live" selects the live proxy, "beta" or "staging" selects
			// the beta proxy with its built-in endpoint, and any other value falls to default.
			switch (urlval.ToUpper())
			{
				case "LIVE":
					m_bUseLiveServices = true;
					m_LiveServices = new LabnetLiveServices.IdentPelneroService();
					break;
				case "BETA":
				case "STAGING":
					m_bUseLiveServices = false;
					m_BetaServices = new LabnetBetaServices.IdentPelneroService();
					break;
				default:
					m_bUseLiveServices = false;
					m_BetaServices = new LabnetBetaServices.IdentPelneroService();

					// Any unrecognised setting, such as a full endpoint address, is used directly
					// as the beta proxy's URL.
					m_BetaServices.Url = urlval;
					break;
			}
		}

		public string getAccountBalance(string a_username, string a_password, string a_labnetUsername,
			string a_labnetPassword, string a_labId)
		{
			string retValue = "";
			try
			{
				if (m_bUseLiveServices)
				{
					retValue = m_LiveServices.getAccountBalance(a_username, a_password, a_labnetUsername, a_labnetPassword, a_labId);
				}
				else
				{
					retValue = m_BetaServices.getAccountBalance(a_username, a_password, a_labnetUsername, a_labnetPassword, a_labId);
				}
			}
			catch (System.Exception ex)
			{
				// The exception text is returned as if it were the service reply, so failures are
				// not signalled by a thrown exception.
				return ex.Message;
			}
			return retValue;
		}
		public string getRegisteredLabList(string a_username,
			string a_password)
		{
			string retValue = "";
			try
			{
				if (m_bUseLiveServices)
				{
					retValue = m_LiveServices.getRegisteredLabList(a_username, a_password);
				}
				else
				{
					retValue = m_BetaServices.getRegisteredLabList(a_username, a_password);
				}
			}
			catch (System.Exception ex)
			{
				return ex.Message;
			}
			return retValue;
		}
		/// <summary>
		/// The amount is passed as a float straight to the service, with no rounding or range check
		/// here.
		/// </summary>
		public string makePayment(string a_username, string a_password, string a_labnetUsername, string a_labnetPassword,
			string a_labId, float a_paymentAmount)
		{
			string retValue = "";
			try
			{
				if (m_bUseLiveServices)
				{
					retValue = m_LiveServices.makePayment(a_username, a_password, a_labnetUsername, a_labnetPassword, a_labId, a_paymentAmount);
				}
				else
				{
					retValue = m_BetaServices.makePayment(a_username, a_password, a_labnetUsername, a_labnetPassword, a_labId, a_paymentAmount);
				}
			}
			catch (System.Exception ex)
			{
				return ex.Message;
			}
			return retValue;
		}

		public string uploadLabCase(string a_username, string a_password, string a_labnetUsername, string a_labnetPassword,
			string a_labId, string a_labCaseXML, string a_filename)
		{
			string retValue = "";
			byte[] byteArr = null;
			// An empty filename means no attachment, so byteArr stays null and null is sent. The
			// file is read outside the try, so I/O errors reach the caller as exceptions rather
			// than as returned text.
			if (a_filename != "")
			{
				FileStream  stream = new FileStream(a_filename, FileMode.Open, FileAccess.Read);
				BinaryReader reader = new BinaryReader( stream );
				reader.BaseStream.Seek( 0, SeekOrigin.Begin );
				long lFileSize = reader.BaseStream.Length;
				// Convert.ToInt32 throws OverflowException for a file larger than int.MaxValue
				// bytes, before any service call is made.
				int iFileSize = Convert.ToInt32(lFileSize);
				byteArr = reader.ReadBytes(iFileSize);
				// Closing the BinaryReader also closes the FileStream beneath it.
				reader.Close();
			}
			try
			{
				if (m_bUseLiveServices)
				{
					retValue = m_LiveServices.uploadLabCase(a_username, a_password, a_labnetUsername, a_labnetPassword, a_labId,
						a_labCaseXML, byteArr);
				}
				else
				{
					retValue = m_BetaServices.uploadLabCase(a_username, a_password, a_labnetUsername, a_labnetPassword, a_labId,
						a_labCaseXML, byteArr);
				}
			}
			catch (System.Exception ex)
			{
				return ex.Message;
			}
			return retValue;
		}

		public string casePickupRequest(string a_username, string a_password, string a_labnetUsername, string a_labnetPassword,
			string a_labId, string a_notes)
		{
			string retValue = "";
			try
			{
				if (m_bUseLiveServices)
				{
					retValue = m_LiveServices.casePickupRequest(a_username, a_password, a_labnetUsername, a_labnetPassword, a_labId, a_notes);
				}
				else
				{
					retValue = m_BetaServices.casePickupRequest(a_username, a_password, a_labnetUsername, a_labnetPassword, a_labId, a_notes);
				}
			}
			catch (System.Exception ex)
			{
				return ex.Message;
			}
			return retValue;
		}
		public string getLabCaseUploadResponses(string a_username, string a_password)
		{
			string retValue = "";
			try
			{
				if (m_bUseLiveServices)
				{
					retValue = m_LiveServices.getLabCaseUploadResponses(a_username, a_password);
				}
				else
				{
					retValue = m_BetaServices.getLabCaseUploadResponses(a_username, a_password);
				}
			}
			catch (System.Exception ex)
			{
				return ex.Message;
			}
			return retValue;
		}

		public string getLabInfo(string a_username, string a_password, string a_labnetUsername, string a_labnetPassword,
			string a_labId)
		{
			string retValue = "";
			try
			{
				if (m_bUseLiveServices)
				{
					retValue = m_LiveServices.getLabInfo(a_username, a_password, a_labnetUsername, a_labnetPassword, a_labId);
				}
				else
				{
					retValue = m_BetaServices.getLabInfo(a_username, a_password, a_labnetUsername, a_labnetPassword, a_labId);
				}
			}
			catch (System.Exception ex)
			{
				return ex.Message;
			}
			return retValue;
		}


		/// <summary>
		/// a_logId is the only integer identifier in these calls; it is forwarded with the case id
		/// to the cancel operation.
		/// </summary>
		public string cancelLabCase(string a_username, string a_password, string a_labnetUsername,
			string a_labnetPassword, string a_labId, string a_caseId, int a_logId)
		{
			string retValue = "";
			try
			{
				if (m_bUseLiveServices)
				{
					retValue = m_LiveServices.cancelLabCase(a_username, a_password, a_labnetUsername, a_labnetPassword,
						a_labId, a_caseId, a_logId);
				}
				else
				{
					retValue = m_BetaServices.cancelLabCase(a_username, a_password, a_labnetUsername, a_labnetPassword,
						a_labId, a_caseId, a_logId);
				}
			}
			catch (System.Exception ex)
			{
				return ex.Message;
			}
			return retValue;
		}


	}

	/// <summary>
	/// The platform calls CheckValidationResult for each server certificate; a false result makes
	/// the request fail with a trust error.
	/// </summary>
	class AcceptAllCertificatePolicy : ICertificatePolicy
	{
		public AcceptAllCertificatePolicy()
		{
		}

		public bool CheckValidationResult(ServicePoint sPoint,
			System.Security.Cryptography.X509Certificates.X509Certificate cert,
			WebRequest wRequest, int certProb)
		{
			// Accept only certificates that passed the platform's validation
			return certProb == 0;
		}
	}
}
