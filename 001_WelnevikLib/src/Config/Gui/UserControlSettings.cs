using System.Windows.Forms;

namespace Welnevik.Lib.Config.Gui
{
    //-------------------------------------------------------------------------
    /// <summary>
    /// Base of the settings editor pages: each page edits one value of the configuration, shown
    /// by a tree node whose Tag is that value.
    /// </summary>
    public class UserControlSettings : UserControl
    {
        //---------------------------------------------------------------------
        public virtual void SetData(Form parentWindow, TreeNode treeNode, WelnevikConfig cfg, object parent, object value,
            bool allowEdit, bool allowAddSubItem, bool allowDelete, bool showAddNew)
        {
            SetDataInternal(parentWindow, treeNode, cfg, parent, value, allowEdit, allowAddSubItem, allowDelete, showAddNew);
        }
        //---------------------------------------------------------------------
        protected void SetDataInternal(Form parentWindow, TreeNode treeNode, WelnevikConfig cfg, object parent, object value,
            bool allowEdit, bool allowAddSubItem, bool allowDelete, bool showAddNew)
        {
            TreeNode = treeNode;
            Cfg = cfg;
            _value = value;
            AllowEdit = allowEdit;
            AllowAddSubItem = allowAddSubItem;
            AllowDelete = allowDelete;
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// The node's text follows the edited value.
        /// </summary>
        protected void UpdateTreeNode()
        {
            if (TreeNode != null && _value != null)
                TreeNode.Text = _value.ToString();
        }
        //---------------------------------------------------------------------
        protected void RemoveTreeNode()
        {
            if (TreeNode != null)
                TreeNode.Remove();
        }

        public TreeNode TreeNode { get; private set; }
        public WelnevikConfig Cfg { get; private set; }
        public bool AllowEdit { get; private set; }
        public bool AllowAddSubItem { get; private set; }
        public bool AllowDelete { get; private set; }

        private object _value = null;
    }
}
