/*
 * Maps a special entry's XML attributes to properties and renders them as short multi-line text.
 */
using System;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    /// <summary>
    /// Spezielle IP oder NodeName Unterstützung
    /// Default Kann verändert werden oder nicht?
    /// Limit Gültigkeit
    /// </summary>
    [Serializable]
    public class GlobalProfileFeatureSpecial
    {
        /// <summary>
        /// Id starts empty and Limit starts at DateTime.MinValue, the same as new DateTime().
        /// IdType stays null and Optional false until the XML supplies them.
        /// </summary>
        public GlobalProfileFeatureSpecial()
        {
            Id = "";
            Default = false;
            AllowChange = false;
            Limit = new DateTime();
        }

        [System.Xml.Serialization.XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("idtype")]
        public string IdType { get; set; }

        [XmlAttribute("default")]
        public bool Default { get; set; }

        [XmlAttribute("allowchange")]
        public bool AllowChange { get; set; }

        [XmlAttribute("limit")]
        public DateTime Limit { get; set; }

        [XmlAttribute("optional")]
        public bool Optional { get; set; }

        /// <summary>
        /// Writes one line per value, the first unindented and the rest with a leading space, e.g.
        /// "specialid: x" then " default: False". Optional is not included, and Limit uses the
        /// current culture's date format.
        /// </summary>
        public override string ToString()
        {
            var text = new System.Text.StringBuilder();
            text.AppendLine("specialid: " + Id);
            text.AppendLine(" specialtype: " + IdType);
            text.AppendLine(" default: " + Default);
            text.AppendLine(" allowchange: " + AllowChange);
            text.AppendLine(" limit: " + Limit);

            return text.ToString();
        }
    }
}
