/*
 * Declares a COM-visible contract of seven operations, each taking a username and password pair
 * and returning a string. Five of them also take a second credential pair and a lab id. The
 * remaining two take only the first pair.
 */
using System.Windows.Forms;
using System.Xml.Xsl;
using System.CodeDom.Compiler;
using System.Web.Services;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;

namespace Rallato.BridaTo.BridaToTools.LabnetServices {
    /// <summary>
    /// InterfaceIsDual exposes members through both vtable binding and IDispatch, so reordering
    /// members or changing signatures breaks existing COM clients.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ILabnetServicesClass {
        string getAccountBalance(
         string a_username
        , string a_password
        , string a_labnetUsername
        , string a_labnetPassword
        , string a_labId);

        string getRegisteredLabList(
         string a_username
        , string a_password);

        /// <summary>
        /// The amount is a single-precision float, so a value such as 0.1 is not held exactly.
        /// </summary>
        string makePayment(
         string a_username
        , string a_password
        , string a_labnetUsername
        , string a_labnetPassword
        , string a_labId
        , float a_paymentAmount);

        string uploadLabCase(
         string a_username
        , string a_password
        , string a_labnetUsername
        , string a_labnetPassword
        , string a_labId
        , string a_labCaseXML
        , string a_filename);

        string casePickupRequest(
         string a_username
        , string a_password
        , string a_labnetUsername
        , string a_labnetPassword
        , string a_labId
        , string a_notes);

        string getLabCaseUploadResponses(
         string a_username
        , string a_password);

        string getLabInfo(
         string a_username
        , string a_password
        , string a_labnetUsername
        , string a_labnetPassword
        , string a_labId);

        /// <summary>
        /// Alone among these members, this one adds an integer log id alongside the string case id.
        /// </summary>
        string cancelLabCase(
         string a_username
        , string a_password
        , string a_labnetUsername
        , string a_labnetPassword
        , string a_labId
        , string a_caseId
        , int a_logId);
    }
} // namespace: Rallato.BridaTo.BridaToTools.LabnetServices
