/*
 * Dialog for editing an employee's six education lists. Each list is shown as a grid on its own
 * tab, with pick columns filled from the main window's dictionaries. The constructor replaces any
 * missing list with an empty one before the grids are built over those lists. OK commits grid
 * edits and checks required dictionary fields in four of the lists. Only when every check passes
 * does it stamp ChangeTime and expose the edited employee through FormData.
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
	/// Образование сотрудника: шесть списков. Правка идет над копией; FormData - результат.
	/// </summary>
	public class Form_Education : Form
	{
		private IContainer components;
		private TabControl tabControl1;
		private DataGridView grid_Diploma;
		private DataGridView grid_PostGraduate;
		private DataGridView grid_Sertificate;
		private DataGridView grid_SkillImprovement;
		private DataGridView grid_Retrainment;
		private DataGridView grid_Qualification;
		private Button btn_OK;
		private Button btn_Cancel;

		private Employee employee;

		public Form_Education(Employee emp)
		{
			this.employee = Utility.Duplicate(emp);
			// The lists are created before InitializeComponent because ListGrid.Page builds each
			// grid over these list objects.
			if (this.employee.EmployeeSpecialities == null)
			{
				this.employee.EmployeeSpecialities = new List<DiplomaEducation>();
			}
			if (this.employee.EmployeePostGraduateEducation == null)
			{
				this.employee.EmployeePostGraduateEducation = new List<PostGraduateEducation>();
			}
			if (this.employee.EmployeeSertificateEducation == null)
			{
				this.employee.EmployeeSertificateEducation = new List<SertificateEducation>();
			}
			if (this.employee.EmployeeSkillImprovement == null)
			{
				this.employee.EmployeeSkillImprovement = new List<SkillImprovement>();
			}
			if (this.employee.EmployeeRetrainment == null)
			{
				this.employee.EmployeeRetrainment = new List<Retrainment>();
			}
			if (this.employee.EmployeeQualification == null)
			{
				this.employee.EmployeeQualification = new List<Qualification>();
			}
			this.InitializeComponent();
			// This is set after InitializeComponent, which assigns a plain title, so the employee
			// name is not overwritten.
			this.Text = "Образование: " + emp.FIO;
		}

		/// <summary>
		/// Stays unset unless OK passes validation; callers should read it only after a
		/// DialogResult of OK.
		/// </summary>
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
			this.tabControl1.Size = new Size(760, 420);
			// Высшее и среднее образование
			this.grid_Diploma = ListGrid.Page<DiplomaEducation>(this.tabControl1, "grid_Diploma", "Образование", this.employee.EmployeeSpecialities);
			ListGrid.Pick<EducationType>(this.grid_Diploma, "Type", "Тип образования", main.EducationTypeList, false);
			ListGrid.Pick<EducationInstitution>(this.grid_Diploma, "GraduatedFrom", "Учебное заведение", main.EducationInstitutionList, true);
			ListGrid.Pick<Speciality>(this.grid_Diploma, "GraduationSpeciality", "Специальность", main.SpecialityList, true);
			ListGrid.Text(this.grid_Diploma, "GraduationDate", "Год окончания");
			ListGrid.Text(this.grid_Diploma, "DiplomaSerie", "Серия диплома");
			ListGrid.Text(this.grid_Diploma, "DiplomaNumber", "Номер диплома");
			// Послевузовское образование
			this.grid_PostGraduate = ListGrid.Page<PostGraduateEducation>(this.tabControl1, "grid_PostGraduate", "Послевузовское", this.employee.EmployeePostGraduateEducation);
			ListGrid.Pick<PostGraduationEducationType>(this.grid_PostGraduate, "Type", "Вид", main.PostGraduationEducationTypeList, false);
			ListGrid.Pick<EducationInstitution>(this.grid_PostGraduate, "BaseOrg", "Учреждение", main.EducationInstitutionList, true);
			ListGrid.Pick<SertificateSpeciality>(this.grid_PostGraduate, "PostGraduationSpeciality", "Специальность", main.SertificateSpecialityList, true);
			ListGrid.Pick<AcademicDegree>(this.grid_PostGraduate, "Degree", "Учёная степень", main.AcademicDegreeList, false);
			ListGrid.Text(this.grid_PostGraduate, "DateBegin", "Дата начала");
			ListGrid.Text(this.grid_PostGraduate, "DateEnd", "Дата окончания");
			ListGrid.Text(this.grid_PostGraduate, "DateDocum", "Дата документа");
			ListGrid.Text(this.grid_PostGraduate, "DiplomaSerie", "Серия");
			ListGrid.Text(this.grid_PostGraduate, "DiplomaNumber", "Номер");
			// Сертификаты
			this.grid_Sertificate = ListGrid.Page<SertificateEducation>(this.tabControl1, "grid_Sertificate", "Сертификаты", this.employee.EmployeeSertificateEducation);
			ListGrid.Pick<EducationInstitution>(this.grid_Sertificate, "IssueOrg", "Выдан", main.EducationInstitutionList, true);
			ListGrid.Pick<SertificateSpeciality>(this.grid_Sertificate, "EducationSpeciality", "Специальность", main.SertificateSpecialityList, true);
			ListGrid.Text(this.grid_Sertificate, "IssueDate", "Дата выдачи");
			ListGrid.Text(this.grid_Sertificate, "SertificateSerie", "Серия");
			ListGrid.Text(this.grid_Sertificate, "SertificateNumber", "Номер");
			// Повышение квалификации
			this.grid_SkillImprovement = ListGrid.Page<SkillImprovement>(this.tabControl1, "grid_SkillImprovement", "Повышение квалификации", this.employee.EmployeeSkillImprovement);
			ListGrid.Pick<EducationInstitution>(this.grid_SkillImprovement, "Organisation", "Учреждение", main.EducationInstitutionList, true);
			ListGrid.Pick<SertificateSpeciality>(this.grid_SkillImprovement, "EducationSpeciality", "Специальность", main.SertificateSpecialityList, true);
			ListGrid.Text(this.grid_SkillImprovement, "Cycle", "Цикл");
			ListGrid.Text(this.grid_SkillImprovement, "Hours", "Часов");
			ListGrid.Text(this.grid_SkillImprovement, "Year", "Год");
			ListGrid.Text(this.grid_SkillImprovement, "IssueDate", "Дата выдачи");
			ListGrid.Text(this.grid_SkillImprovement, "DiplomaSerie", "Серия");
			ListGrid.Text(this.grid_SkillImprovement, "DiplomaNumber", "Номер");
			// Профессиональная переподготовка
			this.grid_Retrainment = ListGrid.Page<Retrainment>(this.tabControl1, "grid_Retrainment", "Переподготовка", this.employee.EmployeeRetrainment);
			ListGrid.Pick<EducationInstitution>(this.grid_Retrainment, "Organisation", "Учреждение", main.EducationInstitutionList, true);
			ListGrid.Pick<SertificateSpeciality>(this.grid_Retrainment, "EducationSpeciality", "Специальность", main.SertificateSpecialityList, true);
			ListGrid.Text(this.grid_Retrainment, "Hours", "Часов");
			ListGrid.Text(this.grid_Retrainment, "TrainingDate", "Год");
			ListGrid.Text(this.grid_Retrainment, "DiplomaSerie", "Серия");
			ListGrid.Text(this.grid_Retrainment, "DiplomaNumber", "Номер");
			// Квалификационные категории
			this.grid_Qualification = ListGrid.Page<Qualification>(this.tabControl1, "grid_Qualification", "Категории", this.employee.EmployeeQualification);
			ListGrid.Pick<QualificationCategory>(this.grid_Qualification, "Category", "Категория", main.QualificationCategoryList, false);
			ListGrid.Pick<SertificateSpeciality>(this.grid_Qualification, "Speciality", "Специальность", main.SertificateSpecialityList, true);
			ListGrid.Text(this.grid_Qualification, "Year", "Год");
			this.btn_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btn_OK.Location = new Point(616, 442);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new Size(75, 23);
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
			this.btn_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btn_Cancel.DialogResult = DialogResult.Cancel;
			this.btn_Cancel.Location = new Point(697, 442);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new Size(75, 23);
			this.btn_Cancel.Text = "Отмена";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.CancelButton = this.btn_Cancel;
			base.ClientSize = new Size(784, 477);
			base.Controls.Add(this.tabControl1);
			base.Controls.Add(this.btn_OK);
			base.Controls.Add(this.btn_Cancel);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
			base.MinimizeBox = false;
			base.Name = "Form_Education";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Образование";
			base.ResumeLayout(false);
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			// Commits any cell still in edit mode so the checks below see current values; the
			// first control of each page is taken to be its grid.
			foreach (TabPage page in this.tabControl1.TabPages)
			{
				((DataGridView)page.Controls[0]).EndEdit();
			}
			// Поиск главного окна читает эти поля без проверки на пустое значение
			ErrorWriter err = new ErrorWriter();
			// Each diploma entry needs both a type and a speciality; certificate and
			// skill-improvement entries are not checked.
			foreach (DiplomaEducation diploma in this.employee.EmployeeSpecialities)
			{
				err.Write(Error.СпециальностьПоДипломуВОднойИзЗаписейНеУказанТипОбразования, diploma.Type != null);
				err.Write(Error.СпециальностьПоДипломуВОднойИзЗаписейНеУказанаСпециальность, diploma.GraduationSpeciality != null);
			}
			foreach (PostGraduateEducation post in this.employee.EmployeePostGraduateEducation)
			{
				err.Write(Error.ПослевузовскоеНеУказанаСпециальность, post.PostGraduationSpeciality != null);
			}
			foreach (Retrainment retrainment in this.employee.EmployeeRetrainment)
			{
				err.Write(Error.ПереподготовкаНеУказанаСпециальность, retrainment.EducationSpeciality != null);
			}
			foreach (Qualification qualification in this.employee.EmployeeQualification)
			{
				err.Write(Error.КвалификацияНеУказанаКатегория, qualification.Category != null);
			}
			// If any error was recorded, all messages are shown one per line and the method
			// returns with the dialog still open and FormData unset.
			if (err.list.Count > 0)
			{
				MessageBox.Show(string.Join("\r\n", new List<string>(err.ErrorsList()).ToArray()), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// ChangeTime is stamped only once the entries are accepted.
			this.employee.ChangeTime = DateTime.Now;
			this.FormData = this.employee;
			base.DialogResult = DialogResult.OK;
		}
	}
}
