using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using ARMCore;
using ServiceCore;
using MedStaff.ARM.Domain;

namespace MedStaff.ARM
{
    /// <summary>Класс для хранения сокращений значимых полей.</summary>
    /// <remarks>Организовано по принципу singleton'а.</remarks>
    public partial class StaffData
    {
        #region Поля
        /// <summary>Префикс, добавляемый к ключам в словаре <see cref="Core.Dictionary"/>.</summary>
        public const string STAFF_DICTIONARY_PREFIX = "Staff_";

        public const string STAFF_POST_DICTIONARY_KEY = STAFF_DICTIONARY_PREFIX + "Post";

        public const string STAFF_SUBDIVISION_DICTIONARY_KEY = STAFF_DICTIONARY_PREFIX + "Subdivision";

        /// <summary>Ссылка на экземпляр <see cref="Core"/>.</summary>
        private Core core;

        /// <summary>Словарь со всеми должностями сотрудников в виде <c>postID : wages</c>.</summary>
        private SmartHashtable<long, double> _employeeWages;

        /// <summary>Словарь с должностями штатного расписания в виде <c>postID : wages</c>.</summary>
        private SmartHashtable<long, double> _staffWages;

        /// <summary>Словарь с возможными ошибками по количеству ставок.</summary>
        private SmartHashtable<long, string> _wageErrors;

        /// <summary>Экземпляр класса.</summary>
        private static StaffData _instance;
        #endregion

        #region Конструкторы
        /// <summary>Конструктор класса.</summary>
        /// <remarks>Защищён от создания нескольких экземпляров.</remarks>
        private StaffData()
		{
			this.core = Core.Instance;
		}
        #endregion

        #region Методы
        /// <summary>
        /// Sorts the list in place. With no argument it reorders core.Staff itself. List.Sort is
        /// not stable, so entries equal on all three keys may swap places.
        /// </summary>
        public void SortStaff(List<StaffEntry> staff = null)
        {
            (staff ?? core.Staff).Sort(CompareStaffEntries);
        }

        /// <summary>
        /// Orders by subdivision type full name, then subdivision name, then post name.
        /// string.Compare uses the current culture, so the order can depend on the system locale.
        /// </summary>
        private int CompareStaffEntries(StaffEntry a, StaffEntry b)
        {
            if (b == null)
            {
                return 1;
            }

            if (a == null)
            {
                return -1;
            }

            int d = string.Compare(a.SubdivisionType.GetFullName(), b.SubdivisionType.GetFullName());
            if (d == 0)
            {
                d = string.Compare(a.SubdivisionName, b.SubdivisionName);
                if (d == 0)
                {
                    return string.Compare(a.Post.GetName(), b.Post.GetName());
                }
                else
                {
                    return d;
                }
            }
            else
            {
                return d;
            }
        }

        /// <summary>Метод обновления полей со статистикой.</summary>
        /// <remarks>Делает опрос <see cref="Core.Staff"/>, <see cref="Core.Employees"/>, <see cref="Core.DictionaryManager"/>.</remarks>
        public void Update()
        {
            UpdateStaffDictionary("Post", STAFF_POST_DICTIONARY_KEY, e => e.Post);
            UpdateStaffDictionary("Subdivision", STAFF_SUBDIVISION_DICTIONARY_KEY, e => e.SubdivisionType);

            // Both sums are rebuilt from the current data on every Update. Callers holding the old
            // tables through EmployeeWages or StaffWages keep stale copies.
            _employeeWages = GetEmployeeWages();
            _staffWages = GetStaffWages();

            // A new table replaces the old one, so errors for posts that are now within plan
            // disappear.
            _wageErrors = new SmartHashtable<long, string>();
			// The post dictionary is fetched once here rather than once per flagged post.
			List<Post> deps = core.DictionaryManager.GetDictionary<Post>();
            // Only posts held by employees are checked. A planned post that nobody holds is never
            // flagged.
            foreach (KeyValuePair<long, double> p in _employeeWages)
            {
                long postID = p.Key;
                double wages = p.Value;
                double sWages;
                // A post that is missing from the staff schedule counts as 0 planned wages, so any
                // positive holding on it is flagged.
                if (!_staffWages.TryGetValue(postID, out sWages))
                {
                    sWages = 0;
                }

                // Strictly greater: holding exactly the planned amount is not an error. Example:
                // 1.5 held against 1.0 planned is flagged, and 1.0 against 1.0 is not.
                if (wages > sWages)
                {
					Post post = deps.FirstOrDefault(e => e.ID == postID);
                    string name = post == null ? "{0}" : post.Name.Trim().Replace("{", "{{").Replace("}", "}}");
                    // The invariant culture prints a decimal point regardless of locale, for
                    // example "1.5".
                    _wageErrors.Add(postID, string.Format("Количество ставок по должности \"{0}\": {1}. Количество ставок в штатном расписании: {2}.",
                        name, wages.ToString(CultureInfo.InvariantCulture), sWages.ToString(CultureInfo.InvariantCulture)));
                }
            }
        }

        /// <summary>Сброс списка ошибок по количеству ставок.</summary>
        /// <remarks>Вызвать после изменения данных о сотрудниках или штатном расписании, если проверка ещё не производилась.</remarks>
        public void ResetWageErrors()
        {
            if (_wageErrors != null)
            {
                _wageErrors.Clear();
            }
            else
            {
                _wageErrors = new SmartHashtable<long, string>();
            }
        }

