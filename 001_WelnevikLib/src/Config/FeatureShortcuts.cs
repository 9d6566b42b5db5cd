/*
 * XML-serializable shortcut container that gathers item elements as shortcuts and group elements
 * as groups; both lists start empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable]
    public class FeatureShortcuts
    {
        [XmlElement("item")]
        public List<FeatureShortcut> ShortcutList = new List<FeatureShortcut>();

        [XmlElement("group")]
        public List<FeatureShortcutGroup> GroupList = new List<FeatureShortcutGroup>();
    }
}
