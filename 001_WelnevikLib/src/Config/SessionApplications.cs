/*
 * Builds the session's list of available applications from the feature definitions in the
 * configuration. Init walks every application of every feature and adds it through AddApplication
 * unless an application of that name is already listed, compared without case. AddApplication
 * reads all registry values the application declares in one batch. It takes the install path from
 * the first install entry that leads to an existing executable, copies the other values onto the
 * application and creates its file checks. Applications whose executable is not found are still
 * listed with Exist false, unless their Use rule requires the install path to equal the module
 * path.
 */
namespace Welnevik.Lib.Config
{
    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Reflection;
    using System.Xml.Serialization;
    using log4net;

    [Serializable]
    public class SessionApplications
    {
        [field: NonSerialized]
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set by Init; a null argument falls back to WelnevikConfig.GetInstanceInternal.
        /// </summary>
        private WelnevikConfig _config = null;

        private ObservableCollection<SessionApplication> _items;

        // Applications
        public ObservableCollection<SessionApplication> Items
        {
            get
            {
                return _items;
            }

            private set
            {
                _items = value;
            }
        }

        /// <summary>
        /// Items starts empty and is only filled by Init.
        /// </summary>
        protected internal SessionApplications()
        {
            Items = new ObservableCollection<SessionApplication>();
        }

        protected internal void Init(WelnevikConfig config)
        {
            if (config == null)
                _config = WelnevikConfig.GetInstanceInternal();
            else
                _config = config;

            SessionApplication existApp;

            foreach (FeatureProperties feature in _config.Features.FeatureList)
            {
                foreach (FeatureApp app in feature.Applications)
                {
                    // Only Items is searched. An earlier definition that was rejected or threw is
                    // not listed, so it does not block a later definition with the same name.
                    existApp = GetApplication(app.Name);
                    if (existApp != null)
                    {
                        _log.WarnFormat("Application double defined {0} <-> {1}", existApp.Feature.ToString(), feature.ToString());
                    }
                    else
                    {
                        AddApplication(feature, app);
                    }
                } //foreach (FeatureApp app in feature.Applications) {
            } //foreach (FeatureProperties feature in _config.Features.FeatureList) {
        } //protected internal void Init(WelnevikConfig config) {

