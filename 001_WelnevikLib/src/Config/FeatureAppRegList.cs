/*
 * XML-serializable registry lists: repeated install and value elements each map to
 * FeatureAppRegistry entries, and both lists start empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable]
    public class FeatureAppRegList
    {
        [XmlElement("install")]
        public List<FeatureAppRegistry> Install = new List<FeatureAppRegistry>();

        [XmlElement("value")]
        public List<FeatureAppRegistry> Values = new List<FeatureAppRegistry>();
    }
}
