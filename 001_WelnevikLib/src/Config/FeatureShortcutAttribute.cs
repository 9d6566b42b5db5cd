/*
 * XML-serializable name-value pair: the name comes from an attribute, the value from the element
 * text.
 */
using System;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable]
    public class FeatureShortcutAttribute
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
