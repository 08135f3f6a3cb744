/*
 * Extension methods on Employee each test one kind of document against DateTime.Today; when it is
 * out of date they return true and put a warning text into the ref message. The passport check
 * sets message to null when it returns false, while the three list checks leave the caller's
 * message unchanged in that case. Each list check treats an empty list as current.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using MedStaff.ARM.Domain;

namespace MedStaff.ARM.Extensions
{
	public static class WarningsExtensions
	{
		/// <summary>
		/// Проверяет паспорт сотрудника на срок действия
		/// </summary>
		/// <param name="value">Сотрудник</param>
		/// <param name="message">Сообщение о результате проверки</param>
		public static bool IsPassportExpired(this Employee value, ref string message)
        {
            // A passport is checked only when the birthdate and issue date are known, but a
            // temporary certificate is always checked. When its issue date is null, the lifted
            // comparisons below are false, so it is not reported expired.
            var checkPassport = (value.General.Birthdate != DateTime.MinValue
                    && value.Document.IssueDate.HasValue
                    && value.Document.Type == DocumentType.Passport)
                || value.Document.Type == DocumentType.TemporaryCertificate;
            if (!checkPassport)
            {
                message = null; return false;
            }
            // The grace period lets an issue date up to 30 days before the 20th or 45th birthday
            // still count as valid.
            const int Grace = 30;

            var validityPeriodDays30 = TimeSpan.FromDays(Grace);
            var bday = value.General.Birthdate;
            var today = DateTime.Today;
            var expired = false;
			// Age is counted in whole years, minus one while today's day of the year is before the
			// birthday's. For example, a birthday on day 166 and today on day 165 gives the year
			// difference minus one.
			var age = today.Year - bday.Year - (new DateTime (today.Year, today.Month, today.Day).DayOfYear < bday.DayOfYear ? 1 : 0);
            // From age 45 the issue date is judged against the 45th birthday, from 20 to 44
            // against the 20th, and under 20 a passport never expires. For example, at age 46 a
            // passport issued 31 days before the 45th birthday is expired, and one issued 29 days
            // before is not.
            if (age >= 45)
            {
                if (value.Document.IssueDate < bday.AddYears(45) - validityPeriodDays30)
                {
                    expired = true;
                }
            }
            else if (age >= 20)
            {
                if (value.Document.IssueDate < bday.AddYears(20) - validityPeriodDays30)
                {
                    expired = true;
                }
            }
            if (expired)
            {
                message = "Сотрудник имеет просроченный паспорт"; return true;
            }
            message = null; return false;
        }

        /// <summary>
        /// The certificates count as expired when none falls within the five years ending today and
        /// not all are dated in the future. For example, a single certificate issued five years and
        /// one day ago is expired.
        /// </summary>
        public static bool IsCertificateEducationExpired(this Employee value, ref string message)
        {
            if (value.CertificateEducationList.Count > 0)
            {
                var max = DateTime.Today;
                var min = max.AddYears(-5);
                if (value.CertificateEducationList.All(x => x.IssueDate > max))
                {
                    return false;
                }
                else if (value.CertificateEducationList.Any(x => x.IssueDate >= min && x.IssueDate <= max))
                {
                    return false;
                }
                message = "Сотрудник имеет просроченный сертификат специалиста";
                return true;
            }
            return false;
        }

        /// <summary>
        /// This follows the certificate rule but by calendar year only, so in year Y any course
        /// passed from Y-5 through Y keeps the employee current for the whole year.
        /// </summary>
        public static bool IsSkillImprovementExpired(this Employee value, ref string message)
        {
            if (value.SkillImprovementList.Count > 0)
            {
                var max = DateTime.Today.Year;
                var min = max - 5;
                if (value.SkillImprovementList.All(x => x.YearPassing > max))
                {
                    return false;
                }
                else if (value.SkillImprovementList.Any(x => x.YearPassing >= min && x.YearPassing <= max))
                {
                    return false;
                }
                message = "Сотрудник имеет просроченное повышение квалификации";
                return true;
            }
            return false;
        }

        public static bool IsQualificationCategoryExpired(this Employee value, ref string message)
        {
            if (value.QualificationList.Count > 0)
            {
                var max = DateTime.Today;
                var min = max.AddYears(-5);
                // Entries in the Higher category are skipped by the first check; a current entry of
                // any category counts in the second. A list with only Higher or future entries is not
                // expired.
                if (value.QualificationList.All(x => x.DateGet > max || x.Category == QualificationCategory.Higher))
                {
                    return false;
                }
                else if (value.QualificationList.Any(x => x.DateGet >= min && x.DateGet <= max))
                {
                    return false;
                }
                message = "Сотрудник имеет просроченную квалификационную категорию"; return true;
            }
            return false;
        }
    }
}
