using System;
using System.Linq;
using ARMCore;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Extensions.EmployeeExtensions;
using ServiceCore.Excel.Data;

namespace MedStaff.ARM.Reporting
{
	/// <summary>
	/// <c>Модель</c> элемента для вывода списка сотрудников.
	/// Класс <see cref="EmpMCItem"/> реализует интерфейс
	/// <see cref="System.IComparable{EmpMCItem}" />.
	/// </summary>
	[ExcelDataClass("Список сотрудников")]
	public sealed class EmpMCItem : IComparable<EmpMCItem>
	{
		#region Fields

		//
		// поля для представления
		// ----------------------
		//

		/// <summary>
		/// Данные о сотруднике.
		/// </summary>
		Employee _model;

		#endregion


		#region Excel public properties

		/// <summary>
		/// Gets or sets position index.
		/// </summary>
		/// <value>The position.</value>
		[ExcelDataColumn("№")]
		public int Position { get; set; }

		/// <summary>
		/// Gets the employee fio.
		/// </summary>
		/// <value>The fio.</value>
		[ExcelDataColumn("ФИО")]
		public string FIO
		{
			get { return _model.FIO; }
		}

		/// <summary>
		/// Gets the employee birthdate.
		/// </summary>
		/// <value>The birthdate.</value>
		[ExcelDataColumn("Дата рождения")]
		public string Birthdate
		{
			get { return _model.General.Birthdate.ToShortDateString(); }
		}


		/// <summary>
		/// Gets the employee age.
		/// </summary>
		/// <value>The age.</value>
		[ExcelDataColumn("Возраст")]
		public int Age
		{
			get { return _model.Age; }
		}

		/// <summary>
		/// Gets the employee post.
		/// </summary>
		/// <value>The post.</value>
		[ExcelDataColumn("Должность")]
		public string Post
		{
			get { return _model.GetPost(); }
		}

		/// <summary>
		/// Gets the employee vuz.
		/// </summary>
		/// <value>The vuz.</value>
		[ExcelDataColumn("ВУЗ")]
		public string VUZ
		{
			get
			{
				// No sort is applied here, so the diploma shown is whichever one comes first in
				// DiplomaEducationList.
				return GetStringForFirstElement(_model.DiplomaEducationList,
				                                x =>
				                                string.Format("{0} \\ {1} \\ {2}", x.Institution.GetName(),
				                                              x.YearGraduation, x.GetSerieAndNumber()));
			}
		}

		/// <summary>
		/// Gets the diploma education.
		/// </summary>
		/// <value>The diploma education.</value>
		[ExcelDataColumn("Специальность по диплому")]
		public string DiplomaEducation
		{
			get
			{
				return GetStringForFirstElement(_model.DiplomaEducationList,
				                                x => x.Speciality.GetName());
			}
		}

		/// <summary>
		/// Gets the qualification.
		/// </summary>
		/// <value>The qualification.</value>
		[ExcelDataColumn("Квалификационная категория")]
		public string Qualification
		{
			get
			{
				// Qualifications are sorted newest first by DateGet, so the column shows the
				// category of the most recent one; an empty list gives null.
				return GetStringForFirstElement(_model.QualificationList.OrderByDescending(x => x.DateGet),
				                                x => x.Category.GetName());
			}
		}

		/// <summary>
		/// Gets the sertificate education.
		/// </summary>
		/// <value>The sertificate education.</value>
		[ExcelDataColumn("Сертификат")]
		public string SertificateEducation
		{
			get
			{
				// Certificates are sorted newest first by IssueDate, so only the latest
				// certificate is exported, as "speciality \ date \ serie and number", with "?"
				// where the date is missing.
				return GetStringForFirstElement(_model.CertificateEducationList.OrderByDescending(x => x.IssueDate),
				                                x =>
				                                string.Format("{0} \\ {1} \\ {2}", x.Speciality.GetName(),
				                                              x.IssueDate.ToShortDateStringOrNull("?"),
				                                              x.GetSerieAndNumber()));
			}
		}

		/// <summary>
		/// Gets the skill improvement.
		/// </summary>
		/// <value>The skill improvement.</value>
		[ExcelDataColumn("Последнее усовершенствование")]
		public string SkillImprovement
		{
			get
			{
				// Only the most recent training by IssueDate is shown, as "speciality \
				// institution \ date"; an employee with no training records gets null in this
				// column.
				return GetStringForFirstElement(_model.SkillImprovementList.OrderByDescending(x => x.IssueDate),
				                                x =>
				                                string.Format("{0} \\ {1} \\ {2}", x.Speciality.GetName(),
				                                              x.Institution.GetName(),
				                                              x.IssueDate.ToShortDateStringOrNull("?")));
			}
		}

