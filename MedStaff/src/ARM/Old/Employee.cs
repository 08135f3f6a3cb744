/*
 * Defines types that mirror the domain employee and work-history records so that data serialized
 * by the domain classes can be read back into them. The classes hold no logic. They are
 * auto-property holders marked [Serializable], and reading stored data depends on their member
 * names and types matching what was written. The Sex enum carries XmlEnum names, so XML uses Male
 * and Female instead of the Cyrillic member names.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MedStaff.ARM.Old
{
    /// <summary>
    /// Пол сотрудника в данных старой версии. Значения и имена в XML - как у MedStaff.Domain.SexEnum
    /// </summary>
    public enum Sex
    {
        /// <summary>
        /// XmlSerializer reads and writes this member as "Male". BinaryFormatter stores the
        /// underlying value instead, which is 0 because this is the first member, so reordering the
        /// members changes how stored values are read.
        /// </summary>
        [XmlEnum("Male")]
        МУЖСКОЙ,
        [XmlEnum("Female")]
        ЖЕНСКИЙ
    }

    /// <summary>
    /// Сотрудник старой версии. Принимает данные, записанные классом MedStaff.Domain.Employee
    /// (BinaryFormatter хранит поля свойств под именами, построенными из имен свойств, поэтому имена
    /// свойств совпадают со старыми).
    /// </summary>
    [Serializable()]
    public class Employee
    {
        /// <summary>
        /// BinaryFormatter stores each auto-property under a backing-field name derived from its
        /// property name. Renaming any property below, including spellings such as Patroname or
        /// CitezenshipState, leaves the stored field with that name unmatched.
        /// </summary>
        public Guid ID { get; set; }
        public string TabelNumber { get; set; }
        public DateTime ChangeTime { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Patroname { get; set; }
        public Sex Sex { get; set; }
        public DateTime? Birthdate { get; set; }
        public DateTime? Deathdate { get; set; }
        public DocumentEntity Document { get; set; }
        public string SNILS { get; set; }
        public string INN { get; set; }
        public List<AddressEntity> Addresses { get; set; }
        public string Phone { get; set; }
        public Marriage MarriageState { get; set; }
        public Citizenship CitezenshipState { get; set; }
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
        public List<TimeFact> TimeFactList { get; set; }
        /// <summary>
        /// List-valued properties such as this one are stored under the same naming rule, so only
        /// their names and element types tie them to stored data.
        /// </summary>
        public List<Vocation> Vocations { get; set; }
    }

    /// <summary>
    /// Запись трудовой истории старой версии (имена свойств - как в MedStaff.Domain.CardRecord)
    /// </summary>
    [Serializable()]
    public class CardRecord
    {
        /// <summary>
        /// The Employee naming rule applies here too: names such as RecrodPosition must stay
        /// exactly as written for stored CardRecord fields to be matched.
        /// </summary>
        public decimal Population { get; set; }
        public string Organisation { get; set; }
        public MedicalCare Care { get; set; }
        public MedicalCondition Conditions { get; set; }
        public Position RecrodPosition { get; set; }
        public string Unit { get; set; }
        public Subdivision RecordSubdivision { get; set; }
        public RecordTypeIn TypeIn { get; set; }
        public Territory TypeInTerr { get; set; }
        public Country TypeInCountry { get; set; }
        public string OrderIn { get; set; }
        public RecordTypeOut TypeOut { get; set; }
        public Territory TypeOutTerr { get; set; }
        public Country TypeOutCountry { get; set; }
        public string OrderOut { get; set; }
        public DateTime? DateBegin { get; set; }
        public DateTime? DateEnd { get; set; }
        public Regime RecordRegime { get; set; }
        public Military RecordMilitary { get; set; }
        public decimal Wage { get; set; }
        public PositionType RecordPositionType { get; set; }
        public Post RecordPost { get; set; }
        public YesNo AdditionalLaborAgreement { get; set; }
    }
}
