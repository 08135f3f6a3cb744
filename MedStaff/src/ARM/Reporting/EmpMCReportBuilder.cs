/*
 * Builds the employee list report filtered by a medical-care condition and turns it into a
 * printable document. MakeReport reads the employees held by Core.Instance, keeps those with a
 * matching card record, wraps each in an EmpMCItem, then sorts and numbers them. MakePrintReport
 * maps each item onto the eleven table columns. The builder is reached through a lazily created
 * single instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using MedStaff.ARM.Domain;

namespace MedStaff.ARM.Reporting
{
    /// <summary>
    /// Отчет "Список сотрудников" (по условию оказания медицинской помощи)
    /// </summary>
    public sealed class EmpMCReportBuilder
    {
        private EmpMCReportBuilder() { }

        /// <summary>
        /// Формирует отчет
        /// </summary>
        /// <param name="condition">Условие оказания МП кадровой записи; null - все сотрудники</param>
        /// <param name="hideNonActual">Скрыть сотрудников без действующих кадровых записей</param>
        public List<EmpMCItem> MakeReport(MedicalCondition condition, bool hideNonActual)
        {
            // Conditions are compared by ID, not by reference, and records with no condition never
            // match. The IsActual filter comes after wrapping because it is a property of
            // EmpMCItem.
            var result = Core.Instance.Employees
                .Where(e => condition == null || e.CardRecordList.Any(r => r.Conditions != null && r.Conditions.ID == condition.ID))
                .Select(e => new EmpMCItem(e, condition))
                .Where(e => !hideNonActual || e.IsActual)
                .ToList();
            // Numbering comes after sorting so that Position follows the sorted order; three items
            // get 1, 2 and 3 from top to bottom.
            result.Sort();
            for (int i = 0; i < result.Count; i++)
                result[i].Position = i + 1;
            return result;
        }

        /// <summary>
        /// Печатная форма отчета
        /// </summary>
        public FlowDocument MakePrintReport(List<EmpMCItem> report)
        {
            // Each row must stay in step with the header array: eleven values in the same order.
            return ReportDocument.Create("Список сотрудников",
                new[] { "№", "ФИО", "Дата рождения", "Возраст", "Должность", "ВУЗ", "Специальность по диплому", "Квалификационная категория", "Сертификат", "Последнее усовершенствование", "Дата поступления в учреждение" },
                report.Select(e => new[] { e.Position.ToString(), e.FIO, e.Birthdate, e.Age.ToString(), e.Post, e.VUZ, e.DiplomaEducation, e.Qualification, e.SertificateEducation, e.SkillImprovement, e.DateBegin }));
        }

        private static EmpMCReportBuilder _instance;
        public static EmpMCReportBuilder Instance { get { return _instance ?? (_instance = new EmpMCReportBuilder()); } }
    }
}
