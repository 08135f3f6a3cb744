/*
 * Dialog for the server address. The constructor shows the value saved under "connection", and OK
 * saves the trimmed text back and builds ConnectionString from it.
 */
namespace MedStaff
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Подключение к серверу. Адрес (имя:порт) сохраняется в реестре в значении connection;
	/// ConnectionString - полный адрес сервера, пустой - работа без сервера.
	/// </summary>
	public class Form_Network : Form
	{
		private Label label1;
		private TextBox textBox1;
		private Button button1;
		private Button button2;
		private MedStaff.MyRegistry.Handler handler;

		public Form_Network()
		{
			this.InitializeComponent();
			this.handler = new MedStaff.MyRegistry.Handler(SystemVariables.RegistryFolder);
			this.textBox1.Text = this.handler.GetValue("connection");
		}

		public string ConnectionString { get; private set; }

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.textBox1 = new TextBox();
			this.button1 = new Button();
			this.button2 = new Button();
			base.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 15);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "Сервер (имя:порт):";
			this.textBox1.Location = new Point(130, 12);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new Size(180, 21);
			this.textBox1.TabIndex = 1;
			this.button1.Location = new Point(154, 45);
			this.button1.Name = "button1";
			this.button1.Size = new Size(75, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = "OK";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);
			this.button2.DialogResult = DialogResult.Cancel;
			this.button2.Location = new Point(235, 45);
			this.button2.Name = "button2";
			this.button2.Size = new Size(75, 23);
			this.button2.TabIndex = 3;
			this.button2.Text = "Отмена";
			this.button2.UseVisualStyleBackColor = true;
			base.AcceptButton = this.button1;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.CancelButton = this.button2;
			base.ClientSize = new Size(322, 80);
			base.Controls.Add(this.button2);
			base.Controls.Add(this.button1);
			base.Controls.Add(this.textBox1);
			base.Controls.Add(this.label1);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Form_Network";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Подключение к серверу";
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			string address = this.textBox1.Text.Trim();
			this.handler.SetValue("connection", address);
			this.ConnectionString = address.Length > 0 ? string.Format("tcp://{0}/Listner", address) : string.Empty;
			base.DialogResult = DialogResult.OK;
		}
	}
}
