/*
 * Builds and holds the state of one session: an id, a per-session temp folder, the chosen
 * language, location, brand and department, the environment sources, the applications and the
 * global settings profiles. The constructor does nothing, and Init sets everything up in a fixed
 * order. It creates or reuses the id and temp folder, reads the user settings XML from the local
 * user folder, and resolves the four selections from stored codes with fallbacks. It then builds
 * SessionGlobal, the applications and the environments, loads the profiles and, if asked, writes
 * the session file through Update. Save reads the same user settings file again, copies the
 * current state into it and writes it back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Welnevik.Lib.Config
{
    /// <summary>
    /// This object stores information about the current session.
    /// </summary>
    [Serializable]
    public class SessionData
    {
        /// <summary>
        /// One logger shared by all instances, named after the declaring class.
        /// </summary>
        [NonSerialized]
        protected static readonly log4net.ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Member
        private WelnevikConfig _config;
        /// <summary>
        /// Number of entries under the WELNEVIK temp root that pruning keeps. A new session
        /// overrides it from UGII_TMP_KEEP_COUNT, and MaxTempFolders exposes it.
        /// </summary>
        private int _maxHistory = 10;
        /// <summary>
        /// Always 21 characters: yyyyMMdd, HHmmss, an underscore and six digits (8 + 6 + 1 + 6).
        /// CreateSessionId relies on this length to split a reused id.
        /// </summary>
        private string _sessionId;
        /// <summary>
        /// Path of session.data inside the temp folder, which both Update overloads pass to
        /// WelnevikConfig.SaveSession. It is assigned only when CreateSessionId makes a new id.
        /// </summary>
        private string _sessionData;
        private string _sessionDate;
        private string _sessionTime;
        private string _sessionRandomId;

        private SessionEnvironments _environment = new SessionEnvironments();
        private SessionApplications _applications = new SessionApplications();

        
        /// <summary>
        /// The WELNEVIK root that holds one folder per date. CheckHistoryAndDelete prunes its
        /// subfolders.
        /// </summary>
        private string _tempWelnevikPath;
        /// <summary>
        /// Folder of this session, built as root, date and id joined with the directory separator.
        /// </summary>
        private string _tempPath;
        
        /// <summary>
        /// The four current selections stay null until Init resolves them. Save writes their Code
        /// values, so they must be non-null when Save runs.
        /// </summary>
        private CommonLanguage _currentLanguage = null;
        private CommonLocation _currentLocation = null;
        private CommonBrand _currentBrand = null;
        private CommonDepartment _currentDepartment = null;

        /// <summary>
        /// Set by ServerUpdateNecessary. It stays DateTime.MinValue when the stored text cannot be
        /// parsed.
        /// </summary>
        private DateTime _lastServerUpdate = DateTime.MinValue;

        /// <summary>
        /// Set by LoadUserSettings. Save reads and rewrites this same file, so Save needs Init to
        /// have run first.
        /// </summary>
        private string _userSettingsFile = null;
        #endregion
        protected internal SessionData()
        {

        }
        /// <summary>
        /// A null config falls back to WelnevikConfig.GetInstanceInternal(). If
        /// withEnverinmentUpdate is true, Update runs at the end.
        /// </summary>
        protected internal void Init(WelnevikConfig config, bool withEnverinmentUpdate)
        {
            _log.Debug("Start SessionData");

            if (config == null)
                _config = WelnevikConfig.GetInstanceInternal();
            else
                _config = config;

            // This must come first, because it sets _tempPath and _sessionData, which Update later
            // hands to SaveSession.
            CreateSessionId();

            // LoadUserSettings builds its file path from this folder, and so does the
            // SessionGlobal constructor, so it has to be set before both.
            LocalUserDocuments = _config.GetUserfolderLocal();

            UpdateService = new UpdateService();
            _log.Debug("UpdateService constructed");

            _environment.Init(_config);
            _log.Debug("Init environment finished!");


            
            SessionUserSettings userSettings = LoadUserSettings();
            _log.Debug("UserSettings loaded!");

            GetCurrentLanguage(userSettings.LanguageCode);
            _log.Debug("Get language!");

            // Location is resolved before brand because GetCurrentBrand falls back to the
            // location's DefaultBrandCode.
            GetCurrentLocation(userSettings.LocationCode);
            _log.Debug("get location");

            GetCurrentBrand(userSettings.BrandCode);
            _log.Debug("get brand");

            GetCurrentDepartment(userSettings.DepartmentCode);
            _log.Debug("get department");


            // SessionGlobal gets this instance. Its Init may ask the server for new settings,
            // depending on ServerUpdateEveryTime, LastServerUpdate and the number of enabled
            // profiles.
            GlobalSettings = new SessionGlobal(_config, this, userSettings);
            GlobalSettings.Init();            

            // After this step NewsIds is never null.
            if (userSettings.NewsIds != null)
                NewsIds = userSettings.NewsIds;
            else
                NewsIds = new List<int>();

            _applications.Init(_config);
            _log.Debug("Init application finished!");

            GlobalSettingsfile = userSettings.Settingsfile;
            // An empty settings file name only clears the settings-file entries.
            _environment.InitSettingsfileEnvironemnt(GlobalSettingsfile);
            _log.Debug("Init external global settings finished!");

            // The stored user environment list replaces any user entries already held.
            _environment.InitUserEnvironemnt(userSettings.EnvironmentList);

            GlobalSettings.LoadProfiles();
            _log.Debug("Init profiles finished!");

            if (withEnverinmentUpdate)
            {
                try
                {
                    // Update loads the enabled profiles again and writes the session file.
                    Update();
                }
                catch(Exception ex)
                {
                    // If the first Update fails, the settings are fetched from the server again,
                    // with one retry, and written to disk. The profile list is not rebuilt there
                    // because withUpdate is false. Update then runs a second time, and an
                    // exception from that call leaves Init.
                    _log.WarnFormat("Exception: {0} - {1}",ex.Message, ex.StackTrace);

                    string log;
                    //Error with existing profiles - > reset profiles
                    GlobalSettings.TryRefreshGlobalSettings(out log, false, true,false);
                    Update();
                }
            }
            else
            {
                _log.Debug("No withEnverinmentUpdate!");
            }
        }

        /// <summary>
        /// Parses lastUpdate with the "u" pattern (yyyy-MM-dd HH:mm:ssZ) and returns false only
        /// when less than 3 hours have passed since then. For example, a value 2 hours old gives 2
        /// &lt; 3, so the result is false. Null or unparseable text leaves DateTime.MinValue, which
        /// always yields true.
        /// </summary>
        internal bool ServerUpdateNecessary(string lastUpdate)
        {
            bool ret = true;
            _lastServerUpdate = DateTime.MinValue;
            try
            {
                _lastServerUpdate = DateTime.ParseExact(lastUpdate, "u", CultureInfo.InvariantCulture);
            }
            catch(Exception)
            {
            }

            if ((DateTime.Now - _lastServerUpdate).TotalHours < 3)
                ret = false;

            return ret;
        }

        /// <summary>
        /// Builds the path LocalUserDocuments\welnevik_usersettings.cfg.xml and loads it. It then
        /// copies the reminder dates, the dialog flag, the icon size and the update flag into this
        /// instance. An exception while copying is only logged, and the loaded settings are still
        /// returned.
        /// </summary>
        internal SessionUserSettings LoadUserSettings()
        {
            _userSettingsFile = string.Format("{0}{1}welnevik_usersettings.cfg.xml", LocalUserDocuments, Path.DirectorySeparatorChar);
            var userSettings = SessionUserSettings.LoadFile(_userSettingsFile);
            _log.Debug("Usersettings loaded");
            try
            {
                // A missing or malformed date becomes DateTime.MinValue instead of failing.
                if(!DateTime.TryParseExact(userSettings.LastVersionReminder, "u", CultureInfo.InvariantCulture, DateTimeStyles.None, out _versionReminderLastTime))
                    _versionReminderLastTime = DateTime.MinValue;

                if (!DateTime.TryParseExact(userSettings.LastLoadOptionCheck, "u", CultureInfo.InvariantCulture, DateTimeStyles.None, out _lastLoadOptionCheck))
                    _lastLoadOptionCheck = DateTime.MinValue;

                _log.Debug("DateTime parsed");

                _showConfigDialog = userSettings.ShowConfigDialog;

                GatewayIconSize = userSettings.GatewayIconSize;
                ServerUpdateEveryTime = userSettings.ServerUpdateEveryTime;
            }
            catch(Exception ex)
            {
                _log.Warn("Exception LoadUserSettings: " + ex.Message,ex);
            }
            return userSettings;
        }

        /// <summary>
        /// Reloads the file before changing it, so any values this method does not set keep what is
        /// stored on disk. The dates are written in the "u" pattern that LoadUserSettings parses.
        /// </summary>
        public void Save()
        {
            var userSettings = SessionUserSettings.LoadFile(_userSettingsFile);

            userSettings.LanguageCode = Language.Code;
            userSettings.LocationCode = Location.Code;
            userSettings.BrandCode = Brand.Code;
            userSettings.DepartmentCode = Department.Code;

            userSettings.LastVersionReminder = LastVersionReminder.ToString("u");
            userSettings.LastLoadOptionCheck = LastLoadOptionCheck.ToString("u");

            userSettings.ShowConfigDialog = _showConfigDialog;

            // Only features the user changed are stored, keyed by the profile setting Id and the
            // feature code. Every other feature is dropped from the file.
            userSettings.Features.Clear();

            foreach (var profile in GlobalSettings.Profiles)
            {
                foreach(var feat in profile.Features)
                {
                    if(feat.UserChanged)
                    {
                        userSettings.Features.Add(new SessionUserSettingsFeature(profile.Setting.Id, feat.Setting.Code, feat.Enabled));
                    }
                }
            }

            // The user entries are written from the dictionary, so an entry removed through
            // RemoveUserEnvironment is still written, with Active false.
            userSettings.EnvironmentList.Clear();
            SessionUserSettingsEnvironment env;
            foreach (var item in _environment.UserEnvironmentItems)
            {
                env = new SessionUserSettingsEnvironment();
                env.Name = item.Key;
                env.Value = item.Value.Value;
                env.Active = item.Value.Active;
                env.Usedefault = item.Value.Usedefault;
                userSettings.EnvironmentList.Add(env);
            }

            userSettings.Settingsfile = GlobalSettingsfile;

            userSettings.GatewayIconSize = GatewayIconSize;
            userSettings.ServerUpdateEveryTime = ServerUpdateEveryTime;

            if (NewsIds != null)
                userSettings.NewsIds = NewsIds;
            else
                userSettings.NewsIds = new List<int>();

            userSettings.Save();
        }
        
        public void Update()
        {
            GlobalSettings.LoadProfiles();            
            WelnevikConfig.SaveSession(_config, _sessionData);
        }

        /// <summary>
        /// Loads only the given profile. A null profile just writes the session file.
        /// </summary>
        public void Update(SessionGlobalProfile profile)
        {
            if (profile != null)
            {
                profile.LoadProfile();
            }
            WelnevikConfig.SaveSession(_config, _sessionData);
        }

        public UpdateService UpdateService { get; private set; }

        /// <summary>
        /// If newSession is false, then only add to the latest existing session folder
        /// </summary>
        /// <param name="newSession"></param>
        private void ManageTempfolder(bool newSession)
        {
            // An unset or empty TEMP variable throws ArgumentException before any folder is
            // touched.
            string basepath = Environment.GetEnvironmentVariable("TEMP");
            if (string.IsNullOrEmpty(basepath))
                throw new ArgumentException("TEMP enviropnment not found!");

            if (newSession)
            {
                // For a new session the folder is TEMP\WELNEVIK\date\id.
                _tempWelnevikPath = basepath + Path.DirectorySeparatorChar +"WELNEVIK";
                _tempPath = string.Format("{0}{1}{2}{1}{3}", _tempWelnevikPath, Path.DirectorySeparatorChar, _sessionDate, _sessionId);
            }
            else
            {
                // When the session is reused, TEMP is expected to already point at the session
                // folder, for example ...\WELNEVIK\20240101\20240101120000_123456. Removing the
                // date and id parts leaves the WELNEVIK root, which the pruning step needs.
                _tempWelnevikPath = basepath.Replace(Path.DirectorySeparatorChar + _sessionDate + Path.DirectorySeparatorChar + _sessionId, "");
                _tempPath = basepath;
            }


            // CreateDirectory also creates the WELNEVIK root and the date folder, so the pruning
            // below can list the root.
            if (!Directory.Exists(_tempPath))
                Directory.CreateDirectory(_tempPath);

            if (newSession)
            {
                try
                {
                    // A non-numeric value makes Int32.Parse throw, which resets the count to 10. A
                    // value of 0 or below keeps no entry.
                    string keepCount = Environment.GetEnvironmentVariable("UGII_TMP_KEEP_COUNT");
                    if (!string.IsNullOrEmpty(keepCount))
                    {
                        _maxHistory = Int32.Parse(keepCount);
                    }
                }
                catch
                {
                    _maxHistory = 10;
                }

                // Pruning runs only for new sessions, after the current folder exists.
                CheckHistoryAndDelete();
            }
        }

        /// <summary>
        /// Reuses UGII_WELNEVIK_SESSION_ID only when it has exactly 21 characters. Otherwise it
        /// builds a new id from the local clock and a random number.
        /// </summary>
        private void CreateSessionId()
        {
            _sessionId = Environment.GetEnvironmentVariable("UGII_WELNEVIK_SESSION_ID");

            if (string.IsNullOrEmpty(_sessionId) || _sessionId.Length != 21)
            {
                DateTime now = DateTime.Now;
                Random rand = new Random();

                _sessionDate = string.Format(CultureInfo.InvariantCulture, "{0:d4}{1:d2}{2:d2}", now.Year, now.Month, now.Day);
                _sessionTime = string.Format(CultureInfo.InvariantCulture, "{0:d2}{1:d2}{2:d2}", now.Hour, now.Minute, now.Second);

                // Next's upper bound is exclusive, so the value lies between 100000 and 999998 and
                // always has six digits.
                _sessionRandomId = rand.Next(100000, 999999).ToString();

                _sessionId = string.Format(CultureInfo.InvariantCulture, "{0}{1}_{2:d6}", _sessionDate, _sessionTime, _sessionRandomId);

                // ManageTempfolder reads _sessionDate and _sessionId, so both must be set before
                // this call.
                ManageTempfolder(true);

                _sessionData = string.Format("{0}{1}session.data", _tempPath, Path.DirectorySeparatorChar);
            }
            else
            {
                // Offsets follow the id layout: date 0–7, time 8–13, underscore at 14, random part
                // 15–20.
                _sessionDate = _sessionId.Substring(0, 8);
                _sessionTime = _sessionId.Substring(8, 6);
                _sessionRandomId = _sessionId.Substring(15, 6);

                ManageTempfolder(false);
            }


        }

        /// <summary>
        /// Tries the stored code first, then the workstation IP addresses in order, and finally the
        /// default location code.
        /// </summary>
        private void GetCurrentLocation(string code)
        {

            if (!string.IsNullOrEmpty(code))
                _currentLocation = _config.Common.Locations.GetLocation(code);

            if (_currentLocation == null)
            {
                // The loop stops at the first IP that maps to a location whose Id is not "eo".
                // Otherwise it moves on to the next IP.
                foreach (var ip in _config.Workstation.IPs)
                {
                    //Virtual (eo) darf nicht genommen werden
                    _currentLocation = _config.Common.Locations.GetLocationByIP(ip);
                    if (_currentLocation != null && _currentLocation.Id != "eo")
                    {
                        break;
                    }
                }

                if (_currentLocation == null)
                    _currentLocation = _config.Common.Locations.GetLocation(_config.Common.Locations.DefaultCode);

            }
        }

        /// <summary>
        /// Tries the stored code first, then the OS culture's two-letter language name (such as
        /// "de") as a key, and finally the default language code.
        /// </summary>
        private void GetCurrentLanguage(string code)
        {
            if (!string.IsNullOrEmpty(code))
                _currentLanguage = _config.Common.Languages.GetLanguageByCode(code);

            if (_currentLanguage == null)
            {
                //search for osculture
                string keyword = _config.Workstation.OS.Culture.TwoLetterISOLanguageName;
                _currentLanguage = _config.Common.Languages.GetLanguageByKey(keyword);


                if (_currentLanguage == null)
                    _currentLanguage = _config.Common.Languages.GetLanguageByCode(_config.Common.Languages.DefaultCode);
            }
        }
        
        /// <summary>
        /// Tries the stored code first, then the current location's DefaultBrandCode, and finally
        /// the default brand code.
        /// </summary>
        private void GetCurrentBrand(string code)
        {

            if (!string.IsNullOrEmpty(code))
                _currentBrand = _config.Common.Brands.GetBrand(code);

            if (_currentBrand == null)
            {
                if (_currentLocation != null)
                {
                    string defaultBrandCode = _currentLocation.DefaultBrandCode;
                    if (!string.IsNullOrEmpty(defaultBrandCode))
                    {
                        _currentBrand = _config.Common.Brands.GetBrand(defaultBrandCode);
                    }
                }

                if (_currentBrand == null)
                    _currentBrand = _config.Common.Brands.GetBrand(_config.Common.Brands.DefaultCode);
            }
        }

        /// <summary>
        /// Tries the stored code first and falls back to the default department code.
        /// </summary>
        private void GetCurrentDepartment(string code)
        {

            if (!string.IsNullOrEmpty(code))
                _currentDepartment = _config.Common.Departments.GetDepartment(code);

            if (_currentDepartment == null)
                _currentDepartment = _config.Common.Departments.GetDepartment(_config.Common.Departments.DefaultCode);
        }

        /// <summary>
        /// Entries under the WELNEVIK root are named by date, so reversing a sorted list puts the
        /// newest first. Everything from index _maxHistory onward is deleted. A count of 10 keeps
        /// the 10 newest entries.
        /// </summary>
        protected void CheckHistoryAndDelete()
        {
            // Throws if the root folder is missing. For a new session ManageTempfolder has already
            // created it.
            var dirs = Directory.GetDirectories(_tempWelnevikPath);

            // With exactly _maxHistory entries, the loop below does not run. For example, with 12
            // entries and a count of 10, the list is sorted newest first and indices 10 and 11 are
            // deleted.
            if (dirs.Length >= _maxHistory)
            {
                Array.Sort(dirs);
                Array.Reverse(dirs);

                StringBuilder sb = new StringBuilder();
                for (int i = Math.Max(_maxHistory, 0); i < dirs.Length; i++)
                {
                    if (Directory.Exists(dirs[i]))
                    {
                        try
                        {
                            // Errors that DeleteFolder collects, and any exception it throws, are
                            // gathered into one text. Deletion continues with the next folder.
                            List<Exception> errors = new List<Exception>();
                            FileSystemTools.DeleteFolder(dirs[i], errors);

                            if (errors.Count > 0)
                            {
                                foreach (var err in errors)
                                {
                                    sb.Append(err.Message + Environment.NewLine);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            sb.Append(ex.Message + Environment.NewLine);
                        }
                    }
                }
                if (sb.Length > 0)
                {
                    // The text is always logged, but it is shown in a dialog only when the config
                    // allows dialogs.
                    if (_config.ShowDialogs)
                        MessageBox.Show(sb.ToString(), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    _log.WarnFormat("Warning: CheckHistoryAndDelete {0}", sb);
                }
            }
        }
        #region GetProperties

        /// <summary>
        /// Full path for local setting file
        /// </summary>
        public string GlobalSettingsfile { get; set; }

        public string SessionId
        {
            get
            {
                return _sessionId;
            }
        }

        public string SessionDataPath
        {
            get
            {
                return _sessionData;
            }
        }

        public string SessionTime
        {
            get
            {
                return _sessionTime;
            }
        }

        public string SessionDate
        {
            get
            {
                return _sessionDate;
            }
        }

        public string SessionRandomId
        {
            get
            {
                return _sessionRandomId;
            }
        }

        public string TempPath
        {
            get
            {
                return _tempPath;
            }
        }

        /// <summary>
        /// Changing this affects only later runs of CheckHistoryAndDelete.
        /// </summary>
        public int MaxTempFolders
        {
            get
            {
                return _maxHistory;
            }
            set
            {
                _maxHistory = value;
            }
        }

        public string LocalUserDocuments { get;internal set; }

        public CommonLocation Location
        {
            get
            {
                return _currentLocation;
            }
            set
            {
                _currentLocation = value;
            }
        }

        public CommonBrand Brand
        {
            get
            {
                return _currentBrand;
            }
            set
            {
                _currentBrand = value;
            }
        }

        public CommonDepartment Department
        {
            get
            {
                return _currentDepartment;
            }
            set
            {
                _currentDepartment = value;
            }
        }

        public CommonLanguage Language
        {
            get
            {
                return _currentLanguage;
            }
            set
            {
                _currentLanguage = value;
            }
        }

        /// <summary>
        /// Init always sets a list. Save writes an empty list if this has been set to null since
        /// then.
        /// </summary>
        public List<int> NewsIds { get; set; }

        /// <summary>
        /// Returns the live instance, so changes made through it are what Save writes.
        /// </summary>
        public SessionEnvironments Environments
        {
            get
            {
                return _environment;
            }
        }

        public SessionApplications Applications
        {
            get
            {
                return _applications;
            }
        }

        public SessionGlobal GlobalSettings { get; private set; }


        public SessionApplication CurrenApplication { get; set; }

        /// <summary>
        /// This flag distinguishes if the usage is internal or external
        /// </summary>
        public bool InternalUse
        {
            get
            {
                return _internalUse;
            }
            set
            {
                _internalUse = value;
            }
        }
        /// <summary>
        /// This DateTime stores the last System version reminder. 
        /// </summary>
        public DateTime LastVersionReminder
        {
            get
            {
                return _versionReminderLastTime;
            }
            set
            {
                _versionReminderLastTime = value;
            }
        }

        public DateTime LastLoadOptionCheck
        {
            get
            {
                return _lastLoadOptionCheck;
            }
            set
            {
                _lastLoadOptionCheck = value;
            }
        }
        public bool ShowConfigDialog
        {
            get
            {
                return _showConfigDialog;
            }
            set
            {
                _showConfigDialog = value;
            }
        }

        public int GatewayIconSize { get; set; }
        public bool ServerUpdateEveryTime { get; set; }
        #endregion

        #region A
        /// <summary>
        /// Defaults used until LoadUserSettings runs. The LoadUserSettings copy overwrites
        /// _showConfigDialog, the two dates and the other loaded values. _internalUse is not read
        /// from or written to the user settings.
        /// </summary>
        private bool _internalUse = true;
        private DateTime _versionReminderLastTime = DateTime.MinValue;
        private DateTime _lastLoadOptionCheck = DateTime.MinValue;
        private bool _showConfigDialog = true;
        #endregion    

        public override string ToString()
        {
            return string.Format("SessionId:{0}",
                _sessionId);
        }
        /// <summary>
        /// Returns true at once for the same reference. Otherwise it compares the id parts, the
        /// paths, the history count, the global settings, the selections, the environments and
        /// LastLoadOptionCheck in that order, and stops at the first difference. String comparisons
        /// are case-sensitive. Applications, NewsIds and the flags are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool ret = false;

            var data = obj as SessionData;
            if (data != null)
            {
                if (obj == this)
                {
                    ret = true;
                }
                else
                {
                    ret = true;
                    if (string.Compare(_sessionId, data._sessionId, false) != 0) ret = false;
                    else if (string.Compare(_sessionDate, data._sessionDate, false) != 0) ret = false;
                    else if (string.Compare(_sessionTime, data._sessionTime, false) != 0) ret = false;
                    else if (string.Compare(_sessionRandomId, data._sessionRandomId, false) != 0) ret = false;

                    else if (string.Compare(_tempWelnevikPath, data._tempWelnevikPath, false) != 0) ret = false;
                    else if (string.Compare(_tempPath, data._tempPath, false) != 0) ret = false;

                    else if (string.Compare(LocalUserDocuments, data.LocalUserDocuments, false) != 0) ret = false;
                    
                    else if (_maxHistory != data._maxHistory) ret = false;

                    else if (!GlobalSettings.Equals(data.GlobalSettings)) ret = false;
                    else if (!_currentLanguage.Equals(data._currentLanguage)) ret = false;
                    else if (!_currentLocation.Equals(data._currentLocation)) ret = false;
                    else if (!_currentBrand.Equals(data._currentBrand)) ret = false;
                    else if (!_currentDepartment.Equals(data._currentDepartment)) ret = false;
                    else if (!_environment.Equals(data._environment)) ret = false;
                    else if (!this.LastLoadOptionCheck.Equals(data.LastLoadOptionCheck)) ret = false;
                }
            }

            return ret;
        }
    }
}
