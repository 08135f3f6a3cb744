/*
 * Decides when to write an automatic backup of the main form's employee list and writes it through
 * the injected adapter. The backup folder and a registry value holding the backup period are set
 * up in the constructor. Those two are what the other members read. The newest "auto_*.dat" file
 * in the folder marks the last backup. Execute compares that file's creation time with the stored
 * period before it writes a new, time-stamped file.
 */
namespace MedStaff
{
    using System;
    using System.IO;
    using Microsoft.Win32;
    using MedStaff.Domain;
    using MedStaffBusiness;

    public class Backuper
    {
        private readonly IMsDataAdapter _adapter;

        public Backuper(IMsDataAdapter adapter)
        {
            _adapter = adapter;
            // The folder path is built by appending to the common application data folder, so that
            // value has to end with a path separator for this to land inside it.
            dir = SystemVariables.CommonApplicationDataFolder + @"Backup\";
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);

            rk = Registry.CurrentUser.CreateSubKey(SystemVariables.RegistryFolder);
            // The period value is seeded with 0 only when it is absent, so a period the user chose
            // earlier survives each new instance.
            if (rk.GetValue(key) == null) rk.SetValue(key, 0);
        }

        #region Поля
        private RegistryKey rk;

        public string dir;
        #endregion

        #region Свойства
        public string AutoName
        {
            get
            {
                // DateTime.Now.Ticks makes each read return a fresh name, so a new backup never
                // overwrites an older one.
                return dir + "auto_" + DateTime.Now.Ticks + ".dat";
            }
        }
        string key = "period";
        public BackupPreiod Period
        {
            get
            {
                // Casts whatever integer is stored under "period" straight to the enum, so the
                // constructor's default 0 maps to the member whose value is 0.
                BackupPreiod t = (BackupPreiod)rk.GetValue(key);
                return t;
            }
            set
            {
                rk.SetValue(key, (int)value);
            }
        }

        public DateTime? LastBackupCreated
        {
            get
            {
                DateTime? d = null;
                // Finds the newest creation time among the automatic backups and returns null when
                // the folder has none.
                string[] list = Directory.GetFiles(dir, "auto_*.dat");
                foreach (string str in list)
                {
                    if (d == null) d = File.GetCreationTime(str);
                    else
                    {
                        if (File.GetCreationTime(str) > d) d = File.GetCreationTime(str);
                    }
                }
                return d;
            }
        }

        #endregion

        #region Методы
        /// <summary>
        /// Запускает процесс резервного копирования
        /// </summary>
        public void Execute()
        {
            // With no earlier backup, one is written at once whatever the period.
            if (LastBackupCreated == null)
            {
                //First backup
                _adapter.ListBinarySerialize<Employee>(SystemVariables.MainForm.EmployeeList, AutoName);
            }
            else
            {
                if (Period == BackupPreiod.Daily)
                {
                    // Example: a last backup at 10:00 on one day makes the next one due only after
                    // 10:00 the following day.
                    if (LastBackupCreated.Value.AddDays(1)<DateTime.Now)
                        _adapter.ListBinarySerialize<Employee>(SystemVariables.MainForm.EmployeeList, AutoName);
                }
                else if (Period == BackupPreiod.Weekly)
                {
                    if (LastBackupCreated.Value.AddDays(7) < DateTime.Now)
                        _adapter.ListBinarySerialize<Employee>(SystemVariables.MainForm.EmployeeList, AutoName);
                }
                else
                {
                    // Any period other than Daily or Weekly is treated as monthly.
                    if (LastBackupCreated.Value.AddMonths(1) < DateTime.Now)
                        _adapter.ListBinarySerialize<Employee>(SystemVariables.MainForm.EmployeeList, AutoName);
                }
            }
        }
        #endregion

    }
}
