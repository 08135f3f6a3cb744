/*
 * Static helpers for employee records fill in missing sub-objects and null List<T> properties,
 * replace personal data with fixed or random values, find a likely duplicate employee, and pick a
 * Russian plural form. PrepareEmployee ends by calling InitNullLists. MakeAnonymous dereferences
 * General, Document, Extended and AddressList without null checks. The SNILS, INN and phone
 * generators share the one Random created in the static constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MedStaff.ARM.Domain;

namespace MedStaff.ARM
{
	public static class Helper
	{
		public const string FILTER_ALL_FILES = " Все файлы|*.*";
		public const string FILTER_EXCEL_FILES = " Файлы Excel|*.xls| Все файлы|*.*";

		static Random _rnd;

		static Helper()
		{
			_rnd = new Random();
        }

		/// <summary>
		/// Each public instance property whose type is a constructed List&lt;T&gt; and whose value
		/// is null gets a new empty list. Non-null lists, other collection types and a null item
		/// are left alone.
		/// </summary>
		public static void InitNullLists<T>(T item)
			where T: class
        {
			if (item != null)
            {
				var iList = typeof (List<>);
				foreach (var property in item.GetType()
					.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty | BindingFlags.GetProperty))
				{
					Type propType;
					if ((propType = property.PropertyType).IsClass && propType.IsGenericType
						&& propType.GetGenericTypeDefinition() == iList)
					{
						if (property.GetValue(item, null) == null)
						{
							property.SetValue(item, Activator.CreateInstance(propType), null);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// A missing ID gets a new Guid, and missing General, Document and Extended get new
        /// objects. Organization is taken from the user settings only when they exist; otherwise it
        /// stays null.
        /// </summary>
        public static void PrepareEmployee(Employee item)
		{
			if (item.EmployeeID == Guid.Empty)
			{
				item.EmployeeID = Guid.NewGuid();
            }
			if (item.General == null)
			{
				item.General = new GeneralData();
            }
			if (item.Document == null)
			{
				item.Document = new DocumentData();
            }
			if (item.Extended == null)
			{
				item.Extended = new ExtendedData();
            }
			if (item.Organization == null)
			{
				if (Core.Instance.UserSettings != null)
				{
					item.Organization = Core.Instance.UserSettings.GetOrganizationInfo();
                }
            }

            InitNullLists(item);
        }

        /// <summary>
        /// Identifying fields are overwritten in place, or on a clone when isClone is true, and the
        /// changed object is returned. The birthdate is January 1 twenty years back and the issue
        /// date is today, so IsPassportExpired sees age 20 with a fresh passport and returns false.
        /// </summary>
        public static Employee MakeAnonymous(Employee item, bool isClone = false)
		{
			if (isClone)
			{
				item = item.Clone();
            }

            item.General.Surname = "Иванов";
            item.General.Name = "Иван";
            item.General.Patroname = "Иванович";
            item.General.Birthdate = new DateTime( DateTime.Today.Year - 20, 1, 1);

            item.Document.Serie = "1234";
            item.Document.Number = "567890";
            item.Document.Issued = "(скрыто)";
            item.Document.IssueDate = DateTime.Today;
            item.Document.SNILS = GenerateSNILS();
            item.Document.INN = GenerateINN(12);

            item.Extended.Phone = GeneratePhoneNumber();
			foreach (var address in item.AddressList)
			{
				address.Building = "(скрыто)";
				address.Apartment = "(скрыто)";
				address.Street = "(скрыто)";
				address.House = "(скрыто)";
			    address.Housing = "(скрыто)";
			    address.House = "(скрыто)";
			}

            return item;
        }

        /// <summary>
        /// Matches by SNILS when it is non-empty, otherwise by passport series, number and
        /// birthdate together, and returns the first hit or null. Without ignoreID, entries with
        /// the same EmployeeID are skipped so the employee cannot match itself; with ignoreID it
        /// can. A null source means Core.Instance.Employees.
        /// </summary>
        public static Employee FindSameEmployee(Employee employee, IEnumerable<Employee> source = null, bool ignoreID = false)
		{
			if (employee == null) return null;
			if (source == null)
			{
				source = Core.Instance.Employees;
            }
			if (ignoreID)
			{
				string snils;
				if (!string.IsNullOrEmpty(snils = employee.Document.SNILS))
				{
					return source.FirstOrDefault(e => string.Equals(e.Document.SNILS, snils));
				}
				else
				{
					var serial = employee.Document.Serie;
					var number = employee.Document.Number;
					var birthdate = employee.General.Birthdate;

					return source.FirstOrDefault(e => e.Document.Serie == serial
						&& e.Document.Number == number
						&& e.General.Birthdate == birthdate);
                }
            }
			else
			{
				var id = employee.EmployeeID;
				string snils;
				if (!string.IsNullOrEmpty(snils = employee.Document.SNILS))
				{
					return source.FirstOrDefault(e => e.EmployeeID != id && string.Equals(e.Document.SNILS, snils));
				}
				else
				{
					var serial = employee.Document.Serie;
					var number = employee.Document.Number;
					var birthdate = employee.General.Birthdate;

					return source.FirstOrDefault(e => e.EmployeeID != id
						&& e.Document.Serie == serial
						&& e.Document.Number == number
						&& e.General.Birthdate == birthdate);
                }
            }
        }

        /// <summary>
        /// Picks the form by the last two digits. A tens digit of 1 gives form0 (11 to 19, or 112),
        /// a last digit of 1 gives form1 (21), 2 to 4 gives form2 (23), and anything else gives
        /// form0 (25).
        /// </summary>
        public static string WordForm(int count, string form0, string form1, string form2)
		{
			if (((count / 10) % 10) == 1)
			{
				return form0;
            }

			switch (count % 10)
			{
				case 1:
					return form1;
				case 2:
				case 3:
				case 4:
					return form2;
				default:
					return form0;
            }
        }

        /// <summary>
        /// Builds the pattern ddd-ddd-ddd-cc. The nine digits, each 0 to 8 because Next excludes
        /// its upper bound, are weighted 9 down to 1. The check part is the sum mod 101 as two
        /// characters, so 100 becomes 00. With all digits 1 the sum is 45, giving 45.
        /// </summary>
        public static string GenerateSNILS()
		{
			var source = 0;
			var snils = new int[9];
			for (var i = 0; i < 9; i++)
			{
				source += ((snils[i] = _rnd.Next(0, 9)) * (9 - i));
            }
			return string.Concat(snils[0], snils[1], snils[2], '-',
				snils[3], snils[4], snils[5], '-', snils[6], snils[7], snils[8], '-',
				string.Concat((source % 101).ToString("00").Reverse().Take(2).Reverse()));
        }

        /// <summary>
        /// A length of 10 gives ten digits with one check digit; any other value gives twelve
        /// digits with two.
        /// </summary>
        public static string GenerateINN(int codeLength)
		{
			if (codeLength == 10)
			{
				var weights = new [] { 2, 4, 10, 3, 5, 9, 4, 6, 8 };
				var sum = 0;
				var inn = new int[10];
				for (var i = 0; i < inn.Length - 1; i++)
				{
					inn[i] = _rnd.Next(0, 9);
					sum += (inn[i] * weights[i]);
                }

				// Taking mod 10 after mod 11 turns a remainder of 10 into 0.
				inn[9] = (sum % 11) % 10; // Control number
				return string.Join("", inn);
            }
			else
			{
				var weights1 = new [] { 7, 2, 4, 10, 3, 5, 9, 4, 6, 8 };
				var weights2 = new [] { 3, 7, 2, 4, 10, 3, 5, 9, 4, 6, 8 };
				var sum1 = 0;
				var sum2 = 0;
				var inn = new int[12];
				for (var i = 0; i < inn.Length - 2; i++)
				{
					inn[i] = _rnd.Next(0, 9);
					sum1 += inn[i] * weights1[i];
					sum2 += inn[i] * weights2[i];
                }
				inn[10] = (sum1 % 11) % 10; // Control number 1
				// The second check digit also weights the first one, using weights2[10].
				inn[11] = ((sum2 + (inn[10] * weights2[10])) % 11) % 10; // Control number 2
				return string.Join("", inn);
            }
        }

        public static string GeneratePhoneNumber()
		{
			// Produces +7(ddd)ddddddd, with a code from 100 to 999 and a number from 1000000 to
			// 9999999.
			return string.Format("+7({0}){1}", _rnd.Next(100, 1000), _rnd.Next(1000000, 10000000));
        }
    }
}
