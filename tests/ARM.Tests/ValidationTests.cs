/*
 * Tests the employee card validation rules. Nearly every test starts from the sample card built by
 * Cards.Valid, makes one change and then checks the messages from Validator.Instance or from the
 * expiry extension methods. Errors turns the validator's error tree for a whole card into
 * "part.field: message" strings. PartErrors does the same for a single part through a reflected
 * generic Validate call. Both rely on Leaves, which walks nested class errors recursively down to
 * their field errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Extensions;
using MedStaff.ARM.Valid;
using Xunit;

namespace ARM.Tests
{
    public class ValidationTests
    {
        /// <summary>
        /// The one error the unchanged sample card yields. The leading dot comes from Errors, which
        /// puts an empty part name before fields of the employee itself.
        /// </summary>
        private const string NoRecords = ".CardRecordList: Не заполнено личное дело";

        /// <summary>
        /// Ошибки проверки сотрудника в виде "часть.поле: сообщение" (часть пуста для полей самого сотрудника)
        /// </summary>
        private static List<string> Errors(Employee card)
        {
            var result = new List<string>();
            // The cast requires that validating an employee returns a class-level error at its
            // root. Its direct children are either employee field errors or errors of whole parts
            // such as General or Document.
            var root = (ValidationClassError)Validator.Instance.Validate(card).AsValidationError();
            foreach (ValidationError error in root.Errors)
            {
                var part = error as ValidationClassError;
                // A child that is not a class error is cast to a field error of the employee.
                // Otherwise every leaf of that part is prefixed with the part name, for example
                // "General.Surname: ...".
                if (part == null)
                    result.Add("." + ((ValidationFieldError)error).FieldName + ": " + error.Message);
                else
                    result.AddRange(Leaves(part).Select(e => part.FieldName + "." + e.FieldName + ": " + e.Message));
            }
            return result;
        }

        /// <summary>
        /// Ошибки проверки одной части карточки в виде "поле: сообщение" (без сотрудника: проверки по
        /// дате рождения и по StaffData не идут)
        /// </summary>
        private static List<string> PartErrors(object part)
        {
            // Validate is generic, so it is found by name and closed over the runtime type of the
            // part. The second and third arguments are passed as null and an empty array.
            var result = (ValidationResult)typeof(Validator).GetMethod("Validate").MakeGenericMethod(part.GetType())
                .Invoke(Validator.Instance, new[] { part, null, new object[0] });
            // No part prefix is added here, so messages read "field: message", matching what the
            // field-emptying test builds.
            return Leaves((ValidationClassError)result.AsValidationError()).Select(e => e.FieldName + ": " + e.Message).ToList();
        }

        /// <summary>
        /// Yields field errors depth first. Names of intermediate class errors, such as one list
        /// item, are dropped, so an address error surfaces as "AddressList.RegistrationDateEnd"
        /// with no item index. Any non-class child is cast to a field error, and another subtype
        /// would throw InvalidCastException.
        /// </summary>
        private static IEnumerable<ValidationFieldError> Leaves(ValidationClassError error)
        {
            foreach (ValidationError e in error.Errors)
            {
                var nested = e as ValidationClassError;
                if (nested != null)
                {
                    foreach (ValidationFieldError leaf in Leaves(nested))
                        yield return leaf;
                }
                else
                {
                    yield return (ValidationFieldError)e;
                }
            }
        }

        [Fact]
        public void CardIsCheckedPartByPart()
        {
            Employee card = Cards.Valid();

            // Besides giving exactly the missing-records error, the sample card must also be
            // rejected by IsValid, so that single error is enough to make a card invalid.
            Assert.Equal(new[] { NoRecords }, Errors(card));
            Assert.False(Validator.Instance.IsValid(card));
        }

        [Fact]
        public void EditedCardIsMarkedChangedUntilSaved()
        {
            // Setting a nested property through __Model must raise __IsChanged on the wrapping
            // model. The flag then stays set until it is cleared by assigning false.
            var model = new MedStaff.ARM.Model.EmployeeModel(Cards.Valid());
            model.__Model.General.Surname = "Петрова";
            Assert.True(model.__IsChanged);
            model.__IsChanged = false;
            Assert.False(model.__IsChanged);
        }

        /// <summary>
        /// Each case pairs one change with the exact message it must add, in the format built by
        /// Errors.
        /// </summary>
        [Theory]
        [InlineData("surname", "General.Surname: Неверные символы в фамилии")]
        [InlineData("name", "General.Name: Не заполнено обязательное поле 'Имя'")]
        [InlineData("age", "General.Birthdate: Возраст сотрудника должен быть в пределах от 16 до 110 лет")]
        [InlineData("death", "General.Deathdate: Дата смерти ранее 16 лет от даты рождения")]
        [InlineData("snils", "Document.SNILS: Некорректный СНИЛС")]
        [InlineData("no snils", "Document.SNILS: Не заполнено обязательное поле 'СНИЛС'")]
        [InlineData("inn of 10 digits", "Document.INN: Некорректное значение ИНН")]
        [InlineData("inn", "Document.INN: Некорректное значение ИНН")]
        [InlineData("issued before birth", "Document.IssueDate: Дата выдачи документа меньше даты рождения")]
        [InlineData("no serie", "Document.Serie: Не заполнено обязательное поле 'Серия документа'")]
        [InlineData("no address", ".AddressList: Не заполнены адреса сотрудника")]
        [InlineData("temporary registration", "AddressList.RegistrationDateEnd: Не заполнено обязательное поле 'Дата окончания регистрации'")]
        [InlineData("registration ends before start", "AddressList.RegistrationDateEnd: Дата окончания регистрации меньше даты начала регистрации")]
        [InlineData("diploma without serie", "DiplomaEducationList.DiplomaSerie: Не заполнено обязательное поле 'Серия диплома'")]
        [InlineData("graduated at 13", "DiplomaEducationList.YearGraduation: Год окончания должен превышать дату рождения на 14 лет")]
        [InlineData("target admission", "DiplomaEducationList.TerritoryRf: Не заполнено обязательное поле 'Субъект РФ по целевому набору'")]
        [InlineData("certificate tomorrow", "CertificateEducationList.IssueDate: Дата получения: дата должна быть не больше текущей")]
        [InlineData("category at 17", "QualificationList.DateGet: Дата присвоения категории должна превышать дату рождения на 18 лет")]
        [InlineData("category without speciality", "QualificationList.Speciality: Не заполнено обязательное поле 'Специальность'")]
        [InlineData("two main posts", ".CardRecordList: Медработник не может работать одновременно на двух и более основных должностях")]
        public void BrokenRuleIsReported(string change, string error)
        {
            Employee card = Cards.Valid();
            GeneralData general = card.General;
            DocumentData document = card.Document;
            Address address = card.AddressList[0];
            DiplomaEducation diploma = card.DiplomaEducationList[0];
            Qualification qualification = card.QualificationList[0];
            // Each case breaks one rule on an otherwise valid card. The locals are taken from the
            // sample card, so changes made through them reach the card that Errors checks.
            switch (change)
            {
                case "surname": general.Surname = "Ivanova2"; break;
                case "name": general.Name = null; break;
                // Born one day short of 16 years ago, the employee is 15 and falls below the 16 to
                // 110 range.
                case "age": general.Birthdate = DateTime.Today.AddYears(-16).AddDays(1); break;
                // The death date is one day before the 16th birthday.
                case "death": general.Deathdate = Cards.Birth.AddYears(16).AddDays(-1); break;
                case "snils": document.SNILS = "112-233-445 96"; break;
                case "no snils": document.SNILS = null; break;
                case "inn of 10 digits": document.INN = "7707083893"; break;
                case "inn": document.INN = "500100732258"; break;
                case "issued before birth": document.IssueDate = Cards.Birth.AddDays(-1); break;
                // A single space must count as unfilled, not only null.
                case "no serie": document.Serie = " "; break;
                case "no address": card.AddressList.Clear(); break;
                // With registration type entry 2 the end date becomes required; the sample address
                // leaves it empty.
                case "temporary registration": address.Registration = Cards.Entry<RegistrationType>(2); break;
                case "registration ends before start": address.RegistrationDateEnd = address.RegistrationDate.Value.AddDays(-1); break;
                case "diploma without serie": diploma.DiplomaSerie = null; break;
                // Birth year plus 13 is one year short of the required 14-year gap.
                case "graduated at 13": diploma.YearGraduation = Cards.Birth.Year + 13; break;
                case "target admission": diploma.Aim = true; break;
                case "certificate tomorrow": card.CertificateEducationList[0].IssueDate = DateTime.Today.AddDays(1); break;
                // One day before the 18th birthday.
                case "category at 17": qualification.DateGet = Cards.Birth.AddYears(18).AddDays(-1); break;
                case "category without speciality": qualification.Speciality = null; break;
                case "two main posts":
                    // The first main post runs from 2005 to 30 days ahead, and the second starts
                    // 29 days ahead. The two overlap by one day, which must be reported.
                    card.CardRecordList.Add(Cards.MainRecord(new DateTime(2005, 1, 1), DateTime.Today.AddDays(30)));
                    card.CardRecordList.Add(Cards.MainRecord(DateTime.Today.AddDays(29), null));
                    break;
            }

            // Contains rather than Equal, because the missing-records error and any side errors of
            // the change stay in the list.
            Assert.Contains(error, Errors(card));
        }

        [Theory]
        [InlineData("document without snils")]
        [InlineData("diploma without number")]
        [InlineData("category without speciality")]
        [InlineData("main posts one after another")]
        public void ExemptedFieldsMayStayEmpty(string change)
        {
            // Each case sets an entry that lifts a required-field rule and then empties that
            // field. No new error may appear.
            Employee card = Cards.Valid();
            switch (change)
            {
                case "document without snils":
                    // Document type entry 9 must allow an empty SNILS.
                    card.Document.Type = Cards.Entry<DocumentType>(9);
                    card.Document.SNILS = null;
                    break;
                case "diploma without number":
                    card.DiplomaEducationList[0].Type = Cards.Entry<EducationType>(3);
                    card.DiplomaEducationList[0].DiplomaSerie = card.DiplomaEducationList[0].DiplomaNumber = null;
                    break;
                case "category without speciality":
                    // Qualification category entry 999 must allow an empty speciality.
                    card.QualificationList[0].Category = Cards.Entry<QualificationCategory>(999);
                    card.QualificationList[0].Speciality = null;
                    break;
                case "main posts one after another":
                    card.CardRecordList.Add(Cards.MainRecord(new DateTime(2005, 1, 1), DateTime.Today.AddDays(30)));
                    // The second post starts on the same day the first ends. This must not count
                    // as two main posts at once.
                    card.CardRecordList.Add(Cards.MainRecord(DateTime.Today.AddDays(30), null));
                    break;
            }

            // Errors inside card records and the missing-records error are ignored. The top-level
            // ".CardRecordList" overlap message is not excluded by the StartsWith check, so it
            // would still fail the test.
            Assert.DoesNotContain(Errors(card), e => !e.StartsWith("CardRecordList.") && e != NoRecords);
        }

        [Theory]
        [InlineData("address", "Location", "Место проживания")]
        [InlineData("document", "Type", "Тип документа")]
        [InlineData("record", "TypeOutTerr", "Субъект РФ (тип окончания записи)")]
        [InlineData("leave record", "TypeInGoIn", "Движение кадров внутри организации (Начало)")]
        [InlineData("diploma", "Type", "Тип образования")]
        [InlineData("post-graduate education", "Institution", "Базовая организация")]
        [InlineData("certificate", "Speciality", "Специальность")]
        [InlineData("qualification", "Category", "Категория")]
        [InlineData("retrainment", "Institution", "Учебное заведение")]
        [InlineData("skill improvement", "Speciality", "Специальность")]
        [InlineData("skip payment", "Reason", "Причина")]
        [InlineData("vocation", "AbsenceReason", "Тип")]
        public void PartOfShippedEntriesIsValidUntilRequiredFieldIsEmptied(string part, string field, string caption)
        {
            // The item is either taken from the sample card or built here, and it must first pass
            // PartErrors with no messages. Emptying the named property must then produce exactly
            // one required-field message carrying the given caption.
            Employee card = Cards.Valid();
            // Fixed dates used only by the skip payment and absence items.
            DateTime begin = new DateTime(2019, 2, 4), end = new DateTime(2019, 2, 22);
            object item;
            switch (part)
            {
                case "address": item = card.AddressList[0]; break;
                case "document": item = card.Document; break;
                case "record": item = Cards.Record(false); break;
                case "leave record": item = Cards.Record(true); break;
                case "diploma": item = card.DiplomaEducationList[0]; break;
                case "certificate": item = card.CertificateEducationList[0]; break;
                case "qualification": item = card.QualificationList[0]; break;
                case "skill improvement": item = card.SkillImprovementList[0]; break;
                case "post-graduate education":
                    item = new PostGraduateEducation
                    {
                        Type = Cards.Entry<PostGraduationEducationType>(2),
                        Institution = Cards.Entry<EducationInstitution>(2),
                        Speciality = Cards.Entry<CertificateSpeciality>(101),
                        Degree = Cards.Entry<AcademicDegree>(1),
                        DateBegin = new DateTime(2003, 9, 1),
                        DateEnd = new DateTime(2005, 8, 31),
                        DateDocum = new DateTime(2005, 8, 31),
                        DiplomaNumber = "0177"
                    };
                    break;
                case "retrainment":
                    item = new Retrainment { Institution = Cards.Entry<EducationInstitution>(5000), Speciality = Cards.Entry<CertificateSpeciality>(102), YearPassing = 2012, Hours = 576 };
                    break;
                case "skip payment": item = new SkipPayment { Reason = Cards.Entry<SkipPaymentReason>(3), DateBegin = begin, DateEnd = end }; break;
                // The default branch covers the "vocation" case.
                default: item = new Vocation { AbsenceReason = Cards.Entry<AbsenceType>(3), DateBegin = begin, DateEnd = end }; break;
            }

            Assert.Empty(PartErrors(item));
            // The property is looked up by name and set to null by reflection, so each field named
            // in the data must be a settable property that accepts null.
            item.GetType().GetProperty(field).SetValue(item, null);
            Assert.Equal(new[] { field + ": Не заполнено обязательное поле '" + caption + "'" }, PartErrors(item));
        }

        [Theory]
        [InlineData(30, 14, true)]
        [InlineData(30, 20, false)]
        [InlineData(50, 20, true)]
        [InlineData(50, 45, false)]
        [InlineData(19, 14, false)]
        public void PassportMustBeReissuedAt20And45(int age, int issuedAtAge, bool expired)
        {
            Employee card = Cards.Valid();
            // The birthdate is age years and two months back, so the employee passed that birthday
            // two months ago. The issue date is birth plus issuedAtAge. Traced: at 30, a passport
            // issued at 14 has gone past the age-20 reissue and is expired, and one issued at 20
            // is not. At 50, a passport issued at 20 has gone past 45, and one issued at 45 is
            // not. At 19 the age-20 reissue is not due yet.
            card.General.Birthdate = DateTime.Today.AddMonths(-2).AddYears(-age);
            card.Document.IssueDate = card.General.Birthdate.AddYears(issuedAtAge);
            string message = null;

            // The message is passed by ref and must be set only when the passport is expired;
            // otherwise it stays null.
            Assert.Equal(expired, card.IsPassportExpired(ref message));
            Assert.Equal(expired ? "Сотрудник имеет просроченный паспорт" : null, message);
        }

        [Theory]
        [InlineData("certificate", 6, true)]
        [InlineData("certificate", 4, false)]
        [InlineData("skill improvement", 6, true)]
        [InlineData("skill improvement", 5, false)]
        [InlineData("category", 6, true)]
        [InlineData("higher category", 6, false)]
        [InlineData("current higher category", 6, false)]
        public void DocumentsOlderThanFiveYearsExpire(string kind, int yearsAgo, bool expired)
        {
            Employee card = Cards.Valid();
            // Going one extra day back makes a 6-year-old date fall just past five years, while 4
            // years stays inside.
            DateTime date = DateTime.Today.AddYears(-yearsAgo).AddDays(-1);
            card.CertificateEducationList[0].IssueDate = date;
            // Skill improvement is checked by year only. Today's year minus 6 must expire and
            // minus 5 must not.
            card.SkillImprovementList[0].YearPassing = DateTime.Today.Year - yearsAgo;
            card.QualificationList[0].DateGet = date;
            if (kind == "higher category")
                card.QualificationList[0].Category = Cards.Entry<QualificationCategory>(QualificationCategory.Higher);
            if (kind == "current higher category")
                card.QualificationList.Add(new Qualification { Category = Cards.Entry<QualificationCategory>(QualificationCategory.Higher), DateGet = DateTime.Today.AddYears(-1) });
            string message = null;

            // Every category variant goes to IsQualificationCategoryExpired.
            bool result = kind == "certificate" ? card.IsCertificateEducationExpired(ref message)
                : kind == "skill improvement" ? card.IsSkillImprovementExpired(ref message)
                : card.IsQualificationCategoryExpired(ref message);

            Assert.Equal(expired, result);
            // The message must be filled exactly when the check reports expiry.
            Assert.Equal(expired, message != null);
        }
    }
}
