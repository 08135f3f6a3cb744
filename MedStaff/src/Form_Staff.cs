/*
 * Edits the staff schedule on the results of Duplicate for each entry of the main form's list,
 * bound through a BindingSource to MyList. New rows get the current user's UZ. OK validates every
 * entry and, if any fail, stays open and lists all errors. MyList keeps the edits even after
 * Cancel, so only DialogResult.OK marks it as validated.
 */
namespace MedStaff
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using MedStaff.Dictionaries;
	using MedStaff.Domain;
	using MedStaff.Errors;

	/// <summary>
	/// Штатное расписание. Правка идет над копией списка; после OK список в MyList,
	/// все записи проверены.
	/// </summary>
	public class Form_Staff : Form
	{
		private DataGridView grid_Staff;
		private BindingSource bind;
		private Button btn_Add;
		private Button btn_Delete;
		private Button btn_OK;
		private Button btn_Cancel;

		public Form_Staff()
		{
			this.MyList = new List<StaffEntry>();
			foreach (StaffEntry entry in SystemVariables.MainForm.StaffEntryList)
			{
				this.MyList.Add(entry.Duplicate());
			}
			this.InitializeComponent();
		}

		public List<StaffEntry> MyList { get; private set; }

		private void InitializeComponent()
		{
			this.grid_Staff = new DataGridView();
			this.bind = new BindingSource();
			this.btn_Add = new Button();
			this.btn_Delete = new Button();
			this.btn_OK = new Button();
			this.btn_Cancel = new Button();
			((System.ComponentModel.ISupportInitialize)(this.grid_Staff)).BeginInit();
			base.SuspendLayout();
			this.bind.DataSource = this.MyList;
			this.grid_Staff.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grid_Staff.Location = new Point(12, 12);
			this.grid_Staff.Name = "grid_Staff";
			this.grid_Staff.Size = new Size(600, 300);
			this.grid_Staff.TabIndex = 0;
			ListGrid.Setup(this.grid_Staff, this.bind);
			ListGrid.Pick<Subdivision>(this.grid_Staff, "Branch", "Подразделение", SystemVariables.MainForm.SubdivisionList, true);
			ListGrid.Text(this.grid_Staff, "Unit", "Название подразделения");
			ListGrid.Pick<Post>(this.grid_Staff, "StuffPost", "Должность", SystemVariables.MainForm.PostList, true);
			ListGrid.Text(this.grid_Staff, "Quantity", "Количество");
			ListGrid.Text(this.grid_Staff, "Comment", "Комментарий");
			this.btn_Add.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btn_Add.Location = new Point(12, 322);
			this.btn_Add.Name = "btn_Add";
			this.btn_Add.Size = new Size(90, 23);
			this.btn_Add.TabIndex = 1;
			this.btn_Add.Text = "Добавить";
			this.btn_Add.UseVisualStyleBackColor = true;
			this.btn_Add.Click += new EventHandler(this.btn_Add_Click);
			this.btn_Delete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btn_Delete.Location = new Point(108, 322);
			this.btn_Delete.Name = "btn_Delete";
			this.btn_Delete.Size = new Size(90, 23);
			this.btn_Delete.TabIndex = 2;
			this.btn_Delete.Text = "Удалить";
			this.btn_Delete.UseVisualStyleBackColor = true;
			this.btn_Delete.Click += delegate { this.grid_Staff.EndEdit(); Helper.DeletSelectedRecordFromBind(this.bind); };
			this.btn_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btn_OK.Location = new Point(456, 322);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new Size(75, 23);
			this.btn_OK.TabIndex = 3;
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
			this.btn_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btn_Cancel.DialogResult = DialogResult.Cancel;
			this.btn_Cancel.Location = new Point(537, 322);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new Size(75, 23);
			this.btn_Cancel.TabIndex = 4;
			this.btn_Cancel.Text = "Отмена";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.CancelButton = this.btn_Cancel;
			base.ClientSize = new Size(624, 357);
			base.Controls.Add(this.grid_Staff);
			base.Controls.Add(this.btn_Add);
			base.Controls.Add(this.btn_Delete);
			base.Controls.Add(this.btn_OK);
			base.Controls.Add(this.btn_Cancel);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
			base.MinimizeBox = false;
			base.Name = "Form_Staff";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Штатное расписание";
			((System.ComponentModel.ISupportInitialize)(this.grid_Staff)).EndInit();
			base.ResumeLayout(false);
		}

		private void btn_Add_Click(object sender, EventArgs e)
		{
			this.grid_Staff.EndEdit();
			StaffEntry entry = new StaffEntry();
			entry.UZ = SystemVariables.MainForm.CurrentUser.UZ;
			Helper.AddNewRecordToBind<StaffEntry>(this.bind, entry);
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			this.grid_Staff.EndEdit();
			ErrorWriter err = new ErrorWriter();
			bool valid = true;
			foreach (StaffEntry entry in this.MyList)
			{
				// &= keeps calling Validate after a failure, so err gathers the messages of all
				// invalid entries, not just the first.
				valid &= entry.Validate(err);
			}
			if (!valid)
			{
				MessageBox.Show(string.Join("\r\n", new List<string>(err.ErrorsList()).ToArray()), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			base.DialogResult = DialogResult.OK;
		}
	}
}
