// Replacement of the data server that the Windows Forms program reaches over .NET Remoting,
// written from the client's calls: the card as the server keeps it. Utils/Converter.cs copies
// it by reflection, by property name, to and from MedStaff.Domain.Employee, so every read-write
// property of the domain card and of its parts is here under the same name and type, in the
// same order; the dictionaries are the program's own MedStaff.Dictionaries and KladrSupport
// classes, and the collections are concrete lists (Converter builds them by their constructor).
using System;
using System.Collections.Generic;
using KladrSupport;
using MedStaff.Dictionaries;

namespace MSData
{
    public enum SexEnum
    {
        Male, Female
    }

    /// <summary>
    /// Сотрудник
    /// </summary>
    [Serializable]
    public class Employee
    {
        public List<Speciality> SpecialityList { get; set; }
        public List<SertificateSpeciality> SpecialityCertificateList { get; set; }
        public Guid ID { get; set; }
        public string TabelNumber { get; set; }
        public LPU UZ { get; set; }
        public DateTime ChangeTime { get; set; }
        public MedStaff.Dictionaries.Territory Region { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Patroname { get; set; }
        public SexEnum Sex { get; set; }
        public DateTime? Birthdate { get; set; }
        public DateTime? Deathdate { get; set; }
        public DocumentEntity Document { get; set; }
        public string SNILS { get; set; }
        public string INN { get; set; }
        public List<AddressEntity> Addresses { get; set; }
        public string Phone { get; set; }
        public Marriage MarriageState { get; set; }
        public Сitizenship CitezenshipState { get; set; }
        public bool? IsRealPerson { get; set; }
        public bool? HasAuto { get; set; }
        public bool? HasChildren { get; set; }
        public List<SkipPayment> EmployeeSkipPayment { get; set; }
        public List<Award> EmployeeAwards { get; set; }
        public List<CardRecord> EmployeeRecords { get; set; }
        public List<DiplomaEducation> EmployeeSpecialities { get; set; }
        public List<PostGraduateEducation> EmployeePostGraduateEducation { get; set; }
        public List<SertificateEducation> EmployeeSertificateEducation { get; set; }
        public List<SkillImprovement> EmployeeSkillImprovement { get; set; }
        public List<Retrainment> EmployeeRetrainment { get; set; }
        public List<Qualification> EmployeeQualification { get; set; }
        public bool Import { get; set; }
    }

    /// <summary>
    /// Сущность домашний адрес
    /// </summary>
    [Serializable]
    public class AddressEntity
    {
        public string TextAddress { get; set; }
        public MedStaff.Dictionaries.Territory Region { get; set; }
        public KLADR District { get; set; }
        public KLADR City { get; set; }
        public string Street { get; set; }
        public string House { get; set; }
        public string Housing { get; set; }
        public string Building { get; set; }
        public string Apartment { get; set; }
        public RegistrationType Registration { get; set; }
        public DateTime? RegistrationDate { get; set; }
        public string PostIndex { get; set; }
        public KladrTerritory SubRf { get; set; }
        public Kladr level2 { get; set; }
        public Kladr level3 { get; set; }
        public Kladr level4 { get; set; }
        public Kladr level5 { get; set; }
        public Kladr level6 { get; set; }
        public Kladr KladrExport { get; set; }
    }

    /// <summary>
    /// Награда
    /// </summary>
    [Serializable]
    public class Award
    {
        public string Number { get; set; }
        public string Name { get; set; }
        public DateTime? Issued { get; set; }
    }

    /// <summary>
    /// Запись трудовой истории
    /// </summary>
    [Serializable]
    public class CardRecord
    {
        public List<Subdivision> SubdivisionList { get; set; }
        public decimal Duration { get; set; }
        public decimal Population { get; set; }
        public string Organisation { get; set; }
        public MedicalCare Care { get; set; }
        public MedicalCondition Conditions { get; set; }
        public Position RecrodPosition { get; set; }
        public string Unit { get; set; }
        public Subdivision RecordSubdivision { get; set; }
        public RecordTypeIn TypeIn { get; set; }
        public string OrderIn { get; set; }
        public RecordTypeOut TypeOut { get; set; }
        public string OrderOut { get; set; }
        public DateTime? DateBegin { get; set; }
        public DateTime? DateEnd { get; set; }
        public Regime RecordRegime { get; set; }
        public Military RecordMilitary { get; set; }
        public decimal Wage { get; set; }
        public PositionType RecordPositionType { get; set; }
        public Post RecordPost { get; set; }
    }

    /// <summary>
    /// Образование по диплому
    /// </summary>
    [Serializable]
    public class DiplomaEducation
    {
        public EducationInstitution GraduatedFrom { get; set; }
        public EducationType Type { get; set; }
        public decimal GraduationDate { get; set; }
        public string DiplomaSerie { get; set; }
        public string DiplomaNumber { get; set; }
        public Speciality GraduationSpeciality { get; set; }
    }

    /// <summary>
    /// Документ, удостоверяющий личность
    /// </summary>
    [Serializable]
    public class DocumentEntity
    {
        public DocumentType Type { get; set; }
        public string Serie { get; set; }
        public string Number { get; set; }
        public string Issued { get; set; }
        public DateTime? IssueDate { get; set; }
    }

    /// <summary>
    /// Послевузовское образование
    /// </summary>
    [Serializable]
    public class PostGraduateEducation
    {
        public EducationInstitution BaseOrg { get; set; }
        public PostGraduationEducationType Type { get; set; }
        public DateTime? DateBegin { get; set; }
        public DateTime? DateEnd { get; set; }
        public DateTime? DateDocum { get; set; }
        public AcademicDegree Degree { get; set; }
        public string DiplomaSerie { get; set; }
        public string DiplomaNumber { get; set; }
        public SertificateSpeciality PostGraduationSpeciality { get; set; }
    }

    /// <summary>
    /// Квалификационная категория
    /// </summary>
    [Serializable]
    public class Qualification
    {
        public QualificationCategory Category { get; set; }
        public SertificateSpeciality Speciality { get; set; }
        public decimal Year { get; set; }
    }

    /// <summary>
    /// Профессиональная переподготовка
    /// </summary>
    [Serializable]
    public class Retrainment
    {
        public EducationInstitution Organisation { get; set; }
        public SertificateSpeciality EducationSpeciality { get; set; }
        public string DiplomaSerie { get; set; }
        public string DiplomaNumber { get; set; }
        public decimal Hours { get; set; }
        public decimal TrainingDate { get; set; }
    }

    /// <summary>
    /// Сертификат специалиста
    /// </summary>
    [Serializable]
    public class SertificateEducation
    {
        public EducationInstitution IssueOrg { get; set; }
        public DateTime? IssueDate { get; set; }
        public string SertificateSerie { get; set; }
        public string SertificateNumber { get; set; }
        public SertificateSpeciality EducationSpeciality { get; set; }
    }

    /// <summary>
    /// Повышение квалификации
    /// </summary>
    [Serializable]
    public class SkillImprovement
    {
        public EducationInstitution Organisation { get; set; }
        public string Cycle { get; set; }
        public decimal Hours { get; set; }
        public decimal Year { get; set; }
        public string DiplomaSerie { get; set; }
        public string DiplomaNumber { get; set; }
        public DateTime? IssueDate { get; set; }
        public SertificateSpeciality EducationSpeciality { get; set; }
    }

    /// <summary>
    /// Невыплата
    /// </summary>
    [Serializable]
    public class SkipPayment
    {
        public SkipPaymentReason Reason { get; set; }
        public DateTime? DateBegin { get; set; }
        public DateTime? DateEnd { get; set; }
    }
}
