/*
 * Holds one named image entry read from XML attributes, with its start and end dates kept as plain
 * strings.
 */
using System;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable()]
    public class FeatureAppImage
    {
        [XmlAttribute("startdate")]
        public string StartDate { get; set; }

        [XmlAttribute("enddate")]
        public string EndDate { get; set; }

        [XmlAttribute("name")]
        public string name { get; set; }
    }
}
