/*
 * Checks employee validation: the SNILS and INN checksum routines, ValidateEmployee with an
 * ErrorList that collects reported errors, and the status hints a card derives from its records
 * and education. Each test starts from Cards.Valid() and changes one thing, so any reported error
 * comes from that change. ValidateEmployee receives the list of all cards, and that list includes
 * the card itself.
 */
using System;
using System.Collections.Generic;
using MedStaff.Dictionaries;
using MedStaff.Domain;
using MedStaff.Domain.Utils;
using Xunit;

namespace MedStaff.Foundation.Tests
{
    public class CardCheckTests
    {
        [Fact]
        public void ControlSumsOfSnilsAndInn()
        {
            // Each valid number is followed by the same number with its last digit changed, which
            // must fail the checksum.
            Assert.True(ControlSum.CheckSNILS("112-233-445-95"));
            Assert.False(ControlSum.CheckSNILS("112-233-445-96"));
            Assert.True(ControlSum.CheckINN("7707083893"));
            Assert.False(ControlSum.CheckINN("7707083894"));
            Assert.True(ControlSum.CheckINNPHYS("500100732259"));
            Assert.False(ControlSum.CheckINNPHYS("500100732258"));
        }

        [Fact]
        public void ValidCardPassesAndWrongSnillsIsReported()
        {
            var errors = new ErrorList();
            Employee card = Cards.Valid();
            // The card is in the list it is checked against, so duplicate checks must not match it
            // against itself. The error strings become the failure message.
            Assert.True(card.ValidateEmployee(errors, new List<Employee> { card }), string.Join(", ", errors.ErrorsList()));

            card.SNILS = "112-233-445-96";
            Assert.False(card.ValidateEmployee(errors, new List<Employee> { card }));
            // The ErrorList is still empty after the passing call, so the wrong SNILS is the only
            // error recorded.
            Assert.Equal(new[] { Error.НевернаяКонтрольнаяСуммаВСНИЛС }, errors.Errors.ToArray());
        }

        [Fact]
        public void ForeignPassportNeedsNoSnilsButUniqueSerieAndNumber()
        {
            Employee card = Cards.Valid();
            card.SNILS = null;
            // Document type ID 9 lets the card go without a SNILS.
            card.Document.Type = new DocumentType { ID = 9, Name = "Паспорт иностранного гражданина" };
            var errors = new ErrorList();
            Assert.True(card.ValidateEmployee(errors, new List<Employee> { card }), string.Join(", ", errors.ErrorsList()));

            Employee noDocument = Cards.Valid();
            noDocument.Document = null;
            // A card with a null document in the list does not make the duplicate check fail.
            Assert.True(card.ValidateEmployee(errors, new List<Employee> { card, noDocument }));

            Employee other = Cards.Valid();
            other.Document.Type = card.Document.Type;
            // Another card with a different ID but the same document type, serie and number is
            // reported as a duplicate. Contains is used because errors is shared with the earlier
            // calls.
            Assert.False(card.ValidateEmployee(errors, new List<Employee> { card, other }));
            Assert.Contains(Error.СотрудникСТакимСНИЛСУжеСуществует, errors.Errors.ToArray());
        }

        [Fact]
        public void AddressOutsideMoscowNeedsDeepKladrCode()
        {
            Employee card = Cards.Valid();
            // Replacing the Moscow subject with another subject, with no deeper KLADR entry set,
            // yields exactly one error.
            card.Addresses[0].SubRf = new KladrSupport.KladrTerritory { ID = 5000000000000, Name = "Московская", ParentType = -105 };
            var errors = new ErrorList();
            Assert.False(card.ValidateEmployee(errors, new List<Employee> { card }));
            Assert.Equal(new[] { Error.ВОдномИзАдресовНеУказанКодКЛАДР }, errors.Errors.ToArray());
        }

        [Fact]
        public void SkillImprovementAloneCountsAsEducation()
        {
            Employee card = Cards.Valid();
            // A single open record is kept so that the hints come from the education checks and
            // not from a dismissal.
            card.EmployeeRecords = new List<CardRecord> { new CardRecord { DateBegin = new DateTime(2010, 1, 1) } };
            card.EmployeeSertificateEducation = new List<SertificateEducation>();
            card.EmployeeSkillImprovement = new List<SkillImprovement> { new SkillImprovement { IssueDate = DateTime.Now.AddYears(-1) } };
            Assert.DoesNotContain("Не заполнен раздел образование", card.TextHint);

            // A null certificate list is tolerated as well as an empty one.
            card.EmployeeSertificateEducation = null;
            Assert.NotNull(card.ImageHint);
            Assert.DoesNotContain("Не заполнен раздел образование", card.TextHint);
        }

        [Fact]
        public void StatusIconOfDismissedEmployee()
        {
            Employee card = Cards.Valid();
            card.EmployeeRecords = new List<CardRecord> { new CardRecord { DateBegin = new DateTime(2010, 1, 1), DateEnd = new DateTime(2015, 1, 1) } };
            Assert.NotNull(card.ImageHint);
            // The card's only record has ended, so its hint is the dismissed text.
            Assert.Equal("Уволен", card.TextHint);

            card.EmployeeRecords.Add(new CardRecord { DateBegin = new DateTime(2016, 1, 1) });
            // After an open record is added, Subdivision is empty because that record has no
            // subdivision set.
            Assert.Equal("", card.Subdivision);
        }
    }
}
