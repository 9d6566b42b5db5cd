/*
 * Reads the list of styles from a styleitems section. XmlNxBorderTool_Style walks the children,
 * and ReadDataItemNode turns each styleitem element into one XmlNxBorderTool_StyleItem built from
 * its name, code, id and enabled children. Text has environment variables expanded, the code is
 * read as hexadecimal and enabled as a Boolean. A value that fails to parse falls back instead of
 * stopping the read. Items keeps the styles in file order, and items compare by value, with name
 * and id ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Welnevik.Lib.Xml
{
    #region XmlNxBorderTool_StyleItem
    /// <summary>
    /// A style entry. An item without an enabled child is disabled, since a new struct starts with
    /// false.
    /// </summary>
    public struct XmlNxBorderTool_StyleItem
    {
        private string _name;
        private int _code;
        private string _id;
        private bool _enabled;

        public override bool Equals(object obj)
        {
            if ((obj == null) || (this.GetType() != obj.GetType())) return false;

            XmlNxBorderTool_StyleItem o = (XmlNxBorderTool_StyleItem)obj;

            // Unlike the size items, ID is compared here only without regard to case, so iso and
            // ISO match.
            return ((string.Compare(_name, o._name, true, CultureInfo.InvariantCulture) == 0)
                  && (Code == o.Code) && (string.Compare(ID, o.ID, true, CultureInfo.InvariantCulture) == 0) && (Enabled == o.Enabled));
        }

        /// <summary>
        /// Boxes the right operand and uses Equals, so == and != share its rules.
        /// </summary>
        public static bool operator ==(XmlNxBorderTool_StyleItem obj1, XmlNxBorderTool_StyleItem obj2)
        {
            return obj1.Equals(obj2);
        }

        public static bool operator !=(XmlNxBorderTool_StyleItem obj1, XmlNxBorderTool_StyleItem obj2)
        {
            return !obj1.Equals(obj2);
        }

        public override int GetHashCode()
        {
            // Name and ID hash without regard to case, as Equals compares them; a missing (null)
            // text hashes to 0.
            int nameHash = (_name == null) ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(_name);
            int idHash = (ID == null) ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(ID);
            return nameHash ^ Code.GetHashCode() ^ idHash ^ Enabled.GetHashCode();
        }


        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }


        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }


        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
    }
    #endregion


    /// <summary>
    /// Liste der Stile.
    /// </summary>
    public class XmlNxBorderTool_Style
    {
        /// <summary>
        /// One entry per styleitem element, duplicates and incomplete items included.
        /// </summary>
        private List<XmlNxBorderTool_StyleItem> _items = new List<XmlNxBorderTool_StyleItem>();


        public XmlNxBorderTool_Style()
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

                    // Matches styleitem in any case, as ReadXmlElement lowercases names; other
                    // children are skipped.
                    switch (attribute)
                    {
                        case "styleitem":
                            ReadDataItemNode(xnode);
                            break;
                        default:
                            break;
                    }
                }
            }

            // Always true, even when no styleitem was found.
            return ret;
        }


        protected internal bool ReadDataItemNode(XmlNode node)
        {
            bool ret = true;

            if (node != null)
            {
                string attribute = "";
                string value = "";
                // A fresh struct per styleitem, appended to the list only after its children are
                // read.
                XmlNxBorderTool_StyleItem ce;
                ce = new XmlNxBorderTool_StyleItem();

                foreach (XmlNode xnode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(xnode, ref attribute, ref value);

                    // The null check covers children whose first node is an element, for which
                    // ReadXmlElement returns null.
                    if (value != null) value = Environment.ExpandEnvironmentVariables(value);

                    switch (attribute)
                    {
                        case "name":
                            if (!string.IsNullOrEmpty(value))
                            {
                                ce.Name = value;
                            }
                            break;
                        case "code":
                            if (!string.IsNullOrEmpty(value))
                            {
                                // Same hexadecimal reading as for sizes: 0x0F and 0F both give 15,
                                // and a value that does not parse gives 0.
                                try
                                {
                                    value = value.Replace("0x", "");
                                    ce.Code = int.Parse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                                }
                                catch (FormatException)
                                {
                                    ce.Code = 0;
                                }
                                catch (ArgumentNullException)
                                {
                                    ce.Code = 0;
                                }
                                catch (OverflowException)
                                {
                                    ce.Code = 0;
                                }
                            }
                            break;
                        case "id":
                            if (!string.IsNullOrEmpty(value))
                            {
                                // Stored as written; Equals and GetHashCode ignore its case.
                                ce.ID = value;
                            }
                            break;
                        case "enabled":
                            if (!string.IsNullOrEmpty(value))
                            {
                                try
                                {
                                    // bool.Parse accepts true or false in any case, with
                                    // surrounding spaces. Text such as 1 or yes throws
                                    // FormatException, and the style is stored as disabled.
                                    ce.Enabled = bool.Parse(value);
                                }
                                catch (ArgumentNullException)
                                {
                                    ce.Enabled = true;
                                }
                                catch (FormatException)
                                {
                                    ce.Enabled = false;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }

                // Appended once all children are read, keeping file order.
                _items.Add(ce);
            }

            return ret;
        }


        public List<XmlNxBorderTool_StyleItem> Items
        {
            // The live list; changes made by callers affect the loaded styles.
            get { return _items; }
        }


    }


}
