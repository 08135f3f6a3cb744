/*
 * Parts of an employee record and of a staffing table entry, each a DomainObject whose properties
 * write through Set, so every real change raises PropertyChanged with the property name.
 * References to dictionary records are held as the record objects themselves and are serialized
 * inside the part. Comparisons with code constants go through the long? conversion of
 * DictionaryItem. Non-nullable DateTime fields start at DateTime.MinValue and nullable ones at
 * null. Computed properties carry no DataMember, so they are neither serialized nor announced when
 * the values they read change.
 */
using System;
using System.Runtime.Serialization;
using ARMCore;

namespace MedStaff.ARM.Domain
{
    /// <summary>
    /// Организация
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class OrganizationInfo : DomainObject
    {
        private string _name;
        private string _oid;

        /// <summary>
        /// Leaves Name and OID null.
        /// </summary>
        public OrganizationInfo()
        {
        }

        /// <summary>
        /// Writes the fields directly, so construction raises no PropertyChanged.
        /// </summary>
        public OrganizationInfo(string name, string oid)
        {
            _name = name;
            _oid = oid;
        }

        /// <summary>
        /// Name and OID go through Set, so each assignment after construction raises
        /// PropertyChanged.
        /// </summary>
        [DataMember]
        public string Name { get { return _name; } set { Set(ref _name, value); } }

        /// <summary>
        /// Text identifier; no format is checked here.
        /// </summary>
        [DataMember]
        public string OID { get { return _oid; } set { Set(ref _oid, value); } }
    }

    /// <summary>
    /// Общие данные сотрудника
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class GeneralData : DomainObject
    {
        /// <summary>
        /// Employee.FIO joins Surname, Name and Patroname in that order, with single spaces between
        /// them.
        /// </summary>
        private string _surname;
        private string _name;
        private string _patroname;
        /// <summary>
        /// Defaults to DateTime.MinValue, which Employee.Age reads as no birth date.
        /// </summary>
        private DateTime _birthdate;
        /// <summary>
        /// Null while no death date is recorded.
        /// </summary>
        private DateTime? _deathdate;
        /// <summary>
        /// The enum default is Male, so a part created without setting Sex reads as Male.
        /// </summary>
        private SexEnum _sex;

        [DataMember]
        public string Surname { get { return _surname; } set { Set(ref _surname, value); } }

        [DataMember]
        public string Name { get { return _name; } set { Set(ref _name, value); } }

        [DataMember]
        public string Patroname { get { return _patroname; } set { Set(ref _patroname, value); } }

        [DataMember]
        public DateTime Birthdate { get { return _birthdate; } set { Set(ref _birthdate, value); } }

        /// <summary>
        /// Employee.Age does not read Deathdate and counts up to today in every case.
        /// </summary>
        [DataMember]
        public DateTime? Deathdate { get { return _deathdate; } set { Set(ref _deathdate, value); } }

        [DataMember]
        public SexEnum Sex { get { return _sex; } set { Set(ref _sex, value); } }
    }

    /// <summary>
    /// Документ, удостоверяющий личность, и номера сотрудника
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class DocumentData : DomainObject
    {
        /// <summary>
        /// Compared with DocumentType.Passport or TemporaryCertificate through the long?
        /// conversion; a null Type converts to null and matches neither.
        /// </summary>
        private DocumentType _type;
        private string _serie;
        private string _number;
        private string _issued;
        private DateTime? _issueDate;
        /// <summary>
        /// INN, SNILS and TabelNumber are kept as text, so leading zeros and separators stay as
        /// entered, and nothing here checks their format.
        /// </summary>
        private string _inn;
        private string _snils;
        private string _tabelNumber;

        [DataMember]
        public DocumentType Type { get { return _type; } set { Set(ref _type, value); } }

        [DataMember]
        public string Serie { get { return _serie; } set { Set(ref _serie, value); } }

        [DataMember]
        public string Number { get { return _number; } set { Set(ref _number, value); } }

        [DataMember]
        public string Issued { get { return _issued; } set { Set(ref _issued, value); } }

        /// <summary>
        /// Null when no date is entered; Issued above is free text, not a date.
        /// </summary>
        [DataMember]
        public DateTime? IssueDate { get { return _issueDate; } set { Set(ref _issueDate, value); } }

        [DataMember]
        public string INN { get { return _inn; } set { Set(ref _inn, value); } }

        [DataMember]
        public string SNILS { get { return _snils; } set { Set(ref _snils, value); } }

        [DataMember]
        public string TabelNumber { get { return _tabelNumber; } set { Set(ref _tabelNumber, value); } }
    }

