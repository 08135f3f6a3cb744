/*
 * Asks during import whether to replace an existing employee's card, naming the employee in the
 * text. Both yes buttons set res and close the dialog with OK. The Нет button or Esc closes it
 * with Cancel and leaves res at its initial value of 0.
 */
namespace MedStaff
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Вопрос при импорте: сотрудник уже есть в системе. res: 1 - да для всех, 2 - да.
	/// </summary>
	public class Form_Alert : Form
	{
		private Label label1;
		private Label label2;
		private Button button1;
		private Button button2;
		private Button button3;

		public int res;

		public Form_Alert(string fio)
		{
			this.InitializeComponent();
			this.label1.Image = global::MedStaff.Properties.Resources.warning;
			this.label2.Text = "Сотрудник \"" + fio + "\" уже есть в системе.\r\nЗаменить карточку данными из источника?";
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.label2 = new Label();
			this.button1 = new Button();
			this.button2 = new Button();
			this.button3 = new Button();
			base.SuspendLayout();
			this.label1.Location = new Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new Size(32, 32);
			this.label1.TabIndex = 0;
			this.label2.Location = new Point(52, 12);
			this.label2.Name = "label2";
			this.label2.Size = new Size(300, 48);
			this.label2.TabIndex = 1;
			this.button1.Location = new Point(52, 70);
			this.button1.Name = "button1";
			this.button1.Size = new Size(95, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = "Да для всех";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);
			this.button2.Location = new Point(153, 70);
			this.button2.Name = "button2";
			this.button2.Size = new Size(95, 23);
			this.button2.TabIndex = 3;
			this.button2.Text = "Да";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new EventHandler(this.button2_Click);
			this.button3.DialogResult = DialogResult.Cancel;
			this.button3.Location = new Point(254, 70);
			this.button3.Name = "button3";
			this.button3.Size = new Size(95, 23);
			this.button3.TabIndex = 4;
			this.button3.Text = "Нет";
			this.button3.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.CancelButton = this.button3;
			base.ClientSize = new Size(364, 105);
			base.Controls.Add(this.button3);
			base.Controls.Add(this.button2);
			base.Controls.Add(this.button1);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label1);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Form_Alert";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Импорт данных";
			base.ResumeLayout(false);
		}

		private void button1_Click(object sender, EventArgs e)
		{
			this.res = 1;
			base.DialogResult = DialogResult.OK;
		}

		private void button2_Click(object sender, EventArgs e)
		{
			this.res = 2;
			base.DialogResult = DialogResult.OK;
		}
	}
}
