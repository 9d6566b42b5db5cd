/*
 * Groups the pattern lookups for five kinds of drawing part: border, title block, title block
 * content, tolerance and logo. Each is held as an XmlNxBorderTool_PatternsTypeList. ReadItemNode
 * builds each group from its child element and gives it the two key prefixes that group uses. The
 * Get methods pass the caller's two ids to that group and return the file name it finds, or an
 * empty string when the group was never read.
 */
using System.Xml;

namespace Welnevik.Lib.Xml
{
    /// <summary>
    /// Container für Mustersuchpfade.
    /// </summary>
    public class XmlNxBorderTool_Patterns
    {
        /// <summary>
        /// Null until ReadItemNode meets the matching element, which is why each Get method checks
        /// for null before looking up.
        /// </summary>
        private XmlNxBorderTool_PatternsTypeList _border;
        private XmlNxBorderTool_PatternsTypeList _titleblock;
        private XmlNxBorderTool_PatternsTypeList _titleblockcontent;
        private XmlNxBorderTool_PatternsTypeList _tolerance;
        private XmlNxBorderTool_PatternsTypeList _logo;


        public XmlNxBorderTool_Patterns()
        {
        }


        public bool ReadItemNode(XmlNode node)
        {
            bool ret = true;

            if (node != null)
            {
                string attribute = "";
                string value = "";

                foreach (XmlNode xnode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(xnode, ref attribute, ref value);

                    switch(attribute)
                    {
                        // Each group gets an outer prefix for type keys and an inner prefix for
                        // entries, so a border element holds style_ children that each hold size_
                        // children. A repeated border element replaces the earlier one.
                        case "border":
                            _border = new XmlNxBorderTool_PatternsTypeList("style_", "size_");
                            _border.ReadItemNode(xnode);
                            break;
                        case "titleblock":
                            _titleblock = new XmlNxBorderTool_PatternsTypeList("style_", "language_");
                            _titleblock.ReadItemNode(xnode);
                            break;
                        case "titleblockcontent":
                            _titleblockcontent = new XmlNxBorderTool_PatternsTypeList("style_", "language_");
                            _titleblockcontent.ReadItemNode(xnode);
                            break;
                        case "tolerance":
                            _tolerance = new XmlNxBorderTool_PatternsTypeList("tolerance_", "language_");
                            _tolerance.ReadItemNode(xnode);
                            break;
                        // Logo entries are keyed by style and then by site, rather than by
                        // language.
                        case "logo":
                            _logo = new XmlNxBorderTool_PatternsTypeList("style_", "site_");
                            _logo.ReadItemNode(xnode);
                            break;
                        default: break;
                    }
                }
            }

            return ret;
        }


        /// <summary>
        /// Worked example: if the border group's style_std list holds size_a4 with a4.prt, then
        /// GetBorderPattern with Std and A4 looks up style_std, then size_a4, and returns a4.prt.
        /// Unknown ids fall back to the group's defaults, and an unread group gives an empty
        /// string.
        /// </summary>
        public string GetBorderPattern(string styleid, string sizeid)
        {
            string ret = "";

            if (_border != null)
            {
                ret = _border.GetFilename(styleid, sizeid);
            }

            return ret;
        }


        public string GetTitleBlockPattern(string styleid, string langid)
        {
            string ret = "";

            if (_titleblock != null)
            {
                ret = _titleblock.GetFilename(styleid, langid);
            }

            return ret;
        }


        public string GetTitleBlockContentPattern(string styleid, string langid)
        {
            string ret = "";

            if (_titleblockcontent != null)
            {
                ret = _titleblockcontent.GetFilename(styleid, langid);
            }

            return ret;
        }


        /// <summary>
        /// The first id here is a tolerance id, matched against tolerance_ keys.
        /// </summary>
        public string GetTolerancePattern(string tolid, string langid)
        {
            string ret = "";

            if (_tolerance != null)
            {
                ret = _tolerance.GetFilename(tolid, langid);
            }

            return ret;
        }


        public string GetLogoPattern(string styleid, string siteid)
        {
            string ret = "";

            if (_logo != null)
            {
                ret = _logo.GetFilename(styleid, siteid);
            }

            return ret;
        }


    }


}