    /// <summary>
    /// Расширенные данные сотрудника
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class ExtendedData : DomainObject
    {
        private Citizenship _citezenshipState;
        private Marriage _marriageState;
        /// <summary>
        /// The bool flags default to false, so an unset value and a no answer look the same.
        /// </summary>
        private bool _hasAuto;
        private bool _hasChildren;
        private string _phone;

        /// <summary>
        /// The data member takes its name from the property, so renaming CitezenshipState changes
        /// the serialized form.
        /// </summary>
        [DataMember]
        public Citizenship CitezenshipState { get { return _citezenshipState; } set { Set(ref _citezenshipState, value); } }

        [DataMember]
        public Marriage MarriageState { get { return _marriageState; } set { Set(ref _marriageState, value); } }

        [DataMember]
        public bool HasAuto { get { return _hasAuto; } set { Set(ref _hasAuto, value); } }

        [DataMember]
        public bool HasChildren { get { return _hasChildren; } set { Set(ref _hasChildren, value); } }

        /// <summary>
        /// Free text with no format check.
        /// </summary>
        [DataMember]
        public string Phone { get { return _phone; } set { Set(ref _phone, value); } }
    }

    /// <summary>
    /// Адрес
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class Address : DomainObject
    {
        /// <summary>
        /// Record from the Kladr dictionary of this namespace, not KladrSupport.Kladr.
        /// Kladr.CanBeSelected tells real records from grouping nodes, but the setter accepts any
        /// record.
        /// </summary>
        private Kladr _location;
        /// <summary>
        /// Stored as a number, unlike the text Kladr.PostIndex; it defaults to 0, and a number
        /// keeps no leading zeros.
        /// </summary>
        private long _postIndex;
        private string _street;
        private string _house;
        private string _housing;
        private string _building;
        private string _apartment;
        /// <summary>
        /// RegistrationType record; compare it with codes through the long? conversion, like the
        /// other dictionary records.
        /// </summary>
        private RegistrationType _registration;
        /// <summary>
        /// RegistrationDate and RegistrationDateEnd are both optional, and nothing here orders
        /// them.
        /// </summary>
        private DateTime? _registrationDate;
        private DateTime? _registrationDateEnd;

        [DataMember]
        public Kladr Location { get { return _location; } set { Set(ref _location, value); } }

        [DataMember]
        public long PostIndex { get { return _postIndex; } set { Set(ref _postIndex, value); } }

        [DataMember]
        public string Street { get { return _street; } set { Set(ref _street, value); } }

        [DataMember]
        public string House { get { return _house; } set { Set(ref _house, value); } }

        [DataMember]
        public string Housing { get { return _housing; } set { Set(ref _housing, value); } }

        [DataMember]
        public string Building { get { return _building; } set { Set(ref _building, value); } }

        [DataMember]
        public string Apartment { get { return _apartment; } set { Set(ref _apartment, value); } }

        [DataMember]
        public RegistrationType Registration { get { return _registration; } set { Set(ref _registration, value); } }

        [DataMember]
        public DateTime? RegistrationDate { get { return _registrationDate; } set { Set(ref _registrationDate, value); } }

        [DataMember]
        public DateTime? RegistrationDateEnd { get { return _registrationDateEnd; } set { Set(ref _registrationDateEnd, value); } }
    }

