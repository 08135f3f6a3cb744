/*
 * Shows a staff report as HTML in an embedded browser and exports the report rows to an Excel
 * file. Selecting the tree node, pressing Refresh or Clear, or picking medical conditions rebuilds
 * the report object. The rebuild fills an embedded HTML template and feeds it to the browser. The
 * refresh and condition handlers also copy the prepared rows into _employeeReport, and the
 * background export reads them from there. The export runs on a BackgroundWorker. Its outcome, an
 * exported count or an error, is reported back on completion.
 */
namespace MedStaff
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using MedStaff.Dictionaries;
    using MedStaff.Domain;
    using MedStaff.Logging;
    using MedStaffBusiness;

	public class Form_Analytics  : Form
	{
        #region Поля
        /// <summary>
        /// Данные по отчету
        /// </summary>
        List<EmployeeForReport> _employeeReport = null;
        StreamWriter sw;

        private System.IO.Stream ResourceStream;
        /// <summary>
        /// Holds the last built report, so printing is possible only after a report has been shown.
        /// </summary>
        private object report;
        Form1 form;
        #endregion

        #region Конструкторы
        public Form_Analytics()
		{
			InitializeComponent();
            Dock = DockStyle.Fill;

            // The node's Tag selects the report in treeView1_AfterSelect, where 1 builds the
            // employee list report.
            treeView1.Nodes.Add("Список сотрудников").Tag = 1;

		}
		#endregion

        #region Меню
        private void button12_Click(object sender, System.EventArgs e)
		{
			//печать отчета
			if (report != null)
				webBrowser1.ShowPrintDialog();
		}
		#endregion

        #region Список отчетов
        private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
            if (e.Node == null)
            {
                MessageBox.Show("Выберите отчет", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
			// Tag must hold an integer; tags other than 1 build nothing.
			int TagCheck = int.Parse(e.Node.Tag.ToString());
			switch (TagCheck)
			{
				case 1:
					BuildReportForm1(hideInactiveRecords.Checked);
					break;
			}
        }
        #endregion

        //Диалог для выбора условий медицинской помощи
        private void btn_usloviaMP_Click(object sender, System.EventArgs e)
        {
            TreeHelper.ShowList<MedicalCondition>("Условия медицинской помощи", SystemVariables.MainForm.MedicalConditionList, txt_usloviaMP);
            // Rebuilds with the newly chosen conditions before preparing data, because
            // BuildReportForm1 replaces form with a new instance.
            BuildReportForm1(hideInactiveRecords.Checked);

            form.PreapreReportData();
            // The export handlers read only this field, so it reflects the last Refresh or
            // condition change.
            _employeeReport = form.ExportEmployeeReport;
        }

        private void Refresh_Click(object sender, EventArgs e)
        {
            BuildReportForm1(hideInactiveRecords.Checked);

            form.PreapreReportData();
            _employeeReport = form.ExportEmployeeReport;
        }

        /// <summary>
        /// Записывает данные в Рабочую область браузера
        /// </summary>
        /// <param name="hideAllInactive">Не отражать в отчете уволившихся сотрудников</param>
        private void BuildReportForm1(bool hideAllInactive)
        {
            // A Tag on the conditions box selects the constructor that also filters by conditions;
            // Clear resets the Tag to null to drop that filter.
            if (txt_usloviaMP.Tag != null)
                form = new Form1(txt_usloviaMP.Tag, hideAllInactive, SystemVariables.MainForm.SpecialityList, SystemVariables.MainForm.SertificateSpecialityList);
            else
                form = new Form1(hideAllInactive, SystemVariables.MainForm.SpecialityList, SystemVariables.MainForm.SertificateSpecialityList);

            report = form;

            ResourceStream = typeof(Form_Analytics).Assembly.
                    GetManifestResourceStream("MedStaff.Templates.Form1.htm");

            MemoryStream ms = new MemoryStream();
            // Template and output both use code page 1251, so Cyrillic text keeps its bytes on its
            // way to the browser.
            sw = new StreamWriter(ms,Encoding.GetEncoding(1251));
            StreamReader sr = new StreamReader(ResourceStream, Encoding.GetEncoding(1251));
            string text;           
            while ((text = sr.ReadLine()) != null)
            {
                // Markers are replaced line by line, so each marker must sit whole on one line of
                // the template.
                if (text.IndexOf("<!--Title-->") != -1)
                    text = text.Replace("<!--Title-->", SystemVariables.MainForm.CurrentUser.UZ.Name);

                if (text.IndexOf("<!--Content-->") != -1)
                    text = text.Replace("<!--Content-->", form.AsString());
                sw.WriteLine(text);
            }
            // Flushing pushes the writer's buffer into the memory stream, and rewinding it lets
            // the browser read from the first byte; without both the page would load empty or cut
            // short.
            sw.Flush();
            ms.Position = 0;
            webBrowser1.DocumentStream = ms;
        }

        private void btn_clear_Click(object sender, EventArgs e)
        {
            txt_usloviaMP.Tag = null;
            txt_usloviaMP.Text = string.Empty;
            BuildReportForm1(hideInactiveRecords.Checked);
        }

        /// <summary>
        /// Экспорт отчетности в Excel
        /// </summary>
        private void btn_export_Click(object sender, EventArgs e)
        {
            //Обновляем данные
            Refresh_Click(sender, e);

            // Export starts only when the user confirms a file and the refreshed report has at
            // least one row.
            if (saveExcelfile.ShowDialog() == DialogResult.OK && _employeeReport!=null && _employeeReport.Count>0)
            {
                LightExportToExcel excel = new LightExportToExcel(saveExcelfile.FileName);                

                //Экспорт
                exporter.RunWorkerAsync(excel);
            }
        }

        private void exporter_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Application.UseWaitCursor = true;
            LightExportToExcel excel = (LightExportToExcel)e.Argument;
            try
            {
                // Runs on the worker thread; the returned count becomes e.Result, which the
                // completion handler shows as the number of exported records.
                e.Result = excel.Export<EmployeeForReport>(_employeeReport);
            }
            catch(Exception ex)
            {
                // Wrapping the exception does not stop the worker: it still finishes and hands the
                // exception to RunWorkerCompleted in e.Error.
                throw new ApplicationException("Ошибка экспорта",ex);
            }
        }

        private void exporter_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            //Завершение обработки
            if (e.Error != null)
            {
                // The error is logged, and its messages are collected into one text box for the
                // user.
                SystemLoggin.WriteException(e.Error);
                StringBuilder sb = new StringBuilder();
                SystemLoggin.ShowExceptionMessages(ref sb, e.Error);
                MessageBox.Show(sb.ToString(), "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                sb.Remove(0, sb.Length);
            }
            else
            {
                MessageBox.Show("Экспортировано " + e.Result + " записей", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Resets the wait cursor set in DoWork on both the success and the error path.
            Application.UseWaitCursor = false;
        }

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Panel panel2;
        private Panel panel_browser;
        private WebBrowser webBrowser1;
        private Panel panel_top;
        private TreeView treeView1;
        private SaveFileDialog saveExcelfile;
        private Button button12;
        private Button btn_usloviaMP;
        private Label label11;
        private TextBox txt_usloviaMP;
        private Button button1;
        private Button btn_clear;
        private Button btn_export;
        private CheckBox hideInactiveRecords;
        private System.ComponentModel.BackgroundWorker exporter;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.treeView1 = new TreeView();
            this.panel2 = new Panel();
            this.panel_browser = new Panel();
            this.webBrowser1 = new WebBrowser();
            this.panel_top = new Panel();
            this.hideInactiveRecords = new CheckBox();
            this.btn_export = new Button();
            this.btn_clear = new Button();
            this.button1 = new Button();
            this.btn_usloviaMP = new Button();
            this.label11 = new Label();
            this.txt_usloviaMP = new TextBox();
            this.button12 = new Button();
            this.saveExcelfile = new SaveFileDialog();
            this.exporter = new System.ComponentModel.BackgroundWorker();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel_browser.SuspendLayout();
            this.panel_top.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.treeView1);
            this.panel1.Dock = DockStyle.Left;
            this.panel1.Location = new Point(4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(0, 0, 10, 0);
            this.panel1.Size = new Size(150, 558);
            this.panel1.TabIndex = 0;
            // 
            // treeView1
            // 
            this.treeView1.BorderStyle = BorderStyle.None;
            this.treeView1.Dock = DockStyle.Left;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new Size(150, 558);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel_browser);
            this.panel2.Controls.Add(this.panel_top);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(154, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(634, 558);
            this.panel2.TabIndex = 1;
            // 
            // panel_browser
            // 
            this.panel_browser.Controls.Add(this.webBrowser1);
            this.panel_browser.Dock = DockStyle.Fill;
            this.panel_browser.Location = new Point(0, 80);
            this.panel_browser.Name = "panel_browser";
            this.panel_browser.Size = new Size(634, 478);
            this.panel_browser.TabIndex = 1;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.Location = new Point(0, 0);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(634, 478);
            this.webBrowser1.TabIndex = 0;
            // 
            // panel_top
            // 
            this.panel_top.BackColor = Color.FromArgb(196, 217, 176);
            this.panel_top.Controls.Add(this.hideInactiveRecords);
            this.panel_top.Controls.Add(this.btn_export);
            this.panel_top.Controls.Add(this.btn_clear);
            this.panel_top.Controls.Add(this.button1);
            this.panel_top.Controls.Add(this.btn_usloviaMP);
            this.panel_top.Controls.Add(this.label11);
            this.panel_top.Controls.Add(this.txt_usloviaMP);
            this.panel_top.Controls.Add(this.button12);
            this.panel_top.Dock = DockStyle.Top;
            this.panel_top.Location = new Point(0, 0);
            this.panel_top.Name = "panel_top";
            this.panel_top.Size = new Size(634, 80);
            this.panel_top.TabIndex = 0;
            // 
            // hideInactiveRecords
            // 
            this.hideInactiveRecords.AutoSize = true;
            this.hideInactiveRecords.Font = new Font("Tahoma", 9.75F);
            this.hideInactiveRecords.Location = new Point(7, 54);
            this.hideInactiveRecords.Name = "hideInactiveRecords";
            this.hideInactiveRecords.Size = new Size(207, 20);
            this.hideInactiveRecords.TabIndex = 62;
            this.hideInactiveRecords.Text = "Скрыть уволеных сотрудников";
            this.hideInactiveRecords.UseVisualStyleBackColor = true;
            // 
            // btn_export
            // 
            this.btn_export.ImageAlign = ContentAlignment.MiddleLeft;
            this.btn_export.Location = new Point(464, 24);
            this.btn_export.Name = "btn_export";
            this.btn_export.Size = new Size(96, 24);
            this.btn_export.TabIndex = 61;
            this.btn_export.Text = "Экспорт в Excel";
            this.btn_export.UseVisualStyleBackColor = true;
            this.btn_export.Click += new EventHandler(this.btn_export_Click);
            // 
            // btn_clear
            // 
            this.btn_clear.ImageAlign = ContentAlignment.MiddleLeft;
            this.btn_clear.Location = new Point(382, 24);
            this.btn_clear.Name = "btn_clear";
            this.btn_clear.Size = new Size(67, 24);
            this.btn_clear.TabIndex = 60;
            this.btn_clear.Text = "Очистить";
            this.btn_clear.UseVisualStyleBackColor = true;
            this.btn_clear.Click += new EventHandler(this.btn_clear_Click);
            // 
            // button1
            // 
            this.button1.ImageAlign = ContentAlignment.MiddleLeft;
            this.button1.Location = new Point(314, 24);
            this.button1.Name = "button1";
            this.button1.Size = new Size(67, 24);
            this.button1.TabIndex = 59;
            this.button1.Text = "Обновить";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.Refresh_Click);
            // 
            // btn_usloviaMP
            // 
            this.btn_usloviaMP.Font = new Font("Tahoma", 8.25F);
            this.btn_usloviaMP.ForeColor = SystemColors.ControlText;
            this.btn_usloviaMP.Location = new Point(280, 27);
            this.btn_usloviaMP.Name = "btn_usloviaMP";
            this.btn_usloviaMP.Size = new Size(28, 20);
            this.btn_usloviaMP.TabIndex = 58;
            this.btn_usloviaMP.Text = "...";
            this.btn_usloviaMP.UseVisualStyleBackColor = true;
            this.btn_usloviaMP.Click += new EventHandler(this.btn_usloviaMP_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.label11.ForeColor = SystemColors.ControlText;
            this.label11.Location = new Point(6, 8);
            this.label11.Name = "label11";
            this.label11.Size = new Size(78, 16);
            this.label11.TabIndex = 57;
            this.label11.Text = "Условия МП";
            // 
            // txt_usloviaMP
            // 
            this.txt_usloviaMP.BackColor = Color.White;
            this.txt_usloviaMP.BorderStyle = BorderStyle.None;
            this.txt_usloviaMP.Font = new Font("Tahoma", 9.75F);
            this.txt_usloviaMP.Location = new Point(6, 29);
            this.txt_usloviaMP.Name = "txt_usloviaMP";
            this.txt_usloviaMP.Size = new Size(268, 16);
            this.txt_usloviaMP.TabIndex = 56;
            // 
            // button12
            // 
            this.button12.ImageAlign = ContentAlignment.MiddleLeft;
            this.button12.Location = new Point(561, 24);
            this.button12.Name = "button12";
            this.button12.Size = new Size(67, 24);
            this.button12.TabIndex = 48;
            this.button12.Text = "Печать";
            this.button12.UseVisualStyleBackColor = true;
            this.button12.Click += new EventHandler(this.button12_Click);
            // 
            // saveExcelfile
            // 
            this.saveExcelfile.FileName = "Analytics";
            this.saveExcelfile.Filter = "Excel 2003 files (*.xls)|*.xls|All files (*.*)|*.*";
            // 
            // exporter
            // 
            this.exporter.DoWork += new System.ComponentModel.DoWorkEventHandler(this.exporter_DoWork);
            this.exporter.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.exporter_RunWorkerCompleted);
            // 
            // Form_Analytics
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(792, 566);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "Form_Analytics";
            this.Padding = new Padding(4);
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Отчетность";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel_browser.ResumeLayout(false);
            this.panel_top.ResumeLayout(false);
            this.panel_top.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
	}
}