		/// <summary>
		/// Gets or sets the date begin.
		/// </summary>
		/// <value>The date begin.</value>
		[ExcelDataColumn("Дата поступления в учреждение")]
		public string DateBegin { get; set; }

		#endregion


		#region Public properties

		/// <summary>
		/// Gets or sets the is actual.
		/// </summary>
		/// <value>The is actual.</value>
		public bool IsActual { get; set; }

		#endregion


		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="EmpMCItem"/> class.
		/// </summary>
		public EmpMCItem() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="EmpMCItem"/> class.
		/// </summary>
		/// <param name="employee">Данные о сотруднике.</param>
		public EmpMCItem(Employee employee, MedicalCondition condition)
		{
			// Every exported column reads through _model, so an item built with a null employee
			// could not be exported.
			if (employee == null)
			{
				throw new ArgumentNullException("employee");
			}

			// The row keeps a reference to the employee rather than a copy, so the computed
			// columns reflect the employee's state at export time, not at construction time.
			_model = employee;

			// v.2.0.0
			// проставим дату начала работы и признак активности сотрудника
            DateTime dtMin = DateTime.MaxValue;

			// Only actual card records count. IsActual becomes true if any one of them is actual,
			// and DateBegin becomes the earliest start date among them.
			foreach (CardRecord record in employee.CardRecordList)
			{
				if (record.IsActual)
				{
					IsActual = true;
					if (record.DateBegin < dtMin)
					{
						dtMin = record.DateBegin;
					}
				}
			}

			// If no record is actual, dtMin is still DateTime.MaxValue and is passed on as is,
			// which gives the "?" placeholder or a formatted DateTime.MaxValue, whichever the
			// extension produces for it.
			DateBegin = dtMin.ToShortDateStringOrNull("?");
		}


		#endregion


		#region IComparable<EmpMCItem> Members

		/// <summary>
		/// Compares the current instance with another object of the same type
		/// and returns an integer that indicates whether the current instance
		/// precedes, follows, or occurs in the same position in the sort order
		/// as the other object.
		/// </summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>
		/// A value that indicates the relative order of the objects being compared.
		/// The return value has these meanings: Value Meaning
		/// - Less than zero (This instance precedes obj in the sort order).
		/// - Zero (This instance occurs in the same position in the sort order as obj).
		/// - Greater than zero (This instance follows obj in the sort order).
		/// </returns>
		public int CompareTo(EmpMCItem other)
		{
			// Rows are ordered by FIO with the culture-sensitive string.Compare, and a null FIO
			// sorts before any name. The other row must not be null.
			return string.Compare(_model.FIO, other._model.FIO);
		}

		#endregion


		#region Override

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="EmpMCItem"/>/
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="EmpMCItem"/>.</returns>
		public override string ToString()
		{
			return string.Format("FIO: {0}", _model.FIO);
		}

		#endregion


		#region Private operation

		/// <summary>
		/// Обработка элементов списка (порядок указывается перед вызовом метода),
		/// для первого элемента делает запрос значений.
		/// </summary>
		/// <typeparam name="T">Тип элемента обрабатываемого списка.</typeparam>
		/// <param name="list">Обрабатываемый список.</param>
		/// <param name="func">Функция, с помощью которой запрашивается значения первого
		/// элемента списка.</param>
		/// <param name="defaultValue">Значение, возвращаемое при исключительных ситуациях.</param>
		/// <returns>Результат обработки.</returns>
		string GetStringForFirstElement<T>(System.Collections.Generic.IEnumerable<T> list,
                                                 Func<T, string> func, string defaultValue = null) where T : class
		{
			// A null list, an empty list, a null first element and a null result from func all
			// give defaultValue, which is null for every caller here.
			if (list == null)
			{
				return defaultValue;
			}

			// Only the first element is used, so the caller's ordering decides which record ends
			// up in the row.
			T el = list.FirstOrDefault();
			if (el == null)
			{
				return defaultValue;
			}

			string result = func(el);

			return result ?? defaultValue;
		}

		#endregion
	}
}
