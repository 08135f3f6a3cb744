/*
 * Dictionary records that employee data points to: each is a code and a name, some also carry a
 * parent code, and each concrete type is its own data contract in the shared Core.XMLNS namespace.
 * Code compares a record with a code constant by converting it to long?, and a null record
 * converts to null. A comparison against the constants declared here therefore comes out false
 * when no record is chosen. Hierarchical records point to their parent only by code, not by
 * reference, so building a tree needs the whole list.
 */
using System.Runtime.Serialization;

namespace MedStaff.ARM.Domain
{
    /// <summary>
    /// Запись справочника: код и наименование. Сравнивается с кодом через приведение к long?
    /// (пустая ссылка дает null)
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public abstract class DictionaryItem : ARMCore.IDictionary
    {
        /// <summary>
        /// The code the serialized record carries; comparisons between records and checks against
        /// constants go through this value.
        /// </summary>
        [DataMember]
        public long ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Explicit implementation, so ItemID is visible only through ARMCore.IDictionary; reading
        /// and writing it go straight to ID.
        /// </summary>
        long ARMCore.IDictionary.ItemID { get { return ID; } set { ID = value; } }

        /// <summary>
        /// Text form of ID, computed on each read and not a data member, so it is never serialized.
        /// </summary>
        public string StringID { get { return ID.ToString(); } }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Lets a record stand where a long? is expected, as in (long?)TypeIn ==
        /// RecordTypeIn.MoveInOrganization. Casting to object makes the null test a plain reference
        /// check. Example: a record with ID 8 converts to 8 and matches, while a null record
        /// converts to null, and null == 8 is false.
        /// </summary>
        public static implicit operator long?(DictionaryItem item)
        {
            return (object)item == null ? (long?)null : item.ID;
        }
    }

    /// <summary>
    /// Запись иерархического справочника: Parent - код родительской записи
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public abstract class HierarchicalDictionaryItem : DictionaryItem, ARMCore.IHierarchicalDictionary
    {
        /// <summary>
        /// Code of the parent record; null when the record has no parent code.
        /// </summary>
        [DataMember]
        public long? Parent { get; set; }

        /// <summary>
        /// Read-only view of Parent for ARMCore.IHierarchicalDictionary; it has no setter, so the
        /// parent can be changed only through Parent.
        /// </summary>
        long? ARMCore.IHierarchicalDictionary.ParentID { get { return Parent; } }
    }

    [DataContract(Namespace = Core.XMLNS)]
    public class AbsenceType : HierarchicalDictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class AcademicDegree : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class CertificateSpeciality : HierarchicalDictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class Citizenship : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class Country : DictionaryItem { }

    /// <summary>
    /// The constants are plain codes; to test a DocumentType against them, convert it to long?, as
    /// CardRecord does with RecordTypeIn.
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class DocumentType : DictionaryItem
    {
        /// <summary>
        /// Паспорт гражданина Российской Федерации (в тех же кодах 9 - паспорт иностранного гражданина,
        /// для которого СНИЛС не обязателен)
        /// </summary>
        public const long Passport = 14;

        /// <summary>
        /// Временное удостоверение личности гражданина Российской Федерации
        /// </summary>
        public const long TemporaryCertificate = 13;
    }

    [DataContract(Namespace = Core.XMLNS)]
    public class EducationInstitution : HierarchicalDictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class EducationType : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class Kladr : HierarchicalDictionaryItem
    {
        [DataMember]
        public int? Level { get; set; }

        [DataMember]
        public string ShortType { get; set; }

        [DataMember]
        public string FullType { get; set; }

        /// <summary>
        /// Kept as text here, while Address.PostIndex is a long.
        /// </summary>
        [DataMember]
        public string PostIndex { get; set; }

        /// <summary>
        /// Запись можно выбрать: это запись КЛАДР, а не узел группировки по типу (у таких узлов отрицательный код)
        /// </summary>
        public bool CanBeSelected
        {
            // Zero counts as selectable and only negative codes are rejected. Example: ID -3 gives
            // false, ID 0 and ID 5 give true. It is computed on read and not serialized.
            get { return ID >= 0; }
        }
    }

    [DataContract(Namespace = Core.XMLNS)]
    public class Level : HierarchicalDictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class Marriage : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class MedicalCare : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class MedicalCondition : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class Military : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class Nomenclature : HierarchicalDictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class Nomination : HierarchicalDictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class Position : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class PositionType : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class Post : HierarchicalDictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class PostGraduationEducationType : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class QualificationCategory : DictionaryItem
    {
        /// <summary>
        /// Высшая категория
        /// </summary>
        public const long Higher = 3;
    }

    /// <summary>
    /// MoveInOrganization is the code that CardRecord.IsVacation tests TypeIn against.
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class RecordTypeIn : DictionaryItem
    {
        /// <summary>
        /// Движение кадров внутри организации
        /// </summary>
        public const long MoveInOrganization = 8;
    }

    [DataContract(Namespace = Core.XMLNS)]
    public class RecordTypeInAdd : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class RecordTypeInStudType : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class RecordTypeMoveInOrg : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class RecordTypeMoveOutOrg : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class RecordTypeOut : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class RecordTypeOutDel : HierarchicalDictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class Regime : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class RegistrationType : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class SkipPaymentReason : DictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class Speciality : HierarchicalDictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class Subdivision : HierarchicalDictionaryItem { }

    [DataContract(Namespace = Core.XMLNS)]
    public class Territory : HierarchicalDictionaryItem
    {
        /// <summary>
        /// Stored as a nullable decimal number, not as a Kladr record, so null means no code is
        /// set.
        /// </summary>
        [DataMember]
        public decimal? KLADR { get; set; }

        [DataMember]
        public int? Order { get; set; }

        [DataMember]
        public string OUZ { get; set; }
    }

    [DataContract(Namespace = Core.XMLNS)]
    public class YesNo : DictionaryItem { }
}
