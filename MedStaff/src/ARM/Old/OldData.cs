using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using ARMCore;
using ARMCore.Accounts;
using MedStaff.ARM.Database;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Import;
using ServiceCore.Helpers;

namespace MedStaff.ARM.Old {
    /// <summary>
    /// Загрузка данных из старого АРМа для четкого разделения не принадлежащего текущему АРМу кода
    /// </summary>
    public class OldData {

        #region Приватные поля

        /// <summary>
        /// Ядро приложения
        /// </summary>
        private Core core;
        
        /// <summary>
        /// Путь до старой папки данных: %programdata%\MedStaff
        /// </summary>
        private string oldPath;

        /// <summary>
        /// Единственный экземпляр класса
        /// </summary>
        private static OldData _instance;

        #endregion

        #region Конструкторы

        /// <summary>
        /// Инициализирует экземпляр класса
        /// </summary>
        private OldData() {
            core = Core.Instance;
            oldPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MedStaff");
        }

        #endregion

        #region Приватные методы

        /// <summary>
        /// Путь до файла для списка сотрудников старой версии АРМа
        /// </summary>
        private string GetEmployeeFileName(string path) {
            return Path.Combine(path, "Employee.xml");
        }

        /// <summary>
        /// Путь до файла для <b>сохранения</b> или <b>загрузки</b> штатного расписания старой версии АРМа
        /// </summary>
        private string GetStaffFileName(string path) {
            return Path.Combine(path, "Staff.xml");
        }

        /// <summary>
        /// Путь до файла с данных старой версии АРМа
        /// </summary>
        private string GetUserFileName(string path) {
            return Path.Combine(path, "Data.dat");
        }

        /// <summary>
        /// Путь до файла с архивом старой версии АРМа
        /// </summary>
        private string GetArchiveFileName(string path) {
            return Path.Combine(path, "Archive.dat");
        }

        #endregion

        #region Внутренние методы

        /// <summary>
        /// Проверка пути к старой версии АРМа
        /// </summary>
        /// <param name="path">
        /// Если <paramref name="path"/> равен <see langword="null"/>, то будет предпринята попытка определить путь автоматически.
        /// Если путь определить не удалось, то <paramref name="path"/> будет равен <see langword="null"/>.
        /// </param>
        public bool CheckOldDataPath(ref string path) {
            if (path == null) {
                path = oldPath;
            }
            if (Directory.Exists(path) && File.Exists(GetUserFileName(path)) && File.Exists(GetEmployeeFileName(path))) {
                return true;
            }
            path = null;
            return false;
        }

        /// <summary>
        /// Загрузка данных из файла
        /// </summary>
        /// <typeparam name="T">Тип данных для загрузки</typeparam>
        /// <param name="filename">Имя файла</param>
        public T BinaryDeserialize<T>(string filename) {
            IFormatter formatter = new BinaryFormatter() {
                Binder = new CustomBinaryFormaterBinding(),
                AssemblyFormat = FormatterAssemblyStyle.Simple
            };
            try {
                using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    T result = (T)formatter.Deserialize(stream);
                    stream.Close();
                    return result;
                }
            } catch (SerializationException se) {
                throw new SerializationException("Ошибка чтения файла: " + filename, se);
            } catch (UnauthorizedAccessException uae) {
                throw new SerializationException(string.Format("Ошибка доступа к файлу или папке: {1}{0}Запустите программу от имени администратора или установите необходимые права для файла или папки.", Environment.NewLine, filename), uae);
            } catch (Exception e) {
                throw new SerializationException("Непредвиденная ошибка работы с файлом: " + filename, e);
            }
        }