    /// <summary>
    /// Награда
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class Award : DomainObject
    {
        /// <summary>
        /// Nomination is hierarchical, so the chosen record may sit under a parent code.
        /// </summary>
        private Nomination _awardNomination;
        private string _name;
        private string _number;
        /// <summary>
        /// Non-nullable, so an award with no date set carries DateTime.MinValue.
        /// </summary>
        private DateTime _issued;

        [DataMember]
        public Nomination AwardNomination { get { return _awardNomination; } set { Set(ref _awardNomination, value); } }

        /// <summary>
        /// Name and Number are free text kept alongside the Nomination record.
        /// </summary>
        [DataMember]
        public string Name { get { return _name; } set { Set(ref _name, value); } }

        [DataMember]
        public string Number { get { return _number; } set { Set(ref _number, value); } }

        [DataMember]
        public DateTime Issued { get { return _issued; } set { Set(ref _issued, value); } }
    }

    /// <summary>
    /// Кадровая запись
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class CardRecord : DomainObject
    {
        /// <summary>
        /// The organization of this record, held apart from Employee.Organization.
        /// </summary>
        private OrganizationInfo _organization;
        /// <summary>
        /// DateBegin is not compared with DateEnd here, and IsActual ignores it, so a record that
        /// starts in the future counts as actual.
        /// </summary>
        private DateTime _dateBegin;
        /// <summary>
        /// Null while the record is open; IsActual reads this field through DateEnd.
        /// </summary>
        private DateTime? _dateEnd;
        /// <summary>
        /// Two parallel groups of fields follow, one named In and one named Out, each with its own
        /// Territory and Country reference.
        /// </summary>
        private RecordTypeIn _typeIn;
        private RecordTypeInAdd _typeInAdd;
        private RecordTypeInStudType _typeInStudType;
        private YesNo _typeInStudTarget;
        private Territory _typeInTerr;
        private Country _typeInCountry;
        /// <summary>
        /// IsVacation uses a non-null TypeInGoIn as its last condition.
        /// </summary>
        private RecordTypeMoveInOrg _typeInGoIn;
        /// <summary>
        /// OrderIn and OrderOut are free-text strings.
        /// </summary>
        private string _orderIn;
        private RecordTypeOut _typeOut;
        private RecordTypeOutDel _typeOutDel;
        private Territory _typeOutTerr;
        private Country _typeOutCountry;
        private RecordTypeMoveOutOrg _typeOutGoIn;
        private string _orderOut;
        private Post _post;
        /// <summary>
        /// The property PostType holds a Position record, while Post holds a Post record and
        /// PositionType holds a PositionType record.
        /// </summary>
        private Position _postType;
        private PositionType _positionType;
        private Subdivision _subdivisionType;
        private string _subdivisionName;
        private MedicalCare _care;
        private MedicalCondition _conditions;
        private Regime _regime;
        private Military _military;
        /// <summary>
        /// YesNo is a dictionary record, not a bool, so an unanswered value is null rather than
        /// false.
        /// </summary>
        private YesNo _additionalLaborAgreement;
        /// <summary>
        /// Wage and Population are plain doubles, and nothing here restricts their range.
        /// </summary>
        private double _wage;
        private double _population;

        /// <summary>
        /// Действующая запись: трудовые отношения не окончены (дата окончания не указана или еще не наступила)
        /// </summary>
        public bool IsActual
        {
            // The end day still counts as active, because only the date part is compared. Example:
            // a DateEnd of today at 18:00 gives Date == Today, which is true all day; a DateEnd of
            // yesterday gives false.
            get { return !DateEnd.HasValue || DateEnd.Value.Date >= DateTime.Today; }
        }

        /// <summary>
        /// Действующая запись о переходе в отпуск (движение кадров внутри организации: уход в декретный отпуск
        /// или в отпуск по уходу за ребенком)
        /// </summary>
        public bool IsVacation
        {
            // All three conditions must hold: IsActual, a TypeIn code of 8 (MoveInOrganization)
            // through the long? conversion, and a non-null TypeInGoIn. A null TypeIn converts to
            // null, and null == 8 is false, so the result is false without a separate null check.
            get { return IsActual && (long?)TypeIn == RecordTypeIn.MoveInOrganization && TypeInGoIn != null; }
        }

        [DataMember]
        public OrganizationInfo Organization { get { return _organization; } set { Set(ref _organization, value); } }

        [DataMember]
        public DateTime DateBegin { get { return _dateBegin; } set { Set(ref _dateBegin, value); } }

        /// <summary>
        /// Setting DateEnd raises PropertyChanged for DateEnd only, not for IsActual or IsVacation,
        /// so views bound to those must read them again.
        /// </summary>
        [DataMember]
        public DateTime? DateEnd { get { return _dateEnd; } set { Set(ref _dateEnd, value); } }

        /// <summary>
        /// Changing TypeIn likewise raises no notification for IsVacation.
        /// </summary>
        [DataMember]
        public RecordTypeIn TypeIn { get { return _typeIn; } set { Set(ref _typeIn, value); } }

        [DataMember]
        public RecordTypeInAdd TypeInAdd { get { return _typeInAdd; } set { Set(ref _typeInAdd, value); } }

        [DataMember]
        public RecordTypeInStudType TypeInStudType { get { return _typeInStudType; } set { Set(ref _typeInStudType, value); } }

        [DataMember]
        public YesNo TypeInStudTarget { get { return _typeInStudTarget; } set { Set(ref _typeInStudTarget, value); } }

        [DataMember]
        public Territory TypeInTerr { get { return _typeInTerr; } set { Set(ref _typeInTerr, value); } }

        [DataMember]
        public Country TypeInCountry { get { return _typeInCountry; } set { Set(ref _typeInCountry, value); } }

        /// <summary>
        /// Setting TypeInGoIn to null makes IsVacation false even when TypeIn has code 8.
        /// </summary>
        [DataMember]
        public RecordTypeMoveInOrg TypeInGoIn { get { return _typeInGoIn; } set { Set(ref _typeInGoIn, value); } }

        [DataMember]
        public string OrderIn { get { return _orderIn; } set { Set(ref _orderIn, value); } }

        [DataMember]
        public RecordTypeOut TypeOut { get { return _typeOut; } set { Set(ref _typeOut, value); } }

        [DataMember]
        public RecordTypeOutDel TypeOutDel { get { return _typeOutDel; } set { Set(ref _typeOutDel, value); } }

        [DataMember]
        public Territory TypeOutTerr { get { return _typeOutTerr; } set { Set(ref _typeOutTerr, value); } }

        [DataMember]
        public Country TypeOutCountry { get { return _typeOutCountry; } set { Set(ref _typeOutCountry, value); } }

        [DataMember]
        public RecordTypeMoveOutOrg TypeOutGoIn { get { return _typeOutGoIn; } set { Set(ref _typeOutGoIn, value); } }

        [DataMember]
        public string OrderOut { get { return _orderOut; } set { Set(ref _orderOut, value); } }

        [DataMember]
        public Post Post { get { return _post; } set { Set(ref _post, value); } }

        [DataMember]
        public Position PostType { get { return _postType; } set { Set(ref _postType, value); } }

        [DataMember]
        public PositionType PositionType { get { return _positionType; } set { Set(ref _positionType, value); } }

        [DataMember]
        public Subdivision SubdivisionType { get { return _subdivisionType; } set { Set(ref _subdivisionType, value); } }

        [DataMember]
        public string SubdivisionName { get { return _subdivisionName; } set { Set(ref _subdivisionName, value); } }

        [DataMember]
        public MedicalCare Care { get { return _care; } set { Set(ref _care, value); } }

        [DataMember]
        public MedicalCondition Conditions { get { return _conditions; } set { Set(ref _conditions, value); } }

        [DataMember]
        public Regime Regime { get { return _regime; } set { Set(ref _regime, value); } }

        [DataMember]
        public Military Military { get { return _military; } set { Set(ref _military, value); } }

        [DataMember]
        public YesNo AdditionalLaborAgreement { get { return _additionalLaborAgreement; } set { Set(ref _additionalLaborAgreement, value); } }

        [DataMember]
        public double Wage { get { return _wage; } set { Set(ref _wage, value); } }

        [DataMember]
        public double Population { get { return _population; } set { Set(ref _population, value); } }
    }

