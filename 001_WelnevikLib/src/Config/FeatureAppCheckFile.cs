/*
 * XML-serializable description of a file check, holding min, max, bit and file attributes as raw
 * strings that are neither parsed nor validated here.
 */
using System;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable]
    public class FeatureAppCheckFile
    {
        [XmlAttribute("min", DataType = "string")]
        public string Min;

        [XmlAttribute("max", DataType = "string")]
        public string Max;

        [XmlAttribute("bit", DataType = "string")]
        public string Bit;

        [XmlAttribute("file", DataType = "string")]
        public string File;
    }
}
