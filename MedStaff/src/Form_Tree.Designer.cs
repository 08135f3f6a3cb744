using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MedStaff
{
    public partial class Form_Tree<T>
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_Find = new System.Windows.Forms.Button();
            this.txt_SearchLine = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.panel7 = new System.Windows.Forms.Panel();
            this.btn_Slect = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.btn_Find);
            this.panel1.Controls.Add(this.txt_SearchLine);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(451, 40);
            this.panel1.TabIndex = 2;
            // 
            // btn_Find
            // 
            this.btn_Find.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.btn_Find.BackColor = System.Drawing.Color.Transparent;
            this.btn_Find.Location = new System.Drawing.Point(371, 5);
            this.btn_Find.Margin = new System.Windows.Forms.Padding(13);
            this.btn_Find.Name = "btn_Find";
            this.btn_Find.Size = new System.Drawing.Size(75, 24);
            this.btn_Find.TabIndex = 10;
            this.btn_Find.Text = "Найти";
            this.btn_Find.UseVisualStyleBackColor = false;
            this.btn_Find.Click += new System.EventHandler(this.Search);
            // 
            // txt_SearchLine
            // 
            this.txt_SearchLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_SearchLine.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txt_SearchLine.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
            this.txt_SearchLine.ForeColor = System.Drawing.Color.Black;
            this.txt_SearchLine.Location = new System.Drawing.Point(6, 8);
            this.txt_SearchLine.Name = "txt_SearchLine";
            this.txt_SearchLine.Size = new System.Drawing.Size(363, 20);
            this.txt_SearchLine.TabIndex = 0;
            this.txt_SearchLine.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_SearchLine_KeyDown_);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(240)))), ((int)(((byte)(250)))));
            this.panel2.Controls.Add(this.treeView1);
            this.panel2.Controls.Add(this.panel7);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 40);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(451, 409);
            this.panel2.TabIndex = 3;
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.White;
            this.treeView1.BorderStyle = ((System.Windows.Forms.BorderStyle)(System.Windows.Forms.BorderStyle.None));
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
            this.treeView1.ForeColor = System.Drawing.Color.Black;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(451, 376);
            this.treeView1.TabIndex = 20;
            this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            this.treeView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView1_KeyDown);
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.White;
            this.panel7.Controls.Add(this.btn_Slect);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel7.Location = new System.Drawing.Point(0, 376);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(451, 33);
            this.panel7.TabIndex = 30;
            // 
            // btn_Slect
            // 
            this.btn_Slect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Slect.AutoSize = true;
            this.btn_Slect.BackColor = System.Drawing.Color.Transparent;
            this.btn_Slect.ForeColor = System.Drawing.Color.Black;
            this.btn_Slect.Location = new System.Drawing.Point(371, 4);
            this.btn_Slect.Margin = new System.Windows.Forms.Padding(13);
            this.btn_Slect.Name = "btn_Slect";
            this.btn_Slect.Size = new System.Drawing.Size(75, 24);
            this.btn_Slect.TabIndex = 31;
            this.btn_Slect.Text = "Выбрать";
            this.btn_Slect.UseVisualStyleBackColor = false;
            this.btn_Slect.Click += new System.EventHandler(this.button2_Click);
            // 
            // Form_Tree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(451, 449);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "Form_Tree";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form_Tree";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.ResumeLayout(false);

        }

        public Form_Tree(string name, List<T> MyList)
        {
            InitializeComponent();
            this.Shown += new EventHandler(Form_Tree_Shown);
            Text = name;
            m_MyList = MyList;
            table = new Dictionary<object, List<T>>();
            foreach (T item in m_MyList)
            {
                object parent = item.GetType().GetProperty("Parent").GetValue(item, null);
                if (notNull(parent))
                {
                    if (table.ContainsKey(item.GetType().GetProperty("Parent").GetValue(item, null)))
                    {
                        List<T> lst = table[item.GetType().GetProperty("Parent").GetValue(item, null)];
                        lst.Add(item);
                    }
                    else
                    {
                        List<T> lst = new List<T>();
                        lst.Add(item);
                        table[item.GetType().GetProperty("Parent").GetValue(item, null)] = lst;
                    }
                }
            }
            treeView1.BeginUpdate();
            foreach (T t in m_MyList)
            {
                object parent = t.GetType().GetProperty("Parent").GetValue(t, null);
                if (notNull(parent))
                {
                    TreeNode treeNode = treeView1.Nodes.Add(t.GetType().GetProperty("Name").GetValue(t, null).ToString());
                    treeNode.Name = t.GetType().GetProperty("ID").GetValue(t, null).ToString();
                    treeNode.Tag = t;
                    List<T> lst = new List<T>();
                    if (table.ContainsKey(t.GetType().GetProperty("ID").GetValue(t, null)))
                    {
                        lst = table[t.GetType().GetProperty("ID").GetValue(t, null)];
                    }
                    LoadTree(t, treeNode, lst);
                }
            }
            treeView1.EndUpdate();
            treeView1.ExpandAll();
        }

        public Form_Tree(string name, List<T> MyList, object value)
        {
            InitializeComponent();
            this.Shown += new EventHandler(Form_Tree_Shown);
            Text = name;
            if (value.GetType().GetProperty("Kladr") != null)
            {
                List<T> tmp = new List<T>();
                foreach (T item in MyList)
                {
                    if (Convert.ToInt64(item.GetType().GetProperty("Parent").GetValue(item, null)) == Convert.ToInt64(value.GetType().GetProperty("Kladr").GetValue(value, null)))
                        tmp.Add(item);
                }
                PrepareList(tmp);
            }
            else
            {
                List<T> tmp = new List<T>();
                foreach (T item in MyList)
                {
                    if (Convert.ToInt64(item.GetType().GetProperty("Parent").GetValue(item, null)) == Convert.ToInt64(value.GetType().GetProperty("ID").GetValue(value, null)))
                        tmp.Add(item);
                }
                PrepareList(tmp);
            }
            table = new Dictionary<object, List<T>>();
            foreach (T item in m_MyList)
            {
                object parent = item.GetType().GetProperty("Parent").GetValue(item, null);
                if (notNull(parent))
                {
                    if (table.ContainsKey(item.GetType().GetProperty("Parent").GetValue(item, null)))
                    {
                        List<T> lst = table[item.GetType().GetProperty("Parent").GetValue(item, null)];
                        lst.Add(item);
                    }
                    else
                    {
                        List<T> lst = new List<T>();
                        lst.Add(item);
                        table[item.GetType().GetProperty("Parent").GetValue(item, null)] = lst;
                    }
                }
            }
            treeView1.BeginUpdate();
            foreach (T t in m_MyList)
            {
                object parent = t.GetType().GetProperty("Parent").GetValue(t, null);
                if (notNull(parent))
                {
                    TreeNode treeNode = treeView1.Nodes.Add(t.GetType().GetProperty("Name").GetValue(t, null).ToString());
                    treeNode.Name = t.GetType().GetProperty("ID").GetValue(t, null).ToString();
                    treeNode.Tag = t;

                    List<T> lst = new List<T>();
                    if (table.ContainsKey(t.GetType().GetProperty("ID").GetValue(t, null)))
                    {
                        lst = table[t.GetType().GetProperty("ID").GetValue(t, null)];
                    }
                    LoadTree(t, treeNode, lst);
                }
            }
            treeView1.EndUpdate();
            treeView1.ExpandAll();
        }

        public Form_Tree(string name, List<T> MyList, bool collapseall)
        {
            InitializeComponent();
            m_ParentTypeTree = true;
            this.Shown += new EventHandler(Form_Tree_Shown);
            Text = name;
            m_MyList = MyList;
            table = new Dictionary<object, List<T>>();
            foreach (T item in m_MyList)
            {
                object parent = GetValue(item, "ParentType");
                if (notNull(parent))
                {
                    if (table.ContainsKey(GetValue(item, "ParentType")))
                    {
                        List<T> lst = table[GetValue(item, "ParentType")];
                        lst.Add(item);
                    }
                    else
                    {
                        List<T> lst = new List<T>();
                        lst.Add(item);
                        table.Add(GetValue(item, "ParentType"), lst);
                    }
                }
            }
            treeView1.BeginUpdate();
            foreach (T t in m_MyList)
            {
                object parent = GetValue(t, "ParentType");
                if (!notNull(parent))
                {
                    TreeNode treeNode = treeView1.Nodes.Add(GetValue(t, "Name").ToString());
                    treeNode.Name = GetValue(t, "ID").ToString();
                    treeNode.Tag = t;

                    List<T> lst = new List<T>();
                    long key = Convert.ToInt64(GetValue(t, "ID"));
                    if (table.ContainsKey(key))
                    {
                        lst = table[key];
                    }
                    LoadTree(t, treeNode, lst);
                }
            }
            treeView1.EndUpdate();
            if (collapseall)
                treeView1.CollapseAll();
            else
                treeView1.ExpandAll();
        }

        private object GetValue<T0>(T0 item, string propertyName)
        {
            return item.GetType().GetProperty(propertyName).GetValue(item, null);
        }

        private object ChildKey(T item)
        {
            object id = GetValue(item, "ID");
            return m_ParentTypeTree ? (object)Convert.ToInt64(id) : id;
        }

        public void LoadTree(object element, TreeNode node, List<T> list)
        {
            object id = GetValue(element, "ID");
            foreach (T itm in list)
            {
                object parent = GetValue(itm, "ParentType");
                if (notNull(parent) && parent.ToString() == id.ToString())
                {
                    TreeNode trn = node.Nodes.Add(GetValue(itm, "Name").ToString());
                    trn.Name = GetValue(element, "ID").ToString();
                    trn.Tag = itm;

                    List<T> lst = new List<T>();
                    long key = Convert.ToInt64(GetValue(itm, "ID"));
                    if (table.ContainsKey(key))
                    {
                        lst = table[key];
                    }
                    LoadTree(itm, trn, lst);
                }
            }
        }

        private void Form_Tree_Shown(object sender, EventArgs e)
        {
            treeView1.Focus();
        }

        private void PrepareList(IEnumerable<T> anyList)
        {
            if (m_MyList == null)
            {
                m_MyList = new List<T>();
                if (m_MyList.Count > 0)
                    m_MyList.Clear();
                foreach (T itm in anyList)
                    m_MyList.Add(itm);
            }
        }

        private bool notNull(object value)
        {
            if (value == null)
                return false;
            if (Convert.ToInt64(value) == -1)
                return false;
            return true;
        }

        public object SelectedItem
        {
            get
            {
                return m_SelectedItem;
            }
        }

        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Nodes.Count == 0)
            {
                m_SelectedItem = e.Node.Tag;
                DialogResult = DialogResult.OK;
            }
        }

        private List<TreeNode> GetBranchLeafs(TreeNode node)
        {
            List<TreeNode> list = new List<TreeNode>();
            if (node.Nodes.Count == 0)
                list.Add(node);
            else
                foreach (TreeNode t in node.Nodes)
                {
                    List<TreeNode> list2 = GetBranchLeafs(t);
                    foreach (TreeNode t1 in list2)
                        list.Add(t1);
                }
            return list;
        }

        private void Validate(TreeNode node, string text)
        {
            List<TreeNode> list = GetBranchLeafs(node);
            bool flag = false;
            foreach (TreeNode t in list)
            {
                if (t.Text.ToLower().IndexOf(text.ToLower()) != -1)
                    flag = true;
            }

            if (flag == false)
            {
                remove.Add(node);
                return;
            }

            node.Expand();
            foreach (TreeNode t in node.Nodes)
            {
                Validate(t, text);
            }
        }

        private void Search(object sender, EventArgs e)
        {
            SearchTree();
        }

        private void SearchTree()
        {
            treeView1.BeginUpdate();
            this.Cursor = Cursors.WaitCursor;
            TextBox t = txt_SearchLine;
            if (t.Text.Length > 0)
            {
                while (treeView1.Nodes.Count > 0)
                {
                    treeView1.Nodes.RemoveAt(0);
                }
                foreach (T item in m_MyList)
                {
                    object parent = item.GetType().GetProperty(m_ParentTypeTree ? "ParentType" : "Parent").GetValue(item, null);
                    if (notNull(parent) != m_ParentTypeTree)
                    {
                        TreeNode treeNode = treeView1.Nodes.Add(item.GetType().GetProperty("Name").GetValue(item, null).ToString());
                        treeNode.Name = item.GetType().GetProperty("ID").GetValue(item, null).ToString();
                        treeNode.Tag = item;
                        List<T> lst = new List<T>();
                        if (table.ContainsKey(ChildKey(item)))
                        {
                            lst = table[ChildKey(item)];
                        }
                        LoadTree(item, treeNode, lst);
                    }
                }

                treeView1.ExpandAll();

                remove = new List<TreeNode>();
                foreach (TreeNode tn in treeView1.Nodes)
                {
                    Validate(tn, t.Text);
                }
                foreach (TreeNode tn in remove)
                {
                    tn.Remove();
                }
                if (treeView1.Nodes.Count == 0)
                {
                    MessageBox.Show("Ничего не найдено", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                //иначе показываем полное дерево
                while (treeView1.Nodes.Count > 0)
                {
                    treeView1.Nodes.RemoveAt(0);
                }
                foreach (T item in m_MyList)
                {
                    object parent = item.GetType().GetProperty(m_ParentTypeTree ? "ParentType" : "Parent").GetValue(item, null);
                    if (notNull(parent) != m_ParentTypeTree)
                    {
                        TreeNode treeNode = treeView1.Nodes.Add(item.GetType().GetProperty("Name").GetValue(item, null).ToString());
                        treeNode.Name = item.GetType().GetProperty("ID").GetValue(item, null).ToString();
                        treeNode.Tag = item;

                        List<T> lst = new List<T>();
                        if (table.ContainsKey(ChildKey(item)))
                        {
                            lst = table[ChildKey(item)];
                        }
                        LoadTree(item, treeNode, lst);
                    }
                }
                treeView1.ExpandAll();
            }

            this.Cursor = Cursors.Default;
            treeView1.EndUpdate();
        }

        private void treeView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (treeView1.SelectedNode == null)
                return;

            if (e.KeyCode == Keys.Enter && treeView1.SelectedNode.Nodes.Count == 0)
            {
                m_SelectedItem = treeView1.SelectedNode.Tag;
                DialogResult = DialogResult.OK;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode == null)
                return;

            if (treeView1.SelectedNode.Nodes.Count == 0)
            {
                m_SelectedItem = treeView1.SelectedNode.Tag;
                DialogResult = DialogResult.OK;
            }
        }

        private void txt_SearchLine_KeyDown_(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                SearchTree();
        }
        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btn_Find;
        private System.Windows.Forms.TextBox txt_SearchLine;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Button btn_Slect;
        private System.Windows.Forms.Panel panel7;
        private bool m_ParentTypeTree;
    }
}
