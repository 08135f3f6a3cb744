using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace MedStaff.ARM.InterService
{
    /// <summary>
    /// Версия АРМа на сервере обновлений
    /// </summary>
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/MedStaff.Inter", Name = "ARMVersionInfo")]
    public partial class ARMVersionInfo
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string Description { get; set; }
    }

    /// <summary>
    /// Версия справочников на сервере
    /// </summary>
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/MedStaff.Inter", Name = "DicVersionInfo")]
    public partial class DicVersionInfo
    {
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class ARMGetAllVersionsCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public ARMGetAllVersionsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public List<ARMVersionInfo> Result { get { base.RaiseExceptionIfNecessary(); return ((List<ARMVersionInfo>)(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class ARMGetCurrentVersionCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public ARMGetCurrentVersionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public ARMVersionInfo Result { get { base.RaiseExceptionIfNecessary(); return ((ARMVersionInfo)(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class ARMGetDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public ARMGetDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public System.IO.Stream Result { get { base.RaiseExceptionIfNecessary(); return ((System.IO.Stream)(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class UploadDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public UploadDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public ARMVersionInfo Result { get { base.RaiseExceptionIfNecessary(); return ((ARMVersionInfo)(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class DicGetCurrentVersionCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public DicGetCurrentVersionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class DicGetCurrentVersionDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public DicGetCurrentVersionDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public DicVersionInfo Result { get { base.RaiseExceptionIfNecessary(); return ((DicVersionInfo)(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class DicUpdateCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public DicUpdateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public DicVersionInfo Result { get { base.RaiseExceptionIfNecessary(); return ((DicVersionInfo)(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class DicGetDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public DicGetDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public byte[] Result { get { base.RaiseExceptionIfNecessary(); return ((byte[])(this.results[0])); } }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class TestConnectionCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public TestConnectionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }

        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
}
