/*
 * Shared state used by the tree picker's building, search and leaf selection.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace MedStaff
{
    public partial class Form_Tree<T> : Form
    {
        private List<T> m_MyList;
        List<TreeNode> remove;
        private object m_SelectedItem;
        /// <summary>
        /// Maps each parent key to its child items.
        /// </summary>
        Dictionary<object, List<T>> table;
    }
}
