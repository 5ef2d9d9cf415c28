namespace Cyreria.PostCoderNet.PostCoderSOAP {
    using System.Diagnostics;
    using System;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PostCoderWebSOAPBinding", Namespace="http://www.address-lookup.example/websoap")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(UpdatedPostCode))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(PremiseListAddress))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ThrfareAddress))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(MatchAddressAddress))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(PremiseList))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(MatchAddress))]
    public class PostCoderWebSOAP : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback getThrfareAddressesOperationCompleted;

        private System.Threading.SendOrPostCallback getPremiseListOperationCompleted;

        private System.Threading.SendOrPostCallback getMatchAddressOperationCompleted;

        private System.Threading.SendOrPostCallback getGridsOperationCompleted;

        private System.Threading.SendOrPostCallback getPostzonOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public PostCoderWebSOAP() {
            this.Url = "http://www.address-lookup.example/websoap/websoap.php";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event getThrfareAddressesCompletedEventHandler getThrfareAddressesCompleted;
        
        /// <remarks/>
        public event getPremiseListCompletedEventHandler getPremiseListCompleted;
        
        /// <remarks/>
        public event getMatchAddressCompletedEventHandler getMatchAddressCompleted;
        
        /// <remarks/>
        public event getGridsCompletedEventHandler getGridsCompleted;
        
        /// <remarks/>
        public event getPostzonCompletedEventHandler getPostzonCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.address-lookup.example/websoap/websoap.php/getThrfareAddresses", RequestNamespace="http://www.address-lookup.example/websoap", ResponseNamespace="http://www.address-lookup.example/websoap")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public ThrfareAddressResult getThrfareAddresses(string postcode, string identifier, string username, string password) {
            object[] results = this.Invoke("getThrfareAddresses", new object[] {
                        postcode,
                        identifier,
                        username,
                        password});
            return ((ThrfareAddressResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetThrfareAddresses(string postcode, string identifier, string username, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getThrfareAddresses", new object[] {
                        postcode,
                        identifier,
                        username,
                        password}, callback, asyncState);
        }
        
        /// <remarks/>
        public ThrfareAddressResult EndgetThrfareAddresses(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ThrfareAddressResult)(results[0]));
        }
        
        /// <remarks/>
        public void getThrfareAddressesAsync(string postcode, string identifier, string username, string password) {
            this.getThrfareAddressesAsync(postcode, identifier, username, password, null);
        }
        
        /// <remarks/>
        public void getThrfareAddressesAsync(string postcode, string identifier, string username, string password, object userState) {
            if ((this.getThrfareAddressesOperationCompleted == null)) {
                this.getThrfareAddressesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetThrfareAddressesOperationCompleted);
            }
            this.InvokeAsync("getThrfareAddresses", new object[] {
                        postcode,
                        identifier,
                        username,
                        password}, this.getThrfareAddressesOperationCompleted, userState);
        }
        
        private void OngetThrfareAddressesOperationCompleted(object arg) {
            if ((this.getThrfareAddressesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getThrfareAddressesCompleted(this, new getThrfareAddressesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.address-lookup.example/websoap/websoap.php/getPremiseList", RequestNamespace="http://www.address-lookup.example/websoap", ResponseNamespace="http://www.address-lookup.example/websoap")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public PremiseListResult getPremiseList(string postcode, string identifier, string username, string password) {
            object[] results = this.Invoke("getPremiseList", new object[] {
                        postcode,
                        identifier,
                        username,
                        password});
            return ((PremiseListResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetPremiseList(string postcode, string identifier, string username, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getPremiseList", new object[] {
                        postcode,
                        identifier,
                        username,
                        password}, callback, asyncState);
        }
        
        /// <remarks/>
        public PremiseListResult EndgetPremiseList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PremiseListResult)(results[0]));
        }
        
        /// <remarks/>
        public void getPremiseListAsync(string postcode, string identifier, string username, string password) {
            this.getPremiseListAsync(postcode, identifier, username, password, null);
        }
        
        /// <remarks/>
        public void getPremiseListAsync(string postcode, string identifier, string username, string password, object userState) {
            if ((this.getPremiseListOperationCompleted == null)) {
                this.getPremiseListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPremiseListOperationCompleted);
            }
            this.InvokeAsync("getPremiseList", new object[] {
                        postcode,
                        identifier,
                        username,
                        password}, this.getPremiseListOperationCompleted, userState);
        }
        
        private void OngetPremiseListOperationCompleted(object arg) {
            if ((this.getPremiseListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPremiseListCompleted(this, new getPremiseListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.address-lookup.example/websoap/websoap.php/getMatchAddress", RequestNamespace="http://www.address-lookup.example/websoap", ResponseNamespace="http://www.address-lookup.example/websoap")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public MatchAddressResult getMatchAddress(string inputString, string identifier, string username, string password) {
            object[] results = this.Invoke("getMatchAddress", new object[] {
                        inputString,
                        identifier,
                        username,
                        password});
            return ((MatchAddressResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetMatchAddress(string inputString, string identifier, string username, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMatchAddress", new object[] {
                        inputString,
                        identifier,
                        username,
                        password}, callback, asyncState);
        }
        
        /// <remarks/>
        public MatchAddressResult EndgetMatchAddress(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MatchAddressResult)(results[0]));
        }
        
        /// <remarks/>
        public void getMatchAddressAsync(string inputString, string identifier, string username, string password) {
            this.getMatchAddressAsync(inputString, identifier, username, password, null);
        }
        
        /// <remarks/>
        public void getMatchAddressAsync(string inputString, string identifier, string username, string password, object userState) {
            if ((this.getMatchAddressOperationCompleted == null)) {
                this.getMatchAddressOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMatchAddressOperationCompleted);
            }
            this.InvokeAsync("getMatchAddress", new object[] {
                        inputString,
                        identifier,
                        username,
                        password}, this.getMatchAddressOperationCompleted, userState);
        }
        
        private void OngetMatchAddressOperationCompleted(object arg) {
            if ((this.getMatchAddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMatchAddressCompleted(this, new getMatchAddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.address-lookup.example/websoap/websoap.php/getGrids", RequestNamespace="http://www.address-lookup.example/websoap", ResponseNamespace="http://www.address-lookup.example/websoap")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public GridsResult getGrids(string postcode, string identifier, string username, string password) {
            object[] results = this.Invoke("getGrids", new object[] {
                        postcode,
                        identifier,
                        username,
                        password});
            return ((GridsResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetGrids(string postcode, string identifier, string username, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getGrids", new object[] {
                        postcode,
                        identifier,
                        username,
                        password}, callback, asyncState);
        }
        
        /// <remarks/>
        public GridsResult EndgetGrids(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GridsResult)(results[0]));
        }
        
        /// <remarks/>
        public void getGridsAsync(string postcode, string identifier, string username, string password) {
            this.getGridsAsync(postcode, identifier, username, password, null);
        }
        
        /// <remarks/>
        public void getGridsAsync(string postcode, string identifier, string username, string password, object userState) {
            if ((this.getGridsOperationCompleted == null)) {
                this.getGridsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetGridsOperationCompleted);
            }
            this.InvokeAsync("getGrids", new object[] {
                        postcode,
                        identifier,
                        username,
                        password}, this.getGridsOperationCompleted, userState);
        }
        
        private void OngetGridsOperationCompleted(object arg) {
            if ((this.getGridsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getGridsCompleted(this, new getGridsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.address-lookup.example/websoap/websoap.php/getPostzon", RequestNamespace="http://www.address-lookup.example/websoap", ResponseNamespace="http://www.address-lookup.example/websoap")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public PostzonResult getPostzon(string postcode, string identifier, string username, string password) {
            object[] results = this.Invoke("getPostzon", new object[] {
                        postcode,
                        identifier,
                        username,
                        password});
            return ((PostzonResult)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetPostzon(string postcode, string identifier, string username, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getPostzon", new object[] {
                        postcode,
                        identifier,
                        username,
                        password}, callback, asyncState);
        }
        
        /// <remarks/>
        public PostzonResult EndgetPostzon(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PostzonResult)(results[0]));
        }
        
        /// <remarks/>
        public void getPostzonAsync(string postcode, string identifier, string username, string password) {
            this.getPostzonAsync(postcode, identifier, username, password, null);
        }
        
        /// <remarks/>
        public void getPostzonAsync(string postcode, string identifier, string username, string password, object userState) {
            if ((this.getPostzonOperationCompleted == null)) {
                this.getPostzonOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPostzonOperationCompleted);
            }
            this.InvokeAsync("getPostzon", new object[] {
                        postcode,
                        identifier,
                        username,
                        password}, this.getPostzonOperationCompleted, userState);
        }
        
        private void OngetPostzonOperationCompleted(object arg) {
            if ((this.getPostzonCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPostzonCompleted(this, new getPostzonCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.address-lookup.example/websoap")]
    public class ThrfareAddressResult {
        
        private string search_stringField;
        
        private string retcodeField;
        
        private string postcode_validField;
        
        private UpdatedPostCodeResult pcupdateField;
        
        private string number_resultsField;
        
        private string error_codeField;
        
        private string error_messageField;
        
        private string time_takenField;
        
        private ThrfareAddress[] addressesField;
        
        /// <remarks/>
        public string search_string {
            get {
                return this.search_stringField;
            }
            set {
                this.search_stringField = value;
            }
        }
        
        /// <remarks/>
        public string retcode {
            get {
                return this.retcodeField;
            }
            set {
                this.retcodeField = value;
            }
        }
        
        /// <remarks/>
        public string postcode_valid {
            get {
                return this.postcode_validField;
            }
            set {
                this.postcode_validField = value;
            }
        }
        
        /// <remarks/>
        public UpdatedPostCodeResult pcupdate {
            get {
                return this.pcupdateField;
            }
            set {
                this.pcupdateField = value;
            }
        }
        
        /// <remarks/>
        public string number_results {
            get {
                return this.number_resultsField;
            }
            set {
                this.number_resultsField = value;
            }
        }
        
        /// <remarks/>
        public string error_code {
            get {
                return this.error_codeField;
            }
            set {
                this.error_codeField = value;
            }
        }
        
        /// <remarks/>
        public string error_message {
            get {
                return this.error_messageField;
            }
            set {
                this.error_messageField = value;
            }
        }
        
        /// <remarks/>
        public string time_taken {
            get {
                return this.time_takenField;
            }
            set {
                this.time_takenField = value;
            }
        }
        
        /// <remarks/>
        public ThrfareAddress[] addresses {
            get {
                return this.addressesField;
            }
            set {
                this.addressesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.address-lookup.example/websoap")]
    public class UpdatedPostCodeResult {
        
        private string postcode_updatedField;
        
        private string oldpostcodeField;
        
        private UpdatedPostCode[] postcodeupdatesField;
        
        /// <remarks/>
        public string postcode_updated {
            get {
                return this.postcode_updatedField;
            }
            set {
                this.postcode_updatedField = value;
            }
        }
        
        /// <remarks/>
        public string oldpostcode {
            get {
                return this.oldpostcodeField;
            }
            set {
                this.oldpostcodeField = value;
            }
        }
        
        /// <remarks/>
        public UpdatedPostCode[] postcodeupdates {
            get {
                return this.postcodeupdatesField;
            }
            set {
                this.postcodeupdatesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.address-lookup.example/websoap")]
    public class UpdatedPostCode {
        
        private string newpostcodeField;
        
        private string recodeddateField;
        
        /// <remarks/>
        public string newpostcode {
            get {
                return this.newpostcodeField;
            }
            set {
                this.newpostcodeField = value;
            }
        }
        
        /// <remarks/>
        public string recodeddate {
            get {
                return this.recodeddateField;
            }
            set {
                this.recodeddateField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.address-lookup.example/websoap")]
    public class PostzonResult {
        
        private string search_stringField;
        
        private string retcodeField;
        
        private string postcode_validField;
        
        private UpdatedPostCodeResult pcupdateField;
        
        private string number_resultsField;
        
        private string error_codeField;
        
        private string error_messageField;
        
        private string time_takenField;
        
        private string postcodeField;
        
        private string grideastingField;
        
        private string gridnorthingField;
        
        private string grideastingstatusField;
        
        private string gridnorthingstatusField;
        
        private string localauthoritywardcodeField;
        
        private string localauthoritywardnameField;
        
        private string localunitaryauthoritynameField;
        
        private string nhshealthauthoritycodeField;
        
        private string nhshealthauthoritynameField;
        
        private string primarycaretrustcodeField;
        
        private string primarycaretrustnameField;
        
        private string primarycaretrusthaField;
        
        /// <remarks/>
        public string search_string {
            get {
                return this.search_stringField;
            }
            set {
                this.search_stringField = value;
            }
        }
        
        /// <remarks/>
        public string retcode {
            get {
                return this.retcodeField;
            }
            set {
                this.retcodeField = value;
            }
        }
        
        /// <remarks/>
        public string postcode_valid {
            get {
                return this.postcode_validField;
            }
            set {
                this.postcode_validField = value;
            }
        }
        
        /// <remarks/>
        public UpdatedPostCodeResult pcupdate {
            get {
                return this.pcupdateField;
            }
            set {
                this.pcupdateField = value;
            }
        }
        
        /// <remarks/>
        public string number_results {
            get {
                return this.number_resultsField;
            }
            set {
                this.number_resultsField = value;
            }
        }
        
        /// <remarks/>
        public string error_code {
            get {
                return this.error_codeField;
            }
            set {
                this.error_codeField = value;
            }
        }
        
        /// <remarks/>
        public string error_message {
            get {
                return this.error_messageField;
            }
            set {
                this.error_messageField = value;
            }
        }
        
        /// <remarks/>
        public string time_taken {
            get {
                return this.time_takenField;
            }
            set {
                this.time_takenField = value;
            }
        }
        
        /// <remarks/>
        public string postcode {
            get {
                return this.postcodeField;
            }
            set {
                this.postcodeField = value;
            }
        }
        
        /// <remarks/>
        public string grideasting {
            get {
                return this.grideastingField;
            }
            set {
                this.grideastingField = value;
            }
        }
        
        /// <remarks/>
        public string gridnorthing {
            get {
                return this.gridnorthingField;
            }
            set {
                this.gridnorthingField = value;
            }
        }
        
        /// <remarks/>
        public string grideastingstatus {
            get {
                return this.grideastingstatusField;
            }
            set {
                this.grideastingstatusField = value;
            }
        }
        
        /// <remarks/>
        public string gridnorthingstatus {
            get {
                return this.gridnorthingstatusField;
            }
            set {
                this.gridnorthingstatusField = value;
            }
        }
        
        /// <remarks/>
        public string localauthoritywardcode {
            get {
                return this.localauthoritywardcodeField;
            }
            set {
                this.localauthoritywardcodeField = value;
            }
        }
        
        /// <remarks/>
        public string localauthoritywardname {
            get {
                return this.localauthoritywardnameField;
            }
            set {
                this.localauthoritywardnameField = value;
            }
        }
        
        /// <remarks/>
        public string localunitaryauthorityname {
            get {
                return this.localunitaryauthoritynameField;
            }
            set {
                this.localunitaryauthoritynameField = value;
            }
        }
        
        /// <remarks/>
        public string nhshealthauthoritycode {
            get {
                return this.nhshealthauthoritycodeField;
            }
            set {
                this.nhshealthauthoritycodeField = value;
            }
        }
        
        /// <remarks/>
        public string nhshealthauthorityname {
            get {
                return this.nhshealthauthoritynameField;
            }
            set {
                this.nhshealthauthoritynameField = value;
            }
        }
        
        /// <remarks/>
        public string primarycaretrustcode {
            get {
                return this.primarycaretrustcodeField;
            }
            set {
                this.primarycaretrustcodeField = value;
            }
        }
        
        /// <remarks/>
        public string primarycaretrustname {
            get {
                return this.primarycaretrustnameField;
            }
            set {
                this.primarycaretrustnameField = value;
            }
        }
        
        /// <remarks/>
        public string primarycaretrustha {
            get {
                return this.primarycaretrusthaField;
            }
            set {
                this.primarycaretrusthaField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.address-lookup.example/websoap")]
    public class GridsResult {
        
        private string search_stringField;
        
        private string retcodeField;
        
        private string postcode_validField;
        
        private UpdatedPostCodeResult pcupdateField;
        
        private string number_resultsField;
        
        private string error_codeField;
        
        private string error_messageField;
        
        private string time_takenField;
        
        private string postcodeField;
        
        private string grideastField;
        
        private string gridnorthField;
        
        private string latitude_osgb36Field;
        
        private string longitude_osgb36Field;
        
        private string latitude_etrs89Field;
        
        private string longitude_etrs89Field;
        
        /// <remarks/>
        public string search_string {
            get {
                return this.search_stringField;
            }
            set {
                this.search_stringField = value;
            }
        }
        
        /// <remarks/>
        public string retcode {
            get {
                return this.retcodeField;
            }
            set {
                this.retcodeField = value;
            }
        }
        
        /// <remarks/>
        public string postcode_valid {
            get {
                return this.postcode_validField;
            }
            set {
                this.postcode_validField = value;
            }
        }
        
        /// <remarks/>
        public UpdatedPostCodeResult pcupdate {
            get {
                return this.pcupdateField;
            }
            set {
                this.pcupdateField = value;
            }
        }
        
        /// <remarks/>
        public string number_results {
            get {
                return this.number_resultsField;
            }
            set {
                this.number_resultsField = value;
            }
        }
        
        /// <remarks/>
        public string error_code {
            get {
                return this.error_codeField;
            }
            set {
                this.error_codeField = value;
            }
        }
        
        /// <remarks/>
        public string error_message {
            get {
                return this.error_messageField;
            }
            set {
                this.error_messageField = value;
            }
        }
        
        /// <remarks/>
        public string time_taken {
            get {
                return this.time_takenField;
            }
            set {
                this.time_takenField = value;
            }
        }
        
        /// <remarks/>
        public string postcode {
            get {
                return this.postcodeField;
            }
            set {
                this.postcodeField = value;
            }
        }
        
        /// <remarks/>
        public string grideast {
            get {
                return this.grideastField;
            }
            set {
                this.grideastField = value;
            }
        }
        
        /// <remarks/>
        public string gridnorth {
            get {
                return this.gridnorthField;
            }
            set {
                this.gridnorthField = value;
            }
        }
        
        /// <remarks/>
        public string latitude_osgb36 {
            get {
                return this.latitude_osgb36Field;
            }
            set {
                this.latitude_osgb36Field = value;
            }
        }
        
        /// <remarks/>
        public string longitude_osgb36 {
            get {
                return this.longitude_osgb36Field;
            }
            set {
                this.longitude_osgb36Field = value;
            }
        }
        
        /// <remarks/>
        public string latitude_etrs89 {
            get {
                return this.latitude_etrs89Field;
            }
            set {
                this.latitude_etrs89Field = value;
            }
        }
        
        /// <remarks/>
        public string longitude_etrs89 {
            get {
                return this.longitude_etrs89Field;
            }
            set {
                this.longitude_etrs89Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.address-lookup.example/websoap")]
    public class MatchAddress {
        
        private string organisationField;
        
        private string premiseField;
        
        /// <remarks/>
        public string organisation {
            get {
                return this.organisationField;
            }
            set {
                this.organisationField = value;
            }
        }
        
        /// <remarks/>
        public string premise {
            get {
                return this.premiseField;
            }
            set {
                this.premiseField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.address-lookup.example/websoap")]
    public class PremiseListResult {
        
        private string search_stringField;
        
        private string retcodeField;
        
        private string postcode_validField;
        
        private UpdatedPostCodeResult pcupdateField;
        
        private string number_resultsField;
        
        private string error_codeField;
        
        private string error_messageField;
        
        private string time_takenField;
        
        private PremiseListAddress[] addressesField;
        
        /// <remarks/>
        public string search_string {
            get {
                return this.search_stringField;
            }
            set {
                this.search_stringField = value;
            }
        }
        
        /// <remarks/>
        public string retcode {
            get {
                return this.retcodeField;
            }
            set {
                this.retcodeField = value;
            }
        }
        
        /// <remarks/>
        public string postcode_valid {
            get {
                return this.postcode_validField;
            }
            set {
                this.postcode_validField = value;
            }
        }
        
        /// <remarks/>
        public UpdatedPostCodeResult pcupdate {
            get {
                return this.pcupdateField;
            }
            set {
                this.pcupdateField = value;
            }
        }
        
        /// <remarks/>
        public string number_results {
            get {
                return this.number_resultsField;
            }
            set {
                this.number_resultsField = value;
            }
        }
        
        /// <remarks/>
        public string error_code {
            get {
                return this.error_codeField;
            }
            set {
                this.error_codeField = value;
            }
        }
        
        /// <remarks/>
        public string error_message {
            get {
                return this.error_messageField;
            }
            set {
                this.error_messageField = value;
            }
        }
        
        /// <remarks/>
        public string time_taken {
            get {
                return this.time_takenField;
            }
            set {
                this.time_takenField = value;
            }
        }
        
        /// <remarks/>
        public PremiseListAddress[] addresses {
            get {
                return this.addressesField;
            }
            set {
                this.addressesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.address-lookup.example/websoap")]
    public class MatchAddressResult {
        
        private string search_stringField;
        
        private string retcodeField;
        
        private string postcode_validField;
        
        private UpdatedPostCodeResult pcupdateField;
        
        private string number_resultsField;
        
        private string error_codeField;
        
        private string error_messageField;
        
        private string time_takenField;
        
        private MatchAddressAddress[] addressesField;
        
        /// <remarks/>
        public string search_string {
            get {
                return this.search_stringField;
            }
            set {
                this.search_stringField = value;
            }
        }
        
        /// <remarks/>
        public string retcode {
            get {
                return this.retcodeField;
            }
            set {
                this.retcodeField = value;
            }
        }
        
        /// <remarks/>
        public string postcode_valid {
            get {
                return this.postcode_validField;
            }
            set {
                this.postcode_validField = value;
            }
        }
        
        /// <remarks/>
        public UpdatedPostCodeResult pcupdate {
            get {
                return this.pcupdateField;
            }
            set {
                this.pcupdateField = value;
            }
        }
        
        /// <remarks/>
        public string number_results {
            get {
                return this.number_resultsField;
            }
            set {
                this.number_resultsField = value;
            }
        }
        
        /// <remarks/>
        public string error_code {
            get {
                return this.error_codeField;
            }
            set {
                this.error_codeField = value;
            }
        }
        
        /// <remarks/>
        public string error_message {
            get {
                return this.error_messageField;
            }
            set {
                this.error_messageField = value;
            }
        }
        
        /// <remarks/>
        public string time_taken {
            get {
                return this.time_takenField;
            }
            set {
                this.time_takenField = value;
            }
        }
        
        /// <remarks/>
        public MatchAddressAddress[] addresses {
            get {
                return this.addressesField;
            }
            set {
                this.addressesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.address-lookup.example/websoap")]
    public class ThrfareAddress {
        
        private string dependentstreetField;
        
        private string streetField;
        
        private string doubledependentlocalityField;
        
        private string dependentlocalityField;
        
        private string posttownField;
        
        private string countyField;
        
        private string postcodeField;
        
        /// <remarks/>
        public string dependentstreet {
            get {
                return this.dependentstreetField;
            }
            set {
                this.dependentstreetField = value;
            }
        }
        
        /// <remarks/>
        public string street {
            get {
                return this.streetField;
            }
            set {
                this.streetField = value;
            }
        }
        
        /// <remarks/>
        public string doubledependentlocality {
            get {
                return this.doubledependentlocalityField;
            }
            set {
                this.doubledependentlocalityField = value;
            }
        }
        
        /// <remarks/>
        public string dependentlocality {
            get {
                return this.dependentlocalityField;
            }
            set {
                this.dependentlocalityField = value;
            }
        }
        
        /// <remarks/>
        public string posttown {
            get {
                return this.posttownField;
            }
            set {
                this.posttownField = value;
            }
        }
        
        /// <remarks/>
        public string county {
            get {
                return this.countyField;
            }
            set {
                this.countyField = value;
            }
        }
        
        /// <remarks/>
        public string postcode {
            get {
                return this.postcodeField;
            }
            set {
                this.postcodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.address-lookup.example/websoap")]
    public class PremiseListAddress {
        
        private string dependentstreetField;
        
        private string streetField;
        
        private string doubledependentlocalityField;
        
        private string dependentlocalityField;
        
        private string posttownField;
        
        private string countyField;
        
        private string postcodeField;
        
        private PremiseList[] premisesField;
        
        /// <remarks/>
        public string dependentstreet {
            get {
                return this.dependentstreetField;
            }
            set {
                this.dependentstreetField = value;
            }
        }
        
        /// <remarks/>
        public string street {
            get {
                return this.streetField;
            }
            set {
                this.streetField = value;
            }
        }
        
        /// <remarks/>
        public string doubledependentlocality {
            get {
                return this.doubledependentlocalityField;
            }
            set {
                this.doubledependentlocalityField = value;
            }
        }
        
        /// <remarks/>
        public string dependentlocality {
            get {
                return this.dependentlocalityField;
            }
            set {
                this.dependentlocalityField = value;
            }
        }
        
        /// <remarks/>
        public string posttown {
            get {
                return this.posttownField;
            }
            set {
                this.posttownField = value;
            }
        }
        
        /// <remarks/>
        public string county {
            get {
                return this.countyField;
            }
            set {
                this.countyField = value;
            }
        }
        
        /// <remarks/>
        public string postcode {
            get {
                return this.postcodeField;
            }
            set {
                this.postcodeField = value;
            }
        }
        
        /// <remarks/>
        public PremiseList[] premises {
            get {
                return this.premisesField;
            }
            set {
                this.premisesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.address-lookup.example/websoap")]
    public class MatchAddressAddress {
        
        private string dependentstreetField;
        
        private string streetField;
        
        private string doubledependentlocalityField;
        
        private string dependentlocalityField;
        
        private string posttownField;
        
        private string countyField;
        
        private string postcodeField;
        
        private MatchAddress[] premisesField;
        
        /// <remarks/>
        public string dependentstreet {
            get {
                return this.dependentstreetField;
            }
            set {
                this.dependentstreetField = value;
            }
        }
        
        /// <remarks/>
        public string street {
            get {
                return this.streetField;
            }
            set {
                this.streetField = value;
            }
        }
        
        /// <remarks/>
        public string doubledependentlocality {
            get {
                return this.doubledependentlocalityField;
            }
            set {
                this.doubledependentlocalityField = value;
            }
        }
        
        /// <remarks/>
        public string dependentlocality {
            get {
                return this.dependentlocalityField;
            }
            set {
                this.dependentlocalityField = value;
            }
        }
        
        /// <remarks/>
        public string posttown {
            get {
                return this.posttownField;
            }
            set {
                this.posttownField = value;
            }
        }
        
        /// <remarks/>
        public string county {
            get {
                return this.countyField;
            }
            set {
                this.countyField = value;
            }
        }
        
        /// <remarks/>
        public string postcode {
            get {
                return this.postcodeField;
            }
            set {
                this.postcodeField = value;
            }
        }
        
        /// <remarks/>
        public MatchAddress[] premises {
            get {
                return this.premisesField;
            }
            set {
                this.premisesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.address-lookup.example/websoap")]
    public class PremiseList {
        
        private string organisationField;
        
        private string premiseField;
        
        /// <remarks/>
        public string organisation {
            get {
                return this.organisationField;
            }
            set {
                this.organisationField = value;
            }
        }
        
        /// <remarks/>
        public string premise {
            get {
                return this.premiseField;
            }
            set {
                this.premiseField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getThrfareAddressesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getThrfareAddressesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ThrfareAddressResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ThrfareAddressResult)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getPremiseListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getPremiseListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public PremiseListResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((PremiseListResult)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getMatchAddressCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getMatchAddressCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public MatchAddressResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((MatchAddressResult)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getGridsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getGridsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public GridsResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GridsResult)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getPostzonCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getPostzonCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public PostzonResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((PostzonResult)(this.results[0]));
            }
        }
    }
}
