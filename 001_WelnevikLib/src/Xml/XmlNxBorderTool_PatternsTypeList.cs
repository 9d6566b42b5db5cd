/*
 * Resolves a file name in two steps. An outer dictionary keyed by type id, such as style_std,
 * holds one XmlNxBorderTool_PatternsList per type, and that list maps a second id to a file.
 * ReadItemNode builds the outer dictionary from child elements carrying the outer prefix and gives
 * each list the inner prefix. GetFilename picks the list for the first id or the default, follows
 * any use references between lists, and asks the final list for the second id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Welnevik.Lib.Xml
{
    /// <summary>
    /// Container für Mustersuchpfade, gruppiert nach einer Typ-ID.
    /// </summary>
    public class XmlNxBorderTool_PatternsTypeList
    {
        /// <summary>
        /// Null until ReadItemNode runs, so GetFilename must only be called after a read.
        /// </summary>
        private Dictionary<string, XmlNxBorderTool_PatternsList> _sublists;
        /// <summary>
        /// Full outer key of the fallback list, such as style_std, stored as written and lowercased
        /// only when looked up.
        /// </summary>
        private string _default = "";
        private string _prefix = "";
        private string _sublistprefix = "";


        public XmlNxBorderTool_PatternsTypeList(string prefix, string sublistprefix)
        {
            _prefix = prefix;
            _sublistprefix = sublistprefix;
        }


        public bool ReadItemNode(XmlNode node)
        {
            bool ret = true;

            if (node != null)
            {
                _sublists = new Dictionary<string, XmlNxBorderTool_PatternsList>();

                string attribute = "";
                string value = "";

                foreach (XmlNode xnode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(xnode, ref attribute, ref value);

                    switch (attribute)
                    {
                        case "default":
                            _default = value;
                            break;
                        default:
                            // Child elements whose name starts with the outer prefix, in any case,
                            // become lists keyed in lower case. A repeated key makes
                            // Dictionary.Add throw ArgumentException, and other names are ignored.
                            if (attribute.StartsWith(_prefix, true, CultureInfo.InvariantCulture))
                            {
                                XmlNxBorderTool_PatternsList list = new XmlNxBorderTool_PatternsList(_sublistprefix);
                                list.ReadItemNode(xnode);
                                _sublists.Add(attribute.ToLower(CultureInfo.InvariantCulture), list);
                            }
                            break;
                    }
                }
            }

            return ret;
        }


        public string GetFilename(string id, string subid)
        {
            string ret = "";

            // An empty dictionary gives an empty result without searching.
            if (_sublists.Count > 0)
            {
                XmlNxBorderTool_PatternsList listelement = null;

                // Example with prefix style_: id ISO gives style_iso. If style_iso says use
                // style_din, the next pass looks up style_din, and if that list has no use
                // reference, its entry for subid is returned.
                string searchfor = (_prefix + id).ToLower(CultureInfo.InvariantCulture);
                string use = "";
                // Each pass either follows a "use" reference, of the list found or of the default
                // list, or stops; a reference back to a list already passed stops the search, and
                // a list that still carries a reference gives no file.
                HashSet<string> passed = new HashSet<string>();
                do 
	            {
                    use = "";

                    if(_sublists.ContainsKey(searchfor))
                    {
                        listelement = _sublists[searchfor];
                        if (listelement != null)
                        {
                            // gibt es nicht eher einen Verweis ("use") auf andere Typen, auflösende Suche nach Verwendung anderer Gruppen
                            use = listelement.UseSection;
                            if (!string.IsNullOrEmpty(use))
                            {
                                searchfor = use.ToLower(CultureInfo.InvariantCulture);
                            }
                        }
                    }
                    else if((!string.IsNullOrEmpty(_default)) && (_sublists.ContainsKey(_default.ToLower(CultureInfo.InvariantCulture))))
                    {
	                    listelement = _sublists[_default.ToLower(CultureInfo.InvariantCulture)];
                        use = listelement.UseSection;
                        if (!string.IsNullOrEmpty(use))
                        {
                            searchfor = use.ToLower(CultureInfo.InvariantCulture);
                        }
                    }
	            } while (!string.IsNullOrEmpty(use) && passed.Add(searchfor));
            

                // If neither the key nor the default exists on the first pass, listelement stays
                // null and the result is empty.
                if (listelement != null)
                {
                    ret = listelement.GetFilename(subid);
                }
            }

            return ret;
        }


    }


}