        /// <summary>
        /// Подготавливает список сотрудников к дальнейшей работе
        /// </summary>
        /// <param name="list">Список сотрудников. Если <paramref name="list"/> равен <see langword="null"/>, метод ничего не делает. Если <paramref name="list"/> является пустым списком, метод ничего не делает</param>
        /// <param name="organization">Организация для подстановки (см. описание в коде)</param>
        private void PrepareEmployeeList(List<MedStaff.ARM.Domain.Employee> list, MedStaff.ARM.Domain.OrganizationInfo organization) {
            if (list != null) {
                string orgName = (organization.Name ?? "").Trim();
                foreach (MedStaff.ARM.Domain.Employee employee in list) {
                    // В записях об аттестациях также заменяем организации
                    employee.Organization = organization;
                    Helper.PrepareEmployee(employee);
                    if (employee.CardRecordList != null && employee.CardRecordList.Count > 0) {
                        foreach (MedStaff.ARM.Domain.CardRecord cardRecord in employee.CardRecordList) {
                            if (cardRecord.Organization != null) {
                                if (string.Equals((cardRecord.Organization.Name ?? "").Trim(), orgName, StringComparison.InvariantCultureIgnoreCase)) {
                                    cardRecord.Organization = organization;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Импорт данных старой версии АРМа
        /// </summary>
        private bool ImportData(string path) {
            if (path == null) {
                throw new ArgumentNullException("path");
            }
            string filename;

            // Чтение файлов
            User oldUser = null;
            List<Employee> oldEmployees = null;
            List<StaffEntry> oldStaff = null;
            List<Employee> oldArchive = null;

            core.Log("Импорт данных старого АРМа из папки '{0}'", path);
            if (File.Exists(filename = GetUserFileName(path))) {
                oldUser = BinaryDeserialize<List<User>>(filename).FirstOrDefault();
                if (oldUser == null) {
                    throw new Exception("Не удалось загрузить настройки из старого АРМа");
                }
            } else {
                return false;
            }

            if (File.Exists(filename = GetEmployeeFileName(path))) {
                oldEmployees = XmlSerializerHelper.Deserialize<List<Employee>>(filename, "Employee");
                if (oldEmployees == null) {
                    core.Log("Сотрудники не были импортированы из старой версии: проблема чтения файла.");
                } else {
                    core.Log("{0} {1} {2} из старой версии АРМа", Helper.WordForm(oldEmployees.Count, "Импортировано", "Импортирован", "Импортированы"),
                        oldEmployees.Count,
                        Helper.WordForm(oldEmployees.Count, "сотрудников", "сотрудник", "сотрудника"));
                }
            } else {
                core.Log("Сотрудники не были импортированы из старой версии: отсутствует файл '{0}'.", filename);
            }
            if (File.Exists(filename = GetStaffFileName(path))) {
                oldStaff = XmlSerializerHelper.Deserialize<List<StaffEntry>>(filename, "StaffEntry");
                if (oldStaff == null) {
                    core.Log("Штатное расписание не было импортировано из старой версии: проблема чтения файла.");
                } else {
                    core.Log("{0} {1} {2} штатного расписания из старой версии АРМа", Helper.WordForm(oldStaff.Count, "Импортировано", "Импортирована", "Импортированы"),
                        oldStaff.Count,
                        Helper.WordForm(oldStaff.Count, "записей", "запись", "записи"));
                }
            } else {
                core.Log("Штатное расписание не было импортировано из старой версии: отсутствует файл '{0}'.", filename);
            }
            if (File.Exists(filename = GetArchiveFileName(path))) {
                oldArchive = BinaryDeserialize<List<Employee>>(filename);
                if (oldArchive == null) {
                    core.Log("Архив не был импортирован из старой версии: проблема чтения файла.");
                } else {
                    core.Log("{0} {1} {2} из архива старой версии АРМа", Helper.WordForm(oldArchive.Count, "Импортировано", "Импортирован", "Импортированы"),
                        oldArchive.Count,
                        Helper.WordForm(oldArchive.Count, "сотрудников", "сотрудник", "сотрудника"));
                }
            } else {
                core.Log("Архив не был импортирован из старой версии: отсутствует файл '{0}'.", filename);
            }

            // Преобразование
            OldDataConverter oldDataConverter = new OldDataConverter();
            UserSettings userSettings = oldDataConverter.MagicConvert(oldUser);
            List<MedStaff.ARM.Domain.Employee> employees = oldDataConverter.MagicConvert(oldEmployees);
            List<MedStaff.ARM.Domain.StaffEntry> staff = oldStaff == null ? null : oldDataConverter.MagicConvert(oldStaff);
            List<MedStaff.ARM.Domain.Employee> archive = oldArchive == null ? null : oldDataConverter.MagicConvert(oldArchive);

            MedStaff.ARM.Domain.OrganizationInfo oi = userSettings.GetOrganizationInfo();
            PrepareEmployeeList(employees, oi);
            PrepareEmployeeList(archive, oi);
            if (staff != null) {
                foreach (MedStaff.ARM.Domain.StaffEntry staffEntry in staff) {
                    staffEntry.Organization = oi;
                }
            }

            // Сохранение данных
            AccountManager accountManager = core.AccountManager;
            try {
                accountManager.LoadAccounts(); // Для возможности откатиться назад, в случае ошибок
            } catch {
            }
            Account account = accountManager.CreateDefaultAccount();
            accountManager.SaveAccounts();
            accountManager.SaveUserSettings(account, userSettings);
            core.UserSettings = userSettings;

            FileConnector fileConnector = new FileConnector();
            fileConnector.EmployeeFileName = Path.Combine(core.DataPath, "Employee.xml");
            fileConnector.StaffFileName = Path.Combine(core.DataPath, "Staff.xml");

            core.Employees = employees;
            fileConnector.SaveEmployees();

            if (staff != null) {
                core.Staff = staff;
                fileConnector.SaveStaff(staff);
            }

            ImportSource importSource;
            if (archive != null) {
                importSource = ImportManager.Instance.GetArchive(true);
                importSource.Data.Clear();
                importSource.Data.AddRange(archive);
                importSource.Save();
            }

            return true;
        }

        #endregion

        #region Внешние методы

        /// <summary>
        /// Проверяет наличие старой версии АРМа и предлагает произвести импорт из нее
        /// </summary>
        /// <param name="checkFirstRun">
        /// Признак вызова при первом запуске приложения.
        /// Если <see langword="true"/>, то действия по запросу пользователю не предпринимаются.
        /// Если <see langword="false"/>, то функция предназначена для вызова из меню Файл.
        /// </param>
        /// <returns>
        /// <see langword="true"/> - импорт выполнен успешно, можно дальше продолжать работу программы
        /// <see langword="false"/> - возможна проблема при импорте или пользователь отказался от импорта из старой версии, остаток работы программы не рекомендуется
        /// </returns>
        public bool Check(bool checkFirstRun) {
            try {
                string path = null;

                if (checkFirstRun) {
                    // При первом запуске, если отсутствует файл учетных записей

                    if (!File.Exists(Core.Instance.AccountManager.FileName)) {
                        if (CheckOldDataPath(ref path)) {
                            switch (MessageBoxHelper.ShowMessage(string.Format("Обнаружена старая версия АРМа.{0}Импортировать из нее прежние данные?", Environment.NewLine),
                                ARMCore.AssemblyInfo.Description, System.Windows.MessageBoxButton.YesNoCancel, System.Windows.MessageBoxImage.Exclamation)) {
                                case System.Windows.MessageBoxResult.Yes:
                                    core.Log("Обнаружена старая версия АРМа. Пользователь выбрал вариант \"Да\"");
                                    return ImportData(path);
                                case System.Windows.MessageBoxResult.No:
                                    core.Log("Обнаружена старая версия АРМа. Пользователь выбрал вариант \"Нет\"");
                                    return true; // Продолжаем работу в обычном режиме
                                case System.Windows.MessageBoxResult.Cancel:
                                    core.Log("Обнаружена старая версия АРМа. Пользователь выбрал вариант \"Отмена\"");
                                    return false; // Выходим
                            }
                        }
                    }

                    return true;
                } else {
                    // Вызов из меню

                    core.Log("Запущен импорт из старой версии АРМа");
                    if (CheckOldDataPath(ref path)) {

                        // Если путь найден автоматически

                        switch (MessageBoxHelper.ShowMessage(string.Format("Обнаружена старая версия АРМа.{0}Импортировать из нее прежние данные?{0}{0}В случае выбора варианта \"Нет\", вам будет предложено вручную указать путь к файлу настроек старого АРМа.", Environment.NewLine),
                            ARMCore.AssemblyInfo.Description, System.Windows.MessageBoxButton.YesNoCancel, System.Windows.MessageBoxImage.Exclamation)) {
                            case System.Windows.MessageBoxResult.Yes:
                                core.Log("Обнаружена старая версия АРМа. Пользователь выбрал вариант \"Да\"");
                                break;
                            case System.Windows.MessageBoxResult.No:
                                core.Log("Обнаружена старая версия АРМа. Пользователь выбрал вариант \"Нет\"");
                                path = null; // Пробуем указать вручную
                                break;
                            case System.Windows.MessageBoxResult.Cancel:
                                core.Log("Обнаружена старая версия АРМа. Пользователь выбрал вариант \"Отмена\"");
                                return false; // Выходим
                        }
                    }

                    if (path == null) {

                        // Если путь неизвестен, а также, если пользователь выбрал указать путь вручную

                        Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog() {
                            Filter = " Файлы настроек АРМа|*.dat",
                            Multiselect = false,
                            Title = "Открыть файл настроек старого АРМа"
                        };
                        if (openFileDialog.ShowDialog() ?? false) {
                            path = Path.GetDirectoryName(openFileDialog.FileName);
                        } else {
                            return false;
                        }
                    }

                    if (MessageBoxHelper.AskYesNo("Текущие настройки, а также данные штатного расписания, список сотрудников и архив будут перезатерты. Вы уверены, что желаете продолжить?", null, System.Windows.MessageBoxImage.Exclamation)) {
                        return ImportData(path);
                    }
                }
            } catch (Exception e) {
                string message = string.Format("Ошибка при проверке старой версии АРМа: {0}", e.Message);
                core.Log(message);
                core.Log(e);
                MessageBoxHelper.ShowError(message, null);
                return false;
            }

            return true;
        }

        #endregion

        #region Внешние свойства

        /// <summary>
        /// Единственный экземпляр класса
        /// </summary>
        public static OldData Instance {
            get {
                return _instance ?? (_instance = new OldData());
            }
        }

        #endregion

    }
}
