/*
 * A window for importing employee records from XML data sources into a working copy of the
 * application's employee list. On load it refreshes the import manager, binds the list of sources
 * and copies the core employee list into Employees. The user checks records of the selected
 * source, then either deletes them from that source or copies them into Employees, where records
 * matching existing employees replace them after confirmation. Every change to Employees sets
 * _isChanged, which decides the dialog result on save and whether closing asks for confirmation.
 * The CanExecute handlers enable commands by selection state and by AllowImportInvalidData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using ARMCore;
using ARMCore.UI;
using ARMCore.UI.Controls;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Import;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Окно импорта 
    /// </summary>
    public partial class ImportWindow : Window
    {
        /// <summary>
        /// Taken from the ImportManager singleton in the constructor; holds the sources shown in
        /// lstSources.
        /// </summary>
        ImportManager manager;

        /// <summary>
        /// Defaults to false; while false, import commands and their CanExecute checks consider
        /// only records whose IsValid is true.
        /// </summary>
        public static readonly DependencyProperty AllowImportInvalidDataProperty = DependencyProperty.Register("AllowImportInvalidData", typeof(Boolean), typeof(ImportWindow), new UIPropertyMetadata(false));
        public static readonly DependencyProperty EmployeesProperty = DependencyProperty.Register("Employees", typeof(ObservableCollection<Employee>), typeof(ImportWindow), new UIPropertyMetadata(null));

        public Boolean AllowImportInvalidData
        {
            get { return (Boolean)GetValue(AllowImportInvalidDataProperty); }
            set { SetValue(AllowImportInvalidDataProperty, value); }
        }

        /// <summary>
        /// Mirrors the value last set through the Employees property and is the collection
        /// ProcessImport reads and changes.
        /// </summary>
        private ObservableCollection<Employee> _employees;
        public ObservableCollection<Employee> Employees
        {
            get { return (ObservableCollection<Employee>)GetValue(EmployeesProperty); }
            // Moves the CollectionChanged subscription from the old collection to the new one, so
            // only the current list marks the window as changed.
            set
            {
                SetValue(EmployeesProperty, value);
                if (_employees != null)
                {
                    _employees.CollectionChanged -= Employees_CollectionChanged;
                }
                _employees = value;
                if (_employees != null)
                {
                    _employees.CollectionChanged += Employees_CollectionChanged;
                }
                // A freshly assigned list counts as unchanged even though filling it raised no
                // events.
                _isChanged = false;
            }
        }

        /// <summary>
        /// Ctor
        /// </summary>
        public ImportWindow()
        {
            InitializeComponent();
            manager = ImportManager.Instance;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ConfigurationHelper.LoadWindowLocation(this,null,true);

            // Refreshed before binding so the list shows the manager's current sources.
            manager.Refresh();

            lstSources.ItemsSource = CollectionViewSource.GetDefaultView(manager.Sources);

            // A new collection holding the same Employee references as the core list, so adding
            // and removing here leaves the core list itself unchanged.
            this.Employees = new ObservableCollection<Employee>(Core.Instance.Employees);
        }

        private void IsSourceSelected(object sender, CanExecuteRoutedEventArgs e)
        {
            // Requires both a selection and a non-empty list; the null check covers calls made
            // before the controls exist.
            e.CanExecute = lstSources != null
                && lstSources.SelectedItems.Count != 0
                && lstSources.Items.Count != 0;
        }

        private Import.ImportSource GetSelectedSource()
        {
            return lstSources.SelectedItem as Import.ImportSource;
        }

        /// <summary>
        /// Загрузить внешний источник данных
        /// </summary>
        private void Command_NewSource(object _s, ExecutedRoutedEventArgs _e)
        {
            Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
            ofd.Filter = " Источники данных XML|*.xml";
            ofd.Multiselect = false;
            ofd.RestoreDirectory = true;

            if (ofd.ShowDialog() == true)
            {
                string fileName = ofd.FileName;
                try
                {
                    // Empty sources are reported and never handed to the manager.
                    Import.ImportSource src = Import.ImportSource.FromFile(fileName, false);
                    int count = src.Count;

                    if (count == 0)
                    {
                        MessageBoxHelper.ShowMessage("Источник данных не содержит записей");
                    }
                    else
                    {
                        manager.AddSource(src);

                        // Selecting the new source makes it the one GetSelectedSource returns for
                        // the delete and import commands.
                        lstSources.SelectedItem = src;

                        MessageBoxHelper.ShowMessage(String.Format("Загружено {0} {1} сотрудников", count, Helper.WordForm(count, "записей", "запись", "записи")));
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from loading, counting or adding is logged with the file name,
                    // and the user sees only a general message.
                    Core.Instance.Log("Ошибка при загрузке источника данных '{0}'", fileName);
                    Core.Instance.Log(ex);
                    MessageBoxHelper.ShowMessage("Ошибка при загрузке источника данных");
                }
            }
        }

        private void Command_DeleteSource(object _s, ExecutedRoutedEventArgs _e)
        {
            Import.ImportSource src = GetSelectedSource();
            var archive = src.IsArchive;
            // The question differs for an archive source, but both answers lead to the same
            // DeleteSource call.
            if (MessageBoxHelper.AskYesNo(archive ? "Очистить архив?" : "Удалить внешний источник данных?"))
            {
                manager.DeleteSource(src);
            }
        }

        private void IsDataExists(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = lstSourceData!=null 
                && lstSourceData.Items.Count!=0;
        }        

        private void IsDataSelected(object sender, CanExecuteRoutedEventArgs e)
        {
            if (lstSourceData != null
                && lstSourceData.Items.Count != 0)
            {
                // A null IsChecked counts as unchecked here and in every other check of this
                // window.
                if (lstSourceData.Items.Cast<EmployeeValidationInfo>().Any(x => x.IsChecked ?? false))
                {
                    e.CanExecute = true;
                    return;
                }
            }

            e.CanExecute = false;
        }        

        private void Command_SelectAll(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter must be the string "True" or "False"; anything else makes
            // Boolean.Parse throw.
            bool shouldSelect = Boolean.Parse(e.Parameter as String);

            foreach (EmployeeValidationInfo info in lstSourceData.Items)
            {
                info.IsChecked = shouldSelect;
            }
        }

        private void Command_DeleteSelected(object sender, ExecutedRoutedEventArgs e)
        {
            // A set gives quick lookups for RemoveAll below, and duplicate Employee entries count
            // once in cnt.
            HashSet<Employee> hash = new HashSet<Employee>(lstSourceData.Items.Cast<EmployeeValidationInfo>()
                .Where(x => x.IsChecked ?? false)
                .Select(x => x.Data));
            int cnt = hash.Count;
            if (cnt == 0)               
            {
                return;
            }
            var source = GetSelectedSource();
            // A non-archive source must keep at least one record: with 5 records and all 5
            // checked, deletion is refused, while an archive may be emptied.
            if (!source.IsArchive && source.Count == cnt)
            {
                MessageBoxHelper.ShowError("Недопустимо удалять всех сотрудников из источника.");
                return;
            }
            // Builds "adjective, count, verb phrase, from archive or source"; for one record the
            // count is left out, for 3 it appears as "3 " before the phrase.
            if (MessageBoxHelper.AskYesNo(String.Format("{1} {2}{3} из {4}.{0}Продолжить?", Environment.NewLine, Helper.WordForm(cnt, "Выбранные", "Выбранный", "Выбранные"), cnt == 1 ? "" : cnt + " ", Helper.WordForm(cnt, "сотрудников будут безвозвратно удалены", "сотрудник буден безвозвратно удален", "сотрудника будут безвозвратно удалены"), source.IsArchive ? "архива" : "источника")))
            {
                // Removal is saved first, then the view is rebound and the source updated.
                source.Data.RemoveAll(x => hash.Contains(x));

                source.Save();

                var dataCtx = lstSourceData.DataContext as DependencyObject;

                //NOTE: Фильтр автоматически не применится поэтому обновляем его ручками
                BindingOperations.GetBindingExpression(dataCtx, CollectionViewSource.SourceProperty).UpdateTarget();

                source.Update();
            }
        }

        private void IsValidDataSelected(object sender, CanExecuteRoutedEventArgs e)
        {
            if (lstSourceData != null
                && lstSourceData.Items.Count != 0)
            {
                // With invalid data allowed, any checked row enables import; otherwise a row must
                // be both checked and valid.
                if (AllowImportInvalidData)
                {
                    foreach (EmployeeValidationInfo info in lstSourceData.Items)
                    {
                        if (info.IsChecked ?? false)
                        {
                            e.CanExecute = true;
                            return;
                        }
                    }
                }
                else
                {
                    foreach (EmployeeValidationInfo info in lstSourceData.Items)
                    {
                        if ((info.IsChecked ?? false) && info.IsValid)
                        {
                            e.CanExecute = true;
                            return;
                        }
                    }
                }            
            }

            e.CanExecute = false;
        }    

        private void IsValidDataExists(object sender, CanExecuteRoutedEventArgs e)
        {
            if (lstSourceData != null
                && lstSourceData.Items.Count != 0)
            {
                // Enables "import all" when invalid data is allowed or at least one row is valid.
                if (AllowImportInvalidData
                    || lstSourceData.Items.Cast<EmployeeValidationInfo>().Any(x => x.IsValid))
                {
                    e.CanExecute = true;
                    return;
                }                
            }

            e.CanExecute = false;
        }        

        private void Command_Import(object _s, ExecutedRoutedEventArgs _e)
        {
            if (MessageBoxHelper.AskYesNo("Перенести выбранные записи?"))
            {
                if (AllowImportInvalidData)
                {
                    // Only the filter is passed here; ProcessImport turns it into a list before
                    // any dialog is shown.
                    ProcessImport(lstSourceData.Items.Cast<EmployeeValidationInfo>().Where(e => (e.IsChecked ?? false)));
                }
                else
                {
                    ProcessImport(lstSourceData.Items.Cast<EmployeeValidationInfo>().Where(e => (e.IsChecked ?? false) && e.IsValid));
                }
            }
        }

        private void Command_ImportAll(object _s, ExecutedRoutedEventArgs _e)
        {
            if (MessageBoxHelper.AskYesNo("Перенести все записи?"))
            {
                if (AllowImportInvalidData)
                {
                    ProcessImport(lstSourceData.Items.Cast<EmployeeValidationInfo>());
                }
                else
                {
                    ProcessImport(lstSourceData.Items.Cast<EmployeeValidationInfo>().Where(e => e.IsValid));
                }
            }
        }

        /// <summary>
        /// Перемещение данных в текущий список сотрудников
        /// </summary>
        void ProcessImport(IEnumerable<EmployeeValidationInfo> data)
        {
            var source = GetSelectedSource();

            // The list is built once so that later dialogs and changes to Employees do not affect
            // which records are processed.
            List<EmployeeValidationInfo> dataList = data.ToList();

            //NOTE: пользовательский выбор при добавлении существующих сотрудников
            List<Employee> selectedData = new List<Employee>();

            //NOTE: флаг "заменить всех"
            bool replaceAll = false;
            //NOTE: флаг "не трогать всех"
            bool ignoreAll = false;

            // First pass decides which records to take: after "yes to all" the duplicate check is
            // skipped, after "no to all" duplicates are skipped silently while new records are
            // still taken.
            foreach (var info in dataList)
            {
                Employee emp = info.Data;
                
                if (replaceAll)
                {
                    selectedData.Add(emp);
                    continue;
                }

                // Looks for a matching employee in the working list, not in the core list.
                var existed = Helper.FindSameEmployee(emp, _employees, true);

                if (existed == null)
                {
                    selectedData.Add(emp);
                }
                else
                {
                    if (ignoreAll)
                        continue;

                    switch (YesNoDialogWindow.Show(String.Format("Сотрудник {1} уже существует.{0}Заменить?",
                        Environment.NewLine, emp.FIO),
                        this,
                        YesNoAllCancel.Cancel))
                    {
                        case YesNoAllCancel.Yes:
                            selectedData.Add(emp);
                            break;
                        case YesNoAllCancel.YesToAll:
                            replaceAll = true;
                            selectedData.Add(emp);
                            break;
                        case YesNoAllCancel.NotToAll:
                            ignoreAll = true;
                            break;
                        // Cancel leaves at once, so nothing chosen so far is added: with 10
                        // records and Cancel at the fourth, Employees stays unchanged.
                        case YesNoAllCancel.Cancel:
                            return;
                        default:
                            break;
                    }
                }
            }

            // Second pass stamps each taken record with the user's organization and the current
            // time, then replaces any matching entry so the list keeps one entry per match.
            if (selectedData.Count != 0)
            {
                OrganizationInfo org = Core.Instance.UserSettings.GetOrganizationInfo();
                foreach (var emp in selectedData)
                {
                    emp.Organization = org;
                    emp.LastChange = DateTime.Now;
                    var existed = Helper.FindSameEmployee(emp, _employees, true);
                    if (existed != null)
                    {
                        // Each Remove and Add raises CollectionChanged and so sets _isChanged.
                        _employees.Remove(existed);
                    }
                    _employees.Add(emp);
                }                                
            }
        }

        private DataGridRow GetDataGridRowObject(DependencyObject value)
        {
            // Walks up from the element that received the input to its enclosing row; null when
            // the input came from outside any row.
            return VisualTreeHelperEx.GetParentOfType<DataGridRow>((value));
        }

        private IEnumerable<EmployeeValidationInfo> GetSelectedEmloyees()
        {
            return lstSourceData.SelectedItems.Cast<EmployeeValidationInfo>();
        }

        /// <summary>
        /// Изменен состав сотрудников
        /// </summary>
        private void Employees_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            _isChanged = true;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Boolean close = CheckClose();
            if (!close)
            {
                e.Cancel = true;
            }
        }

        private void View_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DependencyObject source = (DependencyObject)e.OriginalSource;
            DataGridRow row = GetDataGridRowObject(source);
            if (row == null)
            {
                return;
            }

            // Double-clicking a row flips its check mark, and marking the event handled stops
            // further processing of the click.
            EmployeeValidationInfo data = row.DataContext as EmployeeValidationInfo;

            data.IsChecked = !(data.IsChecked ?? false);

            e.Handled = true;
        }

        private void View_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete only unchecks the selected rows and removes no data; Space toggles them.
            switch (e.Key)
            {
                case Key.Space:
                case Key.Delete:
                    DependencyObject source = (DependencyObject)e.OriginalSource;
                    DataGridRow row = GetDataGridRowObject(source);
                    if (row == null)
                    {
                        return;
                    }

                    List<EmployeeValidationInfo> selectedData = GetSelectedEmloyees().ToList();

                    if (e.Key == Key.Delete)
                    {
                        foreach (EmployeeValidationInfo data in selectedData)
                        {
                            data.IsChecked = false;
                        }
                    }
                    else
                    {//Space
                        // The new state is the opposite of the first selected row's state and is
                        // applied to all: if the first is unchecked and the others checked, all
                        // become checked.
                        var isChecked = !(selectedData[0].IsChecked ?? false);

                        foreach (EmployeeValidationInfo data in selectedData)
                        {
                            data.IsChecked = isChecked;
                        }
                    }
                    e.Handled = true;
                    break;

                default: break;
            }
        }

        /// <summary>
        /// In WPF, setting DialogResult closes a modal window, and the value tells the caller
        /// whether the employee list changed.
        /// </summary>
        private void OnSave(object sender, RoutedEventArgs e)
        {
            if (_isChanged)
            {
                DialogResult = true;
            }
            else
            {
                DialogResult = false;
            }
        }

        /// <summary>
        /// Set by any change to the current Employees collection and cleared when a new collection
        /// is assigned.
        /// </summary>
        private Boolean _isChanged = false;
        /// <summary>
        /// Closing is allowed after a positive dialog result, when nothing changed, or when the
        /// user agrees to leave without saving.
        /// </summary>
        private Boolean CheckClose()
        {
            return DialogResult == true
                    || (!_isChanged || MessageBoxHelper.AskYesNo("Выйти без сохранения?"));
        }
    }
}
