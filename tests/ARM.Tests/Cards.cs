using System;
using System.Collections.Generic;
using MedStaff.ARM.Domain;

namespace ARM.Tests
{
    /// <summary>
    /// Карточка АРМа, части которой проходят все проверки Validator. Кадровых записей в ней нет:
    /// проверка записи с должностью обращается к StaffData, а тот - к Core, который под Mono не
    /// загружается (его база в ARMCore содержит типы WPF).
    /// </summary>
    internal static class Cards
    {
        public static readonly DateTime Birth = new DateTime(1980, 3, 15);

        public static Employee Valid()
        {
            var speciality = new CertificateSpeciality { ID = 7, Name = "Терапия" };
            var institution = new EducationInstitution { ID = 3, Name = "Первый МГМУ им. И.М. Сеченова" };
            return new Employee
            {
                EmployeeID = Guid.NewGuid(),
                General = new GeneralData { Surname = "Иванова", Name = "Мария", Patroname = "Петровна", Birthdate = Birth, Sex = SexEnum.Female },
                Document = new DocumentData
                {
                    Type = new DocumentType { ID = DocumentType.Passport, Name = "Паспорт гражданина Российской Федерации" },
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
                        Location = new Kladr { ID = 7700000000000, Name = "Москва" },
                        Registration = new RegistrationType { ID = 1, Name = "Постоянная" },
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
                        Type = new EducationType { ID = 1, Name = "Высшее" },
                        Institution = institution,
                        Speciality = new Speciality { ID = 4, Name = "Лечебное дело" },
                        DiplomaSerie = "АВС",
                        DiplomaNumber = "0012345",
                        YearGraduation = 2003
                    }
                },
                PostGraduateEducationList = new List<PostGraduateEducation>(),
                QualificationList = new List<Qualification>
                {
                    new Qualification { Category = new QualificationCategory { ID = 2, Name = "Первая" }, Speciality = speciality, DateGet = DateTime.Today.AddYears(-1) }
                },
                RetrainmentList = new List<Retrainment>(),
                SkillImprovementList = new List<SkillImprovement>
                {
                    new SkillImprovement
                    {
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
            return new CardRecord { PositionType = new PositionType { ID = 1, Name = "Основная" }, DateBegin = begin, DateEnd = end };
        }
    }
}
