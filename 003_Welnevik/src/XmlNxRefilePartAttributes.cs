/*
 * Describes how part attributes are deleted or updated and which attributes are filtered; it forms
 * the PartAttributes section of the refile settings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welnevik
{
    public class XmlNxRefilePartAttributes
    {
        /// <summary>
        /// Unlike the other switch, UpdatePartAttributes defaults to true, so updating stays on
        /// unless the file sets it to false.
        /// </summary>
        public XmlNxRefilePartAttributes()
        {
            DeletePartAttributes = false;
            UpdatePartAttributes = true;
            DirectorySuffix = "";
            AttributeFileName = "plm_metainf-sap.xml";

        }

        [XmlElement("DeletePartAttributes")]
        public bool DeletePartAttributes;

        [XmlElement("UpdatePartAttributes")]
        public bool UpdatePartAttributes;

        [XmlElement("DirectorySuffix")]
        public string DirectorySuffix;

        [XmlElement("AttributeFileName")]
        public string AttributeFileName;

        [XmlArray("FilterAttributes")]
        [XmlArrayItem("FilterAttribute")]
        public List<XmlNxRefileFilterAttribute> FilterAttributes { set; get; }
    }

    public class XmlNxRefileFilterAttribute
    {
        /// <summary>
        /// Both flags are XML attributes and the element text is the name, e.g. &lt;FilterAttribute
        /// preCheck="true" ignorForUpdate="false"&gt;NAME&lt;/FilterAttribute&gt;; an omitted flag
        /// reads as false.
        /// </summary>
        [XmlAttribute("preCheck")]
        public bool preCheck;

        [XmlAttribute("ignorForUpdate")]
        public bool ignorForUpdate;

        [XmlText()]
        public string FilterAttribut;
    }


}