        /// <summary>Проверка на ошибки по количеству ставок.</summary>
        /// <param name="employee">Сотрудник.</param>
        /// <param name="record">Кадровая запись.</param>
        /// <param name="message">Выходной сообщение об ошибке.</param>
        /// <returns><c>True</c>, если есть ошибки по количеству ставок; иначе - <c>false</c>.</returns>
        public bool CheckWage(Employee employee, CardRecord record, out string message)
        {
            // Employees on vacation or dismissed never report an error, even when their post is
            // over plan.
            if (IsEmployeeVacation(employee))
            {
                message = null;
                return false;
            }
            else
            {
                // Reads the table built by Update or ResetWageErrors, so one of them must have run
                // first. The lookup uses the record's post, not every post the employee holds.
                return _wageErrors.TryGetValue(record.Post.ID, out message);
            }
        }

        /// <summary>Получение общих ставок по должностям сотрудников.</summary>
        /// <param name="list">Список сотрудников. Если передано <c>null</c>, то берётся текущий <see cref="Core.Employees"/>.</param>
        /// <returns>Словарь с результатом.</returns>
        public SmartHashtable<long, double> GetEmployeeWages(IEnumerable<Employee> list = null)
        {
            if (list == null)
            {
                list = core.Employees;
            }

            SmartHashtable<long, double> result = new SmartHashtable<long, double>();
            foreach (Employee e in list)
            {
                // Any record flagged as vacation excludes all of the employee's records. It does
                // not exclude only that one record.
                if (IsEmployeeVacation(e) || e.CardRecordList == null)
                {
                    continue;
                }

                // Wages from several actual records on the same post add up. Example: records of
                // 0.5 and 0.25 on one post contribute 0.75.
                foreach (CardRecord cr in e.CardRecordList)
                {
                    // Records without a post cannot be keyed and are skipped.
                    if (cr.IsVacation || !cr.IsActual || cr.Post == null)
                    {
                        continue;
                    }

                    long postID = cr.Post.ID; // эта должность
                    double wage; // сумма ставок этого сотрудника уже учтённых по данной кадровой записи
                    if (result.TryGetValue(postID, out wage))
                    {
                        result[postID] = wage + cr.Wage;
                    }
                    else
                    {
                        result[postID] = cr.Wage;
                    }
                }
            }

            return result;
        }

        /// <summary>Получение общего количества ставок для заданной должности.</summary>
        /// <param name="postID">К-код должности.</param>
        /// <param name="list">Список сотрудников. Если передано <c>null</c>, то берётся текущий <see cref="Core.Employees"/>.</param>
        /// <returns>Сумма ставок для заданной должности.</returns>
        public double GetEmployeeWagesByPost(long postID, IEnumerable<Employee> list = null)
        {
            if (list == null)
            {
                list = core.Employees;
            }

            double result = 0;
            foreach (Employee e in list)
            {
                if (IsEmployeeVacation(e) || e.CardRecordList == null)
                {
                    continue;
                }

                foreach (CardRecord cr in e.CardRecordList)
                {
                    // Uses the same exclusions as GetEmployeeWages, so the result matches that
                    // table's entry for postID. A post with no holders gives 0.
                    if (cr.Post == postID && !cr.IsVacation && cr.IsActual)
                    {
                        result += cr.Wage;
                    }
                }
            }

            return result;
        }

        /// <summary>Получение общих ставок однопрофильных должностей штатного расписания.</summary>
        /// <param name="list">Список записей штатного расписания. Если передано <c>null</c>, то берётся текущий <see cref="Core.Staff"/>.</param>
        /// <returns>Словарь с результатом.</returns>
        public SmartHashtable<long, double> GetStaffWages(IEnumerable<StaffEntry> list = null)
        {
            if (list == null)
            {
                list = core.Staff;
            }

            SmartHashtable<long, double> result = new SmartHashtable<long, double>();
            // Several schedule entries for one post, for example in different subdivisions, are
            // summed into a single planned total.
            foreach (StaffEntry e in list)
            {
                if (e.Post == null)
                {
                    continue;
                }

                long postID = e.Post.ID; // эта должность
                double wage; // сумма ставок, учтённых ранее для этой должности
                if (result.TryGetValue(postID, out wage))
                {
                    result[postID] = wage + e.TotalWage;
                }
                else
                {
                    result[postID] = e.TotalWage;
                }
            }

            return result;
        }

        /// <summary>Проверка сотрудника, что он находится в отпуске или уволен.</summary>
        /// <param name="employee">Сотрудник.</param>
        /// <returns>Если хотя бы одной его кадровой записи проставлен флаг <see cref="CardRecord.IsVacation"/>, то <c>True</c>; иначе - <c>false</c>.</returns>
        public bool IsEmployeeVacation(Employee employee)
        {
            // An employee with no records is treated as present, not on vacation.
            if (employee.CardRecordList == null || employee.CardRecordList.Count == 0)
            {
                return false;
            }

            return employee.CardRecordList.Any(e => e.IsVacation);
        }
        #endregion

        #region Свойства
        /// <summary>Получение экземпляра класса.</summary>
        /// <remarks>Создаётся, только если его ещё не существует, то есть не инициализировался <see cref="_instance"/>.</remarks>
        public static StaffData Instance { get { return _instance ?? (_instance = new StaffData()); } }

        public SmartHashtable<long, double> EmployeeWages { get { return _employeeWages; } set { _employeeWages = value; } }

        public SmartHashtable<long, double> StaffWages { get { return _staffWages; } set { _staffWages = value; } }
        #endregion
    }
}
