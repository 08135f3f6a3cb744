/*
 * Employee card dialog for personal data, the identity document, citizenship, marital status, and
 * two grids for addresses and awards. One constructor builds a new employee for the user's
 * organisation and region, the other edits an existing one; both then fill the controls from the
 * employee. On Load the address levels are filled from KLADR data, which needs SubjectRf to be set
 * by the caller first. OK validates SNILS, INN and the document numbers, then copies the control
 * values into the employee and returns it through FormData.
 */
namespace MedStaff
{
	using KladrSupport;
	using MedStaff.Dictionaries;
	using MedStaff.Domain;
	using MedStaff.Domain.Utils;
	using MedStaffBusiness;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Карточка сотрудника (анкетные данные). Правка идет над копией; FormData - результат.
	/// </summary>
	public class Form_Employee : Form
	{
		private IContainer components;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;
		private Label label7;
		private Label label8;
		private Label label9;
		private Label label10;
		private Label label11;
		private Label label12;
		private Label label13;
		private Label label14;
		private Label label15;
		private Label label16;
		private TextBox txt_Surname;
		private TextBox txt_Name;
		private TextBox txt_Patroname;
		private TextBox txt_TabelNumber;
		private DateTimePicker dtp_Birthdate;
		private DateTimePicker dtp_Deathdate;
		private ComboBox cmb_Sex;
		private TextBox txt_DocumentType;
		private Button btn_DocumentType;
		private TextBox txt_Serie;
		private TextBox txt_Number;
		private TextBox txt_Issued;
		private DateTimePicker dtp_IssueDate;
		private MaskedTextBox txt_SNILS;
		private TextBox txt_INN;
		private TextBox txt_Citizenship;
		private Button btn_Citizenship;
		private TextBox txt_Marriage;
		private Button btn_Marriage;
		private TextBox txt_Phone;
		private TabControl tabControl1;
		private DataGridView grid_Addresses;
		private DataGridView grid_Awards;
		private Button btn_OK;
		private Button btn_Cancel;

		private Employee employee;

		public Form_Employee(User user)
		{
			// A new card gets a fresh ID and takes UZ and Region from the user; every list starts
			// empty instead of null.
			Employee e = new Employee();
			e.ID = Guid.NewGuid();
			e.UZ = user.UZ;
			e.Region = user.Terr;
			e.Document = new DocumentEntity();
			e.Addresses = new List<AddressEntity>();
			e.EmployeeAwards = new List<Award>();
			e.EmployeeSkipPayment = new List<SkipPayment>();
			e.EmployeeRecords = new List<CardRecord>();
			e.EmployeeSpecialities = new List<DiplomaEducation>();
			e.EmployeePostGraduateEducation = new List<PostGraduateEducation>();
			e.EmployeeSertificateEducation = new List<SertificateEducation>();
			e.EmployeeSkillImprovement = new List<SkillImprovement>();
			e.EmployeeRetrainment = new List<Retrainment>();
			e.EmployeeQualification = new List<Qualification>();
			this.employee = e;
			this.InitializeComponent();
			this.Text = "Новая карточка сотрудника";
			this.FillControls();
		}

		public Form_Employee(Employee emp)
		{
			this.employee = Utility.Duplicate(emp);
			// Only the document and the two lists this form binds or writes are filled in; other
			// null lists are left as they are.
			if (this.employee.Document == null)
			{
				this.employee.Document = new DocumentEntity();
			}
			if (this.employee.Addresses == null)
			{
				this.employee.Addresses = new List<AddressEntity>();
			}
			if (this.employee.EmployeeAwards == null)
			{
				this.employee.EmployeeAwards = new List<Award>();
			}
			// The controls must exist before FillControls writes to them.
			this.InitializeComponent();
			this.FillControls();
		}

		/// <summary>
		/// Read in Form_Employee_Load and PickAddress, so it must be set after construction and
		/// before the form is shown.
		/// </summary>
		public List<KladrTerritory> SubjectRf { get; set; }

