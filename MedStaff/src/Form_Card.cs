/*
 * Edits an employee's employment records in a grid built by ListGrid, whose drop-down columns are
 * filled from the main window's reference lists. The form works on the object returned by
 * Utility.Duplicate. Newly added rows get defaults through the binding source's ListChanged event.
 * On OK the form checks that every record has a position-occupation type before handing the object
 * out through FormData.
 */
namespace MedStaff
{
	using MedStaff.Dictionaries;
	using MedStaff.Domain;
	using MedStaff.Errors;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Личное дело: трудовые записи сотрудника. Правка идет над копией; FormData - результат.
	/// </summary>
	public class Form_Card : Form
	{
		private IContainer components;
		private TabControl tabControl1;
		private DataGridView grid_Records;
		private Button btn_OK;
		private Button btn_Cancel;

		private Employee employee;

		public Form_Card(Employee emp)
		{
			this.employee = Utility.Duplicate(emp);
			// A null record list is replaced with an empty one so the grid has a list to bind to
			// and rows can be added.
			if (this.employee.EmployeeRecords == null)
			{
				this.employee.EmployeeRecords = new List<CardRecord>();
			}
			this.InitializeComponent();
			this.Text = "Личное дело: " + emp.FIO;
		}

		public Employee FormData { get; private set; }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			Main main = SystemVariables.MainForm;
			this.components = new Container();
			this.tabControl1 = new TabControl();
			this.btn_OK = new Button();
			this.btn_Cancel = new Button();
			base.SuspendLayout();
			this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tabControl1.Location = new Point(12, 12);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Size = new Size(860, 420);
			this.grid_Records = ListGrid.Page<CardRecord>(this.tabControl1, "grid_Records", "Трудовые записи", this.employee.EmployeeRecords);
			((BindingSource)this.grid_Records.DataSource).ListChanged += new ListChangedEventHandler(this.Records_ListChanged);
			ListGrid.Text(this.grid_Records, "Organisation", "Организация");
			ListGrid.Pick<RecordTypeIn>(this.grid_Records, "TypeIn", "Тип записи", main.RecordTypeInList, false);
			ListGrid.Text(this.grid_Records, "OrderIn", "Приказ о приёме");
			ListGrid.Text(this.grid_Records, "DateBegin", "Дата начала");
			ListGrid.Pick<Subdivision>(this.grid_Records, "RecordSubdivision", "Подразделение", main.SubdivisionList, true);
			ListGrid.Text(this.grid_Records, "Unit", "Название подразделения");
			ListGrid.Pick<Post>(this.grid_Records, "RecordPost", "Должность", main.PostList, true);
			ListGrid.Pick<Position>(this.grid_Records, "RecrodPosition", "Вид должности", main.PositionList, false);
			ListGrid.Pick<PositionType>(this.grid_Records, "RecordPositionType", "Тип занятия должности", main.PositionTypeList, false);
			ListGrid.Pick<Regime>(this.grid_Records, "RecordRegime", "Режим работы", main.RegimeList, false);
			ListGrid.Pick<Military>(this.grid_Records, "RecordMilitary", "Отношение к военной службе", main.MilitaryList, false);
			ListGrid.Text(this.grid_Records, "Wage", "Ставка");
			ListGrid.Pick<MedicalCare>(this.grid_Records, "Care", "Вид медицинской помощи", main.MedicalCareList, false);
			ListGrid.Pick<MedicalCondition>(this.grid_Records, "Conditions", "Условия медицинской помощи", main.MedicalConditionList, false);
			ListGrid.Text(this.grid_Records, "Population", "Прикреплённое население");
			ListGrid.Text(this.grid_Records, "Duration", "Продолжительность");
			ListGrid.Pick<RecordTypeOut>(this.grid_Records, "TypeOut", "Тип записи об увольнении", main.RecordTypeOutList, false);
			ListGrid.Text(this.grid_Records, "OrderOut", "Приказ об увольнении");
			ListGrid.Text(this.grid_Records, "DateEnd", "Дата окончания");
			this.btn_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btn_OK.Location = new Point(716, 442);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new Size(75, 23);
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
			this.btn_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btn_Cancel.DialogResult = DialogResult.Cancel;
			this.btn_Cancel.Location = new Point(797, 442);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new Size(75, 23);
			this.btn_Cancel.Text = "Отмена";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.CancelButton = this.btn_Cancel;
			base.ClientSize = new Size(884, 477);
			base.Controls.Add(this.tabControl1);
			base.Controls.Add(this.btn_OK);
			base.Controls.Add(this.btn_Cancel);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
			base.MinimizeBox = false;
			base.Name = "Form_Card";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Личное дело";
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Новая запись получает организацию сотрудника
		/// </summary>
		private void Records_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemAdded)
			{
				CardRecord record = (CardRecord)((BindingSource)sender)[e.NewIndex];
				if (record.Organisation == null && this.employee.UZ != null)
				{
					record.Organisation = this.employee.UZ.Name;
				}
				record.SubdivisionList = SystemVariables.MainForm.SubdivisionList;
			}
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			// Commits the cell being edited so its value reaches the record before the check.
			this.grid_Records.EndEdit();
			// Главное окно читает тип занятия должности у каждой записи (Employee.Subdivision)
			ErrorWriter err = new ErrorWriter();
			foreach (CardRecord record in this.employee.EmployeeRecords)
			{
				// ErrorWriter keeps each code only once, so several records without a type produce
				// a single message.
				err.Write(Error.ВОднойИзТрудовыхЗаписейНеУказанТипЗанятияДолжности, record.RecordPositionType != null);
			}
			if (err.list.Count > 0)
			{
				MessageBox.Show(string.Join("\r\n", new List<string>(err.ErrorsList()).ToArray()), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			this.employee.ChangeTime = DateTime.Now;
			this.FormData = this.employee;
			base.DialogResult = DialogResult.OK;
		}
	}
}
