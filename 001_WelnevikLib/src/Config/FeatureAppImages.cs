/*
 * Holds the list of image elements read from XML, plus the name of the image to use by default.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable()]
    public class FeatureAppImages
    {
        [XmlElement("image")]
        public List<FeatureAppImage> Images = new List<FeatureAppImage>();

        [XmlAttribute("default")]
        public string DefaultImageName { get; set; }
    }
}