		/// <summary>
		/// Passed to KladrHelper each time an address is picked.
		/// </summary>
		public List<KladrClassificator> KladrClassificatorList { get; set; }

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
			this.components = new Container();
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.label5 = new Label();
			this.label6 = new Label();
			this.label7 = new Label();
			this.label8 = new Label();
			this.label9 = new Label();
			this.label10 = new Label();
			this.label11 = new Label();
			this.label12 = new Label();
			this.label13 = new Label();
			this.label14 = new Label();
			this.label15 = new Label();
			this.label16 = new Label();
			this.txt_Surname = new TextBox();
			this.txt_Name = new TextBox();
			this.txt_Patroname = new TextBox();
			this.txt_TabelNumber = new TextBox();
			this.dtp_Birthdate = new DateTimePicker();
			this.dtp_Deathdate = new DateTimePicker();
			this.cmb_Sex = new ComboBox();
			this.txt_DocumentType = new TextBox();
			this.btn_DocumentType = new Button();
			this.txt_Serie = new TextBox();
			this.txt_Number = new TextBox();
			this.txt_Issued = new TextBox();
			this.dtp_IssueDate = new DateTimePicker();
			this.txt_SNILS = new MaskedTextBox();
			this.txt_INN = new TextBox();
			this.txt_Citizenship = new TextBox();
			this.btn_Citizenship = new Button();
			this.txt_Marriage = new TextBox();
			this.btn_Marriage = new Button();
			this.txt_Phone = new TextBox();
			this.tabControl1 = new TabControl();
			this.btn_OK = new Button();
			this.btn_Cancel = new Button();
			base.SuspendLayout();
			// левая колонка
			this.SetLabel(this.label1, "Фамилия:", 12, 15);
			this.SetBox(this.txt_Surname, "txt_Surname", 130, 12, 220);
			this.SetLabel(this.label2, "Имя:", 12, 42);
			this.SetBox(this.txt_Name, "txt_Name", 130, 39, 220);
			this.SetLabel(this.label3, "Отчество:", 12, 69);
			this.SetBox(this.txt_Patroname, "txt_Patroname", 130, 66, 220);
			this.SetLabel(this.label4, "Табельный номер:", 12, 96);
			this.SetBox(this.txt_TabelNumber, "txt_TabelNumber", 130, 93, 120);
			this.SetLabel(this.label5, "Дата рождения:", 12, 123);
			this.SetDate(this.dtp_Birthdate, "dtp_Birthdate", 130, 120);
			this.SetLabel(this.label6, "Дата смерти:", 12, 150);
			this.SetDate(this.dtp_Deathdate, "dtp_Deathdate", 130, 147);
			this.SetLabel(this.label7, "Пол:", 12, 177);
			this.cmb_Sex.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmb_Sex.Items.AddRange(new object[] { "Мужской", "Женский" });
			this.cmb_Sex.Location = new Point(130, 174);
			this.cmb_Sex.Name = "cmb_Sex";
			this.cmb_Sex.Size = new Size(120, 21);
			this.SetLabel(this.label8, "СНИЛС:", 12, 204);
			this.txt_SNILS.Location = new Point(130, 201);
			this.txt_SNILS.Mask = "000-000-000-00";
			this.txt_SNILS.Name = "txt_SNILS";
			this.txt_SNILS.Size = new Size(120, 21);
			this.SetLabel(this.label9, "ИНН:", 12, 231);
			this.SetBox(this.txt_INN, "txt_INN", 130, 228, 120);
			// правая колонка
			this.SetLabel(this.label10, "Документ:", 370, 15);
			this.SetBox(this.txt_DocumentType, "txt_DocumentType", 480, 12, 240);
			this.txt_DocumentType.ReadOnly = true;
			this.SetPickButton(this.btn_DocumentType, "btn_DocumentType", 724, 11);
			this.btn_DocumentType.Click += delegate { TreeHelper.ShowList<DocumentType>("Тип документа", SystemVariables.MainForm.DocumentTypeList, this.txt_DocumentType); };
			this.SetLabel(this.label11, "Серия и номер:", 370, 42);
			this.SetBox(this.txt_Serie, "txt_Serie", 480, 39, 90);
			this.SetBox(this.txt_Number, "txt_Number", 576, 39, 144);
			this.SetLabel(this.label12, "Кем выдан:", 370, 69);
			this.SetBox(this.txt_Issued, "txt_Issued", 480, 66, 240);
			this.SetLabel(this.label13, "Дата выдачи:", 370, 96);
			this.SetDate(this.dtp_IssueDate, "dtp_IssueDate", 480, 93);
			this.SetLabel(this.label14, "Гражданство:", 370, 123);
			this.SetBox(this.txt_Citizenship, "txt_Citizenship", 480, 120, 240);
			this.txt_Citizenship.ReadOnly = true;
			this.SetPickButton(this.btn_Citizenship, "btn_Citizenship", 724, 119);
			this.btn_Citizenship.Click += delegate { TreeHelper.ShowList<Сitizenship>("Гражданство", SystemVariables.MainForm.СitizenshipList, this.txt_Citizenship); };
			this.SetLabel(this.label15, "Семейное положение:", 370, 150);
			this.SetBox(this.txt_Marriage, "txt_Marriage", 480, 147, 240);
			this.txt_Marriage.ReadOnly = true;
			this.SetPickButton(this.btn_Marriage, "btn_Marriage", 724, 146);
			this.btn_Marriage.Click += delegate { TreeHelper.ShowList<Marriage>("Семейное положение", SystemVariables.MainForm.MarriageList, this.txt_Marriage); };
			this.SetLabel(this.label16, "Телефон:", 370, 177);
			this.SetBox(this.txt_Phone, "txt_Phone", 480, 174, 240);
			// списки
			this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tabControl1.Location = new Point(12, 260);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Size = new Size(740, 300);
			this.grid_Addresses = ListGrid.Page<AddressEntity>(this.tabControl1, "grid_Addresses", "Адреса", this.employee.Addresses);
			ListGrid.Pick<RegistrationType>(this.grid_Addresses, "Registration", "Тип регистрации", SystemVariables.MainForm.RegistrationTypeList, false);
			ListGrid.Text(this.grid_Addresses, "RegistrationDate", "Дата регистрации");
			ListGrid.Pick(this.grid_Addresses, "TextAddress", "Адрес по КЛАДР", new Func<object, object>(this.PickAddress));
			ListGrid.Text(this.grid_Addresses, "PostIndex", "Индекс");
			ListGrid.Text(this.grid_Addresses, "Street", "Улица");
			ListGrid.Text(this.grid_Addresses, "House", "Дом");
			ListGrid.Text(this.grid_Addresses, "Housing", "Корпус");
			ListGrid.Text(this.grid_Addresses, "Building", "Строение");
			ListGrid.Text(this.grid_Addresses, "Apartment", "Квартира");
			this.grid_Awards = ListGrid.Page<Award>(this.tabControl1, "grid_Awards", "Награды", this.employee.EmployeeAwards);
			ListGrid.Text(this.grid_Awards, "Name", "Название");
			ListGrid.Text(this.grid_Awards, "Number", "Номер");
			ListGrid.Text(this.grid_Awards, "Issued", "Дата получения");
			// кнопки
			this.btn_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btn_OK.Location = new Point(596, 570);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new Size(75, 23);
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
			this.btn_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btn_Cancel.DialogResult = DialogResult.Cancel;
			this.btn_Cancel.Location = new Point(677, 570);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new Size(75, 23);
			this.btn_Cancel.Text = "Отмена";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.CancelButton = this.btn_Cancel;
			base.ClientSize = new Size(764, 605);
			base.Controls.AddRange(new Control[] {
				this.label1, this.txt_Surname, this.label2, this.txt_Name, this.label3, this.txt_Patroname,
				this.label4, this.txt_TabelNumber, this.label5, this.dtp_Birthdate, this.label6, this.dtp_Deathdate,
				this.label7, this.cmb_Sex, this.label8, this.txt_SNILS, this.label9, this.txt_INN,
				this.label10, this.txt_DocumentType, this.btn_DocumentType, this.label11, this.txt_Serie, this.txt_Number,
				this.label12, this.txt_Issued, this.label13, this.dtp_IssueDate, this.label14, this.txt_Citizenship,
				this.btn_Citizenship, this.label15, this.txt_Marriage, this.btn_Marriage, this.label16, this.txt_Phone,
				this.tabControl1, this.btn_OK, this.btn_Cancel });
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
			base.MinimizeBox = false;
			base.Name = "Form_Employee";
			base.Load += new EventHandler(this.Form_Employee_Load);
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Карточка сотрудника";
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private void SetLabel(Label label, string text, int x, int y)
		{
			label.AutoSize = true;
			label.Location = new Point(x, y);
			label.Text = text;
		}

