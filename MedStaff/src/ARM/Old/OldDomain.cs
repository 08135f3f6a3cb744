/*
 * Reads objects written with BinaryFormatter by older assemblies. When set as a formatter's
 * Binder, CustomBinaryFormaterBinding handles each type name in the stream: it maps names from the
 * old dictionary and domain assemblies, and List`1 of them, onto classes of the same simple name
 * in MedStaff.ARM.Old. It then rejects any resolved type outside an allow list with a
 * SerializationException. The rest of the namespace is those [Serializable] classes: dictionary
 * entries with an ID, a Name and sometimes a Parent id, and records that reference them.
 * Qualification and TimeFact serialize themselves so that a number stored as a different numeric
 * type still loads.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MedStaff.ARM.Old
{
    // Maps types serialized by the old assemblies onto the classes in this namespace.
    public class CustomBinaryFormaterBinding : SerializationBinder
    {
        /// <summary>
        /// Resolution and checking are kept apart. ResolveType may return null or a type from
        /// anywhere, and this step turns both a null and a type that fails IsAllowedType into a
        /// SerializationException, so deserialization stops instead of creating that object.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type resolved = ResolveType(assemblyName, typeName);
            if (!IsAllowedType(resolved))
            {
                throw new SerializationException(string.Format("Type '{0}' from assembly '{1}' cannot be read.", typeName, assemblyName));
            }
            return resolved;
        }

        /// <summary>
        /// Allow list: arrays are judged by their element type; primitives, enums, string, decimal,
        /// DateTime and Guid pass. Among generics only Nullable&lt;&gt; and List&lt;&gt; pass, and only
        /// when every type argument passes. Any other type must live in MedStaff.ARM.Old in this
        /// assembly.
        /// </summary>
        private static bool IsAllowedType(Type t)
        {
            // Null arrives here when ResolveType finds no matching type.
            if (t == null)
                return false;
            // Arrays of arrays recurse until a non-array element type is reached, and that element
            // decides.
            if (t.IsArray)
                return IsAllowedType(t.GetElementType());
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid))
                return true;
            if (t.IsGenericType)
            {
                Type def = t.GetGenericTypeDefinition();
                // For example, List<Post> and Nullable<int> pass, but Dictionary<int, Post> fails
                // even though both of its arguments would pass.
                if (def != typeof(Nullable<>) && def != typeof(List<>))
                    return false;
                foreach (Type arg in t.GetGenericArguments())
                {
                    if (!IsAllowedType(arg))
                        return false;
                }
                return true;
            }
            // Both conditions are needed: checking the namespace alone would admit a class of the
            // same namespace defined in another assembly.
            return t.Namespace == "MedStaff.ARM.Old" && t.Assembly == typeof(CustomBinaryFormaterBinding).Assembly;
        }

        /// <summary>
        /// Dispatches on the incoming names. Names from the three listed assemblies lose everything
        /// up to the last dot and are looked up in MedStaff.ARM.Old. Generic list names get their
        /// element rewritten the same way, and any other name goes to Type.GetType unchanged.
        /// </summary>
        private Type ResolveType(string assemblyName, string typeName)
        {
            if (assemblyName.StartsWith("KladrSupport") ||
                        assemblyName.StartsWith("MedStaffDictionaries") ||
                        assemblyName.StartsWith("MedStaffNewDomain"))
            {
                // Replaces the variant spelling in the incoming name with "Citizenship" so that it
                // matches the Citizenship class below. Without this, the lookup returns null and
                // BindToType rejects the stream.
                if (typeName.IndexOf("Сitizenship") != -1)
                {
                    typeName = typeName.Replace("Сitizenship", "Citizenship");
                }
                // For example, "Some.Namespace.Country" becomes "MedStaff.ARM.Old.Country".
                // Because the name carries no assembly, Type.GetType searches only the calling
                // assembly and mscorlib, and returns null when nothing matches.
                Type t = Type.GetType(string.Format("MedStaff.ARM.Old.{0}", typeName.Substring(typeName.LastIndexOf('.') + 1)));
                return t;
            }
            else if (typeName.IndexOf("System.Collections.Generic.List`1") != -1)
            {
                string originalTypeName = typeName;
                // Trace for "System.Collections.Generic.List`1[[Old.Dict.Post,
                // MedStaffDictionaries, ...]]": the text after "[[" up to the first comma is
                // "Old.Dict.Post". Its last segment, "Post", gives
                // "System.Collections.Generic.List`1[[MedStaff.ARM.Old.Post]]".
                typeName = typeName.Substring(typeName.IndexOf("[[") + 2);
                typeName = typeName.Substring(0, typeName.IndexOf(','));
                Type listType = Type.GetType(string.Format("System.Collections.Generic.List`1[[MedStaff.ARM.Old.{0}]]"
                            , typeName.Substring(typeName.LastIndexOf('.') + 1)));
                // When no class here has the element's simple name, as with a list of
                // System.String giving "String", the unchanged name is tried instead. Whatever
                // comes back must still pass IsAllowedType.
                if (listType == null)
                {
                    listType = Type.GetType(originalTypeName);
                }
                return listType;
            }
            else
            {
                // Only typeName is used, not assemblyName. A type that lives outside mscorlib and
                // this assembly therefore resolves to null and is rejected.
                return System.Type.GetType(typeName);
            }
        }

        /// <summary>
        /// Builds a list type name by taking the text after oldname up to the first comma of
        /// typeName and placing it under "MedStaff." + newname with newAssemblyName. For example,
        /// typeName "System.Collections.Generic.List`1[[A.B.Post, Asm]]" with oldname "A.", newname
        /// "Dict." and newAssemblyName "N" gives
        /// "System.Collections.Generic.List`1[[MedStaff.Dict.B.Post,N]]". The result is an empty
        /// string when typeName is not a list name or does not contain oldname.
        /// </summary>
        private string ComputeNewTypeName(string oldname, string newname, string newAssemblyName, string typeName)
        {
            string res = string.Empty;
            if (typeName.IndexOf("System.Collections.Generic.List`1") != -1)
            {
                string oldname1 = oldname;
                string newname1 = newname;
                if (typeName.IndexOf(oldname1) != -1)
                {
                    int from = typeName.IndexOf(oldname1) + oldname1.Length;
                    int to = typeName.IndexOf(",");
                    string s1 = typeName.Substring(from, to - from);
                    res = "System.Collections.Generic.List`1[[MedStaff." + newname1 + s1 + "," + newAssemblyName + "]]";
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Class names here matter because ResolveType finds these classes by the simple name of the
    /// old type, so renaming one leaves its stored data unreadable. Property names matter too,
    /// because default serialization stores each auto-property under its backing field name.
    /// </summary>
    [Serializable()]
    public class AbsenceType
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public Int32? Parent { get; set; }
    }

    [Serializable()]
    public class AcademicDegree
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class Citizenship
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class Country
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class DocumentType
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class EducationInstitution
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public Int32? Parent { get; set; }
    }

    [Serializable()]
    public class EducationType
    {
        public long ID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// KLADR and Kladr are separate classes whose names differ only in case. Type.GetType, as
    /// ResolveType calls it, is case-sensitive, so each stored name reaches its own class.
    /// AddressEntity uses Kladr for KladrExport and KLADR for District and City.
    /// </summary>
    [Serializable()]
    public class KLADR
    {
        public long ID { get; set; }
        public string Name { get; set; }
        public string Prefix { get; set; }
        public Int64? Parent { get; set; }
    }

    [Serializable()]
    public class Kladr
    {
        public long ID { get; set; }
        public string Name { get; set; }
        public Int64? Parent { get; set; }
    }

    [Serializable()]
    public class KladrTerritory
    {
        public long ID { get; set; }
        public string Name { get; set; }
        public Int32? ParentType { get; set; }
    }

    [Serializable()]
    public class Level
    {
        public int ID { get; set; }
        public Int32? Parent { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class Marriage
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class MedicalCare
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class MedicalCondition
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class Military
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class Nomenclature
    {
        public int ID { get; set; }
        public Int32? Parent { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class Nomination
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public Int32? Parent { get; set; }
    }

    [Serializable()]
    public class Position
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class PositionType
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class Post
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public Int32? Parent { get; set; }
    }

    [Serializable()]
    public class PostGraduationEducationType
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class QualificationCategory
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class RecordTypeIn
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class RecordTypeOut
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class Regime
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class RegistrationType
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class SertificateSpeciality
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public Int32? Parent { get; set; }
    }

    [Serializable()]
    public class SkipPaymentReason
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class Speciality
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public Int32? Parent { get; set; }
    }

    [Serializable()]
    public class Subdivision
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public Int32? Parent { get; set; }
    }

    [Serializable()]
    public class Territory
    {
        public int ID { get; set; }
        /// <summary>
        /// KLADR holds a long id, the same type as KLADR.ID and Kladr.ID, rather than an object
        /// reference. Parent is an int, matching this class's own ID.
        /// </summary>
        public Int64? KLADR { get; set; }
        public string Name { get; set; }
        public string OUZ { get; set; }
        public Int32? Order { get; set; }
        public Int32? Parent { get; set; }
    }

    [Serializable()]
    public class YesNo
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Serializable()]
    public class AddressEntity
    {
        public string Apartment { get; set; }
        public string Building { get; set; }
        public string House { get; set; }
        public string Housing { get; set; }
        public Kladr KladrExport { get; set; }
        public string PostIndex { get; set; }
        public Territory Region { get; set; }
        public RegistrationType Registration { get; set; }
        public DateTime? RegistrationDate { get; set; }
        public DateTime? RegistrationDateEnd { get; set; }
        public string Street { get; set; }

        public KLADR District { get; set; }
        public KLADR City { get; set; }
    }

    [Serializable()]
    public class Award
    {
        public Nomination AwardNomination { get; set; }
        public DateTime? Issued { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
    }

    [Serializable()]
    public class DiplomaEducation
    {
        public bool Aim { get; set; }
        public string DiplomaNumber { get; set; }
        public string DiplomaSerie { get; set; }
        public EducationInstitution GraduatedFrom { get; set; }
        /// <summary>
        /// GraduationDate is a decimal, unlike the DateTime? dates in the other records.
        /// Retrainment.TrainingDate and SkillImprovement.Year are decimals as well.
        /// </summary>
        public decimal GraduationDate { get; set; }
        public Speciality GraduationSpeciality { get; set; }
        public Territory TerritoryRf { get; set; }
        public EducationType Type { get; set; }
    }

    [Serializable()]
    public class DocumentEntity
    {
        public string Issued { get; set; }
        public DateTime? IssueDate { get; set; }
        public string Number { get; set; }
        public string Serie { get; set; }
        public DocumentType Type { get; set; }
    }

    [Serializable()]
    public class LPU
    {
        public string Name { get; set; }
        /// <summary>
        /// ОИД 
        /// </summary>
        public string OID { get; set; }
    }

    [Serializable()]
    public class PostGraduateEducation
    {
        public bool Aim { get; set; }
        public EducationInstitution BaseOrg { get; set; }
        public DateTime? DateBegin { get; set; }
        public DateTime? DateDocum { get; set; }
        public DateTime? DateEnd { get; set; }
        public AcademicDegree Degree { get; set; }
        public string DiplomaNumber { get; set; }
        public string DiplomaSerie { get; set; }
        public SertificateSpeciality PostGraduationSpeciality { get; set; }
        public Territory TerritoryRf { get; set; }
        public PostGraduationEducationType Type { get; set; }
    }

    /// <summary>
    /// Implements ISerializable so that Year loads whether the stream stored it as Int32 or as
    /// Decimal. Both directions use the backing field names that default serialization gives
    /// auto-properties, so data written with or without this custom code shares one layout.
    /// </summary>
    [Serializable()]
    public class Qualification : ISerializable
    {
        public QualificationCategory Category { get; set; }
        public SertificateSpeciality Speciality { get; set; }
        public Int32 Year { get; set; }

        #region Члены ISerializable

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new System.ArgumentNullException("Null info Object");

            // These keys must match the ones the constructor below reads; a mismatch makes
            // deserialization throw.
            info.AddValue("<Category>k__BackingField", this.Category);
            info.AddValue("<Speciality>k__BackingField", this.Speciality);
            info.AddValue("<Year>k__BackingField", this.Year);
        }

        public Qualification()
        { }

        /// <summary>
        /// The formatter calls this constructor during deserialization. Category and Speciality are
        /// read without a guard, so a missing key for either throws. The Year reads are wrapped,
        /// and if both fail, Year keeps its default value of 0.
        /// </summary>
        public Qualification(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new System.ArgumentNullException("Null info Object");

            Category = (QualificationCategory)info.GetValue("<Category>k__BackingField", typeof(QualificationCategory));
            Speciality = (SertificateSpeciality)info.GetValue("<Speciality>k__BackingField", typeof(SertificateSpeciality));
            try
            {
                // The Int32 reading comes first. If the converter cannot supply an Int32, the
                // Decimal reading is tried, and Convert.ToInt32 rounds its result to the nearest
                // integer with ties to even, so 2012.5 becomes 2012.
                this.Year = System.Convert.ToInt32(info.GetValue("<Year>k__BackingField", typeof(Int32)));
            }
            catch
            {
                try
                {
                    this.Year = System.Convert.ToInt32(info.GetValue("<Year>k__BackingField", typeof(Decimal)));
                }
                catch
                {
                }
            }
        }
        #endregion Члены ISerializable
    }

    [Serializable()]
    public class Retrainment
    {
        public string DiplomaNumber { get; set; }
        public string DiplomaSerie { get; set; }
        public SertificateSpeciality EducationSpeciality { get; set; }
        public Decimal Hours { get; set; }
        public EducationInstitution Organisation { get; set; }
        public Decimal TrainingDate { get; set; }
    }

    [Serializable()]
    public class SertificateEducation
    {
        public SertificateSpeciality EducationSpeciality { get; set; }
        public DateTime? IssueDate { get; set; }
        public EducationInstitution IssueOrg { get; set; }
        public string SertificateNumber { get; set; }
        public string SertificateSerie { get; set; }
    }

    [Serializable()]
    public class SkillImprovement
    {
        public String Cycle { get; set; }
        public String DiplomaNumber { get; set; }
        public String DiplomaSerie { get; set; }
        public SertificateSpeciality EducationSpeciality { get; set; }
        public Decimal Hours { get; set; }
        public DateTime? IssueDate { get; set; }
        public EducationInstitution Organisation { get; set; }
        public Decimal Year { get; set; }
    }

    [Serializable()]
    public class SkipPayment
    {
        public DateTime? DateBegin { get; set; }
        public DateTime? DateEnd { get; set; }
        public SkipPaymentReason Reason { get; set; }
    }
    /// <summary>
    /// Запись штатного расписа
    /// </summary>
    [Serializable()]
    public class StaffEntry
    {
        public Subdivision Branch { get; set; }
        public string Comment { get; set; }
        public decimal Quantity { get; set; }
        public Post StuffPost { get; set; }
        public string Unit { get; set; }
        public LPU UZ { get; set; }
    }

    [Serializable()]
    public class TimeFact : ISerializable
    {
        public DateTime? DateBegin { get; set; }
        public DateTime? DateEnd { get; set; }
        public Decimal Hours { get; set; }

        #region Члены ISerializable

        /// <summary>
        /// Mirrors Qualification.GetObjectData. A DateTime? without a value is stored as null and
        /// reads back as null through the casts in the constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new System.ArgumentNullException("Null info Object");


            info.AddValue("<DateBegin>k__BackingField", this.DateBegin);
            info.AddValue("<DateEnd>k__BackingField", this.DateEnd);
            info.AddValue("<Hours>k__BackingField", this.Hours);
        }

        public TimeFact()
        { }

        /// <summary>
        /// Follows the Qualification pattern with the order reversed: Hours is read as Decimal
        /// first and as Int32 second, and stays 0 if both fail. The two DateTime? keys must be
        /// present, or the constructor throws.
        /// </summary>
        public TimeFact(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new System.ArgumentNullException("Null info Object");

            this.DateBegin = (DateTime?)info.GetValue("<DateBegin>k__BackingField", typeof(DateTime?));
            this.DateEnd = (DateTime?)info.GetValue("<DateEnd>k__BackingField", typeof(DateTime?));
            try
            {
                this.Hours = System.Convert.ToDecimal(info.GetValue("<Hours>k__BackingField", typeof(Decimal)));
            }
            catch
            {
                try
                {
                    // An Int32 taken through this fallback converts to decimal exactly, so 8
                    // becomes 8m.
                    this.Hours = System.Convert.ToDecimal(info.GetValue("<Hours>k__BackingField", typeof(Int32)));
                }
                catch
                {
                }
            }
        }

        #endregion Члены ISerializable
    }

    [Serializable()]
    public class User
    {
        public String FIO { get; set; }
        public bool IsFGU { get; set; }
        public String Login { get; set; }
        public String OID { get; set; }
        public String Organization { get; set; }
        public String Password { get; set; }
        public String Post { get; set; }
        /// <summary>
        /// Terr and UZ are objects from this namespace, so the binder must resolve Territory and
        /// LPU for a User to load.
        /// </summary>
        public Territory Terr { get; set; }
        public LPU UZ { get; set; }
    }

    [Serializable()]
    public class Vocation
    {
        /// <summary>
        /// AbsenceReason points to an AbsenceType dictionary entry, whose own Parent is a nullable
        /// int id rather than an object.
        /// </summary>
        public AbsenceType AbsenceReason { get; set; }
        public DateTime? DateBegin { get; set; }
        public DateTime? DateEnd { get; set; }
    }
}
