namespace Rallato.BridaTo.BridaToTools.LabnetBetaServices {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="IdentPelneroSoapBinding", Namespace="urn:IdentPelnero")]
    public class IdentPelneroService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback cancelLabCaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback casePickupRequestOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAccountBalanceOperationCompleted;
        
        private System.Threading.SendOrPostCallback getRegisteredLabListOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLabCaseUploadResponsesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLabInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback makePaymentOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateLabCaseStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback uploadLabCaseOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public IdentPelneroService() {
            this.Url = "https://betaservices.labnetdirectweb.com:8443/services/IdentPelnero";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event cancelLabCaseCompletedEventHandler cancelLabCaseCompleted;
        
        public event casePickupRequestCompletedEventHandler casePickupRequestCompleted;
        
        public event getAccountBalanceCompletedEventHandler getAccountBalanceCompleted;
        
        public event getRegisteredLabListCompletedEventHandler getRegisteredLabListCompleted;
        
        public event getLabCaseUploadResponsesCompletedEventHandler getLabCaseUploadResponsesCompleted;
        
        public event getLabInfoCompletedEventHandler getLabInfoCompleted;
        
        public event makePaymentCompletedEventHandler makePaymentCompleted;
        
        public event updateLabCaseStatusCompletedEventHandler updateLabCaseStatusCompleted;
        
        public event uploadLabCaseCompletedEventHandler uploadLabCaseCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:IdentPelnero", ResponseNamespace="urn:IdentPelnero", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("cancelLabCaseReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cancelLabCase([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identUsername, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identPassword, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labnetUsername, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labnetPassword, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string caseId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int logId) {
            object[] results = this.Invoke("cancelLabCase", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId,
                        caseId,
                        logId});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegincancelLabCase(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, string caseId, int logId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("cancelLabCase", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId,
                        caseId,
                        logId}, callback, asyncState);
        }
        
        public string EndcancelLabCase(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void cancelLabCaseAsync(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, string caseId, int logId) {
            this.cancelLabCaseAsync(identUsername, identPassword, labnetUsername, labnetPassword, labId, caseId, logId, null);
        }
        
        public void cancelLabCaseAsync(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, string caseId, int logId, object userState) {
            if ((this.cancelLabCaseOperationCompleted == null)) {
                this.cancelLabCaseOperationCompleted = new System.Threading.SendOrPostCallback(this.OncancelLabCaseOperationCompleted);
            }
            this.InvokeAsync("cancelLabCase", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId,
                        caseId,
                        logId}, this.cancelLabCaseOperationCompleted, userState);
        }
        
        private void OncancelLabCaseOperationCompleted(object arg) {
            if ((this.cancelLabCaseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.cancelLabCaseCompleted(this, new cancelLabCaseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:IdentPelnero", ResponseNamespace="urn:IdentPelnero", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("casePickupRequestReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string casePickupRequest([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identUsername, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identPassword, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labnetUsername, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labnetPassword, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string notes) {
            object[] results = this.Invoke("casePickupRequest", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId,
                        notes});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegincasePickupRequest(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, string notes, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("casePickupRequest", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId,
                        notes}, callback, asyncState);
        }
        
        public string EndcasePickupRequest(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void casePickupRequestAsync(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, string notes) {
            this.casePickupRequestAsync(identUsername, identPassword, labnetUsername, labnetPassword, labId, notes, null);
        }
        
        public void casePickupRequestAsync(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, string notes, object userState) {
            if ((this.casePickupRequestOperationCompleted == null)) {
                this.casePickupRequestOperationCompleted = new System.Threading.SendOrPostCallback(this.OncasePickupRequestOperationCompleted);
            }
            this.InvokeAsync("casePickupRequest", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId,
                        notes}, this.casePickupRequestOperationCompleted, userState);
        }
        
        private void OncasePickupRequestOperationCompleted(object arg) {
            if ((this.casePickupRequestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.casePickupRequestCompleted(this, new casePickupRequestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:IdentPelnero", ResponseNamespace="urn:IdentPelnero", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getAccountBalanceReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getAccountBalance([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identUsername, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identPassword, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labnetUsername, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labnetPassword, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labId) {
            object[] results = this.Invoke("getAccountBalance", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegingetAccountBalance(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAccountBalance", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId}, callback, asyncState);
        }
        
        public string EndgetAccountBalance(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void getAccountBalanceAsync(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId) {
            this.getAccountBalanceAsync(identUsername, identPassword, labnetUsername, labnetPassword, labId, null);
        }
        
        public void getAccountBalanceAsync(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, object userState) {
            if ((this.getAccountBalanceOperationCompleted == null)) {
                this.getAccountBalanceOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAccountBalanceOperationCompleted);
            }
            this.InvokeAsync("getAccountBalance", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId}, this.getAccountBalanceOperationCompleted, userState);
        }
        
        private void OngetAccountBalanceOperationCompleted(object arg) {
            if ((this.getAccountBalanceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAccountBalanceCompleted(this, new getAccountBalanceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:IdentPelnero", ResponseNamespace="urn:IdentPelnero", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getRegisteredLabListReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getRegisteredLabList([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identUsername, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identPassword) {
            object[] results = this.Invoke("getRegisteredLabList", new object[] {
                        identUsername,
                        identPassword});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegingetRegisteredLabList(string identUsername, string identPassword, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRegisteredLabList", new object[] {
                        identUsername,
                        identPassword}, callback, asyncState);
        }
        
        public string EndgetRegisteredLabList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void getRegisteredLabListAsync(string identUsername, string identPassword) {
            this.getRegisteredLabListAsync(identUsername, identPassword, null);
        }
        
        public void getRegisteredLabListAsync(string identUsername, string identPassword, object userState) {
            if ((this.getRegisteredLabListOperationCompleted == null)) {
                this.getRegisteredLabListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRegisteredLabListOperationCompleted);
            }
            this.InvokeAsync("getRegisteredLabList", new object[] {
                        identUsername,
                        identPassword}, this.getRegisteredLabListOperationCompleted, userState);
        }
        
        private void OngetRegisteredLabListOperationCompleted(object arg) {
            if ((this.getRegisteredLabListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRegisteredLabListCompleted(this, new getRegisteredLabListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:IdentPelnero", ResponseNamespace="urn:IdentPelnero", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getLabCaseUploadResponsesReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getLabCaseUploadResponses([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identUsername, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identPassword) {
            object[] results = this.Invoke("getLabCaseUploadResponses", new object[] {
                        identUsername,
                        identPassword});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegingetLabCaseUploadResponses(string identUsername, string identPassword, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getLabCaseUploadResponses", new object[] {
                        identUsername,
                        identPassword}, callback, asyncState);
        }
        
        public string EndgetLabCaseUploadResponses(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void getLabCaseUploadResponsesAsync(string identUsername, string identPassword) {
            this.getLabCaseUploadResponsesAsync(identUsername, identPassword, null);
        }
        
        public void getLabCaseUploadResponsesAsync(string identUsername, string identPassword, object userState) {
            if ((this.getLabCaseUploadResponsesOperationCompleted == null)) {
                this.getLabCaseUploadResponsesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetLabCaseUploadResponsesOperationCompleted);
            }
            this.InvokeAsync("getLabCaseUploadResponses", new object[] {
                        identUsername,
                        identPassword}, this.getLabCaseUploadResponsesOperationCompleted, userState);
        }
        
        private void OngetLabCaseUploadResponsesOperationCompleted(object arg) {
            if ((this.getLabCaseUploadResponsesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLabCaseUploadResponsesCompleted(this, new getLabCaseUploadResponsesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:IdentPelnero", ResponseNamespace="urn:IdentPelnero", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getLabInfoReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getLabInfo([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identUsername, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identPassword, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labnetUsername, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labnetPassword, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labId) {
            object[] results = this.Invoke("getLabInfo", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegingetLabInfo(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getLabInfo", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId}, callback, asyncState);
        }
        
        public string EndgetLabInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void getLabInfoAsync(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId) {
            this.getLabInfoAsync(identUsername, identPassword, labnetUsername, labnetPassword, labId, null);
        }
        
        public void getLabInfoAsync(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, object userState) {
            if ((this.getLabInfoOperationCompleted == null)) {
                this.getLabInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetLabInfoOperationCompleted);
            }
            this.InvokeAsync("getLabInfo", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId}, this.getLabInfoOperationCompleted, userState);
        }
        
        private void OngetLabInfoOperationCompleted(object arg) {
            if ((this.getLabInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLabInfoCompleted(this, new getLabInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:IdentPelnero", ResponseNamespace="urn:IdentPelnero", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("makePaymentReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string makePayment([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identUsername, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identPassword, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labnetUsername, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labnetPassword, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] float paymentAmount) {
            object[] results = this.Invoke("makePayment", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId,
                        paymentAmount});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginmakePayment(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, float paymentAmount, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("makePayment", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId,
                        paymentAmount}, callback, asyncState);
        }
        
        public string EndmakePayment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void makePaymentAsync(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, float paymentAmount) {
            this.makePaymentAsync(identUsername, identPassword, labnetUsername, labnetPassword, labId, paymentAmount, null);
        }
        
        public void makePaymentAsync(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, float paymentAmount, object userState) {
            if ((this.makePaymentOperationCompleted == null)) {
                this.makePaymentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnmakePaymentOperationCompleted);
            }
            this.InvokeAsync("makePayment", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId,
                        paymentAmount}, this.makePaymentOperationCompleted, userState);
        }
        
        private void OnmakePaymentOperationCompleted(object arg) {
            if ((this.makePaymentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.makePaymentCompleted(this, new makePaymentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:IdentPelnero", ResponseNamespace="urn:IdentPelnero", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("updateLabCaseStatusReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int updateLabCaseStatus([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identUsername, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identPassword, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labnetUsername, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labnetPassword, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labId) {
            object[] results = this.Invoke("updateLabCaseStatus", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId});
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginupdateLabCaseStatus(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateLabCaseStatus", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId}, callback, asyncState);
        }
        
        public int EndupdateLabCaseStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        public void updateLabCaseStatusAsync(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId) {
            this.updateLabCaseStatusAsync(identUsername, identPassword, labnetUsername, labnetPassword, labId, null);
        }
        
        public void updateLabCaseStatusAsync(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, object userState) {
            if ((this.updateLabCaseStatusOperationCompleted == null)) {
                this.updateLabCaseStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateLabCaseStatusOperationCompleted);
            }
            this.InvokeAsync("updateLabCaseStatus", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId}, this.updateLabCaseStatusOperationCompleted, userState);
        }
        
        private void OnupdateLabCaseStatusOperationCompleted(object arg) {
            if ((this.updateLabCaseStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateLabCaseStatusCompleted(this, new updateLabCaseStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:IdentPelnero", ResponseNamespace="urn:IdentPelnero", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("uploadLabCaseReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uploadLabCase([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identUsername, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identPassword, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labnetUsername, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labnetPassword, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string labCaseXml, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary")] byte[] fileAttachments) {
            object[] results = this.Invoke("uploadLabCase", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId,
                        labCaseXml,
                        fileAttachments});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginuploadLabCase(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, string labCaseXml, byte[] fileAttachments, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("uploadLabCase", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId,
                        labCaseXml,
                        fileAttachments}, callback, asyncState);
        }
        
        public string EnduploadLabCase(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void uploadLabCaseAsync(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, string labCaseXml, byte[] fileAttachments) {
            this.uploadLabCaseAsync(identUsername, identPassword, labnetUsername, labnetPassword, labId, labCaseXml, fileAttachments, null);
        }
        
        public void uploadLabCaseAsync(string identUsername, string identPassword, string labnetUsername, string labnetPassword, string labId, string labCaseXml, byte[] fileAttachments, object userState) {
            if ((this.uploadLabCaseOperationCompleted == null)) {
                this.uploadLabCaseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnuploadLabCaseOperationCompleted);
            }
            this.InvokeAsync("uploadLabCase", new object[] {
                        identUsername,
                        identPassword,
                        labnetUsername,
                        labnetPassword,
                        labId,
                        labCaseXml,
                        fileAttachments}, this.uploadLabCaseOperationCompleted, userState);
        }
        
        private void OnuploadLabCaseOperationCompleted(object arg) {
            if ((this.uploadLabCaseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.uploadLabCaseCompleted(this, new uploadLabCaseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
