/*
 * Lets the user choose which employees to export and in what format, then runs the export on a
 * BackgroundWorker. Export_Click validates the period, picks the dialog filter, asks for a file
 * and remembers its folder in MainForm.ExportPath. It then builds the employee list and hands it
 * to XmlExport or ExcelExport. Those wrap the list in an ExportManager and start Worker.
 * Worker_DoWork stores the result of Export, and Worker_RunWorkerCompleted reports the count or
 * the logged error, then closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.IO;
using System.Windows.Forms;

using MedStaff.Domain;
using KladrSupport;
using MedStaffBusiness;

namespace MedStaff
{
    public partial class Form_Export : Form
    {
        public List<Employee> SearchResults;
        public List<Employee> FullList;
        public List<Employee> SelectedList;
        private readonly ExportManager _exportManager;

        /// <summary>
        /// The three lists are stored as given and are not copied. The dialog settings must come
        /// after InitializeComponent, which creates saveFileDialog1 and gives it the defaults
        /// "C:\\" and "file" that these lines replace.
        /// </summary>
        public Form_Export(List<Employee> search, List<Employee> full,List<Employee> sel)
        {
            SelectedList = sel;
            SearchResults = search;
            FullList = full;
            InitializeComponent();

            saveFileDialog1.InitialDirectory = SystemVariables.MainForm.ExportPath;
            saveFileDialog1.FileName = SystemVariables.GetFileNameForExport();

            toolTip1.SetToolTip(check_split, "Разбивает регистр на Xml файлы по 7Мб");
        }

        /// <summary>
        /// panel1 holds the period options and date pickers and starts disabled in the designer, so
        /// they can only be used while the "with parameters" option is checked.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio = (RadioButton)sender;
            if (radio.Checked)
            {
                panel1.Enabled = true;
            }
            else
            {
                panel1.Enabled = false;
            }
        }

        /// <summary>
        /// Export_Click reads dateTimePicker1.Enabled to tell whether a custom period is in use, so
        /// the pickers must be enabled exactly when this option is checked.
        /// </summary>
        private void radioButton5_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio = (RadioButton)sender;
            if (radio.Checked)
            {
                dateTimePicker1.Enabled = true;
                dateTimePicker2.Enabled = true;
            }
            else
            {
                dateTimePicker1.Enabled = false;
                dateTimePicker2.Enabled = false;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Returns at once, because the export itself runs on Worker. Export_Click checks
        /// Worker.IsBusy before calling this, since RunWorkerAsync throws if the worker is already
        /// running.
        /// </summary>
        private void XmlExport(List<Employee> employees, bool split, bool anonimyze, string path)
        {
            var subjectRfList = SystemVariables.MainForm.SubjectRfList;
            var classRazd1List = SystemVariables.MainForm.KladrClassificatorList;
            var exportContext = new ExportEmployeesXml(path, split, anonimyze); 
            var exportMan = new ExportManager(exportContext, subjectRfList, Program.Kladrdata, employees);
            Worker.RunWorkerAsync(exportMan);
        }

        private void ExcelExport(List<Employee> employees,string path)
        {
            var subjectRfList = SystemVariables.MainForm.SubjectRfList;
            var exportContext = new ExportExcel(path);
            var exportMan = new ExportManager(exportContext, subjectRfList, Program.Kladrdata, employees);
            Worker.RunWorkerAsync(exportMan); 
        }

        private void Form_Export_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)(Keys.Escape))
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Runs on the worker thread. The exception is rethrown rather than handled, so
        /// BackgroundWorker passes it to Worker_RunWorkerCompleted as e.Error. In that case
        /// e.Result is never set.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Application.UseWaitCursor = true;
            var man = (ExportManager)e.Argument;
            try
            {
                e.Result = man.Export();
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Ошибка экспорта",ex);
            }
        }

        /// <summary>
        /// The wait cursor is reset and the form is closed on both the error path and the success
        /// path. On success, e.Result is the value Export returned, which is shown as the record
        /// count.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logging.SystemLoggin.WriteException(e.Error);
                StringBuilder str = new StringBuilder();
                Logging.SystemLoggin.ShowExceptionMessages(ref str, e.Error);
                MessageBox.Show(str.ToString(), "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                str.Remove(0, str.Length);
            }
            else
            {
                MessageBox.Show("Экспортировано " + e.Result+ " записей", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            Application.UseWaitCursor = false;
            Close();
        }

        private void Export_Click(object sender, EventArgs e)
        {
            // Enabled reads false while the parent panel1 is disabled, so this check only applies
            // when both "with parameters" and "custom period" are chosen. For example, a start of
            // 12 Mar with an end of 10 Mar is rejected.
            if ((dateTimePicker1.Enabled) && (dateTimePicker1.Value.Date > dateTimePicker2.Value.Date))
            {
                MessageBox.Show("Неверно указан период", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // FilterIndex is 1-based, and it matches the order of the designer's Filter string: 1
            // is xml and 2 is xls.
            if (radioXmlFormat.Checked)                
            {
                saveFileDialog1.FilterIndex = 1;
            }
            else
            {
                saveFileDialog1.FilterIndex = 2;
            }
            if (Worker.IsBusy) return;
            if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
            // Only the folder is remembered for next time. The file name comes again from
            // SystemVariables.GetFileNameForExport in the constructor.
            var path = Path.GetDirectoryName(saveFileDialog1.FileName);
            SystemVariables.MainForm.ExportPath = path;
            // The top three radio buttons form one group, and the panel1 buttons form another
            // group in which one is always checked. When "with parameters" is chosen, neither of
            // the first two branches matches, so control reaches the panel1 checks below.
            if (radioExportSearchResults.Checked)
            {
                if (radioXmlFormat.Checked)
                {
                    XmlExport(SearchResults, check_split.Checked, check_anonym.Checked, saveFileDialog1.FileName);
                }
                else
                {
                    ExcelExport(SearchResults, saveFileDialog1.FileName);
                }
            }
            else if (radioExportSelected.Checked)
            {
                if (radioXmlFormat.Checked)
                {
                    XmlExport(SelectedList, check_split.Checked, check_anonym.Checked, saveFileDialog1.FileName);
                }
                else
                {
                    ExcelExport(SelectedList, saveFileDialog1.FileName);
                }
            }
            else if (radioParamAllRegistr.Checked)
            {
                if (radioXmlFormat.Checked)
                {
                    XmlExport(FullList, check_split.Checked, check_anonym.Checked, saveFileDialog1.FileName);
                }
                else
                {
                    ExcelExport(FullList, saveFileDialog1.FileName);
                }

            }
            else if (radioParamLastMonth.Checked)
            {
                List<Employee> listOfData = new List<Employee>();
                // This is the first day of the current calendar month at midnight, not a rolling
                // 30-day window. On 17 Mar it gives 1 Mar 00:00, so records changed from 1 Mar
                // onward are exported.
                DateTime minDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month,1);
                foreach (Employee data in FullList)
                {
                    if (data.ChangeTime >= minDate)
                    {
                        listOfData.Add(data);
                    }
                }
                if (radioXmlFormat.Checked)
                {
                    XmlExport(listOfData, check_split.Checked, check_anonym.Checked, saveFileDialog1.FileName);
                }
                else
                {
                    ExcelExport(listOfData, saveFileDialog1.FileName);
                }

            }
            else if (radioParamCustomPeriod.Checked)
            {
                List<Employee> listOfData = new List<Employee>();
                foreach (Employee data in FullList)
                {
                    // Both bounds are inclusive whole days. A picker's Value keeps its clock
                    // time, so only its date is used: if dateTimePicker2 reads 10 Mar 14:30, a
                    // record changed on 10 Mar at 16:00 is still included.
                    if ((data.ChangeTime >= dateTimePicker1.Value.Date) && (data.ChangeTime < dateTimePicker2.Value.Date.AddDays(1)))
                    {
                        listOfData.Add(data);
                    }
                }
                if (radioXmlFormat.Checked)
                {
                    XmlExport(listOfData, check_split.Checked, check_anonym.Checked, saveFileDialog1.FileName);
                }
                else
                {
                    ExcelExport(listOfData, saveFileDialog1.FileName);
                }

            }
        }
    }
}
