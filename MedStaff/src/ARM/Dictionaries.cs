/*
 * Names each reference dictionary and, through the Dictionary attribute from ARMCore, ties it to
 * the Domain type of the same name, so that type can be read from a member by reflection. Members
 * take implicit values from zero in listed order: AbsenceType is 0 and YesNo, the 35th member, is
 * 34. Inserting a member in the middle renumbers every member after it, which changes any numeric
 * value already stored or compared elsewhere.
 */
using ARMCore;

namespace MedStaff.ARM
{
    public enum Dictionaries
    {
        /// <summary>
        /// The typeof argument is checked at compile time, so a renamed or removed Domain class
        /// breaks the build here. The member name itself is not tied to the type, so the two must
        /// be kept in step by hand.
        /// </summary>
        [Dictionary(typeof(Domain.AbsenceType))]
        AbsenceType,

        [Dictionary(typeof(Domain.AcademicDegree))]
        AcademicDegree,

        [Dictionary(typeof(Domain.CertificateSpeciality))]
        CertificateSpeciality,

        [Dictionary(typeof(Domain.Citizenship))]
        Citizenship,

        [Dictionary(typeof(Domain.Country))]
        Country,

        [Dictionary(typeof(Domain.DocumentType))]
        DocumentType,

        [Dictionary(typeof(Domain.EducationInstitution))]
        EducationInstitution,

        [Dictionary(typeof(Domain.EducationType))]
        EducationType,

        [Dictionary(typeof(Domain.Kladr))]
        Kladr,

        [Dictionary(typeof(Domain.Level))]
        Level,

        [Dictionary(typeof(Domain.Marriage))]
        Marriage,

        [Dictionary(typeof(Domain.MedicalCare))]
        MedicalCare,

        [Dictionary(typeof(Domain.MedicalCondition))]
        MedicalCondition,

        [Dictionary(typeof(Domain.Military))]
        Military,

        [Dictionary(typeof(Domain.Nomenclature))]
        Nomenclature,

        [Dictionary(typeof(Domain.Nomination))]
        Nomination,

        [Dictionary(typeof(Domain.Position))]
        Position,

        [Dictionary(typeof(Domain.PositionType))]
        PositionType,

        [Dictionary(typeof(Domain.Post))]
        Post,

        [Dictionary(typeof(Domain.PostGraduationEducationType))]
        PostGraduationEducationType,

        [Dictionary(typeof(Domain.QualificationCategory))]
        QualificationCategory,

        [Dictionary(typeof(Domain.RecordTypeIn))]
        RecordTypeIn,

        [Dictionary(typeof(Domain.RecordTypeInAdd))]
        RecordTypeInAdd,

        [Dictionary(typeof(Domain.RecordTypeInStudType))]
        RecordTypeInStudType,

        [Dictionary(typeof(Domain.RecordTypeMoveInOrg))]
        RecordTypeMoveInOrg,

        [Dictionary(typeof(Domain.RecordTypeMoveOutOrg))]
        RecordTypeMoveOutOrg,

        [Dictionary(typeof(Domain.RecordTypeOut))]
        RecordTypeOut,

        [Dictionary(typeof(Domain.RecordTypeOutDel))]
        RecordTypeOutDel,

        [Dictionary(typeof(Domain.Regime))]
        Regime,

        [Dictionary(typeof(Domain.RegistrationType))]
        RegistrationType,

        [Dictionary(typeof(Domain.SkipPaymentReason))]
        SkipPaymentReason,

        [Dictionary(typeof(Domain.Speciality))]
        Speciality,

        [Dictionary(typeof(Domain.Subdivision))]
        Subdivision,

        [Dictionary(typeof(Domain.Territory))]
        Territory,

        /// <summary>
        /// Adding a new dictionary after this last member keeps all existing numeric values
        /// unchanged.
        /// </summary>
        [Dictionary(typeof(Domain.YesNo))]
        YesNo
    }
}
