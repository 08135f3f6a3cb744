/*
 * Lets the user edit one employee's pay-skip periods in a grid bound to the list of the employee
 * returned by Utility.Duplicate, and hands that employee out as FormData. FormData stays null
 * unless OK is pressed; Cancel closes through CancelButton without setting it.
 */
namespace MedStaff
{
	using MedStaff.Dictionaries;
	using MedStaff.Domain;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Невыплаты заработной платы сотруднику. Правка идет над копией; FormData - результат.
	/// </summary>
	public class Form_Skip : Form
	{
		private IContainer components;
		private TabControl tabControl1;
		private DataGridView grid_Skip;
		private Button btn_OK;
		private Button btn_Cancel;

		private Employee employee;

		public Form_Skip(Employee emp)
		{
			this.employee = Utility.Duplicate(emp);
			// A missing list is created before InitializeComponent because the grid page binds to
			// this exact list instance, and null would leave it nothing to add rows to.
			if (this.employee.EmployeeSkipPayment == null)
			{
				this.employee.EmployeeSkipPayment = new List<SkipPayment>();
			}
			this.InitializeComponent();
			this.Text = "Невыплаты: " + emp.FIO;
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
			this.components = new Container();
			this.tabControl1 = new TabControl();
			this.btn_OK = new Button();
			this.btn_Cancel = new Button();
			base.SuspendLayout();
			this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tabControl1.Location = new Point(12, 12);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Size = new Size(500, 300);
			this.grid_Skip = ListGrid.Page<SkipPayment>(this.tabControl1, "grid_Skip", "Невыплаты", this.employee.EmployeeSkipPayment);
			ListGrid.Pick<SkipPaymentReason>(this.grid_Skip, "Reason", "Причина", SystemVariables.MainForm.SkipPaymentReasonList, false);
			ListGrid.Text(this.grid_Skip, "DateBegin", "Дата начала");
			ListGrid.Text(this.grid_Skip, "DateEnd", "Дата конца");
			this.btn_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btn_OK.Location = new Point(356, 322);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new Size(75, 23);
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
			this.btn_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btn_Cancel.DialogResult = DialogResult.Cancel;
			this.btn_Cancel.Location = new Point(437, 322);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new Size(75, 23);
			this.btn_Cancel.Text = "Отмена";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.CancelButton = this.btn_Cancel;
			base.ClientSize = new Size(524, 357);
			base.Controls.Add(this.tabControl1);
			base.Controls.Add(this.btn_OK);
			base.Controls.Add(this.btn_Cancel);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
			base.MinimizeBox = false;
			base.Name = "Form_Skip";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Невыплаты";
			base.ResumeLayout(false);
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			// EndEdit writes a cell still being edited into its item before the employee is handed
			// out.
			this.grid_Skip.EndEdit();
			this.employee.ChangeTime = DateTime.Now;
			this.FormData = this.employee;
			base.DialogResult = DialogResult.OK;
		}
	}
}
