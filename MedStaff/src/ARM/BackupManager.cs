/*
 * Keeps periodic zip backups of the application's employee and staff lists in a Backup folder
 * under the core data path, and restores them. Load reads the backup period from configuration,
 * makes sure the folder exists and creates a backup when the newest one is older than the period.
 * CreateBackup serializes both lists into named zip entries. RestoreBackup reads them back,
 * attaches the current organization and saves through the core connector. Load must run before
 * Check or EnumerateBackups, which rely on the folder path it sets.
 */
using ARMCore;
using MedStaff.ARM.Domain;
using ServiceCore.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace MedStaff.ARM
{
    public class BackupManager
    {
        #region Fields

        /// <summary>
        /// Any .zip file in the backup folder counts as a backup for Check and EnumerateBackups,
        /// whether created automatically or not.
        /// </summary>
        public const string DEFAULT_EXT = ".zip";
        public const string FILE_PATTERN = "*.zip";

        /// <summary>
        /// Gives automatic names of the form auto_ddMMyy_HHmmss.zip, to the second.
        /// </summary>
        private const string DATE_TIME_FORMAT = "ddMMyy_HHmmss";
        private const string PERIOD_KEY = "PERIOD";
        private const string ZIP_EMPLOYEES_ENTRY_NAME = "employees";
        private const string ZIP_STAFF_ENTRY_NAME = "staff";

        private string _dataPath;
        private BackupPeriod _period;

        #endregion Fields
        
        #region Properties

        public string DataPath
        {
            get { return _dataPath; }
        }
        public BackupPeriod Period
        {
            get { return _period; }
        }
        /// <summary>
        /// A month is taken as 30 days; any value other than Weekly or Monthly falls back to one
        /// day.
        /// </summary>
        public TimeSpan PeriodTimeSpan
        {
            get
            {
                switch (Period)
                {
                    case BackupPeriod.Weekly:
                        return TimeSpan.FromDays(7);
                    case BackupPeriod.Monthly:
                        return TimeSpan.FromDays(30);
                    case BackupPeriod.Daily:
                    default:
                        return TimeSpan.FromDays(1);
                }
            }
        }

        #endregion Properties

        #region Singleton init

        public BackupManager()
        {
        }

        #endregion Singleton init

        #region Methods
        /// <summary>
        /// Изменить период автоматического резервирования
        /// </summary>
        /// <param name="value">Период</param>
        public void SetPeriod(BackupPeriod value)
        {
            // The setting is persisted and the core saved only when the period actually changes.
            if (_period != value)
            {
                _period = value;
                ConfigurationHelper.SetSetting(PERIOD_KEY, _period.ToString());
                Core.Instance.Save();
            }
        }

        /// <summary>
        /// Загрузить настройки менеджера резервных копий
        /// </summary>
        public void Load()
        {
            try
            {
                // A missing setting defaults to Daily, and an unparsable value is caught and also
                // becomes Daily.
                _period = (BackupPeriod)Enum.Parse(typeof(BackupPeriod), ConfigurationHelper.GetSetting(PERIOD_KEY, BackupPeriod.Daily.ToString()));
            }
            catch { _period = BackupPeriod.Daily; }
            _dataPath = Path.Combine(Core.Instance.DataPath, "Backup");
            if (!Directory.Exists(_dataPath))
            {
                Directory.CreateDirectory(_dataPath);
            }

            CheckCreateBackup();
        }
        /// <summary>
        /// Проверить необходимость создания резервной копии, создать при необходимости
        /// </summary>
        public void CheckCreateBackup()
        {
            if (Check())
                CreateBackup();
        }
        /// <summary>
        /// Проверить необходимость создания резервной копии
        /// </summary>
        /// <returns>
        /// true - необходимо
        /// false - не требуется
        /// </returns>
        public bool Check()
        {
            // Takes the backup with the latest creation time. For example, with Weekly and a last
            // backup created 8 days ago, creation time plus 7 days is already past, so a new
            // backup is needed.
            var lastbck = EnumerateBackups().OrderBy(e => e.CreationTime).LastOrDefault();
            if (lastbck == null || lastbck.CreationTime + PeriodTimeSpan < DateTime.Now) return true;

            return false;
        }
        /// <summary>
        /// Создание резервной копии
        /// </summary>
        /// <param name="filename">Имя файла</param>
        public void CreateBackup(string filename = null)
        {
            try
            {
                // Without a name, an automatic one is generated in the backup folder; an existing
                // file with the same name is replaced.
                if (filename == null)
                    filename = Path.Combine(_dataPath, string.Format("auto_{0}{1}", DateTime.Now.ToString(DATE_TIME_FORMAT), DEFAULT_EXT));
                if (File.Exists(filename)) File.Delete(filename);
                using (var zip = new Ionic.Zip.ZipFile(filename, Encoding.UTF8))
                {
                    // Entries are written through callbacks, so the current lists are serialized
                    // during Save rather than here.
                    zip.AddEntry(ZIP_EMPLOYEES_ENTRY_NAME, (name, stream) => DCSerializerHelper.Serialize(stream, Core.Instance.Employees));
                    zip.AddEntry(ZIP_STAFF_ENTRY_NAME, (name, stream) => DCSerializerHelper.Serialize(stream, Core.Instance.Staff));

                    zip.Save();
                }
                Core.Instance.Log("Резервная копия '{0}' создана успешно", new FileInfo(filename).Name);
            }
            catch (Exception ex)
            {
                Core.Instance.Log("Произошла ошибка при создании резервной копии:");
                Core.Instance.Log(ex);
            }
        }

        /// <summary>
        /// Returns the .zip files directly inside the backup folder, newest first.
        /// </summary>
        public IEnumerable<FileInfo> EnumerateBackups()
        {
            var files = new DirectoryInfo(_dataPath).GetFiles(FILE_PATTERN, SearchOption.TopDirectoryOnly);
            return files.OrderByDescending(e => e.CreationTime);
        }
        /// <summary>
        /// Needs both named entries in the archive; otherwise nothing changes. Both lists are
        /// deserialized before either is assigned, so a parse failure leaves the current data
        /// untouched. Every restored record gets the organization from the current user settings,
        /// replacing the stored one. Employees are replaced and saved before staff, and StaffData
        /// is refreshed last. Errors are logged, not thrown.
        /// </summary>
        public void RestoreBackup(string filename)
        {
            try
            {
                using (var zip = new Ionic.Zip.ZipFile(filename, Encoding.UTF8))
                {
                    var employeesEntry = zip.Entries.Where(e => e.FileName == ZIP_EMPLOYEES_ENTRY_NAME).FirstOrDefault();
                    var staffEntry = zip.Entries.Where(e => e.FileName == ZIP_STAFF_ENTRY_NAME).FirstOrDefault();
                    if (employeesEntry == null || staffEntry == null)
                        throw new FileNotFoundException("Резервная копия в архиве не обнаружена");
                    
                    var organization = Core.Instance.UserSettings.GetOrganizationInfo();
                    var emp = DCSerializerHelper.Deserialize<List<Employee>>(employeesEntry.OpenReader());
                    foreach (var item in emp)
                    {
                        Helper.PrepareEmployee(item);
                        item.Organization = organization;
                    }
                    var staff = DCSerializerHelper.Deserialize<List<StaffEntry>>(staffEntry.OpenReader());
                    foreach (var item in staff)
                    {
                        item.Organization = organization;
                    }
                    Core.Instance.Employees = emp;
                    Core.Instance.Connector.SaveEmployees();
                    Core.Instance.Staff = staff;
                    Core.Instance.Connector.SaveStaff(staff);
                    StaffData.Instance.Update();
                }
                Core.Instance.Log("Резервная копия '{0}' успешно восстановлена", new FileInfo(filename).Name);
            }
            catch (Exception ex)
            {
                Core.Instance.Log("Произошла ошибка при восстановлении резервной копии:");
                Core.Instance.Log(ex);
            }
        }

        #endregion Methods

        #region Singleton instance

        private static BackupManager _instance;
        /// <summary>
        /// Created lazily on first access; the public constructor still allows separate instances.
        /// </summary>
        public static BackupManager Instance
        {
            get
            {
                return _instance ?? (_instance = new BackupManager());
            }
        }
        #endregion Singleton instance
    }
}
