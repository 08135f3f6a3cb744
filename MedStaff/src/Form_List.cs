/*
 * Generic modal picker that lists items of type T by their Name property and returns the one
 * chosen. Items are found by reflection, so T needs public "Name" and "ID" properties. Search
 * rebinds the grid to a filtered copy of the list or back to the full one. Each selection path
 * indexes into whichever list is bound at that moment. A choice stores the item in SelectedItem
 * and closes the dialog with DialogResult.OK.
 */
namespace MedStaff
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Reflection;

	public class Form_List<T> : Form
	{
        IList<T> m_MyList;
		public Form_List(string name, IList<T> MyList, object value = null)
		{
			InitializeComponent();
			Text = name;
			val = value;
			this.Shown += new EventHandler(Form_List_Shown);

            grid1.DataSource = MyList;
            // Binding generates one column per property; only "Name" is left visible.
            if (grid1.Columns.Count > 0)
            {
                for (int i = 0; i < grid1.Columns.Count; i++)
                    if (grid1.Columns[i].Name != "Name") grid1.Columns[i].Visible = false;

                grid1.Focus();
            }
            // Kept so an empty search can restore the full list after filtering.
            m_MyList = MyList;
		}

        object m_SelectedItem;
        object val;

        /// <summary>
        /// Выделяет строку с тем же ID, что у переданного значения
        /// </summary>
        private void Form_List_Shown(object sender, EventArgs e)
        {
            if (val == null) return;
            // Reads ID by reflection from the value passed in and moves the current cell to the
            // first row whose bound item has an equal ID; with no match the grid's default row
            // stays current.
            object id = typeof(T).GetProperty("ID").GetValue(val, null);
            foreach (DataGridViewRow row in grid1.Rows)
                if (id.Equals(typeof(T).GetProperty("ID").GetValue(row.DataBoundItem, null)))
                {
                    grid1.CurrentCell = row.Cells["Name"];
                    break;
                }
        }

        public object SelectedItem
        {
            get { return m_SelectedItem; }
        }

        private void Search()
        {
            if (usrTextBox1.Text.Length > 0)
            {
                List<T> list= new List<T>();

                foreach (T item in m_MyList)
                {
                    object obj = (object)item;
                    string fullName = obj.GetType().GetProperty("Name").GetValue(obj,null).ToString();
                    // The match is a case-insensitive substring test, e.g. "ива" matches "Иванов"
                    // since both sides are lowercased.
                    if (fullName.ToLower().IndexOf(usrTextBox1.Text.ToLower()) != -1)
                        list.Add((T)obj);
                }

                // Setting DataSource to null first forces the grid to drop the old columns and
                // rows before rebinding.
                grid1.DataSource = null;
                grid1.DataSource = list;

                //Если результат поиска пустой, то выводим сообщение
                if (grid1.Rows.Count == 0)
                    MessageBox.Show("Ничего не найдено", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                grid1.DataSource = null;
                grid1.DataSource = m_MyList;
            }

            // Rebinding recreates the columns, so the non-Name columns must be hidden again each
            // time.
            if (grid1.Columns.Count > 0)
            {
                for (int i = 0; i < grid1.Columns.Count; i++)
                    if (grid1.Columns[i].Name != "Name") grid1.Columns[i].Visible = false;

                grid1.Focus();
            }
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (grid1.SelectedRows.Count==0) return;

            // DataSource must be an IList<T>. Before any search it is the list the caller passed.
            // The row index is used as the list index.
            IList<T> sourse = (IList<T>)grid1.DataSource;
            // After a search the bound list is the filtered copy, so the row index points into
            // that copy, not into m_MyList.
            m_SelectedItem = sourse[grid1.SelectedRows[0].Index];
            DialogResult = DialogResult.OK;
        }

        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the grid does the same as the Select button.
            if (e.KeyCode == Keys.Return)
            {
                if (grid1.SelectedRows.Count == 0) return;

                IList<T> sourse = (IList<T>)grid1.DataSource;
                m_SelectedItem = sourse[grid1.SelectedRows[0].Index];
                DialogResult = DialogResult.OK;
            }
        }

        private void loupeButton1_Click(object sender, EventArgs e)
        {
            Search();
        }

        private void usrTextBox1_KeyDown_(object sender, KeyEventArgs e)
        {
            if(e.KeyCode==Keys.Return)
                Search();
        }

        private void grid1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            Select(e);
        }

        private void grid1_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            Select(e);
        }

        private void Select(DataGridViewCellEventArgs e)
        {
            IList<T> sourse = (IList<T>)grid1.DataSource;
            // Uses the clicked row's index into the list bound at that moment; both double-click
            // events route here.
            m_SelectedItem = sourse[e.RowIndex];
            DialogResult = DialogResult.OK;
        }

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Panel panel2;
        private TextBox usrTextBox1;
        private DataGridView grid1;
        private Button loupeButton1;
        private Panel panel7;
        private Button btnSelect;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.loupeButton1 = new Button();
            this.usrTextBox1 = new TextBox();
            this.panel2 = new Panel();
            this.grid1 = new DataGridView();
            this.panel7 = new Panel();
            this.btnSelect = new Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).BeginInit();
            this.panel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.loupeButton1);
            this.panel1.Controls.Add(this.usrTextBox1);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(409, 40);
            this.panel1.TabIndex = 3;
            // 
            // loupeButton1
            // 
            this.loupeButton1.Anchor = AnchorStyles.Right;
            this.loupeButton1.Location = new Point(331, 8);
            this.loupeButton1.Name = "loupeButton1";
            this.loupeButton1.Size = new Size(72, 24);
            this.loupeButton1.TabIndex = 20;
            this.loupeButton1.Text = "Найти";
            this.loupeButton1.UseVisualStyleBackColor = true;
            this.loupeButton1.Click += new EventHandler(this.loupeButton1_Click);
            // 
            // usrTextBox1
            // 
            this.usrTextBox1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.usrTextBox1.BackColor = Color.Gainsboro;
            this.usrTextBox1.CausesValidation = false;
            this.usrTextBox1.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.usrTextBox1.ForeColor = Color.Black;
            this.usrTextBox1.Location = new Point(7, 10);
            this.usrTextBox1.Name = "usrTextBox1";
            this.usrTextBox1.Size = new Size(318, 20);
            this.usrTextBox1.TabIndex = 0;
            this.usrTextBox1.KeyDown += new KeyEventHandler(this.usrTextBox1_KeyDown_);
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.FromArgb(230, 240, 250);
            this.panel2.Controls.Add(this.grid1);
            this.panel2.Controls.Add(this.panel7);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 40);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(409, 276);
            this.panel2.TabIndex = 4;
            // 
            // grid1
            // 
            this.grid1.AllowUserToAddRows = false;
            this.grid1.AllowUserToDeleteRows = false;
            this.grid1.AllowUserToResizeColumns = false;
            this.grid1.AllowUserToResizeRows = false;
            this.grid1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.grid1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.grid1.BackgroundColor = Color.White;
            this.grid1.BorderStyle = BorderStyle.None;
            this.grid1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid1.ColumnHeadersVisible = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new Font("Tahoma", 8F);
            dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.Padding = new Padding(3);
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.grid1.DefaultCellStyle = dataGridViewCellStyle1;
            this.grid1.Dock = DockStyle.Fill;
            this.grid1.GridColor = Color.White;
            this.grid1.Location = new Point(0, 0);
            this.grid1.MultiSelect = false;
            this.grid1.Name = "grid1";
            this.grid1.ReadOnly = true;
            this.grid1.RowHeadersVisible = false;
            this.grid1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grid1.Size = new Size(409, 243);
            this.grid1.TabIndex = 25;
            this.grid1.CellContentDoubleClick += new DataGridViewCellEventHandler(this.grid1_CellContentDoubleClick);
            this.grid1.CellDoubleClick += new DataGridViewCellEventHandler(this.grid1_CellDoubleClick);
            this.grid1.KeyDown += new KeyEventHandler(this.grid1_KeyDown);
            // 
            // panel7
            // 
            this.panel7.BackColor = Color.White;
            this.panel7.Controls.Add(this.btnSelect);
            this.panel7.Dock = DockStyle.Bottom;
            this.panel7.Location = new Point(0, 243);
            this.panel7.Margin = new Padding(0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new Size(409, 33);
            this.panel7.TabIndex = 50;
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSelect.AutoSize = true;
            this.btnSelect.ForeColor = Color.Black;
            this.btnSelect.Location = new Point(331, 4);
            this.btnSelect.Margin = new Padding(13);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new Size(72, 24);
            this.btnSelect.TabIndex = 51;
            this.btnSelect.Text = "Выбрать";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
            // 
            // Form_List
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(409, 316);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Tahoma", 8F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(300, 300);
            this.Name = "Form_List";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Form_List";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid1)).EndInit();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
	}
}