    /// <summary>
    /// Сертификат специалиста
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class CertificateEducation : DomainObject
    {
        private EducationInstitution _institution;
        private CertificateSpeciality _speciality;
        private string _certificateSerie;
        private string _certificateNumber;
        /// <summary>
        /// Non-nullable issue date; DateTime.MinValue until set.
        /// </summary>
        private DateTime _issueDate;

        [DataMember]
        public EducationInstitution Institution { get { return _institution; } set { Set(ref _institution, value); } }

        [DataMember]
        public CertificateSpeciality Speciality { get { return _speciality; } set { Set(ref _speciality, value); } }

        [DataMember]
        public string CertificateSerie { get { return _certificateSerie; } set { Set(ref _certificateSerie, value); } }

        [DataMember]
        public string CertificateNumber { get { return _certificateNumber; } set { Set(ref _certificateNumber, value); } }

        [DataMember]
        public DateTime IssueDate { get { return _issueDate; } set { Set(ref _issueDate, value); } }
    }

    /// <summary>
    /// Образование по диплому
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class DiplomaEducation : DomainObject
    {
        /// <summary>
        /// EducationType dictionary record; like every reference here, it may be null.
        /// </summary>
        private EducationType _type;
        private EducationInstitution _institution;
        /// <summary>
        /// Territory is a dictionary record with its own KLADR code number, unlike the Kladr record
        /// used by Address.
        /// </summary>
        private Territory _territoryRf;
        private Speciality _speciality;
        /// <summary>
        /// Graduation year as a plain int, 0 until set, with no range check.
        /// </summary>
        private int _yearGraduation;
        private string _diplomaSerie;
        private string _diplomaNumber;
        private bool _aim;

        [DataMember]
        public EducationType Type { get { return _type; } set { Set(ref _type, value); } }

        [DataMember]
        public EducationInstitution Institution { get { return _institution; } set { Set(ref _institution, value); } }

        [DataMember]
        public Territory TerritoryRf { get { return _territoryRf; } set { Set(ref _territoryRf, value); } }

        [DataMember]
        public Speciality Speciality { get { return _speciality; } set { Set(ref _speciality, value); } }

        [DataMember]
        public int YearGraduation { get { return _yearGraduation; } set { Set(ref _yearGraduation, value); } }

        [DataMember]
        public string DiplomaSerie { get { return _diplomaSerie; } set { Set(ref _diplomaSerie, value); } }

        [DataMember]
        public string DiplomaNumber { get { return _diplomaNumber; } set { Set(ref _diplomaNumber, value); } }

        [DataMember]
        public bool Aim { get { return _aim; } set { Set(ref _aim, value); } }
    }

