/*
 * Gathers facts about the local Windows machine and the current user into one serializable object.
 * These cover the host name and its addresses, the login and domain, the core count and two
 * physical-memory figures. They also cover the OS, Software and Java details, the .NET Framework
 * flags, Visual C++ 2005 runtime presence, BIOS strings, video driver details, a product version
 * and a common data directory. Setup has two phases: the empty constructor creates the object,
 * then Init fetches the shared WelnevikConfig and runs ReadLocalSettings. ReadLocalSettings runs
 * the probes in a fixed order, each only while the config's ErrorFound flag is clear, so the first
 * probe that sets the flag leaves every later value at its default. Equals compares a subset of
 * the gathered values, and GetMemoryString formats a byte count for display.
 */
using System;
using System.Management;
using System.Net;
using System.Text;
using Microsoft.Win32;
using System.IO;
using System.ServiceProcess;
using System.Reflection;

namespace Welnevik.Lib.Config
{
    /// <summary>
    /// Holds the probe results in private fields behind read-only properties; AppDataPath and
    /// Nodename are the two properties with setters.
    /// </summary>
    [Serializable]
    public class Workstation
    {
        #region Field members
        /// <summary>
        /// One logger shared by all instances, named after this type through reflection on the
        /// current method's declaring type; it receives the probes' error and warning messages.
        /// </summary>
        [NonSerialized]
        protected static readonly log4net.ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Login name from Environment.UserName; if it is empty, GetUsername sets ErrorFound.
        /// </summary>
        private string _windowsLogin;
        /// <summary>
        /// Full name from the WMI network login profile; stays null when no profile row matches or
        /// the query fails.
        /// </summary>
        private string _userName;
        private string _domain;
        /// <summary>
        /// Total physical memory in bytes from the native memory status call; 0 when the call
        /// throws or the probe is skipped.
        /// </summary>
        private long _memOSSize = 0;
        /// <summary>
        /// Sum of the Capacity of every Win32_PhysicalMemory row, in bytes; it comes from WMI, a
        /// different source than _memOSSize.
        /// </summary>
        private long _memRealSize = 0;
        /// <summary>
        /// Stays "" unless ReadLocalSettings reaches its last step and the directory exists or can
        /// be created; it can also be replaced through AppDataPath.
        /// </summary>
        private string _appDataPath = "";
        /// <summary>
        /// Shared configuration set by Init; its ErrorFound flag gates every probe, and its
        /// ProductName feeds the registry and directory paths.
        /// </summary>
        private WelnevikConfig _config = null;
        /// <summary>
        /// Machine name from Environment.MachineName; Equals compares it ignoring case.
        /// </summary>
        private string _nodename = "";
        /// <summary>
        /// GetCustomizationVersion overwrites it only with a non-empty Version value, so "" means
        /// no version was found.
        /// </summary>
        private string _customizationVersion = "";
        private bool _fipsAlgorithmPolicy = false;
        /// <summary>
        /// Set by GetOsVersion; CheckVc80 reads its RunningBitwith, which is why the OS probe runs
        /// before the VC80 check.
        /// </summary>
        private OS _os = null;
        /// <summary>
        /// Addresses DNS returns for the machine name; Equals compares them with
        /// ListTools.EqualList.
        /// </summary>
        private IPAddress[] _ips = null;
        /// <summary>
        /// Defaults to 1 and is replaced by Environment.ProcessorCount even when ErrorFound is
        /// already set.
        /// </summary>
        private int _logicalCores = 1;
        /// <summary>
        /// True when at least one matching x86 WinSxS directory holds a file; the x64 flag below is
        /// probed only on a 64-bit OS and otherwise stays false.
        /// </summary>
        private bool _vc80Check32Bit = false;
        private bool _vc80Check64Bit = false;

        // Microsoft.NET Framework
        private bool _dotNet1_1 = false;
        /// <summary>
        /// Each flag becomes true only if its registry probe matches. Flags up to 4.0 test the
        /// Install value; flags from 4.5 on test exact Release values of the v4 Client or Full key.
        /// </summary>
        private bool _dotNet2_0 = false;
        private bool _dotNet3_0 = false;
        private bool _dotNet3_5 = false;
        private bool _dotNet4_0_client = false;
        private bool _dotNet4_0_full = false;
        private bool _dotNet4_5_client = false;
        private bool _dotNet4_5_full = false;
        private bool _dotNet4_5_1_client = false;
        private bool _dotNet4_5_1_full = false;
        private bool _dotNet4_5_2_client = false;
        private bool _dotNet4_5_2_full = false;
        private bool _dotNet4_6_client = false;
        private bool _dotNet4_6_full = false;
        private bool _dotNet4_6_1_client = false;
        private bool _dotNet4_6_1_full = false;
        private bool _dotNet4_6_2_client = false;
        private bool _dotNet4_6_2_full = false;
        private bool _dotNet4_7_client = false;
        private bool _dotNet4_7_full = false;

