/*
 * Compares, for each post, the rates set in the staff schedule with the rates actually held by
 * employees, and turns the comparison into a printable table. MakeReport joins the post keys of
 * both wage maps from StaffData, skips posts that are not in the Post dictionary, lists the
 * employees who hold each post, then sorts and numbers the items. MakePrintReport takes that list
 * and emits one row per post followed by one indented row per employee, passing them to
 * ReportDocument. The builder is a lazily created singleton with no state of its own.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Documents;
using ARMCore;
using MedStaff.ARM.Domain;

namespace MedStaff.ARM.Reporting
{
    /// <summary>
    /// Отчет "Соответствие должностных ставок": ставки штатного расписания и фактически занятые по должностям
    /// </summary>
    public sealed class StaffCongruityReportBuilder
    {
        private StaffCongruityReportBuilder() { }

        /// <summary>
        /// Формирует отчет по всем должностям штатного расписания и должностям сотрудников
        /// </summary>
        public List<StaffCongruityItem> MakeReport()
        {
            var core = Core.Instance;
            var staffData = StaffData.Instance;
            var staffWages = staffData.GetStaffWages();
            var employeeWages = staffData.GetEmployeeWages();
            var posts = core.DictionaryManager.GetDictionary<Post>();

            var result = new List<StaffCongruityItem>();
            // Union yields each post ID once, so a post found only in the schedule or only among
            // employees still gets an item.
            foreach (long postID in staffWages.Keys.Union(employeeWages.Keys))
            {
                var post = posts.FirstOrDefault(e => e.ID == postID);
                // A post ID with no matching dictionary entry gets no row at all.
                if (post == null)
                    continue;
                double totalWage, actualWage;
                // TryGetValue leaves 0 when the key is missing; a post absent from the schedule
                // then has TotalWage 0, so any occupied rate flags it, e.g. total 1.5 and actual
                // 2.0 give IsFailed true.
                staffWages.TryGetValue(postID, out totalWage);
                employeeWages.TryGetValue(postID, out actualWage);
                // Ставки считаются так же, как при проверке сотрудников (StaffData.Update)
                var item = new StaffCongruityItem(post)
                {
                    PostName = post.GetFullName(),
                    TotalWage = totalWage,
                    ActualWage = actualWage,
                    IsFailed = actualWage > totalWage,
                    Employees = core.Employees
                        .Where(e => !staffData.IsEmployeeVacation(e))
                        .Select(e => new StaffCongruityItemEmployee(e, e.CardRecordList.Where(r => r.IsActual && !r.IsVacation && r.Post == postID).Sum(r => r.Wage)))
                        .Where(e => e.Wage > 0)
                        .ToList()
                };
                // Both sorts use the default comparer of the item types, so the order comes from
                // how those types compare themselves.
                item.Employees.Sort();
                result.Add(item);
            }
            result.Sort();
            // Positions are assigned after sorting and start at 1, so the printed number follows
            // the sorted order.
            for (int i = 0; i < result.Count; i++)
                result[i].Position = i + 1;
            return result;
        }

        /// <summary>
        /// Печатная форма отчета; под каждой должностью - занимающие ее сотрудники
        /// </summary>
        public FlowDocument MakePrintReport(List<StaffCongruityItem> report)
        {
            var rows = new List<string[]>();
            foreach (var item in report)
            {
                // The post row shows the short name, marked when occupied rates exceed the
                // schedule, then the full name and both rates with two decimals.
                rows.Add(new[] { item.Position.ToString(), item.Post.Name + (item.IsFailed ? " (превышение)" : null), item.PostName, Wage(item.TotalWage), Wage(item.ActualWage) });
                // Employee rows leave the number and post-name columns null, which prints as empty
                // cells, and indent the name under its post.
                foreach (var employee in item.Employees)
                    rows.Add(new[] { null, "    " + employee.Employee.FIO, null, null, Wage(employee.Wage) });
            }
            return ReportDocument.Create("Соответствие должностных ставок",
                new[] { "№", "Должность", "Должность (полный путь)", "Кол-во ставок по штатному расписанию", "Кол-во ставок, фактически занятых сотрудниками" },
                rows);
        }

        private static string Wage(double value)
        {
            // Invariant culture fixes the decimal separator whatever the system settings, e.g. 1.5
            // prints as 1.50.
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }

        private static StaffCongruityReportBuilder _instance;
        /// <summary>
        /// The instance is created on first access, without locking.
        /// </summary>
        public static StaffCongruityReportBuilder Instance { get { return _instance ?? (_instance = new StaffCongruityReportBuilder()); } }
    }
}