		private void SetBox(TextBox box, string name, int x, int y, int width)
		{
			box.Location = new Point(x, y);
			box.Name = name;
			box.Size = new Size(width, 21);
		}

		private void SetDate(DateTimePicker date, string name, int x, int y)
		{
			date.Format = DateTimePickerFormat.Short;
			// The check box marks whether a date is set at all; GetDateValue reads an unchecked
			// picker back as null.
			date.ShowCheckBox = true;
			date.Checked = false;
			date.Location = new Point(x, y);
			date.Name = name;
			date.Size = new Size(120, 21);
		}

		private void SetPickButton(Button button, string name, int x, int y)
		{
			button.Location = new Point(x, y);
			button.Name = name;
			button.Size = new Size(28, 23);
			button.Text = "...";
			button.UseVisualStyleBackColor = true;
		}

		private static void SetDateValue(DateTimePicker date, DateTime? value)
		{
			// A null value only clears the check, so the picker keeps showing its previous date.
			if (value.HasValue)
			{
				date.Value = value.Value;
				date.Checked = true;
			}
			else
			{
				date.Checked = false;
			}
		}

		private static DateTime? GetDateValue(DateTimePicker date)
		{
			// Date drops the time part; for example, 05.03.1980 14:20 is returned as 05.03.1980
			// 00:00.
			return date.Checked ? (DateTime?)date.Value.Date : null;
		}

