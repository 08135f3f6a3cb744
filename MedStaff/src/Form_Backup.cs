/*
 * Builds the backup dialog in code around a Backuper created from the data adapter. The period box
 * starts from the Backuper's period, the backup list comes from its folder, and the backup and
 * restore buttons write or read employee lists through the adapter. The form never applies its
 * results itself. OK and a confirmed restore record the chosen period, and a restore also puts the
 * list it read into NewList for the caller.
 */
namespace MedStaff
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using MedStaff.Domain;
	using MedStaffBusiness;

	/// <summary>
	/// Резервное копирование: периодичность автоматических копий, копия сейчас и восстановление
	/// списка сотрудников из копии в папке Backup. После восстановления Restored = true, список -
	/// в NewList.
	/// </summary>
	public class Form_Backup : Form
	{
		private Label label1;
		private ComboBox cmb_Period;
		private Button btn_Backup;
		private Label label2;
		private ListBox lst_Backups;
		private Button btn_Restore;
		private Button btn_OK;
		private Button btn_Cancel;
		private readonly IMsDataAdapter _adapter;
		private Backuper backuper;

		public Form_Backup(IMsDataAdapter adapter)
		{
			this.InitializeComponent();
			this.label1.Image = global::MedStaff.Properties.Resources.database;
			this._adapter = adapter;
			this.backuper = new Backuper(adapter);
			// The period enum and the combo box items are matched by position, so the item order
			// must follow the enum's order.
			this.cmb_Period.SelectedIndex = (int)this.backuper.Period;
			this.RefreshList();
		}

		public BackupPreiod FormPeriod { get; private set; }

		public bool Restored { get; private set; }

		public List<Employee> NewList { get; private set; }

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.cmb_Period = new ComboBox();
			this.btn_Backup = new Button();
			this.label2 = new Label();
			this.lst_Backups = new ListBox();
			this.btn_Restore = new Button();
			this.btn_OK = new Button();
			this.btn_Cancel = new Button();
			base.SuspendLayout();
			this.label1.ImageAlign = ContentAlignment.MiddleLeft;
			this.label1.Location = new Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new Size(150, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "      Периодичность:";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			this.cmb_Period.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmb_Period.Items.AddRange(new object[] { "Ежедневно", "Еженедельно", "Ежемесячно" });
			this.cmb_Period.Location = new Point(168, 12);
			this.cmb_Period.Name = "cmb_Period";
			this.cmb_Period.Size = new Size(150, 21);
			this.cmb_Period.TabIndex = 1;
			this.btn_Backup.Location = new Point(12, 42);
			this.btn_Backup.Name = "btn_Backup";
			this.btn_Backup.Size = new Size(306, 23);
			this.btn_Backup.TabIndex = 2;
			this.btn_Backup.Text = "Создать резервную копию сейчас";
			this.btn_Backup.UseVisualStyleBackColor = true;
			this.btn_Backup.Click += new EventHandler(this.btn_Backup_Click);
			this.label2.AutoSize = true;
			this.label2.Location = new Point(12, 75);
			this.label2.Name = "label2";
			this.label2.TabIndex = 3;
			this.label2.Text = "Резервные копии:";
			this.lst_Backups.Location = new Point(12, 93);
			this.lst_Backups.Name = "lst_Backups";
			this.lst_Backups.Size = new Size(306, 134);
			this.lst_Backups.TabIndex = 4;
			this.btn_Restore.Location = new Point(12, 233);
			this.btn_Restore.Name = "btn_Restore";
			this.btn_Restore.Size = new Size(306, 23);
			this.btn_Restore.TabIndex = 5;
			this.btn_Restore.Text = "Восстановить из выбранной копии";
			this.btn_Restore.UseVisualStyleBackColor = true;
			this.btn_Restore.Click += new EventHandler(this.btn_Restore_Click);
			this.btn_OK.Location = new Point(162, 270);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new Size(75, 23);
			this.btn_OK.TabIndex = 6;
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
			this.btn_Cancel.DialogResult = DialogResult.Cancel;
			this.btn_Cancel.Location = new Point(243, 270);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new Size(75, 23);
			this.btn_Cancel.TabIndex = 7;
			this.btn_Cancel.Text = "Отмена";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.CancelButton = this.btn_Cancel;
			base.ClientSize = new Size(330, 305);
			base.Controls.Add(this.btn_Cancel);
			base.Controls.Add(this.btn_OK);
			base.Controls.Add(this.btn_Restore);
			base.Controls.Add(this.lst_Backups);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.btn_Backup);
			base.Controls.Add(this.cmb_Period);
			base.Controls.Add(this.label1);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Form_Backup";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Резервное копирование";
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Копии в папке Backup, новые сверху; в списке - дата создания, в Tag - путь
		/// </summary>
		private void RefreshList()
		{
			List<string> files = new List<string>(Directory.GetFiles(this.backuper.dir, "auto_*.dat"));
			// The comparer compares b with a to reverse the order, and it reads both files'
			// creation times again on every comparison.
			files.Sort(delegate (string a, string b) { return File.GetCreationTime(b).CompareTo(File.GetCreationTime(a)); });
			this.lst_Backups.Items.Clear();
			foreach (string file in files)
			{
				this.lst_Backups.Items.Add(new BackupFile(file));
			}
		}

		private void btn_Backup_Click(object sender, EventArgs e)
		{
			// Writes the main window's current employee list under the name the Backuper supplies,
			// then reloads the list so the new file shows up.
			this._adapter.ListBinarySerialize<Employee>(SystemVariables.MainForm.EmployeeList, this.backuper.AutoName);
			this.RefreshList();
		}

		private void btn_Restore_Click(object sender, EventArgs e)
		{
			BackupFile backup = (BackupFile)this.lst_Backups.SelectedItem;
			if (backup == null)
			{
				MessageBox.Show("Выберите резервную копию", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (MessageBox.Show("Восстановить данные из копии от " + backup + "?\r\nТекущий список сотрудников будет заменен.", "Резервное копирование", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			List<Employee> list;
			this._adapter.ListBinaryDeserialize<Employee>(out list, backup.Path);
			this.NewList = list;
			this.Restored = true;
			// Goes through the OK handler so that the period choice is also kept and the dialog
			// closes with OK.
			this.btn_OK_Click(sender, e);
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			this.FormPeriod = (BackupPreiod)this.cmb_Period.SelectedIndex;
			base.DialogResult = DialogResult.OK;
		}

		private class BackupFile
		{
			public BackupFile(string path)
			{
				this.Path = path;
			}

			public string Path { get; private set; }

			public override string ToString()
			{
				return File.GetCreationTime(this.Path).ToString("dd.MM.yyyy HH:mm:ss");
			}
		}
	}
}
