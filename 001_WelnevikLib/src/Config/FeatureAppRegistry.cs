/*
 * XML-serializable registry reference holding a path, an attribute name and a default value, all
 * read from XML attributes as strings.
 */
using System;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable]
    public class FeatureAppRegistry
    {
        [XmlAttribute("path", DataType = "string")]
        public string Path;

        [XmlAttribute("attribute", DataType = "string")]
        public string Attribute;

        [XmlAttribute("default", DataType = "string")]
        public string DefaultValue;
    }
}
