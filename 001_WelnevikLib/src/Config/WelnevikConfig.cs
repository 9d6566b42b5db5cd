using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace Welnevik.Lib.Config
{
    /// <summary>
    /// The configuration of this process and its session: one instance, started on first use.
    /// Its public members are named in the feature settings (@@Session.Location.Code@@ …).
    /// </summary>
    [Serializable]
    public class WelnevikConfig
    {
        [NonSerialized]
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly object _lock = new object();
        private static WelnevikConfig _instance = null;

        protected WelnevikConfig()
        {
            ProductName = "Welnevik";
            ShowDialogs = Environment.UserInteractive;
        }

        /// <summary>
        /// The started configuration; the first call starts it.
        /// </summary>
        public static WelnevikConfig GetInstance()
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = new WelnevikConfig();
                    _instance.Start();
                }
                return _instance;
            }
        }

        /// <summary>
        /// For the objects built during the start: the instance being built, not started again.
        /// </summary>
        internal static WelnevikConfig GetInstanceInternal()
        {
            return _instance ?? GetInstance();
        }

        /// <summary>
        /// Modules from the registry, Common.cfg.xml of the base module, the features of the
        /// modules, the workstation, then the session. Without a common configuration ErrorFound
        /// is set and no session is started.
        /// </summary>
        private void Start()
        {
            _log.InfoFormat("Start {0}", ProductName);

            Modules = new Modules();
            Modules.Init();

            if (!string.IsNullOrEmpty(Modules.CommenConfigFile))
                Common = CommonConfig.LoadFile(Modules.CommenConfigFile);
            if (Common == null)
            {
                _log.Error("Common configuration not found!");
                ErrorFound = true;
            }

            Features = new Features();
            Features.Init();

            Workstation = new Workstation();
            Workstation.Init();

            if (!ErrorFound)
            {
                Session = new SessionData();
                Session.Init(this, true);
            }
        }

        /// <summary>
        /// The call of a plug-in inside NX: sends its log to &lt;plug-in&gt;.log in the session's
        /// temp folder and takes over the session that SESSION_DATA names, as the program that
        /// started NX saved it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadDllConfig()
        {
            string logName = Assembly.GetCallingAssembly().GetName().Name;

            WelnevikConfig saved = LoadSession(Environment.GetEnvironmentVariable("SESSION_DATA"));
            if (saved != null)
            {
                ProductName = saved.ProductName;
                Common = saved.Common;
                Session = saved.Session;
                Workstation = saved.Workstation;
                Modules = saved.Modules;
                Features = saved.Features;
                ErrorFound = saved.ErrorFound;
            }

            if (!LogManager.GetRepository().Configured)
            {
                string folder = Session != null && Directory.Exists(Session.TempPath) ? Session.TempPath : Path.GetTempPath();
                FileAppender appender = new FileAppender();
                appender.File = Path.Combine(folder, logName + ".log");
                appender.AppendToFile = true;
                appender.Layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
                appender.ActivateOptions();
                BasicConfigurator.Configure(appender);
            }
            _log.InfoFormat("{0}: session {1} loaded", logName, saved != null ? saved.Session.SessionId : "not");
        }

        /// <summary>
        /// Writes the whole configuration to session.data; a re-used session (null path) has none
        /// of its own.
        /// </summary>
        public static void SaveSession(WelnevikConfig config, string sessionDataFile)
        {
            if (config != null && !string.IsNullOrEmpty(sessionDataFile))
            {
                try
                {
                    using (FileStream stream = new FileStream(sessionDataFile, FileMode.Create))
                    {
                        CreateFormatter().Serialize(stream, config);
                    }
                }
                catch (Exception ex)
                {
                    _log.WarnFormat("Exception SaveSession {0}: {1}", sessionDataFile, ex.Message);
                }
            }
        }

        private static WelnevikConfig LoadSession(string sessionDataFile)
        {
            WelnevikConfig config = null;

            if (!string.IsNullOrEmpty(sessionDataFile) && File.Exists(sessionDataFile))
            {
                try
                {
                    using (FileStream stream = new FileStream(sessionDataFile, FileMode.Open, FileAccess.Read))
                    {
                        config = (WelnevikConfig)CreateFormatter().Deserialize(stream);
                    }
                }
                catch (Exception ex)
                {
                    _log.WarnFormat("Exception LoadSession {0}: {1}", sessionDataFile, ex.Message);
                }
            }

            return config;
        }

        /// <summary>
        /// The OS version is written as platform and version: Mono cannot serialise an
        /// OperatingSystem itself.
        /// </summary>
        private static BinaryFormatter CreateFormatter()
        {
            SurrogateSelector selector = new SurrogateSelector();
            selector.AddSurrogate(typeof(OperatingSystem), new StreamingContext(StreamingContextStates.All), new OperatingSystemSurrogate());
            return new BinaryFormatter { SurrogateSelector = selector };
        }

        private class OperatingSystemSurrogate : ISerializationSurrogate
        {
            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                OperatingSystem os = (OperatingSystem)obj;
                info.AddValue("platform", os.Platform);
                info.AddValue("version", os.Version);
            }

            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                return new OperatingSystem((PlatformID)info.GetValue("platform", typeof(PlatformID)), (Version)info.GetValue("version", typeof(Version)));
            }
        }

        /// <summary>
        /// Folder of the user's own settings (LocalApplicationData\WELNEVIK\&lt;ProductName&gt;),
        /// created when missing.
        /// </summary>
        public string GetUserfolderLocal()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                Path.DirectorySeparatorChar + "WELNEVIK" + Path.DirectorySeparatorChar + ProductName;
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// The icon file of the first module that has it; "" when none has.
        /// </summary>
        public string GetIconFullPath(string fileName)
        {
            return Modules.SearchIconFile(fileName);
        }

        public string ProductName { get; private set; }
        public CommonConfig Common { get; private set; }
        public SessionData Session { get; private set; }
        public Workstation Workstation { get; private set; }
        public Modules Modules { get; private set; }
        public Features Features { get; private set; }

        /// <summary>
        /// An error of the start; the steps after it are skipped.
        /// </summary>
        public bool ErrorFound { get; set; }

        /// <summary>
        /// Whether message boxes may be shown.
        /// </summary>
        public bool ShowDialogs { get; set; }
    }
}
