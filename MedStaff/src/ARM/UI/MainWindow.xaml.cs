/*
 * Drives the main window: builds the employee list from Core, filters and sorts it, shows it page
 * by page, and opens the dialogs that edit, import, export, archive, print and back up employees
 * or edit the staff schedule. items holds the whole filtered, sorted list and page the current
 * page index; Reload rebuilds items and ShowPage cuts the visible slice from it, so changes of
 * data, filter, sort or columns end in Reload and paging changes end in ShowPage. Edits work on a
 * clone that is saved only when the dialog returns true. Sort order and page size live in
 * uiSettings and are saved for the current account when they change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using ARMCore;
using ARMCore.UI;
using MedStaff.ARM.Domain;
using MedStaff.ARM.FederalStorage;
using MedStaff.ARM.Model;
using MedStaff.ARM.Reporting;
using MedStaff.ARM.UI.Columns;
using MedStaff.ARM.UI.Filters;
using Microsoft.Win32;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Главное окно АРМ: список сотрудников и команды
    /// </summary>
    public partial class MainWindow : Window
    {
        private Core core;
        private UISettings uiSettings;
        private EmployeeDataColumns columns;
        /// <summary>
        /// The whole filtered, sorted list, not just the visible page; export works from it.
        /// </summary>
        private List<EmployeeListItem> items = new List<EmployeeListItem>();
        /// <summary>
        /// Zero-based; clicks and a shrinking list can push it out of range, and ShowPage clamps it
        /// back.
        /// </summary>
        private int page;

        public MainWindow()
        {
            InitializeComponent();

            core = Core.Instance;
            uiSettings = core.GetUISettings();
            // Settings without stored sort descriptions get an empty list, so later loops over
            // them need no null check.
            if (uiSettings.EmployeeSortDescriptions == null)
                uiSettings.EmployeeSortDescriptions = new List<SortDescriptionInfo>();

            columns = new EmployeeDataColumns();
            columns.Reset();
            ColumnHelper.SetupColumns(datEmployees, columns);

            cboPageSize.ItemsSource = PageSizeInfo.Variants;
            // If the saved page size matches no variant, nothing is selected while paging still
            // uses the saved value.
            cboPageSize.SelectedItem = cboPageSize.Items.Cast<PageSizeInfo>().FirstOrDefault(e => e.Value == uiSettings.EmployeePageSize);

            AutoUpdateManager.Instance.Bind(btnUpdate, busy);
            // Согласившись на установку обновления, пользователь закрывает АРМ; при выходе запускается установщик
            AutoUpdateManager.Instance.OnRestart += (s, e) => Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Reload(false);
            AutoUpdateManager.Instance.Refresh();
        }

        #region Список сотрудников

        /// <summary>
        /// Заново строит список (фильтр, сортировка); после изменения данных (recount) сначала
        /// пересчитывает сведения о ставках. При загрузке и восстановлении их уже пересчитали
        /// Core и BackupManager.
        /// </summary>
        private void Reload(bool recount = true)
        {
            // Recounting comes before the items are built, because each item computes its state
            // once in its constructor.
            if (recount)
                StaffData.Instance.Update();
            var filter = EmpFilter.Instance;
            // A disabled filter lets every employee through.
            items = core.Employees
                .Where(e => !filter.IsEnabled || filter.Check(e))
                .Select(e => new EmployeeListItem(e))
                .ToList();
            // The view applies the saved sort descriptions to the new items.
            var view = new ListCollectionView(items);
            foreach (var sort in uiSettings.EmployeeSortDescriptions)
                view.SortDescriptions.Add(new SortDescription(sort.PropertyName, sort.Direction));
            // Copying the view out freezes the sorted order into a plain list, which paging then
            // slices with Skip and Take.
            items = view.Cast<EmployeeListItem>().ToList();
            // Only a column whose SortMemberPath matches a saved description shows an arrow; all
            // others are cleared.
            foreach (var column in datEmployees.Columns)
            {
                var sort = uiSettings.EmployeeSortDescriptions.FirstOrDefault(s => s.PropertyName == column.SortMemberPath);
                column.SortDirection = sort == null ? (ListSortDirection?)null : sort.Direction;
            }
            ShowPage();
        }

        /// <summary>
        /// Показывает текущую страницу списка
        /// </summary>
        private void ShowPage()
        {
            int size = uiSettings.EmployeePageSize;
            // Ceiling division: 25 items at size 10 give 3 pages; an empty list still has 1 page,
            // and size 0 means no paging.
            int pages = size == 0 ? 1 : Math.Max(1, (items.Count + size - 1) / size);
            // Clamps page to 0..pages-1, so Prev on the first page and Next on the last change
            // nothing visible, and a shorter list lands on its last page.
            page = Math.Max(0, Math.Min(page, pages - 1));
            datEmployees.ItemsSource = size == 0 ? items : items.Skip(page * size).Take(size).ToList();
            txtPage.Text = string.Format("{0} из {1}", page + 1, pages);
            // The second number is the whole registry, showing how many employees the filter
            // hides.
            txtTotal.Text = string.Format("Всего: {0} из {1}", items.Count, core.Employees.Count);
        }

        private void SaveUISettings()
        {
            core.AccountManager.SaveUserSettings(core.CurrentAccount, uiSettings);
        }

        /// <summary>
        /// The event is marked handled to stop the grid's built-in sort; the order is then set
        /// through the saved settings and Reload.
        /// </summary>
        private void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // Сортируется весь список, а не только видимая страница
            e.Handled = true;
            string path = e.Column.SortMemberPath;
            // Columns without a sort path cannot be sorted.
            if (string.IsNullOrEmpty(path))
                return;
            // Ascending turns into descending; descending or unsorted turns into ascending.
            var direction = e.Column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            // Replaces any earlier descriptions, so only a single-column sort is kept.
            uiSettings.EmployeeSortDescriptions = new List<SortDescriptionInfo> { new SortDescriptionInfo(path, direction) };
            SaveUISettings();
            Reload(false);
        }

        private void PageSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var size = cboPageSize.SelectedItem as PageSizeInfo;
            // This also runs when the constructor preselects the saved size; the equality check
            // then skips saving and leaves the page alone.
            if (size == null || size.Value == uiSettings.EmployeePageSize)
                return;
            uiSettings.EmployeePageSize = size.Value;
            SaveUISettings();
            // The old index would point at different rows at the new size, so paging restarts.
            page = 0;
            ShowPage();
        }

        private void PagePrev_Click(object sender, RoutedEventArgs e)
        {
            page--;
            ShowPage();
        }

        private void PageNext_Click(object sender, RoutedEventArgs e)
        {
            page++;
            ShowPage();
        }

        private void Filter_Click(object sender, RoutedEventArgs e)
        {
            var filter = EmpFilter.Instance;
            filter.FilterGeneral.FIO = txtFilterFIO.Text;
            // Blank SNILS becomes null and the rest is trimmed; FIO is passed as typed.
            filter.FilterGeneral.SNILS = string.IsNullOrWhiteSpace(txtFilterSNILS.Text) ? null : txtFilterSNILS.Text.Trim();
            filter.FilterGeneral.Prepare();
            filter.FilterExtended.IsWorks = chkIsWorks.IsChecked == true;
            filter.FilterExtended.IsFired = chkIsFired.IsChecked == true;
            filter.IsEnabled = true;
            // A new filter result is shown from its first page.
            page = 0;
            Reload(false);
        }

        private void FilterReset_Click(object sender, RoutedEventArgs e)
        {
            txtFilterFIO.Text = txtFilterSNILS.Text = null;
            chkIsWorks.IsChecked = chkIsFired.IsChecked = false;
            // New filter objects replace the old ones instead of clearing fields one by one.
            EmpFilter.Instance.FilterGeneral = new EmpFilterGeneral();
            EmpFilter.Instance.FilterExtended = new EmpFilterExtended();
            EmpFilter.Instance.IsEnabled = false;
            page = 0;
            Reload(false);
        }

        private void Columns_Click(object sender, RoutedEventArgs e)
        {
            // GetDefaultColumns builds a separate instance, so restoring defaults in the dialog
            // leaves the live column set untouched until OK.
            var window = new DataColumnsWindow
            {
                Owner = this,
                Columns = columns.Columns,
                GetDefaultColumns = () => { var c = new EmployeeDataColumns(); c.Reset(); return c.Columns; }
            };
            if (window.ShowDialog() == true)
            {
                columns.Columns = window.Columns.ToList();
                // Categories are bound and the grid columns rebuilt before reloading, because
                // Reload reads the grid columns to set sort arrows.
                columns.BindCategories();
                ColumnHelper.SetupColumns(datEmployees, columns);
                Reload(false);
            }
        }

        #endregion

        #region Карточка сотрудника

        private Employee SelectedEmployee
        {
            get
            {
                var item = datEmployees.SelectedItem as EmployeeListItem;
                return item == null ? null : item.Employee;
            }
        }

        /// <summary>
        /// Сотрудник строки, на которой нажата кнопка (или выбранной строки)
        /// </summary>
        private Employee GetEmployee(object sender)
        {
            var element = sender as FrameworkElement;
            // A button inside a row has that row's item as DataContext, so the clicked row wins
            // over the selection; other senders fall back to the selected row.
            var item = element == null ? null : element.DataContext as EmployeeListItem;
            return item == null ? SelectedEmployee : item.Employee;
        }

        /// <summary>
        /// Редактирует копию сотрудника в окне; при сохранении копия заменяет сотрудника в реестре
        /// </summary>
        private void EditEmployee<T>(Employee employee) where T : Window, IEmployeeModel, new()
        {
            if (employee == null)
                return;
            // Editing a clone leaves the stored employee untouched when the dialog is cancelled.
            var copy = employee.Clone();
            var window = new T { Owner = this };
            window.Employee = new EmployeeModel(copy);
            if (window.ShowDialog() == true)
            {
                // The change time is stamped only after the dialog accepted the data.
                copy.LastChange = DateTime.Now;
                core.Connector.SaveEmployee(copy);
                core.Log("Изменены данные сотрудника '{0}'", copy.FIO);
                // A full reload with recount, since edited records can change rates and states.
                Reload();
            }
        }

        private void Card_Click(object sender, RoutedEventArgs e)
        {
            EditEmployee<EmployeeCardWindow>(GetEmployee(sender));
        }

        private void PrivateAffair_Click(object sender, RoutedEventArgs e)
        {
            EditEmployee<EmployeePrivateAffairWindow>(GetEmployee(sender));
        }

        private void Education_Click(object sender, RoutedEventArgs e)
        {
            EditEmployee<EmployeeEducationWindow>(GetEmployee(sender));
        }

        private void NonPayments_Click(object sender, RoutedEventArgs e)
        {
            EditEmployee<EmployeeNonPaymentsWindow>(GetEmployee(sender));
        }

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only double-clicks inside a row open the card; headers and empty space are ignored.
            if (VisualTreeHelperEx.GetParentOfType<DataGridRow>(e.OriginalSource as DependencyObject) != null)
                EditEmployee<EmployeeCardWindow>(SelectedEmployee);
        }

        private void New_Click(object sender, RoutedEventArgs e)
        {
            // A new employee takes the same path as an edit and is saved only if the card dialog
            // returns true.
            var employee = new Employee();
            Helper.PrepareEmployee(employee);
            EditEmployee<EmployeeCardWindow>(employee);
        }

        #endregion

        #region Команды

        private void IsEmployeeSelected(object sender, CanExecuteRoutedEventArgs e)
        {
            // Commands bound to this handler are enabled only while a row is selected.
            e.CanExecute = SelectedEmployee != null;
        }

        private void Command_Backup(object sender, ExecutedRoutedEventArgs e)
        {
            var window = new BackupWindow { Owner = this };
            window.Restored += (s, args) => Reload(false);
            window.ShowDialog();
        }

        private void Command_Tools(object sender, ExecutedRoutedEventArgs e)
        {
            new ToolsWindow { Owner = this }.ShowDialog();
            // The list is reloaded with recount however the tools dialog was closed.
            Reload();
        }

        private void Command_Import(object sender, ExecutedRoutedEventArgs e)
        {
            var window = new ImportWindow { Owner = this };
            if (window.ShowDialog() == true)
            {
                // Order: employees are replaced, the import is finished, everything is saved, then
                // the list reloads with recount.
                core.Employees = window.Employees.ToList();
                core.FinishImport();
                core.Connector.SaveEmployees();
                Reload();
            }
        }

        /// <summary>
        /// Импорт из старой версии АРМа (меню и окно утилит)
        /// </summary>
        internal void Command_ImportOldData(object sender, RoutedEventArgs e)
        {
            // Импорт сам заменяет сотрудников и штатное расписание в Core
            if (Old.OldData.Instance.Check(false))
                Reload();
        }

        private void Command_Export(object sender, ExecutedRoutedEventArgs e)
        {
            var dlg = new SaveFileDialog { FileName = "Сотрудники.xls", Filter = " Файлы Excel|*.xls| Все файлы|*.*" };
            if (dlg.ShowDialog() != true)
                return;
            try
            {
                core.PrepareExport();
                // Exports the filtered, sorted list, not only the visible page.
                XmlExcelExporter.Instance.Export(items.Select(i => i.Employee).ToList(), dlg.FileName);
                // Helper.WordForm is used so the words of the message agree with the count; the
                // same text is logged and shown.
                var s = string.Format("{0} {1} {2}", Helper.WordForm(items.Count, "Экспортировано", "Экспортирован", "Экспортированы"), items.Count, Helper.WordForm(items.Count, "сотрудников", "сотрудник", "сотрудника"));
                core.Log(s);
                MessageBoxHelper.ShowMessage(s);
            }
            catch (Exception exc)
            {
                // Any failure is logged twice, as message and as full exception, then shown; the
                // window stays usable.
                var s = string.Format("Ошибка экспорта в файл '{0}': {1}", dlg.FileName, exc.Message);
                core.Log(s);
                core.Log(exc);
                MessageBoxHelper.ShowError(s);
            }
        }

        private void Command_ExportFederal(object sender, ExecutedRoutedEventArgs e)
        {
            // Окно выбора диапазона работает с сотрудниками: весь реестр, отфильтрованные и текущий
            var filter = EmpFilter.Instance;
            // The view applies the same filter as the list but no sort and no paging.
            var view = new ListCollectionView(core.Employees) { Filter = o => !filter.IsEnabled || filter.Check((Employee)o) };
            // The current item is the selected employee, which the export window can use as its
            // single-employee choice.
            view.MoveCurrentTo(SelectedEmployee);
            core.PrepareExport();
            FederalStore.Instance.ShowExport(this, view);
        }

        private void Command_Print(object sender, ExecutedRoutedEventArgs e)
        {
            // The certificate is a single paragraph with the print view's values filled into the
            // template in order.
            var view = new EmployeePrintView(SelectedEmployee);
            var doc = new FlowDocument();
            doc.Blocks.Add(new Paragraph(new Bold(new Run("СПРАВКА"))) { TextAlignment = TextAlignment.Center });
            doc.Blocks.Add(new Paragraph(new Run(string.Format(
                "Выдана {0}, дата рождения {1}, СНИЛС {2}, в том, что он(а) работает в {3} {4}, в должности {5} с {6} по {7} согласно данным кадрового учета.",
                view.FIO, view.Birthdate, view.SNILS, view.Organization, view.Subdivision, view.Post, view.DateBegin, view.DateEnd))));
            PrintWindow.Show(doc, "Справка");
        }

        private void Command_Archive(object sender, ExecutedRoutedEventArgs e)
        {
            var employee = SelectedEmployee;
            // Nothing changes unless the user confirms.
            if (!MessageBoxHelper.AskYesNo(string.Format("Переместить сотрудника {0} в архив?", employee.FIO)))
                return;
            // The employee is removed from the registry and the list saved only when archiving
            // succeeds.
            if (ImportManager.Instance.PutArchive(new[] { employee }))
            {
                core.Employees.Remove(employee);
                core.Connector.SaveEmployees();
                core.Log("Сотрудник '{0}' перемещен в архив", employee.FIO);
                Reload();
            }
        }

        private void StaffList_Click(object sender, RoutedEventArgs e)
        {
            // The dialog edits a collection built from the current staff list.
            var window = new StaffListWindow { Owner = this, Staff = new NotifyingObservableCollection<StaffEntry>(core.Staff) };
            if (window.ShowDialog() == true)
            {
                // On OK the edited collection becomes the staff list, is saved, and the employee
                // list reloads with recount.
                core.Staff = window.Staff.ToList();
                core.SaveStaff();
                Reload();
            }
            else
            {
                // Правки коллекции пишутся в список, из которого она создана: отмена возвращает сохраненные данные
                core.LoadStaff();
            }
        }

        private void Analytics_Click(object sender, RoutedEventArgs e)
        {
            new AnalyticsWindow { Owner = this }.ShowDialog();
        }

        private void Settings_Click(object sender, RoutedEventArgs e)
        {
            var window = new SettingsWindow { Owner = this, UserSettings = core.UserSettings, UISettings = uiSettings };
            // Update checks are refreshed only when the settings are accepted.
            if (window.ShowDialog() == true)
                AutoUpdateManager.Instance.Refresh();
        }

        private void About_Click(object sender, RoutedEventArgs e)
        {
            new AboutWindow { Owner = this }.ShowDialog();
        }

        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion
    }
}
