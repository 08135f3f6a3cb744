namespace MedStaff.ARM.InterService {
    using System;
    using System.ServiceModel;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vsas", "12.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ARMGetAllVersionsRequest {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vsas", "12.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ARMGetCurrentVersionRequest {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vsas", "12.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ARMGetDataRequest {
        
        private int versionIDField;
        
        /// <remarks/>
        public int versionID {
            get {
                return this.versionIDField;
            }
            set {
                this.versionIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vsas", "12.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class UploadDataRequest {
        
        private ARMVersionInfo versionField;
        
        private byte[] dataField;
        
        /// <remarks/>
        public ARMVersionInfo version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vsas", "12.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ARMGetAllVersionsResponse {
        
        private System.Collections.Generic.List<ARMVersionInfo> ARMGetAllVersionsResultField;
        
        /// <remarks/>
        public System.Collections.Generic.List<ARMVersionInfo> ARMGetAllVersionsResult {
            get {
                return this.ARMGetAllVersionsResultField;
            }
            set {
                this.ARMGetAllVersionsResultField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vsas", "12.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ARMGetCurrentVersionResponse {
        
        private ARMVersionInfo ARMGetCurrentVersionResultField;
        
        /// <remarks/>
        public ARMVersionInfo ARMGetCurrentVersionResult {
            get {
                return this.ARMGetCurrentVersionResultField;
            }
            set {
                this.ARMGetCurrentVersionResultField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vsas", "12.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ARMGetDataResponse {

        private System.IO.Stream ARMGetDataResultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public System.IO.Stream ARMGetDataResult {
            get {
                return this.ARMGetDataResultField;
            }
            set {
                this.ARMGetDataResultField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vsas", "12.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class UploadDataResponse {
        
        private ARMVersionInfo UploadDataResultField;
        
        /// <remarks/>
        public ARMVersionInfo UploadDataResult {
            get {
                return this.UploadDataResultField;
            }
            set {
                this.UploadDataResultField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ServiceClient : System.ServiceModel.ClientBase<IService>, IService {
        
        private BeginOperationDelegate onBeginARMGetAllVersionsDelegate;
        
        private EndOperationDelegate onEndARMGetAllVersionsDelegate;

        private System.Threading.SendOrPostCallback onARMGetAllVersionsCompletedDelegate;
        
        private BeginOperationDelegate onBeginARMGetCurrentVersionDelegate;
        
        private EndOperationDelegate onEndARMGetCurrentVersionDelegate;

        private System.Threading.SendOrPostCallback onARMGetCurrentVersionCompletedDelegate;
        
        private BeginOperationDelegate onBeginARMGetDataDelegate;
        
        private EndOperationDelegate onEndARMGetDataDelegate;

        private System.Threading.SendOrPostCallback onARMGetDataCompletedDelegate;
        
        private BeginOperationDelegate onBeginUploadDataDelegate;
        
        private EndOperationDelegate onEndUploadDataDelegate;

        private System.Threading.SendOrPostCallback onUploadDataCompletedDelegate;

        private BeginOperationDelegate onBeginDicGetCurrentVersionDelegate;

        private EndOperationDelegate onEndDicGetCurrentVersionDelegate;

        private System.Threading.SendOrPostCallback onDicGetCurrentVersionCompletedDelegate;

        private BeginOperationDelegate onBeginDicGetCurrentVersionDataDelegate;

        private EndOperationDelegate onEndDicGetCurrentVersionDataDelegate;

        private System.Threading.SendOrPostCallback onDicGetCurrentVersionDataCompletedDelegate;

        private BeginOperationDelegate onBeginDicUpdateDelegate;

        private EndOperationDelegate onEndDicUpdateDelegate;

        private System.Threading.SendOrPostCallback onDicUpdateCompletedDelegate;

        private BeginOperationDelegate onBeginDicGetDataDelegate;

        private EndOperationDelegate onEndDicGetDataDelegate;

        private System.Threading.SendOrPostCallback onDicGetDataCompletedDelegate;

        private BeginOperationDelegate onBeginSetupDatabaseDelegate;

        private EndOperationDelegate onEndSetupDatabaseDelegate;

        private System.Threading.SendOrPostCallback onSetupDatabaseCompletedDelegate;

        private BeginOperationDelegate onBeginTestConnectionDelegate;

        private EndOperationDelegate onEndTestConnectionDelegate;

        private System.Threading.SendOrPostCallback onTestConnectionCompletedDelegate;

        public ServiceClient() {
        }
        
        public ServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<ARMGetAllVersionsCompletedEventArgs> ARMGetAllVersionsCompleted;
        
        public event System.EventHandler<ARMGetCurrentVersionCompletedEventArgs> ARMGetCurrentVersionCompleted;
        
        public event System.EventHandler<ARMGetDataCompletedEventArgs> ARMGetDataCompleted;
        
        public event System.EventHandler<UploadDataCompletedEventArgs> UploadDataCompleted;

        public event System.EventHandler<DicGetCurrentVersionCompletedEventArgs> DicGetCurrentVersionCompleted;

        public event System.EventHandler<DicGetCurrentVersionDataCompletedEventArgs> DicGetCurrentVersionDataCompleted;

        public event System.EventHandler<DicUpdateCompletedEventArgs> DicUpdateCompleted;

        public event System.EventHandler<DicGetDataCompletedEventArgs> DicGetDataCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetupDatabaseCompleted;

        public event System.EventHandler<TestConnectionCompletedEventArgs> TestConnectionCompleted;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ARMGetAllVersionsResponse IService.ARMGetAllVersions(ARMGetAllVersionsRequest request) {
            return base.Channel.ARMGetAllVersions(request);
        }
        
        public System.Collections.Generic.List<ARMVersionInfo> ARMGetAllVersions() {
            ARMGetAllVersionsRequest inValue = new ARMGetAllVersionsRequest();
            ARMGetAllVersionsResponse retVal = ((IService)(this)).ARMGetAllVersions(inValue);
            return retVal.ARMGetAllVersionsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IService.BeginARMGetAllVersions(ARMGetAllVersionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginARMGetAllVersions(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginARMGetAllVersions(System.AsyncCallback callback, object asyncState) {
            ARMGetAllVersionsRequest inValue = new ARMGetAllVersionsRequest();
            return ((IService)(this)).BeginARMGetAllVersions(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ARMGetAllVersionsResponse IService.EndARMGetAllVersions(System.IAsyncResult result) {
            return base.Channel.EndARMGetAllVersions(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<ARMVersionInfo> EndARMGetAllVersions(System.IAsyncResult result) {
            ARMGetAllVersionsResponse retVal = ((IService)(this)).EndARMGetAllVersions(result);
            return retVal.ARMGetAllVersionsResult;
        }
        
        private System.IAsyncResult OnBeginARMGetAllVersions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginARMGetAllVersions(callback, asyncState);
        }
        
        private object[] OnEndARMGetAllVersions(System.IAsyncResult result) {
            System.Collections.Generic.List<ARMVersionInfo> retVal = this.EndARMGetAllVersions(result);
            return new object[] {
                    retVal};
        }
        
        private void OnARMGetAllVersionsCompleted(object state) {
            if ((this.ARMGetAllVersionsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ARMGetAllVersionsCompleted(this, new ARMGetAllVersionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ARMGetAllVersionsAsync() {
            this.ARMGetAllVersionsAsync(null);
        }
        
        public void ARMGetAllVersionsAsync(object userState) {
            if ((this.onBeginARMGetAllVersionsDelegate == null)) {
                this.onBeginARMGetAllVersionsDelegate = new BeginOperationDelegate(this.OnBeginARMGetAllVersions);
            }
            if ((this.onEndARMGetAllVersionsDelegate == null)) {
                this.onEndARMGetAllVersionsDelegate = new EndOperationDelegate(this.OnEndARMGetAllVersions);
            }
            if ((this.onARMGetAllVersionsCompletedDelegate == null)) {
                this.onARMGetAllVersionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnARMGetAllVersionsCompleted);
            }
            base.InvokeAsync(this.onBeginARMGetAllVersionsDelegate, null, this.onEndARMGetAllVersionsDelegate, this.onARMGetAllVersionsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ARMGetCurrentVersionResponse IService.ARMGetCurrentVersion(ARMGetCurrentVersionRequest request) {
            return base.Channel.ARMGetCurrentVersion(request);
        }
        
        public ARMVersionInfo ARMGetCurrentVersion() {
            ARMGetCurrentVersionRequest inValue = new ARMGetCurrentVersionRequest();
            ARMGetCurrentVersionResponse retVal = ((IService)(this)).ARMGetCurrentVersion(inValue);
            return retVal.ARMGetCurrentVersionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IService.BeginARMGetCurrentVersion(ARMGetCurrentVersionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginARMGetCurrentVersion(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginARMGetCurrentVersion(System.AsyncCallback callback, object asyncState) {
            ARMGetCurrentVersionRequest inValue = new ARMGetCurrentVersionRequest();
            return ((IService)(this)).BeginARMGetCurrentVersion(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ARMGetCurrentVersionResponse IService.EndARMGetCurrentVersion(System.IAsyncResult result) {
            return base.Channel.EndARMGetCurrentVersion(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ARMVersionInfo EndARMGetCurrentVersion(System.IAsyncResult result) {
            ARMGetCurrentVersionResponse retVal = ((IService)(this)).EndARMGetCurrentVersion(result);
            return retVal.ARMGetCurrentVersionResult;
        }
        
        private System.IAsyncResult OnBeginARMGetCurrentVersion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginARMGetCurrentVersion(callback, asyncState);
        }
        
        private object[] OnEndARMGetCurrentVersion(System.IAsyncResult result) {
            ARMVersionInfo retVal = this.EndARMGetCurrentVersion(result);
            return new object[] {
                    retVal};
        }
        
        private void OnARMGetCurrentVersionCompleted(object state) {
            if ((this.ARMGetCurrentVersionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ARMGetCurrentVersionCompleted(this, new ARMGetCurrentVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ARMGetCurrentVersionAsync() {
            this.ARMGetCurrentVersionAsync(null);
        }
        
        public void ARMGetCurrentVersionAsync(object userState) {
            if ((this.onBeginARMGetCurrentVersionDelegate == null)) {
                this.onBeginARMGetCurrentVersionDelegate = new BeginOperationDelegate(this.OnBeginARMGetCurrentVersion);
            }
            if ((this.onEndARMGetCurrentVersionDelegate == null)) {
                this.onEndARMGetCurrentVersionDelegate = new EndOperationDelegate(this.OnEndARMGetCurrentVersion);
            }
            if ((this.onARMGetCurrentVersionCompletedDelegate == null)) {
                this.onARMGetCurrentVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnARMGetCurrentVersionCompleted);
            }
            base.InvokeAsync(this.onBeginARMGetCurrentVersionDelegate, null, this.onEndARMGetCurrentVersionDelegate, this.onARMGetCurrentVersionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ARMGetDataResponse IService.ARMGetData(ARMGetDataRequest request) {
            return base.Channel.ARMGetData(request);
        }
        
        public System.IO.Stream ARMGetData(int versionID) {
            ARMGetDataRequest inValue = new ARMGetDataRequest();
            inValue.versionID = versionID;
            ARMGetDataResponse retVal = ((IService)(this)).ARMGetData(inValue);
            return retVal.ARMGetDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IService.BeginARMGetData(ARMGetDataRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginARMGetData(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginARMGetData(int versionID, System.AsyncCallback callback, object asyncState) {
            ARMGetDataRequest inValue = new ARMGetDataRequest();
            inValue.versionID = versionID;
            return ((IService)(this)).BeginARMGetData(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ARMGetDataResponse IService.EndARMGetData(System.IAsyncResult result) {
            return base.Channel.EndARMGetData(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IO.Stream EndARMGetData(System.IAsyncResult result) {
            ARMGetDataResponse retVal = ((IService)(this)).EndARMGetData(result);
            return retVal.ARMGetDataResult;
        }
        
        private System.IAsyncResult OnBeginARMGetData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int versionID = ((int)(inValues[0]));
            return this.BeginARMGetData(versionID, callback, asyncState);
        }
        
        private object[] OnEndARMGetData(System.IAsyncResult result) {
            System.IO.Stream retVal = this.EndARMGetData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnARMGetDataCompleted(object state) {
            if ((this.ARMGetDataCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ARMGetDataCompleted(this, new ARMGetDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ARMGetDataAsync(int versionID) {
            this.ARMGetDataAsync(versionID, null);
        }
        
        public void ARMGetDataAsync(int versionID, object userState) {
            if ((this.onBeginARMGetDataDelegate == null)) {
                this.onBeginARMGetDataDelegate = new BeginOperationDelegate(this.OnBeginARMGetData);
            }
            if ((this.onEndARMGetDataDelegate == null)) {
                this.onEndARMGetDataDelegate = new EndOperationDelegate(this.OnEndARMGetData);
            }
            if ((this.onARMGetDataCompletedDelegate == null)) {
                this.onARMGetDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnARMGetDataCompleted);
            }
            base.InvokeAsync(this.onBeginARMGetDataDelegate, new object[] {
                        versionID}, this.onEndARMGetDataDelegate, this.onARMGetDataCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadDataResponse IService.UploadData(UploadDataRequest request) {
            return base.Channel.UploadData(request);
        }
        
        public ARMVersionInfo UploadData(ARMVersionInfo version, byte[] data) {
            UploadDataRequest inValue = new UploadDataRequest();
            inValue.version = version;
            inValue.data = data;
            UploadDataResponse retVal = ((IService)(this)).UploadData(inValue);
            return retVal.UploadDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IService.BeginUploadData(UploadDataRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadData(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadData(ARMVersionInfo version, byte[] data, System.AsyncCallback callback, object asyncState) {
            UploadDataRequest inValue = new UploadDataRequest();
            inValue.version = version;
            inValue.data = data;
            return ((IService)(this)).BeginUploadData(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadDataResponse IService.EndUploadData(System.IAsyncResult result) {
            return base.Channel.EndUploadData(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ARMVersionInfo EndUploadData(System.IAsyncResult result) {
            UploadDataResponse retVal = ((IService)(this)).EndUploadData(result);
            return retVal.UploadDataResult;
        }
        
        private System.IAsyncResult OnBeginUploadData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ARMVersionInfo version = ((ARMVersionInfo)(inValues[0]));
            byte[] data = ((byte[])(inValues[1]));
            return this.BeginUploadData(version, data, callback, asyncState);
        }
        
        private object[] OnEndUploadData(System.IAsyncResult result) {
            ARMVersionInfo retVal = this.EndUploadData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUploadDataCompleted(object state) {
            if ((this.UploadDataCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UploadDataCompleted(this, new UploadDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UploadDataAsync(ARMVersionInfo version, byte[] data) {
            this.UploadDataAsync(version, data, null);
        }
        
        public void UploadDataAsync(ARMVersionInfo version, byte[] data, object userState) {
            if ((this.onBeginUploadDataDelegate == null)) {
                this.onBeginUploadDataDelegate = new BeginOperationDelegate(this.OnBeginUploadData);
            }
            if ((this.onEndUploadDataDelegate == null)) {
                this.onEndUploadDataDelegate = new EndOperationDelegate(this.OnEndUploadData);
            }
            if ((this.onUploadDataCompletedDelegate == null)) {
                this.onUploadDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadDataCompleted);
            }
            base.InvokeAsync(this.onBeginUploadDataDelegate, new object[] {
                        version,
                        data}, this.onEndUploadDataDelegate, this.onUploadDataCompletedDelegate, userState);
        }

        public string DicGetCurrentVersion() {
            return base.Channel.DicGetCurrentVersion();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDicGetCurrentVersion(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDicGetCurrentVersion(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndDicGetCurrentVersion(System.IAsyncResult result) {
            return base.Channel.EndDicGetCurrentVersion(result);
        }

        private System.IAsyncResult OnBeginDicGetCurrentVersion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginDicGetCurrentVersion(callback, asyncState);
        }

        private object[] OnEndDicGetCurrentVersion(System.IAsyncResult result) {
            string retVal = this.EndDicGetCurrentVersion(result);
            return new object[] {retVal};
        }

        private void OnDicGetCurrentVersionCompleted(object state) {
            if ((this.DicGetCurrentVersionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DicGetCurrentVersionCompleted(this, new DicGetCurrentVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DicGetCurrentVersionAsync() {
            this.DicGetCurrentVersionAsync(null);
        }

        public void DicGetCurrentVersionAsync(object userState) {
            if ((this.onBeginDicGetCurrentVersionDelegate == null)) {
                this.onBeginDicGetCurrentVersionDelegate = new BeginOperationDelegate(this.OnBeginDicGetCurrentVersion);
            }
            if ((this.onEndDicGetCurrentVersionDelegate == null)) {
                this.onEndDicGetCurrentVersionDelegate = new EndOperationDelegate(this.OnEndDicGetCurrentVersion);
            }
            if ((this.onDicGetCurrentVersionCompletedDelegate == null)) {
                this.onDicGetCurrentVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDicGetCurrentVersionCompleted);
            }
            base.InvokeAsync(this.onBeginDicGetCurrentVersionDelegate, null, this.onEndDicGetCurrentVersionDelegate, this.onDicGetCurrentVersionCompletedDelegate, userState);
        }

        public DicVersionInfo DicGetCurrentVersionData() {
            return base.Channel.DicGetCurrentVersionData();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDicGetCurrentVersionData(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDicGetCurrentVersionData(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DicVersionInfo EndDicGetCurrentVersionData(System.IAsyncResult result) {
            return base.Channel.EndDicGetCurrentVersionData(result);
        }

        private System.IAsyncResult OnBeginDicGetCurrentVersionData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginDicGetCurrentVersionData(callback, asyncState);
        }

        private object[] OnEndDicGetCurrentVersionData(System.IAsyncResult result) {
            DicVersionInfo retVal = this.EndDicGetCurrentVersionData(result);
            return new object[] {retVal};
        }

        private void OnDicGetCurrentVersionDataCompleted(object state) {
            if ((this.DicGetCurrentVersionDataCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DicGetCurrentVersionDataCompleted(this, new DicGetCurrentVersionDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DicGetCurrentVersionDataAsync() {
            this.DicGetCurrentVersionDataAsync(null);
        }

        public void DicGetCurrentVersionDataAsync(object userState) {
            if ((this.onBeginDicGetCurrentVersionDataDelegate == null)) {
                this.onBeginDicGetCurrentVersionDataDelegate = new BeginOperationDelegate(this.OnBeginDicGetCurrentVersionData);
            }
            if ((this.onEndDicGetCurrentVersionDataDelegate == null)) {
                this.onEndDicGetCurrentVersionDataDelegate = new EndOperationDelegate(this.OnEndDicGetCurrentVersionData);
            }
            if ((this.onDicGetCurrentVersionDataCompletedDelegate == null)) {
                this.onDicGetCurrentVersionDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDicGetCurrentVersionDataCompleted);
            }
            base.InvokeAsync(this.onBeginDicGetCurrentVersionDataDelegate, null, this.onEndDicGetCurrentVersionDataDelegate, this.onDicGetCurrentVersionDataCompletedDelegate, userState);
        }

        public DicVersionInfo DicUpdate(DicVersionTypes type, string version, string comment, string author) {
            return base.Channel.DicUpdate(type, version, comment, author);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDicUpdate(DicVersionTypes type, string version, string comment, string author, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDicUpdate(type, version, comment, author, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DicVersionInfo EndDicUpdate(System.IAsyncResult result) {
            return base.Channel.EndDicUpdate(result);
        }

        private System.IAsyncResult OnBeginDicUpdate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DicVersionTypes type = ((DicVersionTypes)(inValues[0]));
            string version = ((string)(inValues[1]));
            string comment = ((string)(inValues[2]));
            string author = ((string)(inValues[3]));
            return this.BeginDicUpdate(type, version, comment, author, callback, asyncState);
        }

        private object[] OnEndDicUpdate(System.IAsyncResult result) {
            DicVersionInfo retVal = this.EndDicUpdate(result);
            return new object[] {retVal};
        }

        private void OnDicUpdateCompleted(object state) {
            if ((this.DicUpdateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DicUpdateCompleted(this, new DicUpdateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DicUpdateAsync(DicVersionTypes type, string version, string comment, string author) {
            this.DicUpdateAsync(type, version, comment, author, null);
        }

        public void DicUpdateAsync(DicVersionTypes type, string version, string comment, string author, object userState) {
            if ((this.onBeginDicUpdateDelegate == null)) {
                this.onBeginDicUpdateDelegate = new BeginOperationDelegate(this.OnBeginDicUpdate);
            }
            if ((this.onEndDicUpdateDelegate == null)) {
                this.onEndDicUpdateDelegate = new EndOperationDelegate(this.OnEndDicUpdate);
            }
            if ((this.onDicUpdateCompletedDelegate == null)) {
                this.onDicUpdateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDicUpdateCompleted);
            }
            base.InvokeAsync(this.onBeginDicUpdateDelegate, new object[] {
                        type,
                        version,
                        comment,
                        author}, this.onEndDicUpdateDelegate, this.onDicUpdateCompletedDelegate, userState);
        }

        public byte[] DicGetData() {
            return base.Channel.DicGetData();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDicGetData(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDicGetData(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public byte[] EndDicGetData(System.IAsyncResult result) {
            return base.Channel.EndDicGetData(result);
        }

        private System.IAsyncResult OnBeginDicGetData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginDicGetData(callback, asyncState);
        }

        private object[] OnEndDicGetData(System.IAsyncResult result) {
            byte[] retVal = this.EndDicGetData(result);
            return new object[] {retVal};
        }

        private void OnDicGetDataCompleted(object state) {
            if ((this.DicGetDataCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DicGetDataCompleted(this, new DicGetDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DicGetDataAsync() {
            this.DicGetDataAsync(null);
        }

        public void DicGetDataAsync(object userState) {
            if ((this.onBeginDicGetDataDelegate == null)) {
                this.onBeginDicGetDataDelegate = new BeginOperationDelegate(this.OnBeginDicGetData);
            }
            if ((this.onEndDicGetDataDelegate == null)) {
                this.onEndDicGetDataDelegate = new EndOperationDelegate(this.OnEndDicGetData);
            }
            if ((this.onDicGetDataCompletedDelegate == null)) {
                this.onDicGetDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDicGetDataCompleted);
            }
            base.InvokeAsync(this.onBeginDicGetDataDelegate, null, this.onEndDicGetDataDelegate, this.onDicGetDataCompletedDelegate, userState);
        }

        public void SetupDatabase() {
            base.Channel.SetupDatabase();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetupDatabase(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetupDatabase(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetupDatabase(System.IAsyncResult result) {
            base.Channel.EndSetupDatabase(result);
        }

        private System.IAsyncResult OnBeginSetupDatabase(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginSetupDatabase(callback, asyncState);
        }

        private object[] OnEndSetupDatabase(System.IAsyncResult result) {
            this.EndSetupDatabase(result);
            return null;
        }

        private void OnSetupDatabaseCompleted(object state) {
            if ((this.SetupDatabaseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetupDatabaseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SetupDatabaseAsync() {
            this.SetupDatabaseAsync(null);
        }

        public void SetupDatabaseAsync(object userState) {
            if ((this.onBeginSetupDatabaseDelegate == null)) {
                this.onBeginSetupDatabaseDelegate = new BeginOperationDelegate(this.OnBeginSetupDatabase);
            }
            if ((this.onEndSetupDatabaseDelegate == null)) {
                this.onEndSetupDatabaseDelegate = new EndOperationDelegate(this.OnEndSetupDatabase);
            }
            if ((this.onSetupDatabaseCompletedDelegate == null)) {
                this.onSetupDatabaseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetupDatabaseCompleted);
            }
            base.InvokeAsync(this.onBeginSetupDatabaseDelegate, null, this.onEndSetupDatabaseDelegate, this.onSetupDatabaseCompletedDelegate, userState);
        }

        public string TestConnection() {
            return base.Channel.TestConnection();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTestConnection(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTestConnection(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndTestConnection(System.IAsyncResult result) {
            return base.Channel.EndTestConnection(result);
        }

        private System.IAsyncResult OnBeginTestConnection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginTestConnection(callback, asyncState);
        }

        private object[] OnEndTestConnection(System.IAsyncResult result) {
            string retVal = this.EndTestConnection(result);
            return new object[] {retVal};
        }

        private void OnTestConnectionCompleted(object state) {
            if ((this.TestConnectionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TestConnectionCompleted(this, new TestConnectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void TestConnectionAsync() {
            this.TestConnectionAsync(null);
        }

        public void TestConnectionAsync(object userState) {
            if ((this.onBeginTestConnectionDelegate == null)) {
                this.onBeginTestConnectionDelegate = new BeginOperationDelegate(this.OnBeginTestConnection);
            }
            if ((this.onEndTestConnectionDelegate == null)) {
                this.onEndTestConnectionDelegate = new EndOperationDelegate(this.OnEndTestConnection);
            }
            if ((this.onTestConnectionCompletedDelegate == null)) {
                this.onTestConnectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTestConnectionCompleted);
            }
            base.InvokeAsync(this.onBeginTestConnectionDelegate, null, this.onEndTestConnectionDelegate, this.onTestConnectionCompletedDelegate, userState);
        }
    }
}
