/*
 * Displays one SessionData on a settings page and, with edit rights, writes the user's choices
 * back into it. SetData fills the text boxes from the session, fills each combo box from the
 * matching list in Cfg.Common and selects the session's current value. Each control's handler then
 * copies its value straight into the shared _session, and leaving the whole page calls
 * _session.Update() to apply the changes.
 */
using System;
using System.Windows.Forms;

namespace Welnevik.Lib.Config.Gui
{
    //-------------------------------------------------------------------------
    public partial class UserControlSession : UserControlSettings
    {
        //---------------------------------------------------------------------
        public UserControlSession()
        {
            InitializeComponent();
        }
        //---------------------------------------------------------------------
        public override void SetData(Form parentWindow, TreeNode treeNode, WelnevikConfig cfg, object parent, object value,
            bool allowEdit, bool allowAddSubItem, bool allowDelete, bool showAddNew)
        {
            // Cfg and the Allow flags read below come from the base class.
            base.SetData(parentWindow, treeNode, cfg, parent, value, allowEdit, allowAddSubItem, allowDelete, showAddNew);

            // The as cast yields null for any other value type; nothing is then filled in and the
            // page stays view only.
            _session = value as SessionData;

            if (_session != null)
            {
                textBoxSessionId.Text = _session.SessionId;
                textBoxTemp.Text = _session.TempPath;
                textBoxLocalUserDoc.Text = _session.LocalUserDocuments;

                // Items are appended to whatever the box already holds, so each list is read again
                // on every call.
                foreach (CommonLocation comLoc in Cfg.Common.Locations.LocationList)
                    comboBoxUseLocation.Items.Add(comLoc);
                // The session's current object is only selected if that item is in the list;
                // otherwise, or when it is null, no item is selected.
                comboBoxUseLocation.SelectedItem = _session.Location;

                foreach (CommonBrand comBra in Cfg.Common.Brands.BrandList)
                    comboBoxUseBrand.Items.Add(comBra);
                comboBoxUseBrand.SelectedItem = _session.Brand;

                foreach (CommonDepartment comDep in Cfg.Common.Departments.DepartmentList)
                    comboBoxUseDepartment.Items.Add(comDep);
                comboBoxUseDepartment.SelectedItem = _session.Department;

                foreach (CommonLanguage comLan in Cfg.Common.Languages.LanguageList)
                    comboBoxUseLanguage.Items.Add(comLan);
                comboBoxUseLanguage.SelectedItem = _session.Language;

                // When the stored value is true, this raises CheckedChanged, which writes that
                // same value back to the session.
                checkBoxServerUpdateEveryTime.Checked = _session.ServerUpdateEveryTime;
            }

            // The combo boxes and the check box start disabled in the designer, so without edit
            // rights or without a session the page stays view only.
            if (AllowEdit && _session != null)
            {
                // The documents folder box is made writable here; leaving it copies its text back
                // to the session.
                textBoxLocalUserDoc.ReadOnly = false;

                comboBoxUseLocation.Enabled = true;
                comboBoxUseBrand.Enabled = true;
                comboBoxUseDepartment.Enabled = true;
                comboBoxUseLanguage.Enabled = true;
                checkBoxServerUpdateEveryTime.Enabled = true;
            }

            if (AllowDelete)
            {
            }

            if (AllowAddSubItem)
            {
            }
        }
        //---------------------------------------------------------------------
        private void comboBoxUseLocation_Leave(object sender, EventArgs e)
        {
            // The cast holds because SetData fills this box only with CommonLocation items; the
            // other combo handlers rely on the same rule for their own types.
            _session.Location = (CommonLocation)comboBoxUseLocation.SelectedItem;
        }
        //---------------------------------------------------------------------
        private void comboBoxUseBrand_Leave(object sender, EventArgs e)
        {
            _session.Brand = (CommonBrand)comboBoxUseBrand.SelectedItem;
        }
        //---------------------------------------------------------------------
        private void comboBoxUseDepartment_Leave(object sender, EventArgs e)
        {
            _session.Department = (CommonDepartment)comboBoxUseDepartment.SelectedItem;
        }
        //---------------------------------------------------------------------
        private void comboBoxUseLanguage_Leave(object sender, EventArgs e)
        {
            _session.Language = (CommonLanguage)comboBoxUseLanguage.SelectedItem;
        }
        //---------------------------------------------------------------------
        private void textBoxLocalUserDoc_Leave(object sender, EventArgs e)
        {
            // The text is copied exactly as typed, with no check that it names a folder.
            _session.LocalUserDocuments = textBoxLocalUserDoc.Text;
        }
        //---------------------------------------------------------------------
        private void UserControlSession_Leave(object sender, EventArgs e)
        {
            // Runs when focus leaves the whole page, after the per-box Leave handlers have copied
            // their selections into the session; a page without a session has nothing to update.
            if (_session != null)
                _session.Update();
        }
        //---------------------------------------------------------------------
        private void checkBoxServerUpdateEveryTime_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the other controls, this one writes on every toggle rather than when focus
            // leaves it.
            _session.ServerUpdateEveryTime = checkBoxServerUpdateEveryTime.Checked;
        }

        /// <summary>
        /// Set only by SetData and shared by every handler; it stays null until SetData receives a
        /// SessionData.
        /// </summary>
        private SessionData _session = null;
    }
}
