/*
 * Holds the Welnevik refile settings, which XmlSerializer reads from and writes to XML.
 * XmlNxRefile is the root and hands each section (reference sets, assembly handling, part
 * attributes, line width, file name filters) to its own class. The constructor supplies defaults,
 * and any element present in the file overrides them. LoadFile remembers the file's directory and
 * name so that Save() can write the settings back in place.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;

namespace Welnevik
{
    /// <summary>
    /// Root element is Welnevik.NxRefile; a file with any other root fails to load and LoadFile
    /// returns null.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "Welnevik.NxRefile")]
    public class XmlNxRefile
    {
        /// <summary>
        /// Runs before deserialization, so the three switches stay off and tracing stays at Info
        /// unless the file sets them; section properties stay null when their element is absent.
        /// </summary>
        public XmlNxRefile()
        {
            TraceMessages = TraceLevel.Info;
            ActivateWelnevikRefile = false;
            RunOnChangePart = false;
            RunOnSavePart = false;
        }

        [XmlElement("Version")]
        public string Version { set; get; }

        [XmlElement("Tracemessages")]
        public TraceLevel TraceMessages { set; get; }

        [XmlElement("Debug")]
        public int DebugMessages { set; get; }

        [XmlElement("EnvVar")]
        public string EnvVar { set; get; }

        [XmlElement("ReferenceSets")]
        public XmlNxRefileRefSet ReferenceSets { set; get; }

        [XmlElement("AssemblyHandling")]
        public XmlNxRefileAssemblyHandling AssemblyHandling { set; get; }

        [XmlElement("PartAttributes")]
        public XmlNxRefilePartAttributes PartAttributes { set; get; }

        [XmlElement("UpdateLineWidth")]
        public XmlNxRefileUpdateLineWidth UpdateLineWidth { set; get; }

        /// <summary>
        /// These are public fields rather than properties, but XmlSerializer reads and writes them
        /// the same way.
        /// </summary>
        [XmlElement("ActivateWelnevikRefile")]
        public bool ActivateWelnevikRefile;

        [XmlElement("RunOnChangePart")]
        public bool RunOnChangePart;

        [XmlElement("RunOnSavePart")]
        public bool RunOnSavePart;

        [XmlElement("FilterFileNames")]
        public XmlNxRefileFilterFileNames FilterFileNames;

        /// <summary>
        /// Not serialized; set only by LoadFile and used by Save() to rebuild the target path.
        /// </summary>
        [XmlIgnore()]
        public string XmlPath { private set; get; }
        [XmlIgnore()]
        public string XmlFileName { private set; get; }

        public static XmlNxRefile LoadFile(string fileName)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(XmlNxRefile));
            FileStream fileStream = null;
            XmlNxRefile file2Return = null;

            // Open and parse errors, including a wrong root element, are caught silently; the
            // method then returns null and records no file name.
            try
            {
                // Neu Laden
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // Laden der Parameter
                file2Return = (XmlNxRefile)xmlSerializer.Deserialize(fileStream);
                file2Return.XmlFileName = Path.GetFileName(fileName);
                file2Return.XmlPath = Path.GetDirectoryName(fileName);
            }
            catch (System.Exception)
            {
                ;
            }

            // Closing comes after the try block, so the handle is released on both the success and
            // the failure path.
            if (fileStream != null)
            {
                fileStream.Close();
                fileStream.Dispose();
                fileStream = null;
            }

            return file2Return;
        }

        public void Save()
        {
            // Only a loaded object has XmlFileName; otherwise an ArgumentException is thrown, so
            // new objects need Save(string).
            if (!string.IsNullOrEmpty(this.XmlFileName))
            {
                Save(Path.Combine(this.XmlPath, this.XmlFileName));
            }
            else
            {
                throw new System.ArgumentException("FileName is null or empty!");
            }
        }
        /// <summary>
        /// FileMode.Create overwrites the target; a write error closes the file and is thrown to the
        /// caller.
        /// </summary>
        public void Save(string fileName)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(XmlNxRefile));
            FileStream fileStream = null;

            try
            {
                fileStream = new FileStream(fileName, FileMode.Create);
                xmlSerializer.Serialize(fileStream, this);
            }
            catch (System.Exception)
            {
                if (fileStream != null)
                    fileStream.Close();
                throw;
            }

            if (fileStream != null)
            {
                fileStream.Close();
                fileStream.Dispose();
                fileStream = null;
            }
            return;
        }
    }

    /// <summary>
    /// FilterFileName items are written as repeated elements directly under FilterFileNames with no
    /// extra wrapper, e.g.
    /// &lt;FilterFileNames&gt;&lt;FilterFileName&gt;a&lt;/FilterFileName&gt;&lt;FilterFileName&gt;b&lt;/FilterFileName&gt;&lt;/FilterFileNames&gt;.
    /// </summary>
    public class XmlNxRefileFilterFileNames
    {
        [XmlElement("FilterFileName")]
        public List<string> FilterFileName;
    }
}
