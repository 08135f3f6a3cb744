namespace MedStaff.ARM.InterService
{
    using System;
    using System.CodeDom.Compiler;
    using System.ServiceModel;

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://service.telritec.ru/MedStaff", ConfigurationName="InterService.IService")]
    
	public interface IService
    {
        [OperationContractAttribute(Action="http://service.telritec.ru/ARMUpdate/IARMUpdateService/ARMGetAllVersions", ReplyAction="http://service.telritec.ru/ARMUpdate/IARMUpdateService/ARMGetAllVersionsRespon" +
            "se")]
        ARMGetAllVersionsResponse ARMGetAllVersions(ARMGetAllVersionsRequest request);
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://service.telritec.ru/ARMUpdate/IARMUpdateService/ARMGetAllVersions", ReplyAction="http://service.telritec.ru/ARMUpdate/IARMUpdateService/ARMGetAllVersionsRespon" +
            "se")]
        System.IAsyncResult BeginARMGetAllVersions(ARMGetAllVersionsRequest request, System.AsyncCallback callback, object asyncState);
        
        ARMGetAllVersionsResponse EndARMGetAllVersions(System.IAsyncResult result);
        
        [OperationContractAttribute(Action="http://service.telritec.ru/ARMUpdate/IARMUpdateService/ARMGetCurrentVersion", ReplyAction="http://service.telritec.ru/ARMUpdate/IARMUpdateService/ARMGetCurrentVersionRes" +
            "ponse")]
        ARMGetCurrentVersionResponse ARMGetCurrentVersion(ARMGetCurrentVersionRequest request);
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://service.telritec.ru/ARMUpdate/IARMUpdateService/ARMGetCurrentVersion", ReplyAction="http://service.telritec.ru/ARMUpdate/IARMUpdateService/ARMGetCurrentVersionRes" +
            "ponse")]
        System.IAsyncResult BeginARMGetCurrentVersion(ARMGetCurrentVersionRequest request, System.AsyncCallback callback, object asyncState);
        
        ARMGetCurrentVersionResponse EndARMGetCurrentVersion(System.IAsyncResult result);
        
        [OperationContractAttribute(Action="http://service.telritec.ru/ARMUpdate/IARMUpdateService/ARMGetData", ReplyAction="http://service.telritec.ru/ARMUpdate/IARMUpdateService/ARMGetDataResponse")]
        ARMGetDataResponse ARMGetData(ARMGetDataRequest request);
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://service.telritec.ru/ARMUpdate/IARMUpdateService/ARMGetData", ReplyAction="http://service.telritec.ru/ARMUpdate/IARMUpdateService/ARMGetDataResponse")]
        System.IAsyncResult BeginARMGetData(ARMGetDataRequest request, System.AsyncCallback callback, object asyncState);
        
        ARMGetDataResponse EndARMGetData(System.IAsyncResult result);
        
        [OperationContractAttribute(Action="http://service.telritec.ru/ARMUpdate/IARMUpdateService/UploadData", ReplyAction="http://service.telritec.ru/ARMUpdate/IARMUpdateService/UploadDataResponse" +
            "")]
        UploadDataResponse UploadData(UploadDataRequest request);
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://service.telritec.ru/ARMUpdate/IARMUpdateService/UploadData", ReplyAction="http://service.telritec.ru/ARMUpdate/IARMUpdateService/UploadDataResponse" +
            "")]
        System.IAsyncResult BeginUploadData(UploadDataRequest request, System.AsyncCallback callback, object asyncState);
        
        UploadDataResponse EndUploadData(System.IAsyncResult result);

        [OperationContractAttribute(Action="http://service.telritec.ru/MedStaff/IService/DicGetCurrentVersion", ReplyAction="http://service.telritec.ru/MedStaff/IService/DicGetCurrentVersionResponse")]
        string DicGetCurrentVersion();
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://service.telritec.ru/MedStaff/IService/DicGetCurrentVersion", ReplyAction="http://service.telritec.ru/MedStaff/IService/DicGetCurrentVersionResponse")]
        System.IAsyncResult BeginDicGetCurrentVersion(System.AsyncCallback callback, object asyncState);
        
        string EndDicGetCurrentVersion(System.IAsyncResult result);
        
        [OperationContractAttribute(Action="http://service.telritec.ru/MedStaff/IService/DicGetCurrentVersionData", ReplyAction="http://service.telritec.ru/MedStaff/IService/DicGetCurrentVersionDataRespon" +
            "se")]
        DicVersionInfo DicGetCurrentVersionData();
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://service.telritec.ru/MedStaff/IService/DicGetCurrentVersionData", ReplyAction="http://service.telritec.ru/MedStaff/IService/DicGetCurrentVersionDataRespon" +
            "se")]
        System.IAsyncResult BeginDicGetCurrentVersionData(System.AsyncCallback callback, object asyncState);
        
        DicVersionInfo EndDicGetCurrentVersionData(System.IAsyncResult result);
        
        [OperationContractAttribute(Action="http://service.telritec.ru/MedStaff/IService/DicUpdate", ReplyAction="http://service.telritec.ru/MedStaff/IService/DicUpdateResponse")]
        DicVersionInfo DicUpdate(DicVersionTypes type, string version, string comment, string author);
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://service.telritec.ru/MedStaff/IService/DicUpdate", ReplyAction="http://service.telritec.ru/MedStaff/IService/DicUpdateResponse")]
        System.IAsyncResult BeginDicUpdate(DicVersionTypes type, string version, string comment, string author, System.AsyncCallback callback, object asyncState);
        
        DicVersionInfo EndDicUpdate(System.IAsyncResult result);
        
        [OperationContractAttribute(Action="http://service.telritec.ru/MedStaff/IService/DicGetData", ReplyAction="http://service.telritec.ru/MedStaff/IService/DicGetDataResponse")]
        byte[] DicGetData();
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://service.telritec.ru/MedStaff/IService/DicGetData", ReplyAction="http://service.telritec.ru/MedStaff/IService/DicGetDataResponse")]
        System.IAsyncResult BeginDicGetData(System.AsyncCallback callback, object asyncState);
        
        byte[] EndDicGetData(System.IAsyncResult result);
        
        [OperationContractAttribute(Action="http://service.telritec.ru/MedStaff/IService/SetupDatabase", ReplyAction="http://service.telritec.ru/MedStaff/IService/SetupDatabaseResponse")]
        void SetupDatabase();
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://service.telritec.ru/MedStaff/IService/SetupDatabase", ReplyAction="http://service.telritec.ru/MedStaff/IService/SetupDatabaseResponse")]
        System.IAsyncResult BeginSetupDatabase(System.AsyncCallback callback, object asyncState);
        
        void EndSetupDatabase(System.IAsyncResult result);
        
        [OperationContractAttribute(Action="http://service.telritec.ru/MedStaff/IService/TestConnection", ReplyAction="http://service.telritec.ru/MedStaff/IService/TestConnectionResponse")]
        string TestConnection();
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://service.telritec.ru/MedStaff/IService/TestConnection", ReplyAction="http://service.telritec.ru/MedStaff/IService/TestConnectionResponse")]
        System.IAsyncResult BeginTestConnection(System.AsyncCallback callback, object asyncState);
        
        string EndTestConnection(System.IAsyncResult result);
    }
}
