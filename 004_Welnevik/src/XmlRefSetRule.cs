/*
 * One rule of a reference set definition. It holds the object filters that CheckObjects hands to
 * CheckRule, and the options ProcessObjects applies to matches: faceting solids, and checking,
 * filtering or replacing the reference set of instance occurrences.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Welnevik.Lib.Xml;

namespace Welnevik
{
    public class XmlRefSetRule
    {
        /// <summary>
        /// Every list and FacetParams start non-null, so the Count checks in ProcessObjects and the
        /// copy in CreateFacetSolid still work when the file omits them.
        /// </summary>
        public XmlRefSetRule()
        {
            this.FilterCompRefsetList = new List<string>();
            this.ValidCompRefsetList = new List<string>();
            this.ReplaceRefsetList = new List<string>();
            this.Layers = new List<string>();
			this.FacetParams = new XmlRefSetFacetParams();

        }

        // Attribute
        [XmlElement("RuleId")]
        public string RuleId { get; set; }

        [XmlElement("Type")]
        public int NXType { get; set; }

        [XmlElement("Subtype")]
        public int NXSubType { get; set; }

        [XmlArray("Layers")]
        [XmlArrayItem("Layer")]
        public List<string> Layers { get; set; }

        /// <summary>
        /// Returns true when Layers is null or empty, so an omitted Layers element means no
        /// restriction; otherwise only for a listed layer.
        /// </summary>
        public bool CheckLayer(int value)
        {
            bool retVal = false;
            if (this.Layers == null || this.Layers.Count == 0)
                retVal = true;
            else
            {
                List<int> values = new List<int>();
                // Each Layers string is passed to XmlTools.AddInteger2List to fill values, and
                // value passes if the resulting list contains it.
                foreach (string s in this.Layers)
                {
                    XmlTools.AddInteger2List(s, values);
                }

                if (!(values.IndexOf(value) < 0))
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Color")]
        public int Color { get; set; }

        [XmlElement("LineWidth")]
        public int LineWidth { get; set; }

        [XmlElement("Font")]
        public int Font { get; set; }

        [XmlElement("BlankStatus")]
        public int BlankStatus { get; set; }

        [XmlElement("UseOcc")]
        public bool UseOcc { get; set; }

        [XmlElement("FacetSolid")]
        public bool FacetSolid { get; set; }

        [XmlElement("FacetParams")]
        public XmlRefSetFacetParams FacetParams { get; set; }

        /// <summary>
        /// ProcessObjects acts on this flag only when both ValidCompRefsetList and
        /// FilterCompRefsetList are empty.
        /// </summary>
        [XmlElement("ReplaceRefset")]
        public bool ReplaceRefset { get; set; }

        [XmlElement("ReplaceRefsetError")]
        public bool ReplaceRefsetError { get; set; }

        [XmlElement("ReplaceUseList")]
        public bool ReplaceUseList { get; set; }

        [XmlArray("ReplaceRefsetList")]
        [XmlArrayItem("Refset")]
        public List<string> ReplaceRefsetList { get; set; }

        /// <summary>
        /// A non-empty ValidCompRefsetList takes precedence in ProcessObjects: FilterCompRefsetList
        /// is then not consulted.
        /// </summary>
        [XmlArray("ValidCompRefsetList")]
        [XmlArrayItem("ValidRefset")]
        public List<string> ValidCompRefsetList { get; set; }

        /// <summary>
        /// Names listed here cause matching occurrences to be dropped, but only while
        /// ValidCompRefsetList is empty.
        /// </summary>
        [XmlArray("FilterCompRefsetList")]
        [XmlArrayItem("FilterRefset")]
        public List<string> FilterCompRefsetList { get; set; }
    }
}
