/*
 * Edits the staff schedule held as a notifying collection of StaffEntry rows in a data grid, with
 * import from XML and export to XML or an Excel workbook. Any collection or item change sets a
 * shared dirty flag, which the closing handler checks before discarding edits. Saving runs form
 * validation, then a per-entry validator, then a duplicate check on subdivision type, subdivision
 * name and post. It closes with a true result only when all three pass. Import replaces the whole
 * collection through the Staff setter, and both exports share one save-dialog routine that reports
 * the number of exported rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using ARMCore;
using ARMCore.UI;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Valid;
using Microsoft.Win32;
using ServiceCore;
using ServiceCore.Excel.Spreadsheet;
using ServiceCore.Helpers;

namespace MedStaff.ARM.UI
{
    public partial class StaffListWindow : Window
    {
        /// <summary>
        /// True once the current collection or one of its items has changed since it was assigned.
        /// Cleared by the Staff setter and by a successful save.
        /// </summary>
        private bool _changed;
        private NotifyingObservableCollection<StaffEntry> _staff;
        public NotifyingObservableCollection<StaffEntry> Staff
        {
            get { return _staff; }
            set
            {
                if (_staff != null)
                {
                    _staff.CollectionChanged -= StaffData_CollectionChanged;
                }

                // A newly assigned collection counts as unchanged. Callers that load new data on
                // purpose must set _changed afterwards, as Import does.
                _staff = value;
                DataContext = value;
                _changed = false;

                // Both structural changes and edits to single items set the dirty flag through the
                // same handler.
                _staff.CollectionChanged += StaffData_CollectionChanged;
                _staff.ItemChanged += StaffData_CollectionChanged;
            }
        }

        public StaffListWindow()
        {
            InitializeComponent();
        }

        private void Window_Initialized(object sender, EventArgs _e)
        {
            ConfigurationHelper.LoadWindowLocation(this, null, false);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Only a changed schedule triggers the question. Answering No keeps the window open
            // with DialogResult set to false.
            if (_changed && !MessageBoxHelper.AskYesNo("Выйти без сохранения?"))
            {
                DialogResult = false;
                e.Cancel = true;
            }
        }

        private void OnSave(object sender, EventArgs e)
        {
            // The first pass is the form-level check. The loop below then finds the first entry
            // the domain validator rejects, selects it and scrolls it into view. It reruns the
            // form check so the error shows on that row, then stops the save.
            if (ValidationHelper.CheckValid(this))
            {
                Validator validator = Validator.Instance;
                foreach (StaffEntry error in _staff)
                {
                    if (!validator.IsValid(error))
                    {
                        datStaffEntry.Items.MoveCurrentTo(error);
                        datStaffEntry.ScrollIntoView(error);
                        ValidationHelper.CheckValid(this);
                        return;
                    }
                }
                bool flag = false;
                // This groups grid rows by the key (subdivision type ID, subdivision name, post
                // ID), storing the 1-based row numbers of each key. For example, if rows 2 and 5
                // share a key, their list becomes [2, 5] and flag is set. Rows missing a type or
                // post are not checked but still advance num, so the numbers match the row
                // headers.
                SmartHashtable<Tuple<long, string, long>, List<int>> smartHashtable = new SmartHashtable<Tuple<long, string, long>, List<int>>();
                int num = 1;
                foreach (StaffEntry staffEntry in (IEnumerable)datStaffEntry.Items)
                {
                    if (staffEntry.SubdivisionType != null && staffEntry.Post != null)
                    {
                        var key = Tuple.Create(staffEntry.SubdivisionType.ID, staffEntry.SubdivisionName, staffEntry.Post.ID);
                        List<int> list;
                        if (smartHashtable.TryGetValue(key, out list))
                        {
                            flag = true;
                            list.Add(num);
                        }
                        else
                        {
                            list = new List<int>();
                            list.Add(num);
                            smartHashtable.Add(key, list);
                        }
                    }
                    ++num;
                }
                if (flag)
                {
                    // Only groups with more than one row are listed, one line per group. For the
                    // example above the line reads "№2, №5".
                    MessageBoxHelper.ShowError(string.Format("В штатном расписании найдены дублирующиеся записи: {0}{1}", Environment.NewLine, string.Join(Environment.NewLine, smartHashtable.Values.Where(x => x.Count > 1).Select(x => string.Join(", ", x.Select(y => string.Format("№{0}", y)).ToArray())).ToArray())));
                    return;
                }
                // The flag is cleared before closing so that Window_Closing does not ask about
                // unsaved changes.
                _changed = false;
                DialogResult = true;
                Close();
            }
        }

        private void StaffData_CollectionChanged(object sender, EventArgs e)
        {
            _changed = true;
        }

        /// <summary>
        /// Adding a row shifts the positions of the rows after it, so every row container that
        /// exists is renumbered. ContainerFromIndex returns null for rows the grid has not
        /// generated. Those rows get their number from DataGrid_LoadingRow when they appear.
        /// </summary>
        private void StaffData_OnNewItem(object sender, RoutedEventArgs e)
        {
            ItemContainerGenerator itemContainerGenerator = datStaffEntry.ItemContainerGenerator;
            int count = datStaffEntry.Items.Count;
            for (int index = 0; index < count; ++index)
            {
                DataGridRow dataGridRow = itemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
                if (dataGridRow != null)
                {
                    dataGridRow.Header = (index + 1).ToString();
                }
            }
        }

        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based positions, which are the same numbers the duplicate message
            // uses.
            string num = (e.Row.GetIndex() + 1).ToString();
            e.Row.Header = num;
        }

        private void Import(object sender, RoutedEventArgs _e)
        {
            if (!MessageBoxHelper.AskYesNo("После импорта данных штатного расписания все существующие записи будут заменены.\r\nПродолжить?"))
            {
                return;
            }

            OpenFileDialog openFileDialog = new OpenFileDialog { Filter = " Файлы XML|*.xml| Все файлы|*.*", Multiselect = false };
            bool? nullable = openFileDialog.ShowDialog();
            // The method continues only when the dialog returned true. A false or null result
            // means the user cancelled.
            if (!(nullable.GetValueOrDefault() & nullable.HasValue))
            {
                return;
            }

            string fileName = openFileDialog.FileName;
            Core.Instance.Log("Импорт данных штатного раписания из файла '{0}'...", fileName);
            List<StaffEntry> staffEntrieList = null;
            Exception exception = null;
            try
            {
                // The current format is tried first with the DataContract serializer. A
                // SerializationException switches to the older XmlSerializer format, but only if
                // the file has a readable version header with no tool name. Any other failure, or
                // a failure in that fallback, is kept in exception and reported below.
                staffEntrieList = DCSerializerHelper.Deserialize<List<StaffEntry>>(fileName);
            }
            catch (SerializationException exc)
            {
                string version;
                string toolName;
                if (XmlSerializerHelper.TryReadXmlVersion(fileName, out version, out toolName) && toolName == null)
                {
                    try
                    {
                        staffEntrieList = XmlSerializerHelper.Deserialize<List<StaffEntry>>(fileName, "StaffEntry");
                        int count = staffEntrieList.Count;
                        // Before an older file is loaded, the user sees the entry count and the
                        // likely source: a third-party program when no version was read, otherwise
                        // the given version. Declining sets the list to null, so the import ends
                        // quietly.
                        if (!MessageBoxHelper.AskYesNo(string.Format("Внимание!\r\nДанный файл содержит {0} {1} штатного расписания, но является устаревшим.\r\nВероятный источник - {2}.\r\nПродолжить импорт?", count, Helper.WordForm(count, "записей", "запись", "записи"), version == null ? "программа стороннего разработчика" : string.Format("АРМ версии {0}", version)), icon: MessageBoxImage.Exclamation))
                        {
                            staffEntrieList = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        exception = ex;
                    }
                }
                else
                {
                    exception = exc;
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            if (exception != null)
            {
                string text = string.Format("Ошибка импорта штатного расписания из файла '{0}': {1}", fileName, exception.Message);
                Core.Instance.Log(text);
                Core.Instance.Log(exception);
                MessageBoxHelper.ShowError(text);
            }
            else
            {
                if (staffEntrieList == null)
                {
                    return;
                }
                // The Staff setter clears the dirty flag, so it is set again afterwards. The
                // imported data then still counts as unsaved until the user saves.
                Staff = new NotifyingObservableCollection<StaffEntry>(staffEntrieList);
                _changed = true;
            }
        }

        private string GetTodayDefaultFileName(string ext)
        {
            // The default name is the current short date with dots replaced by underscores,
            // followed by "_s" and the extension. A date shown as dd.MM.yyyy becomes
            // dd_MM_yyyy_s.xls for an Excel export.
            return string.Format("{0}_s.{1}", DateTime.Now.ToShortDateString().Replace('.', '_'), ext);
        }

        private void ExportUniversal(string filterName, string ext, Action<string> action)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                FileName = GetTodayDefaultFileName(ext),
                Filter = string.Format("{0}|*.{1}| Все файлы|*.*", " " + filterName.TrimStart(new char[0]), ext)
            };
            bool? nullable = saveFileDialog.ShowDialog();
            if (!(nullable.GetValueOrDefault() & nullable.HasValue))
            {
                return;
            }
            string fileName = saveFileDialog.FileName;
            try
            {
                Core.Instance.Log("Экспорт данных штатного расписания в файл '{0}'...", fileName);
                // The caller's writer gets the chosen path. Any exception it throws is logged with
                // its message and shown to the user. The success message counts the entries in
                // _staff.
                action(fileName);
                int count = _staff.Count;
                string str = string.Format("{0} {1} {2} штатного расписания", Helper.WordForm(count, "Экспортировано", "Экспортирована", "Экспортированы"), count, Helper.WordForm(count, "записей", "запись", "записи"));
                Core.Instance.Log(str);
                MessageBoxHelper.ShowMessage(str);
            }
            catch (Exception ex)
            {
                string text = string.Format("Ошибка экспорта штатного расписания в файл '{0}': {1}", fileName, ex.Message);
                Core.Instance.Log(text);
                Core.Instance.Log(ex);
                MessageBoxHelper.ShowError(text);
            }
        }

        private void ExportXML(object sender, RoutedEventArgs _e)
        {
            // This serializes the current collection together with the assembly version and the
            // strings "2.0" and "ARM".
            ExportUniversal("Файлы XML", "xml", filename => DCSerializerHelper.SerializeWithVersion(filename, _staff, AssemblyInfo.Version, "2.0", "ARM"));
        }

        private void ExportExcel(object sender, RoutedEventArgs _e)
        {
            ExportUniversal("Файлы Excel", "xls", filename =>
            {
                var stringType = typeof(string);
                var doubleType = typeof(double);
                // This maps each subdivision ID that some dictionary entry names as its parent to
                // that parent's object. The lookup is then used to walk up the hierarchy. If a
                // parent ID matches no entry, FirstOrDefault stores null, which ends the walk at
                // that point.
                SmartHashtable<long, Subdivision> hashSD = new SmartHashtable<long, Subdivision>();
                List<Subdivision> dictionary = Core.Instance.DictionaryManager.GetDictionary<Subdivision>();
                foreach (Subdivision subdivision in dictionary)
                {
                    long? parent = subdivision.Parent;
                    if (parent != null)
                    {
                        long parentID = subdivision.Parent.Value;
                        if (!hashSD.ContainsKey(parentID))
                            hashSD.Add(parentID, dictionary.FirstOrDefault(e => e.ID == parentID));
                    }
                }

                // This builds the full path of a subdivision by pushing names while it climbs to
                // the root. Stack.ToArray returns the last pushed item first, so the root comes
                // first. For "Ward" under "Surgery", which has no parent, the result is "Surgery /
                // Ward". A null item gives null.
                Func<Subdivision, String> getSDName = delegate(Subdivision item)
                {
                    if (item == null) return null;
                    Stack<string> hierarchy = new Stack<string>();
                    while (item != null)
                    {
                        hierarchy.Push(item.Name);
                        item = item.Parent == null ? null : hashSD[item.Parent.Value];
                    }
                    return string.Join(" / ", hierarchy.ToArray());
                };

                var excelDoc = new XmlExcelBook();
                var ws = excelDoc.AddSheet("Штатное расписание");

                //Styles
                var defaultStyle = XmlExcelStyle.CreateDefaultCellStyle("Default", "Normal");
                var headerStyle = XmlExcelStyle.CreateDefaultHeaderStyle("sHeader", "Header");
                excelDoc.Styles.Add(defaultStyle);
                excelDoc.Styles.Add(headerStyle);
                // Column names
                var row0 = ws.NewRow();
                row0.Cells.Add(new XmlExcelCell(stringType, "Тип подразделения", headerStyle.ID));
                row0.Cells.Add(new XmlExcelCell(stringType, "Название подразделения", headerStyle.ID));
                row0.Cells.Add(new XmlExcelCell(stringType, "Должность", headerStyle.ID));
                row0.Cells.Add(new XmlExcelCell(stringType, "Количество", headerStyle.ID));
                row0.Cells.Add(new XmlExcelCell(stringType, "Комментарий", headerStyle.ID));

                foreach (StaffEntry item in _staff)
                {
                    var itemRow = ws.NewRow();
                    itemRow.Cells.Add(new XmlExcelCell(stringType, getSDName(item.SubdivisionType)));
                    itemRow.Cells.Add(new XmlExcelCell(stringType, item.SubdivisionName));
                    itemRow.Cells.Add(new XmlExcelCell(stringType, item.Post.GetName()));
                    // The wage is written with two decimals and the invariant culture, so the
                    // decimal separator is always a dot; 1.5 becomes "1.50". The cell is typed as
                    // double.
                    itemRow.Cells.Add(new XmlExcelCell(doubleType, item.TotalWage.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)));
                    itemRow.Cells.Add(new XmlExcelCell(stringType, item.Comment));
                }

                excelDoc.Save(filename);
            });
        }
    }
}
