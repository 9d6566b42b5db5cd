/*
 * Holds the global settings, a Global object with brands, locations, departments, features and
 * profiles, together with the SessionGlobalProfile wrappers built from its profiles. Settings come
 * either from an encrypted file in the local user folder or from the server through
 * Communication.SendAndReceiveData. A server answer that passes the plausibility check is saved
 * both encrypted and as XML and replaces Settings. Init reads the file, builds the profile list,
 * decides whether to ask the server and builds the list again. LoadProfiles then loads each
 * enabled profile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Welnevik.Lib.Config
{
    /// <summary>
    /// This object stores the information about the global settings.
    /// </summary>
    [Serializable]
    public class SessionGlobal
    {
        [NonSerialized]
        protected static readonly log4net.ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Members
        private WelnevikConfig _config;
        private SessionData _session;
        private SessionUserSettings _userSettings;
        #endregion

        public string GlobalSettingsFile { get; private set; }
        public string GlobalSettingsFileXml { get; private set; }
        public Global Settings { get; private set; }
        public List<SessionGlobalProfile> Profiles { get; private set; }
        public SessionGlobalProfile CurrentProfile { get; set; }



        /// <summary>
        /// A null config falls back to the singleton. A null session falls back to config.Session,
        /// and if that is also null the constructor throws. Both file paths are built from the
        /// session's LocalUserDocuments, which must already be set.
        /// </summary>
        public SessionGlobal(WelnevikConfig config, SessionData session, SessionUserSettings userSettings)
        {
            if (config == null)
                _config = WelnevikConfig.GetInstanceInternal();
            else
                _config = config;


            if (session == null && _config.Session != null)
                _session = _config.Session;
            else if(session!=null)
                _session = session;
            else
                throw new ArgumentNullException("session", "Session is null!");


            _userSettings = userSettings;


            GlobalSettingsFile = string.Format("{0}{1}welnevik_globalsettings.cfg", _session.LocalUserDocuments, Path.DirectorySeparatorChar);
            GlobalSettingsFileXml = string.Format("{0}{1}welnevik_globalsettings.cfg.xml", _session.LocalUserDocuments, Path.DirectorySeparatorChar);

            Profiles = new List<SessionGlobalProfile>();
           
        }

        internal void Init()
        {
            Global settings;
            if (File.Exists(GlobalSettingsFile))
            {
                settings = Global.LoadCrypt(GlobalSettingsFile);
                // Settings that fail the plausibility check are ignored, and Settings stays null
                // until a server answer passes.
                if (SettingsPlausiCheck(settings))
                {
                    Settings = settings;
                }
            }

            // The profiles of the saved settings are counted, so a refresh is forced only when
            // none of them is active.
            RefreshProfileList();
            int profileActiveCount = CheckIsProfileActive();


            // The server is asked when ServerUpdateEveryTime is set, when the last update is 3 or
            // more hours old or unparseable, or when no profile is enabled. A second attempt is
            // allowed only if some profile is enabled. For example, with the flag off, a last
            // update 1 hour old and 2 enabled profiles, no request is sent.
            if (_userSettings.ServerUpdateEveryTime || _session.ServerUpdateNecessary(_userSettings.LastServerUpdate) || profileActiveCount == 0)
            {
                string log;
                TryRefreshGlobalSettings(out log, false, profileActiveCount > 0,false);
            }
            else
            {
                _log.DebugFormat("No TryRefreshGlobalSettings. ServerUpdateEveryTime={0}, _anyFeatureActive={1}, LastServerUpdate={2}", _session.ServerUpdateEveryTime, profileActiveCount, _userSettings.LastServerUpdate);
            }

            // Needed because TryRefreshGlobalSettings was called with withUpdate false. This call
            // builds the wrappers from any new Settings.
            RefreshProfileList();
        }

        /// <summary>
        /// If Settings is null, the list and CurrentProfile are left untouched. Otherwise
        /// CurrentProfile is cleared and new wrapper objects replace the old ones, so references
        /// held to earlier profiles no longer belong to the list.
        /// </summary>
        public void RefreshProfileList()
        {
            if (Settings != null)
            {
                CurrentProfile = null;
                Profiles.Clear();
                SessionGlobalProfile sprofile;
                foreach (GlobalProfile glprofile in Settings.Profiles)
                {
                    sprofile = new SessionGlobalProfile(_config, _session, glprofile);
                    Profiles.Add(sprofile);
                }
            }
        }

        
        public void LoadProfiles()
        {
            foreach (var profile in Profiles)
            {
                if (profile.Enabled)
                {
                    profile.LoadProfile();
                }
                else
                {
                    _log.Info("Profile " + profile.Setting.Name + " not active.");
                }
            }
        }

        /// <summary>
        /// True only for non-null settings whose brand, location, department, feature and profile
        /// lists each hold at least one entry.
        /// </summary>
        private bool SettingsPlausiCheck(Global settings)
        {
            bool ret = false;
            if (settings != null)
            {
                if (settings.Brand.Count > 0 && settings.Locations.Count > 0 && settings.Departments.Count > 0 && settings.Features.Count > 0 && settings.Profiles.Count > 0)
                {
                    ret = true;
                }
            }
            return ret;
        }
        public int CheckIsProfileActive()
        {
            int activeCount = 0;
            foreach (SessionGlobalProfile profile in Profiles)
            {
                if (profile.Enabled)
                {
                    activeCount++;
                }
            }
            return activeCount;
        }

        /// <summary>
        /// The first request passes ignorePing and fills log. The retry uses the plain overload,
        /// and log keeps the text of the first request. The method returns true only when an answer
        /// passes the check and has been saved. An answer that fails the check leaves the files and
        /// Settings unchanged.
        /// </summary>
        internal bool TryRefreshGlobalSettings(out string log, bool ignorePing, bool retryAsecondTime, bool withUpdate)
        {
            bool ret = false;
            var answer = Communication.SendAndReceiveData(_config, out log, ignorePing);
            if (answer == null || answer.Data == null)
            {
                if (retryAsecondTime)
                {
                    answer = Communication.SendAndReceiveData(_config);
                }
            }
            if (answer != null && answer.Data != null)
            {
                if (SettingsPlausiCheck(answer.UserRights))
                {
                    answer.UserRights.SaveCrypt(GlobalSettingsFile);
                    answer.UserRights.Save(GlobalSettingsFileXml);
                    Settings = answer.UserRights;
                    if (withUpdate)
                    {
                        RefreshProfileList();
                    }
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Matches the profile name ignoring case, returns the first match and returns null when
        /// none matches.
        /// </summary>
        public SessionGlobalProfile GetProfileByName(string name)
        {
            SessionGlobalProfile ret = null;

            foreach (var profile in Profiles)
            {
                if (String.Compare(name, profile.Setting.Name, true) == 0)
                {
                    ret = profile;
                    break;
                }
            }
            return ret;
        }
    }
}
