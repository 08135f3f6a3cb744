using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace MedStaff.ARM.InterService
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/MedStaff.Inter", Name = "DicVersionTypes")]
    public enum DicVersionTypes
    {
        [EnumMember]
        Strong = 1,
        [EnumMember]
        Major = 2,
        [EnumMember]
        Minor = 3,
        [EnumMember]
        Revision = 4,
    }
}
