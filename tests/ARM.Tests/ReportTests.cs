/*
 * Checks the row objects behind two staff reports without building the reports themselves. The
 * employee-list test builds two cards, sorts their EmpMCItem rows and reads every displayed field,
 * which fixes which posts, dates and documents a row picks. The staff-congruity test sorts
 * StaffCongruityItem rows and checks their text form, including the per-employee line.
 */
using System;
using System.Collections.Generic;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Reporting;
using Xunit;

namespace ARM.Tests
{
    /// <summary>
    /// Строки отчетов "Список сотрудников" и "Соответствие должностных ставок". Сами построители
    /// (EmpMCReportBuilder, StaffCongruityReportBuilder) берут данные из Core и StaffData и
    /// возвращают FlowDocument - под Mono они не загружаются.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// Builds a work record with a wage of 1 whose post ID is the length of the post name, so
        /// both "Врач-терапевт" records below get ID 13 and "Врач-кардиолог" gets 14.
        /// </summary>
        private static CardRecord Record(string post, DateTime begin, DateTime? end)
        {
            return new CardRecord { Post = new Post { ID = post.Length, Name = post }, DateBegin = begin, DateEnd = end, Wage = 1 };
        }

        [Fact]
        public void EmployeeListRowShowsCurrentPostsAndLatestDocuments()
        {
            Employee working = Cards.Valid();
            // Three of these five records have no end date, one ends a year from today and one
            // ended in 2010. The expected values below show that DateBegin is the earliest start
            // among records still in force (2008-02-01, from the record with a future end). Post
            // lists only the open-ended posts, once each, in order of first appearance.
            working.CardRecordList.AddRange(new[]
            {
                Record("Врач-терапевт", new DateTime(2010, 9, 1), null),
                Record("Медицинская сестра", new DateTime(2003, 9, 1), new DateTime(2010, 8, 31)),
                Record("Заведующий отделением", new DateTime(2008, 2, 1), DateTime.Today.AddYears(1)),
                Record("Врач-кардиолог", new DateTime(2015, 3, 1), null),
                Record("Врач-терапевт", new DateTime(2016, 3, 1), null)
            });
            DateTime latest = DateTime.Today.AddMonths(-1);
            // An older second-category entry is put at the front, yet the row still reports
            // "Первая", so the row does not simply take the list's first element.
            working.QualificationList.Insert(0, new Qualification { Category = new QualificationCategory { ID = 2, Name = "Вторая" }, DateGet = new DateTime(2015, 5, 5) });
            // Dated a month ago, this certificate is the one the row is expected to show.
            working.CertificateEducationList.Add(new CertificateEducation { Speciality = new CertificateSpeciality { ID = 8, Name = "Кардиология" }, CertificateSerie = "Б", CertificateNumber = "0999", IssueDate = latest });
            Employee left = Cards.Valid();
            left.General.Surname = "Абрамова";
            left.CardRecordList.Add(Record("Санитарка", new DateTime(2001, 1, 1), new DateTime(2002, 1, 1)));
            left.QualificationList.Clear();

            var rows = new List<EmpMCItem> { new EmpMCItem(working, null), new EmpMCItem(left, null) };
            // The renamed card is expected at index 0 after sorting, so the comparison puts it
            // ahead of the other card.
            rows.Sort();

            EmpMCItem row = rows[1];
            Assert.Equal("Иванова Мария Петровна", row.FIO);
            Assert.True(row.IsActual);
            Assert.Equal(new DateTime(2008, 2, 1).ToShortDateString(), row.DateBegin);
            Assert.Equal("Врач-терапевт, Врач-кардиолог", row.Post);
            Assert.Equal("Первый Московский государственный медицинский университет им. И.М. Сеченова \\ 2003 \\ АВС 0012345", row.VUZ);
            Assert.Equal("Лечебное дело", row.DiplomaEducation);
            Assert.Equal("Первая", row.Qualification);
            Assert.Equal("Кардиология \\ " + latest.ToShortDateString() + " \\ Б 0999", row.SertificateEducation);
            Assert.Equal("Терапия \\ Первый Московский государственный медицинский университет им. И.М. Сеченова \\ " + DateTime.Today.AddYears(-3).ToShortDateString(), row.SkillImprovement);
            Assert.Equal(Cards.Birth.ToShortDateString(), row.Birthdate);

            // Its only record has ended and it has no qualifications, so this row is not actual
            // and shows "?" for the start date, an empty post and a null qualification.
            row = rows[0];
            Assert.Equal("Абрамова Мария Петровна", row.FIO);
            Assert.False(row.IsActual);
            Assert.Equal("?", row.DateBegin);
            Assert.Equal("", row.Post);
            Assert.Null(row.Qualification);
        }

        [Fact]
        public void StaffCongruityRowsAreOrderedAndShowWages()
        {
            Employee card = Cards.Valid();
            card.General.Surname = "Иванова {0}";
            var rows = new List<StaffCongruityItem>
            {
                new StaffCongruityItem(new Post { ID = 2, Name = "Медицинская сестра" }) { TotalWage = 2, ActualWage = 2.25 },
                new StaffCongruityItem(),
                new StaffCongruityItem(new Post { ID = 1, Name = "Врач-терапевт" }) { TotalWage = 1.5, ActualWage = 0.75 }
            };

            // The item built without a post sorts first, followed by Врач-терапевт and then
            // Медицинская сестра.
            rows.Sort();

            Assert.Null(rows[0].Post);
            // Wages are printed with two decimals, so 1.5 becomes 1.50.
            Assert.Equal("Post: Врач-терапевт, TotalWage: 1.50, ActualWage: 0.75", rows[1].ToString());
            Assert.Equal("Post: Медицинская сестра, TotalWage: 2.00, ActualWage: 2.25", rows[2].ToString());
            // The "{0}" in the surname comes through literally, so the name is not used as a
            // format string, and the share 0.5 is printed as (0.50).
            Assert.Equal("Иванова {0} Мария Петровна (0.50)", new StaffCongruityItemEmployee(card, 0.5).ToString());
        }
    }
}
