/*
 * Holds a list of name and value pairs read from an attributes section. XmlNxBorderTool_Attributes
 * walks the child elements, and ReadDataItemNode turns each one named item into an
 * XmlNxBorderTool_Attribute. The pair takes its name and value from the item's own name and value
 * children, with environment variables expanded. Pairs compare and hash without regard to case,
 * and Items gives callers the list in file order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Welnevik.Lib.Xml
{
    #region XmlNxBorderTool_Attribute
    /// <summary>
    /// A name and value pair. A default instance has both fields null, and a pair read from a file
    /// keeps null where the item lacked that child or its text was empty.
    /// </summary>
    public struct XmlNxBorderTool_Attribute
    {
        private string _name;
        private string _value;

        public override bool Equals(object obj)
        {
            if ((obj == null) || (this.GetType() != obj.GetType())) return false;

            XmlNxBorderTool_Attribute o = (XmlNxBorderTool_Attribute)obj;

            // string.Compare treats two nulls as equal, so two items both missing a name match on
            // that part. For example, Width with 10 equals width with 10.
            return ((string.Compare(_name, o._name, true, CultureInfo.InvariantCulture) == 0) && (string.Compare(_value, o._value, true, CultureInfo.InvariantCulture) == 0));
        }

        public static bool operator ==(XmlNxBorderTool_Attribute obj1, XmlNxBorderTool_Attribute obj2)
        {
            // Boxes obj2 and goes through Equals, so == and != follow the same case-insensitive
            // rule.
            return obj1.Equals(obj2);
        }

        public static bool operator !=(XmlNxBorderTool_Attribute obj1, XmlNxBorderTool_Attribute obj2)
        {
            return !obj1.Equals(obj2);
        }

        public override int GetHashCode()
        {
            // Hashes without regard to case, as Equals compares; a null field hashes to 0.
            int nameHash = (_name == null) ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(_name);
            int valueHash = (_value == null) ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(_value);
            return nameHash ^ valueHash;
        }


        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

    }

    #endregion


    /// <summary>
    /// Liste der Attribute.
    /// </summary>
    public class XmlNxBorderTool_Attributes
    {
        private List<XmlNxBorderTool_Attribute> _items = new List<XmlNxBorderTool_Attribute>();


        public XmlNxBorderTool_Attributes()
        {
        }


        public bool ReadItemNode(XmlNode node)
        {
            bool ret = true;

            if (node != null)
            {
                string attribute = "";
                string value = "";

                // Only children named item count, in any letter case, since ReadXmlElement
                // lowercases the name. Comments and text nodes have names like #comment and are
                // skipped.
                foreach (XmlNode xnode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(xnode, ref attribute, ref value);

                    switch (attribute)
                    {
                        case "item":
                            ReadDataItemNode(xnode);
                            break;
                        default:
                            break;
                    }
                }
            }

            // Always true; the result does not say whether any item was found.
            return ret;
        }


        protected internal bool ReadDataItemNode(XmlNode node)
        {
            bool ret = true;

            if (node != null)
            {
                string attribute = "";
                string value = "";
                // A fresh struct for each item element, filled field by field and added to the
                // list only after all children are read.
                XmlNxBorderTool_Attribute ne;
                ne = new XmlNxBorderTool_Attribute();

                foreach (XmlNode xnode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(xnode, ref attribute, ref value);

                    // ReadXmlElement gives null when the child's first node is an element, so the
                    // check keeps ExpandEnvironmentVariables from being called on null. A value
                    // such as %TEMP%\x becomes the expanded path, and unknown variables stay as
                    // written.
                    if (value != null) value = Environment.ExpandEnvironmentVariables(value);

                    switch (attribute)
                    {
                        case "name":
                            // An empty value leaves the field null rather than storing an empty
                            // string; a later name child in the same item overwrites an earlier
                            // one.
                            if (!string.IsNullOrEmpty(value))
                            {
                                ne.Name = value;
                            }
                            break;
                        case "value":
                            if (!string.IsNullOrEmpty(value))
                            {
                                ne.Value = value;
                            }
                            break;
                        default:
                            break;
                    }
                }

                // Added even when name or value is missing, and duplicates are kept, so the list
                // has one entry per item element.
                _items.Add(ne);
            }

            return ret;
        }


        public List<XmlNxBorderTool_Attribute> Items
        {
            // The live list, not a copy; callers that change it change the loaded data.
            get { return _items; }
        }


    }


}