        // System Information
        private string _systemManufacturer = "";
        /// <summary>
        /// Both system strings come from the BIOS registry key and are reset to "" before each
        /// read.
        /// </summary>
        private string _systemProductName = "";
        #endregion

        #region Properties

        /// <summary>
        /// Informationen about Videocard
        /// </summary>
        public string VideocardInfo { get; private set; } = null;

        /// <summary>
        /// Returns details about the Software-Configuration
        /// </summary>
        public Software SoftwareConfig { get; private set; } = null;

        /// <summary>
        /// Login and domain come from Environment, and the user name comes from WMI, so
        /// CurrentUserName can be null while CurrentLogin is set.
        /// </summary>
        public string CurrentLogin
        {
            get { return _windowsLogin; }
        }
        public string CurrentUserName
        {
            get { return _userName; }
        }
        public string CurrentLoginDomain
        {
            get { return _domain; }
        }
        /// <summary>
        /// Check if VC80-Runtimes are installed at x86
        /// </summary>
        public bool VC80Check32Bit
        {
            get { return _vc80Check32Bit; }
        }
        /// <summary>
        /// Check if VC80-Runtimes are installed at x64
        /// </summary>
        public bool VC80Check64Bit
        {
            get { return _vc80Check64Bit; }
        }

        /// <summary>
        /// Returns count of logical cores
        /// </summary>
        public int LogicalCores
        {
            get { return _logicalCores; }
        }
        /// <summary>
        /// Null until ReadLocalSettings resolves the machine name.
        /// </summary>
        public IPAddress[] IPs
        {
            get { return _ips; }
        }
        public string AppDataPath
        {
            get
            {
                return _appDataPath;
            }
            set
            {
                _appDataPath = value;
            }
        }
        /// <summary>
        /// Physical Memory. Returns size in bytes as reported by the operating system.
        /// </summary>
        public long MemOSSize
        {
            get { return _memOSSize; }
        }
        /// <summary>
        /// Returns one or multi CPUs
        /// </summary>
        public int IsMoreThanOneCore
        {
            // Returns an int flag rather than a bool: 1 when more than one logical core was
            // counted, otherwise 0; the default of 1 core gives 0.
            get { return ((_logicalCores > 1) ? (1) : (0)); }
        }
        /// <summary>
        /// Physical Memory. Memory sum of all DIMMs. 
        /// </summary>
        public long MemRealSize
        {
            get { return _memRealSize; }
        }
        /// <summary>
        /// Null until GetOsVersion succeeds, and stays null if ErrorFound was set earlier.
        /// </summary>
        public OS OS
        {
            get { return _os; }
        }

        /// <summary>
        /// Returns details about the installed Java-Runtime-Environments (JRE)
        /// </summary>
        public JavaInstallation Java { get; private set; } = null;

