/*
 * Models one global profile in the session. It wraps each profile feature and decides whether the
 * profile is enabled, either because global settings list it or because a default rule matches the
 * session's brand, location and department. Per-user settings can then switch single features on
 * or off. The constructor must call Update before GetLoadQueue, because the load order depends on
 * the features and their Enabled flags; Exist is computed last. LoadProfile loads the ordered
 * features at most once. Profiles compare by Setting.Name.
 */
namespace Welnevik.Lib.Config
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Serialization;
    using log4net;

    [Serializable]
    public class SessionGlobalProfile : IComparer, IComparable
    {
        [field: NonSerialized]
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private WelnevikConfig _config;
        private SessionData _session;
        [XmlIgnore]
        private Queue<SessionGlobalProfileFeature> LoadQueueFeatures;

        private GlobalProfile _setting;

        private List<SessionGlobalProfileFeature> _features;

        private SessionProfileEnvironment _environments;

        private bool _enabled;

        private bool _exist;

        private bool _loaded;

        public GlobalProfile Setting
        {
            get
            {
                return _setting;
            }

            private set
            {
                _setting = value;
            }
        }

        public List<SessionGlobalProfileFeature> Features
        {
            get
            {
                return _features;
            }

            private set
            {
                _features = value;
            }
        }

        [XmlIgnore]
        public SessionProfileEnvironment Environments
        {
            get
            {
                return _environments;
            }

            private set
            {
                _environments = value;
            }
        }

        public SessionGlobalProfile(WelnevikConfig config, SessionData session, GlobalProfile setting)
        {
            // _session has to be set before InitEnvironments and Update, since both read it.
            _config = config;
            _session = session;

            this.Setting = setting;
            this.Features = new List<SessionGlobalProfileFeature>();

            InitEnvironments();

            Enabled = false;
            Loaded = false;

            Update();

            // A partly ordered queue is discarded rather than kept.
            if (!GetLoadQueue(out LoadQueueFeatures))
                LoadQueueFeatures = null;

            // Exist is true unless an enabled, non-optional feature is missing, and a profile with
            // no features never exists. For example, with A enabled and present and B enabled but
            // missing, Exist is true when B is optional and false when it is not.
            if (this.Features.Count > 0)
            {
                bool found = false;
                foreach (SessionGlobalProfileFeature item in this.Features)
                {
                    if (item.Enabled && (!item.Exist) && (!item.Optional))
                    {
                        found = true;
                    }
                }
                Exist = !found;
            }
            else
            {
                Exist = false;
            }
        }

        private void InitEnvironments()
        {
            Environments = new SessionProfileEnvironment(_config);
            Environments.Clear();
            // The session id and the session data path become profile environment values with the
            // source "internal".
            Environments.SetEnvironment(new FeaturePropEnv("UGII_WELNEVIK_SESSION_ID", null, null, null, null, null, _session.SessionId, false), "internal");
            Environments.SetEnvironment(new FeaturePropEnv("SESSION_DATA", null, null, null, null, null, _session.SessionDataPath, false), "internal");
        }

        private void Update()
        {
            // Features are rebuilt from scratch on every Update, so the wrappers from an earlier
            // call are dropped.
            this.Features.Clear();

            // Feature erzeugen
            if (Setting != null && Setting.Features != null)
            {
                SessionGlobalProfileFeature settingsFeature;
                foreach (GlobalProfileFeature item in Setting.Features)
                {
                    settingsFeature = new SessionGlobalProfileFeature(_config, _session, this, item);
                    this.Features.Add(settingsFeature);
                }
            }
            // Profile aus GlobalSettings aktivieren
            if (_session.GlobalSettings.Settings != null)
            {
                foreach (string prof in _session.GlobalSettings.Settings.GroupProfiles)
                {
                    // Profile ids are matched exactly, with case, against the group profiles in
                    // global settings.
                    if (prof == Setting.Id)
                    {
                        Enabled = true;
                        break;
                    }
                }
            }
            // Profil nach default checken
            if (!Enabled)
            {
                // The default rules are consulted only when the profile was not listed explicitly.
                CheckDefaultProfile();
            }

            SetUserSettings();
        }

        private void SetUserSettings()
        {
            if (_config != null)
            {
                // This runs after the features are built, so a user's choice overrides a feature's
                // Enabled flag. Only entries for this profile id and for features found in it are
                // applied.
                SessionUserSettings userSettings = _session.LoadUserSettings();
                if (userSettings.Features != null)
                {
                    SessionGlobalProfileFeature settingsFeature;
                    foreach (SessionUserSettingsFeature feature in userSettings.Features)
                    {
                        if (feature.Profile == Setting.Id)
                        {
                            settingsFeature = GetFeature(feature.Feature);
                            if (settingsFeature != null)
                            {
                                settingsFeature.Enabled = feature.Enabled;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Profil auf Default prüfen
        /// </summary>
        private void CheckDefaultProfile()
        {
            bool brandMatches;
            bool locationMatches;
            bool departmentMatches;

            // Each rule needs brand, location and department to match, and an empty id in a rule
            // matches any session value. The first rule that matches enables the profile.
            foreach (GlobalProfileDefault profDefault in Setting.Defaults)
            {
                brandMatches = false;
                if (profDefault.BrandId == "")
                {
                    brandMatches = true;
                }
                else
                {
                    if (GlobalSettingTools.CompareCode(_session.Brand.Code, profDefault.BrandId))
                    {
                        brandMatches = true;
                    }
                }

                locationMatches = false;
                if (profDefault.LocationId == "")
                {
                    locationMatches = true;
                }
                else
                {
                    if (GlobalSettingTools.CompareCode(_session.Location.Code, profDefault.LocationId))
                    {
                        locationMatches = true;
                    }
                }

                departmentMatches = false;
                if (profDefault.DepartmentId == "")
                {
                    departmentMatches = true;
                }
                else
                {
                    if (GlobalSettingTools.CompareCode(_session.Department.Code, profDefault.DepartmentId))
                    {
                        departmentMatches = true;
                    }
                }

                if (brandMatches && locationMatches && departmentMatches)
                {
                    Enabled = true;
                    break;
                }
            }
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }

            private set
            {
                _enabled = value;
            }
        }

        public bool Exist
        {
            get
            {
                return _exist;
            }

            private set
            {
                _exist = value;
            }
        }

        public bool Loaded
        {
            get
            {
                return _loaded;
            }

            private set
            {
                _loaded = value;
            }
        }

        public override string ToString()
        {
            return Setting.Name + " - Enabled:" + Enabled;
        }

        /// <summary>
        /// Loaded makes this a one-time action. A second call, or a profile without a valid queue,
        /// returns false and loads nothing.
        /// </summary>
        public bool LoadProfile()
        {
            bool loaded = false;
            _log.Warn("Start load Profil " + Setting.Name);
            if (!Loaded && this.LoadQueueFeatures != null)
            {
                foreach (SessionGlobalProfileFeature feature in this.LoadQueueFeatures)
                {
                    feature.LoadFeature();
                }
                loaded = true;
                Loaded = true;
            }
            _log.Warn("End load Profil " + Setting.Name);
            return loaded;
        }

        /// <summary>
        /// Enabled features are split three ways: present features to load, missing optional ones,
        /// and missing required ones. Each feature to load is then queued after its required and
        /// load-before features. The result is true only when every loadable feature was queued and
        /// no required feature is missing. For example, if A requires B and both are present,
        /// processing A queues B and then A, and processing B later finds it already queued, giving
        /// the order B, A.
        /// </summary>
        private bool GetLoadQueue(out Queue<SessionGlobalProfileFeature> loadQueueFeatures)
        {
            bool result = false;
            loadQueueFeatures = new Queue<SessionGlobalProfileFeature>();
            List<SessionGlobalProfileFeature> toLoadFeatures = new List<SessionGlobalProfileFeature>();
            List<SessionGlobalProfileFeature> notFoundFeatures = new List<SessionGlobalProfileFeature>();
            List<SessionGlobalProfileFeature> optionalFeatures = new List<SessionGlobalProfileFeature>();

            SessionGlobalProfileFeature feature;
            foreach (SessionGlobalProfileFeature item in this.Features)
            {
                feature = item;
                if (feature.Enabled)
                {
                    if (feature.Exist)
                    {
                        toLoadFeatures.Add(feature);
                    }
                    else
                    {
                        if (feature.Optional)
                        {
                            optionalFeatures.Add(feature);
                            _log.Info("Optional Feature not found! " + feature.Setting.Id);
                        }
                        else
                        {
                            notFoundFeatures.Add(feature);
                            _log.Warn("Feature not found! " + feature.Setting.Id);
                        }
                    }
                }
            }
            // The number of loadable features limits how deep the dependency chain may go.
            int maxIterations = toLoadFeatures.Count();

            _log.Debug("Sort queue for profile " + Setting.Name);

            foreach (SessionGlobalProfileFeature item in toLoadFeatures)
            {
                feature = item;
                AddFeature2Queue(ref loadQueueFeatures, ref toLoadFeatures, feature, maxIterations);
            }

            // Dependencies outside toLoadFeatures are never queued, because of the Contains checks
            // in the helpers. A depth cut-off leaves a feature unqueued, so the counts then differ
            // and the ordering fails.
            if (loadQueueFeatures.Count == toLoadFeatures.Count && notFoundFeatures.Count == 0)
            {
                result = true;
                _log.Debug("Sort queue for profile " + Setting.Name + " finished.");
            }
            else
            {
                _log.Debug("Sort queue for profile " + Setting.Name + " finished, but wrong! (LQ:" + loadQueueFeatures.Count + ", EF:" + toLoadFeatures.Count + ", OF:" + optionalFeatures.Count + ", Failt:" + notFoundFeatures.Count + ")");

                if (loadQueueFeatures.Count != toLoadFeatures.Count)
                {
                    foreach (SessionGlobalProfileFeature item in loadQueueFeatures)
                    {
                        feature = item;
                        if (!toLoadFeatures.Contains(feature))
                        {
                            _log.Error("Feature " + feature.Properties.Name + " not enabled!");
                        }
                    }
                }

                if (notFoundFeatures.Count > 0)
                {
                    foreach (SessionGlobalProfileFeature item in notFoundFeatures)
                    {
                        feature = item;
                        _log.Debug("Failt feature: " + feature.Setting.Id);
                    }
                }
            }

            return result;
        }

        private void AddFeature2Queue(ref Queue<SessionGlobalProfileFeature> loadQueueFeatures, ref List<SessionGlobalProfileFeature> enabledFeatures, SessionGlobalProfileFeature feature, int maxIterations)
        {
            // When the depth budget is used up, the feature is not queued at all, which later
            // makes GetLoadQueue fail.
            if (maxIterations >= 0)
            {
                _log.Debug("Add Feature " + feature.Setting.Id + " to queue.");

                // The Contains check keeps each feature in the queue once. A feature is queued
                // only after its dependencies have been handled.
                if (!loadQueueFeatures.Contains(feature))
                {
                    AddRequiredFeatures2Queue(ref loadQueueFeatures, ref enabledFeatures, ref feature, maxIterations - 1);
                    AddBeforeFeatures2Queue(ref loadQueueFeatures, ref enabledFeatures, ref feature, maxIterations - 1);

                    loadQueueFeatures.Enqueue(feature);
                }
                else
                {
                    _log.Debug("Feature " + feature.Setting.Id + " already exist in queue.");
                }
            }
            else
            {
                _log.Warn("Feature " + feature.Setting.Id + " maximum iterations reached!");
            }
        }

        private void AddRequiredFeatures2Queue(ref Queue<SessionGlobalProfileFeature> loadQueueFeatures, ref List<SessionGlobalProfileFeature> enabledFeatures, ref SessionGlobalProfileFeature feature, int maxIterations)
        {
            if (feature.Properties.RequiredFeatures.Count() > 0 && maxIterations >= 0)
            {
                SessionGlobalProfileFeature requiredFeature;
                foreach (RequiredFeature rf in feature.Properties.RequiredFeatures)
                {
                    requiredFeature = GetFeature(rf.Code);
                    if (requiredFeature != null)
                    {
                        // A required feature that is present but not among the loadable ones is
                        // logged as an error and skipped, yet the feature that needs it is still
                        // queued.
                        if (enabledFeatures.Contains(requiredFeature))
                        {
                            _log.Debug("Add required feature " + requiredFeature.Setting.Id + " to queue.");
                            // The post-decrement passes the current budget to this dependency and
                            // leaves one less for each later sibling in the loop.
                            AddFeature2Queue(ref loadQueueFeatures, ref enabledFeatures, requiredFeature, maxIterations--);
                        }
                        else
                        {
                            _log.Error("Required feature " + requiredFeature.Setting.Id + " not enabled.");
                        }
                    }
                    else
                    {
                        _log.Error("Required Feature not found! " + rf.Code);
                    }
                }
            }
        }

        private void AddBeforeFeatures2Queue(ref Queue<SessionGlobalProfileFeature> loadQueueFeatures, ref List<SessionGlobalProfileFeature> enabledFeatures, ref SessionGlobalProfileFeature feature, int maxIterations)
        {
            if (feature.Properties.FeaturesLoadBefore.Count() > 0 && maxIterations >= 0)
            {
                SessionGlobalProfileFeature loadBeforeFeature;
                foreach (RequiredFeature lbf in feature.Properties.FeaturesLoadBefore)
                {
                    loadBeforeFeature = GetFeature(lbf.Code);
                    if (loadBeforeFeature != null)
                    {
                        if (enabledFeatures.Contains(loadBeforeFeature))
                        {
                            _log.Debug("Add load before feature " + loadBeforeFeature.Setting.Id + " to queue.");
                            AddFeature2Queue(ref loadQueueFeatures, ref enabledFeatures, loadBeforeFeature, maxIterations--);
                        }
                        else
                        {
                            // A load-before feature that is not loadable only affects order, so it
                            // is logged at Debug level instead of as an error.
                            _log.Debug("Load before feature " + loadBeforeFeature.Setting.Id + " not enabled.");
                        }
                    }
                    else
                    {
                        _log.Info("Load before Feature not found! " + lbf.Code);
                    }
                }
            }
        }

        /// <summary>
        /// Only this profile's own features are searched, matched by code through CompareCode. The
        /// first match wins and null means none was found.
        /// </summary>
        private SessionGlobalProfileFeature GetFeature(string code)
        {
            SessionGlobalProfileFeature feature = null;

            foreach (SessionGlobalProfileFeature localfeature in this.Features)
            {
                if (GlobalSettingTools.CompareCode(localfeature.Setting.Code, code))
                {
                    feature = localfeature;
                    break;
                }
            }
            return feature;
        }

        /// <summary>
        /// Returns a new list in queue order, so a caller can change it without touching the queue.
        /// </summary>
        public List<SessionGlobalProfileFeature> GetFeaturesLoadSorted()
        {
            List<SessionGlobalProfileFeature> features = new List<SessionGlobalProfileFeature>();
            if (LoadQueueFeatures != null)
            {
                foreach (SessionGlobalProfileFeature item in this.LoadQueueFeatures)
                {
                    features.Add(item);
                }
            }
            return features;
        }

        #region IComparer Members

        public int Compare(object x, object y)
        {
            int output = 0;
            SessionGlobalProfile xProf = x as SessionGlobalProfile;
            SessionGlobalProfile yProf = y as SessionGlobalProfile;

            if ((xProf != null) && (yProf != null))
            {
                if (xProf.Setting != null && yProf.Setting != null)
                {
                    // When both profiles have settings, the order is that of their names under
                    // string.Compare.
                    output = string.Compare(xProf.Setting.Name, yProf.Setting.Name);
                }
                else
                {
                    // When either profile lacks a Setting, the result is 1 no matter which side is
                    // missing.
                    output = 1;
                }
            }
            else
            {
                // Any argument that is not a SessionGlobalProfile compares as equal.
                output = 0;
            }
            return output;
        }

        #endregion IComparer Members

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // Compares this profile as x with obj as y.
            return this.Compare(this, obj);
        }

        #endregion IComparable Members
    } // class SessionGlobalProfile
} // namespace Welnevik.Lib.Config
