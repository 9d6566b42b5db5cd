/*
 * Holds the assembly handling options of the refile settings; XmlSerializer reads them as child
 * elements of AssemblyHandling.
 */
using System.Xml.Serialization;

namespace Welnevik
{
    public class XmlNxRefileAssemblyHandling
    {
        /// <summary>
        /// These defaults apply to any element the file omits: all four switches off and
        /// ComponentAttribute an empty string rather than null.
        /// </summary>
        public XmlNxRefileAssemblyHandling()
        {
            LoadFirstLevel = false;
            UpdateComponentAttribute = false;
            UnblankComponent = false;
            ComponentAttribute = "";
            Check4SolidBodies = false;
        }

        [XmlElement("LoadFirstLevel")]
        public bool LoadFirstLevel { set; get; }

        [XmlElement("UpdateComponentAttribute")]
        public bool UpdateComponentAttribute { set; get; }

        [XmlElement("UnblankComponent")]
        public bool UnblankComponent { set; get; }

        [XmlElement("ComponentAttribute")]
        public string ComponentAttribute { set; get; }

        [XmlElement("Check4SolidBodies")]
        public bool Check4SolidBodies { set; get; }
    }
}
