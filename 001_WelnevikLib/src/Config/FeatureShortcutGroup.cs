/*
 * XML-serializable shortcut group with a name attribute and an integer sortid attribute.
 */
using System;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable]
    public class FeatureShortcutGroup
    {
        [XmlAttribute("name")]
        public string Name;

        [XmlAttribute("sortid")]
        public Int32 SortID;
    }
}