    /// <summary>
    /// Послевузовское образование
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class PostGraduateEducation : DomainObject
    {
        private PostGraduationEducationType _type;
        private EducationInstitution _institution;
        private Territory _territoryRf;
        /// <summary>
        /// Uses the CertificateSpeciality dictionary, as CertificateEducation does, not the
        /// Speciality dictionary of DiplomaEducation.
        /// </summary>
        private CertificateSpeciality _speciality;
        private AcademicDegree _degree;
        /// <summary>
        /// The study period is optional at both ends, while DateDocum below is non-nullable and
        /// starts at DateTime.MinValue.
        /// </summary>
        private DateTime? _dateBegin;
        private DateTime? _dateEnd;
        private DateTime _dateDocum;
        private string _diplomaSerie;
        private string _diplomaNumber;
        private bool _aim;

        [DataMember]
        public PostGraduationEducationType Type { get { return _type; } set { Set(ref _type, value); } }

        [DataMember]
        public EducationInstitution Institution { get { return _institution; } set { Set(ref _institution, value); } }

        [DataMember]
        public Territory TerritoryRf { get { return _territoryRf; } set { Set(ref _territoryRf, value); } }

        [DataMember]
        public CertificateSpeciality Speciality { get { return _speciality; } set { Set(ref _speciality, value); } }

        /// <summary>
        /// AcademicDegree is a flat dictionary with no parent code.
        /// </summary>
        [DataMember]
        public AcademicDegree Degree { get { return _degree; } set { Set(ref _degree, value); } }

        [DataMember]
        public DateTime? DateBegin { get { return _dateBegin; } set { Set(ref _dateBegin, value); } }

        [DataMember]
        public DateTime? DateEnd { get { return _dateEnd; } set { Set(ref _dateEnd, value); } }

        [DataMember]
        public DateTime DateDocum { get { return _dateDocum; } set { Set(ref _dateDocum, value); } }

        [DataMember]
        public string DiplomaSerie { get { return _diplomaSerie; } set { Set(ref _diplomaSerie, value); } }

        [DataMember]
        public string DiplomaNumber { get { return _diplomaNumber; } set { Set(ref _diplomaNumber, value); } }

        [DataMember]
        public bool Aim { get { return _aim; } set { Set(ref _aim, value); } }
    }

