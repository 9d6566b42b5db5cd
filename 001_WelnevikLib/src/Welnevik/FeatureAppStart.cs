/*
 * XML-serializable start description with type, exe and parameter attributes kept as raw strings;
 * nothing here interprets or launches them.
 */
using System;
using System.Xml.Serialization;

namespace Welnevik
{
    [Serializable]
    public class FeatureAppStart
    {
        [XmlAttribute("type", DataType = "string")]
        public string StartType;

        [XmlAttribute("exe", DataType = "string")]
        public string Exe;

        [XmlAttribute("parameter", DataType = "string")]
        public string Parameter;
    }
}
