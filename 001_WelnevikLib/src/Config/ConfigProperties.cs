/*
 * Describes a feature as an XML configuration file and loads, creates and saves it.
 * FeatureProperties is the XML root. LoadFile deserializes a file and then fills the path fields
 * and parent module, which the XML does not carry. Create builds the feature's folder tree from
 * those fields and writes the file through Save. Each FeaturePropEnv is one environment variable
 * entry; its optional department, location, brand, language and OS filters decide, in
 * PropertyNeeded, whether it applies to a session. The Equals methods compare text fields
 * case-insensitively and leave some fields out, as noted at each.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using log4net;
using System.IO;

/// @ingroup WelnevikConfigLib

namespace Welnevik.Lib.Config
{
    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// configuration  -  class FeaturePropEnv
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////
    [Serializable]
    public class FeaturePropEnv
    {
        // ##########################################################
        // predefinition
        // ##########################################################
        /// <summary>
        /// Name for the environment variable
        /// </summary>
        [XmlAttribute("name", DataType = "string")]
        public string Name;
        /// <summary>
        /// Department for parameter application
        /// </summary>
        [XmlAttribute("department", DataType = "string")]
        public string Department;
        /// <summary>
        /// Location for parameter application
        /// </summary>
        [XmlAttribute("location", DataType = "string")]
        public string Location;
        /// <summary>
        /// Brand for parameter application
        /// </summary>
        [XmlAttribute("brand", DataType = "string")]
        public string Brand;
        /// <summary>
        /// Language for parameter application
        /// </summary>
        [XmlAttribute("language", DataType = "string")]
        public string Language;
        /// <summary>
        /// Operationsystem for parameter application
        /// </summary>
        [XmlAttribute("ostype", DataType = "string")]
        public string OSType;
        /// <summary>
        /// Changeable with profile?
        /// </summary>
        [XmlAttribute("changeallowed", DataType = "boolean")]
        public bool ChangeAllowed;
        /// <summary>
        /// Should the property try to be converted to shortpath
        /// </summary>
        [XmlAttribute("try2conv2shortpath", DataType = "boolean")]
        public bool Try2Conv2ShortPath;
        /// <summary>
        /// Value for the environment variable
        /// </summary>
        [XmlText(DataType = "string")]
        public string Value;

        /// <summary>
        /// Standardconstructor
        /// </summary>
        public FeaturePropEnv()
        {
            // Only Name and Value start empty and the filter fields stay null; ToString checks the
            // filters for null, while PropertyNeeded treats null and empty alike.
            Name = "";
            Value = "";
            ChangeAllowed = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name for the environment variable</param>
        /// <param name="location">Location for parameter application</param>
        /// <param name="brand">Brand for parameter application</param>
        /// <param name="department">Department for parameter application</param>
        /// <param name="language">Language for parameter application</param>
        /// <param name="ostype">Operationsystem for parameter application</param>
        /// <param name="value">Value for the environment variable</param>
        /// <param name="changeAllowed">Changeable with profile?</param>
        public FeaturePropEnv(string name, string location, string brand, string department, string language, string ostype, string value, bool changeAllowed)
        {
            // Values are stored as given, without checks; a null or empty filter means no
            // restriction in PropertyNeeded.
            Name = name;
            Location = location;
            Brand = brand;
            Department = department;
            Language = language;
            OSType = ostype;
            Value = value;
            ChangeAllowed = changeAllowed;
        }


        /// <summary>
        /// Converts the properties to a human readable format.
        /// </summary>
        /// <returns>string with all information</returns>
        public override string ToString()
        {
            // Produces "NAME=VALUE (" followed by a short tag for each filter that is not null and
            // for ChangeAllowed. Example: Name UGII_TEST4, Value test, Location AB, Brand LMH-D,
            // Department default, Language de, OSType null and ChangeAllowed false give
            // "UGII_TEST4=test (loc,bra,dep,lan,)". An empty but non-null filter still adds its
            // tag.
            System.Text.StringBuilder rv = new StringBuilder();

            rv.AppendFormat("{0}={1} (", Name, Value);

            if (Location != null) rv.Append("loc,");
            if (Brand != null) rv.Append("bra,");
            if (Department != null) rv.Append("dep,");
            if (Language != null) rv.Append("lan,");
            if (OSType != null) rv.Append("ost,");
            if (ChangeAllowed) rv.Append("cha,");

            rv.Append(")");

            return rv.ToString();
        }


        /// <summary>
        /// Checks if the property is needed for the session data
        /// </summary>
        /// <param name="session">SessionData from startup call</param>
        /// <returns>true if it is needed</returns>
        public bool PropertyNeeded(SessionData session)
        {
            // ChangeAllowed, Try2Conv2ShortPath and Value play no part in this decision.
            bool rv = false;

            // Each filter matches when it is null or empty, and otherwise only when it equals the
            // session's code case-insensitively; the session member is read only in that second
            // case.
            bool languageMatches = false;
            if (string.IsNullOrEmpty(Language))
                languageMatches = true;
            else
            if (string.Compare(Language, session.Language.Code, true) == 0)
                languageMatches = true;
                
            bool locationMatches = false;
            if (string.IsNullOrEmpty(Location))
                locationMatches = true;
            else
            if (string.Compare(Location, session.Location.Code, true) == 0)
                locationMatches = true;

            bool brandMatches = false;
            if (string.IsNullOrEmpty(Brand))
                brandMatches = true;
            else
            if (string.Compare(Brand, session.Brand.Code, true) == 0)
                brandMatches = true;

            bool departmentMatches = false;
            if (string.IsNullOrEmpty(Department))
                departmentMatches = true;
            else
            if (string.Compare(Department, session.Department.Code, true) == 0)
                departmentMatches = true;

            // The OS filter is not compared with the session at all; only whether it is empty
            // counts.
            bool osTypeMatches = false;
            if (string.IsNullOrEmpty(OSType))
                osTypeMatches = true;
            else
                osTypeMatches = false;

            // All four filters must match, and then the OS filter decides, so an entry with any
            // non-empty OSType is never needed. Example: Language de and Location AB, with the
            // others empty, checked against session language DE and location HH give
            // locationMatches false and a result of false; with session location ab the result is
            // true.
            if ((languageMatches) && (locationMatches != false) && (brandMatches != false) && (departmentMatches != false))
                rv = osTypeMatches;

            return rv;
        }

        /// <summary>
        /// Vergleicht die Objekte und gibt true zurück wenn alle Parameter gleich sind
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            bool rv = false;
            FeaturePropEnv fpe2 = obj as FeaturePropEnv;

            if (fpe2 != null)
            {
                if (obj == this)
                    rv = true;
                else
                {
                    rv = true;
                    // Name and the five filters are compared case-insensitively and ChangeAllowed
                    // exactly. Value and Try2Conv2ShortPath are not compared, so two entries that
                    // differ only in value count as equal.
                    if (String.Compare(this.Name, fpe2.Name, true) != 0)
                        rv = false;
                    else
                    if (String.Compare(this.Department, fpe2.Department, true) != 0)
                        rv = false;
                    else
                    if (String.Compare(this.Location, fpe2.Location, true) != 0)
                        rv = false;
                    else
                    if (String.Compare(this.Brand, fpe2.Brand, true) != 0)
                        rv = false;
                    else
                    if (String.Compare(this.Language, fpe2.Language, true) != 0)
                        rv = false;
                    else
                    if (String.Compare(this.OSType, fpe2.OSType, true) != 0)
                        rv = false;
                    else
                    if (this.ChangeAllowed != fpe2.ChangeAllowed)
                        rv = false;
                }
            }
            return rv;
        }
    }

    /// <summary>
    /// configuration  -  class FeatureProperties
    /// </summary>
    [Serializable]
    [XmlRoot("Feature")]
    public class FeatureProperties
    {
        // ##########################################################
        // predefinition
        // ##########################################################
        [NonSerialized]
        protected static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// One logger serves the whole type; LoadFile uses it to report failed reads.
        /// </summary>
        [XmlElement("name")]
        public string Name;
        /// <summary>
        /// Code defaults to a new GUID in the constructor and is the value that Features.GetFeature
        /// matches against.
        /// </summary>
        [XmlElement("code", DataType = "string")]
        public string Code;
        [XmlElement("script")]
        public string Script;
        [XmlElement("version")]
        public string Version;
        [XmlElement("description")]
        public string Description;
        [XmlElement("languagesubdir")]
        public string LanguageSubDir;
        /// <summary>
        /// LoadFile sets this to the folder of the loaded file, and Create builds it from the
        /// parent module when it is empty; Save() combines it with XmlFileName.
        /// </summary>
        [XmlIgnore]
        public string FullPath;         // Will be filled by systemcode
        [XmlIgnore]
        public string FullShortPath;    // Will be filled by systemcode
        [XmlIgnore]
        public string XmlFileName;      // Will be filled by systemcode
        /// <summary>
        /// Set by LoadFile; Create needs it only when FullPath is empty.
        /// </summary>
        [XmlIgnore]
        public Module ParentModule;     // Will be filled by systemcode
        [XmlElement("InitActions")]
        public FeatureInitActions InitActionList;
        [XmlArrayItem("Application")]
        [XmlArray("Applications")]
        public List<FeatureApp> Applications = new List<FeatureApp>();
        [XmlArray("FeatureRequired")]
        [XmlArrayItem("Feature")]
        public List<RequiredFeature> RequiredFeatures = new List<RequiredFeature>();
        [XmlArray("FeatureLoadBefore")]
        [XmlArrayItem("Feature")]
        public List<RequiredFeature> FeaturesLoadBefore = new List<RequiredFeature>();
        /// <summary>
        /// Holds the environment entries. XML reads and writes them only through EnvironmentItems,
        /// under an Environment element with item children.
        /// </summary>
        [XmlIgnore]
        public List<FeaturePropEnv> EnvironmentItemList;
        [XmlElement("Shortcuts")]
        public FeatureShortcuts Shortcuts = new FeatureShortcuts();
        [XmlArrayItem("item")]
        [XmlArray("Environment")]
        public FeaturePropEnv[] EnvironmentItems
        {
            // Both accessors use EnvironmentItemList, so the list must exist before XmlSerializer
            // sets this property; the constructor creates it. The setter replaces the contents of
            // the existing list rather than the list itself, and AddRange throws on a null array.
            get { return EnvironmentItemList.ToArray(); }
            set
            {
                EnvironmentItemList.Clear();
                EnvironmentItemList.AddRange(value);
            }
        }

        /// <summary>
        /// Sets defaults that the XML elements then overwrite: version 0.0, empty texts and a GUID
        /// code.
        /// </summary>
        public FeatureProperties()
        {
            Name = "";
            Code = Guid.NewGuid().ToString();
            Script = "";
            Version = "0.0";
            Description = "";
            EnvironmentItemList = new List<FeaturePropEnv>();
            Shortcuts = new FeatureShortcuts();
        }

        /// <summary>
        /// Loads a feature file
        /// </summary>
        /// <param name="fileName">file to load</param>
        /// <returns></returns>
        static public FeatureProperties LoadFile(string fileName, Module module)
        {
            System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(FeatureProperties));
            System.IO.FileStream fstream = null;
            FeatureProperties rv = null;

            try
            {
                fstream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                rv = (FeatureProperties)xs.Deserialize(fstream);
                // The path fields are derived from the file name. Example:
                // C:\m\features\Demo\Demo.cfg.xml gives XmlFileName Demo.cfg.xml and FullPath
                // C:\m\features\Demo.
                rv.XmlFileName = System.IO.Path.GetFileName(fileName);
                rv.FullPath = System.IO.Path.GetDirectoryName(fileName);
                rv.FullShortPath = FileSystemTools.GetShortPath(rv.FullPath);
                rv.ParentModule = module;
            }
            catch (Exception e)
            {
                // Any failure is logged as a warning and not rethrown; when deserialization itself
                // fails, the caller gets null.
                _log.WarnFormat("XML Esxception: {0} - {1}", fileName, e.Message);
                //do nothing special here
            }
            // The stream is closed whether or not loading succeeded.
            if (fstream != null)
            {
                fstream.Close();
                fstream.Dispose();
                fstream = null;
            }
            return rv;
        }

        /// <summary>
        /// Creates the feature directory structure if not exists
        /// </summary>
        public void Create()
        {
            System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(FeatureProperties));
            System.IO.FileStream fstream = null;
            string dir, fileName;


            // By default the feature goes in a folder named after it under the parent module's
            // features folder, in a file of the same name. Example on Windows: module path M and
            // Name Demo give M\features\Demo\Demo.cfg.xml, the folder and file pattern that
            // Features.ReadFeatures looks for. ParentModule must be set when FullPath is empty.
            if (string.IsNullOrEmpty(FullPath))
                FullPath = this.ParentModule.FullPath + Path.DirectorySeparatorChar + "features" + Path.DirectorySeparatorChar + Name;
            if (string.IsNullOrEmpty(XmlFileName))
                XmlFileName = Name + ".cfg.xml";

            try
            {
                // The feature folder itself is created first; folders that already exist are left
                // as they are.
                if (!Directory.Exists(FullPath)) Directory.CreateDirectory(FullPath);

                // Creates the default custom subfolders "application", "startup" and "udo" under
                // custom\0000. A failure here or in Save is thrown to the caller.
                dir = FullPath + Path.DirectorySeparatorChar + "custom" + Path.DirectorySeparatorChar + "0000" + Path.DirectorySeparatorChar + "application";
                if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                dir = FullPath + Path.DirectorySeparatorChar + "custom" + Path.DirectorySeparatorChar + "0000" + Path.DirectorySeparatorChar + "startup";
                if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                dir = FullPath + Path.DirectorySeparatorChar + "custom" + Path.DirectorySeparatorChar + "0000" + Path.DirectorySeparatorChar + "udo";
                if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);

                // The short path is derived only after the folder exists, and the file is written
                // last, so the XML lands inside the folder tree just created.
                FullShortPath = FileSystemTools.GetShortPath(FullPath);
                fileName = FullPath + Path.DirectorySeparatorChar + XmlFileName;
                Save(fileName);
            }
            catch (Exception)
            {
                throw;
            }

            if (fstream != null) fstream.Close();
        }


        public void Save()
        {
            // Needs XmlFileName, which LoadFile or Create fill in; an object built with the
            // constructor alone has none, so this throws ArgumentException.
            if (!(string.IsNullOrEmpty(this.XmlFileName)))
                Save(Path.Combine(this.FullPath, this.XmlFileName));
            else
                throw new System.ArgumentException("FileName is null or empty!");
        }

        public void Save(string fileName)
        {
            System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(FeatureProperties));
            System.IO.FileStream fstream = null;

            try
            {
                // FileMode.Create truncates an existing file before writing. A failure closes the
                // file and is thrown to the caller.
                fstream = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
                // The whole object is written, including EnvironmentItems; fields marked
                // XmlIgnore, such as the paths and ParentModule, are not.
                xs.Serialize(fstream, this);
            }
            catch (Exception)
            {
                if (fstream != null)
                    fstream.Close();
                throw;
            }
            if (fstream != null)
            {
                fstream.Close();
                fstream.Dispose();
                fstream = null;
            }
        }

        public void SaveDemo()
        {
            // Overwrites name, script, version and description and appends two required features,
            // two shortcuts and two environment entries, so calling it twice duplicates the list
            // entries. The relative name Demo.cfg.xml resolves against the process's current
            // directory.
            Name = "Demo";
            Script = "DemoScript";
            Version = "1.1";
            Description = "Dies ist eine demo!";
            RequiredFeatures.Add(new RequiredFeature("Basic"));
            RequiredFeatures.Add(new RequiredFeature("Extend"));
            Shortcuts.ShortcutList.Add(new FeatureShortcut(true, "test1", "test.png", "group", "test.exe", "", null, null, false));
            Shortcuts.ShortcutList.Add(new FeatureShortcut(false, "test2", "test2.png", "group2", "test2.exe", "\\n \\wdswd", null, null, false));
            EnvironmentItemList.Add(new FeaturePropEnv("UGII_TEST4", "AB", "LMH-D", "default", "de", null, "test", false));
            EnvironmentItemList.Add(new FeaturePropEnv("UGII_TEST5", "HH", "LX", "plant1", "en", "32", "er", true));
            Save("Demo.cfg.xml");
        }
        
        /// <summary>
        /// Converts the properties to a human readable format.
        /// </summary>
        /// <returns>string with all information</returns>
        public override string ToString()
        {
            return string.Format("{0} ({1})", Name, Version);
        }

        /// <summary>
        /// Vergleicht die Objekte und gibt true zurück wenn alle Parameter gleich sind
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            bool rv = false;
            FeatureProperties fp2 = obj as FeatureProperties;

            if (fp2 != null)
            {
                if (obj == this)
                    rv = true;
                else
                {
                    rv = true;
                    // Compares the text fields case-insensitively, including FullPath and
                    // XmlFileName, so the same feature loaded from two folders is not equal.
                    // FullShortPath, ParentModule, InitActionList, Applications and
                    // FeaturesLoadBefore are not compared. The lists go through
                    // ListTools.EqualList and the shortcuts through FeatureShortcuts.Equals.
                    if (String.Compare(this.Name, fp2.Name, true) != 0)
                        rv = false;
                    else
                    if (String.Compare(this.Code, fp2.Code, true) != 0)
                        rv = false;
                    else
                    if (String.Compare(this.Script, fp2.Script, true) != 0)
                        rv = false;
                    else
                    if (String.Compare(this.Version, fp2.Version, true) != 0)
                        rv = false;
                    else
                    if (String.Compare(this.Description, fp2.Description, true) != 0)
                        rv = false;
                    else
                    if (String.Compare(this.LanguageSubDir, fp2.LanguageSubDir, true) != 0)
                        rv = false;
                    else
                    if (String.Compare(this.FullPath, fp2.FullPath, true) != 0)
                        rv = false;
                    else
                    if (String.Compare(this.XmlFileName, fp2.XmlFileName, true) != 0)
                        rv = false;
                    else
                    if (!(ListTools.EqualList(this.RequiredFeatures, fp2.RequiredFeatures)))
                        rv = false;
                    else
                    if (!(this.Shortcuts.Equals(fp2.Shortcuts)))
                        rv = false;
                    else
                    if (!(ListTools.EqualList(this.EnvironmentItemList, fp2.EnvironmentItemList)))
                        rv = false;
                }
            }

            return rv;

        }

    }
}