    /// <summary>
    /// Квалификационная категория
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class Qualification : DomainObject
    {
        /// <summary>
        /// Can be matched against QualificationCategory.Higher through the long? conversion; a null
        /// category never matches.
        /// </summary>
        private QualificationCategory _category;
        private CertificateSpeciality _speciality;
        private DateTime _dateGet;

        [DataMember]
        public QualificationCategory Category { get { return _category; } set { Set(ref _category, value); } }

        [DataMember]
        public CertificateSpeciality Speciality { get { return _speciality; } set { Set(ref _speciality, value); } }

        /// <summary>
        /// Non-nullable; DateTime.MinValue until set.
        /// </summary>
        [DataMember]
        public DateTime DateGet { get { return _dateGet; } set { Set(ref _dateGet, value); } }
    }

    /// <summary>
    /// Профессиональная переподготовка
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class Retrainment : DomainObject
    {
        private EducationInstitution _institution;
        private CertificateSpeciality _speciality;
        /// <summary>
        /// Year and hours are ints, 0 until set.
        /// </summary>
        private int _yearPassing;
        private int _hours;
        /// <summary>
        /// Serie and number are strings, kept as entered.
        /// </summary>
        private string _diplomaSerie;
        private string _diplomaNumber;

        [DataMember]
        public EducationInstitution Institution { get { return _institution; } set { Set(ref _institution, value); } }

        [DataMember]
        public CertificateSpeciality Speciality { get { return _speciality; } set { Set(ref _speciality, value); } }

        [DataMember]
        public int YearPassing { get { return _yearPassing; } set { Set(ref _yearPassing, value); } }

        [DataMember]
        public int Hours { get { return _hours; } set { Set(ref _hours, value); } }

        [DataMember]
        public string DiplomaSerie { get { return _diplomaSerie; } set { Set(ref _diplomaSerie, value); } }

        [DataMember]
        public string DiplomaNumber { get { return _diplomaNumber; } set { Set(ref _diplomaNumber, value); } }
    }

    /// <summary>
    /// Повышение квалификации
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class SkillImprovement : DomainObject
    {
        private EducationInstitution _institution;
        private CertificateSpeciality _speciality;
        private string _cycle;
        /// <summary>
        /// Holds both a year and a full IssueDate, and nothing here keeps the two consistent.
        /// </summary>
        private int _yearPassing;
        private DateTime _issueDate;
        private int _hours;
        private string _diplomaSerie;
        private string _diplomaNumber;

        [DataMember]
        public EducationInstitution Institution { get { return _institution; } set { Set(ref _institution, value); } }

        [DataMember]
        public CertificateSpeciality Speciality { get { return _speciality; } set { Set(ref _speciality, value); } }

        [DataMember]
        public string Cycle { get { return _cycle; } set { Set(ref _cycle, value); } }

        [DataMember]
        public int YearPassing { get { return _yearPassing; } set { Set(ref _yearPassing, value); } }

        [DataMember]
        public DateTime IssueDate { get { return _issueDate; } set { Set(ref _issueDate, value); } }

        /// <summary>
        /// Int hours, unlike the double hours of TimeFact.
        /// </summary>
        [DataMember]
        public int Hours { get { return _hours; } set { Set(ref _hours, value); } }

        [DataMember]
        public string DiplomaSerie { get { return _diplomaSerie; } set { Set(ref _diplomaSerie, value); } }

        [DataMember]
        public string DiplomaNumber { get { return _diplomaNumber; } set { Set(ref _diplomaNumber, value); } }
    }

