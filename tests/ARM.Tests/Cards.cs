/*
 * Builds test cards from the shipped dictionary files. Shipped loads a whole .dic file through
 * BinaryDicIO, Entry picks one record from it by code, and Valid, MainRecord and Record assemble
 * cards and card records from those entries. Nothing is cached, so every Entry call reads its file
 * again from disk. Certificate, qualification and skill-improvement dates are counted back from
 * DateTime.Today, so the card keeps the same age relative to the day of the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MedStaff.ARM;
using MedStaff.ARM.Domain;

namespace ARM.Tests
{
    /// <summary>
    /// Карточка АРМа из записей поставляемых справочников, части которой проходят все проверки
    /// Validator. Кадровых записей в ней нет: проверка записи с должностью обращается к StaffData,
    /// а тот - к Core, который под Mono не загружается (его база в ARMCore содержит типы WPF).
    /// </summary>
    internal static class Cards
    {
        /// <summary>
        /// Shared by the card and by other tests: ExportTests expects this date in the export as
        /// 1980-03-15T00:00:00.000.
        /// </summary>
        public static readonly DateTime Birth = new DateTime(1980, 3, 15);

        /// <summary>
        /// Поставляемые справочники: сборка АРМ копирует их и сюда, в папку Dictionaries рядом со сборкой
        /// </summary>
        public static readonly string ShippedFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dictionaries");

        /// <summary>
        /// The file name is the record type's simple name plus ".dic", so this works only for types
        /// named like their files. DictionaryTests instead loads by the name of the Dictionaries
        /// field.
        /// </summary>
        public static List<T> Shipped<T>() where T : DictionaryItem
        {
            return new BinaryDicIO().Load<T>(Path.Combine(ShippedFolder, typeof(T).Name + ".dic"));
        }

        /// <summary>
        /// Single throws when the code is absent or appears more than once. A missing or duplicated
        /// code in a shipped file therefore fails the calling test while the card is being built,
        /// instead of leaving a null reference in it.
        /// </summary>
        public static T Entry<T>(long id) where T : DictionaryItem
        {
            return Shipped<T>().Single(e => e.ID == id);
        }

        /// <summary>
        /// Each call returns a new card with a fresh EmployeeID and its own lists. Callers such as
        /// ExportTests can add records to one card without affecting another card built by a second
        /// call.
        /// </summary>
        public static Employee Valid()
        {
            // These two entries are reused in the certificate, diploma, qualification and
            // skill-improvement parts, so those parts all point to the same loaded objects.
            var speciality = Entry<CertificateSpeciality>(10);
            var institution = Entry<EducationInstitution>(2);
            return new Employee
            {
                EmployeeID = Guid.NewGuid(),
                General = new GeneralData { Surname = "Иванова", Name = "Мария", Patroname = "Петровна", Birthdate = Birth, Sex = SexEnum.Female },
                Document = new DocumentData
                {
                    Type = Entry<DocumentType>(DocumentType.Passport),
                    Serie = "45 03",
                    Number = "123456",
                    Issued = "ОВД района Арбат города Москвы",
                    IssueDate = new DateTime(2000, 4, 1),
                    INN = "500100732259",
                    SNILS = "112-233-445 95",
                    TabelNumber = "17"
                },
                Extended = new ExtendedData(),
                Organization = new OrganizationInfo("ГБУЗ Городская больница №1", "1.2.643.5.1.13.3.25.77.123"),
                AddressList = new List<Address>
                {
                    new Address
                    {
                        // This code must exist in the shipped Kladr file, otherwise Entry throws.
                        // DictionaryTests checks that file against the KladrSupport resource.
                        Location = Entry<Kladr>(77000000000000100),
                        Registration = Entry<RegistrationType>(1),
                        RegistrationDate = new DateTime(2000, 5, 1),
                        PostIndex = 125009,
                        Street = "Тверская",
                        House = "7",
                        Apartment = "12"
                    }
                },
                AwardList = new List<Award>(),
                CardRecordList = new List<CardRecord>(),
                CertificateEducationList = new List<CertificateEducation>
                {
                    new CertificateEducation { Institution = institution, Speciality = speciality, CertificateSerie = "А", CertificateNumber = "0177", IssueDate = DateTime.Today.AddYears(-2) }
                },
                DiplomaEducationList = new List<DiplomaEducation>
                {
                    new DiplomaEducation
                    {
                        Type = Entry<EducationType>(1),
                        Institution = institution,
                        Speciality = Entry<Speciality>(2),
                        DiplomaSerie = "АВС",
                        DiplomaNumber = "0012345",
                        YearGraduation = 2003
                    }
                },
                PostGraduateEducationList = new List<PostGraduateEducation>(),
                QualificationList = new List<Qualification>
                {
                    new Qualification { Category = Entry<QualificationCategory>(1), Speciality = speciality, DateGet = DateTime.Today.AddYears(-1) }
                },
                RetrainmentList = new List<Retrainment>(),
                SkillImprovementList = new List<SkillImprovement>
                {
                    new SkillImprovement
                    {
                        // ExportTests reads this text back under the "Повышение квалификации" /
                        // "Цикл" caption.
                        Cycle = "Актуальные вопросы терапии",
                        DiplomaNumber = "5521",
                        Institution = institution,
                        Speciality = speciality,
                        IssueDate = DateTime.Today.AddYears(-3),
                        YearPassing = DateTime.Today.Year - 3,
                        Hours = 144
                    }
                },
                SkipPaymentList = new List<SkipPayment>(),
                TimeFactList = new List<TimeFact>(),
                VocationList = new List<Vocation>()
            };
        }

        /// <summary>
        /// Основная должность (тип занятия 1) без должности из справочника: такую запись Validator
        /// проверяет, не обращаясь к StaffData
        /// </summary>
        public static CardRecord MainRecord(DateTime begin, DateTime? end)
        {
            // Begin and end are stored as given, with no check that end follows begin. A null end
            // leaves the record open.
            return new CardRecord { PositionType = Entry<PositionType>(1), DateBegin = begin, DateEnd = end };
        }

        /// <summary>
        /// Полная запись личного дела: принята после ординатуры по целевому набору и уволена с выбытием
        /// в другой субъект РФ, или (leave) ушла в декретный отпуск и вышла из него
        /// </summary>
        public static CardRecord Record(bool leave)
        {
            // These fields are shared by both variants. The branch below fills only the arrival
            // and departure detail fields.
            var record = new CardRecord
            {
                Organization = new OrganizationInfo("ГБУЗ Городская больница №1", "1.2.643.5.1.13.3.25.77.123"),
                PostType = Entry<Position>(1),
                Post = Entry<Post>(11),
                PositionType = Entry<PositionType>(1),
                DateBegin = new DateTime(2005, 9, 1),
                OrderIn = "112-к",
                DateEnd = new DateTime(2012, 3, 1),
                OrderOut = "27-к",
                Care = Entry<MedicalCare>(1),
                Conditions = Entry<MedicalCondition>(1),
                Military = Entry<Military>(2),
                Regime = Entry<Regime>(1),
                Wage = 1
            };
            // Each branch fills only its own detail fields, so a record never carries both sets.
            // Most codes used here appear in DictionaryTests' Named table, so that test also
            // guards their presence in the shipped files: MoveInOrganization and 9 for
            // RecordTypeIn, 2 for RecordTypeInAdd, 2 and 12 for RecordTypeOut, 3 for
            // RecordTypeOutDel, and 1 for the move types and YesNo.
            if (leave)
            {
                record.TypeIn = Entry<RecordTypeIn>(RecordTypeIn.MoveInOrganization);
                record.TypeInGoIn = Entry<RecordTypeMoveInOrg>(1);
                record.TypeOut = Entry<RecordTypeOut>(12);
                record.TypeOutGoIn = Entry<RecordTypeMoveOutOrg>(1);
            }
            else
            {
                record.TypeIn = Entry<RecordTypeIn>(9);
                record.TypeInAdd = Entry<RecordTypeInAdd>(2);
                record.TypeInStudType = Entry<RecordTypeInStudType>(2);
                record.TypeInStudTarget = Entry<YesNo>(1);
                record.TypeOut = Entry<RecordTypeOut>(2);
                record.TypeOutDel = Entry<RecordTypeOutDel>(3);
                record.TypeOutTerr = Entry<Territory>(50);
            }
            return record;
        }
    }
}
