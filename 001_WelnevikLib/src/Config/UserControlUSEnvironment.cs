/*
 * Lets the user pick a changeable environment variable and choose where its value comes from: the
 * feature default, a value the user types, or an entry in a shared settings file. The constructor
 * fills the list from the features' environment items, and selecting an item loads that variable's
 * values into the right-hand panel and sets the radio buttons through SetPropertyMode with an
 * explicit mode. A user click on a radio button calls SetPropertyMode with null, which writes the
 * chosen mode back into the session's user environment entry. The _noRadioButtonRefresh flag keeps
 * radio changes made by code from being taken as user choices. UpdateNecessary reports whether the
 * user changed anything after construction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Welnevik.Lib.Config
{
    public partial class UserControlUSEnvironment : UserControl, IUpdateNecessary
    {
        /// <summary>
        /// All reads and writes of session, feature and settings-file state in this control go
        /// through this shared config instance.
        /// </summary>
        private WelnevikConfig _config = WelnevikConfig.GetInstanceInternal();
        /// <summary>
        /// Set by user edits and saves, and cleared only at the end of the constructor.
        /// </summary>
        private bool _updateNecessary = false;
        private Dictionary<Int32, SessionEnvironmentCurrentItem> _listBoxItems = new Dictionary<int, SessionEnvironmentCurrentItem>();
        /// <summary>
        /// Lowercased name of the selected variable, used as the key into both the settings-file
        /// and user environment dictionaries; empty when nothing is selected.
        /// </summary>
        private String _currentVariable = "";
        /// <summary>
        /// While true, radio CheckedChanged events are ignored, so code that sets Checked itself
        /// does not trigger the write-back path.
        /// </summary>
        private bool _noRadioButtonRefresh = false;
        /// <summary>
        /// Set by every TextChanged on the value box and cleared when the value is stored on leave
        /// or a variable is loaded.
        /// </summary>
        private bool _valuechanged = false;

        public UserControlUSEnvironment()
        {
            InitializeComponent();

            // Only items that allow change and are needed by the current session are listed, and
            // each list item carries its FeaturePropEnv in Tag for the selection handler to cast
            // back.
            foreach (FeatureProperties _feature in _config.Features.FeatureList)
            {
                foreach (FeaturePropEnv _envProp in _feature.EnvironmentItems)
                {
                    if (_envProp.ChangeAllowed && _envProp.PropertyNeeded(_config.Session))
                    {
                        ListViewItem _listViewItem = new ListViewItem(_envProp.Name);
                        _listViewItem.Tag = _envProp;
                        listViewVariablenames.Items.Add(_listViewItem);
                    }
                }
            }
            listViewVariablenames.Sorting = SortOrder.Ascending;
            listViewVariablenames.Sort();

            // The settings-file controls are enabled only when the session location code equals
            // one fixed identifier; the lines below hide and disable the related radio button,
            // value box and save button along with the panel.
            if (_config.Session.Location.Code == "e1fa823e-5b35-402b-b88b-4e7ba3a1252e") panelSettingsfile.Enabled = true;
            else panelSettingsfile.Enabled = false;
            radioButtonSettingsfile.Visible = textBoxSettingsfileValue.Visible = buttonApplyToSettingsFile.Visible = panelSettingsfile.Visible = panelSettingsfile.Enabled;
            textBoxSettingsfileValue.Enabled = buttonApplyToSettingsFile.Enabled = panelSettingsfile.Enabled;

            textBoxSettingsfile.Text = _config.Session.GlobalSettingsfile;

            // The panel starts empty and disabled until a variable is selected, and the flag is
            // cleared so that building the control does not count as a change.
            DisablePanelSettings();
            _updateNecessary = false;
        }

        /// <summary>
        /// Resets the detail panel; checking the default radio happens under the flag, so nothing
        /// is written to the session.
        /// </summary>
        private void DisablePanelSettings()
        {
            _noRadioButtonRefresh = true;
            labelSelectedVariable.Text = "";
            radioButtonValueDefault.Checked = true;
            textBoxDefaultValue.Text = "";
            textBoxEnvironmentValue.Text = "";
            textBoxSettingsfileValue.Text = "";
            radioButtonSettingsfile.Enabled = false;
            panelSettings.Enabled = false;
            _noRadioButtonRefresh = false;
        }

        public bool UpdateNecessary
        {
            get { return _updateNecessary; }
        }

        /// <summary>
        /// Runs on every selection change, including deselection: the panel is reset first and
        /// re-enabled only when exactly one item with a Tag is selected.
        /// </summary>
        private void listViewVariablenames_SelectedIndexChanged(object sender, EventArgs e)
        {
            _currentVariable = "";
            DisablePanelSettings();
            ListView.SelectedListViewItemCollection _selected = listViewVariablenames.SelectedItems;
            if (_selected.Count == 1)
            {
                if (_selected[0].Tag != null)
                {
                    FeaturePropEnv _featurepropenv = (FeaturePropEnv)_selected[0].Tag;
                    _currentVariable = _featurepropenv.Name.ToLowerInvariant();
                    labelSelectedVariable.Text = _currentVariable;
                    textBoxDefaultValue.Text = _featurepropenv.Value;

                    // Any settings-file entry enables its radio button, but only an active entry
                    // shows its value and selects settings-file mode.
                    SortedDictionary<String, SettingsFile_Env> _sfEnv = _config.Session.Environments.SettingsfileEnvironmentItems;
                    if (_sfEnv.ContainsKey(_currentVariable))
                    {
                        radioButtonSettingsfile.Enabled = true;
                        if (_sfEnv[_currentVariable].Active)
                        {
                            textBoxSettingsfileValue.Text = _sfEnv[_currentVariable].Value;
                            SetPropertyMode((int)PROP_ENV_MODE.SFE_SOURCE);
                        }
                    }

                    // The user entry is checked after the settings file, so an active user entry
                    // overrides settings-file mode; an inactive one or none leaves the mode set
                    // earlier, default if neither applied.
                    SortedDictionary<String, SessionUserSettingsEnvironment> _userEnv = _config.Session.Environments.UserEnvironmentItems;
                    if (_userEnv.ContainsKey(_currentVariable))
                    {
                        textBoxEnvironmentValue.Text = _userEnv[_currentVariable].Value;
                        if (_userEnv[_currentVariable].Active && !_userEnv[_currentVariable].Usedefault)
                            SetPropertyMode((int)PROP_ENV_MODE.SFE_USER);
                        if (_userEnv[_currentVariable].Active && _userEnv[_currentVariable].Usedefault)
                            SetPropertyMode((int)PROP_ENV_MODE.SFE_DEFAULT);
                    }
                    panelSettings.Enabled = true;
                    // Filling the value box above fired TextChanged; clearing the flag and colour
                    // here keeps that load from being taken as a user edit.
                    _valuechanged = false;
                    textBoxEnvironmentValue.BackColor = SystemColors.Window;
                }
            }
        }

        /// <summary>
        /// A change in the group fires once for the button being unchecked and once for the one
        /// being checked; only the checked one is handled, so the write-back runs once per user
        /// choice.
        /// </summary>
        private void radioButtonValue_CheckedChanged(object sender, EventArgs e)
        {
            bool isUnchecked = false;
            RadioButton _rb = (RadioButton)sender;
            if (_rb != null)
            {
                if (!_rb.Checked)
                {
                    isUnchecked = true;
                }
            }
            if (!_noRadioButtonRefresh && !isUnchecked)
            {
                SetPropertyMode(null);
                _updateNecessary = true;
            }
        }

        /// <summary>
        /// With null, reads the mode from the radio buttons and stores it in the current variable's
        /// user entry; with a value, checks the matching radio button, and unknown values fall back
        /// to default. The flag is held the whole time, so those Checked changes do not re-enter
        /// this method.
        /// </summary>
        private void SetPropertyMode(Int32? mode)
        {
            _noRadioButtonRefresh = true;
            if (mode == null)
            {
                if (radioButtonValueDefault.Checked) mode = (Int32)PROP_ENV_MODE.SFE_DEFAULT;
                else if (radioButtonValueNew.Checked) mode = (Int32)PROP_ENV_MODE.SFE_USER;
                else if (radioButtonSettingsfile.Checked) mode = (Int32)PROP_ENV_MODE.SFE_SOURCE;

                // Only an existing user entry is updated; a variable without one gets no entry
                // here.
                SortedDictionary<String, SessionUserSettingsEnvironment> _userEnv = _config.Session.Environments.UserEnvironmentItems;
                switch (mode)
                {
                    case (Int32)PROP_ENV_MODE.SFE_DEFAULT:
                        if (_userEnv.ContainsKey(_currentVariable))
                        {
                            _userEnv[_currentVariable].Active = true;
                            _userEnv[_currentVariable].Usedefault = true;
                        }
                        break;
                    case (Int32)PROP_ENV_MODE.SFE_USER:
                        if (_userEnv.ContainsKey(_currentVariable))
                        {
                            _userEnv[_currentVariable].Active = true;
                            _userEnv[_currentVariable].Usedefault = false;
                        }
                        break;
                    // Settings-file mode only deactivates the user entry, so its value and
                    // Usedefault flag stay for a later switch back.
                    case (Int32)PROP_ENV_MODE.SFE_SOURCE:
                        if (_userEnv.ContainsKey(_currentVariable)) _userEnv[_currentVariable].Active = false;
                        break;
                }
            }
            else
            {
                switch (mode)
                {
                    case (Int32)PROP_ENV_MODE.SFE_DEFAULT:
                        radioButtonValueDefault.Checked = true;
                        break;
                    case (Int32)PROP_ENV_MODE.SFE_USER:
                        radioButtonValueNew.Checked = true;
                        break;
                    case (Int32)PROP_ENV_MODE.SFE_SOURCE:
                        radioButtonSettingsfile.Checked = true;
                        break;
                    default:
                        radioButtonValueDefault.Checked = true;
                        break;
                }
            }
            _noRadioButtonRefresh = false;
        }

        /// <summary>
        /// Clicking into the value box selects value mode; the flag is not set, so the handler runs
        /// and stores that mode for the variable.
        /// </summary>
        private void textBoxEnvironmentValue_Click(object sender, EventArgs e)
        {
            radioButtonValueNew.Checked = true;
        }

        private void buttonSearchSettingsfile_Click(object sender, EventArgs e)
        {
            SelectSettingsfile(true, true);
        }

        /// <summary>
        /// The dialog appears when no settings file is set or a new choice is requested; cancelling
        /// keeps the old path. Either way, the file at the session path is then loaded and
        /// returned. With fileExist false, the dialog accepts a name that does not yet exist.
        /// </summary>
        private SettingsFile SelectSettingsfile(bool newselection, bool fileExist)
        {
            SettingsFile _settingsfile = null;
            if (string.IsNullOrEmpty(_config.Session.GlobalSettingsfile) || newselection)
            {
                OpenFileDialog _ofd = new OpenFileDialog();
                _ofd.CheckFileExists = fileExist;
                _ofd.CheckPathExists = true;
                _ofd.Multiselect = false;
                if (_ofd.ShowDialog() == DialogResult.OK)
                {
                    textBoxSettingsfile.Text = _ofd.FileName;
                    _config.Session.GlobalSettingsfile = textBoxSettingsfile.Text;
                }
            }
            _settingsfile = _config.Session.Environments.InitSettingsfileEnvironemnt(_config.Session.GlobalSettingsfile);
            return _settingsfile;
        }

        /// <summary>
        /// Clears the path only in the session and the box; entries already loaded from a file are
        /// not changed here.
        /// </summary>
        private void buttonSettingsfileClear_Click(object sender, EventArgs e)
        {
            textBoxSettingsfile.Text = "";
            _config.Session.GlobalSettingsfile = textBoxSettingsfile.Text;
        }

        /// <summary>
        /// Writes the typed value into the settings file and saves it; checking the settings-file
        /// radio with the flag clear runs the handler, which deactivates the user entry. The page
        /// counts as changed even when no file was obtained.
        /// </summary>
        private void buttonApplyToSettingsFile_Click(object sender, EventArgs e)
        {
            SettingsFile _settingsfile = SelectSettingsfile(false, false);
            if (_settingsfile != null)
            {
                SetSettingsFileEntry(_settingsfile, _currentVariable, textBoxEnvironmentValue.Text);
                _settingsfile.Save();
                radioButtonSettingsfile.Checked = true;
                radioButtonSettingsfile.Enabled = true;
                textBoxSettingsfileValue.Text = textBoxEnvironmentValue.Text;
            }
            _updateNecessary = true;
        }

        /// <summary>
        /// Marks the entry inactive and saves, then moves the radio to default under the flag, so
        /// the user entry is not rewritten.
        /// </summary>
        private void buttonSfDeleteEntry_Click(object sender, EventArgs e)
        {
            SettingsFile _settingsfile = SelectSettingsfile(false, false);
            if (_settingsfile != null)
            {
                SetSettingsFileEntry(_settingsfile, _currentVariable, null);
                _settingsfile.Save();
                SetPropertyMode((Int32)PROP_ENV_MODE.SFE_DEFAULT);
                radioButtonSettingsfile.Enabled = false;
                textBoxSettingsfileValue.Text = "";
            }
            _updateNecessary = true;
        }

        /// <summary>
        /// Names are compared ignoring case. A non-null value updates the first matching entry or
        /// appends a new one; null marks the first match inactive with an empty value and keeps it
        /// in the list. Each entry touched is stamped with the current login and UTC time.
        /// </summary>
        private void SetSettingsFileEntry(SettingsFile setfile, String key, String value)
        {
            bool found = false;
            if (value != null)
            {
                foreach (SettingsFile_Env _settingsentry in setfile.EnvList)
                {
                    if (String.Compare(_settingsentry.Name, key, true) == 0)
                    {
                        if (value != null)
                        {
                            _settingsentry.Active = true;
                            _settingsentry.Value = value;
                            _settingsentry.User = _config.Workstation.CurrentLogin;
                            _settingsentry.Timestamp = DateTime.UtcNow;
                            found = true;
                        }
                        break;
                    }
                }
                if (!found)
                {
                    setfile.EnvList.Add(new SettingsFile_Env()
                    {
                        Active = true,
                        Name = key,
                        Value = value,
                        User = _config.Workstation.CurrentLogin,
                        Timestamp = DateTime.UtcNow

                    });
                }
            }
            else                //delete entry
            {
                foreach (SettingsFile_Env _settingsentry in setfile.EnvList)
                {
                    if (String.Compare(_settingsentry.Name, key, true) == 0)
                    {
                        _settingsentry.Active = false;
                        _settingsentry.Value = "";
                        _settingsentry.User = _config.Workstation.CurrentLogin;
                        _settingsentry.Timestamp = DateTime.UtcNow;
                        break;
                    }
                }
            }
        }

        private void textBoxEnvironmentValue_Leave(object sender, EventArgs e)
        {
            // Ends the edit highlight that TextChanged set.
            textBoxEnvironmentValue.BackColor = SystemColors.Window;
            // Only a changed value is stored for the current variable, in the mode the radio
            // buttons show, and marks the page as changed.
            if (_valuechanged)
            {
                // The two flags passed come from the radio state when focus leaves; with the
                // default radio checked, both are true.
                _config.Session.Environments.SetUserEnvironment(_currentVariable, !radioButtonSettingsfile.Checked, textBoxEnvironmentValue.Text, !radioButtonValueNew.Checked);
                _valuechanged = false;
                _updateNecessary = true;
            }
        }

        /// <summary>
        /// Every text change, including the ones code makes when loading or clearing the panel,
        /// counts as an edit and highlights the box; the selection handler undoes this after
        /// loading.
        /// </summary>
        private void textBoxEnvironmentValue_TextChanged(object sender, EventArgs e)
        {
            _valuechanged = true;
            textBoxEnvironmentValue.BackColor = Color.Aquamarine;
        }
    }
}
