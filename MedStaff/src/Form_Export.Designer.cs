namespace MedStaff
{
    partial class Form_Export
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton radioExportSearchResults;
        private System.Windows.Forms.RadioButton radioExportWithParams;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioParamAllRegistr;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioParamCustomPeriod;
        private System.Windows.Forms.RadioButton radioParamLastMonth;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Export;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton radioExcellFormat;
        private System.Windows.Forms.RadioButton radioXmlFormat;
        private System.Windows.Forms.RadioButton radioExportSelected;
        private System.Windows.Forms.CheckBox check_split;
        private System.Windows.Forms.CheckBox check_anonym;
        private System.ComponentModel.BackgroundWorker Worker;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radioExportSearchResults = new System.Windows.Forms.RadioButton();
            this.radioExportWithParams = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.radioParamCustomPeriod = new System.Windows.Forms.RadioButton();
            this.radioParamLastMonth = new System.Windows.Forms.RadioButton();
            this.radioParamAllRegistr = new System.Windows.Forms.RadioButton();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Export = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.panel2 = new System.Windows.Forms.Panel();
            this.check_split = new System.Windows.Forms.CheckBox();
            this.radioExcellFormat = new System.Windows.Forms.RadioButton();
            this.radioXmlFormat = new System.Windows.Forms.RadioButton();
            this.radioExportSelected = new System.Windows.Forms.RadioButton();
            this.check_anonym = new System.Windows.Forms.CheckBox();
            this.Worker = new System.ComponentModel.BackgroundWorker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioExportSearchResults
            // 
            this.radioExportSearchResults.AutoSize = true;
            this.radioExportSearchResults.Checked = true;
            this.radioExportSearchResults.Font = new System.Drawing.Font("Tahoma", 9F);
            this.radioExportSearchResults.Location = new System.Drawing.Point(13, 13);
            this.radioExportSearchResults.Name = "radioExportSearchResults";
            this.radioExportSearchResults.Size = new System.Drawing.Size(227, 18);
            this.radioExportSearchResults.TabIndex = 0;
            this.radioExportSearchResults.TabStop = true;
            this.radioExportSearchResults.Text = "Экспортировать результаты поиска";
            this.radioExportSearchResults.UseVisualStyleBackColor = true;
            // 
            // radioExportWithParams
            // 
            this.radioExportWithParams.AutoSize = true;
            this.radioExportWithParams.Font = new System.Drawing.Font("Tahoma", 9F);
            this.radioExportWithParams.Location = new System.Drawing.Point(12, 61);
            this.radioExportWithParams.Name = "radioExportWithParams";
            this.radioExportWithParams.Size = new System.Drawing.Size(205, 18);
            this.radioExportWithParams.TabIndex = 1;
            this.radioExportWithParams.Text = "Экспортировать с параметрами";
            this.radioExportWithParams.UseVisualStyleBackColor = true;
            this.radioExportWithParams.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.dateTimePicker2);
            this.panel1.Controls.Add(this.dateTimePicker1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.radioParamCustomPeriod);
            this.panel1.Controls.Add(this.radioParamLastMonth);
            this.panel1.Controls.Add(this.radioParamAllRegistr);
            this.panel1.Enabled = false;
            this.panel1.Location = new System.Drawing.Point(13, 81);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(17, 3, 17, 3);
            this.panel1.Size = new System.Drawing.Size(267, 134);
            this.panel1.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label2.Location = new System.Drawing.Point(54, 106);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "По:";
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CalendarFont = new System.Drawing.Font("Tahoma", 8.25F);
            this.dateTimePicker2.Enabled = false;
            this.dateTimePicker2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dateTimePicker2.Location = new System.Drawing.Point(84, 103);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(121, 21);
            this.dateTimePicker2.TabIndex = 5;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CalendarFont = new System.Drawing.Font("Tahoma", 8.25F);
            this.dateTimePicker1.Enabled = false;
            this.dateTimePicker1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dateTimePicker1.Location = new System.Drawing.Point(84, 76);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(121, 21);
            this.dateTimePicker1.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label1.Location = new System.Drawing.Point(16, 79);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Начания с:";
            // 
            // radioParamCustomPeriod
            // 
            this.radioParamCustomPeriod.AutoSize = true;
            this.radioParamCustomPeriod.Font = new System.Drawing.Font("Tahoma", 9F);
            this.radioParamCustomPeriod.Location = new System.Drawing.Point(20, 52);
            this.radioParamCustomPeriod.Name = "radioParamCustomPeriod";
            this.radioParamCustomPeriod.Size = new System.Drawing.Size(153, 18);
            this.radioParamCustomPeriod.TabIndex = 2;
            this.radioParamCustomPeriod.Text = "Произвольный период";
            this.radioParamCustomPeriod.UseVisualStyleBackColor = true;
            this.radioParamCustomPeriod.CheckedChanged += new System.EventHandler(this.radioButton5_CheckedChanged);
            // 
            // radioParamLastMonth
            // 
            this.radioParamLastMonth.AutoSize = true;
            this.radioParamLastMonth.Font = new System.Drawing.Font("Tahoma", 9F);
            this.radioParamLastMonth.Location = new System.Drawing.Point(20, 29);
            this.radioParamLastMonth.Name = "radioParamLastMonth";
            this.radioParamLastMonth.Size = new System.Drawing.Size(142, 18);
            this.radioParamLastMonth.TabIndex = 1;
            this.radioParamLastMonth.Text = "За последний месяц";
            this.radioParamLastMonth.UseVisualStyleBackColor = true;
            // 
            // radioParamAllRegistr
            // 
            this.radioParamAllRegistr.AutoSize = true;
            this.radioParamAllRegistr.Checked = true;
            this.radioParamAllRegistr.Font = new System.Drawing.Font("Tahoma", 9F);
            this.radioParamAllRegistr.Location = new System.Drawing.Point(20, 6);
            this.radioParamAllRegistr.Name = "radioParamAllRegistr";
            this.radioParamAllRegistr.Size = new System.Drawing.Size(100, 18);
            this.radioParamAllRegistr.TabIndex = 0;
            this.radioParamAllRegistr.TabStop = true;
            this.radioParamAllRegistr.Text = "Весь регистр";
            this.radioParamAllRegistr.UseVisualStyleBackColor = true;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_Cancel.Location = new System.Drawing.Point(205, 271);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "Отмена";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.button1_Click);
            // 
            // btn_Export
            // 
            this.btn_Export.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_Export.Location = new System.Drawing.Point(124, 271);
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.Size = new System.Drawing.Size(75, 23);
            this.btn_Export.TabIndex = 4;
            this.btn_Export.Text = "Выгрузить";
            this.btn_Export.UseVisualStyleBackColor = true;
            this.btn_Export.Click += new System.EventHandler(this.Export_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "file";
            this.saveFileDialog1.Filter = "xml files |*.xml|Excel files|*.xls";
            this.saveFileDialog1.InitialDirectory = "C:\\";
            this.saveFileDialog1.RestoreDirectory = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.check_split);
            this.panel2.Controls.Add(this.radioExcellFormat);
            this.panel2.Controls.Add(this.radioXmlFormat);
            this.panel2.Location = new System.Drawing.Point(13, 221);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(267, 22);
            this.panel2.TabIndex = 5;
            // 
            // check_split
            // 
            this.check_split.AutoSize = true;
            this.check_split.Font = new System.Drawing.Font("Tahoma", 9F);
            this.check_split.Location = new System.Drawing.Point(197, 2);
            this.check_split.Name = "check_split";
            this.check_split.Size = new System.Drawing.Size(70, 18);
            this.check_split.TabIndex = 3;
            this.check_split.Text = "разбить";
            this.check_split.UseVisualStyleBackColor = true;
            // 
            // radioExcellFormat
            // 
            this.radioExcellFormat.AutoSize = true;
            this.radioExcellFormat.Font = new System.Drawing.Font("Tahoma", 9F);
            this.radioExcellFormat.Location = new System.Drawing.Point(49, 1);
            this.radioExcellFormat.Name = "radioExcellFormat";
            this.radioExcellFormat.Size = new System.Drawing.Size(38, 18);
            this.radioExcellFormat.TabIndex = 2;
            this.radioExcellFormat.Text = "xls";
            this.radioExcellFormat.UseVisualStyleBackColor = true;
            // 
            // radioXmlFormat
            // 
            this.radioXmlFormat.AutoSize = true;
            this.radioXmlFormat.Checked = true;
            this.radioXmlFormat.Font = new System.Drawing.Font("Tahoma", 9F);
            this.radioXmlFormat.Location = new System.Drawing.Point(0, 1);
            this.radioXmlFormat.Name = "radioXmlFormat";
            this.radioXmlFormat.Size = new System.Drawing.Size(43, 18);
            this.radioXmlFormat.TabIndex = 1;
            this.radioXmlFormat.TabStop = true;
            this.radioXmlFormat.Text = "xml";
            this.radioXmlFormat.UseVisualStyleBackColor = true;
            // 
            // radioExportSelected
            // 
            this.radioExportSelected.AutoSize = true;
            this.radioExportSelected.Font = new System.Drawing.Font("Tahoma", 9F);
            this.radioExportSelected.Location = new System.Drawing.Point(13, 37);
            this.radioExportSelected.Name = "radioExportSelected";
            this.radioExportSelected.Size = new System.Drawing.Size(96, 18);
            this.radioExportSelected.TabIndex = 6;
            this.radioExportSelected.Text = "Выделенное";
            this.radioExportSelected.UseVisualStyleBackColor = true;
            // 
            // check_anonym
            // 
            this.check_anonym.AutoSize = true;
            this.check_anonym.Location = new System.Drawing.Point(15, 247);
            this.check_anonym.Name = "check_anonym";
            this.check_anonym.Size = new System.Drawing.Size(224, 17);
            this.check_anonym.TabIndex = 7;
            this.check_anonym.Text = "Обезличить результат экспорта в XML";
            this.check_anonym.UseVisualStyleBackColor = true;
            // 
            // Worker
            // 
            this.Worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Worker_DoWork);
            this.Worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);
            // 
            // Form_Export
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(292, 299);
            this.Controls.Add(this.check_anonym);
            this.Controls.Add(this.radioExportSelected);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.btn_Export);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.radioExportWithParams);
            this.Controls.Add(this.radioExportSearchResults);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Export";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Экспорт регистра";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Form_Export_KeyPress);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        
    }
}