		/// <summary>
		/// Адрес, прочитанный из файла, хранит только код КЛАДР: уровни заполняются по нему, как при импорте и экспорте
		/// </summary>
		private void Form_Employee_Load(object sender, EventArgs e)
		{
			// Load fires when the form is first shown, after either constructor, so SubjectRf set
			// after construction is available here.
			new AddressManager(this.SubjectRf, null, Program.Kladrdata).FillAddress(new List<Employee> { this.employee });
		}

		private void FillControls()
		{
			AddressHelper helper = new AddressHelper();
			this.txt_Surname.Text = this.employee.Surname;
			this.txt_Name.Text = this.employee.Name;
			this.txt_Patroname.Text = this.employee.Patroname;
			this.txt_TabelNumber.Text = this.employee.TabelNumber;
			SetDateValue(this.dtp_Birthdate, this.employee.Birthdate);
			SetDateValue(this.dtp_Deathdate, this.employee.Deathdate);
			// Female selects the second item; any other value is shown as male, which is how
			// btn_OK_Click reads index 0 back.
			this.cmb_Sex.SelectedIndex = this.employee.Sex == SexEnum.Female ? 1 : 0;
			// The mask box gets an empty string instead of null.
			this.txt_SNILS.Text = this.employee.SNILS ?? string.Empty;
			this.txt_INN.Text = this.employee.INN;
			this.txt_Phone.Text = this.employee.Phone;
			// The read-only picker boxes are filled here, and btn_OK_Click later reads their Tag
			// back as the chosen dictionary object.
			helper.TextControlSetValue(this.txt_DocumentType, this.employee.Document.Type);
			this.txt_Serie.Text = this.employee.Document.Serie;
			this.txt_Number.Text = this.employee.Document.Number;
			this.txt_Issued.Text = this.employee.Document.Issued;
			SetDateValue(this.dtp_IssueDate, this.employee.Document.IssueDate);
			helper.TextControlSetValue(this.txt_Citizenship, this.employee.CitezenshipState);
			helper.TextControlSetValue(this.txt_Marriage, this.employee.MarriageState);
		}

