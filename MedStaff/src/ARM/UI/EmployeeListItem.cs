/*
 * Wraps one employee as a row of the main window grid, exposing display values computed on every
 * read from the employee's card records, diplomas, certificates, qualifications and documents.
 * Only the state icon is computed once, in the constructor, so it reflects the employee as it was
 * then; MainWindow builds new items on each reload. The state is chosen in a fixed priority:
 * fired, vacation, validation error, expiry warning, default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ARMCore;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Extensions;
using MedStaff.ARM.Extensions.EmployeeExtensions;
using MedStaff.ARM.Valid;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Строка списка сотрудников главного окна (поля колонок EmployeeDataColumns)
    /// </summary>
    public class EmployeeListItem
    {
        public EmployeeListItem(Employee employee)
        {
            Employee = employee;
            State = GetState(employee);
        }

        /// <summary>
        /// Сотрудник
        /// </summary>
        public Employee Employee { get; private set; }

        /// <summary>
        /// Состояние сотрудника (значок в первой колонке)
        /// </summary>
        public EmployeeState State { get; private set; }

        public string FIO { get { return Employee.FIO; } }

        /// <summary>
        /// Any value other than Male shows as female.
        /// </summary>
        public string Gender { get { return Employee.General.Sex == SexEnum.Male ? "Мужской" : "Женский"; } }

        /// <summary>
        /// DateTime.MinValue marks an unset birth date and is shown as empty.
        /// </summary>
        public DateTime? Birthdate { get { return Employee.General.Birthdate == DateTime.MinValue ? (DateTime?)null : Employee.General.Birthdate; } }

        public int Age { get { return Employee.Age; } }

        public string SNILS { get { return Employee.Document.SNILS; } }

        /// <summary>
        /// Distinct non-empty subdivision names of the current records, comma-separated; two
        /// records in one subdivision show it once.
        /// </summary>
        public string Subdivision { get { return Join(ActualRecords.Select(e => e.SubdivisionType.GetName())); } }

        public string Post { get { return Employee.GetPost(); } }

        /// <summary>
        /// Only current records count, e.g. rates 0.5 and 0.25 give 0.75; no current records give
        /// 0.
        /// </summary>
        public double Wage { get { return ActualRecords.Sum(e => e.Wage); } }

        public string Speciality { get { return Join(Employee.DiplomaEducationList.Select(e => e.Speciality.GetName())); } }

        /// <summary>
        /// Дата выдачи последнего сертификата
        /// </summary>
        public DateTime? Certificate
        {
            // The count check avoids Max on an empty list, which throws.
            get { return Employee.CertificateEducationList.Count == 0 ? (DateTime?)null : Employee.CertificateEducationList.Max(e => e.IssueDate); }
        }

        public string Category { get { return LastQualification == null ? null : LastQualification.Category.GetName(); } }

        public DateTime? CategoryDate { get { return LastQualification == null ? (DateTime?)null : LastQualification.DateGet; } }

        public DateTime LastChange { get { return Employee.LastChange; } }

        /// <summary>
        /// Re-evaluated on each use, so it always reflects the records as they are now.
        /// </summary>
        private IEnumerable<CardRecord> ActualRecords { get { return Employee.CardRecordList.Where(e => e.IsActual); } }

        /// <summary>
        /// The qualification with the latest DateGet, or null when there are none, which Category
        /// and CategoryDate turn into empty values.
        /// </summary>
        private Qualification LastQualification { get { return Employee.QualificationList.OrderByDescending(e => e.DateGet).FirstOrDefault(); } }

        private static string Join(IEnumerable<string> values)
        {
            // Empty names are dropped and repeats removed, keeping the first occurrence order.
            return string.Join(", ", values.Where(e => !string.IsNullOrEmpty(e)).Distinct().ToArray());
        }

        /// <summary>
        /// Уволен (ни одной действующей записи), в отпуске, ошибка проверки, предупреждение или обычное состояние
        /// </summary>
        private static EmployeeState GetState(Employee employee)
        {
            // An employee with no card records is not fired; only one whose records exist and are
            // all not current.
            if (employee.CardRecordList.Count > 0 && !employee.CardRecordList.Any(e => e.IsActual))
                return EmployeeState.Fired;
            // Vacation is checked before validation, so an employee on vacation shows no error
            // icon even with invalid data.
            if (StaffData.Instance.IsEmployeeVacation(employee))
                return EmployeeState.Vacation;
            var result = Validator.Instance.Validate(employee);
            if (!result.IsValid)
                return EmployeeState.Error.CustomToolTip(EmployeeValidator.GetValidationErrorMessage(result.AsValidationError()));
            string message = null;
            // The checks stop at the first one that reports expiry, and the tooltip shows the text
            // left in message at that point.
            if (employee.IsPassportExpired(ref message) || employee.IsCertificateEducationExpired(ref message)
                || employee.IsSkillImprovementExpired(ref message) || employee.IsQualificationCategoryExpired(ref message))
                return EmployeeState.Warning.CustomToolTip(message);
            return EmployeeState.Default;
        }
    }
}
