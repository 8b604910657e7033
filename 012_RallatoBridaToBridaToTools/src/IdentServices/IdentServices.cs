/*
 * Routes calls to one of two web service proxy classes. The choice is made once in the constructor
 * from the Ident IdentWebServiceURL profile entry, and every operation method switches on it. The
 * constructor also installs a process-wide certificate policy for secure connections. The
 * string-returning methods return the exception message in place of data when a call throws, while
 * the bool and byte array methods fall back to false or null.
 */
using System;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Rallato.BridaTo.BridaToTools.IdentServices
{
   public class IdentServices
   {
      /// <summary>
      /// Only the proxy that matches activeBox is created and the other stays null, which is why
      /// every method switches on activeBox before touching either field.
      /// </summary>
      private Rallato.BridaTo.BridaToTools.IdentBetaServices.services2Service m_BetaServices;
      private Rallato.BridaTo.BridaToTools.IdentLiveServices.services2Service m_LiveServices;
      
      /// <summary>
      /// The constructor assigns only Live or Beta, so the switches below handle just those two
      /// values.
      /// </summary>
      private enum Box{QA,Dev,Beta,Live};
      private Box activeBox;

      public IdentServices()
      {
         string _activeBox = BizRules.RegFuncs.GetPrivateProfileEntry("Ident","IdentWebServiceURL","Live");
         // ServicePointManager.CertificatePolicy is a static setting, so this affects every web
         // request in the process, not only these proxies, and it is set again each time an
         // instance is built.
         System.Net.ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
         // The setting is matched without regard to case, so "live" selects the live proxy and
         // "Beta" selects the beta proxy.
         switch (_activeBox.ToUpper())
         {
            case "LIVE":
               activeBox = Box.Live;
               m_LiveServices = new Rallato.BridaTo.BridaToTools.IdentLiveServices.services2Service();
               break;
            case "BETA":
               activeBox = Box.Beta;
               m_BetaServices = new Rallato.BridaTo.BridaToTools.IdentBetaServices.services2Service();
               break;
            // Any other text, such as a full service address, becomes the beta proxy's Url, which
            // sends beta calls to that endpoint.
            default://if don't know use beta.
               activeBox = Box.Beta;
               m_BetaServices = new Rallato.BridaTo.BridaToTools.IdentBetaServices.services2Service();
               m_BetaServices.Url = _activeBox ;
               break;
         }
      }

      /// <summary>
      /// If the call throws, its message is returned as the result. If activeBox matched neither
      /// case, the empty string is returned.
      /// </summary>
      public string checkAvailableUpdates(string a_username, string a_password, string a_software, string a_version)
      {
          string _return = "";
          try
          {
              switch (activeBox)
              {
                  case Box.Live:
                      _return = m_LiveServices.checkAvailableUpdates(a_username, a_password, a_software, a_version);
                      break;
                  case Box.Beta:
                      _return = m_BetaServices.checkAvailableUpdates(a_username, a_password, a_software, a_version);
                      break;
              }
          }
          catch (Exception _ex)
          {
              return _ex.Message;
          }

          return _return;
      }
      /// <summary>
      /// Same pattern as checkAvailableUpdates, calling the service's
      /// downloadPatientRequestedAccountInformation.
      /// </summary>
      public string downloadPatientRequestAccountInformation(string a_username, string a_password)
      {
          string _return = "";
          try
          {
              switch (activeBox)
              {
                  case Box.Live:
                      _return = m_LiveServices.downloadPatientRequestedAccountInformation(a_username, a_password);
                      break;
                  case Box.Beta:
                      _return = m_BetaServices.downloadPatientRequestedAccountInformation(a_username, a_password);
                      break;
              }
          }
          catch (Exception _ex)
          {
              return _ex.Message;
          }
          return _return;
      }
      /// <summary>
      /// Same pattern as checkAvailableUpdates: an exception message comes back in place of payment
      /// data.
      /// </summary>
      public string downloadPaymentInformation(string a_username, string a_password)
      {
          string _return = "";
          try
          {
              switch (activeBox)
              {
                  case Box.Live:
                      _return = m_LiveServices.downloadPaymentInformation(a_username, a_password);
                      break;
                  case Box.Beta:
                      _return = m_BetaServices.downloadPaymentInformation(a_username, a_password);
                      break;
              }
          }
          catch (Exception _ex)
          {
              return _ex.Message;
          }
          return _return;
      }
      /// <summary>
      /// Same pattern as checkAvailableUpdates, calling downloadUpdatedPatientInformation.
      /// </summary>
      public string downloadUpdatedPatientInformation(string a_username, string a_password)
      {
          string _return = "";
          try
          {
              switch (activeBox)
              {
                  case Box.Live:
                      _return = m_LiveServices.downloadUpdatedPatientInformation(a_username, a_password);
                      break;
                  case Box.Beta:
                      _return = m_BetaServices.downloadUpdatedPatientInformation(a_username, a_password);
                      break;
              }
          }
          catch (Exception _ex)
          {
              return _ex.Message;
          }
          return _return;
      }

      /// <summary>
      /// Maps the service's bool to a status. False gives BadPasswordOrUserId, true gives
      /// AccountValid, and any exception gives ConnectionProblem with the exception message as
      /// a_errorString. Undefined is only the starting value, because every path overwrites it and
      /// sets a_errorString.
      /// </summary>
      public EVerifyAccountStatus verifyAccount(string a_username, string a_password, out string a_errorString)
      {
         EVerifyAccountStatus _return = EVerifyAccountStatus.Undefined;

         try
         {
            bool _tempReturn = false;
            switch (activeBox)
            {
               case Box.Live:
                  _tempReturn = m_LiveServices.verifyAccount(a_username,a_password);
                  break;
               case Box.Beta:
                  _tempReturn = m_BetaServices.verifyAccount(a_username,a_password);
                  break;
            }

            if (_tempReturn == false)
            {
               _return = EVerifyAccountStatus.BadPasswordOrUserId;
               a_errorString = "Invalid username or password.";
            }
            else
            {
               _return = EVerifyAccountStatus.AccountValid;
               a_errorString = "Success";
            }
         }
         catch (Exception _ex)
         {
            _return = EVerifyAccountStatus.ConnectionProblem;
            a_errorString = _ex.Message;
         }

         return(_return);  
      }

      /// <summary>
      /// Wraps the service's getCommTypesEnabledStatus, which is the read side of
      /// setCorrespondenceStatus below.
      /// </summary>
      public string getCorrespondenceStatus(string a_username, string a_password)
      {
          string _return = "";
          try
          {
              switch (activeBox)
              {
                  case Box.Live:
                      _return = m_LiveServices.getCommTypesEnabledStatus(a_username, a_password);
                      break;
                  case Box.Beta:
                      _return = m_BetaServices.getCommTypesEnabledStatus(a_username, a_password);
                      break;
              }
          }
          catch (Exception _ex)
          {
              return _ex.Message;
          }
          return _return;
      }
      /// <summary>
      /// The exception is discarded and false is returned, so a failed call and a false reply from
      /// the service look the same to the caller.
      /// </summary>
      public bool setCorrespondenceStatus(string a_username, string a_password, string a_xmlSet)
      {
         bool _return = false;
         
         try
         {
            switch (activeBox)
            {
               case Box.Live:
                  _return = m_LiveServices.setCommTypesEnabledStatus(a_username,a_password, a_xmlSet);
                  break;
               case Box.Beta:
                  _return = m_BetaServices.setCommTypesEnabledStatus(a_username,a_password, a_xmlSet);
                  break;
            }
         }
         catch
         {
            /* do nothing */
            return _return;
         }
         return(_return);
      }

      /// <summary>
      /// Wraps getConfirmedAppointments. As with the other string methods, an exception message
      /// comes back as the result.
      /// </summary>
      public string downloadApptConfirmation(string a_username, string a_password)
      {
          string _return = "";
          try
          {
              switch (activeBox)
              {
                  case Box.Live:
                      _return = m_LiveServices.getConfirmedAppointments(a_username, a_password);
                      break;
                  case Box.Beta:
                      _return = m_BetaServices.getConfirmedAppointments(a_username, a_password);
                      break;
              }
          }
          catch (Exception _ex)
          {
              return _ex.Message;
          }
          return _return;
      }

      /// <summary>
      /// Returns null when the call throws or when activeBox matched neither proxy.
      /// </summary>
      public byte[] downloadQuestionnaireResponseSets(string a_username, string a_password)
      {
         byte[] _return = null;

         try
         {
            switch (activeBox)
            {
               case Box.Live:
                  _return = m_LiveServices.downloadQuestionnaireResponseSets(a_username, a_password);
                  break;
               case Box.Beta:
                  _return = m_BetaServices.downloadQuestionnaireResponseSets(a_username, a_password);
                  break;
            }
         }
         catch (Exception )
         {
            return _return;
         }

         return(_return);
      }


      /// <summary>
      /// The result starts as true and the default case sets true again, so only a false reply or
      /// an exception reports failure.
      /// </summary>
      public bool uploadQuestionnaires(string a_username, string a_password, byte[] a_array)
      {
         bool _return = true;

         try
         {
            switch (activeBox)
            {
               case Box.Live:
                  _return = m_LiveServices.uploadQuestionnaires(a_username,a_password, a_array);
                  break;
               case Box.Beta:
                  _return = m_BetaServices.uploadQuestionnaires(a_username,a_password, a_array);
                  break;
               default:
                  _return = true;
                  break;
            }
         }
         catch ( Exception )
         {
            return(false);
         }

         return(_return);
      }

   }

   /// <summary>
   /// Despite its name, this policy accepts a server certificate only when certProb is zero. Any
   /// nonzero problem code makes validation fail.
   /// </summary>
   class AcceptAllCertificatePolicy : System.Net.ICertificatePolicy
   {
      public AcceptAllCertificatePolicy()
      {
      }

      public bool CheckValidationResult(
         System.Net.ServicePoint sPoint
         ,System.Security.Cryptography.X509Certificates.X509Certificate cert
         ,System.Net.WebRequest wRequest
         ,int certProb)
      {
         return certProb == 0;
      }
   }

}
