/*
 * A dialog for backing up and restoring data through the shared BackupManager, and for choosing
 * the automatic backup period. The constructor copies the manager's period into the radio buttons
 * and fills the backup list. The user picks a target file with the selector, and Backup_Click
 * writes the copy and refreshes the list. Restore_Click asks for confirmation, replaces the data
 * from the chosen backup and raises Restored. OnSave stores the chosen period and closes with a
 * true result, and OnCancel closes with false.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using ARMCore;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Окно для работы с резервными копиями данных.
    /// </summary>
    public partial class BackupWindow : Window
    {
        /// <summary>
        /// Handlers attach through the Restored accessors below. The event is raised only after
        /// RestoreBackup returns without an exception.
        /// </summary>
        private static readonly RoutedEvent RestoredEvent =
            EventManager.RegisterRoutedEvent("Restored", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BackupWindow));

        /// <summary>
        /// Событие, срабатывающее при успешном восстановлении из резервной копии.
        /// </summary>
        public event RoutedEventHandler Restored
        {
            add { AddHandler(RestoredEvent, value); }
            remove { RemoveHandler(RestoredEvent, value); }
        }

        private BackupManager manager;

        public BackupWindow()
        {
            InitializeComponent();

            manager = BackupManager.Instance;

            switch (manager.Period)
            {
                case BackupPeriod.Daily:
                    radDaily.IsChecked = true;
                    break;

                case BackupPeriod.Weekly:
                    radWeekly.IsChecked = true;
                    break;

                case BackupPeriod.Monthly:
                    radMonthly.IsChecked = true;
                    break;
            }

            RefreshBackupList();
        }

        private void dicBackup_OpenSelector(object sender, RoutedEventArgs e)
        {
            // Marks the selector's open request as handled so it travels no further up the element
            // tree.
            e.Handled = true;

            // Trimming the dot makes DefaultExt "zip". The filter shows only *.zip files, and the
            // dialog starts in the manager's data folder.
            SaveFileDialog dialog = new SaveFileDialog
            {
                InitialDirectory = manager.DataPath,
                OverwritePrompt = true,
                CreatePrompt = false,
                DefaultExt = ".zip".TrimStart('.'),
                Filter = string.Format("Архивы резервных копий (*{0})|*{0}", ".zip")
            };

            // ShowDialog returns a nullable bool, so only an explicit true counts. The chosen path
            // is wrapped in a BaseDictionary and stored as the selector's value, and Backup_Click
            // reads its Name back from there.
            if (dialog.ShowDialog(this) == true)
            {
                (sender as ARMCore.UI.Controls.DictionarySelector).Value = new BaseDictionary(dialog.FileName);
            }
        }

        private void Backup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Core.Instance.PrepareExport();
                manager.CreateBackup((dicBackup.Value as BaseDictionary).Name);
                MessageBoxHelper.ShowMessage("Копия создана", "Создание резервной копии");
            }
            catch (Exception ex)
            {
                MessageBoxHelper.ShowErrorFormat("Произошла ошибка при сохранении резервной копии: {0}", ex);
            }
            // The list is refreshed after both success and failure, so it shows whatever the
            // manager now enumerates.
            RefreshBackupList();
        }

        private void RefreshBackupList()
        {
            cboBackups.ItemsSource = manager.EnumerateBackups().Select(e => new BackupItem(e));
        }

        private void Restore_Click(object sender, RoutedEventArgs e)
        {
            // With no item selected, the method returns before asking for confirmation.
            string file = cboBackups.SelectedItem == null ? null : (cboBackups.SelectedItem as BackupItem).File.FullName;
            if (file == null)
                return;

            if (MessageBoxHelper.ShowWarning("Восстановить данные? Все текущие данные будут потеряны!", "Восстановление данных", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
            {
                try
                {
                    manager.RestoreBackup(file);
                    RaiseEvent(new RoutedEventArgs { RoutedEvent = RestoredEvent });
                    MessageBoxHelper.ShowMessage("Резервная копия была восстановлена", "Восстановление данных");
                }
                catch (Exception ex)
                {
                    MessageBoxHelper.ShowErrorFormat("Произошла ошибка при загрузке резервной копии: {0}", ex);
                }
            }
        }

        private void OnSave(object sender, RoutedEventArgs e)
        {
            // Daily and Weekly are checked explicitly. Any other state, including no button
            // checked, saves Monthly.
            BackupPeriod period = radDaily.IsChecked == true ? BackupPeriod.Daily : (radWeekly.IsChecked == true ? BackupPeriod.Weekly : BackupPeriod.Monthly);
            manager.SetPeriod(period);
            DialogResult = true;
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
