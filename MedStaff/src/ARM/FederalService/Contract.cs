using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace MedStaff.ARM.FederalService
{
    [ServiceContract(Namespace = "http://service.rosminzdrav.ru/MedStaff", ConfigurationName = "FederalService.IService")]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface IService
    {
        [OperationContract(Action = "http://service.rosminzdrav.ru/MedStaff/IService/TestConnection", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/TestConnectionResponse")]
        string TestConnection();

        [OperationContract(AsyncPattern = true, Action = "http://service.rosminzdrav.ru/MedStaff/IService/TestConnection", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/TestConnectionResponse")]
        IAsyncResult BeginTestConnection(AsyncCallback callback, object asyncState);

        string EndTestConnection(IAsyncResult result);

        [OperationContract(Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetSessionState", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetSessionStateResponse")]
        SessionState GetSessionState(Guid sessionID);

        [OperationContract(AsyncPattern = true, Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetSessionState", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetSessionStateResponse")]
        IAsyncResult BeginGetSessionState(Guid sessionID, AsyncCallback callback, object asyncState);

        SessionState EndGetSessionState(IAsyncResult result);

        [OperationContract(Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetXmlLog", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetXmlLogResponse")]
        XmlResponse GetXmlLog(Guid rirXmlID);

        [OperationContract(AsyncPattern = true, Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetXmlLog", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetXmlLogResponse")]
        IAsyncResult BeginGetXmlLog(Guid rirXmlID, AsyncCallback callback, object asyncState);

        XmlResponse EndGetXmlLog(IAsyncResult result);

        [OperationContract(Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetSessionLog", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetSessionLogResponse")]
        SessionResponse GetSessionLog(Guid sessionID);

        [OperationContract(AsyncPattern = true, Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetSessionLog", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetSessionLogResponse")]
        IAsyncResult BeginGetSessionLog(Guid sessionID, AsyncCallback callback, object asyncState);

        SessionResponse EndGetSessionLog(IAsyncResult result);

        [OperationContract(Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployee", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployeeResponse")]
        [FaultContract(typeof(MedStaffFault), Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployeeMedStaffFaultFault", Name = "MedStaffFault")]
        List<Employee> GetEmployee(string value);

        [OperationContract(AsyncPattern = true, Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployee", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployeeResponse")]
        IAsyncResult BeginGetEmployee(string value, AsyncCallback callback, object asyncState);

        List<Employee> EndGetEmployee(IAsyncResult result);

        [OperationContract(Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployeeZipped", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployeeZippedResponse")]
        [FaultContract(typeof(MedStaffFault), Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployeeZippedMedStaffFaultFault", Name = "MedStaffFault")]
        string GetEmployeeZipped(string value);

        [OperationContract(AsyncPattern = true, Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployeeZipped", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployeeZippedResponse")]
        IAsyncResult BeginGetEmployeeZipped(string value, AsyncCallback callback, object asyncState);

        string EndGetEmployeeZipped(IAsyncResult result);

        [OperationContract(Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployees", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployeesResponse")]
        [FaultContract(typeof(MedStaffFault), Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployeesMedStaffFaultFault", Name = "MedStaffFault")]
        List<Employee> GetEmployees(string oid);

        [OperationContract(AsyncPattern = true, Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployees", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployeesResponse")]
        IAsyncResult BeginGetEmployees(string oid, AsyncCallback callback, object asyncState);

        List<Employee> EndGetEmployees(IAsyncResult result);

        [OperationContract(Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployeesZipped", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployeesZippedResponse")]
        [FaultContract(typeof(MedStaffFault), Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployeesZippedMedStaffFaultFault", Name = "MedStaffFault")]
        string GetEmployeesZipped(string oid);

        [OperationContract(AsyncPattern = true, Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployeesZipped", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetEmployeesZippedResponse")]
        IAsyncResult BeginGetEmployeesZipped(string oid, AsyncCallback callback, object asyncState);

        string EndGetEmployeesZipped(IAsyncResult result);

        [OperationContract(Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetStaff", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetStaffResponse")]
        [FaultContract(typeof(MedStaffFault), Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetStaffMedStaffFaultFault", Name = "MedStaffFault")]
        List<StaffEntry> GetStaff(string oid);

        [OperationContract(AsyncPattern = true, Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetStaff", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetStaffResponse")]
        IAsyncResult BeginGetStaff(string oid, AsyncCallback callback, object asyncState);

        List<StaffEntry> EndGetStaff(IAsyncResult result);

        [OperationContract(Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetStaffZipped", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetStaffZippedResponse")]
        [FaultContract(typeof(MedStaffFault), Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetStaffZippedMedStaffFaultFault", Name = "MedStaffFault")]
        string GetStaffZipped(string oid);

        [OperationContract(AsyncPattern = true, Action = "http://service.rosminzdrav.ru/MedStaff/IService/GetStaffZipped", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/GetStaffZippedResponse")]
        IAsyncResult BeginGetStaffZipped(string oid, AsyncCallback callback, object asyncState);

        string EndGetStaffZipped(IAsyncResult result);

        [OperationContract(Action = "http://service.rosminzdrav.ru/MedStaff/IService/PutEmployee", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/PutEmployeeResponse")]
        [FaultContract(typeof(MedStaffFault), Action = "http://service.rosminzdrav.ru/MedStaff/IService/PutEmployeeMedStaffFaultFault", Name = "MedStaffFault")]
        void PutEmployee(List<Employee> employee, XmlRequest xmlInfo);

        [OperationContract(AsyncPattern = true, Action = "http://service.rosminzdrav.ru/MedStaff/IService/PutEmployee", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/PutEmployeeResponse")]
        IAsyncResult BeginPutEmployee(List<Employee> employee, XmlRequest xmlInfo, AsyncCallback callback, object asyncState);

        void EndPutEmployee(IAsyncResult result);

        [OperationContract(Action = "http://service.rosminzdrav.ru/MedStaff/IService/PutEmployeeZipped", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/PutEmployeeZippedResponse")]
        [FaultContract(typeof(MedStaffFault), Action = "http://service.rosminzdrav.ru/MedStaff/IService/PutEmployeeZippedMedStaffFaultFault", Name = "MedStaffFault")]
        void PutEmployeeZipped(string encodedString, XmlRequest xmlInfo);

        [OperationContract(AsyncPattern = true, Action = "http://service.rosminzdrav.ru/MedStaff/IService/PutEmployeeZipped", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/PutEmployeeZippedResponse")]
        IAsyncResult BeginPutEmployeeZipped(string encodedString, XmlRequest xmlInfo, AsyncCallback callback, object asyncState);

        void EndPutEmployeeZipped(IAsyncResult result);

        [OperationContract(Action = "http://service.rosminzdrav.ru/MedStaff/IService/PutStaff", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/PutStaffResponse")]
        [FaultContract(typeof(MedStaffFault), Action = "http://service.rosminzdrav.ru/MedStaff/IService/PutStaffMedStaffFaultFault", Name = "MedStaffFault")]
        void PutStaff(List<StaffEntry> staff, XmlRequest xmlInfo);

        [OperationContract(AsyncPattern = true, Action = "http://service.rosminzdrav.ru/MedStaff/IService/PutStaff", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/PutStaffResponse")]
        IAsyncResult BeginPutStaff(List<StaffEntry> staff, XmlRequest xmlInfo, AsyncCallback callback, object asyncState);

        void EndPutStaff(IAsyncResult result);

        [OperationContract(Action = "http://service.rosminzdrav.ru/MedStaff/IService/PutStaffZipped", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/PutStaffZippedResponse")]
        [FaultContract(typeof(MedStaffFault), Action = "http://service.rosminzdrav.ru/MedStaff/IService/PutStaffZippedMedStaffFaultFault", Name = "MedStaffFault")]
        void PutStaffZipped(string encodedString, XmlRequest xmlInfo);

        [OperationContract(AsyncPattern = true, Action = "http://service.rosminzdrav.ru/MedStaff/IService/PutStaffZipped", ReplyAction = "http://service.rosminzdrav.ru/MedStaff/IService/PutStaffZippedResponse")]
        IAsyncResult BeginPutStaffZipped(string encodedString, XmlRequest xmlInfo, AsyncCallback callback, object asyncState);

        void EndPutStaffZipped(IAsyncResult result);
    }


    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/MedStaff.MZ.Domain", Name = "XmlStatusState")]
    public enum XmlStatusState
    {
        [EnumMember]
        Sent,
        [EnumMember]
        Loaded,
        [EnumMember]
        VerificationError,
        [EnumMember]
        Verified,
        [EnumMember]
        NoMessages,
        [EnumMember]
        HasMessages,
        [EnumMember]
        LoadError,
        [EnumMember]
        LoadInProgress,
        [EnumMember]
        VerificationInProgress,
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/MedStaff.MZ.Domain", Name = "SexEnum")]
    public enum SexEnum
    {
        [EnumMember]
        Male = 1,
        [EnumMember]
        Female = 2,
    }
}
