/*
 * Maintenance tools that change employee card records in bulk: one tool fills a missing "Выбыл"
 * value on old records, and two fill a missing OID from the organization settings. Each tool backs
 * up first, changes the records in the in-memory Core.Instance.Employees list, and saves
 * everything through core.Connector. It then logs the number of records changed and shows it to
 * the user. Any exception is logged and shown as an error. The import command is handed to the
 * owning MainWindow.
 */
using System;
using System.Linq;
using MedStaff.ARM.Domain;
using System.Windows;
using ARMCore;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Логика взаимодействия для ToolsWindow.xaml
    /// </summary>
    public partial class ToolsWindow : Window
    {
        /// <summary>
        /// Taken from Core.Instance in the constructor and used for logging, settings and saving.
        /// </summary>
        Core core;

        public ToolsWindow()
        {
            InitializeComponent();

            core = Core.Instance;
        }

        /// <summary>
        /// Создание резервной копии
        /// </summary>
        private void CreateBackup()
        {
            BackupManager.Instance.CreateBackup(null);
        }

        /// <summary>
        /// Обработка команды "Импорт из старой базы"
        /// </summary>
        private void Command_ImportOldData(object _s, RoutedEventArgs _e)
        {
            // The command only works when the window's owner is a MainWindow; with any other
            // owner, or with none, the click does nothing.
            if (Owner is MainWindow)
                (Owner as MainWindow).Command_ImportOldData(_s, _e);
        }

        /// <summary>
        /// Обработка команды "Проставить поле \"Выбыл\" для старых записей"
        /// </summary>
        private void
        Command_SetTypeOutDel(object _s, RoutedEventArgs _e)
        {
            core.Log("Вызов утилиты проставления поля \"Выбыл\"...");

            try
            {
                // The backup is made before any record changes.
                CreateBackup();

                // The cut-off is strict: a record ending exactly on 1 Jan 2014 is not changed.
                var date = new DateTime(2014, 1, 1);
                var count = 0;
                foreach (var empl in Core.Instance.Employees)
                {
                    if (empl.CardRecordList != null && empl.CardRecordList.Count > 0)
                    {
                        // A record is picked only if it has an end date before the cut-off, a
                        // TypeOut of 2 or 3, and no TypeOutDel yet. Because records that already
                        // have a TypeOutDel are skipped, running the tool again does not count
                        // them a second time.
                        foreach (var record in
                            empl.CardRecordList.Where(
                                e => e.DateEnd != null && e.DateEnd < date && (e.TypeOut == 2 || e.TypeOut == 3) && (e.TypeOutDel == null))
                        )
                        {
                            // Each picked record gets its own new RecordTypeOutDel object with the
                            // fixed ID and name.
                            record.TypeOutDel = new RecordTypeOutDel() {ID = 9, Name = "Другое"};
                            count++;
                        }
                    }
                }

                // Saving happens once, after every employee has been processed, so all changes go
                // out in a single call.
                core.Connector.SaveEmployees();

                var msg = string.Format("Всего было обновлено {0} {1} личного дела", count, Helper.WordForm(count, "записей", "запись", "записи"));
                core.Log(msg);
                MessageBoxHelper.ShowMessage(msg);
            }
            catch (Exception ex)
            {
                var msg = string.Format("Ошибка при проставлении поля \"Выбыл\": {0}", ex.Message);
                core.Log(msg);
                core.Log(ex);
                MessageBoxHelper.ShowError(msg);
            }
        }

        /// <summary>
        /// Обработка команды "Проставить OID из настроек во все открытые записи личного дела, где OID не указан"
        /// </summary>
        private void
        Command_SetOID(object _s, RoutedEventArgs _e)
        {
            // Answering No returns at once, so no backup is made and nothing is logged.
            if (!MessageBoxHelper.AskYesNo("ВНИМАНИЕ! Данная утилита проставит OID из настроек программы во все открытые записи личного дела, для которых OID не был указан ранее." + Environment.NewLine +
                "Вы уверены, что желаете продолжить?", image: System.Windows.MessageBoxImage.Exclamation))
                return;

            core.Log("Вызов утилиты проставления OID'а из настроек...");

            try
            {
                CreateBackup();

                int count = 0;
                // The organization info is read once, before the loop, and that one value is given
                // to every record that needs it.
                OrganizationInfo orgInfo = core.UserSettings.GetOrganizationInfo();
                foreach (var empl in Core.Instance.Employees)
                {
                    if (empl.CardRecordList != null && empl.CardRecordList.Count > 0)
                    {
                        foreach (var record in
                            empl.CardRecordList.Where(e => e.IsActual)
                        )
                        {
                            // An OID that is blank or only whitespace counts as missing. For
                            // example, an OID of " " is replaced, while any record with a real OID
                            // keeps its organization.
                            if (record.Organization == null || string.IsNullOrWhiteSpace(record.Organization.OID))
                            {
                                record.Organization = orgInfo;
                                count++;
                            }
                        }
                    }
                }

                core.Connector.SaveEmployees();

                var msg = string.Format("Всего было обновлено {0} {1} личного дела", count, Helper.WordForm(count, "записей", "запись", "записи"));
                core.Log(msg);
                MessageBoxHelper.ShowMessage(msg);
            }
            catch (Exception ex)
            {
                var msg = string.Format("Ошибка при проставлении OID'а из настроек: {0}", ex.Message);
                core.Log(msg);
                core.Log(ex);
                MessageBoxHelper.ShowError(msg);
            }
        }

        /// <summary>
        /// Обработка команды "Проставить OID из настроек во все записи личного дела, где OID не указан"
        /// </summary>
        private void
        Command_SetOIDAll(object _s, RoutedEventArgs _e)
        {
            // This prompt has an extra line warning against use when records of earlier workplaces
            // are kept, because here every record without an OID is changed, not just the active
            // ones.
            if (!MessageBoxHelper.AskYesNo("ВНИМАНИЕ! Данная утилита проставит OID из настроек программы во все записи личного дела, для которых OID не был указан ранее." + Environment.NewLine +
                "Использование утилиты недопустимо, если вы храните данные о предыдущих местах работы." + Environment.NewLine +
                "Вы уверены, что желаете продолжить?", image: System.Windows.MessageBoxImage.Exclamation))
                return;

            core.Log("Вызов утилиты проставления OID'а из настроек (все записи)...");

            try
            {
                CreateBackup();

                int count = 0;
                OrganizationInfo orgInfo = core.UserSettings.GetOrganizationInfo();
                foreach (var empl in Core.Instance.Employees)
                {
                    if (empl.CardRecordList != null && empl.CardRecordList.Count > 0)
                    {
                        // Same check and assignment as Command_SetOID, but applied to every record
                        // in the list.
                        foreach (CardRecord record in empl.CardRecordList)
                        {
                            if (record.Organization == null || string.IsNullOrWhiteSpace(record.Organization.OID))
                            {
                                record.Organization = orgInfo;
                                count++;
                            }
                        }
                    }
                }

                // As in the other tools, the save is skipped if anything above throws, and the
                // catch block reports the error.
                core.Connector.SaveEmployees();

                var msg = string.Format("Всего было обновлено {0} {1} личного дела",
                    count, Helper.WordForm(count, "записей", "запись", "записи"));
                core.Log(msg);
                MessageBoxHelper.ShowMessage(msg);
            }
            catch (Exception ex)
            {
                var msg = string.Format("Ошибка при проставлении OID'а из настроек: {0}", ex.Message);
                core.Log(msg);
                core.Log(ex);
                MessageBoxHelper.ShowError(msg);
            }
        }
    }
}
