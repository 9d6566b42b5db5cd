/*
 * Shows the configuration's global profiles in the left list and the features of the selected
 * profile in the right list, lets the user switch features on or off, and reports through
 * UpdateNecessary whether anything changed. Loading fills the profile list, which then rebuilds
 * the feature list; selecting a profile rebuilds only the features. Two flags guard the ItemCheck
 * handlers: profile checkboxes are frozen except while that list is being filled, and feature
 * clicks are acted on only once the feature list is built. The button refreshes the global
 * settings and then rebuilds both lists.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

namespace Welnevik.Lib.Config
{
    public partial class UserControlUSFeatures : UserControl, IUpdateNecessary
    {
        [NonSerialized] protected static readonly log4net.ILog _log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private WelnevikConfig _config = null;
        private bool _updateNecessary = false;
        /// <summary>
        /// While true, listViewProfils_ItemCheck reverts every attempt to change a profile
        /// checkbox; it is false only inside UpdateListViews, so that setting Checked in code goes
        /// through.
        /// </summary>
        private bool _lockProfile = true;
        /// <summary>
        /// Stays false while the feature list is rebuilt, so that setting item.Checked there does
        /// not run the feature handler's checks, message boxes or write-back.
        /// </summary>
        private bool _featureCheck = false;

        public UserControlUSFeatures()
        {
            InitializeComponent();
            try
            {
                // If loading the configuration fails the warning is logged and _config stays null:
                // the lists are not filled and the update button is off.
                _config = WelnevikConfig.GetInstanceInternal();
                _updateNecessary = false;
            }
            catch (Exception ex)
            {
                _log.WarnFormat("Exception (UserControlUSFeatures): {0}", ex.Message);
                buttonConnectionTest.Enabled = false;
            }
        }

        /// <summary>
        /// Needs a loaded _config. Profile colours: enabled but not existing is orange, disabled is
        /// gray, anything else is black.
        /// </summary>
        private void UpdateListViews()
        {
            _lockProfile = false;
            listViewProfils.Items.Clear();
            // Sorts the configuration's own profile list in place, so the shared order changes as
            // well, not just the display.
            _config.Session.GlobalSettings.Profiles.Sort();
            foreach (SessionGlobalProfile sgp in _config.Session.GlobalSettings.Profiles)
            {
                ListViewItem item = new ListViewItem(text: sgp.Setting.Name);
                item.Tag = sgp;
                item.Checked = false;
                if (sgp.Enabled) item.Checked = true;
                listViewProfils.Items.Add(item);
                if (!sgp.Exist && sgp.Enabled)
                {
                    item.ForeColor = Color.Orange;
                }
                else if (!sgp.Enabled)
                {
                    item.ForeColor = Color.Gray;
                }
                else
                {
                    item.ForeColor = Color.Black;
                }
            }
            _lockProfile = true;
            // Items.Clear removes the selection and the new items start unselected, so this call
            // leaves the feature list empty until the user picks a profile.
            UpdateListViewFeatures();
        }

        private void UpdateListViewFeatures()
        {
            _featureCheck = false;
            listViewFeatures.Items.Clear();
            // MultiSelect is false, so at most one profile is handled here, and selecting it also
            // makes it the configuration's current profile.
            foreach (ListViewItem lvi in listViewProfils.SelectedItems)
            {
                SessionGlobalProfile sgp = (SessionGlobalProfile)lvi.Tag;
                if (sgp != null)
                {
                    _config.Session.GlobalSettings.CurrentProfile = sgp;
                    sgp.Features.Sort();
                    foreach (SessionGlobalProfileFeature sgfp in sgp.Features)
                    {
                        // Existing features show their description, or their name when the
                        // description is empty; missing ones show the setting id. Suffixes follow
                        // in order, for example a missing, locked feature "X" reads "X (not
                        // installed) (locked)".
                        string txt = sgfp.Setting.Id;
                        if (sgfp.Exist)
                        {
                            txt = sgfp.Properties.Description;
                            if (string.IsNullOrEmpty(txt)) txt = sgfp.Properties.Name;
                        }
                        else
                        {
                            txt += " (not installed)";
                        }
                        if (!sgfp.EnableChangeAllowed)
                        {
                            txt += " (locked)";
                        }
                        if (sgfp.Optional)
                        {
                            txt += " (optional)";
                        }
                        ListViewItem item = new ListViewItem(text: txt);
                        item.Tag = sgfp;
                        item.Checked = sgfp.Enabled;
                        ColorFeature(item);
                        listViewFeatures.Items.Add(item);
                    }
                }
            }
            _featureCheck = true;
        }

        /// <summary>
        /// Later checks overwrite earlier ones, so from lowest to highest priority: the locked
        /// state (light gray when disabled, dark gray when enabled), then user-changed orange over
        /// time-limit red, then missing features. For example, a locked, enabled, user-changed
        /// feature that is not installed and not optional ends up DarkOrchid.
        /// </summary>
        private static void ColorFeature(ListViewItem lvif)
        {
            SessionGlobalProfileFeature sgfp = (SessionGlobalProfileFeature)lvif.Tag;
            if (sgfp != null)
            {
                lvif.ForeColor = Color.Black;
                if (!sgfp.Enabled && !sgfp.EnableChangeAllowed)
                {
                    lvif.ForeColor = Color.LightGray;
                }
                if (sgfp.Enabled && !sgfp.EnableChangeAllowed)
                {
                    lvif.ForeColor = Color.DarkGray;
                }
                if (sgfp.UserChanged)
                {
                    lvif.ForeColor = Color.Orange;
                }
                else if (sgfp.TimeLimitReached)
                {
                    lvif.ForeColor = Color.Red;
                }
                if (sgfp.Enabled && !sgfp.Exist && !sgfp.Optional)
                {
                    lvif.ForeColor = Color.DarkOrchid;
                }
                else if (sgfp.Enabled && !sgfp.Exist && sgfp.Optional)
                {
                    lvif.ForeColor = Color.HotPink;
                }
                else if (!sgfp.Enabled && !sgfp.Exist)
                {
                    lvif.ForeColor = Color.Gainsboro;
                }
            }
        }

        public bool UpdateNecessary => _updateNecessary;

        private void listViewProfils_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_lockProfile) e.NewValue = e.CurrentValue;
        }

        private void buttonConnectionTest_Click(object sender, EventArgs e)
        {
            string err = "";
            // On failure the error is shown and both lists keep their current content.
            bool isSucc = _config.Session.GlobalSettings.TryRefreshGlobalSettings(out err, true, false, true);
            if (!isSucc) MessageBox.Show("Error:\n"+err, caption: "Communication Problem", buttons: MessageBoxButtons.OK, icon: MessageBoxIcon.Error);
            else
            {
                UpdateListViews();
                // Set after every successful refresh, even when nothing in the settings changed.
                _updateNecessary = true;
                MessageBox.Show("Update successful!", caption: "Communication Message", buttons: MessageBoxButtons.OK, icon: MessageBoxIcon.Information);
            }
        }

        private void listViewProfils_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateListViewFeatures();
        }

        private void listViewFeatures_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_featureCheck)
            {
                ListViewItem item = listViewFeatures.Items[e.Index];
                SessionGlobalProfileFeature sgpf = (SessionGlobalProfileFeature)item.Tag;
                // The time limit is checked before the lock, so a feature with both states gets
                // the time-limit message. Setting NewValue back to CurrentValue cancels the click.
                if (sgpf.TimeLimitReached)
                {
                    MessageBox.Show("Timelimit reached!");
                    e.NewValue = e.CurrentValue;
                }
                else if (!sgpf.EnableChangeAllowed)
                {
                    MessageBox.Show("Change not allowed!");
                    e.NewValue = e.CurrentValue;
                }
                else
                {
                    bool oldEnabled = sgpf.Enabled;
                    sgpf.Enabled = e.NewValue == CheckState.Checked;
                    // Only a real change sets the flag, and nothing in this control clears it
                    // again.
                    if (oldEnabled != sgpf.Enabled)
                    {
                        _updateNecessary = true;
                    }
                    ColorFeature(item);
                }
            }
        }

        private void UserControlUSFeatures_Load(object sender, EventArgs e)
        {
            // The lists stay empty when the constructor could not load the configuration.
            if (_config != null)
                UpdateListViews();
        }
    }
}
