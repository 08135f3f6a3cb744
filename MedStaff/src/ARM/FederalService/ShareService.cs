namespace MedStaff.ARM.FederalService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ServiceClient : System.ServiceModel.ClientBase<IService>, IService
    {
        
        private System.ServiceModel.ClientBase<IService>.BeginOperationDelegate onBeginTestConnectionDelegate;
        
        private System.ServiceModel.ClientBase<IService>.EndOperationDelegate onEndTestConnectionDelegate;

        private System.Threading.SendOrPostCallback onTestConnectionCompletedDelegate;

        private System.ServiceModel.ClientBase<IService>.BeginOperationDelegate onBeginGetSessionStateDelegate;

        private System.ServiceModel.ClientBase<IService>.EndOperationDelegate onEndGetSessionStateDelegate;

        private System.Threading.SendOrPostCallback onGetSessionStateCompletedDelegate;

        private System.ServiceModel.ClientBase<IService>.BeginOperationDelegate onBeginGetXmlLogDelegate;

        private System.ServiceModel.ClientBase<IService>.EndOperationDelegate onEndGetXmlLogDelegate;

        private System.Threading.SendOrPostCallback onGetXmlLogCompletedDelegate;

        private System.ServiceModel.ClientBase<IService>.BeginOperationDelegate onBeginGetSessionLogDelegate;

        private System.ServiceModel.ClientBase<IService>.EndOperationDelegate onEndGetSessionLogDelegate;

        private System.Threading.SendOrPostCallback onGetSessionLogCompletedDelegate;

        private System.ServiceModel.ClientBase<IService>.BeginOperationDelegate onBeginGetEmployeeDelegate;

        private System.ServiceModel.ClientBase<IService>.EndOperationDelegate onEndGetEmployeeDelegate;

        private System.Threading.SendOrPostCallback onGetEmployeeCompletedDelegate;

        private System.ServiceModel.ClientBase<IService>.BeginOperationDelegate onBeginGetEmployeeZippedDelegate;

        private System.ServiceModel.ClientBase<IService>.EndOperationDelegate onEndGetEmployeeZippedDelegate;

        private System.Threading.SendOrPostCallback onGetEmployeeZippedCompletedDelegate;

        private System.ServiceModel.ClientBase<IService>.BeginOperationDelegate onBeginGetEmployeesDelegate;

        private System.ServiceModel.ClientBase<IService>.EndOperationDelegate onEndGetEmployeesDelegate;

        private System.Threading.SendOrPostCallback onGetEmployeesCompletedDelegate;

        private System.ServiceModel.ClientBase<IService>.BeginOperationDelegate onBeginGetEmployeesZippedDelegate;

        private System.ServiceModel.ClientBase<IService>.EndOperationDelegate onEndGetEmployeesZippedDelegate;

        private System.Threading.SendOrPostCallback onGetEmployeesZippedCompletedDelegate;

        private System.ServiceModel.ClientBase<IService>.BeginOperationDelegate onBeginGetStaffDelegate;

        private System.ServiceModel.ClientBase<IService>.EndOperationDelegate onEndGetStaffDelegate;

        private System.Threading.SendOrPostCallback onGetStaffCompletedDelegate;

        private System.ServiceModel.ClientBase<IService>.BeginOperationDelegate onBeginGetStaffZippedDelegate;

        private System.ServiceModel.ClientBase<IService>.EndOperationDelegate onEndGetStaffZippedDelegate;

        private System.Threading.SendOrPostCallback onGetStaffZippedCompletedDelegate;

        private System.ServiceModel.ClientBase<IService>.BeginOperationDelegate onBeginPutEmployeeDelegate;

        private System.ServiceModel.ClientBase<IService>.EndOperationDelegate onEndPutEmployeeDelegate;

        private System.Threading.SendOrPostCallback onPutEmployeeCompletedDelegate;

        private System.ServiceModel.ClientBase<IService>.BeginOperationDelegate onBeginPutEmployeeZippedDelegate;

        private System.ServiceModel.ClientBase<IService>.EndOperationDelegate onEndPutEmployeeZippedDelegate;

        private System.Threading.SendOrPostCallback onPutEmployeeZippedCompletedDelegate;

        private System.ServiceModel.ClientBase<IService>.BeginOperationDelegate onBeginPutStaffDelegate;

        private System.ServiceModel.ClientBase<IService>.EndOperationDelegate onEndPutStaffDelegate;

        private System.Threading.SendOrPostCallback onPutStaffCompletedDelegate;

        private System.ServiceModel.ClientBase<IService>.BeginOperationDelegate onBeginPutStaffZippedDelegate;

        private System.ServiceModel.ClientBase<IService>.EndOperationDelegate onEndPutStaffZippedDelegate;

        private System.Threading.SendOrPostCallback onPutStaffZippedCompletedDelegate;

        public ServiceClient()
        {
        }
        
        public ServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public ServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public event System.EventHandler<TestConnectionCompletedEventArgs> TestConnectionCompleted;
        
        public event System.EventHandler<GetSessionStateCompletedEventArgs> GetSessionStateCompleted;
        
        public event System.EventHandler<GetXmlLogCompletedEventArgs> GetXmlLogCompleted;
        
        public event System.EventHandler<GetSessionLogCompletedEventArgs> GetSessionLogCompleted;

        public event System.EventHandler<GetEmployeeCompletedEventArgs> GetEmployeeCompleted;

        public event System.EventHandler<GetEmployeeZippedCompletedEventArgs> GetEmployeeZippedCompleted;

        public event System.EventHandler<GetEmployeesCompletedEventArgs> GetEmployeesCompleted;

        public event System.EventHandler<GetEmployeesZippedCompletedEventArgs> GetEmployeesZippedCompleted;

        public event System.EventHandler<GetStaffCompletedEventArgs> GetStaffCompleted;

        public event System.EventHandler<GetStaffZippedCompletedEventArgs> GetStaffZippedCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PutEmployeeCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PutEmployeeZippedCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PutStaffCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PutStaffZippedCompleted;

        public string TestConnection()
        {
            return base.Channel.TestConnection();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTestConnection(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginTestConnection(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndTestConnection(System.IAsyncResult result)
        {
            return base.Channel.EndTestConnection(result);
        }
        
        private System.IAsyncResult OnBeginTestConnection(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginTestConnection(callback, asyncState);
        }
        
        private object[] OnEndTestConnection(System.IAsyncResult result)
        {
            string retVal = this.EndTestConnection(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTestConnectionCompleted(object state)
        {
            if ((this.TestConnectionCompleted != null))
            {
                System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs)(state));
                this.TestConnectionCompleted(this, new TestConnectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TestConnectionAsync()
        {
            this.TestConnectionAsync(null);
        }
        
        public void TestConnectionAsync(object userState)
        {
            if ((this.onBeginTestConnectionDelegate == null))
            {
                this.onBeginTestConnectionDelegate = new System.ServiceModel.ClientBase<IService>.BeginOperationDelegate(this.OnBeginTestConnection);
            }
            if ((this.onEndTestConnectionDelegate == null))
            {
                this.onEndTestConnectionDelegate = new System.ServiceModel.ClientBase<IService>.EndOperationDelegate(this.OnEndTestConnection);
            }
            if ((this.onTestConnectionCompletedDelegate == null))
            {
                this.onTestConnectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTestConnectionCompleted);
            }
            base.InvokeAsync(this.onBeginTestConnectionDelegate, null, this.onEndTestConnectionDelegate, this.onTestConnectionCompletedDelegate, userState);
        }
        
        public SessionState GetSessionState(System.Guid sessionID)
        {
            return base.Channel.GetSessionState(sessionID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSessionState(System.Guid sessionID, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetSessionState(sessionID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SessionState EndGetSessionState(System.IAsyncResult result)
        {
            return base.Channel.EndGetSessionState(result);
        }
        
        private System.IAsyncResult OnBeginGetSessionState(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Guid sessionID = ((System.Guid)(inValues[0]));
            return this.BeginGetSessionState(sessionID, callback, asyncState);
        }
        
        private object[] OnEndGetSessionState(System.IAsyncResult result)
        {
            SessionState retVal = this.EndGetSessionState(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSessionStateCompleted(object state)
        {
            if ((this.GetSessionStateCompleted != null))
            {
                System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSessionStateCompleted(this, new GetSessionStateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSessionStateAsync(System.Guid sessionID)
        {
            this.GetSessionStateAsync(sessionID, null);
        }
        
        public void GetSessionStateAsync(System.Guid sessionID, object userState)
        {
            if ((this.onBeginGetSessionStateDelegate == null))
            {
                this.onBeginGetSessionStateDelegate = new System.ServiceModel.ClientBase<IService>.BeginOperationDelegate(this.OnBeginGetSessionState);
            }
            if ((this.onEndGetSessionStateDelegate == null))
            {
                this.onEndGetSessionStateDelegate = new System.ServiceModel.ClientBase<IService>.EndOperationDelegate(this.OnEndGetSessionState);
            }
            if ((this.onGetSessionStateCompletedDelegate == null))
            {
                this.onGetSessionStateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSessionStateCompleted);
            }
            base.InvokeAsync(this.onBeginGetSessionStateDelegate, new object[] {
                        sessionID}, this.onEndGetSessionStateDelegate, this.onGetSessionStateCompletedDelegate, userState);
        }
        
        public XmlResponse GetXmlLog(System.Guid rirXmlID)
        {
            return base.Channel.GetXmlLog(rirXmlID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetXmlLog(System.Guid rirXmlID, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetXmlLog(rirXmlID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public XmlResponse EndGetXmlLog(System.IAsyncResult result)
        {
            return base.Channel.EndGetXmlLog(result);
        }
        
        private System.IAsyncResult OnBeginGetXmlLog(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Guid rirXmlID = ((System.Guid)(inValues[0]));
            return this.BeginGetXmlLog(rirXmlID, callback, asyncState);
        }
        
        private object[] OnEndGetXmlLog(System.IAsyncResult result)
        {
            XmlResponse retVal = this.EndGetXmlLog(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetXmlLogCompleted(object state)
        {
            if ((this.GetXmlLogCompleted != null))
            {
                System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetXmlLogCompleted(this, new GetXmlLogCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetXmlLogAsync(System.Guid rirXmlID)
        {
            this.GetXmlLogAsync(rirXmlID, null);
        }
        
        public void GetXmlLogAsync(System.Guid rirXmlID, object userState)
        {
            if ((this.onBeginGetXmlLogDelegate == null))
            {
                this.onBeginGetXmlLogDelegate = new System.ServiceModel.ClientBase<IService>.BeginOperationDelegate(this.OnBeginGetXmlLog);
            }
            if ((this.onEndGetXmlLogDelegate == null))
            {
                this.onEndGetXmlLogDelegate = new System.ServiceModel.ClientBase<IService>.EndOperationDelegate(this.OnEndGetXmlLog);
            }
            if ((this.onGetXmlLogCompletedDelegate == null))
            {
                this.onGetXmlLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetXmlLogCompleted);
            }
            base.InvokeAsync(this.onBeginGetXmlLogDelegate, new object[] {
                        rirXmlID}, this.onEndGetXmlLogDelegate, this.onGetXmlLogCompletedDelegate, userState);
        }
        
        public SessionResponse GetSessionLog(System.Guid sessionID)
        {
            return base.Channel.GetSessionLog(sessionID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSessionLog(System.Guid sessionID, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetSessionLog(sessionID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SessionResponse EndGetSessionLog(System.IAsyncResult result)
        {
            return base.Channel.EndGetSessionLog(result);
        }
        
        private System.IAsyncResult OnBeginGetSessionLog(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Guid sessionID = ((System.Guid)(inValues[0]));
            return this.BeginGetSessionLog(sessionID, callback, asyncState);
        }
        
        private object[] OnEndGetSessionLog(System.IAsyncResult result)
        {
            SessionResponse retVal = this.EndGetSessionLog(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSessionLogCompleted(object state)
        {
            if ((this.GetSessionLogCompleted != null))
            {
                System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSessionLogCompleted(this, new GetSessionLogCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSessionLogAsync(System.Guid sessionID)
        {
            this.GetSessionLogAsync(sessionID, null);
        }
        
        public void GetSessionLogAsync(System.Guid sessionID, object userState)
        {
            if ((this.onBeginGetSessionLogDelegate == null))
            {
                this.onBeginGetSessionLogDelegate = new System.ServiceModel.ClientBase<IService>.BeginOperationDelegate(this.OnBeginGetSessionLog);
            }
            if ((this.onEndGetSessionLogDelegate == null))
            {
                this.onEndGetSessionLogDelegate = new System.ServiceModel.ClientBase<IService>.EndOperationDelegate(this.OnEndGetSessionLog);
            }
            if ((this.onGetSessionLogCompletedDelegate == null))
            {
                this.onGetSessionLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSessionLogCompleted);
            }
            base.InvokeAsync(this.onBeginGetSessionLogDelegate, new object[] {
                        sessionID}, this.onEndGetSessionLogDelegate, this.onGetSessionLogCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<Employee> GetEmployee(string value)
        {
            return base.Channel.GetEmployee(value);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEmployee(string value, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetEmployee(value, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Employee> EndGetEmployee(System.IAsyncResult result)
        {
            return base.Channel.EndGetEmployee(result);
        }
        
        private System.IAsyncResult OnBeginGetEmployee(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string value = ((string)(inValues[0]));
            return this.BeginGetEmployee(value, callback, asyncState);
        }
        
        private object[] OnEndGetEmployee(System.IAsyncResult result)
        {
            System.Collections.Generic.List<Employee> retVal = this.EndGetEmployee(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetEmployeeCompleted(object state)
        {
            if ((this.GetEmployeeCompleted != null))
            {
                System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEmployeeCompleted(this, new GetEmployeeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEmployeeAsync(string value)
        {
            this.GetEmployeeAsync(value, null);
        }
        
        public void GetEmployeeAsync(string value, object userState)
        {
            if ((this.onBeginGetEmployeeDelegate == null))
            {
                this.onBeginGetEmployeeDelegate = new System.ServiceModel.ClientBase<IService>.BeginOperationDelegate(this.OnBeginGetEmployee);
            }
            if ((this.onEndGetEmployeeDelegate == null))
            {
                this.onEndGetEmployeeDelegate = new System.ServiceModel.ClientBase<IService>.EndOperationDelegate(this.OnEndGetEmployee);
            }
            if ((this.onGetEmployeeCompletedDelegate == null))
            {
                this.onGetEmployeeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEmployeeCompleted);
            }
            base.InvokeAsync(this.onBeginGetEmployeeDelegate, new object[] {
                        value}, this.onEndGetEmployeeDelegate, this.onGetEmployeeCompletedDelegate, userState);
        }
        
        public string GetEmployeeZipped(string value)
        {
            return base.Channel.GetEmployeeZipped(value);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEmployeeZipped(string value, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetEmployeeZipped(value, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetEmployeeZipped(System.IAsyncResult result)
        {
            return base.Channel.EndGetEmployeeZipped(result);
        }
        
        private System.IAsyncResult OnBeginGetEmployeeZipped(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string value = ((string)(inValues[0]));
            return this.BeginGetEmployeeZipped(value, callback, asyncState);
        }
        
        private object[] OnEndGetEmployeeZipped(System.IAsyncResult result)
        {
            string retVal = this.EndGetEmployeeZipped(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetEmployeeZippedCompleted(object state)
        {
            if ((this.GetEmployeeZippedCompleted != null))
            {
                System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEmployeeZippedCompleted(this, new GetEmployeeZippedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEmployeeZippedAsync(string value)
        {
            this.GetEmployeeZippedAsync(value, null);
        }
        
        public void GetEmployeeZippedAsync(string value, object userState)
        {
            if ((this.onBeginGetEmployeeZippedDelegate == null))
            {
                this.onBeginGetEmployeeZippedDelegate = new System.ServiceModel.ClientBase<IService>.BeginOperationDelegate(this.OnBeginGetEmployeeZipped);
            }
            if ((this.onEndGetEmployeeZippedDelegate == null))
            {
                this.onEndGetEmployeeZippedDelegate = new System.ServiceModel.ClientBase<IService>.EndOperationDelegate(this.OnEndGetEmployeeZipped);
            }
            if ((this.onGetEmployeeZippedCompletedDelegate == null))
            {
                this.onGetEmployeeZippedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEmployeeZippedCompleted);
            }
            base.InvokeAsync(this.onBeginGetEmployeeZippedDelegate, new object[] {
                        value}, this.onEndGetEmployeeZippedDelegate, this.onGetEmployeeZippedCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<Employee> GetEmployees(string oid)
        {
            return base.Channel.GetEmployees(oid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEmployees(string oid, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetEmployees(oid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Employee> EndGetEmployees(System.IAsyncResult result)
        {
            return base.Channel.EndGetEmployees(result);
        }
        
        private System.IAsyncResult OnBeginGetEmployees(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string oid = ((string)(inValues[0]));
            return this.BeginGetEmployees(oid, callback, asyncState);
        }
        
        private object[] OnEndGetEmployees(System.IAsyncResult result)
        {
            System.Collections.Generic.List<Employee> retVal = this.EndGetEmployees(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetEmployeesCompleted(object state)
        {
            if ((this.GetEmployeesCompleted != null))
            {
                System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEmployeesCompleted(this, new GetEmployeesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEmployeesAsync(string oid)
        {
            this.GetEmployeesAsync(oid, null);
        }
        
        public void GetEmployeesAsync(string oid, object userState)
        {
            if ((this.onBeginGetEmployeesDelegate == null))
            {
                this.onBeginGetEmployeesDelegate = new System.ServiceModel.ClientBase<IService>.BeginOperationDelegate(this.OnBeginGetEmployees);
            }
            if ((this.onEndGetEmployeesDelegate == null))
            {
                this.onEndGetEmployeesDelegate = new System.ServiceModel.ClientBase<IService>.EndOperationDelegate(this.OnEndGetEmployees);
            }
            if ((this.onGetEmployeesCompletedDelegate == null))
            {
                this.onGetEmployeesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEmployeesCompleted);
            }
            base.InvokeAsync(this.onBeginGetEmployeesDelegate, new object[] {
                        oid}, this.onEndGetEmployeesDelegate, this.onGetEmployeesCompletedDelegate, userState);
        }
        
        public string GetEmployeesZipped(string oid)
        {
            return base.Channel.GetEmployeesZipped(oid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEmployeesZipped(string oid, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetEmployeesZipped(oid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetEmployeesZipped(System.IAsyncResult result)
        {
            return base.Channel.EndGetEmployeesZipped(result);
        }
        
        private System.IAsyncResult OnBeginGetEmployeesZipped(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string oid = ((string)(inValues[0]));
            return this.BeginGetEmployeesZipped(oid, callback, asyncState);
        }
        
        private object[] OnEndGetEmployeesZipped(System.IAsyncResult result)
        {
            string retVal = this.EndGetEmployeesZipped(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetEmployeesZippedCompleted(object state)
        {
            if ((this.GetEmployeesZippedCompleted != null))
            {
                System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEmployeesZippedCompleted(this, new GetEmployeesZippedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEmployeesZippedAsync(string oid)
        {
            this.GetEmployeesZippedAsync(oid, null);
        }
        
        public void GetEmployeesZippedAsync(string oid, object userState)
        {
            if ((this.onBeginGetEmployeesZippedDelegate == null))
            {
                this.onBeginGetEmployeesZippedDelegate = new System.ServiceModel.ClientBase<IService>.BeginOperationDelegate(this.OnBeginGetEmployeesZipped);
            }
            if ((this.onEndGetEmployeesZippedDelegate == null))
            {
                this.onEndGetEmployeesZippedDelegate = new System.ServiceModel.ClientBase<IService>.EndOperationDelegate(this.OnEndGetEmployeesZipped);
            }
            if ((this.onGetEmployeesZippedCompletedDelegate == null))
            {
                this.onGetEmployeesZippedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEmployeesZippedCompleted);
            }
            base.InvokeAsync(this.onBeginGetEmployeesZippedDelegate, new object[] {
                        oid}, this.onEndGetEmployeesZippedDelegate, this.onGetEmployeesZippedCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<StaffEntry> GetStaff(string oid)
        {
            return base.Channel.GetStaff(oid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetStaff(string oid, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetStaff(oid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<StaffEntry> EndGetStaff(System.IAsyncResult result)
        {
            return base.Channel.EndGetStaff(result);
        }
        
        private System.IAsyncResult OnBeginGetStaff(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string oid = ((string)(inValues[0]));
            return this.BeginGetStaff(oid, callback, asyncState);
        }
        
        private object[] OnEndGetStaff(System.IAsyncResult result)
        {
            System.Collections.Generic.List<StaffEntry> retVal = this.EndGetStaff(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetStaffCompleted(object state)
        {
            if ((this.GetStaffCompleted != null))
            {
                System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetStaffCompleted(this, new GetStaffCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetStaffAsync(string oid)
        {
            this.GetStaffAsync(oid, null);
        }
        
        public void GetStaffAsync(string oid, object userState)
        {
            if ((this.onBeginGetStaffDelegate == null))
            {
                this.onBeginGetStaffDelegate = new System.ServiceModel.ClientBase<IService>.BeginOperationDelegate(this.OnBeginGetStaff);
            }
            if ((this.onEndGetStaffDelegate == null))
            {
                this.onEndGetStaffDelegate = new System.ServiceModel.ClientBase<IService>.EndOperationDelegate(this.OnEndGetStaff);
            }
            if ((this.onGetStaffCompletedDelegate == null))
            {
                this.onGetStaffCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetStaffCompleted);
            }
            base.InvokeAsync(this.onBeginGetStaffDelegate, new object[] {
                        oid}, this.onEndGetStaffDelegate, this.onGetStaffCompletedDelegate, userState);
        }
        
        public string GetStaffZipped(string oid)
        {
            return base.Channel.GetStaffZipped(oid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetStaffZipped(string oid, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetStaffZipped(oid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetStaffZipped(System.IAsyncResult result)
        {
            return base.Channel.EndGetStaffZipped(result);
        }
        
        private System.IAsyncResult OnBeginGetStaffZipped(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string oid = ((string)(inValues[0]));
            return this.BeginGetStaffZipped(oid, callback, asyncState);
        }
        
        private object[] OnEndGetStaffZipped(System.IAsyncResult result)
        {
            string retVal = this.EndGetStaffZipped(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetStaffZippedCompleted(object state)
        {
            if ((this.GetStaffZippedCompleted != null))
            {
                System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetStaffZippedCompleted(this, new GetStaffZippedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetStaffZippedAsync(string oid)
        {
            this.GetStaffZippedAsync(oid, null);
        }
        
        public void GetStaffZippedAsync(string oid, object userState)
        {
            if ((this.onBeginGetStaffZippedDelegate == null))
            {
                this.onBeginGetStaffZippedDelegate = new System.ServiceModel.ClientBase<IService>.BeginOperationDelegate(this.OnBeginGetStaffZipped);
            }
            if ((this.onEndGetStaffZippedDelegate == null))
            {
                this.onEndGetStaffZippedDelegate = new System.ServiceModel.ClientBase<IService>.EndOperationDelegate(this.OnEndGetStaffZipped);
            }
            if ((this.onGetStaffZippedCompletedDelegate == null))
            {
                this.onGetStaffZippedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetStaffZippedCompleted);
            }
            base.InvokeAsync(this.onBeginGetStaffZippedDelegate, new object[] {
                        oid}, this.onEndGetStaffZippedDelegate, this.onGetStaffZippedCompletedDelegate, userState);
        }
        
        public void PutEmployee(System.Collections.Generic.List<Employee> employee, XmlRequest xmlInfo)
        {
            base.Channel.PutEmployee(employee, xmlInfo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPutEmployee(System.Collections.Generic.List<Employee> employee, XmlRequest xmlInfo, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPutEmployee(employee, xmlInfo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPutEmployee(System.IAsyncResult result)
        {
            base.Channel.EndPutEmployee(result);
        }
        
        private System.IAsyncResult OnBeginPutEmployee(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Collections.Generic.List<Employee> employee = ((System.Collections.Generic.List<Employee>)(inValues[0]));
            XmlRequest xmlInfo = ((XmlRequest)(inValues[1]));
            return this.BeginPutEmployee(employee, xmlInfo, callback, asyncState);
        }
        
        private object[] OnEndPutEmployee(System.IAsyncResult result)
        {
            this.EndPutEmployee(result);
            return null;
        }
        
        private void OnPutEmployeeCompleted(object state)
        {
            if ((this.PutEmployeeCompleted != null))
            {
                System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs)(state));
                this.PutEmployeeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PutEmployeeAsync(System.Collections.Generic.List<Employee> employee, XmlRequest xmlInfo)
        {
            this.PutEmployeeAsync(employee, xmlInfo, null);
        }
        
        public void PutEmployeeAsync(System.Collections.Generic.List<Employee> employee, XmlRequest xmlInfo, object userState)
        {
            if ((this.onBeginPutEmployeeDelegate == null))
            {
                this.onBeginPutEmployeeDelegate = new System.ServiceModel.ClientBase<IService>.BeginOperationDelegate(this.OnBeginPutEmployee);
            }
            if ((this.onEndPutEmployeeDelegate == null))
            {
                this.onEndPutEmployeeDelegate = new System.ServiceModel.ClientBase<IService>.EndOperationDelegate(this.OnEndPutEmployee);
            }
            if ((this.onPutEmployeeCompletedDelegate == null))
            {
                this.onPutEmployeeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPutEmployeeCompleted);
            }
            base.InvokeAsync(this.onBeginPutEmployeeDelegate, new object[] {
                        employee,
                        xmlInfo}, this.onEndPutEmployeeDelegate, this.onPutEmployeeCompletedDelegate, userState);
        }
        
        public void PutEmployeeZipped(string encodedString, XmlRequest xmlInfo)
        {
            base.Channel.PutEmployeeZipped(encodedString, xmlInfo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPutEmployeeZipped(string encodedString, XmlRequest xmlInfo, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPutEmployeeZipped(encodedString, xmlInfo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPutEmployeeZipped(System.IAsyncResult result)
        {
            base.Channel.EndPutEmployeeZipped(result);
        }
        
        private System.IAsyncResult OnBeginPutEmployeeZipped(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string encodedString = ((string)(inValues[0]));
            XmlRequest xmlInfo = ((XmlRequest)(inValues[1]));
            return this.BeginPutEmployeeZipped(encodedString, xmlInfo, callback, asyncState);
        }
        
        private object[] OnEndPutEmployeeZipped(System.IAsyncResult result)
        {
            this.EndPutEmployeeZipped(result);
            return null;
        }
        
        private void OnPutEmployeeZippedCompleted(object state)
        {
            if ((this.PutEmployeeZippedCompleted != null))
            {
                System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs)(state));
                this.PutEmployeeZippedCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PutEmployeeZippedAsync(string encodedString, XmlRequest xmlInfo)
        {
            this.PutEmployeeZippedAsync(encodedString, xmlInfo, null);
        }
        
        public void PutEmployeeZippedAsync(string encodedString, XmlRequest xmlInfo, object userState)
        {
            if ((this.onBeginPutEmployeeZippedDelegate == null))
            {
                this.onBeginPutEmployeeZippedDelegate = new System.ServiceModel.ClientBase<IService>.BeginOperationDelegate(this.OnBeginPutEmployeeZipped);
            }
            if ((this.onEndPutEmployeeZippedDelegate == null))
            {
                this.onEndPutEmployeeZippedDelegate = new System.ServiceModel.ClientBase<IService>.EndOperationDelegate(this.OnEndPutEmployeeZipped);
            }
            if ((this.onPutEmployeeZippedCompletedDelegate == null))
            {
                this.onPutEmployeeZippedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPutEmployeeZippedCompleted);
            }
            base.InvokeAsync(this.onBeginPutEmployeeZippedDelegate, new object[] {
                        encodedString,
                        xmlInfo}, this.onEndPutEmployeeZippedDelegate, this.onPutEmployeeZippedCompletedDelegate, userState);
        }
        
        public void PutStaff(System.Collections.Generic.List<StaffEntry> staff, XmlRequest xmlInfo)
        {
            base.Channel.PutStaff(staff, xmlInfo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPutStaff(System.Collections.Generic.List<StaffEntry> staff, XmlRequest xmlInfo, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPutStaff(staff, xmlInfo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPutStaff(System.IAsyncResult result)
        {
            base.Channel.EndPutStaff(result);
        }
        
        private System.IAsyncResult OnBeginPutStaff(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Collections.Generic.List<StaffEntry> staff = ((System.Collections.Generic.List<StaffEntry>)(inValues[0]));
            XmlRequest xmlInfo = ((XmlRequest)(inValues[1]));
            return this.BeginPutStaff(staff, xmlInfo, callback, asyncState);
        }
        
        private object[] OnEndPutStaff(System.IAsyncResult result)
        {
            this.EndPutStaff(result);
            return null;
        }
        
        private void OnPutStaffCompleted(object state)
        {
            if ((this.PutStaffCompleted != null))
            {
                System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs)(state));
                this.PutStaffCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PutStaffAsync(System.Collections.Generic.List<StaffEntry> staff, XmlRequest xmlInfo)
        {
            this.PutStaffAsync(staff, xmlInfo, null);
        }
        
        public void PutStaffAsync(System.Collections.Generic.List<StaffEntry> staff, XmlRequest xmlInfo, object userState)
        {
            if ((this.onBeginPutStaffDelegate == null))
            {
                this.onBeginPutStaffDelegate = new System.ServiceModel.ClientBase<IService>.BeginOperationDelegate(this.OnBeginPutStaff);
            }
            if ((this.onEndPutStaffDelegate == null))
            {
                this.onEndPutStaffDelegate = new System.ServiceModel.ClientBase<IService>.EndOperationDelegate(this.OnEndPutStaff);
            }
            if ((this.onPutStaffCompletedDelegate == null))
            {
                this.onPutStaffCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPutStaffCompleted);
            }
            base.InvokeAsync(this.onBeginPutStaffDelegate, new object[] {
                        staff,
                        xmlInfo}, this.onEndPutStaffDelegate, this.onPutStaffCompletedDelegate, userState);
        }
        
        public void PutStaffZipped(string encodedString, XmlRequest xmlInfo)
        {
            base.Channel.PutStaffZipped(encodedString, xmlInfo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPutStaffZipped(string encodedString, XmlRequest xmlInfo, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPutStaffZipped(encodedString, xmlInfo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPutStaffZipped(System.IAsyncResult result)
        {
            base.Channel.EndPutStaffZipped(result);
        }
        
        private System.IAsyncResult OnBeginPutStaffZipped(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string encodedString = ((string)(inValues[0]));
            XmlRequest xmlInfo = ((XmlRequest)(inValues[1]));
            return this.BeginPutStaffZipped(encodedString, xmlInfo, callback, asyncState);
        }
        
        private object[] OnEndPutStaffZipped(System.IAsyncResult result)
        {
            this.EndPutStaffZipped(result);
            return null;
        }
        
        private void OnPutStaffZippedCompleted(object state)
        {
            if ((this.PutStaffZippedCompleted != null))
            {
                System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IService>.InvokeAsyncCompletedEventArgs)(state));
                this.PutStaffZippedCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PutStaffZippedAsync(string encodedString, XmlRequest xmlInfo)
        {
            this.PutStaffZippedAsync(encodedString, xmlInfo, null);
        }
        
        public void PutStaffZippedAsync(string encodedString, XmlRequest xmlInfo, object userState)
        {
            if ((this.onBeginPutStaffZippedDelegate == null))
            {
                this.onBeginPutStaffZippedDelegate = new System.ServiceModel.ClientBase<IService>.BeginOperationDelegate(this.OnBeginPutStaffZipped);
            }
            if ((this.onEndPutStaffZippedDelegate == null))
            {
                this.onEndPutStaffZippedDelegate = new System.ServiceModel.ClientBase<IService>.EndOperationDelegate(this.OnEndPutStaffZipped);
            }
            if ((this.onPutStaffZippedCompletedDelegate == null))
            {
                this.onPutStaffZippedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPutStaffZippedCompleted);
            }
            base.InvokeAsync(this.onBeginPutStaffZippedDelegate, new object[] {
                        encodedString,
                        xmlInfo}, this.onEndPutStaffZippedDelegate, this.onPutStaffZippedCompletedDelegate, userState);
        }
    }
}
