/*
 * XML-serializable executable entry: the file name is the element text, with an optional subpath
 * attribute.
 */
using System;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable]
    public class FeatureAppExe
    {
        [XmlAttribute("subpath", DataType = "string")]
        public string SubPath;

        [XmlText]
        public string Filename;
    }
}
