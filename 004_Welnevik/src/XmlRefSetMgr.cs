/*
 * Reads and writes the rule file with XmlSerializer. LoadFile deserializes a file and remembers
 * its name and folder, which the parameterless Save later combines to write the same file back.
 * Read errors are logged and give a null result rather than an exception; write errors reach the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using log4net;

namespace Welnevik
{
    /// <summary>
    /// Root of Welnevik.RefSetMgr.cfg.xml, holding the global flags and the list of reference set
    /// definitions.
    /// </summary>
    [Serializable]
    [XmlRoot("RefSetMgr")]
    public class XmlRefSetMgr
    {
        /// <summary>
        /// Used by LoadFile to log read failures.
        /// </summary>
        [NonSerialized]
        protected static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // Attribute
        [XmlElement("Version")]
        public string Version { get; set; }

        [XmlElement("Tracemessages")]
        public TraceLevel TraceMessages { get; set; }

        [XmlElement("Debug")]
        public Boolean DebugMessages { get; set; }

        [XmlElement("ReadComponentAttribute")]
        public bool ReadComponentAttribute { get; set; }

        [XmlElement("WriteComponentAttribute")]
        public bool WriteComponentAttribute { get; set; }

        [XmlElement("ComponentAttributeTitle")]
        public string ComponentAttributeTitle { get; set; }

        [XmlIgnore]
        public string XmlPath { get; private set; }

        [XmlIgnore]
        public string XmlFileName { get; private set; }

        // List of Jobs
        [XmlArray("RefSetDefs")]
        [XmlArrayItem("RefSet")]
        public List<XmlRefSet> RefSetDefs;

        /// <summary>
        /// XmlSerializer calls this constructor before reading, so these values remain whenever the
        /// matching elements are missing from the file.
        /// </summary>
        public XmlRefSetMgr()
        {
            RefSetDefs = new List<XmlRefSet>();

            TraceMessages = TraceLevel.Info;

            this.ReadComponentAttribute = false;
            this.WriteComponentAttribute = false;
        }

        public static XmlRefSetMgr LoadFile(String fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof (XmlRefSetMgr));
            FileStream stream = null;
            XmlRefSetMgr document = null;
            try
            {
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // XmlFileName and XmlPath are XmlIgnore, so they come from the path that was
                // loaded, never from the file content.
                document = (XmlRefSetMgr) serializer.Deserialize(stream);
                document.XmlFileName = Path.GetFileName(fileName);
                document.XmlPath = Path.GetDirectoryName(fileName);
            }
            catch (Exception ex)
            {
                _log.Fatal("XML file wrong: " + fileName + "(Exception: " + ex.Message + ")", ex);
            }

            // The stream is closed whether or not reading failed; after a failure, document is
            // still null.
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
                stream = null;
            }

            return document;
        }

        public void Save()
        {
            // This works only after LoadFile has set the name. A document built with the
            // constructor has no file name and throws here.
            if (!String.IsNullOrEmpty(XmlFileName))
            {
                this.Save(System.IO.Path.Combine(XmlPath, XmlFileName));
            }
            else
                throw new ArgumentException("FileName is null or empty!");
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file. Errors are passed on to the caller after the
        /// stream is closed.
        /// </summary>
        public void Save(String fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof (XmlRefSetMgr));
            FileStream stream = null;
            try
            {
                stream = new FileStream(fileName, FileMode.Create);
                serializer.Serialize(stream, this);
            }
            catch (Exception)
            {
                if (stream != null)
                    stream.Close();
                throw;
            }
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
                stream = null;
            }
        }
    }
}
