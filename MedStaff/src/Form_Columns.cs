/*
 * Dialog for choosing which columns of the employee table are shown. The constructor reads the
 * saved key list from the registry handler and adds every mapping to the list, ticking the ones
 * whose key was saved. OK writes the ticked keys back and closes the dialog with OK.
 */
namespace MedStaff
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Выбор видимых колонок таблицы сотрудников. Отмеченные ключи сохраняются в реестре
	/// в значении columns через '#'.
	/// </summary>
	public class Form_Columns : Form
	{
		private CheckedListBox checkedListBox1;
		private Button button1;
		private Button button2;
		private MedStaff.MyRegistry.Handler handler;
		/// <summary>
		/// Holds the mapping keys in the same order as the list items, so a checked item index is
		/// also an index into this list.
		/// </summary>
		private List<string> keys = new List<string>();

		public Form_Columns()
		{
			this.InitializeComponent();
			this.handler = new MedStaff.MyRegistry.Handler(SystemVariables.RegistryFolder);
			List<string> visible = new List<string>(this.handler.GetColumns("columns").Split('#'));
			foreach (KeyValuePair<string, string> column in this.handler.Mappings)
			{
				this.keys.Add(column.Key);
				this.checkedListBox1.Items.Add(column.Value, visible.Contains(column.Key));
			}
		}

		private void InitializeComponent()
		{
			this.checkedListBox1 = new CheckedListBox();
			this.button1 = new Button();
			this.button2 = new Button();
			base.SuspendLayout();
			this.checkedListBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.checkedListBox1.CheckOnClick = true;
			this.checkedListBox1.Location = new Point(12, 12);
			this.checkedListBox1.Name = "checkedListBox1";
			this.checkedListBox1.Size = new Size(260, 212);
			this.checkedListBox1.TabIndex = 0;
			this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button1.Location = new Point(116, 232);
			this.button1.Name = "button1";
			this.button1.Size = new Size(75, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "OK";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);
			this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button2.DialogResult = DialogResult.Cancel;
			this.button2.Location = new Point(197, 232);
			this.button2.Name = "button2";
			this.button2.Size = new Size(75, 23);
			this.button2.TabIndex = 2;
			this.button2.Text = "Отмена";
			this.button2.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.CancelButton = this.button2;
			base.ClientSize = new Size(284, 267);
			base.Controls.Add(this.button2);
			base.Controls.Add(this.button1);
			base.Controls.Add(this.checkedListBox1);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Form_Columns";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Колонки";
			base.ResumeLayout(false);
		}

		private void button1_Click(object sender, EventArgs e)
		{
			List<string> columns = new List<string>();
			foreach (int index in this.checkedListBox1.CheckedIndices)
			{
				columns.Add(this.keys[index]);
			}
			// Example: if keys A and C are ticked, "A#C" is stored; if nothing is ticked, an empty
			// string is stored.
			this.handler.SetValue("columns", string.Join("#", columns.ToArray()));
			base.DialogResult = DialogResult.OK;
		}
	}
}
