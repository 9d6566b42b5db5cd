/*
 * Keeps three separate sets of environment variables, each in a SortedDictionary: a snapshot of
 * the OS environment taken in Init, user-defined entries, and entries from an external settings
 * file. User and settings-file keys are stored in lower case, so a name differing only in case
 * finds the same entry, while OS names keep their original case. SessionData calls Init, then
 * InitSettingsfileEnvironemnt and InitUserEnvironemnt during its own Init, and its Save writes
 * UserEnvironmentItems back. The three sets are not merged here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Welnevik.Lib.Config
{
    /// <summary>
    /// This is the central class for the environments.
    /// </summary>
    [Serializable]
    public  class SessionEnvironments
    {
        #region Member
        private WelnevikConfig _config;
        private SortedDictionary<string, string> _osEnvironmentItems = new SortedDictionary<string, string>();
        private SortedDictionary<string, SessionUserSettingsEnvironment> _userEnvironmentItems = new SortedDictionary<string, SessionUserSettingsEnvironment>();
        private SortedDictionary<string, SettingsFile_Env> _sfEnvironmentsItems = new SortedDictionary<string, SettingsFile_Env>();
        #endregion

        protected internal SessionEnvironments()
        {

        }

        /// <summary>
        /// Sets the session environment values from the current system
        /// </summary>
        protected internal void Init(WelnevikConfig config)
        {
            // A null config falls back to WelnevikConfig.GetInstanceInternal().
            if (config == null)
                _config = WelnevikConfig.GetInstanceInternal();
            else
                _config = config;


            //read all environmet
            foreach (DictionaryEntry item in Environment.GetEnvironmentVariables())
            {
                // The dictionary is not cleared first, so a second Init call throws
                // ArgumentException on the first repeated name.
                _osEnvironmentItems.Add((string)item.Key, (string)item.Value);
            }
        }

        /// <summary>
        /// An empty or null name is ignored. An existing entry is updated in place and keeps its
        /// stored Name, while a new entry is added with the lower-case name.
        /// </summary>
        public void SetUserEnvironment(string name, bool active, string value, bool usedefault)
        {
            if (!string.IsNullOrEmpty(name))
            {

                name = name.ToLowerInvariant();
                if (_userEnvironmentItems.ContainsKey(name))
                {
                    //only modif
                    _userEnvironmentItems[name].Active = active;
                    _userEnvironmentItems[name].Value = value;
                    _userEnvironmentItems[name].Usedefault = usedefault;

                }
                else
                {
                    //create new
                    _userEnvironmentItems.Add(name, new SessionUserSettingsEnvironment() { Name = name, Active = active, Value = value, Usedefault = usedefault });
                }
            }
        }

        /// <summary>
        /// Does not delete the entry; it only sets Active to false, so the entry stays and Save
        /// still writes it. An unknown or empty name is ignored.
        /// </summary>
        public void RemoveUserEnvironment(String name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                name = name.ToLowerInvariant();
                if (_userEnvironmentItems.ContainsKey(name))
                {
                    //only modif
                    _userEnvironmentItems[name].Active = false;
                }
            }
        }

        /// <summary>
        /// Replaces all user entries. Keys are item.Name in lower case, as SetUserEnvironment keys
        /// them. A null list throws, and so do two items whose names differ only in case.
        /// </summary>
        public void InitUserEnvironemnt(List<SessionUserSettingsEnvironment> environmentList)
        {
            _userEnvironmentItems.Clear();
            foreach (var item in environmentList)
            {
                _userEnvironmentItems.Add(item.Name.ToLowerInvariant(), item);
            }
        }

        /// <summary>
        /// Clears the settings-file entries and then loads the file if a name is given. It returns
        /// the loaded SettingsFile, or a new empty one when the name is empty or loading yields
        /// null. Two entries whose names differ only in case make Add throw.
        /// </summary>
        public SettingsFile InitSettingsfileEnvironemnt(string settingsfilename)
        {
            SettingsFile settings = null;
            _sfEnvironmentsItems.Clear();



            if (!string.IsNullOrEmpty(settingsfilename))
            {
                settings = SettingsFile.LoadFile(settingsfilename);

                if (settings != null)
                {
                    foreach (var item in settings.EnvList)
                    {
                        _sfEnvironmentsItems.Add(item.Name.ToLowerInvariant(), item);
                    }
                }
            }

            if (settings == null)
                settings = new SettingsFile();

            return settings;
        }




        public SortedDictionary<string, SessionUserSettingsEnvironment> UserEnvironmentItems
        {
            get
            {
                return _userEnvironmentItems;
            }
        }

        public SortedDictionary<string, string> OsEnvironmentItems
        {
            get
            {
                return _osEnvironmentItems;
            }
        }

        public SortedDictionary<string, SettingsFile_Env> SettingsfileEnvironmentItems
        {
            get
            {
                return _sfEnvironmentsItems;
            }
        }

        public override string ToString()
        {
            // Reports only the number of OS variables.
            return string.Format("Session Environments OS:{0}", _osEnvironmentItems.Count);
        }
        /// <summary>
        /// Equal when obj is the same reference or when both OS snapshots match according to
        /// ListTools.EqualList. User and settings-file entries are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool ret = false;

            var env = obj as SessionEnvironments;
            if (env != null)
            {
                if (obj == this)
                {
                    ret = true;
                }
                else
                {
                    ret = true;
                    if (!ListTools.EqualList(this._osEnvironmentItems, env._osEnvironmentItems))
                        ret = false;
                }
            }

            return ret;
        }
    }
}
