using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace MedStaff.ARM.FederalService
{
    /// <summary>
    /// Ошибка службы ЦХД с цепочкой вложенных ошибок
    /// </summary>
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/MedStaff.MZ.Domain", Name = "MedStaffFault")]
    public partial class MedStaffFault
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string Message { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public MedStaffFault Inner { get; set; }
    }

    /// <summary>
    /// Состояние обработки одного запроса сессии
    /// </summary>
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/MedStaff.MZ.Domain", Name = "XmlStatusReport")]
    public partial class XmlStatusReport
    {
        [DataMember(Order = 0)]
        public Guid RirXmlID { get; set; }

        [DataMember(Order = 1)]
        public XmlStatusState State { get; set; }
    }

    /// <summary>
    /// Сообщение протокола обработки запроса
    /// </summary>
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/MedStaff.MZ.Domain", Name = "XmlMessage")]
    public partial class XmlMessage
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string Message { get; set; }
    }

    public partial class XmlRequest
    {
        [DataMember(Order = 5)]
        public Guid RirXmlID { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public string XmlName { get; set; }
    }

    public partial class XmlResponse
    {
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public List<XmlMessage> Messages { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 9)]
        public List<XmlMessage> Errors { get; set; }
    }

    public partial class SessionState
    {
        [DataMember(EmitDefaultValue = false, Order = 4)]
        public List<XmlStatusReport> Reports { get; set; }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class TestConnectionCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public TestConnectionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class GetSessionStateCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public GetSessionStateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public SessionState Result { get { base.RaiseExceptionIfNecessary(); return ((SessionState)(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class GetXmlLogCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public GetXmlLogCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public XmlResponse Result { get { base.RaiseExceptionIfNecessary(); return ((XmlResponse)(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class GetSessionLogCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public GetSessionLogCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public SessionResponse Result { get { base.RaiseExceptionIfNecessary(); return ((SessionResponse)(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class GetEmployeeCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public GetEmployeeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public List<Employee> Result { get { base.RaiseExceptionIfNecessary(); return ((List<Employee>)(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class GetEmployeeZippedCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public GetEmployeeZippedCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class GetEmployeesCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public GetEmployeesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public List<Employee> Result { get { base.RaiseExceptionIfNecessary(); return ((List<Employee>)(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class GetEmployeesZippedCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public GetEmployeesZippedCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class GetStaffCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public GetStaffCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public List<StaffEntry> Result { get { base.RaiseExceptionIfNecessary(); return ((List<StaffEntry>)(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class GetStaffZippedCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public GetStaffZippedCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
}