		private static string NullIfEmpty(string text)
		{
			// Whitespace-only text becomes null; otherwise the text is trimmed, so "  Ivanov "
			// gives "Ivanov".
			return text.Trim().Length == 0 ? null : text.Trim();
		}

		/// <summary>
		/// Проверка СНИЛС и ИНН по правилам карточки; пустые поля допускаются
		/// </summary>
		private string CheckNumbers()
		{
			// A fully typed SNILS must pass the checksum; an empty one passes.
			if (this.txt_SNILS.MaskFull && !ControlSum.CheckSNILS(this.txt_SNILS.Text))
			{
				return "Неверная контрольная сумма в СНИЛС";
			}
			// With the dash literals removed, any remaining digits in an incomplete mask count as
			// a partly typed SNILS.
			if (this.txt_SNILS.MaskCompleted == false && this.txt_SNILS.Text.Replace("-", "").Trim().Length > 0)
			{
				return "Неверный формат СНИЛС";
			}
			string inn = this.txt_INN.Text.Trim();
			// INN is optional; when given it must be exactly 12 digits and then pass the personal
			// INN checksum.
			if (inn.Length > 0)
			{
				if (!System.Text.RegularExpressions.Regex.IsMatch(inn, "^([0-9]){12}$"))
				{
					return "Неверный формат ИНН";
				}
				if (!ControlSum.CheckINNPHYS(inn))
				{
					return "Неверная контрольная сумма ИНН";
				}
			}
			// Only the first error found is returned; null means every check passed, including the
			// document.
			return DocumentNumbersError((DocumentType)this.txt_DocumentType.Tag, this.txt_Serie.Text.Trim(), this.txt_Number.Text.Trim());
		}

