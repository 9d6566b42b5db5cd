/*
 * Edits one IP range of a location in the settings tree: start and end addresses typed into four
 * octet boxes each, plus an allowed-brand list and a blocked-brand list. SetData must run first,
 * because it stores the range and its parent location in fields that every handler later reads and
 * changes in place. The octet boxes and the checked list boxes write back to the range when they
 * lose focus, and the two check boxes switch the lists' use flags. The move buttons reorder the
 * location's list and rebuild the sibling tree nodes, and two check buttons test for overlap with
 * all ranges and for membership of one address.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace Welnevik.Lib.Config.Gui
{
    public partial class UserControlCSIpRange : UserControlSettings
    {
        /// <summary>
        /// One logger shared by all instances, named after the declaring type; here it only records
        /// warnings when rebuilding the tree fails.
        /// </summary>
        [NonSerialized]
        protected static readonly log4net.ILog _log = log4net.LogManager.GetLogger
            (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Taken from SetData's parent argument; null when that argument is not a CommonLocation.
        /// </summary>
        CommonLocation _location;
        /// <summary>
        /// The range being edited; handlers change this object directly, so edits land in the
        /// shared config without any save step here.
        /// </summary>
        CommonIPRange _ipRange;

        /// <summary>
        /// Maps the row index returned by Items.Add in the allowed list box to the brand shown on
        /// that row; checked rows are turned back into brand codes through this map.
        /// </summary>
        private Dictionary<int, CommonBrand> _brandsWhiteList = new Dictionary<int, CommonBrand>();

        /// <summary>
        /// Same row-index-to-brand map for the blocked list box.
        /// </summary>
        private Dictionary<int, CommonBrand> _brandsBlackList = new Dictionary<int, CommonBrand>();

        public UserControlCSIpRange()
        {
            InitializeComponent();
        }

        /// <summary>
        /// All four boxes are parsed before anything is stored. byte.Parse throws on empty text or
        /// on a value above 255, so for "10","0","0","300" the fourth parse fails, StartAddress
        /// keeps its old value and the error box is shown.
        /// </summary>
        private void maskedTextBoxStart_Leave(object sender, EventArgs e)
        {
            byte[] val = new byte[4];
            try
            {
                val[0] = byte.Parse(maskedTextBoxStart1.Text);
                val[1] = byte.Parse(maskedTextBoxStart2.Text);
                val[2] = byte.Parse(maskedTextBoxStart3.Text);
                val[3] = byte.Parse(maskedTextBoxStart4.Text);

                // A new array is assigned only after all four parses succeed, so a half-parsed
                // address never reaches the range.
                _ipRange.StartAddress = val;
                UpdateIpInfo();
            }
            catch (Exception)
            {
                MessageBox.Show("Can't parse the start input! Please check the values (0-256)!",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Runs even after a parse error, so the tree node text always matches the range's
            // current values.
            UpdateTreeNode();
        }

        /// <summary>
        /// Mirrors the start handler for the end address; a failed parse leaves EndAddress
        /// unchanged.
        /// </summary>
        private void maskedTextBoxEnd_Leave(object sender, EventArgs e)
        {
            byte[] val = new byte[4];
            try
            {
                val[0] = byte.Parse(maskedTextBoxEnd1.Text);
                val[1] = byte.Parse(maskedTextBoxEnd2.Text);
                val[2] = byte.Parse(maskedTextBoxEnd3.Text);
                val[3] = byte.Parse(maskedTextBoxEnd4.Text);

                _ipRange.EndAddress = val;
                UpdateIpInfo();
            }
            catch (Exception)
            {
                MessageBox.Show("Can't parse the end input! Please check the values (0-256)!",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            UpdateTreeNode();
        }


        /// <summary>
        /// Removes the range from its location's list and then drops its tree node; with no
        /// location nothing happens.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (_location != null)
            {
                _location.IPRangeList.Remove(_ipRange);

                RemoveTreeNode();
            }
        }

        /// <summary>
        /// SetDataInternal runs first because AllowEdit, AllowDelete, Cfg and TreeNode, which are
        /// read here and in later handlers, come from it. The boxes and lists are filled only when
        /// both value and parent have the expected types; otherwise the controls stay as the
        /// designer left them.
        /// </summary>
        public override void SetData(Form parentWindow, TreeNode treeNode,
            WelnevikConfig cfg, object parent,
            object value,
            bool allowEdit, // enables editing
            bool allowAddSubItem, // enables subitem adding
            bool allowDelete, // enables item deletion
            bool showAddNew)
        {
            SetDataInternal(parentWindow, treeNode, cfg, parent,
                value, allowEdit, allowAddSubItem, allowDelete, showAddNew);

            _ipRange = value as CommonIPRange;
            _location = parent as CommonLocation;
            if ((_ipRange != null) && (_location != null))
            {
                FillIpAddress();

                SetFilterLists(cfg);
            }


            // Editing unlocks the octet boxes, the move buttons and the use check boxes; the list
            // boxes themselves are enabled through the check boxes' CheckedChanged handlers.
            if (AllowEdit)
            {
                maskedTextBoxStart1.ReadOnly = false;
                maskedTextBoxStart2.ReadOnly = false;
                maskedTextBoxStart3.ReadOnly = false;
                maskedTextBoxStart4.ReadOnly = false;

                maskedTextBoxEnd1.ReadOnly = false;
                maskedTextBoxEnd2.ReadOnly = false;
                maskedTextBoxEnd3.ReadOnly = false;
                maskedTextBoxEnd4.ReadOnly = false;

                buttonMoveUp.Visible = true;
                buttonMoveDown.Visible = true;

                checkBoxUseAllowedList.Enabled = true;
                checkBoxUseBlackList.Enabled = true;
            }

            if (AllowDelete)
                buttonDelete.Visible = true;
        }

        /// <summary>
        /// An address array that is not exactly 4 bytes leaves its boxes untouched. The range-check
        /// button is shown only here, so it appears only when both range and location were
        /// supplied.
        /// </summary>
        private void FillIpAddress()
        {
            var startAddress = _ipRange.StartAddress;
            if (startAddress.Length == 4)
            {
                maskedTextBoxStart1.Text = startAddress[0].ToString();
                maskedTextBoxStart2.Text = startAddress[1].ToString();
                maskedTextBoxStart3.Text = startAddress[2].ToString();
                maskedTextBoxStart4.Text = startAddress[3].ToString();
            }

            var endAddress = _ipRange.EndAddress;
            if (endAddress.Length == 4)
            {
                maskedTextBoxEnd1.Text = endAddress[0].ToString();
                maskedTextBoxEnd2.Text = endAddress[1].ToString();
                maskedTextBoxEnd3.Text = endAddress[2].ToString();
                maskedTextBoxEnd4.Text = endAddress[3].ToString();
            }

            buttonCheckIPRange.Visible = true;

            UpdateIpInfo();
        }

        /// <summary>
        /// Every configured brand is added once to each list box, and its row index is recorded.
        /// The items must exist before FillBlackList and FillWhiteList set check marks by row
        /// index.
        /// </summary>
        private void SetFilterLists(WelnevikConfig cfg)
        {
            _brandsWhiteList.Clear();
            foreach (CommonBrand brand in cfg.Common.Brands.BrandList)
            {
                int idx = checkedListBoxWhiteList.Items.Add(brand.Name);
                _brandsWhiteList.Add(idx, brand);

                idx = checkedListBoxBlackList.Items.Add(brand.Name);
                _brandsBlackList.Add(idx, brand);
            }

            FillBlackList(cfg);
            FillWhiteList(cfg);
        }

        /// <summary>
        /// Setting Checked to true fires CheckedChanged, which enables the list box. Stored codes
        /// that GetBrand cannot resolve are skipped. A row is checked when its brand code matches
        /// in a culture-sensitive, case-sensitive String.Compare.
        /// </summary>
        private void FillWhiteList(WelnevikConfig cfg)
        {
            checkBoxUseAllowedList.Checked = _ipRange.WhiteListBrand.Use;

            foreach (string code in _ipRange.WhiteListBrand.Items)
            {
                CommonBrand brand = cfg.Common.Brands.GetBrand(code);
                if (brand != null)
                {
                    if (_brandsWhiteList.ContainsValue(brand))
                    {
                        foreach (var item in _brandsBlackList)
                        {
                            if (String.Compare(item.Value.Code, brand.Code) == 0)
                            {
                                checkedListBoxWhiteList.SetItemChecked(item.Key, true);
                                break;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Same steps as FillWhiteList for the blocked list and its use flag.
        /// </summary>
        private void FillBlackList(WelnevikConfig cfg)
        {
            checkBoxUseBlackList.Checked = _ipRange.BlackListBrand.Use;

            foreach (string code in _ipRange.BlackListBrand.Items)
            {
                CommonBrand brand = cfg.Common.Brands.GetBrand(code);
                if (brand != null)
                {
                    if (_brandsBlackList.ContainsValue(brand))
                    {
                        foreach (var item in _brandsBlackList)
                        {
                            if (String.Compare(item.Value.Code, brand.Code) == 0)
                            {
                                checkedListBoxBlackList.SetItemChecked(item.Key, true);
                                break;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Moves the range one place earlier; for [A,B,C] with C at index 2 it is removed and
        /// reinserted at 1, giving [A,C,B]. At index 0 the list is unchanged, but the tree is still
        /// rebuilt.
        /// </summary>
        private void buttonMoveUp_Click(object sender, EventArgs e)
        {
            int idx = _location.IPRangeList.IndexOf(_ipRange);
            if (idx > 0)
            {
                _location.IPRangeList.RemoveAt(idx);
                _location.IPRangeList.Insert(idx - 1, _ipRange);
            }

            UpdateIpRanges();
        }


        /// <summary>
        /// Moves the range one place later; for the last entry the list is unchanged.
        /// </summary>
        private void buttonMoveDown_Click(object sender, EventArgs e)
        {
            int idx = _location.IPRangeList.IndexOf(_ipRange);
            if (idx < _location.IPRangeList.Count - 1)
            {
                _location.IPRangeList.RemoveAt(idx);
                _location.IPRangeList.Insert(idx + 1, _ipRange);
            }

            UpdateIpRanges();
        }

        /// <summary>
        /// Rebuilds the parent's child nodes from the location's list, then selects the node whose
        /// Tag is this range, so the selection follows the moved item. Failures are only logged as
        /// warnings, not shown to the user.
        /// </summary>
        private void UpdateIpRanges()
        {
            try
            {
                TreeNode parent = TreeNode.Parent;
                if (parent != null)
                    FormCommonSettings.UpdateIpRanges(parent, _location, Cfg);

                foreach (TreeNode treeNode in parent.Nodes)
                {
                    if (treeNode.Tag == _ipRange)
                    {
                        parent.TreeView.SelectedNode = treeNode;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.WarnFormat("Exception (UpdateIpRanges): {0}", ex.Message);
            }
        }

        /// <summary>
        /// Compares this range with every range of every location and groups the overlapping ones
        /// by location. The message lists one "location - range" line per hit; the header is shown
        /// even when there are no hits.
        /// </summary>
        private void buttonCheckIPRange_Click(object sender, EventArgs e)
        {
            Dictionary<CommonLocation, List<CommonIPRange>> overlaps = new Dictionary<CommonLocation, List<CommonIPRange>>();

            foreach (CommonLocation commonLocation in Cfg.Common.Locations.LocationList)
            {
                foreach (CommonIPRange commonIpRange in commonLocation.IPRangeList)
                {
                    if (_ipRange.IpRangeObj.IsRangeOverlap(commonIpRange.IpRangeObj))
                    {
                        if (!overlaps.ContainsKey(commonLocation))
                        {
                            overlaps.Add(commonLocation, new List<CommonIPRange>());
                        }

                        overlaps[commonLocation].Add(commonIpRange);
                    }
                }
            }

            StringBuilder messageBuilder = new StringBuilder();
            messageBuilder.Append($"This IP range overlap with the following ranges:\r\n");
            foreach (var overlap in overlaps)
            {
                foreach (var commonIpRange in overlap.Value)
                {
                    messageBuilder.Append($"{overlap.Key.Name} - {commonIpRange.ToString()} \r\n");
                }
            }
            MessageBox.Show(messageBuilder.ToString(), "IP range check", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Checking only sets the flag and unlocks the list. Unchecking also empties the stored
        /// codes, while the list box's check marks stay visible and are written back only on the
        /// list box's next Leave.
        /// </summary>
        private void checkBoxUseAllowedList_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxUseAllowedList.Checked)
            {
                checkedListBoxWhiteList.Enabled = true;
                _ipRange.WhiteListBrand.Use = true;
            }
            else
            {
                checkedListBoxWhiteList.Enabled = false;
                _ipRange.WhiteListBrand.Use = false;
                _ipRange.WhiteListBrand.Items.Clear();
            }
        }

        /// <summary>
        /// Same behaviour as the allowed-list check box, applied to the blocked list.
        /// </summary>
        private void checkBoxUseBlackList_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxUseBlackList.Checked)
            {
                checkedListBoxBlackList.Enabled = true;
                _ipRange.BlackListBrand.Use = true;
            }
            else
            {
                checkedListBoxBlackList.Enabled = false;
                _ipRange.BlackListBrand.Use = false;
                _ipRange.BlackListBrand.Items.Clear();
            }
        }

        /// <summary>
        /// Replaces the stored codes with the codes of all checked rows, mapping each row index
        /// through the dictionary; rows without a map entry are skipped.
        /// </summary>
        private void checkedListBoxWhiteList_Leave(object sender, EventArgs e)
        {
            _ipRange.WhiteListBrand.Items.Clear();

            foreach (int selectedItem in checkedListBoxWhiteList.CheckedIndices)
            {
                if (_brandsWhiteList.ContainsKey(selectedItem))
                {
                    _ipRange.WhiteListBrand.Items.Add(_brandsWhiteList[selectedItem].Code);
                }
            }
        }

        /// <summary>
        /// The stored list is cleared first, so rows that were unchecked drop out.
        /// </summary>
        private void checkedListBoxBlackList_Leave(object sender, EventArgs e)
        {
            _ipRange.BlackListBrand.Items.Clear();

            foreach (int selectedItem in checkedListBoxBlackList.CheckedIndices)
            {
                if (_brandsBlackList.ContainsKey(selectedItem))
                {
                    _ipRange.BlackListBrand.Items.Add(_brandsWhiteList[selectedItem].Code);
                }
            }
        }

        /// <summary>
        /// Opens the address dialog preset with a sample address; on OK it reports whether that
        /// address lies in the range and shows the range's description. Cancel does nothing.
        /// </summary>
        private void buttonCheckIP_Click(object sender, EventArgs e)
        {
            FormAskIpV4Address formAskIpV4Address = new FormAskIpV4Address();
            formAskIpV4Address.InfoText = "Please insert a IP (v4) address to check.";
            formAskIpV4Address.Value = new System.Net.IPAddress(new byte[] { 192, 10, 11, 1 });
            DialogResult result = formAskIpV4Address.ShowDialog();
            if (result == DialogResult.OK)
            {
                if (_ipRange.IpRangeObj.IsIpInRange(formAskIpV4Address.Value))
                {
                    MessageBox.Show($"IP {formAskIpV4Address.Value} is OK.\r\n{_ipRange.IpRangeObj.ToString()}");
                }
                else
                {
                    MessageBox.Show($"IP {formAskIpV4Address.Value} is not in range!\r\n{_ipRange.IpRangeObj.ToString()}");
                }
            }
        }
        /// <summary>
        /// Shows the range object's text in the gray label beside the start row; it is refreshed
        /// after each successful address change and when the boxes are filled.
        /// </summary>
        private void UpdateIpInfo()
        {
            labelIpSubmask.Text = _ipRange.IpRangeObj.ToString();
        }
    }
}
