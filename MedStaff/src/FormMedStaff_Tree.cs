/*
 * Shows a flat list of items as a tree in a pick-one dialog and returns the chosen item. Each item
 * is read through reflection, using public properties named Parent, ID and Name. The constructors
 * group children under their Parent value in a shared table, add every item with a null Parent as
 * a root, and let LoadTree attach descendants recursively. When the form is shown, the tree
 * selects a preset value or the last cached choice for the type. Search rebuilds the tree and
 * prunes branches that don't match. Double-click or Enter stores the chosen node's Tag in
 * SelectedItem, records it in the main form's per-type cache and closes with OK, while Escape
 * closes with Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MedStaff.Dictionaries;
using System.Reflection;

namespace MedStaff
{
    /// <summary>
    /// T must expose public Parent, ID and Name properties. GetProperty returns null for a missing
    /// name, and the GetValue call on that null throws.
    /// </summary>
    public class FormMedStaff_Tree<T> : Form
    {
        /// <summary>
        /// Keeps the full source list so Search can rebuild the whole tree each time, including
        /// branches pruned by an earlier search.
        /// </summary>
        private List<T> m_MyList;

        /// <summary>
        /// everyNode sets selectAll, which lets Enter and double-click accept branch nodes as well
        /// as leaves. value is the item to preselect and may be null or DBNull.
        /// </summary>
        public FormMedStaff_Tree(string name, List<T> MyList, object value, bool everyNode)
        {
            InitializeComponent();
            selectAll = everyNode;
            val = value;
            this.Shown += new EventHandler(Form_Tree_Shown);
            Text = name;
            m_MyList = MyList;
            // Keys are the boxed Parent values, and lookups later use boxed ID values, so a child
            // is found only when its Parent equals its parent's ID under the dictionary's default
            // Equals; for example, an int 5 Parent matches an int 5 ID.
            table = new Dictionary<object, List<T>>();
            foreach (T element in m_MyList)
            {
                object parent = element.GetType().GetProperty("Parent").GetValue(element, null);
                if (parent != null)
                {
                    if (table.ContainsKey(element.GetType().GetProperty("Parent").GetValue(element, null)))
                    {
                        List<T> list = table[element.GetType().GetProperty("Parent").GetValue(element, null)];
                        list.Add(element);
                    }
                    else
                    {
                        List<T> list = new List<T>();
                        list.Add(element);
                        table[element.GetType().GetProperty("Parent").GetValue(element, null)] = list;
                    }
                }
            }
            // BeginUpdate holds off repainting while many nodes are added; EndUpdate below lets it
            // repaint once.
            treeView1.BeginUpdate();
            foreach (T element in m_MyList)
            {
                object parent = element.GetType().GetProperty("Parent").GetValue(element, null);
                if (parent == null)
                {
                    // Node Text shows Name, node Name holds the ID as a string for Find lookups,
                    // and Tag keeps the item itself so handlers can return it.
                    TreeNode child = treeView1.Nodes.Add(element.GetType().GetProperty("Name").GetValue(element, null).ToString());
                    child.Name = element.GetType().GetProperty("ID").GetValue(element, null).ToString();
                    child.Tag = element;
                    List<T> list = new List<T>();
                    // A root with no table entry keeps the empty list, so LoadTree adds nothing
                    // under it.
                    if (table.ContainsKey(element.GetType().GetProperty("ID").GetValue(element, null)))
                    {
                        list = table[element.GetType().GetProperty("ID").GetValue(element, null)];
                    }
                    LoadTree(element, child, list);
                }
            }
            treeView1.EndUpdate();
            // KLADR trees start collapsed and every other type starts fully expanded.
            if (typeof(KLADR) == typeof(T))
            {
                treeView1.CollapseAll();
            }
            else
            {
                treeView1.ExpandAll();
            }
            if (typeof(EthnicGroup) == typeof(T))
            {
                // Requires a node keyed "1" to exist, because taking [0] of an empty Find result
                // throws.
                treeView1.SelectedNode = treeView1.Nodes.Find("1", true)[0];
            }
            // Preselects the current user's territory, looked up by its ID string. Form_Tree_Shown
            // runs later and can replace this selection when a value or cached item exists.
            if (typeof(Territory) == typeof(T) && SystemVariables.MainForm != null)
            {
                treeView1.SelectedNode = treeView1.Nodes.Find(SystemVariables.MainForm.AppUser.Terr.ID.ToString(), true)[0];
            }
        }

        /// <summary>
        /// Does the same build as the other constructor but leaves selectAll false, so Enter
        /// accepts only leaves, plus the SertificateSpeciality rule in the handlers.
        /// </summary>
        public FormMedStaff_Tree(string name, List<T> MyList, object value)
        {
            InitializeComponent();
            val = value;
            this.Shown += new EventHandler(Form_Tree_Shown);
            Text = name;
            m_MyList = MyList;
            table = new Dictionary<object, List<T>>();
            foreach (T element in m_MyList)
            {
                object parent = element.GetType().GetProperty("Parent").GetValue(element, null);
                if (parent != null)
                {
                    if (table.ContainsKey(element.GetType().GetProperty("Parent").GetValue(element, null)))
                    {
                        List<T> list = table[element.GetType().GetProperty("Parent").GetValue(element, null)];
                        list.Add(element);
                    }
                    else
                    {
                        List<T> list = new List<T>();
                        list.Add(element);
                        table[element.GetType().GetProperty("Parent").GetValue(element, null)] = list;
                    }
                }
            }
            treeView1.BeginUpdate();
            foreach (T element in m_MyList)
            {
                object parent = element.GetType().GetProperty("Parent").GetValue(element, null);
                if (parent == null)
                {
                    TreeNode child = treeView1.Nodes.Add(element.GetType().GetProperty("Name").GetValue(element, null).ToString());
                    child.Name = element.GetType().GetProperty("ID").GetValue(element, null).ToString();
                    child.Tag = element;
                    List<T> list = new List<T>();
                    if (table.ContainsKey(element.GetType().GetProperty("ID").GetValue(element, null)))
                    {
                        list = table[element.GetType().GetProperty("ID").GetValue(element, null)];
                    }
                    LoadTree(element, child, list);
                }
            }
            treeView1.EndUpdate();
            if (typeof(KLADR) == typeof(T))
            {
                treeView1.CollapseAll();
            }
            else
            {
                treeView1.ExpandAll();
            }
            if (typeof(EthnicGroup) == typeof(T))
            {
                treeView1.SelectedNode = treeView1.Nodes.Find("1", true)[0];
            }
            if (typeof(Territory) == typeof(T) && SystemVariables.MainForm != null)
            {
                treeView1.SelectedNode = treeView1.Nodes.Find(SystemVariables.MainForm.AppUser.Terr.ID.ToString(), true)[0];
            }
        }

        /// <summary>
        /// Runs after the constructor's own selections, so a preset value takes precedence over
        /// them, and the cached last choice is used only when no value was given. Focus is moved to
        /// the tree at the end so Enter and keyboard navigation work at once.
        /// </summary>
        private void Form_Tree_Shown(object sender, EventArgs e)
        {
            if (val != null && val != DBNull.Value)
            {
                // Reads ID through typeof(T), so val must be an instance of T.
                string k = typeof(T).GetProperty("ID").GetValue(val, null).ToString();
                // Selects only when a node with that key exists. EnsureVisible expands ancestors
                // and scrolls, which matters for collapsed KLADR trees.
                if (treeView1.Nodes.Find(k, true) != null && treeView1.Nodes.Find(k, true).Length > 0)
                {
                    treeView1.SelectedNode = treeView1.Nodes.Find(k, true)[0];
                    treeView1.SelectedNode.EnsureVisible();
                }
            }
            else if (SystemVariables.MainForm != null && SystemVariables.MainForm.Cache.ContainsKey(typeof(T)))
            {
                // Falls back to the item last confirmed for this type, which the selection
                // handlers store in the shared cache.
                object v = SystemVariables.MainForm.Cache[typeof(T)];
                string k = typeof(T).GetProperty("ID").GetValue(v, null).ToString();
                if (treeView1.Nodes.Find(k, true) != null && treeView1.Nodes.Find(k, true).Length > 0)
                {
                    treeView1.SelectedNode = treeView1.Nodes.Find(k, true)[0];
                    treeView1.SelectedNode.EnsureVisible();
                }
            }
            treeView1.Focus();
        }

        /// <summary>
        /// Walks the items in list that name element as Parent, comparing the ToString forms; for
        /// example, Parent 7 and ID 7 match even when their boxed types differ. Each match becomes
        /// a child node, and LoadTree recurses with that child's own list from table. Only items
        /// reachable from a root appear, so an item whose Parent matches no loaded ID is never
        /// shown.
        /// </summary>
        public void LoadTree(object element, TreeNode node, List<T> list)
        {
            object id = element.GetType().GetProperty("ID").GetValue(element, null);
            foreach (T item in list)
            {
                object item_Parent = item.GetType().GetProperty("Parent").GetValue(item, null);
                if (item_Parent != null && item_Parent.ToString() == id.ToString())
                {
                    TreeNode child = node.Nodes.Add(item.GetType().GetProperty("Name").GetValue(item, null).ToString());
                    child.Name = item.GetType().GetProperty("ID").GetValue(item, null).ToString();
                    child.Tag = item;
                    List<T> l = new List<T>();
                    if (table.ContainsKey(item.GetType().GetProperty("ID").GetValue(item, null)))
                    {
                        l = table[item.GetType().GetProperty("ID").GetValue(item, null)];
                    }
                    LoadTree(item, child, l);
                }
            }
        }

        /// <summary>
        /// When true, Enter or double-click accepts any node, not only leaves.
        /// </summary>
        private bool selectAll;
        /// <summary>
        /// Preselection target read in Form_Tree_Shown.
        /// </summary>
        private object val;

        /// <summary>
        /// Stays null until a choice is confirmed; callers read it after the dialog returns OK.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                return m_SelectedItem;
            }
        }

        private object m_SelectedItem;

        /// <summary>
        /// selectAll or a KLADR tree accepts any node without touching the cache. The type-specific
        /// checks below still run afterwards and may set the result again.
        /// </summary>
        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (selectAll || typeof(KLADR) == typeof(T))
            {
                m_SelectedItem = e.Node.Tag;
                DialogResult = DialogResult.OK;
            }
            // For SertificateSpeciality, a node is accepted if it is a leaf or its grandparent's
            // ID is 0. For example, a branch node under a group under a root with ID 0 gets res =
            // 0 and is accepted. Nodes at depth 0 or 1 keep res = -1, so they are accepted only as
            // leaves.
            if (typeof(SertificateSpeciality) == typeof(T))
            {
                // Casting the grandparent's Tag assumes it holds a SertificateSpeciality, which
                // holds because every Tag is a T.
                TreeNode parentNode = e.Node.Parent;                
                int res = -1;
                if (parentNode != null && parentNode.Parent != null)
                {
                    parentNode = parentNode.Parent;
                    res = ((SertificateSpeciality)parentNode.Tag).ID;
                }
                if (e.Node.Nodes.Count == 0 || res == 0)
                {
                    m_SelectedItem = e.Node.Tag;
                    // The cache lets the next dialog for this type open on the same item.
                    if (SystemVariables.MainForm != null)
                    {
                        if (SystemVariables.MainForm.Cache.ContainsKey(typeof(T)))
                        {
                            SystemVariables.MainForm.Cache[typeof(T)] = m_SelectedItem;
                        }
                        else
                        {
                            SystemVariables.MainForm.Cache.Add(typeof(T), m_SelectedItem);
                        }
                    }
                    DialogResult = DialogResult.OK;
                }
            }
            else if (e.Node.Nodes.Count == 0)
            {
                m_SelectedItem = e.Node.Tag;
                if (SystemVariables.MainForm != null)
                {
                    if (SystemVariables.MainForm.Cache.ContainsKey(typeof(T)))
                    {
                        SystemVariables.MainForm.Cache[typeof(T)] = m_SelectedItem;
                    }
                    else
                    {
                        SystemVariables.MainForm.Cache.Add(typeof(T), m_SelectedItem);
                    }
                }
                DialogResult = DialogResult.OK;
            }

        }

        /// <summary>
        /// Returns every leaf under node in depth-first order, or node itself when it has no
        /// children.
        /// </summary>
        private List<TreeNode> GetBranchLeafs(TreeNode node)
        {
            List<TreeNode> ll = new List<TreeNode>();
            if (node.Nodes.Count == 0)
            {
                ll.Add(node);
            }
            else
            {
                foreach (TreeNode child in node.Nodes)
                {
                    List<TreeNode> ch = GetBranchLeafs(child);
                    foreach (TreeNode chld in ch)
                    {
                        ll.Add(chld);
                    }
                }
            }
            return ll;
        }

        /// <summary>
        /// Keeps a branch if any of its leaves contains text, compared case-insensitively; for
        /// SertificateSpeciality, a match in a leaf's parent text also counts. A failing branch is
        /// queued whole and not descended into. A passing one is expanded, and each child is
        /// checked in turn. For example, a search for "card" keeps the group holding leaves
        /// Cardiology and Surgery, then queues Surgery on its own. A branch node's own text counts
        /// only through that parent rule.
        /// </summary>
        private void Validate(TreeNode node, string text)
        {
            List<TreeNode> ll = GetBranchLeafs(node);
            bool status = false;
            foreach (TreeNode nd in ll)
            {
                if (nd.Text.ToLower().IndexOf(text.ToLower()) != -1)
                {
                    status = true;
                }
                if (typeof(SertificateSpeciality) == typeof(T))
                {
                    if (nd.Parent != null)
                    {
                        if (nd.Parent.Text.ToLower().IndexOf(text.ToLower()) != -1)
                        {
                            status = true;
                        }
                    }
                }
            }
            if (!status)
            {
                // Removal is deferred to Search, after all walks finish, so the node collections
                // being iterated are not changed mid-loop.
                this.remove.Add(node);
                return;
            }
            node.Expand();
            
            foreach (TreeNode child in node.Nodes)
            {
                Validate(child, text);
            }
           
        }

        /// <summary>
        /// Nodes queued by Validate for removal; it is recreated on each non-empty Search.
        /// </summary>
        private List<TreeNode> remove;
        /// <summary>
        /// Maps a Parent value to the items naming it. It is built once in the constructor and
        /// reused unchanged by LoadTree and Search.
        /// </summary>
        private Dictionary<object, List<T>> table;

        private void button1_Click(object sender, EventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Always rebuilds the full tree from m_MyList first, so a new search starts from all items
        /// rather than from the last filtered result.
        /// </summary>
        private void Search()
        {
            TextBox textBox = textBox2;
            if (textBox.Text.Length > 0)
            {
                // Clears all roots; their descendants go with them.
                while (treeView1.Nodes.Count > 0)
                {
                    treeView1.Nodes.RemoveAt(0);
                }
                
                foreach (T element in m_MyList)
                {
                    object temp = element;
                    object parent = temp.GetType().GetProperty("Parent").GetValue(temp, null);
                    if (parent == null)
                    {
                        TreeNode child = treeView1.Nodes.Add(temp.GetType().GetProperty("Name").GetValue(temp, null).ToString());
                        child.Name = temp.GetType().GetProperty("ID").GetValue(temp, null).ToString();
                        child.Tag = temp;
                        List<T> list = new List<T>();
                        if (table.ContainsKey(temp.GetType().GetProperty("ID").GetValue(temp, null)))
                        {
                            list = table[temp.GetType().GetProperty("ID").GetValue(temp, null)];
                        }
                        LoadTree(temp, child, list);
                    }
                }

                // Expands before pruning; Validate also expands the branches it keeps.
                treeView1.ExpandAll();
                remove = new List<TreeNode>();
                foreach (TreeNode node in treeView1.Nodes)
                {
                    Validate(node, textBox.Text);
                }
                // Removing a node drops its whole subtree, so queued descendants of removed nodes
                // need no separate handling.
                foreach (TreeNode node in remove)
                {
                    node.Remove();
                }
                // Shows a "nothing found" notice when pruning left no roots.
                if (treeView1.Nodes.Count == 0)
                {
                    MessageBox.Show("Элементы не найдены", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                    
            }
            else
            {
                // Empty search text restores the unfiltered tree, fully expanded even for KLADR.
                while (treeView1.Nodes.Count > 0)
                {
                    treeView1.Nodes.RemoveAt(0);
                }
                foreach (T element in m_MyList)
                {
                    object temp = element;
                    object parent = temp.GetType().GetProperty("Parent").GetValue(temp, null);
                    if (parent == null)
                    {
                        TreeNode child = treeView1.Nodes.Add(temp.GetType().GetProperty("Name").GetValue(temp, null).ToString());
                        child.Name = temp.GetType().GetProperty("ID").GetValue(temp, null).ToString();
                        child.Tag = temp;
                        List<T> list = new List<T>();
                        if (table.ContainsKey(temp.GetType().GetProperty("ID").GetValue(temp, null)))
                        {
                            list = table[temp.GetType().GetProperty("ID").GetValue(temp, null)];
                        }
                        LoadTree(temp, child, list);
                    }
                }
                treeView1.ExpandAll();
            }
            treeView1.Refresh();
        }
        
        /// <summary>
        /// Enter follows the double-click rules, except that KLADR gets no any-node allowance here
        /// and only selectAll does.
        /// </summary>
        private void treeView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Nothing can be chosen without a selected node.
            if (treeView1.SelectedNode == null)
                return;
            if (e.KeyCode == Keys.Enter)
            {
                if (selectAll)
                {
                    m_SelectedItem = treeView1.SelectedNode.Tag;
                    DialogResult = DialogResult.OK;
                }
                if (typeof(SertificateSpeciality) == typeof(T))
                {
                    TreeNode parentNode = treeView1.SelectedNode.Parent;
                    int res = -1;
                    if (parentNode != null && parentNode.Parent != null)
                    {
                        parentNode = parentNode.Parent;
                        res = ((SertificateSpeciality)parentNode.Tag).ID;
                    }
                    if (treeView1.SelectedNode.Nodes.Count == 0 || res == 0)
                    {
                        m_SelectedItem = treeView1.SelectedNode.Tag;
                        if (SystemVariables.MainForm != null)
                        {
                            if (SystemVariables.MainForm.Cache.ContainsKey(typeof(T)))
                            {
                                SystemVariables.MainForm.Cache[typeof(T)] = m_SelectedItem;
                            }
                            else
                            {
                                SystemVariables.MainForm.Cache.Add(typeof(T), m_SelectedItem);
                            }
                        }
                        DialogResult = DialogResult.OK;
                    }
                }
                else if (treeView1.SelectedNode.Nodes.Count == 0)
                {
                    m_SelectedItem = treeView1.SelectedNode.Tag;
                    if (SystemVariables.MainForm != null)
                    {
                        if (SystemVariables.MainForm.Cache.ContainsKey(typeof(T)))
                        {
                            SystemVariables.MainForm.Cache[typeof(T)] = m_SelectedItem;
                        }
                        else
                        {
                            SystemVariables.MainForm.Cache.Add(typeof(T), m_SelectedItem);
                        }
                    }
                    DialogResult = DialogResult.OK;
                }
                
            }
        }

        private void treeView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }
        
        /// <summary>
        /// Pre-order search from n for the first node whose text starts with c, compared
        /// case-sensitively. The match is selected through Find by its Name key, so with duplicate
        /// IDs the first node carrying that key is selected.
        /// </summary>
        private bool NavigateTo(TreeNode n, char c)
        {
            if (n.Text[0] == c)
            {
                treeView1.SelectedNode = treeView1.Nodes.Find(n.Name, true)[0];
                return true;
            }
                foreach (TreeNode node in n.Nodes)
                {
                    if (NavigateTo(node, c))
                    {
                        return true;
                    }
                }
            return false;
            
        }

        private void treeView1_KeyUp(object sender, KeyEventArgs e)
        {
            
        }

        /// <summary>
        /// Enter in the search box ('\r') runs the same search as the button.
        /// </summary>
        private void textBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Search();
            }
        }

        /// <summary>
        /// KeyPreview, set in InitializeComponent, lets the form see Escape before child controls;
        /// setting DialogResult closes the dialog.
        /// </summary>
        private void Form_Tree_KeyPress(object sender, KeyPressEventArgs e)
        {
            if(e.KeyChar == (char)Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Stays null in InitializeComponent, so Dispose skips it and only the base disposal runs.
        /// </summary>
        private IContainer components = null;
        private Panel panel1;
        private TextBox textBox2;
        private Panel panel2;
        private TreeView treeView1;
        private Button button1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a top panel holding the search box and button, and a tree filling the rest of the
        /// form. HideSelection false keeps the selected node highlighted while focus is in the
        /// search box.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.button1 = new Button();
            this.textBox2 = new TextBox();
            this.panel2 = new Panel();
            this.treeView1 = new TreeView();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.textBox2);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(412, 40);
            this.panel1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Right;
            this.button1.Location = new Point(325, 9);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 16;
            this.button1.Text = "Найти";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // textBox2
            // 
            this.textBox2.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textBox2.BackColor = Color.Gainsboro;
            this.textBox2.BorderStyle = BorderStyle.None;
            this.textBox2.Font = new Font("Tahoma", 9.75F);
            this.textBox2.Location = new Point(12, 12);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(302, 16);
            this.textBox2.TabIndex = 15;
            this.textBox2.KeyPress += new KeyPressEventHandler(this.textBox2_KeyPress);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.treeView1);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 40);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(412, 326);
            this.panel2.TabIndex = 2;
            // 
            // treeView1
            // 
            this.treeView1.BorderStyle = BorderStyle.None;
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.Font = new Font("Tahoma", 8.25F);
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new Size(412, 326);
            this.treeView1.TabIndex = 1;
            this.treeView1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            this.treeView1.KeyPress += new KeyPressEventHandler(this.treeView1_KeyPress);
            this.treeView1.KeyUp += new KeyEventHandler(this.treeView1_KeyUp);
            this.treeView1.KeyDown += new KeyEventHandler(this.treeView1_KeyDown);
            // 
            // FormMedStaff_Tree
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(412, 366);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FormMedStaff_Tree";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormMedStaff_Tree";
            this.KeyPress += new KeyPressEventHandler(this.Form_Tree_KeyPress);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