        private void AddApplication(FeatureProperties feature, FeatureApp app)
        {
            if (feature == null)
                _log.Warn("AddApplication: feature is null!");
            else if (app == null)
                _log.Warn("AddApplication: app is null!");
            else
            {
                try
                {
                    // Names are stored upper-cased; GetApplication compares ignoring case, so
                    // lookups work with any casing.
                    SessionApplication application = new SessionApplication(app.Name.ToUpper());
                    application.AppSettings = app;
                    application.Feature = feature;
                    // RV collects search entries. AddRegValue returns a handle that GetRegValue
                    // later uses to find the value read for that entry, so the dictionaries below
                    // map each config entry to its handle.
                    RegValues RV = new RegValues();
                    RegValues.RegValue searchRegValue;

                    // 1. Registry-Werte aus der App-Settings-Datei einlesen und als SearchValues in RegValues eintragen. Rückgabe ist Tupel
                    System.Collections.Generic.Dictionary<FeatureAppRegistry, Object> installRegValuesList = new System.Collections.Generic.Dictionary<FeatureAppRegistry, Object>();
                    System.Collections.Generic.Dictionary<FeatureAppRegistry, Object> appValueRegValuesList = new System.Collections.Generic.Dictionary<FeatureAppRegistry, Object>();
                    Object regValueTuple;
                    foreach (FeatureAppRegistry regValue in app.Registry.Install)
                    {
                        regValueTuple = RV.AddRegValue(regValue.Path, regValue.Attribute, null);

                        // Dictionary.Add throws on a duplicate key; the catch below then drops the
                        // whole application.
                        installRegValuesList.Add(regValue, regValueTuple);
                    }

                    foreach (FeatureAppRegistry regValue in app.Registry.Values)
                    {
                        regValueTuple = RV.AddRegValue(regValue.Path, regValue.Attribute, null);
                        appValueRegValuesList.Add(regValue, regValueTuple);
                    }

                    // 2. ReadRegValues() macht Read-Registry-Attribute für alle in RegValues vorhandenen SearchValues
                    RV.ReadRegValues();

                    // 3. Infos zur Installation auf FoundPath prüfen, hier auf Install-Pfad prüfen
                    foreach (System.Collections.Generic.KeyValuePair<FeatureAppRegistry, object> installRegValueTuple in installRegValuesList)
                    {
                        // The loop stops at the first install entry whose value leads to an
                        // existing executable; later entries are not used.
                        searchRegValue = RV.GetRegValue(installRegValueTuple.Value);
                        if (searchRegValue != null)
                        {
                            if (!String.IsNullOrEmpty(searchRegValue.FoundPath))
                            {
                                // A registry value that is not a string becomes null here, so
                                // SetAppPath returns false for it.
                                if (SetAppPath(app, application, (searchRegValue.ValueObj as string)))
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // 4. Setze Attributes beim Appobj aus dem gefundenen Regkey-Wert, wenn App Exist==true!
                    foreach (System.Collections.Generic.KeyValuePair<FeatureAppRegistry, object> appValueTuple in appValueRegValuesList)
                    {
                        searchRegValue = RV.GetRegValue(appValueTuple.Value);
                        if (searchRegValue != null)
                        {
                            if (!String.IsNullOrEmpty(searchRegValue.FoundPath))
                            {
                                // A found key with no string value falls back to the entry's
                                // DefaultValue, or to "" when there is none. An entry whose key
                                // was not found sets no attribute at all. None of this depends on
                                // whether the executable was found.
                                string regValueData = searchRegValue.ValueObj as string;
                                if (regValueData == null)
                                {
                                    if (!String.IsNullOrEmpty(appValueTuple.Key.DefaultValue))
                                    {
                                        regValueData = appValueTuple.Key.DefaultValue;
                                    }
                                    else
                                    {
                                        regValueData = "";
                                    }
                                }
                                application.SetRegValue(appValueTuple.Key.Attribute, regValueData);
                            }
                        }
                    }

                    bool AddApp = true;

                    // The Use keyword is compared without case. With this rule, an application
                    // without an install path, or with one that differs from the module's
                    // FullPath, is left out.
                    if (!string.IsNullOrEmpty(app.Use) && String.Compare(app.Use, "InstallPathSameThanModulePath", true) == 0)
                    {
                        if (string.IsNullOrEmpty(application.InstallPath))
                        {
                            AddApp = false;
                            _log.Info("Application path not found!" + app.Name + "(" + application.Feature.ParentModule.Name + ")");
                        }
                        else if (String.Compare(application.InstallPath, application.Feature.ParentModule.FullPath, true) != 0)
                        {
                            AddApp = false;
                            _log.Info("Application path not the same than the module path!" + app.Name + "(" + application.Feature.ParentModule.Name + ")");
                        }
                    }

                    // Without that rule, an application is added even when no executable was
                    // found, with Exist left unset by SetAppPath.
                    if (AddApp)
                        Items.Add(application);
                }
                catch (Exception exp)
                {
                    // An exception leaves the application out of Items, and only a warning is
                    // logged.
                    _log.Warn("Exception AddApplication: " + exp.Message);
                }
            }
        }

        private bool SetAppPath(FeatureApp app, SessionApplication application, string installpath)
        {
            bool exeFound = false;
            string exePathFilename = "";

            if (!String.IsNullOrEmpty(installpath))
            {
                // A trailing separator is added so the executable's path can be joined to the
                // install path.
                if (!installpath.EndsWith("\\"))
                    installpath += Path.DirectorySeparatorChar;

                exePathFilename = FileInfos.GetFullFilename(installpath, app.Exe.SubPath, app.Exe.Filename);
            }
            if (!String.IsNullOrEmpty(exePathFilename))
            {
                if (File.Exists(exePathFilename))
                {
                    application.Exist = true;
                    // The trailing separator is removed again so InstallPath can be compared with
                    // the module path without it; for example "D:\Tools\" is stored as "D:\Tools".
                    if (installpath.EndsWith("\\"))
                        installpath = installpath.Remove(installpath.Length - 1, 1);
                    application.InstallPath = installpath;
                    application.FullFilename = exePathFilename;
                    if (app.Check != null)
                    {
                        // File checks are created only once the executable exists, and each one is
                        // evaluated in its own constructor.
                        foreach (FeatureAppCheckFile file in app.Check.Files)
                        {
                            application.ApplicationChecks.Add(new SessionApplicationCheckFile(application, file));
                        }
                    }
                    exeFound = true;
                }
            }

            return exeFound;
        }

        public SessionApplication GetApplication(string name)
        {
            SessionApplication application = null;
            // An empty name returns null and logs a warning, and a name that is not found also
            // returns null.
            if (string.IsNullOrEmpty(name))
            {
                _log.Warn("Applicationname is empty!");
            }
            else
            {
                try
                {
                    foreach (SessionApplication locapp in Items)
                    {
                        if (String.Compare(locapp.Name, name, true) == 0)
                        {
                            application = locapp;
                            break;
                        }
                    }
                }
                catch (Exception exp)
                {
                    _log.WarnFormat("Exception GetApplication: {0}", exp.Message);
                }
            }
            return application;
        }
    } // class SessionApplications
} // namespace Welnevik.Lib.Config
