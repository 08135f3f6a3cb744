/*
 * Dialog that edits extended search conditions on education, qualification and dismissal. The
 * constructor builds the controls row by row, then SetValues copies an incoming SearchParams into
 * them, with SetTag keeping each dictionary item in a read-only box's Tag and showing its name. OK
 * reads every control back into a fresh SearchParams in Result. Clear reloads defaults into the
 * controls without closing, and Cancel leaves Result null.
 */
namespace MedStaff
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using MedStaff.Dictionaries;

	/// <summary>
	/// Расширенный поиск: условия по образованию, квалификации и увольнению. Result - новые
	/// условия после OK; пустое поле или год 0 - условие не задано.
	/// </summary>
	public class Form_Expand : Form
	{
		private TextBox txt_Speciality;
		private TextBox txt_Type;
		private TextBox txt_PostGraduate;
		private TextBox txt_Retraining;
		private TextBox txt_Category;
		private NumericUpDown num_Qualification;
		private NumericUpDown num_Sertificate;
		private NumericUpDown num_ExactQualification;
		private DateTimePicker dtp_ImprovmentExpire;
		private DateTimePicker dtp_ImprovmentExpired;
		private CheckBox chk_Fired;
		private CheckBox chk_NotFired;
		private Button btn_OK;
		private Button btn_Clear;
		private Button btn_Cancel;
		/// <summary>
		/// Next free layout row. Each Add* helper places its controls at row * 27 pixels and then
		/// increments it, so the call order in InitializeComponent is the top-to-bottom order on
		/// screen.
		/// </summary>
		private int row;

		public Form_Expand(SearchParams parameters)
		{
			this.InitializeComponent();
			// Must follow InitializeComponent, which creates the controls SetValues writes into.
			SetValues(parameters);
		}

		public SearchParams Result { get; private set; }

		private void SetValues(SearchParams p)
		{
			SetTag(this.txt_Speciality, p.SpecialitySearch);
			SetTag(this.txt_Type, p.Type);
			SetTag(this.txt_PostGraduate, p.PostGraduate);
			SetTag(this.txt_Retraining, p.Retraining);
			SetTag(this.txt_Category, p.QualificationCategorySearch);
			// These boxes accept only 0..2100 (default minimum 0, Maximum 2100 in AddYear); a year
			// outside that range makes the assignment throw.
			this.num_Qualification.Value = p.Qualification;
			this.num_Sertificate.Value = p.Sertificate;
			this.num_ExactQualification.Value = p.ExactQualification;
			SetDate(this.dtp_ImprovmentExpire, p.ImprovmentExpire);
			SetDate(this.dtp_ImprovmentExpired, p.ImprovmentExpired);
			this.chk_Fired.Checked = p.Fired;
			this.chk_NotFired.Checked = p.NotFired;
		}

		private static void SetTag(TextBox box, object value)
		{
			box.Tag = value;
			// Text is only for display; btn_OK_Click reads the item back from Tag.
			box.Text = ListGrid.NameOf(value);
		}

		private static void SetDate(DateTimePicker dtp, DateTime? value)
		{
			// A null date shows today with the checkbox cleared; an unchecked picker means the
			// condition is not set, whatever date it shows.
			dtp.Value = value ?? DateTime.Now.Date;
			dtp.Checked = value != null;
		}

		private TextBox AddPick(string caption, EventHandler pick)
		{
			AddLabel(caption);
			TextBox box = new TextBox();
			// The box sits 3 pixels above its label and the button 1 pixel above the box; for
			// example, row 2 gives label y 69, box y 66 and button y 65.
			box.Location = new Point(250, 12 + this.row * 27);
			box.ReadOnly = true;
			box.Size = new Size(200, 21);
			Button button = new Button();
			button.Location = new Point(455, 11 + this.row * 27);
			button.Size = new Size(25, 23);
			button.Text = "...";
			button.UseVisualStyleBackColor = true;
			button.Click += pick;
			base.Controls.Add(box);
			base.Controls.Add(button);
			this.row++;
			return box;
		}

		private NumericUpDown AddYear(string caption)
		{
			AddLabel(caption);
			NumericUpDown num = new NumericUpDown();
			num.Location = new Point(250, 12 + this.row * 27);
			num.Maximum = 2100;
			num.Size = new Size(70, 21);
			base.Controls.Add(num);
			this.row++;
			return num;
		}

		private DateTimePicker AddDate(string caption)
		{
			AddLabel(caption);
			DateTimePicker dtp = new DateTimePicker();
			dtp.Format = DateTimePickerFormat.Short;
			dtp.Location = new Point(250, 12 + this.row * 27);
			dtp.ShowCheckBox = true;
			dtp.Size = new Size(120, 21);
			base.Controls.Add(dtp);
			this.row++;
			return dtp;
		}

		private void AddLabel(string caption)
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Location = new Point(12, 15 + this.row * 27);
			label.Text = caption;
			base.Controls.Add(label);
		}

		private void InitializeComponent()
		{
			base.SuspendLayout();
			this.txt_Speciality = AddPick("Специальность по диплому:", delegate { TreeHelper.ShowTree<Speciality>("Специальность", SystemVariables.MainForm.SpecialityList, this.txt_Speciality); });
			this.txt_Type = AddPick("Тип образования:", delegate { TreeHelper.ShowList<EducationType>("Тип образования", SystemVariables.MainForm.EducationTypeList, this.txt_Type); });
			this.txt_PostGraduate = AddPick("Послевузовское образование:", delegate { TreeHelper.ShowTree<SertificateSpeciality>("Специальность", SystemVariables.MainForm.SertificateSpecialityList, this.txt_PostGraduate); });
			this.txt_Retraining = AddPick("Переподготовка:", delegate { TreeHelper.ShowTree<SertificateSpeciality>("Специальность", SystemVariables.MainForm.SertificateSpecialityList, this.txt_Retraining); });
			this.txt_Category = AddPick("Квалификационная категория:", delegate { TreeHelper.ShowList<QualificationCategory>("Квалификационная категория", SystemVariables.MainForm.QualificationCategoryList, this.txt_Category); });
			this.num_Qualification = AddYear("Год присвоения категории:");
			this.num_Sertificate = AddYear("Год выдачи сертификата:");
			this.num_ExactQualification = AddYear("Год повышения квалификации:");
			this.dtp_ImprovmentExpire = AddDate("Повышение квалификации истекает до:");
			this.dtp_ImprovmentExpired = AddDate("Повышение квалификации истекло на:");
			this.chk_Fired = new CheckBox();
			this.chk_Fired.AutoSize = true;
			this.chk_Fired.Location = new Point(12, 14 + this.row * 27);
			this.chk_Fired.Text = "Уволенные";
			this.chk_NotFired = new CheckBox();
			this.chk_NotFired.AutoSize = true;
			this.chk_NotFired.Location = new Point(250, 14 + this.row * 27);
			this.chk_NotFired.Text = "Работающие";
			this.row++;
			this.btn_OK = new Button();
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Location = new Point(243, 14 + this.row * 27);
			this.btn_OK.Size = new Size(75, 23);
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
			this.btn_Clear = new Button();
			this.btn_Clear.Name = "btn_Clear";
			this.btn_Clear.Location = new Point(324, 14 + this.row * 27);
			this.btn_Clear.Size = new Size(75, 23);
			this.btn_Clear.Text = "Очистить";
			this.btn_Clear.UseVisualStyleBackColor = true;
			this.btn_Clear.Click += delegate { SetValues(new SearchParams()); };
			this.btn_Cancel = new Button();
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.DialogResult = DialogResult.Cancel;
			this.btn_Cancel.Location = new Point(405, 14 + this.row * 27);
			this.btn_Cancel.Size = new Size(75, 23);
			this.btn_Cancel.Text = "Отмена";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			base.Controls.Add(this.chk_Fired);
			base.Controls.Add(this.chk_NotFired);
			base.Controls.Add(this.btn_OK);
			base.Controls.Add(this.btn_Clear);
			base.Controls.Add(this.btn_Cancel);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.CancelButton = this.btn_Cancel;
			base.ClientSize = new Size(492, 50 + this.row * 27);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Form_Expand";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Расширенный поиск";
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			SearchParams p = new SearchParams();
			// Tag is null when nothing was chosen, and the cast passes null through; otherwise it
			// must hold the matching dictionary type or the cast throws.
			p.SpecialitySearch = (Speciality)this.txt_Speciality.Tag;
			p.Type = (EducationType)this.txt_Type.Tag;
			p.PostGraduate = (SertificateSpeciality)this.txt_PostGraduate.Tag;
			p.Retraining = (SertificateSpeciality)this.txt_Retraining.Tag;
			p.QualificationCategorySearch = (QualificationCategory)this.txt_Category.Tag;
			p.Qualification = this.num_Qualification.Value;
			p.Sertificate = this.num_Sertificate.Value;
			p.ExactQualification = this.num_ExactQualification.Value;
			if (this.dtp_ImprovmentExpire.Checked)
			{
				// Date drops the time part so the condition covers whole days.
				p.ImprovmentExpire = this.dtp_ImprovmentExpire.Value.Date;
			}
			if (this.dtp_ImprovmentExpired.Checked)
			{
				p.ImprovmentExpired = this.dtp_ImprovmentExpired.Value.Date;
			}
			p.Fired = this.chk_Fired.Checked;
			p.NotFired = this.chk_NotFired.Checked;
			this.Result = p;
			// Setting DialogResult closes the modal dialog with OK.
			base.DialogResult = DialogResult.OK;
		}
	}
}
