/*
 * Holds per-user settings kept in one XML file: last update and reminder stamps, chosen language,
 * location, brand and department codes, display options, per-profile feature switches, environment
 * values and news ids. LoadFile always returns an object, falling back to defaults when the file
 * is missing or unreadable. It also records the file's folder and name, so Save() later writes
 * back to the same place. GetFeature finds the switch stored for a profile and feature pair.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using log4net;
using System.Reflection;
using System.IO;

/// @ingroup WelnevikConfigLib

namespace Welnevik.Lib.Config
{
    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// configuration  -  class SessionUserSettingsEnvironment
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////
    [Serializable]
    public class SessionUserSettingsEnvironment
    {
        public SessionUserSettingsEnvironment()
        {
            // New entries are active and do not use the default unless the XML attributes say
            // otherwise.
            Active = true;
            Usedefault = false;
        }

        [XmlAttribute("active")]
        public bool Active { get; set; }
        [XmlAttribute("usedefault")]
        public bool Usedefault { get; set; }
        [XmlAttribute("name")]
        public string Name { get; set; }
        [XmlText(DataType = "string")]
        public string Value { get; set; }

        private string _name = Guid.NewGuid().ToString();
 
    }

    /// <summary>
    /// configuration  -  class SessionUserSettings
    /// </summary>
    [Serializable]
    [XmlRoot("usersettings")]
    public class SessionUserSettings
    {
        // ##########################################################
        // predefinition
        // ##########################################################
        [NonSerialized]
        protected static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        [XmlElement("lastserverupdate")]
        public string LastServerUpdate;
        [XmlElement("lastversionreminder")]
        public string LastVersionReminder;
        [XmlElement("lastloadoptioncheck")]
        public string LastLoadOptionCheck;
        [XmlElement("language")]
        public string LanguageCode;
        [XmlElement("location")]
        public string LocationCode;
        [XmlElement("brand")]
        public string BrandCode;
        [XmlElement("departments")]
        public string DepartmentCode;
        /// <summary>
        /// Defaults from field initializers stay in effect for any element missing from the file.
        /// </summary>
        [XmlElement("showconfigdialog")]
        public bool ShowConfigDialog = true;
        [XmlElement("serverupdateeverytime")]
        public bool ServerUpdateEveryTime = false;
        [XmlElement("settingsfile")]
        public string Settingsfile = "";
        [XmlElement("gatewayiconsize")]
        public int GatewayIconSize = 48;
        [XmlElement("defaultcode")]
        public string DefaultCode;
        [XmlIgnore]
        public string XmlPath;          // Will be filled by systemcode
        [XmlIgnore]
        public string XmlFileName;      // Will be filled by systemcode
        [XmlArrayItem("item")]
        [XmlArray("features")]
        public List<SessionUserSettingsFeature> Features = new List<SessionUserSettingsFeature>();
        [XmlArrayItem("item")]
        [XmlArray("news")]
        public List<int> NewsIds { get; set; }
        [XmlArray("environments")]
        [XmlArrayItem("item")]
        public SessionUserSettingsEnvironment[] EnvironmentArray
        {
            // EnvironmentList is created by its field initializer, so these accessors work while
            // XmlSerializer reads; the setter replaces the list's contents, not the list.
            get { return this.EnvironmentList.ToArray(); }
            set { this.EnvironmentList.Clear(); this.EnvironmentList.AddRange(value); }
        }
        [XmlIgnore]
        public List<SessionUserSettingsEnvironment> EnvironmentList = new List<SessionUserSettingsEnvironment>();
        [XmlArrayItem("item")]
        [XmlArray("nxinstallations")]
        public List<SessionUserSettingsNXInstallation> NXInstallations  { get; set; }

        /// <summary>
        /// Creates the lists that have no initializer, so a settings object built here starts with
        /// empty lists for features, installations and news ids.
        /// </summary>
        public SessionUserSettings() 
        { 
            this.Features = new List<SessionUserSettingsFeature>();
            this.NXInstallations = new List<SessionUserSettingsNXInstallation>();
            this.GatewayIconSize = 48;
            this.NewsIds = new List<int>();
        }

        /// <summary>
        /// Lädt die Benutzereinstellungen aus einer Datei
        /// </summary>
        static public SessionUserSettings LoadFile(string fileName)
        {
            SessionUserSettings rv = null;

            // File.Exists returns false for a null or empty name, which leads straight to the
            // defaults.
            if (File.Exists(fileName))
            {
                System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(SessionUserSettings));
                System.IO.FileStream fstream = null;
                try
                {
                    // FileMode.Open without an access argument opens the file for reading and
                    // writing, so a file that can be read but not written fails here and the
                    // defaults are used.
                    fstream = new System.IO.FileStream(fileName, System.IO.FileMode.Open);
                    rv = (SessionUserSettings)xs.Deserialize(fstream);
                }
                catch (Exception e)
                {
                    _log.WarnFormat("Exception SessionUserSettings.LoadFile: {0}", e.Message);
                    _log.WarnFormat("Exception SessionUserSettings.LoadFile: StackTrace: {0}", e.StackTrace);
                }

                if (fstream != null)
                {
                    fstream.Close();
                    fstream.Dispose();
                    fstream = null;
                }
            }

            // A missing file, a failed open or a failed deserialize all end in a fresh default
            // object rather than null.
            if (rv == null) rv = new SessionUserSettings();

            // The path is kept even when the file did not exist, so a later Save() creates it.
            // Example: an absent settings.xml in folder U gives defaults with XmlPath U and
            // XmlFileName settings.xml; a null name gives no path, and Save() then throws.
            if (!string.IsNullOrEmpty(fileName))
            {
                rv.XmlFileName = System.IO.Path.GetFileName(fileName);
                rv.XmlPath = System.IO.Path.GetDirectoryName(fileName);
            }

            return rv;
        }

        public void Save()
        {
            if (!(string.IsNullOrEmpty(this.XmlFileName)))
                Save(Path.Combine(this.XmlPath, this.XmlFileName));
            else
                throw new System.ArgumentException("FileName is null or empty!");
        }

        public void Save(string fileName)
        {
            System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(SessionUserSettings));
            System.IO.FileStream fstream = null;

            try
            {
                // Overwrites the file. A failed save closes the file and is thrown to the caller.
                fstream = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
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

        public SessionUserSettingsFeature GetFeature(string profile, string feature)
        {
            SessionUserSettingsFeature rv = null;

            // Returns the first entry whose feature and profile codes both match
            // case-insensitively, or null; with duplicate pairs the earlier entry in Features
            // wins.
            foreach (SessionUserSettingsFeature f in Features)
            {
                if ((String.Compare(f.Feature, feature, true) == 0) && (String.Compare(f.Profile, profile, true) == 0))
                {
                    rv = f;
                    break;
                }
            }

            return rv;
        }


    }

    /// <summary>
    /// configuration  -  class SessionUserSettingsFeature
    /// </summary>
    [Serializable]
    public class SessionUserSettingsFeature
    {
        public SessionUserSettingsFeature()
        {
            // XmlSerializer calls this constructor, so a profile or feature attribute missing from
            // the XML leaves a random GUID in its place.
            Profile = Guid.NewGuid().ToString();
            Feature = Guid.NewGuid().ToString();
            Enabled = false;
        }

        public SessionUserSettingsFeature(string profileCode, string featureCode, bool enabled)
        {
            Profile = profileCode;
            Feature = featureCode;
            Enabled = enabled;
        }

        [XmlAttribute("profile")]
        public string Profile { get; set; }
        [XmlAttribute("feature")]
        public string Feature { get; set; }
        [XmlAttribute("enabled")]
        public bool Enabled { get; set; }
        
        /// <summary>
        /// Converts the properties to a human readable format.
        /// </summary>
        /// <returns>string with all information</returns>
        public override string ToString()
        {
            // Example: profile P1, feature F1 and enabled true give "P1 - F1 - True".
            string rv = "";
            rv = Profile;
            rv = rv + " - " + Feature;
            rv = rv + " - " + Enabled;
            return rv;
        }
    }
}
