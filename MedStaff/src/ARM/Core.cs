using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ARMCore;
using MedStaff.ARM.Database;
using MedStaff.ARM.Domain;
using MedStaff.ARM.UI;
using MedStaff.ARM.Valid;
using ServiceCore.Extensions.Reflection;
using Encoding = System.Text.Encoding;
using Exception = System.Exception;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

namespace MedStaff.ARM
{
	/// <summary>
	/// Singleton. The constructor is private and the only instance is created by the static field
	/// at the bottom.
	/// </summary>
	public class Core : BaseCore<Dictionaries, UserSettings>
	{
        /// <summary>
        /// Пространство имен для XML-файлов
        /// </summary>
        public const string XMLNS = "http://service.telritec.ru/MedStaff";
        /// <summary>
        /// Файл сотрудников, загружаемый из регистра
        /// </summary>
        public const string EMPLOYEE_FILE_NAME = "Employee.xml";
        /// <summary>
        /// Файл штатного расписания, загружаемый из регистра
        /// </summary>
        public const string STAFF_FILE_NAME = "Staff.xml";

        private IConnector _connector;

        /// <summary>
        /// Инструмент проверки данных
        /// </summary>
        private Validator _validator;

        /// <summary>
        /// Получает папку для хранения данных
        /// </summary>
        protected override string AppDataFolder { get { return "MedStaffARM"; } }

        /// <summary>
        /// Коннектор к базе
        /// </summary>
        public IConnector Connector { get { return this._connector; } set { this._connector = value; } }

        /// <summary>
        /// Получает инструмент проверки данных
        /// </summary>
        public Validator Validator { get { return this._validator; } }

		/// <summary>
		/// Реестр сотрудников
		/// </summary>
		public List<Employee> Employees { get; set; }

		/// <summary>
		/// Штатное расписание
		/// </summary>
		public List<StaffEntry> Staff { get; set; }

		private Core()
		{
			_validator = Validator.Instance;

			// Установка значения описания в умолчательный заголовок MessageBox
			MessageBoxHelper.DefaultCaption = GetType()
                .Assembly
                .GetAttribute<AssemblyDescriptionAttribute>(true)
                .Description;
        }

		protected override BaseDictionaryManager<Dictionaries> CreateDictionaryManager()
		{
			return new DictionaryManager();
		}


		protected override Window CreateAuthWindow()
		{
			return new ARMCore.UI.AuthWindow
				{
					AccountManager = Instance.AccountManager
			};
		}


		protected override UserSettings SetupSettings()
		{
			// Existing settings are edited in place. A fresh UserSettings is created only when
			// none exist yet.
			UserSettings result = UserSettings ?? FirstCreateUserSettings();
			if (result == null)
			{
				return null;
			}
			SettingsWindow sw = new SettingsWindow()
			{
				ShowInTaskbar = true,
				WindowStartupLocation = WindowStartupLocation.CenterScreen,
				UserSettings = result,
				UISettings = this.GetUISettings()
			}; 
			// A false or null result, from cancelling or closing the window, makes this method
			// return null.
			if (sw.ShowDialog() == true)
			{
				return sw.UserSettings;
			}
			return null;
		}

        protected UserSettings FirstCreateUserSettings()
        {
            return new UserSettings();
        }

        protected override void LoaderEnqueue(LoaderManager loader)
        {
            // The connector is created only here. LoadEmployees, LoadStaff and SaveStaff throw on
            // a null _connector if called before this method.
            _connector = new FileConnector()
            {
                EmployeeFileName = Path.Combine(DataPath, Core.EMPLOYEE_FILE_NAME),
                StaffFileName = Path.Combine(DataPath, Core.STAFF_FILE_NAME)
            };

			// Each phase resets progress to 0 and then sets it to 100. The summary below needs
			// both lists, so it must stay after both loads.
			loader.Enqueue(new LoaderTask((m, p) =>
				{
					p.SetHeader("Загрузка данных сотрудников");
					p.SetProgress(0);
					LoadEmployees();
					p.SetProgress(100);
					p.SetHeader("Загрузка данных штатного расписания");
					p.SetProgress(0);
					LoadStaff();
					// Ставки и справочники штатного расписания, по которым проверяются кадровые записи
					StaffData.Instance.Update();
					p.SetProgress(100);
					// Each word is passed in three forms, ordered as for counts like 5, 1 and 3.
					Log("Всего {0} {1} {2} и {3} {4} штатного расписания.", 
						Helper.WordForm(Employees.Count, "загружено", "загружена", "загружены"),
						Employees.Count,
						Helper.WordForm(Employees.Count, "сотрудников", "сотрудник", "сотрудника"),
						Staff.Count,
						Helper.WordForm(Staff.Count, "записей", "запись", "записи"));
				}));
        }

        /// <summary>
        /// Загружает данные сотрудников
        /// </summary>
        public void LoadEmployees()
        {
			// ToList reads the connector once, so later counts and lookups do not enumerate the
			// source again.
			Employees = _connector.LoadEmployees().ToList();
        }

        /// <summary>
        /// Сохраняет данные сотрудников
        /// </summary>
        public void SaveEmployees()
        {

        }

        /// <summary>
        /// Загружает данные штатного расписания
        /// </summary>
        public void LoadStaff()
        {
			Staff = _connector.LoadStaff().ToList();
			// Staff is kept sorted from the moment it is loaded.
			StaffData.Instance.SortStaff(Staff);
        }
        /// <summary>
        /// Сохраняет данные штатного расписания
        /// </summary>
        public void SaveStaff()
        {
			StaffData.Instance.SortStaff(Staff);
			// Nothing is written while Staff is null, for example before LoadStaff has run.
			if (Staff != null)
				_connector.SaveStaff(Staff);
        }

        /// <summary>
        /// Действия после импорта
        /// </summary>
        public void FinishImport()
        {

        }

        /// <summary>
        /// Подготавливает данные, перед экспортом
        /// </summary>
        public void PrepareExport()
        {
			// Карточки дополняются недостающими частями, штатное расписание упорядочивается
			if (Employees != null)
				Employees.ForEach(Helper.PrepareEmployee);
			if (Staff != null)
				StaffData.Instance.SortStaff(Staff);
        }

		private Random rnd = new Random();
		/// <summary>
		/// Created on first access to Core. If the constructor throws, every access to Instance
		/// throws, which Main catches.
		/// </summary>
		private static Core _instance = new Core();
		public static Core Instance { get { return _instance; } }
	}
}
