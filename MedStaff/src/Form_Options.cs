/*
 * Settings dialog that edits a User and its organisation (LPU) in place. The constructor copies
 * the user into the text boxes. Territory, level, nomenclature and municipality are chosen through
 * picker buttons and read back from each box's Tag. OK runs CheckValues, asks whether organisation
 * changes go into employee cards and records the answer in Inherit, then writes the fields into
 * the same User object and the two checkboxes into UnitRecalc and Code.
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
	/// Настройки: пользователь и организация. Пользователь правится на месте после OK.
	/// </summary>
	public class Form_Options : Form
	{
		private IContainer components;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private GroupBox groupBox3;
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
		private TextBox txt_FIO;
		private TextBox txt_Post;
		private TextBox txt_Territory;
		private Button btn_Territory;
		private TextBox txt_Organisation;
		private TextBox txt_INN;
		private TextBox txt_KPP;
		private TextBox txt_OGRN;
		private TextBox txt_Level;
		private Button btn_Level;
		private TextBox txt_Nomenclature;
		private Button btn_Nomenclature;
		private TextBox txt_Municipality;
		private Button btn_Municipality;
		private TextBox txt_Login;
		private TextBox txt_Password;
		private TextBox txt_Password2;
		private CheckBox chk_UnitRecalc;
		private CheckBox chk_Code;
		private Button btn_OK;
		private Button btn_Cancel;

		/// <summary>
		/// btn_OK_Click changes this object directly, so the caller sees the edits without copying
		/// them back; Cancel leaves it untouched.
		/// </summary>
		private User user;
		private List<Territory> territories;
		private List<Nomenclature> nomenclature;
		private List<Level> levels;

		public Form_Options(User user, List<Territory> territories, List<Nomenclature> nomenclature, List<Level> levels)
		{
			this.user = user;
			this.territories = territories;
			this.nomenclature = nomenclature;
			this.levels = levels;
			// Stays "" when the dialog is cancelled or the organisation fields are unchanged.
			this.Inherit = string.Empty;
			this.InitializeComponent();
			AddressHelper helper = new AddressHelper();
			this.txt_FIO.Text = user.FIO;
			this.txt_Post.Text = user.Post;
			helper.TextControlSetValue(this.txt_Territory, user.Terr);
			this.txt_Login.Text = user.Login;
			// Without an organisation these boxes stay blank; btn_OK_Click creates one on save.
			if (user.UZ != null)
			{
				this.txt_Organisation.Text = user.UZ.Name;
				this.txt_INN.Text = user.UZ.INN;
				this.txt_KPP.Text = user.UZ.KPP;
				this.txt_OGRN.Text = user.UZ.OGRN;
				helper.TextControlSetValue(this.txt_Level, user.UZ.LPULevel);
				helper.TextControlSetValue(this.txt_Nomenclature, user.UZ.Nomen);
				helper.TextControlSetValue(this.txt_Municipality, user.UZ.KladrMunicipality);
			}
		}

		/// <summary>
		/// Read only by btn_Municipality_Click, when the chosen territory has no KLADR code.
		/// </summary>
		public List<KladrTerritory> SubjectRf { get; set; }

		public List<KladrClassificator> KladrClassificatorList { get; set; }

		/// <summary>
		/// Пересчитать ставки трудовых записей из процентов в доли
		/// </summary>
		public bool UnitRecalc { get; private set; }

		/// <summary>
		/// Пересохранить карточки сотрудников
		/// </summary>
		public bool Code { get; private set; }

		/// <summary>
		/// Перенос новых данных организации в карточки: "" - организация не менялась, "False" - не
		/// переносить, "True" - и переименовать организацию в записях с прежним наименованием,
		/// "Current" - переименовать только в незакрытых записях
		/// </summary>
		public string Inherit { get; private set; }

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
			this.groupBox1 = new GroupBox();
			this.groupBox2 = new GroupBox();
			this.groupBox3 = new GroupBox();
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
			this.txt_FIO = new TextBox();
			this.txt_Post = new TextBox();
			this.txt_Territory = new TextBox();
			this.btn_Territory = new Button();
			this.txt_Organisation = new TextBox();
			this.txt_INN = new TextBox();
			this.txt_KPP = new TextBox();
			this.txt_OGRN = new TextBox();
			this.txt_Level = new TextBox();
			this.btn_Level = new Button();
			this.txt_Nomenclature = new TextBox();
			this.btn_Nomenclature = new Button();
			this.txt_Municipality = new TextBox();
			this.btn_Municipality = new Button();
			this.txt_Login = new TextBox();
			this.txt_Password = new TextBox();
			this.txt_Password2 = new TextBox();
			this.chk_UnitRecalc = new CheckBox();
			this.chk_Code = new CheckBox();
			this.btn_OK = new Button();
			this.btn_Cancel = new Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			base.SuspendLayout();
			// Пользователь
			this.groupBox1.Location = new Point(12, 8);
			this.groupBox1.Size = new Size(460, 105);
			this.groupBox1.Text = "Пользователь";
			this.Field(this.groupBox1, this.label1, "ФИО:", this.txt_FIO, "txt_FIO", 20);
			this.Field(this.groupBox1, this.label2, "Должность:", this.txt_Post, "txt_Post", 47);
			this.Field(this.groupBox1, this.label3, "Территория:", this.txt_Territory, "txt_Territory", 74);
			this.Pick(this.groupBox1, this.txt_Territory, this.btn_Territory, "btn_Territory");
			this.btn_Territory.Click += delegate { TreeHelper.ShowTree<Territory>("Территория", this.territories, this.txt_Territory); };
			// Организация
			this.groupBox2.Location = new Point(12, 118);
			this.groupBox2.Size = new Size(460, 213);
			this.groupBox2.Text = "Организация";
			this.Field(this.groupBox2, this.label4, "Наименование:", this.txt_Organisation, "txt_Organisation", 20);
			this.Field(this.groupBox2, this.label5, "ИНН:", this.txt_INN, "txt_INN", 47);
			this.Field(this.groupBox2, this.label6, "КПП:", this.txt_KPP, "txt_KPP", 74);
			this.Field(this.groupBox2, this.label7, "ОГРН:", this.txt_OGRN, "txt_OGRN", 101);
			this.Field(this.groupBox2, this.label8, "Уровень:", this.txt_Level, "txt_Level", 128);
			this.Pick(this.groupBox2, this.txt_Level, this.btn_Level, "btn_Level");
			this.btn_Level.Click += delegate { TreeHelper.ShowTree<Level>("Организационно-экономическая принадлежность", this.levels, this.txt_Level); };
			this.Field(this.groupBox2, this.label9, "Номенклатура:", this.txt_Nomenclature, "txt_Nomenclature", 155);
			this.Pick(this.groupBox2, this.txt_Nomenclature, this.btn_Nomenclature, "btn_Nomenclature");
			this.btn_Nomenclature.Click += delegate { TreeHelper.ShowTree<Nomenclature>("Номенклатура организаций здравоохранения", this.nomenclature, this.txt_Nomenclature); };
			this.Field(this.groupBox2, this.label10, "Муниципалитет:", this.txt_Municipality, "txt_Municipality", 182);
			this.Pick(this.groupBox2, this.txt_Municipality, this.btn_Municipality, "btn_Municipality");
			this.btn_Municipality.Click += new EventHandler(this.btn_Municipality_Click);
			// Вход в программу
			this.groupBox3.Location = new Point(12, 336);
			this.groupBox3.Size = new Size(460, 105);
			this.groupBox3.Text = "Вход в программу";
			this.Field(this.groupBox3, this.label11, "Имя:", this.txt_Login, "txt_Login", 20);
			this.Field(this.groupBox3, this.label12, "Пароль:", this.txt_Password, "txt_Password", 47);
			this.Field(this.groupBox3, this.label13, "Повтор пароля:", this.txt_Password2, "txt_Password2", 74);
			this.txt_Password.PasswordChar = '*';
			this.txt_Password2.PasswordChar = '*';
			this.chk_UnitRecalc.AutoSize = true;
			this.chk_UnitRecalc.Location = new Point(18, 450);
			this.chk_UnitRecalc.Name = "chk_UnitRecalc";
			this.chk_UnitRecalc.Text = "Пересчитать ставки из процентов в доли";
			this.chk_Code.AutoSize = true;
			this.chk_Code.Location = new Point(18, 473);
			this.chk_Code.Name = "chk_Code";
			this.chk_Code.Text = "Пересохранить карточки сотрудников";
			this.btn_OK.Location = new Point(316, 500);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new Size(75, 23);
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
			this.btn_Cancel.DialogResult = DialogResult.Cancel;
			this.btn_Cancel.Location = new Point(397, 500);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new Size(75, 23);
			this.btn_Cancel.Text = "Отмена";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.CancelButton = this.btn_Cancel;
			base.ClientSize = new Size(484, 535);
			base.Controls.Add(this.groupBox1);
			base.Controls.Add(this.groupBox2);
			base.Controls.Add(this.groupBox3);
			base.Controls.Add(this.chk_UnitRecalc);
			base.Controls.Add(this.chk_Code);
			base.Controls.Add(this.btn_OK);
			base.Controls.Add(this.btn_Cancel);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Form_Options";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Настройки";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private void Field(GroupBox group, Label label, string caption, TextBox box, string name, int y)
		{
			label.AutoSize = true;
			// The label sits 3 pixels lower than its box so the texts line up; boxes span x 120 to
			// 450 inside the 460-pixel group.
			label.Location = new Point(10, y + 3);
			label.Text = caption;
			box.Location = new Point(120, y);
			box.Name = name;
			box.Size = new Size(330, 21);
			group.Controls.Add(label);
			group.Controls.Add(box);
		}

		private void Pick(GroupBox group, TextBox box, Button button, string name)
		{
			box.ReadOnly = true;
			// At 296 pixels the box ends at x 416, which leaves room for the 28-pixel button at
			// 422..450, placed one pixel above the box.
			box.Size = new Size(296, 21);
			button.Location = new Point(422, box.Top - 1);
			button.Name = name;
			button.Size = new Size(28, 23);
			button.Text = "...";
			button.UseVisualStyleBackColor = true;
			group.Controls.Add(button);
		}

		/// <summary>
		/// Муниципалитет: районы и города субъекта РФ по КЛАДР. Субъект берется из кода КЛАДР
		/// территории, без него выбирается из списка.
		/// </summary>
		private void btn_Municipality_Click(object sender, EventArgs e)
		{
			long subjectId;
			Territory territory = (Territory)this.txt_Territory.Tag;
			if (territory != null && territory.KLADR != null)
			{
				subjectId = territory.KLADR.Value;
			}
			else
			{
				bool cancel = false;
				KladrTerritory subRf = (KladrTerritory)new AddressHelper().ShowModalList<KladrTerritory>("Субъект РФ", this.SubjectRf, ref cancel);
				if (subRf == null)
				{
					// Null means the list was closed without a choice, so nothing changes.
					return;
				}
				subjectId = subRf.ID;
			}
			KladrHelper kladr = new KladrHelper(4, Program.Kladrdata, this.KladrClassificatorList);
			List<Kladr> list = kladr.KladrExists(subjectId) ? kladr.ComputeKladrForParticularLevel(subjectId) : null;
			// The list must hold at least one entry whose Parent is the subject; a missing or
			// childless list shows the error instead of an empty picker.
			if (list == null || !list.Exists(k => k.Parent == subjectId))
			{
				MessageBox.Show("Справочник КЛАДР для субъекта РФ не найден", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			Kladr current = this.txt_Municipality.Tag as Kladr;
			// The current municipality is preselected only if it belongs to the same subject.
			Form_Folders<Kladr> form = new Form_Folders<Kladr>("Муниципалитет", list, subjectId, current != null && current.Parent == subjectId ? current : null);
			if (form.ShowDialog() == DialogResult.OK)
			{
				new AddressHelper().TextControlSetValue(this.txt_Municipality, form.SelectedItem);
			}
			form.Dispose();
		}

		private static string Value(TextBox box)
		{
			// Whitespace-only text becomes null, so optional fields are stored as null rather than
			// "".
			return box.Text.Trim().Length == 0 ? null : box.Text.Trim();
		}

		private string CheckValues()
		{
			// Checks run in order and only the first failing message is returned; null means all
			// passed.
			if (Value(this.txt_FIO) == null)
			{
				return "Укажите ФИО";
			}
			if (this.txt_Territory.Tag == null)
			{
				return "Укажите территорию";
			}
			if (Value(this.txt_Organisation) == null)
			{
				return "Укажите наименование организации";
			}
			// INN, KPP and OGRN are optional, but when filled they must be exactly 10, 9 and 13
			// digits, and INN must also pass ControlSum.CheckINN.
			if (Value(this.txt_INN) != null && !(System.Text.RegularExpressions.Regex.IsMatch(this.txt_INN.Text.Trim(), "^[0-9]{10}$") && ControlSum.CheckINN(this.txt_INN.Text.Trim())))
			{
				return "Неверный ИНН организации";
			}
			if (Value(this.txt_KPP) != null && !System.Text.RegularExpressions.Regex.IsMatch(this.txt_KPP.Text.Trim(), "^[0-9]{9}$"))
			{
				return "Неверный формат КПП";
			}
			if (Value(this.txt_OGRN) != null && !System.Text.RegularExpressions.Regex.IsMatch(this.txt_OGRN.Text.Trim(), "^[0-9]{13}$"))
			{
				return "Неверный формат ОГРН";
			}
			if (Value(this.txt_Login) == null)
			{
				return "Укажите имя для входа в программу";
			}
			if (this.txt_Password.Text != this.txt_Password2.Text)
			{
				return "Пароли не совпадают";
			}
			// An empty password is allowed only for a user who already has one, and btn_OK_Click
			// then keeps it. A new user with both boxes empty gets "Укажите пароль".
			if (this.txt_Password.Text.Length == 0 && this.user.Password == null)
			{
				return "Укажите пароль";
			}
			return null;
		}

		private static object IdOf(object value)
		{
			// Reads a public ID property by reflection so that entities compare by key;
			// object.Equals then compares the boxed keys by value. A type without ID throws here.
			return value == null ? null : value.GetType().GetProperty("ID").GetValue(value, null);
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			string error = this.CheckValues();
			if (error != null)
			{
				MessageBox.Show(error, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			LPU uz = this.user.UZ;
			// The question is asked only for an existing named organisation whose trimmed name,
			// INN, KPP, OGRN, level or nomenclature differs from the form, or when the user's
			// territory differs.
			if (uz != null && uz.Name != null && (uz.Name != Value(this.txt_Organisation) || uz.INN != Value(this.txt_INN)
				|| uz.KPP != Value(this.txt_KPP) || uz.OGRN != Value(this.txt_OGRN)
				|| !object.Equals(IdOf(uz.LPULevel), IdOf(this.txt_Level.Tag)) || !object.Equals(IdOf(uz.Nomen), IdOf(this.txt_Nomenclature.Tag))
				|| !object.Equals(IdOf(this.user.Terr), IdOf(this.txt_Territory.Tag))))
			{
				DialogResult answer = MessageBox.Show("Данные организации изменены и будут перенесены в карточки сотрудников.\r\n"
					+ "Переименовать организацию во всех трудовых записях с прежним наименованием?\r\n"
					+ "Да - во всех, Нет - только в незакрытых записях, Отмена - карточки не менять.",
					"Настройки", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				// Cancel in this message box does not stop the save; it only records "False", and
				// the dialog still closes with OK.
				this.Inherit = answer == DialogResult.Yes ? "True" : (answer == DialogResult.No ? "Current" : "False");
			}
			if (uz == null)
			{
				uz = new LPU();
				uz.ID = Guid.NewGuid();
				this.user.UZ = uz;
			}
			// An empty ID marks a new user, who gets a fresh key and is made active.
			if (this.user.ID == Guid.Empty)
			{
				this.user.ID = Guid.NewGuid();
				this.user.Activ = true;
			}
			this.user.FIO = Value(this.txt_FIO);
			this.user.Post = Value(this.txt_Post);
			this.user.Terr = (Territory)this.txt_Territory.Tag;
			this.user.Login = Value(this.txt_Login);
			// Blank password boxes keep the stored password.
			if (this.txt_Password.Text.Length > 0)
			{
				this.user.Password = Crypto.getMd5Hash(this.txt_Password.Text);
			}
			uz.Name = Value(this.txt_Organisation);
			uz.INN = Value(this.txt_INN);
			uz.KPP = Value(this.txt_KPP);
			uz.OGRN = Value(this.txt_OGRN);
			uz.LPULevel = (Level)this.txt_Level.Tag;
			uz.Nomen = (Nomenclature)this.txt_Nomenclature.Tag;
			uz.KladrMunicipality = (Kladr)this.txt_Municipality.Tag;
			this.UnitRecalc = this.chk_UnitRecalc.Checked;
			this.Code = this.chk_Code.Checked;
			base.DialogResult = DialogResult.OK;
		}
	}
}