        /// <summary>
        /// "" when neither registry branch holds a non-empty Version value.
        /// </summary>
        public string CustomizationVersion
        {
            get { return _customizationVersion; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Empty so that Init can run as a separate step; callers create the object and then call
        /// Init before reading any property.
        /// </summary>
        protected internal Workstation()
        {
        }

        protected internal void Init()
        {
            _config = WelnevikConfig.GetInstanceInternal();
            // If the shared config already reports an error, no probe runs and every field keeps
            // its initializer value; for example, LogicalCores stays 1.
            if (!_config.ErrorFound)
            {
                ReadLocalSettings();
            }
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Equal when obj is the same instance, or another Workstation whose node name, data path,
        /// OS, addresses, login, user name, domain, both memory sizes, core count and both VC80
        /// flags match. The .NET flags, product version, system strings, video, software and Java
        /// are not compared. A null or non-Workstation argument gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool ret = false;
            Workstation cfg = obj as Workstation;

            if (cfg != null)
            {
                if (obj == this)
                {
                    ret = true;
                }
                else
                {
                    ret = true;
                    // String.Compare with ignoreCase treats two nulls as equal and a null as
                    // different from any string, so unset names compare without throwing; the
                    // else-if chain stops at the first difference.
                    if (String.Compare(_nodename, cfg._nodename, true) != 0)
                        ret = false;
                    else if (String.Compare(_appDataPath, cfg._appDataPath, true) != 0)
                        ret = false;
                    else if (!Equals(_os, cfg._os))
                        ret = false;
                    else if (!ListTools.EqualList(_ips, cfg._ips))
                        ret = false;
                    else if (String.Compare(_windowsLogin, cfg._windowsLogin, true) != 0)
                        ret = false;
                    else if (String.Compare(_userName, cfg._userName, true) != 0)
                        ret = false;
                    else if (String.Compare(_domain, cfg._domain, true) != 0)
                        ret = false;
                    else if (!(_memOSSize == cfg._memOSSize))
                        ret = false;
                    else if (!(_memRealSize == cfg._memRealSize))
                        ret = false;
                    else if (!(_logicalCores == cfg._logicalCores))
                        ret = false;
                    else if (!(_vc80Check32Bit == cfg._vc80Check32Bit))
                        ret = false;
                    else if (!(_vc80Check64Bit == cfg._vc80Check64Bit))
                        ret = false;
                }
            }
            return ret;
        }
        #endregion

        #region Private Methoden
        /// <summary>
        /// The setter replaces the machine name read by ReadLocalSettings, which changes what
        /// Equals compares.
        /// </summary>
        public string Nodename
        {
            get { return _nodename; }
            set { _nodename = value; }
        }
        /// <summary>
        /// Reads the local configuration
        /// </summary>
        private void ReadLocalSettings()
        {
            // Read before the ErrorFound check, so the core count is filled in even when every
            // other probe is skipped.
            _logicalCores = Environment.ProcessorCount;

            if (!_config.ErrorFound)
            {
                _nodename = Environment.MachineName;
                // The addresses are resolved before the empty-name check; an exception from the
                // lookup is not caught here and propagates out of Init.
                _ips = Dns.GetHostAddresses(_nodename);
                if (String.IsNullOrEmpty(_nodename))
                {
                    _log.Error("MachineName not found!");
                    _config.ErrorFound = true;
                }
            }
            // From here on, each step is skipped once an earlier one has set ErrorFound. Only the
            // machine-name check, GetUsername and the OS, Software and Java probes set the flag,
            // so the memory, VC80, version, system and video probes never stop the chain through
            // it.
            if (!_config.ErrorFound)
                GetUsername();

            if (!_config.ErrorFound)
                _memOSSize = GetOSPhysicalMemory();

            if (!_config.ErrorFound)
                _memRealSize = GetRealPhysicalMemory();

            // Must run before CheckVc80, which dereferences _os; when the OS constructor throws,
            // ErrorFound is set and CheckVc80 is skipped.
            if (!_config.ErrorFound)
                GetOsVersion();

            // Only the two flag fields it sets are used; its boolean result is discarded.
            if (!_config.ErrorFound)
                CheckVc80();

            if (!_config.ErrorFound)
                GetCustomizationVersion();

            if (!_config.ErrorFound)
                GetDotNetVersions();

            if (!_config.ErrorFound)
                GetSystemInformation();

            if (!_config.ErrorFound)
                GetVideocardSettings();

            if (!_config.ErrorFound)
                GetSoftware();

            if (!_config.ErrorFound)
                GetJava();

            if (!_config.ErrorFound)
            {
                // This builds CommonApplicationData\WELNEVIK\<ProductName>, for example
                // C:\ProgramData\WELNEVIK\MyProduct.
                _appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                _appDataPath += Path.DirectorySeparatorChar + "WELNEVIK" + Path.DirectorySeparatorChar +
                    _config.ProductName;

                // A failed create is swallowed; the existence check below decides the outcome
                // instead.
                try
                {
                    if (!Directory.Exists(_appDataPath))
                    {
                        if (!String.IsNullOrEmpty(_appDataPath))
                            Directory.CreateDirectory(_appDataPath);
                    }
                }
                catch(Exception)
                {
                }

                // If the directory still does not exist, the path is cleared to "", so callers can
                // test AppDataPath for emptiness.
                if (!Directory.Exists(_appDataPath))
                {
                    _appDataPath = "";
                    _log.Warn("Common data dir not exist");
                }
            }
        }
        /// <summary>
        /// Get the Version of Microsoft .NET Framework
        /// </summary>
        private void GetDotNetVersions()
        {
            // Keys are opened under HKEY_LOCAL_MACHINE with paths joined by
            // Path.DirectorySeparatorChar, which is the backslash that registry paths use on
            // Windows.
            RegistryKey localMachine = Registry.LocalMachine;
            string dotNetWow64 = string.Format(@"Software{0}Wow6432Node{0}Microsoft{0}NET Framework Setup{0}NDP{0}", Path.DirectorySeparatorChar);
            string dotNet = string.Format(@"Software{0}Microsoft{0}NET Framework Setup{0}NDP{0}", Path.DirectorySeparatorChar);
            string dotNetX = "";

            // .NET Framework V 1.1
            //   Client and Full use the same entry
            dotNetX = String.Format(@"{0}v1.1.4322", dotNet);
            // Only 1.1 falls back to the Wow6432Node branch, and only when the native key is
            // absent; later versions read the native branch alone.
            RegistryKey dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                // GetValue returns the default 0 when Install is missing, so a key without that
                // value yields false; the cast expects a DWORD value.
                _dotNet1_1 = ((int)dotNetV.GetValue("Install", 0) == 1);
            }
            else
            {
                // check Wow64
                dotNetX = String.Format(@"{0}v1.1.4322", dotNetWow64);
                dotNetV = localMachine.OpenSubKey(dotNetX);
                if (dotNetV != null)
                {
                    _dotNet1_1 = ((int)dotNetV.GetValue("Install", 0) == 1);
                }
            }
            // .NET Framework V 2.0.50727
            //   Client and Full use the same entry
            dotNetX = String.Format(@"{0}v2.0.50727", dotNet);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                _dotNet2_0 = ((int)dotNetV.GetValue("Install", 0) == 1);
            }
            // .NET Framework V 3.0
            //   Client and Full use the same entry
            dotNetX = String.Format(@"{0}v3.0", dotNet);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                _dotNet3_0 = ((int)dotNetV.GetValue("Install", 0) == 1);
            }
            // .NET Framework V 3.5
            //   Client and Full use the same entry
            dotNetX = String.Format(@"{0}v3.5", dotNet);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                _dotNet3_5 = ((int)dotNetV.GetValue("Install", 0) == 1);
            }
            // .NET Framework V 4.0 Client
            dotNetX = String.Format(@"{0}v4{1}Client", dotNet, Path.DirectorySeparatorChar);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                _dotNet4_0_client = ((int)dotNetV.GetValue("Install", 0) == 1);
            }
            // .NET Framework V 4.0 Full
            dotNetX = String.Format(@"{0}v4{1}Full", dotNet, Path.DirectorySeparatorChar);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                _dotNet4_0_full = ((int)dotNetV.GetValue("Install", 0) == 1);
            }
            // .NET Framework V 4.5 Client
            dotNetX = String.Format(@"{0}v4{1}Client", dotNet, Path.DirectorySeparatorChar);
            // From 4.5 on, the same v4 Client and Full keys are reopened and their Release DWORD
            // is compared for exact equality. A given Release value therefore sets at most one of
            // these flags per key, and a Release value not listed here leaves all of them false.
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                _dotNet4_5_client = ((int)dotNetV.GetValue("Release", 0) == 378389);
            }
            // .NET Framework V 4.5 Full
            dotNetX = String.Format(@"{0}v4{1}Full", dotNet, Path.DirectorySeparatorChar);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                _dotNet4_5_full = ((int)dotNetV.GetValue("Release", 0) == 378389);
            }
            // .NET Framework V 4.5.1 Client
            dotNetX = String.Format(@"{0}v4{1}Client", dotNet, Path.DirectorySeparatorChar);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                // Two Release values are accepted for this version, and the flag is set when
                // either one matches; the value is read once per comparison.
                if (((int)dotNetV.GetValue("Release", 0) == 378675) || ((int)dotNetV.GetValue("Release", 0) == 378758))
                {
                    _dotNet4_5_1_client = true;
                }
            }
            // .NET Framework V 4.5.1 Full
            dotNetX = String.Format(@"{0}v4{1}Full", dotNet, Path.DirectorySeparatorChar);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                if (((int)dotNetV.GetValue("Release", 0) == 378675) || ((int)dotNetV.GetValue("Release", 0) == 378758))
                {
                    _dotNet4_5_1_full = true;
                }
            }
            // .NET Framework V 4.5.2 Client
            dotNetX = String.Format(@"{0}v4{1}Client", dotNet, Path.DirectorySeparatorChar);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                _dotNet4_5_2_client = ((int)dotNetV.GetValue("Release", 0) == 379893);
            }
            // .NET Framework V 4.5.2 Full
            dotNetX = String.Format(@"{0}v4{1}Full", dotNet, Path.DirectorySeparatorChar);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                _dotNet4_5_2_full = ((int)dotNetV.GetValue("Release", 0) == 379893);
            }
            // .NET Framework V 4.6 Client
            dotNetX = String.Format(@"{0}v4{1}Client", dotNet, Path.DirectorySeparatorChar);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                if (((int)dotNetV.GetValue("Release", 0) == 393297) || ((int)dotNetV.GetValue("Release", 0) == 393295))
                {
                    _dotNet4_6_client = true;
                }
            }
            // .NET Framework V 4.6 Full
            dotNetX = String.Format(@"{0}v4{1}Full", dotNet, Path.DirectorySeparatorChar);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                if (((int)dotNetV.GetValue("Release", 0) == 393297) || ((int)dotNetV.GetValue("Release", 0) == 393295))
                {
                    _dotNet4_6_full = true;
                }
            }
            // .NET Framework V 4.6.1 Client
            dotNetX = String.Format(@"{0}v4{1}Client", dotNet, Path.DirectorySeparatorChar);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                if (((int)dotNetV.GetValue("Release", 0) == 394254) || ((int)dotNetV.GetValue("Release", 0) == 394271))
                {
                    _dotNet4_6_1_client = true;
                }
            }
            // .NET Framework V 4.6.1 Full
            dotNetX = String.Format(@"{0}v4{1}Full", dotNet, Path.DirectorySeparatorChar);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                if (((int)dotNetV.GetValue("Release", 0) == 394254) || ((int)dotNetV.GetValue("Release", 0) == 394271))
                {
                    _dotNet4_6_1_full = true;
                }
            }
            // .NET Framework V 4.6.2 Client
            dotNetX = String.Format(@"{0}v4{1}Client", dotNet, Path.DirectorySeparatorChar);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                if (((int)dotNetV.GetValue("Release", 0) == 394802) || ((int)dotNetV.GetValue("Release", 0) == 394806))
                {
                    _dotNet4_6_2_client = true;
                }
            }
            // .NET Framework V 4.6.2 Full
            dotNetX = String.Format(@"{0}v4{1}Full", dotNet, Path.DirectorySeparatorChar);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                if (((int)dotNetV.GetValue("Release", 0) == 394802) || ((int)dotNetV.GetValue("Release", 0) == 394806))
                {
                    _dotNet4_6_2_full = true;
                }
            }

            // .NET Framework V 4.7 Client
            dotNetX = String.Format(@"{0}v4{1}Client", dotNet, Path.DirectorySeparatorChar);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                if (((int)dotNetV.GetValue("Release", 0) == 460798) || ((int)dotNetV.GetValue("Release", 0) == 460805))
                {
                    _dotNet4_7_client = true;
                }
            }
            // .NET Framework V 4.7 Full
            dotNetX = String.Format(@"{0}v4{1}Full", dotNet, Path.DirectorySeparatorChar);
            dotNetV = localMachine.OpenSubKey(dotNetX);
            if (dotNetV != null)
            {
                if (((int)dotNetV.GetValue("Release", 0) == 460798) || ((int)dotNetV.GetValue("Release", 0) == 460805))
                {
                    _dotNet4_7_full = true;
                }
            }
        }

        /// <summary>
        /// Get the System Information 
        /// </summary>
        private void GetSystemInformation()
        {
            // A missing key leaves both strings ""; a missing value also yields the "" default,
            // and the cast assumes a string value.
            RegistryKey localMachine = Registry.LocalMachine;
            string biosKeyPath = string.Format(@"Hardware{0}DESCRIPTION{0}System{0}BIOS", Path.DirectorySeparatorChar);
            RegistryKey systemInformation = localMachine.OpenSubKey(biosKeyPath);

            _systemManufacturer = "";
            if (systemInformation != null)
                _systemManufacturer = (String)systemInformation.GetValue("SystemManufacturer", "");
            _systemProductName = "";
            if (systemInformation != null)
                _systemProductName = (String)systemInformation.GetValue("SystemProductName", "");
        }

        /// <summary>
        /// Get Videocard Information 
        /// </summary>
        private void GetVideocardSettings()
        {
            string videocard = "";
            try
            {
                RegistryKey localMachine = Registry.LocalMachine;
                string videoKeyPath = string.Format(@"SYSTEM{0}CurrentControlSet{0}Control{0}Video", Path.DirectorySeparatorChar);
                RegistryKey videoList = localMachine.OpenSubKey(videoKeyPath);
                // If the Video key is missing, videoList is null, the foreach throws, the outer
                // catch logs it and VideocardInfo becomes "".
                foreach (string videoCard in videoList.GetSubKeyNames())
                {
                    try
                    {
                        // Only the 0000 subkey under each listed entry is opened, so one instance
                        // per entry is read.
                        RegistryKey video = localMachine.OpenSubKey(String.Format(@"{0}{1}{2}{1}0000",
                                videoKeyPath, Path.DirectorySeparatorChar, videoCard));

                        if (video != null)
                        {
                            object mirrorDriver = video.GetValue("MirrorDriver", 0);
                            // Entries with a nonzero MirrorDriver value are skipped; a missing
                            // value defaults to 0 and counts as a real adapter.
                            if ((int)mirrorDriver == 0)
                            {
                                object driverDesc = video.GetValue("DriverDesc", "");
                                if ((driverDesc != null) && !string.IsNullOrEmpty((string)driverDesc))
                                {
                                    // Each adapter adds "Device: <desc>; " followed by optional
                                    // "Version: <v>; " and "Date: <d>; ". For example, two
                                    // adapters give "Device: A; Version: 1.0; Device: B; ". An
                                    // adapter without DriverDesc adds nothing.
                                    videocard = videocard + "Device: " + driverDesc.ToString() + "; ";
                                    object driverVersion = video.GetValue("DriverVersion", "");
                                    if ((driverVersion != null) && !string.IsNullOrEmpty((string)driverVersion))
                                        videocard = videocard + "Version: " + driverVersion.ToString() + "; ";
                                    object driverDate = video.GetValue("DriverDate", "");
                                    if ((driverDate != null) && !string.IsNullOrEmpty((string)driverDate))
                                        videocard = videocard + "Date: " + driverDate.ToString() + "; ";
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one entry is logged, and the loop continues with the next
                        // entry.
                        _log.WarnFormat("Exception: {0} - {1}", ex.Message, ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.WarnFormat("Exception: {0} - {1}", ex.Message, ex.StackTrace);
            }
            // Assigned even after a failure, so the property holds whatever was gathered, possibly
            // "".
            VideocardInfo = videocard;
        }

        /// <summary>
        /// Get the version of the current product.
        /// </summary>
        private void GetCustomizationVersion()
        {
            RegistryKey localMachine = Registry.LocalMachine;
            // Looks under Software\WELNEVIK\<ProductName> in the native branch first; the
            // Wow6432Node branch is tried only when that gives null or "".
            string customizationRegistryValue = string.Format(@"Software{0}WELNEVIK{0}{1}", Path.DirectorySeparatorChar, _config.ProductName);
            RegistryKey customization = localMachine.OpenSubKey(customizationRegistryValue);
            string customizationVersion = null;

            if (customization != null)
                customizationVersion = (String)customization.GetValue("Version", "");

            if (String.IsNullOrEmpty(customizationVersion))
            {
                string customizationWow64 = string.Format(@"Software{0}Wow6432Node{0}WELNEVIK{0}{1}", Path.DirectorySeparatorChar, _config.ProductName);
                RegistryKey customizationWow = localMachine.OpenSubKey(customizationWow64);
                if (customizationWow != null)
                    customizationVersion = (String)customizationWow.GetValue("Version", "");
            }

            // An empty result leaves _customizationVersion unchanged, which is "" unless it was
            // set earlier.
            if (!String.IsNullOrEmpty(customizationVersion))
            {
                _customizationVersion = customizationVersion;
            }
        }
        /// <summary>
        /// Get the OS-Version and store in _os.
        /// </summary>
        private void GetOsVersion()
        {
            try
            {
                // Any exception from the OS constructor is logged and sets ErrorFound, which stops
                // every later probe, including CheckVc80.
                _os = new OS();
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception GetOsVersion: {0}", e.Message);
                _config.ErrorFound = true;
            }
        }
        /// <summary>
        /// Get the Version of the Software and store in SoftwareConfig.
        /// </summary>
        private void GetSoftware()
        {
            try
            {
                // If the Software constructor throws, SoftwareConfig stays null and ErrorFound is
                // set, so GetJava and the data directory step are skipped.
                SoftwareConfig = new Software();
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception SoftwareConfig: {0}", e.Message);
                _config.ErrorFound = true;
            }
        }
        /// <summary>
        /// Get the Version of Java and store in Java.
        /// </summary>
        private void GetJava()
        {
            try
            {
                // If the Java constructor throws, Java stays null and ErrorFound is set, which
                // also skips the common data directory step that follows.
                Java = new JavaInstallation();
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Exception Java: {0}", e.Message);
                _config.ErrorFound = true;
            }
        }

        /// <summary>
        /// Check if Microsoft Visual C++ 2005 Service Package 1 redistributable 
        /// has been installed (x86 and x64).
        /// </summary>
        private bool CheckVc80()
        {
            bool ret = false;

            // Returns false without touching the flags when windir is unset or does not name an
            // existing directory.
            string dirWindows = Environment.GetEnvironmentVariable("windir");
            if (!String.IsNullOrEmpty(dirWindows))
            {
                if (Directory.Exists(dirWindows))
                {
                    string winSxs = dirWindows + @"\WinSxs";
                    if (!String.IsNullOrEmpty(dirWindows))
                        if (Directory.Exists(winSxs))
                        {
                            // For x86
                            string[] dirsX86 =
                            Directory.GetDirectories(winSxs, @"x86_Microsoft.VC80.CRT_1fc8b3b9a1e18e3b_8.0.50727.4053_*",
                            SearchOption.TopDirectoryOnly);
                            // The x86 flag becomes true when any top-level WinSxS directory
                            // matching the pattern contains at least one file; matching
                            // directories with no files do not count.
                            foreach (string dirX86 in dirsX86)
                            {
                                if (Directory.Exists(dirX86))
                                {
                                    string[] files = Directory.GetFiles(dirX86);
                                    if (files.GetLength(0) > 0)
                                        _vc80Check32Bit = true;
                                }
                            }
                            // For x64
                            if (_os.RunningBitwith == Bitwith.X64)
                            {
                                // Searched only when the OS reports a 64-bit bitness; otherwise
                                // the x64 flag keeps its value.
                                string[] dirsX64 =
                                Directory.GetDirectories(winSxs, @"amd64_Microsoft.VC80.CRT_1fc8b3b9a1e18e3b_8.0.50727.4053_*",
                                SearchOption.TopDirectoryOnly);
                                foreach (string dirX64 in dirsX64)
                                {
                                    if (Directory.Exists(dirX64))
                                    {
                                        string[] files = Directory.GetFiles(dirX64);
                                        if (files.GetLength(0) > 0)
                                            _vc80Check64Bit = true;
                                    }
                                }
                            }
                            // True only when both flags are set, so on an OS not reported as
                            // 64-bit the result is false.
                            ret = _vc80Check32Bit && _vc80Check64Bit;
                        }
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns the physical memory
        /// </summary>
        /// <returns>
        /// Returns the physical memory in Byte
        /// </returns>
        private long GetOSPhysicalMemory()
        {
            long memPhysical = 0;
            try
            {
                NativeMethods.MEMORYSTATUSEX ms = new NativeMethods.MEMORYSTATUSEX();
                NativeMethods.GlobalMemoryStatusEx(ms);
                // Reads the total physical memory field that the native call fills, cast from
                // unsigned to long; any exception is swallowed and 0 is returned.
                memPhysical = (long)ms.ullTotalPhys;
            }
            catch { }


            return memPhysical;
        }
        /// <summary>
        /// Returns the physical memory
        /// </summary>
        /// <returns>
        /// Returns the physical memory in Byte
        /// </returns>
        private long GetRealPhysicalMemory()
        {
            long memPhysical = 0;
            try
            {
                ManagementScope scope = new ManagementScope();
                ObjectQuery query = new ObjectQuery("SELECT Capacity FROM Win32_PhysicalMemory");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
                ManagementObjectCollection queryCollection = searcher.Get();
                long memPhysicalSingle = 0;
                // The capacities of all rows are added; for example, two 8 GiB modules give
                // 17179869184. No rows give 0, and a failure midway returns the sum reached so
                // far.
                foreach (ManagementObject m in queryCollection)
                {
                    memPhysicalSingle = Convert.ToInt64(m["Capacity"]);
                    memPhysical += memPhysicalSingle;
                }
            }
            catch { }

            return memPhysical;
        }
        public string GetMemoryString(long memSize)
        {
            StringBuilder sb = new StringBuilder("");
            const double cBASE = 1024;
            // cBASE2 is 9216, so the value is divided by 1024 only while it exceeds 9216 in the
            // current unit, with at most 8 divisions (up to YB).
            const double cBASE2 = cBASE * 9;

            // Zero and negative sizes print "0 MB" with no decimals.
            if (memSize <= 0)
            {
                sb.Append("0 MB");
            }
            else
            {
                double memSizeConvert = (double)memSize;
                int sizeType = 0;
                // For example, 8589934592 bytes becomes 8388608 after one step and 8192 after two,
                // which is not above 9216, giving "8192.000 MB"; 17179869184 bytes takes three
                // steps and gives "16.000 GB".
                while ((memSizeConvert > cBASE2) && (sizeType < 8))
                {
                    memSizeConvert /= cBASE;
                    sizeType += 1;
                }
                // Three decimals, using the current culture's decimal separator.
                sb.AppendFormat("{0:0.000}", memSizeConvert);
                switch (sizeType)
                {
                    case 0:
                        sb.Append(" Byte");
                        break;
                    case 1:
                        sb.Append(" kByte");
                        break;
                    case 2:
                        sb.Append(" MB");
                        break;
                    case 3:
                        sb.Append(" GB");
                        break;
                    case 4:
                        sb.Append(" TB");
                        break;
                    case 5:
                        sb.Append(" PB");
                        break;
                    case 6:
                        sb.Append(" EB");
                        break;
                    case 7:
                        sb.Append(" ZB");
                        break;
                    case 8:
                        sb.Append(" YB");
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Escapes a value for use inside a quoted WQL string literal.
        /// </summary>
        private static string EscapeWql(string value)
        {
            if (value == null)
                return null;
            // Backslashes are doubled before quotes are escaped, because the reverse order would
            // double the backslash just added before each quote. For example, O'Neil becomes
            // O\'Neil, and a null input returns null.
            return value.Replace(@"\", @"\\").Replace("'", @"\'");
        }

        /// <summary>
        /// Returns the username.
        /// </summary>
        /// <returns>
        /// Stores the login name and domain of the current user and returns the
        /// full name of the network login profile, if one was found.
        /// </returns>
        private string GetUsername()
        {
            // An empty login sets ErrorFound, skips the domain and WMI lookup and returns whatever
            // _userName already holds.
            _windowsLogin = System.Environment.UserName;
            if (String.IsNullOrEmpty(_windowsLogin))
            {
                _log.Error("No username found!");
                _config.ErrorFound = true;
            }
            else
            {
                try
                {
                    _domain = System.Environment.UserDomainName;

                    ManagementObjectSearcher searcher = null;
                    try
                    {
                        // The @"\\" literal puts two backslashes into the WQL string, which the
                        // query reads as one, matching names of the form DOMAIN\login. Domain and
                        // login are escaped so that a quote in either cannot end the literal.
                        searcher = new ManagementObjectSearcher(@"root\CIMV2",
                            "SELECT * FROM Win32_NetworkLoginProfile WHERE Name = '" + EscapeWql(_domain) + @"\\" +
                            EscapeWql(_windowsLogin) + "' ");
                        foreach (ManagementObject queryObj in searcher.Get())
                        {
                            // If several rows match, the last FullName wins; if none match,
                            // _userName is left unchanged.
                            _userName = (String)queryObj["FullName"];
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Disposed after the loop whether or not the query threw, because that
                    // exception is caught inside.
                    if (searcher != null)
                        searcher.Dispose();
                }
                catch (ManagementException)
                {
                }
            }
            // Returns the WMI full name, which can be null; ReadLocalSettings ignores the return
            // value and uses the fields.
            return _userName;
        }
        #endregion

        #region Patch Methoden
        /// <summary>
        /// Read-only views of the flags filled by GetDotNetVersions; all stay false if that probe
        /// was skipped.
        /// </summary>
        public bool DotNet_1_1
        {
            get { return _dotNet1_1; }
        }
        public bool DotNet_2_0
        {
            get { return _dotNet2_0; }
        }
        public bool DotNet_3_0
        {
            get { return _dotNet3_0; }
        }
        public bool DotNet_3_5
        {
            get { return _dotNet3_5; }
        }
        public bool DotNet_4_0_Client
        {
            get { return _dotNet4_0_client; }
        }
        public bool DotNet_4_0_Full
        {
            get { return _dotNet4_0_full; }
        }
        public bool DotNet_4_5_Client
        {
            get { return _dotNet4_5_client; }
        }
        public bool DotNet_4_5_Full
        {
            get { return _dotNet4_5_full; }
        }
        public bool DotNet_4_5_1_Client
        {
            get { return _dotNet4_5_1_client; }
        }
        public bool DotNet_4_5_1_Full
        {
            get { return _dotNet4_5_1_full; }
        }
        public bool DotNet_4_5_2_Client
        {
            get { return _dotNet4_5_2_client; }
        }
        public bool DotNet_4_5_2_Full
        {
            get { return _dotNet4_5_2_full; }
        }
        public bool DotNet_4_6_Client
        {
            get { return _dotNet4_6_client; }
        }
        public bool DotNet_4_6_Full
        {
            get { return _dotNet4_6_full; }
        }
        public bool DotNet_4_6_1_Client
        {
            get { return _dotNet4_6_1_client; }
        }
        public bool DotNet_4_6_1_Full
        {
            get { return _dotNet4_6_1_full; }
        }
        public bool DotNet_4_6_2_Client
        {
            get { return _dotNet4_6_2_client; }
        }
        public bool DotNet_4_6_2_Full
        {
            get { return _dotNet4_6_2_full; }
        }
        public bool DotNet_4_7_Client
        {
            get { return _dotNet4_7_client; }
        }
        public bool DotNet_4_7_Full
        {
            get { return _dotNet4_7_full; }
        }
        /// <summary>
        /// BIOS strings from GetSystemInformation; "" when the key or value is missing or the probe
        /// was skipped.
        /// </summary>
        public string SystemManufacturer
        {
            get { return _systemManufacturer; }
        }
        public string SystemProductName
        {
            get { return _systemProductName; }
        }
        #endregion
    }
}
