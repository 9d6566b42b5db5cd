/*
 * Checks one file belonging to an installed application against its check entry. The constructor
 * does all the work: it resolves the path, wraps the file in FileInfos and sets CheckOK at once.
 * The path is the check entry's File under the application's install path, or the application's
 * main executable when no File is given. The file passes when it exists, its bitness matches any
 * requested Bit, and its version lies within the optional Min and Max. Each failure is logged as a
 * warning and skips the later tests. All setters are private, so the result is fixed once the
 * object is built.
 */
namespace Welnevik.Lib.Config
{
    using System;
    using System.IO;
    using System.Reflection;
    using log4net;

    [Serializable]
    public class SessionApplicationCheckFile
    {
        [field: NonSerialized]
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private FileInfos _checkFileInfo;

        private FeatureAppCheckFile _appCheck;

        /// <summary>
        /// Computed once in the constructor by CheckFile and never updated afterwards.
        /// </summary>
        private bool _checkOK;

        private SessionApplication _parentApplication;

        /// <summary>
        /// Gibt die Infos der geprüften Datei wieder.
        /// </summary>
        public FileInfos CheckFileInfo
        {
            get
            {
                return _checkFileInfo;
            }
            set
            {
                _checkFileInfo = value;
            }
        }

        /// <summary>
        /// Gibt die Checkeinträge.
        /// </summary>
        public FeatureAppCheckFile AppCheck
        {
            get
            {
                return _appCheck;
            }

            private set
            {
                _appCheck = value;
            }
        }

        /// <summary>
        /// Gibt als Boolean an, ob Applikation die Überprüfung bestanden hat.
        /// </summary>
        /// <value>True or false.</value>
        public bool CheckOK
        {
            get
            {
                return _checkOK;
            }

            private set
            {
                _checkOK = value;
            }
        }

        public SessionApplication ParentApplication
        {
            get
            {
                return _parentApplication;
            }

            private set
            {
                _parentApplication = value;
            }
        }

        /// <summary>
        /// Constructor that takes arguments as below
        /// </summary>
        public SessionApplicationCheckFile(SessionApplication app, FeatureAppCheckFile appCheck)
        {
            ParentApplication = app;
            AppCheck = appCheck;

            _log.Debug("CheckFile: " + ParentApplication.Name + " (" + AppCheck.File + ")");

            string locFullFilename = "";

            // With no File in the check entry, the application's own executable is the file that
            // gets checked.
            if (AppCheck != null && (!string.IsNullOrEmpty(AppCheck.File)))
            {
                locFullFilename = FileInfos.GetFullFilename(ParentApplication.InstallPath, "", AppCheck.File);
            }
            else
            {
                locFullFilename = ParentApplication.FullFilename;
            }

            // CheckFileInfo has to be assigned before CheckFile runs, because CheckFile reads the
            // existence, bitness and version from it.
            CheckFileInfo = new FileInfos(locFullFilename, ParentApplication.Name + " (" + AppCheck.File + ")");

            CheckOK = CheckFile(locFullFilename);

            _log.Debug("CheckFile: " + ParentApplication.Name + " (" + AppCheck.File + ") finished check:" + CheckOK);
        }

        /// <summary>
        /// Check the file
        /// </summary>
        private bool CheckFile(string _fullFilename)
        {
            // From here on exist serves as the overall pass flag, and each failed test clears it.
            bool exist = CheckFileInfo.Exists;

            if (!exist)
            {
                _log.Warn("File not found! " + _fullFilename);
            }

            try
            {
                // Bitness is only tested when Bit is given. An X64 file needs Bit "64" and an X86
                // file needs Bit "32", so Bit "32" on an X64 file fails. Any other Bitwith value
                // passes.
                if (exist)
                {
                    // Prüfung 32/64 Bit
                    if (AppCheck.Bit != null && ((CheckFileInfo.BitWith == Bitwith.X64 && AppCheck.Bit != "64") ||
                       (CheckFileInfo.BitWith == Bitwith.X86 && AppCheck.Bit != "32")))
                    {
                        exist = false;
                        _log.Warn("Wrong bitwith! " + _fullFilename);
                    }
                }

                // Empty or whitespace-only Min or Max bounds are ignored, so either bound is
                // optional.
                if (exist && !String.IsNullOrWhiteSpace(AppCheck.Min))
                {
                    if (!CheckFileInfo.CheckVersionMin(AppCheck.Min))
                    {
                        exist = false;
                        _log.Warn("Version to low! " + _fullFilename);
                    }
                }

                if (exist && !String.IsNullOrWhiteSpace(AppCheck.Max))
                {
                    if (!CheckFileInfo.CheckVersionMax(AppCheck.Max))
                    {
                        exist = false;
                        _log.Warn("Version to high! " + _fullFilename);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during the tests counts as a failed check and is logged at Fatal
                // level with its stack.
                exist = false;
                _log.Fatal("Exception SessionApplicationCheckFile: " + ex.Message, ex);
            }
            return exist;
        } // private bool CheckFile()
    } // class SessionApplicationCheckFile
} // namespace Welnevik.Lib.Config
