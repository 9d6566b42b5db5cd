/*
 * Resolves one global profile feature for the current session and applies it. On construction it
 * looks up the feature's catalog properties. It then computes the default, change-permission and
 * optional flags from the setting's time limit and from any specials that match the session's
 * brand, location, department or user groups. LoadFeature pushes the feature's environment entries
 * into the parent profile, runs its configuration script (whose output can write values back into
 * that environment), creates its folders and runs its init executables, in that order. This order
 * means each later step expands strings against the environment the earlier steps built. Instances
 * are compared and ordered by the feature name in the catalog properties.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;

namespace Welnevik.Lib.Config
{
    [Serializable]
    public class SessionGlobalProfileFeature : System.Collections.IComparer, IComparable
    {
        [NonSerialized]
        protected static readonly log4net.ILog _log
            = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Supplies the feature catalog, the module search, the temp path and the dialog switch
        /// used by Update and RunConfigScript.
        /// </summary>
        private WelnevikConfig _config;
        /// <summary>
        /// Supplies the brand, location, department and user groups that GetUserSpecials matches
        /// specials against.
        /// </summary>
        private SessionData _session;

        #region properties
        private GlobalProfileFeature _feature;
        public GlobalProfileFeature Setting
        {
            get { return _feature; }
            private set { _feature = value; }
        }

        /// <summary>
        /// Owns the environment set that LoadFeature, RunExecute, RunCreateFolder and
        /// RunConfigScript read and write; when it is null, LoadFeature only logs a warning.
        /// </summary>
        private SessionGlobalProfile _parent;
        public SessionGlobalProfile Parent 
        {
            get { return _parent; }
            private set { _parent = value; }
        }

        /// <summary>
        /// Catalog entry found by the setting's code; it is null when the catalog has no such
        /// feature, and then Exist stays false.
        /// </summary>
        private Welnevik.Lib.Config.FeatureProperties _properties;
        public FeatureProperties Properties
        {
            get { return _properties; }
            private set { _properties = value; }
        }
        #endregion   

        #region
        /// <summary>
        /// Parent and Setting must be assigned before Update runs, because Update reads
        /// Setting.Code, Setting.Limit and the specials.
        /// </summary>
        public SessionGlobalProfileFeature(WelnevikConfig config, SessionData session, SessionGlobalProfile parent, GlobalProfileFeature setting)
        {
            _config = config;
            _session = session;
            Parent = parent;
            Setting = setting;
            Update();
        }
        
        /// <summary>
        /// All three flags start false and take the base setting's values only while now is before
        /// Setting.Limit. Each matching special that is still before its own Limit can switch a
        /// flag on but never off. Example: the base limit has passed, and one brand special with
        /// Default true has a later limit, so DefaultValue becomes true while EnableChangeAllowed
        /// and Optional stay false.
        /// </summary>
        private void Update()
        {
            Properties = _config.Features.GetFeature(Setting.Code);
            if (Properties != null)
            {
                Exist= true;
            }

            // The time is read once, so every limit check in this pass compares against the same
            // moment.
            DateTime dt = DateTime.Now;
            bool defaultValue = false;
            bool enableChangeAllowed = false;
            bool optional = false;

            if (dt < Setting.Limit)
            {
                defaultValue = Setting.Default;
                enableChangeAllowed = Setting.AllowChange;
                optional = Setting.Optional;
            }
            
            System.Collections.Generic.List<GlobalProfileFeatureSpecial> userSpecials = GetUserSpecials();
            foreach( GlobalProfileFeatureSpecial spec in userSpecials)
            {
                if (dt < spec.Limit)
                {
                    if (spec.Default)
                        defaultValue = true;
                    if (spec.AllowChange)
                        enableChangeAllowed = true;
                    if (spec.Optional)
                        optional = true;

                }
            }

            DefaultValue = defaultValue;
            EnableChangeAllowed = enableChangeAllowed;
            Optional = optional;
        }

        /// <summary>
        /// Filters Setting.Specials by IdType. For "1", "2" and "3" it compares the special's Id
        /// with the session's brand, location or department code through
        /// GlobalSettingTools.CompareCode. For "4" it compares the Id exactly with the codes of the
        /// session's global user groups. Any other IdType is ignored, and with no specials the
        /// result is an empty list.
        /// </summary>
        private System.Collections.Generic.List<GlobalProfileFeatureSpecial> GetUserSpecials()
        {
            System.Collections.Generic.List<GlobalProfileFeatureSpecial> specials = new System.Collections.Generic.List<GlobalProfileFeatureSpecial>();
            if (Setting.Specials != null && Setting.Specials.Count > 0)
            {
                foreach( GlobalProfileFeatureSpecial spec in Setting.Specials)
                {
                    switch(spec.IdType)
                    {
                        case "1":
                            if (GlobalSettingTools.CompareCode(spec.Id, _session.Brand.Code))
                            {
                                specials.Add(spec);
                            }
                            break;
                        case "2":
                            if (GlobalSettingTools.CompareCode(spec.Id, _session.Location.Code))
                            {
                                specials.Add(spec);
                            }
                            break;
                        case "3":
                            if (GlobalSettingTools.CompareCode(spec.Id, _session.Department.Code))
                            {
                                specials.Add(spec);
                            }
                            break;
                        case "4":
                            // User-group specials are skipped entirely when the session has no
                            // global settings loaded.
                            if (_session.GlobalSettings.Settings != null)
                            {
                                foreach (GlobalUserGroup ug in _session.GlobalSettings.Settings.UserGroups)
                                {
                                    if (ug.Code == spec.Id)
                                    {
                                        specials.Add(spec);
                                        // Stops at the first matching group, so each special is
                                        // added at most once.
                                        break;
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            return specials;
        }
        #endregion   

        #region properties
        private bool _exist = false;
        public bool Exist
        {
            get { return _exist; }
            private set { _exist = value; }
        }

        private bool _userChanged;
        public bool UserChanged
        {
            get { return _userChanged; }
            private set { _userChanged = value; }
        }

        private bool? _userValue;
        public bool? UserValue
        {
            get { return _userValue; }
            private set { _userValue = value; }
        }

        private bool _defaultValue;
        public bool DefaultValue
        {
            get { return _defaultValue; }
            private set { _defaultValue = value; }
        }

        private bool _timeLimitReached = false;
        public bool TimeLimitReached
        {
            get { return _timeLimitReached; }
            private set { _timeLimitReached = value; }
        }

        /// <summary>
        /// The user's choice counts only while changing is allowed; otherwise the computed default
        /// wins, even if a user value was stored earlier.
        /// </summary>
        public bool Enabled
        {
            get 
            {
                if (EnableChangeAllowed && UserValue.HasValue)
                    return UserValue.Value;
                else
                    return DefaultValue;
            }
            // Writes are ignored while changing is not allowed, so UserChanged marks only accepted
            // changes.
            set
            {
                if (EnableChangeAllowed)
                {
                    UserValue = value;
                    UserChanged = true;
                }
            }
        }

        private bool _enableChangeAllowed = false;
        public bool EnableChangeAllowed
        {
            get { return _enableChangeAllowed; }
            private set { _enableChangeAllowed = value; }
        }

        private bool _optional = false;
        public bool Optional
        {
            get { return _optional; }
            private set { _optional = value; }
        }


        #endregion

        public override string ToString()
        {
            return Setting.Id + " Enabled:" + Enabled + " AlloweChange:" + EnableChangeAllowed;
        }

        /// <summary>
        /// Environment entries go in before the script runs, so the script starts with them. The
        /// script's written-back values are then in place before folder paths and executables are
        /// expanded. The text of Properties is passed as the info label of each environment entry.
        /// </summary>
        public void LoadFeature()
        {
            if (Parent != null)
            {                
                string profileString = Properties.ToString();
                foreach(FeaturePropEnv env in Properties.EnvironmentItemList)
                {
                    Parent.Environments.SetEnvironment(env, profileString);
                }
                RunConfigScript( false);
                RunCreateFolder();
                RunExecute();
            }
            else
                _log.Warn("SessionFeature.Update profile is null!");            
        }                
        
        /// <summary>
        /// Runs each Execute init action hidden and waits for it to finish before starting the
        /// next. Its output and error lines are logged through the handlers below, and a failure in
        /// one entry is logged before the loop moves on.
        /// </summary>
        private void RunExecute()
        {
            if (Parent != null && Properties.InitActionList != null)
            {
                foreach( Welnevik.Lib.Config.ActionExecuteApplication exec in Properties.InitActionList.Execute)
                {
                    // Declared outside the try so the warning can name the file; it is still empty
                    // when expansion fails before the name is built.
                    string fullFilename = "";
                    try
                    {                        
                        string filenamename = Parent.Environments.ExpandString(exec.Filenamename);
                        string fullpath = Parent.Environments.ExpandString(exec.FullPath);
                        // An empty expanded path falls back to the feature's own folder.
                        if (string.IsNullOrEmpty(fullpath))
                        {
                           fullpath = Properties.FullPath;
                        }

                        // Adds a separator so that path "a" and file "b.exe" join as "a" +
                        // separator + "b.exe" instead of "ab.exe".
                        if (!fullpath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        {
                            fullpath += Path.DirectorySeparatorChar;
                        }

                        fullFilename = fullpath + filenamename;
                        string arg = Parent.Environments.ExpandString(exec.Parameter);
                
                        ProcessStartInfo startInfo = new ProcessStartInfo(fullFilename, arg);
                        startInfo.UseShellExecute = false;
                        startInfo.CreateNoWindow = true;
                        startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        startInfo.RedirectStandardError = true;
                        startInfo.RedirectStandardOutput = true;

                        Process proc = new Process();
                        proc.StartInfo = startInfo;
                        proc.OutputDataReceived += _process_OutputDataReceived;
                        proc.ErrorDataReceived += _process_ErrorDataReceived;
                        
                        _log.InfoFormat("RunExecute Start: {0}", fullFilename);
                        proc.Start();
                        // The asynchronous reads must start after Start; they drain the redirected
                        // streams while the child runs, so a child that writes a lot does not
                        // stall on a full pipe before WaitForExit returns.
                        proc.BeginOutputReadLine();
                        proc.BeginErrorReadLine();
                        proc.WaitForExit();
                        proc.Close();
                        _log.InfoFormat("RunExecute End: {0}", fullFilename);
                    }
                    catch (Exception e)
                    {
                        _log.WarnFormat("RunExecute Excpetion: {0} - {1}", fullFilename, e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Logs error lines from init executables at error level; a null Data marks the end of the
        /// stream, and empty lines are dropped.
        /// </summary>
        private void _process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data != null && !string.IsNullOrEmpty(e.Data))
            {
                _log.Error(e.Data);
            }
        }

        /// <summary>
        /// Logs standard-output lines from init executables at info level, skipping null and empty
        /// lines.
        /// </summary>
        private void _process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data != null && !string.IsNullOrEmpty(e.Data))
            {
                _log.Info(e.Data);
            }
        }

        /// <summary>
        /// Creates the folder of every CheckFolders entry after expansion, then logs the total
        /// elapsed milliseconds for the whole batch.
        /// </summary>
        private void RunCreateFolder()
        {
            if (Parent != null && Properties.InitActionList != null)
            {
                DateTime dt1 = DateTime.Now;
                _log.Info("RunCreateFolder Startall");
                foreach (Welnevik.Lib.Config.ActionCreateFolder cfolder in Properties.InitActionList.CheckFolders)
                {
                    string fullfolder = Parent.Environments.ExpandString(cfolder.FullFolderPath);
                    // A '%' left after expansion means a %name% reference had no current value, so
                    // that path is logged and skipped instead of being created with a literal
                    // variable name.
                    if (fullfolder.IndexOf('%') < 0)
                    {
                        try
                        {
                            _log.InfoFormat("RunCreateFolder Start: {0}", fullfolder);
                            // Creates all missing parent directories and does nothing if the
                            // folder already exists.
                            Directory.CreateDirectory(fullfolder);
                            _log.InfoFormat("RunCreateFolder End: {0}", fullfolder);
                        }
                        catch (Exception e)
                        {
                            _log.InfoFormat("RunCreateFolder Excpetion: {0}", fullfolder);
                        }
                    }
                    else
                    {
                        _log.WarnFormat("Can't create folder! Not all environment variables a solved! {1} = {0} ", fullfolder, cfolder.FullFolderPath); 
                    }

                }
                DateTime dt2 = DateTime.Now;
                TimeSpan sp = dt2 - dt1;
                _log.InfoFormat("RunCreateFolder Endall ({0}ms)", sp.TotalMilliseconds.ToString());
            }
        }

        /// <summary>
        /// Runs the feature's script through the executefeaturescript.cmd module and reads the
        /// resulting .ini back as environment changes. The module gets four quoted arguments: the
        /// feature name, the default encoding's code page, the script path and an .ini path in the
        /// temp folder. Nothing runs when the script file does not exist. Any exception is logged
        /// and, when dialogs are enabled, also shown in a message box.
        /// </summary>
        internal void RunConfigScript(bool viewCmd)
        {
            try
            {
                string envBufferFileName = "";
                string identEnvBufferFileName = "";
                // The script path is the feature folder, a separator and the script name.
                string script = $"{Properties.FullPath}{Path.DirectorySeparatorChar}{Properties.Script}";
                string infoName = Properties.Name;
                DateTime dtStart = DateTime.Now;

                _log.InfoFormat("Start {0}", infoName);

                if (Parent != null)
                {
                    
                    if (!string.IsNullOrEmpty(script) && File.Exists(script))
                    {
                        script = FileSystemTools.GetShortPath(script);
                        string tmpPath = FileSystemTools.GetShortPath(_config.Session.TempPath);
                        // The buffer file is named after the feature, so each feature has its own
                        // file in the temp folder.
                        identEnvBufferFileName = tmpPath + "\\" + infoName + ".ini";

                        System.Text.Encoding encoding = System.Text.Encoding.Default;
                        ProcessStartInfo psi = null;

                        // When no module file is found, no script runs and only the cleanup below
                        // happens.
                        string modulename = _config.Modules.SearchFile("executefeaturescript.cmd", Properties);
                        if (!string.IsNullOrEmpty(modulename))
                        {
                            psi = new ProcessStartInfo(modulename, "\"" + infoName + "\" \"" + encoding.CodePage.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" \"" + script + "\" \"" + identEnvBufferFileName + "\"");

                            psi.UseShellExecute = false;
                            psi.CreateNoWindow = true;
                            psi.WindowStyle = ProcessWindowStyle.Hidden;

                            // Removes the inherited variables and then copies in each current
                            // item, so the child sees exactly the profile's current environment.
                            psi.EnvironmentVariables.Clear();

                            foreach (var item in Parent.Environments.CurrentEnvironmentItems)
                                psi.EnvironmentVariables.Add(item.Value.Key, item.Value.Value);

                            var cmdProc = new Process();

                            psi.RedirectStandardError = true;
                            psi.RedirectStandardOutput = true;
                            // The working directory is the feature folder; the output handler uses
                            // it to strip prompt echoes.
                            psi.WorkingDirectory = Properties.FullPath;

                            cmdProc.StartInfo = psi;
                            cmdProc.OutputDataReceived += _cmdProc_OutputDataReceived;
                            cmdProc.ErrorDataReceived += _cmdProc_ErrorDataReceived;
                            cmdProc.Start();
                            cmdProc.BeginOutputReadLine();
                            cmdProc.BeginErrorReadLine();
                            cmdProc.WaitForExit();
                            cmdProc.Close();
                                                 
                            // Called only after the child has exited, so the buffer file is
                            // complete when it is read.
                            ProcessSkriptEnvironment(identEnvBufferFileName, infoName);

                        }
                        // Cleanup errors are ignored, so a buffer file that cannot be deleted does
                        // not fail the feature.
                        try
                        {
                            if (File.Exists(envBufferFileName))
                                File.Delete(envBufferFileName);
                            if (File.Exists(identEnvBufferFileName))
                                File.Delete(identEnvBufferFileName);
                        }
                        catch
                        {
                            // ignorieren
                        }
                    }

                }
                else
                    _log.Info("RunConfigScript Profile is unknown!");

                DateTime dtEnd = DateTime.Now;
                TimeSpan dtRuntime = dtEnd - dtStart;
                _log.InfoFormat("End {0} - {1}", infoName, dtRuntime.TotalMilliseconds);
            }
            catch (Exception e)
            {
                if (_config.ShowDialogs)
                    System.Windows.Forms.MessageBox.Show("Exception: " + e.Message);
                _log.WarnFormat("Excpetion: RunConfigScript: {0}", e.Message);
                _log.WarnFormat("Excpetion: RunConfigScript - StackTrace: {0}", e.StackTrace);
            }
        }

        /// <summary>
        /// Reads key=value lines from the script's buffer file and records each new or changed
        /// value in the parent environment, labelled with the feature name plus "_Script". A line
        /// is split at its first '=' only, so "path=a=b" gives key "path" and value "a=b", and
        /// lines without '=' are skipped. Keys are trimmed and lowercased, while values are kept as
        /// written.
        /// </summary>
        private void ProcessSkriptEnvironment(string envBufferFileName, string infoName)
        {
            if (File.Exists(envBufferFileName))
            {
                try
                {
                    // Read the contents of the file into memory.
                    using (StreamReader file = new StreamReader(envBufferFileName))
                    {
                        string line;
                        while ((line = file.ReadLine()) != null)
                        {
                            string[] pair = line.Split(new char[] { '=' }, 2);
                            if (pair.Length == 2)
                            {
                                string key = pair[0].Trim().ToLower();
                                string value = pair[1];
                                bool change = false;
                                if (Parent.Environments.CurrentEnvironmentItems.ContainsKey(key))
                                {
                                    string currentValue = Parent.Environments.CurrentEnvironmentItems[key].Value;
                                    // The comparison ignores case, so a value that differs only in
                                    // case is not recorded again.
                                    if (String.Compare(currentValue, value, true) != 0)
                                        change = true;
                                }
                                else
                                    change = true;

                                if (change)
                                    Parent.Environments.SetEnvironment(new FeaturePropEnv(key, null, null, null, null, null, value, false), infoName + "_Script");
                            }
                        }
                    }                    
                }
                catch (System.Exception ex)
                {
                    // Read errors go to the console, not to the log; the values applied before the
                    // error are kept.
                    System.Console.WriteLine("The file could not be read:");
                    System.Console.WriteLine(ex.Message);
                }
            }
        }


        /// <summary>
        /// Logs script error lines at error level with a marker prefix.
        /// </summary>
        private void _cmdProc_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data != null && !string.IsNullOrEmpty(e.Data))
            {
                _log.ErrorFormat("!!!Error: " + e.Data);
            }
        }

        /// <summary>
        /// Removes the prompt echo "workingdir&gt;" from each script output line and drops lines
        /// starting with "rem ". For example, "&lt;dir&gt;set X=1" is logged as "set X=1".
        /// </summary>
        private void _cmdProc_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data != null && !string.IsNullOrEmpty(e.Data))
            {
                string workingDirectory = "";
                Process p = sender as Process;
                if (p != null)
                {
                    workingDirectory = p.StartInfo.WorkingDirectory;
                }
                string s = e.Data;
                s = s.Replace(workingDirectory + ">", "");
                if (!s.StartsWith("rem "))
                    _log.InfoFormat(s);
            }
        }

        #region IComparer
        /// <summary>
        /// Determines whether two feature objects have the same value.
        /// </summary>
        /// <param name="obj">An object to compare with this instance of feature.</param>
        /// <returns>
        /// <b>true</b> if the specified object is feature object and has the same Name. Otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(Object obj)
        {
            SessionGlobalProfileFeature o = obj as SessionGlobalProfileFeature;
            {
                if (o != null)
                {
                    // Both instances must have Properties set, because the names are read
                    // directly; the comparison is culture-sensitive and case-sensitive.
                    return String.Compare(o.Properties.Name, this.Properties.Name) == 0;
                }
                else
                {
                    // Objects that are not features fall back to the base comparison.
                    return base.Equals(obj);
                }
            }
        }

        /// <summary>
        /// Compares two feature Objects. The return value is based on the equality of the Name and the sorting order of the Name.
        /// </summary>
        /// <param name="x">first object</param>
        /// <param name="y">second object</param>
        int System.Collections.IComparer.Compare(object x, object y)
        {
            // Returns 1 when either feature lacks Properties and 0 when either argument is not a
            // feature, so such entries are not ordered by name.
            int result = 0;
            SessionGlobalProfileFeature ox = x as SessionGlobalProfileFeature;
            SessionGlobalProfileFeature oy = y as SessionGlobalProfileFeature;
            if (ox != null && oy != null)
            {
                if (ox.Properties != null && oy.Properties != null)
                {
                    result = String.Compare(ox.Properties.Name, oy.Properties.Name);
                }
                else
                {
                    result = 1;
                }
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Compares current instance of feature with another feature Object. The return value is based on the equality of the Name and the sorting order of the Name.
        /// </summary>
        /// <param name="obj"> feature.</param>
        public int CompareTo(object obj)
        {
            // This instance is the left operand, so a null or non-feature argument compares as
            // equal (0).
            return ((System.Collections.IComparer)this).Compare(this, obj);
        }



        #endregion


    }
}
