/*
 * Backs a WPF analytics window with two report tabs: a staff list, filtered by a medical condition
 * and an option to hide non-current records, and a post-rate congruity report. Each tab builds its
 * rows through its report builder singleton and keeps the list in a field; the same list feeds the
 * on-screen grid, the Excel export and the print document, so export and print always reflect the
 * last refresh. Grids come from application resources, and slow print builds run behind a busy
 * indicator that is pumped to the screen through the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using ARMCore;
using ARMCore.UI;
using ARMCore.UI.Controls;
using MedStaff.ARM.Domain;
using MedStaff.ARM.Reporting;
using Microsoft.Win32;
using ServiceCore.Excel.Spreadsheet;

namespace MedStaff.ARM.UI
{
    /// <summary>
    /// Окно аналитики
    /// </summary>
    public partial class AnalyticsWindow : Window
    {
        /// <summary>
        /// Last built staff list; replaced on every refresh and read by export, preview and print.
        /// </summary>
        private List<EmpMCItem> _reportEmpMC;
        /// <summary>
        /// Last built congruity report; set only when the congruity tab loads.
        /// </summary>
        private List<StaffCongruityItem> _reportStaffCongruity;
        
        /// <summary>
        /// Конструктор класса
        /// </summary>
        public AnalyticsWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Окно инициализируется
        /// </summary>
        private void Window_Initialized(object sender, EventArgs e)
        {
            // Загружаем размер и положение окна 
            ConfigurationHelper.LoadWindowLocation(this);
        }

        #region Busy

        /// <summary>
        /// Обеспечивает обработку сообщений Windows, скопившихся в очереди, позволяя программе вместе с обработкой команд выполнять и другие свои функции.
        /// </summary>
        private void DoEvents()
        {
            // Invoking an empty action at Background priority from the UI thread waits until
            // higher-priority pending dispatcher work, such as layout and rendering, has run, so
            // changes made just before become visible.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
        }
        
        /// <summary>
        /// Начать обработку
        /// </summary>
        /// <param name="content">Строка, которая выводится пользователю в период выполнения обработки</param>
        private void BeginBusy(string content = "Идет формирование отчета...")
        {
            // Text is set before the flag so the indicator shows the right message when it
            // appears.
            busy.BusyContent = content;
            busy.IsBusy = true;
            // Pumped here so the indicator is drawn before the caller starts a long, blocking
            // build.
            DoEvents();
        }

        /// <summary>
        /// Закончить обработку
        /// </summary>
        private void EndBusy()
        {
            // Pumped again so the indicator disappears before a print or preview window opens.
            busy.IsBusy = false;
            DoEvents();
        }

        #endregion

        #region Экспорт в Excel

        /// <summary>
        /// Экспорт в Excel
        /// </summary>
        /// <param name="header">Заголовок</param>
        /// <param name="count">Количество элементов для экспорта</param>
        /// <param name="act">Метод экспорта в файл, принимает полный путь</param>
        private void ExportExcel(string header, int count, Action<string> act)
        {
            // The suggested name is the report header plus ".xls", and the first filter entry
            // offers Excel files.
            var dlg = new SaveFileDialog
            {
                FileName = $"{header}.xls",
                Filter = " Файлы Excel|*.xls| Все файлы|*.*"
            };
            // ShowDialog returns a nullable bool, so cancel and a closed dialog both end here with
            // nothing logged or written.
            if (dlg.ShowDialog() != true)
                return;
            var filename = dlg.FileName;
            try
            {
                // Выполняем экспорт в файл
                Core.Instance.Log("Экспорт аналитики '{0}' в файл '{1}'...", header, filename);
                // The callback writes the whole file; any exception it throws skips the success
                // message and goes to the catch block.
                act(filename);

                // Сообщим пользователю о корректном завершении операции
                var s = $"{Helper.WordForm(count, "Экспортировано", "Экспортирована", "Экспортированы")} {count} {Helper.WordForm(count, "записей", "запись", "записи")} аналитики '{header}'";
                // The message form is picked by count through Helper.WordForm, so one record and
                // many records get different Russian endings.
                Core.Instance.Log(s);
                MessageBoxHelper.ShowMessage(s, null);
            }
            catch (Exception exc)
            {
                // The error is logged twice, once as text with header and path and once as the
                // exception object, then shown to the user.
                var s = $"Ошибка экспорта аналитики '{header}' в файл '{filename}': {exc.Message}";
                Core.Instance.Log(s);
                Core.Instance.Log(exc);
                MessageBoxHelper.ShowError(s);
            }
        }
        #endregion

        #region Методы обработки события "Список сотрудников"

        /// <summary>
        /// Действие "Обновить Список сотрудников"
        /// </summary>
        private void EmpMC_Refresh(object sender, RoutedEventArgs e)
        {
            // Подготавливаем пустой отчет
            var grid = Application.Current.TryFindResource("EmpMCPattern") as DataGrid;
            // Without the template the method stops and the previous report and grid stay in
            // place.
            if (grid == null)
            {
                MessageBoxHelper.ShowError($"Системе не удается найти шаблон для отчета '{"Список сотрудников"}'");
                return;
            }

            // Заполняем отчет
            _reportEmpMC = EmpMCReportBuilder.Instance.MakeReport(empMCCondition.Value as MedicalCondition, empMCHideNonActual.IsChecked == true);
            // The list is bound through DataContext; the template's columns decide what is shown.
            grid.DataContext = _reportEmpMC;
            // Setting Child swaps the new grid into the tab's container.
            empMCData.Child = grid;
            DoEvents();
        }
        /// <summary>
        /// Действие "Сброс Список сотрудников"
        /// </summary>
        private void EmpMC_Reset(object sender, RoutedEventArgs e)
        {
            // Filters are cleared first so the refresh below builds the unfiltered report.
            empMCCondition.Value       = null;
            empMCHideNonActual.IsChecked     = false;

            // Reuses the refresh path so a reset also rebuilds the list and rebinds the grid.
            EmpMC_Refresh(sender, e);
        }
        /// <summary>
        /// Окно Список сотрудников открывается
        /// </summary>
        private void EmpMC_Loaded(object sender, RoutedEventArgs e)
        {
            // The tab builds its report as soon as it loads, so export and print have a list to
            // work on.
            EmpMC_Refresh(sender, e);
        }


        /// <summary>
        /// Действие "Экспорт в Excel Список сотрудников" 
        /// </summary>
        private void EmpMC_ExportExcel(object sender, RoutedEventArgs e)
        {
            // The count passed here is only used for the success message, not to limit the rows
            // written.
            ExportExcel("Список сотрудников", _reportEmpMC.Count, filename =>
            {
                // Подготавливаем Excel
                var intType = typeof (int);
                var stringType = typeof (string);
                // Rows are written in list order, one per item, with cells in the order the sheet
                // columns expect.
                var helper = new XmlExcelHelper();
                
                // Создаем новую книгу
                var book = helper.BeginBook();

                // Создаем первый лист 
                var sheet = helper.BeginSheet<EmpMCItem>();

                // В него загоняем даннные
                var i = 0;
                foreach (var item in _reportEmpMC)
                {
                    var row = sheet.NewRow();
                    // Row number starts at 1 because i is pre-incremented: the first item gets
                    // "1", the third "3".
                    row.Cells.Add(new XmlExcelCell(intType, (++i).ToString()));
                    row.Cells.Add(new XmlExcelCell(stringType, item.FIO));
                    row.Cells.Add(new XmlExcelCell(stringType, item.Birthdate));
                    row.Cells.Add(new XmlExcelCell(intType, item.Age.ToString()));
                    row.Cells.Add(new XmlExcelCell(stringType, item.Post));
                    row.Cells.Add(new XmlExcelCell(stringType, item.VUZ));
                    row.Cells.Add(new XmlExcelCell(stringType, item.DiplomaEducation));
                    row.Cells.Add(new XmlExcelCell(stringType, item.Qualification));
                    row.Cells.Add(new XmlExcelCell(stringType, item.SertificateEducation));
                    row.Cells.Add(new XmlExcelCell(stringType, item.SkillImprovement));
                    row.Cells.Add(new XmlExcelCell(stringType, item.DateBegin));
                }

                // Сохраняем файл
                book.Save(filename);
            });
        }
        /// <summary>
        /// Действие "Просмотр Список сотрудников" 
        /// </summary>
        private void EmpMC_Preview(object sender, RoutedEventArgs e)
        {
            // The busy indicator is shown and pumped before the report build is queued.
            BeginBusy();
            // The build runs synchronously inside this Invoke at Background priority, after the
            // indicator has rendered; the handler returns only when the window is shown.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                var reportDoc = EmpMCReportBuilder.Instance.MakePrintReport(_reportEmpMC);
                // Busy ends before the window opens so the indicator is not left over the window
                // while the user views it.
                EndBusy();
                PrintWindow.Show(reportDoc, "Список сотрудников");
            }));
        }
        /// <summary>
        /// Действие "Печать Список сотрудников" 
        /// </summary>
        private void EmpMC_Print(object sender, RoutedEventArgs e)
        {
             BeginBusy();
            // Same pattern as preview, ending in a print call instead of a view window.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                var reportDoc = EmpMCReportBuilder.Instance.MakePrintReport(_reportEmpMC);
                EndBusy();
                PrintWindow.Print(reportDoc, "Список сотрудников");
            }));
        }
        #endregion

        #region Действия по обработке события "Соответствие должностных ставок"

        /// <summary>
        /// Окно Соответствие должностных ставок открывается
        /// </summary>
        private void Staff_Loaded(object sender, RoutedEventArgs e)
        {
            // Подготавливаем пустой отчет
            var grid = Application.Current.TryFindResource("StaffCongruityPattern") as DataGrid;
            // The congruity report is built only here, on load, and there is no separate refresh
            // for it.
            if (grid == null)
            {
                MessageBoxHelper.ShowError($"Системе не удается найти шаблон для отчета '{"Соответствие должностных ставок"}'");
                return;
            }

            // Заполняем отчет
            _reportStaffCongruity = StaffCongruityReportBuilder.Instance.MakeReport();
            // The grid is bound to the same list that export and print later read.
            grid.DataContext = _reportStaffCongruity;
            scData.Child = grid;
            DoEvents();
        }


        /// <summary>
        /// Действие "Экспорт в Excel Соответствие должностных ставок" 
        /// </summary>
        private void Staff_ExportExcel(object sender, RoutedEventArgs e)
        {
            // Wages are written as double cells and rows for failed posts are highlighted in the
            // exported sheet.
            ExportExcel("Соответствие должностных ставок", _reportStaffCongruity.Count, filename =>
            {
                // Подготавливаем Excel
                var intType = typeof (int);
                var stringType = typeof (string);
                var floatType = typeof (double);
                var helper = new XmlExcelHelper();
                
                // Создаем новую книгу
                var book = helper.BeginBook();

                // Создадим стиль для ячейки "Провал"
                var failedSellStyle = XmlExcelStyle.CreateDefaultCellStyle("Default", "Normal");
                // The fixed ID is what each highlighted cell refers to through StyleID.
                failedSellStyle.ID = "sFailed";
                failedSellStyle.Name = "Failed";
                failedSellStyle.Font.Color = new ServiceCore.Excel.Color("Red");
                failedSellStyle.Font.Bold = true;
                // The style is added to the book so the cells' StyleID has a matching style entry
                // when the file is saved.
                book.Styles.Add(failedSellStyle);

                // Создаем первый лист 
                var sheet = helper.BeginSheet<StaffCongruityItem>();

                // В него загоняем даннные
                var i = 0;
                foreach (var item in _reportStaffCongruity)
                {
                    var row = sheet.NewRow();
                    // Numbering matches the staff export: the first row is 1.
                    row.Cells.Add(new XmlExcelCell(intType, (++i).ToString()));
                    row.Cells.Add(new XmlExcelCell(stringType, item.Post.Name));
                    row.Cells.Add(new XmlExcelCell(stringType, item.PostName));
                    // Invariant culture with "0.00" keeps a dot decimal separator whatever the
                    // system locale, so 1234.5 is written as "1234.50".
                    row.Cells.Add(new XmlExcelCell(floatType, item.TotalWage.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)));
                    // The highlight check comes after all five cells are added, so ForEach styles
                    // the whole row; cells added after it would stay plain.
                    row.Cells.Add(new XmlExcelCell(floatType, item.ActualWage.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)));
                    // Если факт есть провал, то выделим его
                    if (item.IsFailed)
                        row.Cells.ForEach(x => { x.StyleID = failedSellStyle.ID; });
                }

                // Сохраняем файл
                book.Save(filename);
            });
        }
        /// <summary>
        /// Действие "Просмотр Соответствие должностных ставок" 
        /// </summary>
        private void Staff_Preview(object sender, RoutedEventArgs e)
        {
            // Indicator first, then the print document is built at Background priority, as in the
            // staff list handlers.
            BeginBusy();
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                var reportDoc = StaffCongruityReportBuilder.Instance.MakePrintReport(_reportStaffCongruity);
                // Busy is cleared before the preview window appears.
                EndBusy();
                PrintWindow.Show(reportDoc, "Соответствие должностных ставок");
            }));
        }
        /// <summary>
        /// Действие "Печать Соответствие должностных ставок" 
        /// </summary>
        private void Staff_Print(object sender, RoutedEventArgs e)
        {
            // Same busy and dispatcher order as the congruity preview, but the document is sent to
            // print.
            BeginBusy();
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                // Prints the last loaded congruity list, the same one the grid and export use.
                var reportDoc = StaffCongruityReportBuilder.Instance.MakePrintReport(_reportStaffCongruity);
                EndBusy();
                PrintWindow.Print(reportDoc, "Соответствие должностных ставок");
            }));
        }

        #endregion
    }
}
