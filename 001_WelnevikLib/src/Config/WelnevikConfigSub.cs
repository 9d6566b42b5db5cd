/*
 * Collects a description of the running Windows system and defines the XML-serializable language,
 * brand, department and location settings with their lookup and equality rules. OS gathers
 * everything once in its constructor: it reads the system version, asks NativeMethods for the
 * product type and suite, and derives OS and process bitness. It also reads the installation
 * timestamp from the registry and scores a built-in table to pick a display name, and its getters
 * then only return those cached values. Each Common* collection keeps a List as its working store
 * and exposes an array property only as the XML view of it. Lookups return the first
 * case-insensitive match or null, and Equals compares field by field, with strings compared
 * case-insensitively and lists handed to ListTools.EqualList.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Globalization;
using System.Security.Permissions;

using log4net;

namespace Welnevik.Lib.Config
{
    /// <summary>
    /// Snapshot of the host system taken at construction; nothing is refreshed later, so a
    /// long-lived instance keeps the values from the moment it was created.
    /// </summary>
    [Serializable]
    public class OS
    {
        /// <summary>
        /// Static logger shared by all instances; it is only used to warn when a registry read or
        /// the name lookup fails.
        /// </summary>
        [NonSerialized]
        protected static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private WelnevikConfig _config;

        private System.OperatingSystem _os;
        private OSType _type;
        private OSSuite _suite;
        private string _osName;
        private string _fullOSName;
        private string _osPath;
        private CultureInfo _osCulture;

        /// <summary>
        /// Stays DateTime.MinValue when the registry has no usable install timestamp.
        /// </summary>
        private DateTime _osInstallation = DateTime.MinValue;

        /// <summary>
        /// X86 is the fallback that remains when the processor identifier cannot be read.
        /// </summary>
        private Bitwith _osBitwith = Bitwith.X86;
        private Bitwith _runningBitwith = Bitwith.X86;

        /// <summary>
        /// LinkDemand requires full trust of the immediate caller. The steps run in order because
        /// the full name built at the end needs the name, service pack and both bitness values
        /// computed before it.
        /// </summary>
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public OS()
        {
            _config = WelnevikConfig.GetInstanceInternal();

            _os = System.Environment.OSVersion;

            // The native call fills _suite through the ref argument and returns the product type;
            // both feed GetOSName and IsOSSupported.
            _type = NativeMethods.GetOSVersionType(ref _suite);

            // A 4-byte pointer means this process runs as 32-bit, even on a 64-bit system; any
            // other pointer size is treated as 64-bit.
            if (IntPtr.Size == 4)
                _runningBitwith = Bitwith.X86;
            else
                _runningBitwith = Bitwith.X64;
            _osBitwith = GetOSBitwith();

            _osPath = Environment.GetFolderPath(Environment.SpecialFolder.System);

            // Assigned through the internal setter; a failed registry read leaves
            // DateTime.MinValue.
            InstallationDate = GetOSInstallation();

            // Needs _type and _suite from the native call above to choose between workstation and
            // server names that share a version number.
            _osName = GetOSName(_os, _type, _suite);

            string sp = _os.ServicePack;
            // Shortens the label, e.g. "Service Pack 1" becomes "SP1"; an empty service pack
            // string stays empty.
            sp = sp.Replace("Service Pack ", "SP");

            // Both widths appear only when they differ. For example, a 32-bit process on a 64-bit
            // Windows 7 SP1 gives "Windows 7 SP1 (X64/X86)", and a 64-bit process there gives
            // "Windows 7 SP1 (X64)".
            if (_osBitwith != _runningBitwith)
                _fullOSName = string.Format("{0} {1} ({2}/{3})", _osName, sp, _osBitwith.ToString(), _runningBitwith.ToString());
            else
                _fullOSName = string.Format("{0} {1} ({2})", _osName, sp, _osBitwith.ToString());
            // Captures the UI culture of the thread that runs the constructor.
            _osCulture = CultureInfo.CurrentUICulture;
        }

        /// <summary>
        /// Takes the architecture from the registry identifier of the first processor rather than
        /// from the process, so a 32-bit process can still report a 64-bit OS.
        /// </summary>
        private Bitwith GetOSBitwith()
        {
            Bitwith bResult = Bitwith.X86;

            try
            {
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine;
                string subKey = @"HARDWARE\DESCRIPTION\System\CentralProcessor\0";

                Microsoft.Win32.RegistryKey clsKey = regKey.OpenSubKey(subKey);
                // A missing value yields an empty string. A missing key leaves clsKey null, so
                // this call throws and the catch keeps the X86 default.
                string s = (string)clsKey.GetValue("Identifier", "");
                clsKey.Close();

                // Only the first space-separated word matters, e.g. "x86 Family 6 ..." gives
                // "x86"; limiting the split to 2 parts leaves the rest unsplit.
                string[] parts = s.Split(new char[] { ' ' }, 2);
                if (parts.Length >= 1)
                {
                    // The comparison ignores case, and any first word other than x86 is treated as
                    // 64-bit.
                    if (string.Compare(parts[0], "x86", true) != 0)
                        bResult = Bitwith.X64;
                }
            }
            catch
            {
                // Any failure, including a missing key, is swallowed here, and the method returns
                // X86.
                _log.Warn("Can't get the os bitwith!");
            }

            return bResult;
        }

        /// <summary>
        /// Reads InstallDate as seconds since the Unix epoch and converts it to a DateTime. The
        /// result is returned rather than stored, and the constructor assigns it through
        /// InstallationDate.
        /// </summary>
        private DateTime GetOSInstallation()
        {
            DateTime installationDate = DateTime.MinValue;

            try
            {
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine;
                string subKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

                Microsoft.Win32.RegistryKey clsKey = regKey.OpenSubKey(subKey);
                // The default 0 is returned when the value is absent, which leads to the MinValue
                // result below.
                object timeStamp = clsKey.GetValue("InstallDate", 0);
                clsKey.Close();
                // Unboxing needs the stored value to be a 32-bit integer; any other type throws
                // and ends in the catch.
                int nTimeStamp = (int)timeStamp;
                if (nTimeStamp != 0)
                {
                    DateTime dtStart = new DateTime(1970, 1, 1);
                    // The seconds are added to the epoch with no time zone conversion, e.g. 86400
                    // gives midnight of the day after the epoch.
                    installationDate = dtStart.Add(new System.TimeSpan(0, 0, nTimeStamp));
                }
            }
            catch
            {
                _log.Warn("Can't get the os installation date!");
            }

            return installationDate;
        }

        /// <summary>
        /// Workstations qualify only for versions 6.1 and 10.0, or 5.2 before a fixed cutoff
        /// compared against the local clock. Any server type is accepted regardless of version, and
        /// every other type returns false.
        /// </summary>
        public bool IsOSSupported
        {
            get
            {
                bool bResult = false;

                if (_type == OSType.Workstation)
                {
                    if (_os.Version.Major == 6 && _os.Version.Minor == 1)
                        bResult = true;

                    // This branch depends on the time: the same machine stops qualifying once
                    // DateTime.Now passes the cutoff.
                    if (_os.Version.Major == 5 && _os.Version.Minor == 2 && System.DateTime.Now < new System.DateTime(2014, 10, 30))
                        bResult = true;

                    if (_os.Version.Major == 10 && _os.Version.Minor == 0)
                        bResult = true;
                }
                else if (_type == OSType.Server)
                {
                    bResult = true;
                }

                return bResult;
            }
        }

        /// <summary>
        /// Fixed display text; it is not derived from the checks in IsOSSupported.
        /// </summary>
        public string GetSupportedOS()
        {
            return "Windows7 32/64bit (for NX only 64bit)";
        }

        /// <summary>
        /// Scores every table entry whose major and minor version both match the running system and
        /// returns the name of the best one. Only a strictly larger score replaces the current
        /// best, so the earlier entry wins a tie.
        /// </summary>
        private string GetOSName(System.OperatingSystem os, OSType osType, OSSuite suite)
        {
            int max = 0;
            string name = "";
            int nCurrent = 0;

            // A null build, revision, type or suite in an entry acts as a wildcard; major and
            // minor must always match.
            List<OSListItem> osList = new List<OSListItem>();
            #region Fill List
            AddOS(osList, "Windows 2000", 5, 0, null, null, null, null);
            AddOS(osList, "Windows XP", 5, 1, null, null, null, null);
            AddOS(osList, "Windows XP", 5, 2, null, null, OSType.Workstation, null);
            AddOS(osList, "Windows Server 2003", 5, 2, null, null, null, null);
            AddOS(osList, "Windows Vista", 6, 0, null, null, OSType.Workstation, null);
            AddOS(osList, "Windows Server 2008", 6, 0, null, null, null, null);
            AddOS(osList, "Windows 7", 6, 1, null, null, OSType.Workstation, null);
            AddOS(osList, "Windows Server 2008 R2", 6, 1, null, null, null, null);
            AddOS(osList, "Windows 8", 6, 2, null, null, OSType.Workstation, null);
            AddOS(osList, "Windows Server 2012", 6, 2, null, null, null, null);
            AddOS(osList, "Windows 8.1", 6, 3, null, null, OSType.Workstation, null);
            AddOS(osList, "Windows Server 2012 R2", 6, 3, null, null, null, null);
            AddOS(osList, "Windows Server 2016", 10, 0, null, null, null, null);
            AddOS(osList, "Windows 10", 10, 0, null, null, OSType.Workstation, null);
            #endregion

            foreach (OSListItem curOS in osList)
            {
                nCurrent = 0;
                if (curOS.Major == os.Version.Major && curOS.Minor == os.Version.Minor)
                {
                    // Each criterion outweighs all later ones combined. Build adds 128 for exact
                    // or 64 for wildcard, revision 32 or 16, type 8 or 4, suite 2 or 1, and a
                    // mismatch adds nothing. On a 6.1 workstation, "Windows 7" scores
                    // 256+64+16+8+1 = 345 and "Windows Server 2008 R2" scores 256+64+16+4+1 = 341.
                    // On a 6.1 server the first drops to 337, so the R2 entry wins.
                    nCurrent += (1 << 8);
                    if (curOS.Build != null)
                    {
                        if ((int)curOS.Build == os.Version.Build)
                            nCurrent += (1 << 7);
                    }
                    else
                        nCurrent += (1 << 6);
                    if (curOS.Revision != null)
                    {
                        if ((int)curOS.Revision == os.Version.Revision)
                            nCurrent += (1 << 5);
                    }
                    else
                        nCurrent += (1 << 4);
                    if (curOS.OSType != null)
                    {
                        if ((OSType)curOS.OSType == osType)
                            nCurrent += (1 << 3);
                    }
                    else
                        nCurrent += (1 << 2);
                    if (curOS.Suite != null)
                    {
                        if ((OSSuite)curOS.Suite == suite)
                            nCurrent += (1 << 1);
                    }
                    else
                        nCurrent += (1 << 0);

                    // The strict comparison keeps the first entry on equal scores, so list order
                    // decides ties.
                    if (max < nCurrent)
                    {
                        max = nCurrent;
                        name = curOS.Name;
                    }
                }
            }
            // No entry with matching major and minor leaves the name empty; the empty string is
            // still returned, and the constructor builds the full name from it.
            if (string.IsNullOrEmpty(name))
            {
                _log.WarnFormat("OS: {0}, OSType: {1}, Suit: {2}", os, osType, suite);
                _log.Warn("Can't get the os name!");
            }
            return name;
        }
        /// <summary>
        /// Appends one pattern row; the nullable arguments become wildcards when GetOSName scores
        /// the row.
        /// </summary>
        private static void AddOS(List<OSListItem> osList, String name, int major, int minor, int? build, int? revision, OSType? osType, OSSuite? suite)
        {
            OSListItem oLI = new OSListItem();
            oLI.Name = name;
            oLI.Major = major;
            oLI.Minor = minor;
            oLI.Build = build;
            oLI.Revision = revision;
            oLI.OSType = osType;
            oLI.Suite = suite;
            osList.Add(oLI);
        }

        public Bitwith Bitwith
        {
            get { return _osBitwith; }
        }

        public Bitwith RunningBitwith
        {
            get { return _runningBitwith; }
        }

        public OSType OSType
        {
            get { return _type; }
        }

        public OSSuite Suite
        {
            get { return _suite; }
        }

        public string OSName
        {
            get { return _osName; }
        }

        /// <summary>
        /// The setter is internal; the constructor uses it to store the registry result.
        /// </summary>
        public DateTime InstallationDate
        {
            get { return _osInstallation; }
            internal set { _osInstallation = value; }
        }

        public string FullOSName
        {
            get { return _fullOSName; }
        }

        public string Path
        {
            get { return _osPath; }
        }

        public CultureInfo Culture
        {
            get { return _osCulture; }
        }

        /// <summary>
        /// Combines the full name with the display name of the culture captured at construction.
        /// </summary>
        public override string ToString()
        {
            string strResult = string.Format("{0} - {1}", _fullOSName, _osCulture.DisplayName);
            return strResult;
        }

        /// <summary>
        /// The same reference is equal at once. Otherwise every captured field must match, strings
        /// case-insensitively, and the first difference ends the chain. The OperatingSystem values
        /// are compared through their ToString text.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool bResult = false;

            OS other = obj as OS;
            if (other != null)
            {
                if (obj == this) // yep!! - is this!!
                    bResult = true;
                else
                {
                    bResult = true;
                    if (string.Compare(_os.ToString(), other._os.ToString(), true) != 0) bResult = false;
                    else if (_type != other._type) bResult = false;
                    else if (_suite != other._suite) bResult = false;
                    else if (string.Compare(_osName, other._osName, true) != 0) bResult = false;
                    else if (string.Compare(_fullOSName, other._fullOSName, true) != 0) bResult = false;
                    else if (string.Compare(_osPath, other._osPath, true) != 0) bResult = false;
                    else if (_osBitwith != other._osBitwith) bResult = false;
                    else if (_runningBitwith != other._runningBitwith) bResult = false;
                    else if (!_osCulture.Equals(other._osCulture)) bResult = false;
                }
            }

            return bResult;
        }
    }
    
    /// <summary>
    /// One configured language as stored in XML. Every string field starts empty except the code,
    /// which starts as a new GUID, so each instance has a distinct code until one is assigned.
    /// </summary>
    [Serializable]
    public class CommonLanguage
    {
        private string _name = "";
        /// <summary>
        /// The generated GUID stays unless a non-empty code is assigned later, for instance by
        /// deserialization.
        /// </summary>
        private string _code = Guid.NewGuid().ToString();
        private string _lcode = "";
        private string _unc = "";
        private string _key = "";
        private string _lang = "";
        private string _image = "";
        private string _layer = "";
        private string _translationId = "";

        public CommonLanguage()
        {
        }

        [XmlElement("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlElement("code")]
        public string Code
        {
            get { return _code; }
            // Null or empty input never clears the code. The existing value is kept, or a new GUID
            // is created if it is empty, so XML with an empty code element still leaves a usable
            // code.
            set
            {
                if (!string.IsNullOrEmpty(value))
                    _code = value;
                else if (string.IsNullOrEmpty(_code))
                    _code = Guid.NewGuid().ToString();
            }
        }

        [XmlElement("lcode")]
        public string LCode
        {
            get { return _lcode; }
            set { _lcode = value; }
        }

        /// <summary>
        /// Derived from LCode and excluded from XML, e.g. LCode "07" gives "0x07"; an empty LCode
        /// gives just "0x".
        /// </summary>
        [XmlIgnore]
        public string Id
        {
            get { return "0x" + _lcode; }
        }

        [XmlElement("unc")]
        public string Unc
        {
            get { return _unc; }
            set { _unc = value; }
        }

        [XmlElement("key")]
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        [XmlElement("lang")]
        public string Lang
        {
            get { return _lang; }
            set { _lang = value; }
        }

        [XmlElement("image")]
        public string Image
        {
            get { return _image; }
            set { _image = value; }
        }

        [XmlElement("layer")]
        public string Layer
        {
            get { return _layer; }
            set { _layer = value; }
        }

        [XmlElement("translationid")]
        public string TranslationId
        {
            get { return _translationId; }
            set { _translationId = value; }
        }

        public override string ToString()
        {
            string strResult = string.Format("{0} ({1})", _name, _lcode);
            return strResult;
        }

        /// <summary>
        /// Compares all nine fields case-insensitively. Under string.Compare a null string is not
        /// equal to an empty one, so a field set to null does not match one left at its empty
        /// default.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool bResult = false;

            CommonLanguage other = obj as CommonLanguage;
            if (other != null)
            {
                if (obj == this) // yep!! - is this!!
                    bResult = true;
                else
                {
                    bResult = true;
                    if (string.Compare(_name, other._name, true) != 0) bResult = false;
                    else if (string.Compare(_code, other._code, true) != 0) bResult = false;
                    else if (string.Compare(_lcode, other._lcode, true) != 0) bResult = false;
                    else if (string.Compare(_unc, other._unc, true) != 0) bResult = false;
                    else if (string.Compare(_key, other._key, true) != 0) bResult = false;
                    else if (string.Compare(_lang, other._lang, true) != 0) bResult = false;
                    else if (string.Compare(_image, other._image, true) != 0) bResult = false;
                    else if (string.Compare(_layer, other._layer, true) != 0) bResult = false;
                    else if (string.Compare(_translationId, other._translationId, true) != 0) bResult = false;
                }
            }

            return bResult;
        }
    }

    /// <summary>
    /// Holds the default language code, an invariant language kept apart from the list, and the
    /// list itself.
    /// </summary>
    [Serializable]
    public class CommonLanguages
    {
        [XmlElement("defaultcode")]
        public string DefaultCode;
        [XmlElement("invariant")]
        public CommonLanguage Invariant;

        /// <summary>
        /// XML view of LanguageList. Reading returns a new array, so changes to that array do not
        /// reach the list, although its items are the same objects. Writing replaces the list
        /// contents.
        /// </summary>
        [XmlArray("items"), XmlArrayItem("item")]
        public CommonLanguage[] Languages
        {
            get { return LanguageList.ToArray(); }
            set
            {
                LanguageList.Clear();
                LanguageList.AddRange(value);
            }
        }
        /// <summary>
        /// Working store used by the lookups and by Equals; it is not written to XML directly.
        /// </summary>
        [XmlIgnore]
        public List<CommonLanguage> LanguageList;

        public CommonLanguages()
        {
            DefaultCode = "";
            Invariant = new CommonLanguage();
            LanguageList = new List<CommonLanguage>();
        }

        /// <summary>
        /// Linear search that returns the first entry whose Key matches case-insensitively, or
        /// null. A later duplicate is never found, and the invariant language is not searched.
        /// </summary>
        public CommonLanguage GetLanguageByKey(string key)
        {
            CommonLanguage cl = null;

            foreach (CommonLanguage common in LanguageList)
            {
                if (string.Compare(common.Key, key, true) == 0)
                {
                    cl = common;
                    break;
                }
            }

            return cl;
        }

        /// <summary>
        /// Same first-match rule as GetLanguageByKey, applied to LCode; the invariant language is
        /// not searched.
        /// </summary>
        public CommonLanguage GetLanguageByLCode(string lcode)
        {
            CommonLanguage cl = null;

            foreach (CommonLanguage common in LanguageList)
            {
                if (string.Compare(common.LCode, lcode, true) == 0)
                {
                    cl = common;
                    break;
                }
            }

            return cl;
        }

        /// <summary>
        /// Same first-match rule, applied to Code; since codes default to GUIDs, a match normally
        /// needs a code set in the configuration.
        /// </summary>
        public CommonLanguage GetLanguageByCode(string code)
        {
            CommonLanguage cl = null;

            foreach (CommonLanguage common in LanguageList)
            {
                if (string.Compare(common.Code, code, true) == 0)
                {
                    cl = common;
                    break;
                }
            }

            return cl;
        }

        /// <summary>
        /// The layer number is turned into text, e.g. 2 becomes "2", and compared with the Layer
        /// strings. The invariant language is checked before the list, so it wins when both carry
        /// the same layer.
        /// </summary>
        public CommonLanguage GetLanguageByLayer(int layer)
        {
            CommonLanguage cl = null;
            string strLayer = layer.ToString();

            if (string.Compare(Invariant.Layer, strLayer, true) == 0)
            {
                cl = Invariant;
            }
            else
            {
                foreach (CommonLanguage common in LanguageList)
                {
                    if (string.Compare(common.Layer, strLayer, true) == 0)
                    {
                        cl = common;
                        break;
                    }
                }
            }

            return cl;
        }

        /// <summary>
        /// DefaultCode is compared case-insensitively, the invariant through CommonLanguage.Equals,
        /// and the list through ListTools.EqualList.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool bResult = false;

            CommonLanguages other = obj as CommonLanguages;
            if (other != null)
            {
                if (obj == this) // yep!! - is this!!
                    bResult = true;
                else
                {
                    bResult = true;
                    if (string.Compare(DefaultCode, other.DefaultCode, true) != 0) bResult = false;
                    else if (!Invariant.Equals(other.Invariant)) bResult = false;
                    else if (!ListTools.EqualList(LanguageList, other.LanguageList)) bResult = false;
                }
            }

            return bResult;
        }
    }

    /// <summary>
    /// Same list-and-array pattern as CommonLanguages, applied to brands and without an invariant
    /// entry.
    /// </summary>
    [Serializable]
    public class CommonBrands
    {
        [XmlElement("defaultcode")]
        public string DefaultCode;
        /// <summary>
        /// Reading gives a new array; writing clears BrandList and refills it with the given
        /// brands.
        /// </summary>
        [XmlArray("items"), XmlArrayItem("item")]
        public CommonBrand[] Brands
        {
            get { return BrandList.ToArray(); }
            set
            {
                BrandList.Clear();
                BrandList.AddRange(value);
            }
        }
        [XmlIgnore]
        public List<CommonBrand> BrandList;

        public CommonBrands()
        {
            DefaultCode = "";
            BrandList = new List<CommonBrand>();
        }

        /// <summary>
        /// Returns the first brand whose code matches case-insensitively, or null when none does.
        /// </summary>
        public CommonBrand GetBrand(string code)
        {
            CommonBrand cb = null;

            foreach (CommonBrand common in BrandList)
            {
                if (string.Compare(common.Code, code, true) == 0)
                {
                    cb = common;
                    break;
                }
            }

            return cb;
        }

        public override bool Equals(object obj)
        {
            bool bResult = false;

            CommonBrands other = obj as CommonBrands;
            if (other != null)
            {
                if (obj == this) // yep!! - is this!!
                    bResult = true;
                else
                {
                    bResult = true;
                    if (string.Compare(DefaultCode, other.DefaultCode, true) != 0) bResult = false;
                    else if (!ListTools.EqualList(BrandList, other.BrandList)) bResult = false;
                }
            }

            return bResult;
        }
    }
    
    /// <summary>
    /// A brand item whose code is generated in the constructor and written as an XML attribute
    /// rather than an element.
    /// </summary>
    [Serializable]
    public class CommonBrand
    {
        private string _name = "";
        private string _code = "";
        private string _id = "";
        private string _image = "";

        public CommonBrand()
        {
            _code = Guid.NewGuid().ToString();
        }

        [XmlElement("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute("code")]
        public string Code
        {
            get { return _code; }
            // Empty input keeps the existing code; a GUID is created only when there is none.
            set
            {
                if (!string.IsNullOrEmpty(value))
                    _code = value;
                else if (string.IsNullOrEmpty(_code))
                    _code = Guid.NewGuid().ToString();
            }
        }

        [XmlElement("id")]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [XmlElement("image")]
        public string Image
        {
            get { return _image; }
            set { _image = value; }
        }

        /// <summary>
        /// Shows the name and id, not the code.
        /// </summary>
        public override string ToString()
        {
            string strResult = string.Format("{0} ({1})", _name, _id);
            return strResult;
        }

        public override bool Equals(object obj)
        {
            bool bResult = false;

            CommonBrand other = obj as CommonBrand;
            if (other != null)
            {
                if (obj == this) // yep!! - is this!!
                    bResult = true;
                else
                {
                    bResult = true;
                    if (string.Compare(_name, other._name, true) != 0) bResult = false;
                    else if (string.Compare(_code, other._code, true) != 0) bResult = false;
                    else if (string.Compare(_id, other._id, true) != 0) bResult = false;
                    else if (string.Compare(_image, other._image, true) != 0) bResult = false;
                }
            }

            return bResult;
        }
    }

    /// <summary>
    /// Same pattern for departments; only the Code of each department is read here.
    /// </summary>
    [Serializable]
    public class CommonDepartments
    {
        [XmlElement("defaultcode")]
        public string DefaultCode;
        /// <summary>
        /// Reading gives a new array; writing clears DepartmentList and refills it with the given
        /// departments.
        /// </summary>
        [XmlArray("items"), XmlArrayItem("item")]
        public CommonDepartment[] DepartmentArray
        {
            get { return DepartmentList.ToArray(); }
            set
            {
                DepartmentList.Clear();
                DepartmentList.AddRange(value);
            }
        }
        [XmlIgnore]
        public List<CommonDepartment> DepartmentList;

        public CommonDepartments()
        {
            DefaultCode = "";
            DepartmentList = new List<CommonDepartment>();
        }

        /// <summary>
        /// First department whose code matches case-insensitively, or null.
        /// </summary>
        public CommonDepartment GetDepartment(string code)
        {
            CommonDepartment cd = null;

            foreach (CommonDepartment common in DepartmentList)
            {
                if (string.Compare(common.Code, code, true) == 0)
                {
                    cd = common;
                    break;
                }
            }

            return cd;
        }

        public override bool Equals(object obj)
        {
            bool bResult = false;

            CommonDepartments other = obj as CommonDepartments;
            if (other != null)
            {
                if (obj == this) // yep!! - is this!!
                    bResult = true;
                else
                {
                    bResult = true;
                    if (string.Compare(DefaultCode, other.DefaultCode, true) != 0) bResult = false;
                    else if (!ListTools.EqualList(DepartmentList, other.DepartmentList)) bResult = false;
                }
            }

            return bResult;
        }
    }

    /// <summary>
    /// Locations can be found by code or by the first configured IP range that contains an address.
    /// </summary>
    [Serializable]
    public class CommonLocations
    {
        [XmlElement("defaultcode")]
        public string DefaultCode;
        [XmlArray("items"), XmlArrayItem("item")]
        public CommonLocation[] LocationArray
        {
            get { return LocationList.ToArray(); }
            set
            {
                LocationList.Clear();
                LocationList.AddRange(value);
            }
        }
        [XmlIgnore]
        public List<CommonLocation> LocationList;

        public CommonLocations()
        {
            DefaultCode = "";
            LocationList = new List<CommonLocation>();
        }

        public CommonLocation GetLocation(string code)
        {
            CommonLocation cl = null;

            foreach (CommonLocation location in LocationList)
            {
                if (string.Compare(location.Code, code, true) == 0)
                {
                    cl = location;
                    break;
                }
            }

            return cl;
        }

        /// <summary>
        /// Convenience overload that discards the matching range.
        /// </summary>
        public CommonLocation GetLocationByIP(System.Net.IPAddress searchIP)
        {
            CommonIPRange range = null;
            return GetLocationByIP(searchIP, out range);
        }

        /// <summary>
        /// Scans locations in list order and, inside each location, its ranges in order; the first
        /// range whose IpRangeObj reports the address as inside sets both results. The inner break
        /// only leaves the range loop, so the check on cl is needed to stop the outer loop. With no
        /// match, null is returned and ipRange stays null.
        /// </summary>
        public CommonLocation GetLocationByIP(System.Net.IPAddress searchIP, out CommonIPRange ipRange)
        {
            CommonLocation cl = null;
            byte[] splitIP = searchIP.GetAddressBytes();
            int nMaxByte = splitIP.GetLength(0);
            ipRange = null;

            foreach (CommonLocation location in LocationList)
            {   
                foreach (CommonIPRange range in location.IPRangeList)
                {
                    if (range.IpRangeObj.IsIpInRange(searchIP))
                    {
                        cl = location;
                        ipRange = range;
                        break;
                    }
                }
                if (cl != null)
                {
                    break;
                }
            }

            return cl;
        }

        public override bool Equals(object obj)
        {
            bool bResult = false;

            CommonLocations other = obj as CommonLocations;
            if (other != null)
            {
                if (obj == this) // yep!! - is this!!
                    bResult = true;
                else
                {
                    bResult = true;
                    if (string.Compare(DefaultCode, other.DefaultCode, true) != 0) bResult = false;
                    else if (!ListTools.EqualList(LocationList, other.LocationList)) bResult = false;
                }
            }

            return bResult;
        }
    }

    /// <summary>
    /// A location with its IP ranges and a default brand code. The range list is created in the
    /// constructor and never replaced, so IPRangeList returns the same list object every time.
    /// </summary>
    [Serializable]
    public class CommonLocation
    {
        private List<CommonIPRange> _ipRanges;
        private string _name = "";
        private string _code = Guid.NewGuid().ToString();
        private string _id = "";
        private string _image = "";
        private string _defaultBrandId = "";

        public CommonLocation()
        {
            _ipRanges = new List<CommonIPRange>();
        }

        [XmlElement("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute("code")]
        public string Code
        {
            get { return _code; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                    _code = value;
                else if (string.IsNullOrEmpty(_code))
                    _code = Guid.NewGuid().ToString();
            }
        }

        [XmlElement("id")]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [XmlElement("image")]
        public string Image
        {
            get { return _image; }
            set { _image = value; }
        }

        [XmlElement("defaultbrandcode")]
        public string DefaultBrandCode
        {
            get { return _defaultBrandId; }
            set { _defaultBrandId = value; }
        }

        /// <summary>
        /// Reading copies into a new array; writing clears and refills the same list object, so a
        /// reference obtained earlier from IPRangeList stays current.
        /// </summary>
        [XmlArray("ipranges"), XmlArrayItem("item")]
        public CommonIPRange[] IPRanges
        {
            get { return _ipRanges.ToArray(); }
            set
            {
                _ipRanges.Clear();
                _ipRanges.AddRange(value);
            }
        }

        /// <summary>
        /// Live list used by GetLocationByIP and Equals; changes made through it are seen directly
        /// by the location.
        /// </summary>
        [XmlIgnore]
        public List<CommonIPRange> IPRangeList
        {
            get { return _ipRanges; }
        }

        public override string ToString()
        {
            string strResult = string.Format("{0} ({1})", _name, _id);
            return strResult;
        }

        /// <summary>
        /// Checks name, code, id and default brand code case-insensitively, then compares the
        /// ranges through ListTools.EqualList.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool bResult = false;

            CommonLocation other = obj as CommonLocation;
            if (other != null)
            {
                if (obj == this) // yep!! - is this!!
                    bResult = true;
                else
                {
                    bResult = true;
                    if (string.Compare(_name, other._name, true) != 0) bResult = false;
                    else if (string.Compare(_code, other._code, true) != 0) bResult = false;
                    else if (string.Compare(_id, other._id, true) != 0) bResult = false;
                    else if (string.Compare(_defaultBrandId, other._defaultBrandId, true) != 0) bResult = false;
                    else if (!ListTools.EqualList(_ipRanges, other._ipRanges)) bResult = false;
                }
            }

            return bResult;
        }
    }
}
