/*
 * Imports employee data from a file the user chooses. A radio button picks one of three Scenarios
 * loaders (XML, Excel form, Excel table), the path comes from the text box or the browse dialog,
 * and Create runs the chosen loader. The loader returns a record count, and a negative value is
 * read as failure; only success closes the dialog with OK.
 */
namespace MedStaff
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using MedStaff.Import;
	using MedStaffBusiness;

	/// <summary>
	/// Создание внешнего источника данных: выбранный файл читается по одному из сценариев
	/// импорта и сохраняется в папке Import.
	/// </summary>
	public class Form_Source : Form
	{
		private RadioButton rb_Xml;
		private RadioButton rb_ExcelForm;
		private RadioButton rb_ExcelTable;
		private Label label1;
		private TextBox txt_Path;
		private Button btn_Browse;
		private Button btn_Create;
		private Button btn_Cancel;
		private OpenFileDialog openFileDialog1;
		private readonly Scenarios _scenarios;

		public Form_Source(IMsDataAdapter adapter)
		{
			this.InitializeComponent();
			this._scenarios = new Scenarios(adapter);
		}

		private void InitializeComponent()
		{
			this.rb_Xml = new RadioButton();
			this.rb_ExcelForm = new RadioButton();
			this.rb_ExcelTable = new RadioButton();
			this.label1 = new Label();
			this.txt_Path = new TextBox();
			this.btn_Browse = new Button();
			this.btn_Create = new Button();
			this.btn_Cancel = new Button();
			this.openFileDialog1 = new OpenFileDialog();
			base.SuspendLayout();
			this.rb_Xml.AutoSize = true;
			this.rb_Xml.Checked = true;
			this.rb_Xml.Location = new Point(12, 12);
			this.rb_Xml.Name = "rb_Xml";
			this.rb_Xml.TabIndex = 0;
			this.rb_Xml.Text = "Файл XML (выгрузка сотрудников)";
			this.rb_ExcelForm.AutoSize = true;
			this.rb_ExcelForm.Location = new Point(12, 35);
			this.rb_ExcelForm.Name = "rb_ExcelForm";
			this.rb_ExcelForm.TabIndex = 1;
			this.rb_ExcelForm.Text = "Файл Excel (форма, данные с 10-й строки)";
			this.rb_ExcelTable.AutoSize = true;
			this.rb_ExcelTable.Location = new Point(12, 58);
			this.rb_ExcelTable.Name = "rb_ExcelTable";
			this.rb_ExcelTable.TabIndex = 2;
			this.rb_ExcelTable.Text = "Файл Excel (таблица с заголовками колонок)";
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 90);
			this.label1.Name = "label1";
			this.label1.TabIndex = 3;
			this.label1.Text = "Файл:";
			this.txt_Path.Location = new Point(55, 87);
			this.txt_Path.Name = "txt_Path";
			this.txt_Path.Size = new Size(300, 21);
			this.txt_Path.TabIndex = 4;
			this.btn_Browse.Location = new Point(360, 86);
			this.btn_Browse.Name = "btn_Browse";
			this.btn_Browse.Size = new Size(25, 23);
			this.btn_Browse.TabIndex = 5;
			this.btn_Browse.Text = "...";
			this.btn_Browse.UseVisualStyleBackColor = true;
			this.btn_Browse.Click += new EventHandler(this.btn_Browse_Click);
			this.btn_Create.Location = new Point(229, 122);
			this.btn_Create.Name = "btn_Create";
			this.btn_Create.Size = new Size(75, 23);
			this.btn_Create.TabIndex = 6;
			this.btn_Create.Text = "Создать";
			this.btn_Create.UseVisualStyleBackColor = true;
			this.btn_Create.Click += new EventHandler(this.btn_Create_Click);
			this.btn_Cancel.DialogResult = DialogResult.Cancel;
			this.btn_Cancel.Location = new Point(310, 122);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new Size(75, 23);
			this.btn_Cancel.TabIndex = 7;
			this.btn_Cancel.Text = "Отмена";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.CancelButton = this.btn_Cancel;
			base.ClientSize = new Size(397, 157);
			base.Controls.Add(this.btn_Cancel);
			base.Controls.Add(this.btn_Create);
			base.Controls.Add(this.btn_Browse);
			base.Controls.Add(this.txt_Path);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.rb_ExcelTable);
			base.Controls.Add(this.rb_ExcelForm);
			base.Controls.Add(this.rb_Xml);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Form_Source";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Новый источник данных";
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private void btn_Browse_Click(object sender, EventArgs e)
		{
			// Both Excel options share the .xls filter. The filter only affects browsing, and a
			// typed path is passed on unchecked.
			this.openFileDialog1.Filter = this.rb_Xml.Checked ? "Файлы XML (*.xml)|*.xml" : "Файлы Excel (*.xls)|*.xls";
			if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				this.txt_Path.Text = this.openFileDialog1.FileName;
			}
		}

		private void btn_Create_Click(object sender, EventArgs e)
		{
			string path = this.txt_Path.Text.Trim();
			if (path.Length == 0)
			{
				MessageBox.Show("Выберите файл", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			int count;
			if (this.rb_Xml.Checked)
			{
				count = this._scenarios.LoadScenarioOne(path);
			}
			else if (this.rb_ExcelForm.Checked)
			{
				count = this._scenarios.LoadScenarioTwo(path);
			}
			else
			{
				count = this._scenarios.LoadScenarioThree(path);
			}
			// Zero counts as success and closes the form; only a negative count keeps it open.
			if (count < 0)
			{
				MessageBox.Show("Не удалось прочитать файл. Подробности - в журнале программы.", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			MessageBox.Show("Загружено записей: " + count, "Импорт данных", MessageBoxButtons.OK, MessageBoxIcon.Information);
			base.DialogResult = DialogResult.OK;
		}
	}
}