    /// <summary>
    /// Период невыплат
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class SkipPayment : DomainObject
    {
        private SkipPaymentReason _reason;
        /// <summary>
        /// Both ends are non-nullable, unlike CardRecord.DateEnd, so an open period cannot be
        /// expressed, and an unset end is DateTime.MinValue.
        /// </summary>
        private DateTime _dateBegin;
        private DateTime _dateEnd;

        [DataMember]
        public SkipPaymentReason Reason { get { return _reason; } set { Set(ref _reason, value); } }

        [DataMember]
        public DateTime DateBegin { get { return _dateBegin; } set { Set(ref _dateBegin, value); } }

        [DataMember]
        public DateTime DateEnd { get { return _dateEnd; } set { Set(ref _dateEnd, value); } }
    }

    /// <summary>
    /// Фактически отработанное время
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class TimeFact : DomainObject
    {
        /// <summary>
        /// The period bounds are non-nullable and unchecked, and Hours is stored, not derived from
        /// them.
        /// </summary>
        private DateTime _dateBegin;
        private DateTime _dateEnd;
        /// <summary>
        /// A double, so fractional hours are kept.
        /// </summary>
        private double _hours;

        [DataMember]
        public DateTime DateBegin { get { return _dateBegin; } set { Set(ref _dateBegin, value); } }

        [DataMember]
        public DateTime DateEnd { get { return _dateEnd; } set { Set(ref _dateEnd, value); } }

        [DataMember]
        public double Hours { get { return _hours; } set { Set(ref _hours, value); } }
    }

    /// <summary>
    /// Отсутствие
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class Vocation : DomainObject
    {
        /// <summary>
        /// AbsenceType is hierarchical, so the reason may be a child record with a Parent code.
        /// </summary>
        private AbsenceType _absenceReason;
        /// <summary>
        /// The dates are neither ordered nor checked here.
        /// </summary>
        private DateTime _dateBegin;
        private DateTime _dateEnd;

        [DataMember]
        public AbsenceType AbsenceReason { get { return _absenceReason; } set { Set(ref _absenceReason, value); } }

        [DataMember]
        public DateTime DateBegin { get { return _dateBegin; } set { Set(ref _dateBegin, value); } }

        [DataMember]
        public DateTime DateEnd { get { return _dateEnd; } set { Set(ref _dateEnd, value); } }
    }

    /// <summary>
    /// Запись штатного расписания
    /// </summary>
    [DataContract(Namespace = Core.XMLNS)]
    public class StaffEntry : DomainObject
    {
        /// <summary>
        /// Carries organization, subdivision and post fields like CardRecord, but has no field
        /// linking it to an employee.
        /// </summary>
        private OrganizationInfo _organization;
        private Subdivision _subdivisionType;
        private string _subdivisionName;
        private Post _post;
        /// <summary>
        /// Plain double with no range check.
        /// </summary>
        private double _totalWage;
        private string _comment;

        /// <summary>
        /// Полное наименование профиля подразделения
        /// </summary>
        public string SubdivisionTypeFullName
        {
            // GetFullName is called as an extension method. The value is computed on read and not
            // serialized, and changing SubdivisionType raises no notification for this property.
            get { return SubdivisionType.GetFullName(); }
        }

        [DataMember]
        public OrganizationInfo Organization { get { return _organization; } set { Set(ref _organization, value); } }

        /// <summary>
        /// SubdivisionType and SubdivisionName match the pair of the same names in CardRecord.
        /// </summary>
        [DataMember]
        public Subdivision SubdivisionType { get { return _subdivisionType; } set { Set(ref _subdivisionType, value); } }

        [DataMember]
        public string SubdivisionName { get { return _subdivisionName; } set { Set(ref _subdivisionName, value); } }

        [DataMember]
        public Post Post { get { return _post; } set { Set(ref _post, value); } }

        [DataMember]
        public double TotalWage { get { return _totalWage; } set { Set(ref _totalWage, value); } }

        [DataMember]
        public string Comment { get { return _comment; } set { Set(ref _comment, value); } }
    }
}
