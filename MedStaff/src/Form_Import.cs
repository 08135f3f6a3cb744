/*
 * Lets the user choose an employee source file from the Import folder, check its records against
 * the main employee list, and copy all valid records or only the checked ones into the main store.
 * RefreshGrid lists the files and selects the first one. RefreshList2 then loads the selected file
 * into the le field and marks records that fail validation, while RefreshList1 mirrors
 * SystemVariables.MainForm.EmployeeList. Every transfer goes through TransferRecord, which looks
 * for an existing employee by ID or non-empty SNILS, then either changes the in-memory list or
 * sends TryBlock, SetEmployee and RemoveBlock requests when a connection string is set. The
 * yestoall flag carries the user's "overwrite all" answer through one batch and is cleared after a
 * batch finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using KladrSupport;
using MedStaff.Domain;
using MedStaff.Errors;
using MedStaff.Logging;
using MedStaff.Serialization;
using MedStaff.Utils;
using MedStaffBusiness;

namespace MedStaff
{
    /// <summary>
    /// Форма импорта
    /// </summary>
    public class Form_Import : Form
    {
        /// <summary>
        /// Adapter that reads and writes the binary source files and is handed on to Form_Source
        /// when a new source is created.
        /// </summary>
        private readonly IMsDataAdapter _adapter;
        public Form_Import(IMsDataAdapter adapter)
        {
            _adapter = adapter;
            InitializeComponent();
            // The context menu is attached only to the outer tree, so its three items always act
            // on tree_outer.SelectedNode.
            tree_outer.ContextMenuStrip = contextMenuStrip1;
            // These settings run after InitializeComponent, so they override the grid background,
            // border and header styles it assigned.
            grid_datasources.BackgroundColor = Color.FromArgb(250, 250, 250);
            grid_datasources.BorderStyle = BorderStyle.None;
            grid_datasources.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(163, 177, 206);
            grid_datasources.RowTemplate.DefaultCellStyle.SelectionBackColor = Color.FromArgb(228, 243, 236);
            grid_datasources.RowTemplate.DefaultCellStyle.SelectionForeColor = Color.Black;
            grid_datasources.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
            grid_datasources.ColumnHeadersDefaultCellStyle.Font = new Font("Tahoma", 9, FontStyle.Regular);
            grid_datasources.DefaultCellStyle.ForeColor = Color.Black;
            grid_datasources.DefaultCellStyle.Font = new Font("Tahoma", 9, FontStyle.Regular);
            // The lists are filled in the Load handler, not here, so the grid gets its data only
            // when the form is about to be shown.
            Load += OnFormImportLoad;
        }
        #region "Из InitializeComponent"
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container owns the context menu and tool tip, which were created with it, so
            // they are disposed here together.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_newSource = new System.Windows.Forms.Button();
            this.btn_deleteSource = new System.Windows.Forms.Button();
            this.grid_datasources = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tree_inner = new System.Windows.Forms.TreeView();
            this.label13 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tree_outer = new System.Windows.Forms.TreeView();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btn_transferAll = new System.Windows.Forms.Button();
            this.btn_transferOne = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.карточкаСотрудникаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.образованиеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.личноеДелоToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_datasources)).BeginInit();
            this.panel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btn_newSource);
            this.groupBox1.Controls.Add(this.btn_deleteSource);
            this.groupBox1.Controls.Add(this.grid_datasources);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(152)))), ((int)(((byte)(109)))));
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(582, 186);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Источники данных";
            // 
            // btn_newSource
            // 
            this.btn_newSource.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_newSource.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_newSource.Location = new System.Drawing.Point(420, 157);
            this.btn_newSource.Name = "btn_newSource";
            this.btn_newSource.Size = new System.Drawing.Size(75, 23);
            this.btn_newSource.TabIndex = 2;
            this.btn_newSource.Text = "Создать";
            this.btn_newSource.UseVisualStyleBackColor = true;
            this.btn_newSource.Click += new System.EventHandler(this.button5_Click);
            // 
            // btn_deleteSource
            // 
            this.btn_deleteSource.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_deleteSource.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_deleteSource.Location = new System.Drawing.Point(501, 157);
            this.btn_deleteSource.Name = "btn_deleteSource";
            this.btn_deleteSource.Size = new System.Drawing.Size(75, 23);
            this.btn_deleteSource.TabIndex = 1;
            this.btn_deleteSource.Text = "Удалить";
            this.btn_deleteSource.UseVisualStyleBackColor = true;
            this.btn_deleteSource.Click += new System.EventHandler(this.button4_Click);
            // 
            // grid_datasources
            // 
            this.grid_datasources.AllowUserToAddRows = false;
            this.grid_datasources.AllowUserToDeleteRows = false;
            this.grid_datasources.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grid_datasources.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.grid_datasources.BackgroundColor = System.Drawing.Color.White;
            this.grid_datasources.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid_datasources.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.grid_datasources.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid_datasources.ColumnHeadersVisible = false;
            this.grid_datasources.Dock = System.Windows.Forms.DockStyle.Top;
            this.grid_datasources.Location = new System.Drawing.Point(3, 19);
            this.grid_datasources.MultiSelect = false;
            this.grid_datasources.Name = "grid_datasources";
            this.grid_datasources.ReadOnly = true;
            this.grid_datasources.RowHeadersVisible = false;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid_datasources.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.grid_datasources.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_datasources.Size = new System.Drawing.Size(576, 135);
            this.grid_datasources.TabIndex = 0;
            this.grid_datasources.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(6, 192);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.panel1.Size = new System.Drawing.Size(582, 370);
            this.panel1.TabIndex = 2;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 6);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel3);
            this.splitContainer1.Panel1.Controls.Add(this.label13);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Size = new System.Drawing.Size(582, 364);
            this.splitContainer1.SplitterDistance = 290;
            this.splitContainer1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tree_inner);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 16);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.panel3.Size = new System.Drawing.Size(290, 348);
            this.panel3.TabIndex = 5;
            // 
            // tree_inner
            // 
            this.tree_inner.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tree_inner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree_inner.Font = new System.Drawing.Font("Tahoma", 9F);
            this.tree_inner.Location = new System.Drawing.Point(0, 6);
            this.tree_inner.Name = "tree_inner";
            this.tree_inner.Size = new System.Drawing.Size(290, 342);
            this.tree_inner.TabIndex = 0;
            this.tree_inner.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
            // 
            // label13
            // 
            this.label13.Dock = System.Windows.Forms.DockStyle.Top;
            this.label13.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.label13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(152)))), ((int)(((byte)(109)))));
            this.label13.Location = new System.Drawing.Point(0, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(290, 16);
            this.label13.TabIndex = 2;
            this.label13.Text = "Основное хранилище";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tree_outer);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 16);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.panel2.Size = new System.Drawing.Size(288, 348);
            this.panel2.TabIndex = 4;
            // 
            // tree_outer
            // 
            this.tree_outer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tree_outer.CheckBoxes = true;
            this.tree_outer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree_outer.Font = new System.Drawing.Font("Tahoma", 9F);
            this.tree_outer.Location = new System.Drawing.Point(36, 6);
            this.tree_outer.Name = "tree_outer";
            this.tree_outer.Size = new System.Drawing.Size(252, 342);
            this.tree_outer.TabIndex = 1;
            this.tree_outer.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView2_BeforeCheck);
            this.tree_outer.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView2_NodeMouseClick);
            this.tree_outer.DoubleClick += new System.EventHandler(this.OpenEmployee_DoubleClick);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btn_transferAll);
            this.panel4.Controls.Add(this.btn_transferOne);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(0, 6);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(36, 342);
            this.panel4.TabIndex = 0;
            // 
            // btn_transferAll
            // 
            this.btn_transferAll.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_transferAll.Location = new System.Drawing.Point(2, 33);
            this.btn_transferAll.Name = "btn_transferAll";
            this.btn_transferAll.Size = new System.Drawing.Size(31, 24);
            this.btn_transferAll.TabIndex = 2;
            this.btn_transferAll.Text = "<<";
            this.toolTip1.SetToolTip(this.btn_transferAll, "Импортировать всё");
            this.btn_transferAll.UseVisualStyleBackColor = true;
            this.btn_transferAll.Click += new System.EventHandler(this.TransferAllRecords_Click);
            // 
            // btn_transferOne
            // 
            this.btn_transferOne.Enabled = false;
            this.btn_transferOne.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_transferOne.Location = new System.Drawing.Point(2, 3);
            this.btn_transferOne.Name = "btn_transferOne";
            this.btn_transferOne.Size = new System.Drawing.Size(31, 24);
            this.btn_transferOne.TabIndex = 1;
            this.btn_transferOne.Text = "<";
            this.toolTip1.SetToolTip(this.btn_transferOne, "Импортировать выбранное");
            this.btn_transferOne.UseVisualStyleBackColor = true;
            this.btn_transferOne.Click += new System.EventHandler(this.TransferSelectedRecords_Click);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(152)))), ((int)(((byte)(109)))));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(288, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "Внешний источник";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.карточкаСотрудникаToolStripMenuItem,
            this.образованиеToolStripMenuItem,
            this.личноеДелоToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(187, 70);
            // 
            // карточкаСотрудникаToolStripMenuItem
            // 
            this.карточкаСотрудникаToolStripMenuItem.Name = "карточкаСотрудникаToolStripMenuItem";
            this.карточкаСотрудникаToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.карточкаСотрудникаToolStripMenuItem.Text = "Карточка сотрудника";
            this.карточкаСотрудникаToolStripMenuItem.Click += new System.EventHandler(this.карточкаСотрудникаToolStripMenuItem_Click);
            // 
            // образованиеToolStripMenuItem
            // 
            this.образованиеToolStripMenuItem.Name = "образованиеToolStripMenuItem";
            this.образованиеToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.образованиеToolStripMenuItem.Text = "Образование";
            this.образованиеToolStripMenuItem.Click += new System.EventHandler(this.образованиеToolStripMenuItem_Click);
            // 
            // личноеДелоToolStripMenuItem
            // 
            this.личноеДелоToolStripMenuItem.Name = "личноеДелоToolStripMenuItem";
            this.личноеДелоToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.личноеДелоToolStripMenuItem.Text = "Личное дело";
            this.личноеДелоToolStripMenuItem.Click += new System.EventHandler(this.личноеДелоToolStripMenuItem_Click);
            // 
            // Form_Import
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(594, 568);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "Form_Import";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Импорт данных";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Form_Import_KeyPress);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_datasources)).EndInit();
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private GroupBox groupBox1;
        private Button btn_newSource;
        private Button btn_deleteSource;
        /// <summary>
        /// Source files: column 0 shows the file name without .dat, and hidden column 1 holds the
        /// full path that every load, save and delete reads.
        /// </summary>
        private DataGridView grid_datasources;
        private Panel panel1;
        private SplitContainer splitContainer1;
        private Panel panel3;
        /// <summary>
        /// Employees already in the main list; each node's Tag is the Employee object taken from
        /// EmployeeList.
        /// </summary>
        private TreeView tree_inner;
        private Label label13;
        private Panel panel2;
        /// <summary>
        /// Employees from the selected source; the check boxes choose records for the single
        /// transfer, and BeforeCheck blocks checking records that fail validation.
        /// </summary>
        private TreeView tree_outer;
        private Panel panel4;
        private Button btn_transferAll;
        /// <summary>
        /// Starts disabled and is enabled by BeforeCheck once at least one node would be checked.
        /// </summary>
        private Button btn_transferOne;
        private Label label1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem карточкаСотрудникаToolStripMenuItem;
        private ToolStripMenuItem образованиеToolStripMenuItem;
        private ToolStripMenuItem личноеДелоToolStripMenuItem;
        private ToolTip toolTip1;
        #endregion

        /// <summary>
        /// Passed to Form_Employee when a card is opened, and to AddressManager when addresses are
        /// prepared before a transfer of all records.
        /// </summary>
        public List<KladrTerritory> SubjectRf { get; set; }
        /// <summary>
        /// Passed only to Form_Employee when an employee card is opened from either tree.
        /// </summary>
        public List<KladrClassificator> KladrClassificatorList { get; set; }

        #region "old"

        /// <summary>
        /// Загрузка окна импорта
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFormImportLoad(object sender, EventArgs e)
        {
            // RefreshGrid ends by calling RefreshList2, so after these two calls both trees are
            // filled.
            RefreshList1();
            RefreshGrid();
        }

        /// <summary>
        /// Редактирование сотрудника
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            // Edits an employee from the main list; on OK the edited data replaces the original in
            // EmployeeList and the whole list is written to employee.xml.
            if (tree_inner.SelectedNode != null)
            {
                // The Tag is the main-list object itself, which FindAndReplace uses to find the
                // entry to replace.
                var em = (Employee)tree_inner.SelectedNode.Tag;
                var frm = new Form_Employee(em);
                frm.SubjectRf = SubjectRf;
                frm.KladrClassificatorList = KladrClassificatorList;
                if (DialogResult.OK == frm.ShowDialog())
                {
                    SystemAdapter.FindAndReplace(SystemVariables.MainForm.EmployeeList, em, frm.FormData);
                    SystemAdapter.ListXmlSerialize(SystemVariables.MainForm.EmployeeList, "Employee", SystemVariables.CommonApplicationDataFolder + "employee.xml");
                }
                // The tree is rebuilt even when the dialog is cancelled, so node Tags keep
                // pointing at the current list objects.
                RefreshList1();
            }
        }

        /// <summary>
        /// Обновление списка сторонних данных
        /// </summary>
        private void RefreshList2()
        {
            // Rebuilds the outer tree from the file in the selected grid row and replaces le, the
            // list that the context-menu edits later write back to that file.
            Cursor = Cursors.WaitCursor;
            tree_outer.BeginUpdate();
            DataTable dt = (DataTable)grid_datasources.DataSource;
            // Nodes are removed one at a time from the front until the tree is empty.
            while (tree_outer.Nodes.Count > 0)
            {
                tree_outer.Nodes.RemoveAt(0);
            }
            // With no source files the tree stays empty and btn_transferAll keeps whatever state
            // it had before.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[grid_datasources.SelectedRows[0].Index];
                le = new List<MedStaff.Domain.Employee>();
                // row[1] is the hidden full-path column; the deserialized list replaces the empty
                // list assigned on the line above.
                _adapter.ListBinaryDeserialize<MedStaff.Domain.Employee>(out le, row[1].ToString());
                // Sorts by Employee's own comparison, so tree order follows it rather than file
                // order.
                le.Sort();
                foreach (Employee item in le)
                {
                    // Every loaded record is flagged as imported before it is validated and shown.
                    item.Import = true;
                }
                // b becomes true as soon as any record passes validation, and it decides whether
                // the transfer-all button is enabled.
                bool b = false;
                foreach (Employee item in le)
                {
                    var n = new TreeNode();
                    n.Text = item.FIO;
                    n.Tag = item;
                    var err = new ErrorWriter();
                    var records = SystemVariables.MainForm.StaffEntryList;
                    var el = SystemVariables.MainForm.EmployeeList;
                    // The && chain stops at the first failing check, so err holds only the errors
                    // of that step; for example, failed education leaves the employee and record
                    // checks unrun.
                    bool res = item.ValidateEducation(err) && item.ValidateEmployee(err, el) && item.ValidateRecords(err, records);
                    // A lone DismissalWithoutStaffEntryClose error still counts as a pass: that
                    // one error alone turns res to true, but the same error plus any other keeps
                    // the record failed.
                    if (!res && err.Exists(err.list, Error.DismissalWithoutStaffEntryClose))
                    {
                        if (err.list.Count == 1)
                        {
                            res = true;
                        }
                    }
                    if (!res)
                    {
                        // Failing records get a reddish background; the same rule in BeforeCheck
                        // stops them from being checked.
                        n.BackColor = Color.FromArgb(231, 201, 201);
                    }
                    else
                    {
                        b = true;
                    }
                    tree_outer.Nodes.Add(n);
                }
                btn_transferAll.Enabled = b;
            }
            tree_outer.EndUpdate();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Обновление списка системных данных
        /// </summary>
        private void RefreshList1()
        {
            // Rebuilds the inner tree from the main list in its current order, with no validation
            // or sorting, unlike RefreshList2.
            tree_inner.BeginUpdate();
            while (tree_inner.Nodes.Count > 0)
            {
                tree_inner.Nodes.RemoveAt(0);
            }
            foreach (Employee employee in SystemVariables.MainForm.EmployeeList)
            {
                var n = new TreeNode();
                n.Text = employee.FIO;
                n.Tag = employee;
                tree_inner.Nodes.Add(n);
            }
            tree_inner.EndUpdate();
        }

        /// <summary>
        /// Обновление источников данных
        /// </summary>
        private void RefreshGrid()
        {
            // Source files sit in an Import subfolder of the common data folder, created on first
            // use so that GetFiles does not fail on a missing folder.
            string path = SystemVariables.CommonApplicationDataFolder + @"Import\";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            DataTable dt = new DataTable();
            dt.Columns.Add("Файловые источники");
            dt.Columns.Add("Path");
            foreach (string file in Directory.GetFiles(path))
            {
                var dr = dt.NewRow();
                // Takes the last path segment as the display name and removes .dat; for example, a
                // path ending in Import\clinic.dat is shown as clinic.
                var s = file.Split('\\', '/');
                dr[0] = s[s.Length - 1].Replace(".dat", "");
                dr[1] = file;
                dt.Rows.Add(dr);
            }
            grid_datasources.DataSource = dt;

            // The path column stays bound but hidden; handlers read it through the DataTable row
            // at the selected grid index.
            grid_datasources.Columns[1].Visible = false;
            if (grid_datasources.Rows.Count > 0)
            {
                // Selecting the first row gives RefreshList2 a selected row to read the path from.
                grid_datasources.Rows[0].Selected = true;
            }
            // Reloads the outer tree for the source that is now selected.
            RefreshList2();
        }

        /// <summary>
        /// Создание внешнего источника
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button5_Click(object sender, EventArgs e)
        {
            // Form_Source is shown modally with the shared adapter, and the folder is rescanned
            // whatever the dialog returns.
            var frm = new Form_Source(_adapter);
            frm.ShowDialog();
            RefreshGrid();
        }

        /// <summary>
        /// Смена источника
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Any cell click, including a click on the row already selected, reloads the source
            // file and rebuilds the outer tree.
            RefreshList2();
        }

        /// <summary>
        /// Перезагружает у переданных записей в поля Кладр
        /// соответствующие значения в зависимости от текущего содержимого поля Адрес
        /// </summary>
        /// <param name="employees"></param>
        /// <param name="worker"></param>
        private void PrepareAddressKladrFields(List<Employee> employees, BackgroundWorker worker) {
            // A new AddressManager is built for each call from SubjectRf, the worker and
            // Program.Kladrdata, and it fills the address data of the given employees.
            try {
                var manager = new AddressManager(SubjectRf, worker, Program.Kladrdata);
                manager.FillAddress(employees);
            }
            catch(Exception ex) {
                // Any failure is rethrown under a fixed message with the original exception kept
                // as InnerException, so the logged error still shows the cause.
                var message = "Ошибка при подготовке поля Адрес карточки сотрудника";
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// Перенос одной записи
        /// </summary>
        /// <param name="employee"></param>
        private void TransferRecord(Employee employee)
        {
            // The match lookup, the ID change and the save all work on the value returned by
            // Utility.Duplicate, not on the node's own object.
            var employeeCopy = Utility.Duplicate(employee);
            // A non-empty result is the ID of the first main-list employee that has the same ID or
            // the same non-empty SNILS.
            var id = Exists(SystemVariables.MainForm.EmployeeList, employeeCopy);
            if (id != Guid.Empty)
            {
                // The imported record takes the existing ID, so Replace or SetEmployee overwrites
                // that employee instead of adding a second one.
                employeeCopy.ID = id;
                // Once the user has chosen the first Form_Alert option, later matches in the same
                // batch are overwritten without asking.
                if (yestoall)
                {
                    // Only this automatic overwrite path clears Import on the record before saving
                    // it.
                    employeeCopy.Import = false;
                    // A non-empty connection string selects the database path; an empty one means
                    // the in-memory list, which the click handlers then write to employee.xml.
                    if (SystemVariables.MainForm.ConnectionString.Length > 0)
                    {
                        var gr = new MSData.MSDBRequest();
                        // TryBlock asks the server to lock this employee for this machine; an
                        // empty result string counts as success, and any other result means
                        // nothing is written.
                        gr.Operation = "TryBlock";
                        gr.Parameters = new object[2];
                        gr.Parameters[0] = id;
                        gr.Parameters[1] = Environment.MachineName;
                        MSData.MSDBResponse resp = SystemVariables.MainForm.obj.SendRequest(gr);
                        if (resp.Result.ToString().Length == 0)
                        {
                            employeeCopy.ID = id;
                            MSData.MSDBRequest req = new MSData.MSDBRequest();
                            req.Operation = "SetEmployee";
                            req.Parameters = new object[2];
                            // Converter.MigrateBack converts the domain object into the value sent
                            // with SetEmployee, together with the machine name.
                            req.Parameters[0] = Converter.MigrateBack(employeeCopy);
                            req.Parameters[1] = Environment.MachineName;
                            MSData.MSDBResponse res = SystemVariables.MainForm.obj.SendRequest(req);
                            MSData.MSDBRequest git = new MSData.MSDBRequest();
                            // RemoveBlock releases the lock taken by TryBlock; it is sent after
                            // SetEmployee returns, and neither response is checked.
                            git.Operation = "RemoveBlock";
                            git.Parameters = new object[2];
                            git.Parameters[0] = id;
                            git.Parameters[1] = Environment.MachineName;
                            MSData.MSDBResponse gres = SystemVariables.MainForm.obj.SendRequest(git);
                        }
                    }
                    else
                    {
                        // Without a database, the first main-list entry that matches by ID or
                        // SNILS is replaced by this record.
                        Replace(SystemVariables.MainForm.EmployeeList, employeeCopy);
                    }
                }
                else
                {
                    // Form_Alert asks about the match: res 1 overwrites and sets yestoall for the
                    // rest of the batch, res 2 overwrites only this record, and any other answer
                    // or a result other than OK leaves the existing employee unchanged.
                    var ask = new Form_Alert(employeeCopy.FIO);
                    if (ask.ShowDialog() == DialogResult.OK)
                    {
                        if (ask.res == 1)
                        {
                            yestoall = true;
                            if (SystemVariables.MainForm.ConnectionString.Length > 0)
                            {
                                var gr = new MSData.MSDBRequest();
                                gr.Operation = "TryBlock";
                                gr.Parameters = new object[2];
                                gr.Parameters[0] = id;
                                gr.Parameters[1] = Environment.MachineName;
                                MSData.MSDBResponse resp = SystemVariables.MainForm.obj.SendRequest(gr);
                                if (resp.Result.ToString().Length == 0)
                                {
                                    employeeCopy.ID = id;
                                    MSData.MSDBRequest req = new MSData.MSDBRequest();
                                    req.Operation = "SetEmployee";
                                    req.Parameters = new object[2];
                                    req.Parameters[0] = Converter.MigrateBack(employeeCopy);
                                    req.Parameters[1] = Environment.MachineName;
                                    MSData.MSDBResponse res = SystemVariables.MainForm.obj.SendRequest(req);
                                    MSData.MSDBRequest git = new MSData.MSDBRequest();
                                    git.Operation = "RemoveBlock";
                                    git.Parameters = new object[2];
                                    git.Parameters[0] = id;
                                    git.Parameters[1] = Environment.MachineName;
                                    MSData.MSDBResponse gres = SystemVariables.MainForm.obj.SendRequest(git);
                                }
                            }
                            else
                            {
                                Replace(SystemVariables.MainForm.EmployeeList, employeeCopy);
                            }
                        }
                        else if (ask.res == 2)
                        {
                            if (SystemVariables.MainForm.ConnectionString.Length > 0)
                            {
                                var gr = new MSData.MSDBRequest();
                                gr.Operation = "TryBlock";
                                gr.Parameters = new object[2];
                                gr.Parameters[0] = id;
                                gr.Parameters[1] = Environment.MachineName;
                                MSData.MSDBResponse resp = SystemVariables.MainForm.obj.SendRequest(gr);
                                if (resp.Result.ToString().Length == 0)
                                {
                                    employeeCopy.ID = id;
                                    MSData.MSDBRequest req = new MSData.MSDBRequest();
                                    req.Operation = "SetEmployee";
                                    req.Parameters = new object[2];
                                    req.Parameters[0] = Converter.MigrateBack(employeeCopy);
                                    req.Parameters[1] = Environment.MachineName;
                                    MSData.MSDBResponse res = SystemVariables.MainForm.obj.SendRequest(req);
                                    MSData.MSDBRequest git = new MSData.MSDBRequest();
                                    git.Operation = "RemoveBlock";
                                    git.Parameters = new object[2];
                                    git.Parameters[0] = id;
                                    git.Parameters[1] = Environment.MachineName;
                                    MSData.MSDBResponse gres = SystemVariables.MainForm.obj.SendRequest(git);
                                }
                            }
                            else
                            {
                                Replace(SystemVariables.MainForm.EmployeeList, employeeCopy);
                            }
                        }
                    }

                }
            }
            else
            {

                // No match: the record gets a new Guid and is either added to the main list or
                // sent with SetEmployee, depending on the connection string.
                if (SystemVariables.MainForm.ConnectionString.Length == 0)
                {
                    employeeCopy.ID = Guid.NewGuid();
                    SystemVariables.MainForm.EmployeeList.Add(employeeCopy);
                }
                else
                {
                    employeeCopy.ID = Guid.NewGuid();
                    var gr = new MSData.MSDBRequest();
                    gr.Operation = "SetEmployee";
                    gr.Parameters = new object[2];
                    gr.Parameters[0] = Converter.MigrateBack(employeeCopy);
                    gr.Parameters[1] = Environment.MachineName;
                    MSData.MSDBResponse res = SystemVariables.MainForm.obj.SendRequest(gr);
                }
            }
        }

        /// <summary>
        /// Перенести все записи
        /// </summary>
        /// <returns></returns>
        private bool TransferAllRecords(BackgroundWorker worker)
        {
            // Given to Form_Import_Loader as a DelegateLoad; each node is validated again with the
            // same rule as RefreshList2, so reddish nodes are left out.
            var list_transfer = new List<Employee>();
            foreach (TreeNode item in tree_outer.Nodes)
            {
                var err = new ErrorWriter();
                // Validation runs on the duplicate, but the node's own Employee is what gets
                // queued for transfer.
                var em = Utility.Duplicate(((Employee)item.Tag));
                var records = SystemVariables.MainForm.StaffEntryList;
                var employees = SystemVariables.MainForm.EmployeeList;
                bool res = em.ValidateEducation(err) && em.ValidateEmployee(err, employees) && em.ValidateRecords(err, records);
                if (!res && err.Exists(err.list, Error.DismissalWithoutStaffEntryClose))
                {
                    if (err.list.Count == 1)
                    {
                        res = true;
                    }
                }
                if (res)
                {
                        list_transfer.Add(((Employee)item.Tag));
                }
            }

            // Addresses are prepared for the whole batch before any record is transferred, so a
            // failure here stops the import before anything is written.
            PrepareAddressKladrFields(list_transfer, worker);
            foreach (var item in list_transfer)
            {
                TransferRecord(item);
            }
            // Always returns true; problems reach the caller only as exceptions.
            return true;
        }

        /// <summary>
        /// Перенести выбранные записи
        /// </summary>
        private void TransferSelectedRecord()
        {
            // Выбранные записи
            foreach (TreeNode item in tree_outer.Nodes)
            {
                // Only checked nodes are transferred; BeforeCheck has already kept failing records
                // from being checked, and no address preparation happens on this path.
                if (item.Checked)
                {
                    TransferRecord(((Employee)item.Tag));
                }
            }
        }

        /// <summary>
        /// Нажатие на кнопку переноса выбранных записей
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TransferSelectedRecords_Click(object sender, EventArgs e)
        {
            // This batch runs on the UI thread; employee.xml is written only in local mode,
            // because the database path saves each record as it goes.
            if (MessageBox.Show("Перенести выбранные записи?", "Импорт данных",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                TransferSelectedRecord();
                if (SystemVariables.MainForm.ConnectionString.Length == 0)
                {
                    SystemAdapter.ListXmlSerialize(SystemVariables.MainForm.EmployeeList, "Employee", SystemVariables.CommonApplicationDataFolder + "employee.xml");
                }
                RefreshList1();
                // Clearing yestoall makes the next batch ask again about each match.
                yestoall = false;
            }
        }

        /// <summary>
        /// Нажатие на кнопку переноса всех записей
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TransferAllRecords_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Перенести все записи?", "Импорт данных",
                     MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The transfer runs inside the modal Form_Import_Loader, and its Error property is
                // checked after the dialog closes.
                DelegateLoad load = TransferAllRecords;
                Form_Import_Loader f = new Form_Import_Loader(load);
                f.ShowDialog();
                if (f.Error != null)
                {
                    // On error the details go to the system log, employee.xml is not written, the
                    // inner tree is not refreshed and yestoall is not cleared.
                    SystemLoggin.Write("Error while Import Employees");
                    SystemLoggin.Write(f.Error.ToString());
                    MessageBox.Show("Ошибка во время импорта сотрудников. Для получения подробной информации об ошибке, обратитесь к лог файлу системы.");
                }
                else
                {
                    if (SystemVariables.MainForm.ConnectionString.Length == 0)
                    {
                        SystemAdapter.ListXmlSerialize(SystemVariables.MainForm.EmployeeList, "Employee", SystemVariables.CommonApplicationDataFolder + "employee.xml");
                    }
                    RefreshList1();
                    yestoall = false;
                }
            }
        }

        /// <summary>
        /// Проверка на наличие записи с таким же Guid или непустым СНИЛС
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        private Guid Exists<T>(List<T> list, T obj)
        {
            // ID and SNILS are read by reflection, so T must expose both properties, and a null
            // SNILS value would throw on ToString.
            Guid id = (Guid)(typeof(T).GetProperty("ID").GetValue(obj, null));
            string SNILS = typeof(T).GetProperty("SNILS").GetValue(obj, null).ToString();
            foreach (T item in list)
            {
                Guid id2 = (Guid)(typeof(T).GetProperty("ID").GetValue(item, null));
                string SNILS2 = typeof(T).GetProperty("SNILS").GetValue(item, null).ToString();
                // IDs are compared as strings; a SNILS match counts only if something is left
                // after removing dashes and trimming whitespace, for example "123-456" matches an
                // equal value while "--- " never matches.
                if (id2.ToString() == id.ToString() || (SNILS2 == SNILS && SNILS.Replace("-", "").Trim().Length > 0))
                {
                    // The first match wins; its own ID is returned, which differs from obj's ID
                    // when the match came through SNILS.
                    return id2;
                }
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Заменить
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="obj"></param>
        private void Replace<T>(List<T> list, T obj)
        {
            // Uses the same match rule as Exists and replaces the first matching entry; with no
            // match the list is left unchanged.
            Guid id = (Guid)(typeof(T).GetProperty("ID").GetValue(obj, null));
            string SNILS = typeof(T).GetProperty("SNILS").GetValue(obj, null).ToString();
            foreach (T item in list)
            {
                Guid id2 = (Guid)(typeof(T).GetProperty("ID").GetValue(item, null));
                string SNILS2 = typeof(T).GetProperty("SNILS").GetValue(item, null).ToString();
                if (id2.ToString() == id.ToString() || (SNILS2 == SNILS && SNILS.Replace("-", "").Trim().Length > 0))
                {
                    // The method returns right after the assignment, so the foreach never moves on
                    // after the list has been changed.
                    int index = list.IndexOf(item);
                    list[index] = obj;
                    return;
                }
            }
        }

        /// <summary>
        /// Просмотр карточки сотрудника внешнего источника
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenEmployee_DoubleClick(object sender, EventArgs e)
        {
            if (tree_outer.SelectedNode != null)
            {
                // The node is remembered by its text because OpenSelectedEmployee can rebuild the
                // tree, which leaves the old node detached.
                TreeNode node = tree_outer.SelectedNode;
                OpenSelectedEmployee();
                foreach (TreeNode item2 in tree_outer.Nodes)
                {
                    // Selects the first node whose text equals the old FIO, so with equal names
                    // the first one is chosen.
                    if (item2.Text.Equals(node.Text))
                    {
                        tree_outer.SelectedNode = tree_outer.Nodes[item2.Index];
                        break;
                    }
                }
            }
        }

        private void treeView2_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // Runs before a check box changes; a record that fails the same validation as in
            // RefreshList2 can be neither checked nor unchecked.
            var item = (MedStaff.Domain.Employee)e.Node.Tag;
            var err = new ErrorWriter();
            var records = SystemVariables.MainForm.StaffEntryList;
            var el = SystemVariables.MainForm.EmployeeList;
            bool res = item.ValidateEducation(err) && item.ValidateEmployee(err, el) && item.ValidateRecords(err, records);
            if (!res && err.Exists(err.list, Error.DismissalWithoutStaffEntryClose))
            {
                if (err.list.Count == 1)
                {
                    res = true;
                }
            }
            if (res)
            {
                // Counts the nodes checked before the change, then applies the pending toggle: for
                // example, two checked plus checking this node gives 3, and unchecking one of two
                // gives 1.
                int i = 0;
                foreach (TreeNode item2 in tree_outer.Nodes)
                {
                    if (item2.Checked)
                    {
                        i++;
                    }
                }
                if (!e.Node.Checked)
                {
                    i++;
                }
                else
                {
                    i--;
                }
                // The single-transfer button is enabled while at least one node would be checked.
                if (i > 0)
                {
                    btn_transferOne.Enabled = true;
                }
                else
                {
                    btn_transferOne.Enabled = false;
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void карточкаСотрудникаToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the same card as a double-click, but does not restore the selection
            // afterwards.
            OpenSelectedEmployee();
        }

        /// <summary>
        /// Открыть карточку выбранного сотрудника внешнего источника
        /// </summary>
        private void OpenSelectedEmployee()
        {
            if (tree_outer.SelectedNode == null)
            {
                return;
            }
            var em = (MedStaff.Domain.Employee)tree_outer.SelectedNode.Tag;
            var frm = new Form_Employee(em);
            frm.SubjectRf = SubjectRf;
            frm.KladrClassificatorList = KladrClassificatorList;
            if (DialogResult.OK == frm.ShowDialog())
            {
                // The edit replaces the entry in le, le is written back to the selected source
                // file, and the tree is rebuilt from it, so changes to source records are kept in
                // the file.
                SystemAdapter.FindAndReplace(le, em, frm.FormData);
                DataTable dt = (DataTable)grid_datasources.DataSource;
                // Relies on the selected grid row still being the file that le was loaded from.
                DataRow row = dt.Rows[grid_datasources.SelectedRows[0].Index];
                _adapter.ListBinarySerialize(le, row[1].ToString());
                RefreshList2();
            }
        }

        private void образованиеToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tree_outer.SelectedNode == null)
            {
                return;
            }
            // Same save-back flow as OpenSelectedEmployee, but edits through Form_Education and
            // does not pass the address lists.
            var em = (MedStaff.Domain.Employee)tree_outer.SelectedNode.Tag;
            var frm = new Form_Education(em);
            if (DialogResult.OK == frm.ShowDialog())
            {
                SystemAdapter.FindAndReplace(le, em, frm.FormData);
                DataTable dt = (DataTable)grid_datasources.DataSource;
                DataRow row = dt.Rows[grid_datasources.SelectedRows[0].Index];
                _adapter.ListBinarySerialize(le, row[1].ToString());
                RefreshList2();
            }
        }

        private void личноеДелоToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tree_outer.SelectedNode == null)
            {
                return;
            }
            // Same save-back flow as OpenSelectedEmployee, but edits through Form_Card and does
            // not pass the address lists.
            var em = (MedStaff.Domain.Employee)tree_outer.SelectedNode.Tag;
            var frm = new Form_Card(em);
            if (DialogResult.OK == frm.ShowDialog())
            {
                SystemAdapter.FindAndReplace(le, em, frm.FormData);
                DataTable dt = (DataTable)grid_datasources.DataSource;
                DataRow row = dt.Rows[grid_datasources.SelectedRows[0].Index];
                _adapter.ListBinarySerialize(le, row[1].ToString());
                RefreshList2();
            }
        }

        private void treeView2_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right-click selects the node under the mouse, so the context menu acts on that
            // node rather than on the earlier selection.
            if (e.Button == MouseButtons.Right)
            {
                tree_outer.SelectedNode = e.Node;
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Удалить внешний источник данных?", "Импорт данных", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Deletes the selected source file from disk and rescans the folder; RefreshGrid
                // already calls RefreshList2, so the tree is rebuilt twice.
                if (grid_datasources.SelectedRows.Count > 0)
                {
                    var dt = (DataTable)grid_datasources.DataSource;
                    var row = dt.Rows[grid_datasources.SelectedRows[0].Index];
                    File.Delete(row[1].ToString());
                    RefreshGrid();
                    RefreshList2();
                }
            }
        }

        /// <summary>
        /// Закрытие формы по нажатию клавиши Esc
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Import_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPreview is on, so the form sees Esc before the focused control does, and setting
            // DialogResult closes a form shown modally.
            if (e.KeyChar == (char)Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        #region "Variables"
        /// <summary>
        /// Список сотрудников из выбранного файлового источника
        /// </summary>
        List<Employee> le;

        /// <summary>
        /// Отключение системы оповещения при наличии однофамильцев в системе
        /// </summary>
        bool yestoall;
        #endregion
        #endregion
    }
}