		/// <summary>
		/// Серия и номер документа по формату его вида (MedStaff.Utils); виды без формата не проверяются
		/// </summary>
		private static string DocumentNumbersError(DocumentType type, string serie, string number)
		{
			// With no document type, or a type with no name, no format check is made.
			if (type == null || type.Name == null)
			{
				return null;
			}
			// Matching is a case-insensitive substring test, and the first matching branch
			// decides; for example, "Паспорт гражданина СССР" uses the USSR serie and number
			// formats.
			string name = type.Name.ToLower();
			try
			{
				if (name.Contains("паспорт гражданина ссср"))
				{
					Utils.PassportUSSRSerie.Parse(serie);
					Utils.PassportUSSRNumber.Parse(number);
				}
				else if (name.Contains("паспорт гражданина российской федерации") || name.Contains("паспорт гражданина рф"))
				{
					Utils.PassportRFSerie.Parse(serie);
					Utils.PassportRFNumber.Parse(number);
				}
				else if (name.Contains("военный билет"))
				{
					Utils.MilitarySerie.Parse(serie);
					Utils.MilitaryNumber.Parse(number);
				}
				else if (name.Contains("паспорт моряка"))
				{
					Utils.NavyPassportSerie.Parse(serie);
					Utils.NavyPassportNumber.Parse(number);
				}
				else if (name.Contains("иностранного гражданина"))
				{
					Utils.ForeignPassportSerie.Parse(serie);
					Utils.ForeignPassportNumber.Parse(number);
				}
			}
			catch (ArgumentException ex)
			{
				// A Parse failure on the serie or number returns its message for the error box;
				// other exception types are not caught here.
				return ex.Message;
			}
			return null;
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			// Commits pending cell edits into the bound lists before the employee is returned.
			this.grid_Addresses.EndEdit();
			this.grid_Awards.EndEdit();
			// Validation runs before any field is copied, so a rejected OK leaves the working
			// employee unchanged and the dialog open.
			string error = this.CheckNumbers();
			if (error != null)
			{
				MessageBox.Show(error, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			Employee e2 = this.employee;
			e2.Surname = NullIfEmpty(this.txt_Surname.Text);
			e2.Name = NullIfEmpty(this.txt_Name.Text);
			e2.Patroname = NullIfEmpty(this.txt_Patroname.Text);
			e2.TabelNumber = NullIfEmpty(this.txt_TabelNumber.Text);
			e2.Birthdate = GetDateValue(this.dtp_Birthdate);
			e2.Deathdate = GetDateValue(this.dtp_Deathdate);
			e2.Sex = this.cmb_Sex.SelectedIndex == 1 ? SexEnum.Female : SexEnum.Male;
			// Unlike the other text fields, an incomplete SNILS is stored as an empty string, not
			// null.
			e2.SNILS = this.txt_SNILS.MaskFull ? this.txt_SNILS.Text : string.Empty;
			e2.INN = NullIfEmpty(this.txt_INN.Text);
			e2.Phone = NullIfEmpty(this.txt_Phone.Text);
			// The picked dictionary objects come from the Tag of the read-only boxes; an empty Tag
			// gives null.
			e2.Document.Type = (DocumentType)this.txt_DocumentType.Tag;
			e2.Document.Serie = NullIfEmpty(this.txt_Serie.Text);
			e2.Document.Number = NullIfEmpty(this.txt_Number.Text);
			e2.Document.Issued = NullIfEmpty(this.txt_Issued.Text);
			e2.Document.IssueDate = GetDateValue(this.dtp_IssueDate);
			e2.CitezenshipState = (Сitizenship)this.txt_Citizenship.Tag;
			e2.MarriageState = (Marriage)this.txt_Marriage.Tag;
			e2.ChangeTime = DateTime.Now;
			// FormData is the same object the form edited, not a further copy.
			this.FormData = e2;
			base.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Адрес по КЛАДР: субъект РФ, затем уровень за уровнем, пока есть вложенные объекты
		/// </summary>
		private object PickAddress(object item)
		{
			// The address is changed in place, and the method returns null on every path.
			AddressEntity address = (AddressEntity)item;
			AddressHelper helper = new AddressHelper();
			bool cancel = false;
			KladrTerritory subRf = (KladrTerritory)helper.ShowModalList<KladrTerritory>("Субъект РФ", this.SubjectRf, ref cancel);
			// Cancelling the subject choice, or choosing nothing, leaves the address as it was.
			if (cancel || subRf == null)
			{
				return null;
			}
			// Deeper levels are cleared so levels from an earlier choice do not remain under a
			// newly chosen subject.
			address.level2 = address.level3 = address.level4 = address.level5 = address.level6 = null;
			address.SubRf = subRf;
			KladrHelper kladr = new KladrHelper(6, Program.Kladrdata, this.KladrClassificatorList);
			// A box that is never added to the form; it only carries the current parent object in
			// Tag into LevelMaintenance.
			TextBox level = new TextBox();
			level.Tag = subRf;
			kladr.TerritoryId = subRf.ID;
			// The loop runs while the current territory has KLADR children. It stops when
			// LevelMaintenance returns true or when the user cancels or picks nothing, and the
			// levels chosen so far are kept.
			while (kladr.KladrExists(kladr.TerritoryId))
			{
				List<Kladr> list = null;
				if (kladr.LevelMaintenance(level, ref list, 2))
				{
					break;
				}
				Kladr selected = (Kladr)helper.ShowModalTree<Kladr>("Адрес", kladr.KladrForLevel, true, ref cancel);
				if (cancel || selected == null)
				{
					break;
				}
				// A null KladrLevel maps to 0 and, like any level above 5, goes to level6. For
				// example, a pick at level 4 fills level4, and its ID then becomes the parent for
				// the next round.
				switch (selected.KladrLevel ?? 0)
				{
					case 2: address.level2 = selected; break;
					case 3: address.level3 = selected; break;
					case 4: address.level4 = selected; break;
					case 5: address.level5 = selected; break;
					default: address.level6 = selected; break;
				}
				level.Tag = selected;
				kladr.TerritoryId = selected.ID;
			}
			return null;
		}
	}
}
