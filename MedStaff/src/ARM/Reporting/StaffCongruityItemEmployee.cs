using System;
using System.Collections.Generic;
using System.Globalization;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Extensions.EmployeeExtensions;
using ServiceCore.Excel.Data;

namespace MedStaff.ARM.Reporting
{
	/// <summary>
	/// Модель сотрудника для вывода отчета
	/// "Соответсвие должностных ставок".
	/// </summary>
	public sealed class StaffCongruityItemEmployee : IComparable<StaffCongruityItemEmployee>
	{
		#region Fields

		/// <summary>
		/// Данные о сотруднике.
		/// </summary>
		Employee _employee;

		/// <summary>
		/// Должностная ставка сотрудника.
		/// </summary>
		double _wage;

		#endregion


		#region Public properties

		/// <summary>
		/// Gets or sets the employee.
		/// </summary>
		/// <value>The employee.</value>
		public Employee Employee
		{
			get { return _employee; }
			set { _employee = value; }
		}

		/// <summary>
		/// Gets or sets the wage.
		/// </summary>
		/// <value>The wage.</value>
		public double Wage
		{
			get { return _wage; }
			set { _wage = value; }
		}

		#endregion


		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="StaffCongruityItemEmployee"/> class.
		/// </summary>
		public StaffCongruityItemEmployee() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="StaffCongruityItemEmployee"/> class.
		/// </summary>
		/// <param name="employee">Данные о сотруднике.</param>
		/// <param name="wage">Ставка сотрудника.</param>
		public StaffCongruityItemEmployee(Employee employee, double wage)
		{
			// The employee is stored without a null check, unlike EmpMCItem, so the null checks
			// fall to callers of CompareTo and ToString.
			_employee = employee;
			_wage = wage;
		}

		#endregion


		#region IComparable<StaffCongruityItemEmployee> Members

		/// <summary>
		/// Compares the current instance with another object of the same type and returns an
		/// integer that indicates whether the current instance precedes, follows, or occurs
		/// in the same position in the sort order as the other object.
		/// </summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>
		/// A value that indicates the relative order of the objects being compared.
		/// The return value has these meanings: Value Meaning
		/// - Less than zero (This instance precedes obj in the sort order).
		/// - Zero (This instance occurs in the same position in the sort order as obj).
		/// - Greater than zero (This instance follows obj in the sort order).
		/// </returns>
		public int CompareTo(StaffCongruityItemEmployee other)
		{
			// Employees are sorted by FIO. Both items must have a non-null employee, otherwise
			// this throws.
			return string.Compare(_employee.FIO, other._employee.FIO);
		}

		#endregion


		#region Override

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="StaffCongruityItemEmployee"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="StaffCongruityItemEmployee"/>.</returns>
		public override string ToString()
		{
			return string.Format("{0} ({1})", _employee.FIO, _wage.ToString("0.00", CultureInfo.InvariantCulture));
		}

		#endregion
	}

	/// <summary>
	/// <c>Модель</c> элемента для вывода отчета
	/// "Соответсвие должностных ставок".
	/// Класс <see cref="StaffCongruityItem"/> реализует интерфейс
	/// <see cref="System.IComparable{StaffCongruityItem}" />.
	/// </summary>
	[ExcelDataClass("Соответствие должностных ставок")]
	public sealed class StaffCongruityItem : IComparable<StaffCongruityItem>
	{
		#region Excel public properties

		/// <summary>
		/// Gets or sets position index.
		/// </summary>
		/// <value>The position.</value>
		[ExcelDataColumn("№")]
		public int Position { get; set; }

		/// <summary>
		/// Gets or sets post data.
		/// </summary>
		/// <value>The post.</value>
		[ExcelDataColumn("Должность", typeof(string))]
		public Post Post { get; set; }

		/// <summary>
		/// Gets or sets post name with parents.
		/// </summary>
		/// <value>The post name.</value>
		[ExcelDataColumn("Должность (полный путь)", Tag=false)]
		public string PostName { get; set; }

		/// <summary>
		/// Gets or sets the total wage.
		/// </summary>
		/// <value>The total wage.</value>
		[ExcelDataColumn("Кол-во ставок по штатному расписанию", Tag=typeof(string))]
		public double TotalWage { get; set; }

		/// <summary>
		/// Gets or sets the actual wage.
		/// </summary>
		/// <value>The actual wage.</value>
		[ExcelDataColumn("Кол-во ставок, фактически занятых сотрудниками", Tag=typeof(string))]
		public double ActualWage { get; set; }

		#endregion


		#region Public properties

		/// <summary>
		/// Gets or sets the is failed.
		/// </summary>
		/// <value>The is failed.</value>
		public bool IsFailed { get; set; }

		/// <summary>
		/// Gets or sets the employees.
		/// </summary>
		/// <value>The employees.</value>
		public List<StaffCongruityItemEmployee> Employees { get; set; }

		#endregion


		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="StaffCongruityItem"/> class.
		/// </summary>
		public StaffCongruityItem() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="StaffCongruityItem"/> class.
		/// </summary>
		/// <param name="post">Данные о должности.</param>
		public StaffCongruityItem(Post post)
		{
			// The post is stored as is; the other columns and Employees are left at their defaults
			// until the caller fills them in.
			Post = post;
		}

		#endregion


		#region IComparable<StaffCongruityItem> Members

		/// <summary>
		/// Compares the current instance with another object of the same type and returns an
		/// integer that indicates whether the current instance precedes, follows, or occurs
		/// in the same position in the sort order as the other object.
		/// </summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>
		/// A value that indicates the relative order of the objects being compared.
		/// The return value has these meanings: Value Meaning
		/// - Less than zero (This instance precedes obj in the sort order).
		/// - Zero (This instance occurs in the same position in the sort order as obj).
		/// - Greater than zero (This instance follows obj in the sort order).
		/// </returns>
		public int CompareTo(StaffCongruityItem other)
		{
			// Rows are ordered by post name. A missing post, or a missing other row, is compared
			// as a null name, and a null name sorts first.
			return string.Compare(Post == null ? null : Post.Name, other == null || other.Post == null ? null : other.Post.Name);
		}

		#endregion


		#region Override

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="StaffCongruityItem"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="StaffCongruityItem"/>.</returns>
		public override string ToString()
		{
			// Wages are written with two decimals in the invariant culture, so 1.5 appears as
			// "1.50" whatever the current culture is. This throws if Post is null.
			return string.Format("Post: {0}, TotalWage: {1}, ActualWage: {2}", Post.Name,
			                     TotalWage.ToString("0.00", CultureInfo.InvariantCulture), ActualWage.ToString("0.00", CultureInfo.InvariantCulture));
		}

		#endregion
	}
}
