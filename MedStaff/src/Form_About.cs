/*
 * Builds the modal About dialog in code, showing an image and text with the executing assembly's
 * version; its single button serves as both the accept and the cancel button, so Enter and Esc
 * both close it.
 */
namespace MedStaff
{
	using System;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;

	/// <summary>
	/// О программе
	/// </summary>
	public class Form_About : Form
	{
		private Label label1;
		private Label label2;
		private Button button1;

		public Form_About()
		{
			this.InitializeComponent();
			this.label1.Image = global::MedStaff.Properties.Resources.about;
			this.label2.Text = "Регистр медицинских работников\r\n\r\nВерсия " + Assembly.GetExecutingAssembly().GetName().Version.ToString()
				+ "\r\n\r\nСлужба технической поддержки\r\n8 800 000 00 00\r\nsupport@vendor.example\r\nhttp://ms-info.example/";
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.label2 = new Label();
			this.button1 = new Button();
			base.SuspendLayout();
			this.label1.Location = new Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new Size(48, 48);
			this.label1.TabIndex = 0;
			this.label2.Location = new Point(72, 12);
			this.label2.Name = "label2";
			this.label2.Size = new Size(250, 120);
			this.label2.TabIndex = 1;
			this.button1.DialogResult = DialogResult.OK;
			this.button1.Location = new Point(247, 140);
			this.button1.Name = "button1";
			this.button1.Size = new Size(75, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = "OK";
			this.button1.UseVisualStyleBackColor = true;
			base.AcceptButton = this.button1;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.CancelButton = this.button1;
			base.ClientSize = new Size(334, 175);
			base.Controls.Add(this.button1);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label1);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Form_About";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "О программе";
			base.ResumeLayout(false);
		}
	}
}
