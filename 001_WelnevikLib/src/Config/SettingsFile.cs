/*
 * Loads and saves, using XmlSerializer, a settings XML document whose root is <settings> and which
 * holds an <Environments> list of <Environment> elements. LoadFile always returns an instance,
 * empty when the file is missing or cannot be parsed. It also records the file's directory and
 * name, so the parameterless Save can write back to the same place. Environments live in EnvList;
 * EnvArray is the array view of that list which the serializer reads and writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable]
    [XmlRoot("settings")]
    public class SettingsFile
    {
        [NonSerialized]
        protected static readonly log4net.ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [XmlArrayItem("Environment")]
        [XmlArray("Environments")]
        public SettingsFile_Env[] EnvArray
        {
            get
            {
                return EnvList.ToArray();
            }
            set
            {
                EnvList.Clear();
                EnvList.AddRange(value);
            }
        }

        /// <summary>
        /// Working list of environments. XmlIgnore keeps it out of the file under its own name, so
        /// it is written only through EnvArray.
        /// </summary>
        [XmlIgnore]
        public List<SettingsFile_Env> EnvList = new List<SettingsFile_Env>();

        /// <summary>
        /// Set by LoadFile from the path it was given. XmlIgnore keeps these out of the file.
        /// </summary>
        [XmlIgnore]
        public string XmlPath { get; private set; }
        [XmlIgnore]
        public string XmlFileName { get; private set; }


        /// <summary>
        /// XmlSerializer requires a public parameterless constructor.
        /// </summary>
        public SettingsFile()
        {
        }

        /// <summary>
        /// A missing file gives an empty settings object without a warning; a read or parse error
        /// is logged and also gives an empty object. In either case XmlPath and XmlFileName come
        /// from fileName, so "C:\cfg\s.xml" gives "C:\cfg" and "s.xml".
        /// </summary>
        public static SettingsFile LoadFile(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(SettingsFile));

            FileStream objStreamReader = null;
            SettingsFile settingsFile = null;

            try
            {
                if (File.Exists(fileName))
                {
                    objStreamReader = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                    settingsFile = (SettingsFile)serializer.Deserialize(objStreamReader);
                }
            }
            catch (Exception ex)
            {
                _log.WarnFormat("XML file wrong: {0} (Exception: {1})", fileName, ex.Message);
            }

            // Placed after the catch, so the file is released whether or not deserialization
            // threw.
            if (objStreamReader != null)
            {
                objStreamReader.Close();
                objStreamReader.Dispose();

                objStreamReader = null;
            }

            if(settingsFile == null)
            {
                settingsFile = new SettingsFile();
            }

            settingsFile.XmlFileName = Path.GetFileName(fileName);
            settingsFile.XmlPath = Path.GetDirectoryName(fileName);

            return settingsFile;
        }

        /// <summary>
        /// Writes back to the loaded location. An instance made with the constructor has no
        /// XmlFileName, so this throws ArgumentException.
        /// </summary>
        public void Save()
        {
            if (!string.IsNullOrEmpty(XmlFileName))
                Save(Path.Combine(this.XmlPath, this.XmlFileName));
            else
                throw new ArgumentException("FileName is null or empty!");
        }
        /// <summary>
        /// FileMode.Create truncates an existing file; a failed write closes the file and is thrown
        /// to the caller.
        /// </summary>
        public void Save(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(SettingsFile));

            FileStream objStreamWriter = null;

            try
            {
                objStreamWriter = new FileStream(fileName, FileMode.Create);
                serializer.Serialize(objStreamWriter, this);
            }
            catch (Exception)
            {
                if (objStreamWriter != null)
                    objStreamWriter.Close();
                throw;
            }

            if (objStreamWriter != null)
            {
                objStreamWriter.Close();
                objStreamWriter.Dispose();

                objStreamWriter = null;
            }
        }
    }


    /// <summary>
    /// One environment entry: Name, active, changeuser and changedate are written as attributes,
    /// and the value as the element's text.
    /// </summary>
    [Serializable()]
    public class SettingsFile_Env
    {
        [XmlAttribute("Name")]
        public string Name;
        [XmlText()]
        public string Value;
        [XmlAttribute("active")]
        public bool Active;
        [XmlAttribute("changeuser")]
        public string User;
        [XmlAttribute("changedate")]
        public DateTime Timestamp;

        public SettingsFile_Env()
        {
        }
    }

    /// <summary>
    /// Profile feature entry whose code and active flag are written as XML attributes; the empty
    /// constructor is what XmlSerializer needs to create it.
    /// </summary>
    public class SessionUserSettingsProfileFeature
    {
        [XmlAttribute("code")]
        public string Code { get; set; }

        [XmlAttribute("active")]
        public bool Active { get; set; }

        public SessionUserSettingsProfileFeature()
        {
        }
    }
}
