/*
 * Holds the line width settings. The constructor's values, Thin 3, Normal 4, Thick 5 and
 * UpdateLineWidthPref off, apply whenever the file omits those elements.
 */
using System.Xml.Serialization;

namespace Welnevik
{
    public class XmlNxRefileUpdateLineWidth
    {
        public XmlNxRefileUpdateLineWidth()
        {
            UpdateLineWidthPref = false;
            Thin = 3;
            Normal = 4;
            Thick = 5;
        }

        [XmlElement("UpdateLineWidthPref")]
        public bool UpdateLineWidthPref;

        [XmlElement("Thin")]
        public int Thin;

        [XmlElement("Normal")]
        public int Normal;

        [XmlElement("Thick")]
        public int Thick;
    }
}
