/*
 * Maps one set of prefixed keys to pattern file names for a single entry of a pattern group. It
 * has an optional fallback key and an optional use reference that points to another entry of the
 * same group. ReadItemNode fills the map from child elements, and GetFilename resolves one id
 * against it. UseSection lets XmlNxBorderTool_PatternsTypeList follow the reference instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Welnevik.Lib.Xml
{
    /// <summary>
    /// Container für Mustersuchpfade einer Gruppe, abhängig von einer ID; alternativ Verweis ("use") auf eine andere Gruppe.
    /// </summary>
    public class XmlNxBorderTool_PatternsList
    {
        /// <summary>
        /// Null until ReadItemNode runs. Keys and values are stored in lower case, so file names
        /// come back lower-cased.
        /// </summary>
        private Dictionary<string, string> _patterns;
        private string _default = "";
        private string _use = "";
        private string _prefix = "";


        public XmlNxBorderTool_PatternsList(string prefix)
        {
            _prefix = prefix;
        }


        public bool ReadItemNode(XmlNode node)
        {
            bool ret = true;

            if (node != null)
            {
                _patterns = new Dictionary<string, string>();

                string attribute = "";
                string value = "";

                foreach (XmlNode xnode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(xnode, ref attribute, ref value);

                    switch (attribute)
                    {
                        case "use":
                            _use = value;
                            break;
                        case "default":
                            // The default must name a whole key including the prefix, such as
                            // size_a4, because GetFilename uses it directly as the key.
                            _default = value.ToLower(CultureInfo.InvariantCulture);
                            break;
                        default:
                            // Only children whose name starts with the prefix, in any case, are
                            // kept. Dictionary.Add throws ArgumentException if the same key
                            // appears twice within one element.
                            if (attribute.StartsWith(_prefix, true, CultureInfo.InvariantCulture))
                            {
                                _patterns.Add(attribute.ToLower(CultureInfo.InvariantCulture), value.ToLower(CultureInfo.InvariantCulture));
                            }
                            break;
                    }
                }
            }

            return ret;
        }


        public string GetFilename(string id)
        {
            string ret = "";

            // A list that carries a use reference returns no file itself; the type list resolves
            // it through UseSection.
            if ((_patterns != null) && (string.IsNullOrEmpty(_use)))
            {
                // Example with prefix size_: id A3 becomes size_a3. If that key is missing the
                // default key is tried, and if that is missing too the result is empty.
                string searchfor = (_prefix + id).ToLower(CultureInfo.InvariantCulture);

                if (_patterns.ContainsKey(searchfor))
                {
                    ret = _patterns[searchfor];
                }
                else
                {
                    if (_patterns.ContainsKey(_default.ToLower(CultureInfo.InvariantCulture)))
                    {
                        ret = _patterns[_default.ToLower(CultureInfo.InvariantCulture)];
                    }
                }
            }

            return ret;
        }


        public string UseSection
        {
            get 
            {
                string ret = "";

                // Empty until read and empty when no use element was given. The value is returned
                // as written, and the type list lowercases it before lookup.
                if ((_patterns != null) && (!string.IsNullOrEmpty(_use)))
                {
                    ret = _use;
                }

                return ret;
            }
        }


    }


}
