/*
 * Maps a FUNCTION XML document to objects: a trace level plus a PARAMETERS block whose PART holds
 * a list of ATTRIBUTE entries. LoadFile deserializes a file and records its directory and name,
 * and the parameterless Save writes back to that location, so it works only on objects obtained
 * through LoadFile.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;

namespace Welnevik
{
    [Serializable()]
    [XmlRoot(ElementName = "FUNCTION")]
    public class XmlMetaInf
    {
        /// <summary>
        /// XmlSerializer runs this constructor before reading, so Info stays the trace level
        /// whenever the document has no Tracemessages element.
        /// </summary>
        public XmlMetaInf()
        {
            TraceMessages = TraceLevel.Info;
        }

        [XmlElement("Tracemessages")]
        public TraceLevel TraceMessages { set; get; }

        [XmlElement("PARAMETERS")]
        public XmlMetaInfParameters PARAMETERS { set; get; }

        /// <summary>
        /// Left out of the XML and settable only inside the class; LoadFile fills both so that
        /// Save() knows where the file came from.
        /// </summary>
        [XmlIgnore()]
        public string XmlPath { private set; get; }
        [XmlIgnore()]
        public string XmlFileName { private set; get; }

        public static XmlMetaInf LoadFile(string fileName)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(XmlMetaInf));
            FileStream fileStream = null;
            XmlMetaInf file2Return = null;

            // Any failure, whether opening the file or deserializing it, is swallowed and leaves
            // file2Return null, so callers must test the result for null.
            try
            {
                // Neu Laden
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // Laden der Parameter
                file2Return = (XmlMetaInf)xmlSerializer.Deserialize(fileStream);
                // For "C:\cfg\meta.xml" this gives XmlFileName "meta.xml" and XmlPath "C:\cfg"; a
                // bare "meta.xml" gives an empty XmlPath, so Save() later writes relative to the
                // current directory.
                file2Return.XmlFileName = Path.GetFileName(fileName);
                file2Return.XmlPath = Path.GetDirectoryName(fileName);
            }
            catch (System.Exception)
            {
                ;
            }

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
            // An object created with new has no XmlFileName and throws here; such objects must be
            // saved through Save(string).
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
        /// FileMode.Create truncates an existing file; a failure closes the file and is thrown to
        /// the caller.
        /// </summary>
        public void Save(string fileName)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(XmlMetaInf));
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

    public class XmlMetaInfParameters
    {
        [XmlElement("PART")]
        public XmlMetaInfPart PART;
    }

    public class XmlMetaInfPart
    {
        [XmlArray("ATTRIBUTES")]
        [XmlArrayItem("ATTRIBUTE")]
        public List<XmlMetaInfAttribute> ATTRIBUTES { set; get; }
    }

    public class XmlMetaInfAttribute
    {
        /// <summary>
        /// DATATYPE and NAME are XML attributes and VALUE is a child element, e.g. &lt;ATTRIBUTE
        /// DATATYPE="a" NAME="b"&gt;&lt;VALUE&gt;c&lt;/VALUE&gt;&lt;/ATTRIBUTE&gt;; the list sits
        /// inside an ATTRIBUTES wrapper.
        /// </summary>
        [XmlAttribute("DATATYPE")]
        public string DATATYPE;
        [XmlAttribute("NAME")]
        public string NAME;
        [XmlElement("VALUE")]
        public string VALUE;
    }    


}
