/*
 * Shows a modal picker that lets the user walk a parent-child hierarchy of items of type T one
 * level at a time and choose one item. Items are read through reflection on their Parent, ID and
 * Name properties. The constructor builds a child list for each parent and an ID-to-parent map,
 * then LoadTree draws only the children of the current level. Double-clicking a folder moves down
 * through SwitchLevel, the "..." entry moves up using the parent map, and double-clicking a leaf
 * stores it in SelectedItem and closes with OK; Escape closes with Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MedStaff
{
    public class Form_Folders<T> : Form
    {
        private IContainer components;
        private Panel panel1;
        private TextBox textBox2;
        private Panel panel2;
        private TreeView treeView1;
        private Button button1;

        private List<T> m_MyList;
        /// <summary>
        /// The preselected item, or null or DBNull when nothing is preselected.
        /// </summary>
        private object val;
        /// <summary>
        /// Children of each parent, keyed by the boxed Parent value; an item whose Parent is null
        /// is never listed as anyone's child.
        /// </summary>
        private Dictionary<object, List<T>> table;
        private object root;
        /// <summary>
        /// The level whose children are shown now; it is compared with root to decide whether the
        /// "..." entry is drawn.
        /// </summary>
        private object current;
        /// <summary>
        /// Maps each item's ID to its parent, so the "..." entry can climb one level; it is filled
        /// for every item in the constructor and extended by SwitchLevel.
        /// </summary>
        private Dictionary<object, object> memory = new Dictionary<object, object>();

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            this.button1.Enabled = false;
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
            this.textBox2.Enabled = false;
            this.textBox2.Font = new Font("Tahoma", 9.75F);
            this.textBox2.Location = new Point(12, 12);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(302, 16);
            this.textBox2.TabIndex = 15;
            this.textBox2.KeyPress += new KeyPressEventHandler(this.textBox2_KeyPress);
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.White;
            this.panel2.Controls.Add(this.treeView1);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 40);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new Padding(4);
            this.panel2.Size = new Size(412, 326);
            this.panel2.TabIndex = 2;
            // 
            // treeView1
            // 
            this.treeView1.BorderStyle = BorderStyle.None;
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.Font = new Font("Tahoma", 8.25F);
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new Point(4, 4);
            this.treeView1.Name = "treeView1";
            this.treeView1.ShowLines = false;
            this.treeView1.ShowPlusMinus = false;
            this.treeView1.ShowRootLines = false;
            this.treeView1.Size = new Size(404, 318);
            this.treeView1.TabIndex = 1;
            this.treeView1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            this.treeView1.KeyPress += new KeyPressEventHandler(this.treeView1_KeyPress);
            this.treeView1.KeyUp += new KeyEventHandler(this.treeView1_KeyUp);
            this.treeView1.KeyDown += new KeyEventHandler(this.treeView1_KeyDown);
            // 
            // Form_Folders
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(412, 366);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "Form_Folders";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Form_Folders";
            this.KeyPress += new KeyPressEventHandler(this.Form_Tree_KeyPress);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// StartWith is the top level, above which the user cannot climb; when value is set, the
        /// tree opens on the level that holds value instead. Every item must expose Parent, ID and
        /// Name properties.
        /// </summary>
        public Form_Folders(string name, List<T> MyList, object StartWith, object value)
        {
            InitializeComponent();

            ImageList imageList = new ImageList();
            imageList.ImageSize = new Size(16, 16);
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.Add(global::MedStaff.Properties.Resources.folder_horizontal);
            imageList.Images.Add(global::MedStaff.Properties.Resources.document);            
            imageList.Images.Add(global::MedStaff.Properties.Resources.arrow_turn_090);
            treeView1.ImageList = imageList;

            val = value;

            root = StartWith;
            current = root;

            m_MyList = MyList;

            // Only one level is drawn at a time, so opening at the preselected item's parent is
            // what lets Form_Folders_Shown find and highlight it.
            if(val != null && val != DBNull.Value)
            {
                object m = val.GetType().GetProperty("Parent").GetValue(val, null);
                current = m;
            }

            this.Shown += new EventHandler(Form_Folders_Shown);
            this.Text = name;

            // Загрузка дерева
            table = new Dictionary<object, List<T>>();
            foreach (T n in m_MyList)
            {
                // Memory
                object parent = n.GetType().GetProperty("Parent").GetValue(n, null);
                object id = n.GetType().GetProperty("ID").GetValue(n, null);
                // Add throws ArgumentException when two items share an ID.
                memory.Add(id, parent);

                if (parent != null)
                {
                    if (table.ContainsKey(n.GetType().GetProperty("Parent").GetValue(n, null)))
                    {
                        List<T> m = table[n.GetType().GetProperty("Parent").GetValue(n, null)];
                        m.Add(n);
                    }
                    else
                    {
                        List<T> m = new List<T>();
                        m.Add(n);
                        table[n.GetType().GetProperty("Parent").GetValue(n, null)] = m;
                    }
                }
            }
            
            treeView1.BeginUpdate();
            // LoadTree throws KeyNotFoundException when the starting level has no entry in table.
            LoadTree(current);
            treeView1.EndUpdate();
            treeView1.ExpandAll();

        }

        /// <summary>
        /// Runs once the form is visible, so the node selected here can be scrolled into view;
        /// nodes are found by Name, which LoadTree sets to the ID text.
        /// </summary>
        void Form_Folders_Shown(object sender, EventArgs e)
        {
            if(val != null && val != DBNull.Value)
            {
                String id = typeof(T).GetProperty("ID").GetValue(val, null).ToString();
                if(treeView1.Nodes.Find(id, true).Length > 0)
                {
                    TreeNode m = treeView1.Nodes.Find(id, true)[0];
                    treeView1.SelectedNode = m;
                    m.EnsureVisible();
                }
            }
            treeView1.Focus();
        }
        /// <summary>
        /// Rebuilds the tree as a flat list of the children of ID. Levels are compared by their
        /// text because boxed values compared with != match only when they are the same object. The
        /// "..." entry has no Tag, which is how the double-click handler tells it apart.
        /// </summary>
        public void LoadTree(object ID)
        {
            treeView1.BeginUpdate();
            treeView1.Nodes.Clear();

            if (current.ToString() != root.ToString())
            {
                var f = treeView1.Nodes.Add("...");
                f.ImageIndex = 2;
                f.SelectedImageIndex = 2;
            }
            
            List<T> m = new List<T>();
            m = table[ID];
            foreach (T n in m)
            {
                var f = treeView1.Nodes.Add(n.GetType().GetProperty("Name").GetValue(n, null).ToString());
                f.Name = n.GetType().GetProperty("ID").GetValue(n, null).ToString();
                f.Tag = n;
                
                // Items with children get image 0 and leaves get image 1; the two IDs checked
                // below get image 1 even when they have children, which matches the double-click
                // handler, where they are chosen instead of opened.
                if (table.ContainsKey(n.GetType().GetProperty("ID").GetValue(n, null)))
                {
                    // The cast needs ID to be a boxed long; any other type throws
                    // InvalidCastException.
                    long id = (long) n.GetType().GetProperty("ID").GetValue(n, null);
                    if(id == 7800000000000 || id == 7700000000000)
                    {
                        f.ImageIndex = 1;
                        f.SelectedImageIndex = 1;
                    }
                    else
                    {
                        f.ImageIndex = 0;
                        f.SelectedImageIndex = 0;
                    }
                }
                else
                {
                    f.ImageIndex = 1;
                    f.SelectedImageIndex = 1;
                }
            }
            
            treeView1.EndUpdate();
        }

        /// <summary>
        /// Records the level being left as the parent of ID only when ID has no entry yet. IDs
        /// taken from the list already map to their own Parent, so this mainly covers levels that
        /// are not item IDs.
        /// </summary>
        public void SwitchLevel(object ID)
        {
            if (!memory.ContainsKey(ID))
            {
                memory.Add(ID, current);
            }

            current = ID;
            LoadTree(current);
        }

        private object m_SelectedItem;
        public object SelectedItem
        {
            get
            {
                return m_SelectedItem;
            }
        }

        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {

            // A null Tag marks the "..." entry, and memory[current] gives the level above. That
            // entry is drawn only when current differs from root.
            if(e.Node.Tag == null)
            {
                object parent = memory[current];
                SwitchLevel(parent);
            }
            else
            {
                object id = e.Node.Tag.GetType().GetProperty("ID").GetValue(e.Node.Tag, null);
                long iid = (long)id;
                // Items with children open as a new level. Leaves and the two listed IDs are
                // chosen instead, and setting DialogResult on a modal form closes it.
                if (table.ContainsKey(id) && iid != 7800000000000 && iid != 7700000000000)
                {
                    SwitchLevel(id);
                }
                else
                {
                    m_SelectedItem = e.Node.Tag;
                    DialogResult = DialogResult.OK;
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void Search()
        {
        }

        private void treeView1_KeyDown(object sender, KeyEventArgs e)
        {
            if(treeView1.SelectedNode == null)
            {
                return;
            }
        }

        private void treeView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        private void treeView1_KeyUp(object sender, KeyEventArgs e)
        {

        }

        private void textBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Search
            if (e.KeyChar == (char)Keys.Return)
            {
                Search();
            }
        }

        /// <summary>
        /// KeyPreview is on, so Escape reaches this handler even while the tree or the text box has
        /// focus.
        /// </summary>
        private void Form_Tree_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Close
            if (e.KeyChar == (char)Keys.Escape)
            {
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }
    }
}
