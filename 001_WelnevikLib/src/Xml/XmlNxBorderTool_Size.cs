/*
 * Reads the list of format sizes from a sizeitems section. XmlNxBorderTool_Size walks the
 * children, and ReadDataItemNode turns each sizeitem element into one XmlNxBorderTool_SizeItem
 * built from its name, code, id, sizex, sizey, originx, originy and attribute children. Text
 * values have environment variables expanded. The code is read as hexadecimal and the four
 * measures as invariant-culture decimals, and values that fail to parse become 0. The items are
 * kept in file order in a list that callers reach through Items, and items compare by value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Welnevik.Lib.Xml
{
    #region XmlNxBorderTool_SizeItem
    /// <summary>
    /// A plain value type. Fields not given in the file stay at their defaults, null for the texts
    /// and 0 for the numbers, so a missing measure and a measure of zero look the same.
    /// </summary>
    public struct XmlNxBorderTool_SizeItem
    {
        private string _name;
        private int _code;
        private string _id;
        private double _sizeX;
        private double _sizeY;
        private double _originX;
        private double _originY;
        private string _attribute;

        public override bool Equals(object obj)
        {
            // Returns false for null or any other type, so an item never equals a boxed value of
            // another struct.
            if ((obj == null) || (this.GetType() != obj.GetType())) return false;

            XmlNxBorderTool_SizeItem o = (XmlNxBorderTool_SizeItem)obj;

            // Names are compared without regard to case; ID is required to match exactly and also
            // case-insensitively, so in effect it must match exactly. Code and the sizes must be
            // equal.
            return ( (string.Compare(Name, o.Name, true, CultureInfo.InvariantCulture) == 0)
                  && (Code == o.Code) && (ID == o.ID) && (string.Compare(ID, o.ID, true, CultureInfo.InvariantCulture) == 0)
                  && (SizeX == o.SizeX) && (SizeY == o.SizeY) && (OriginX == o.OriginX) && (OriginY == o.OriginY)
                  && (string.Compare(Attribute, o.Attribute, true, CultureInfo.InvariantCulture) == 0));
        }

        /// <summary>
        /// Boxes the right operand and defers to Equals, so == and != follow the same rules as
        /// Equals.
        /// </summary>
        public static bool operator ==(XmlNxBorderTool_SizeItem obj1, XmlNxBorderTool_SizeItem obj2)
        {
            return obj1.Equals(obj2);
        }

        public static bool operator !=(XmlNxBorderTool_SizeItem obj1, XmlNxBorderTool_SizeItem obj2)
        {
            return !obj1.Equals(obj2);
        }

        public override int GetHashCode()
        {
            // Name and attribute hash without regard to case, as Equals compares them; a missing
            // (null) text hashes to 0.
            int nameHash = (Name == null) ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(Name);
            // ID hashes with the default case-sensitive string hash, in line with the exact ID
            // match in Equals.
            int idHash = (ID == null) ? 0 : ID.GetHashCode();
            int attributeHash = (Attribute == null) ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(Attribute);
            return nameHash ^ Code.GetHashCode() ^ idHash ^ SizeX.GetHashCode() ^ SizeY.GetHashCode() ^ OriginX.GetHashCode()
                 ^ OriginY.GetHashCode() ^ attributeHash;
        }


        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        /// <summary>
        /// Written in hexadecimal in the file and held here as a plain int; 0 also stands for a
        /// code that failed to parse.
        /// </summary>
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


        public double SizeX
        {
            get { return _sizeX; }
            set { _sizeX = value; }
        }


        public double SizeY
        {
            get { return _sizeY; }
            set { _sizeY = value; }
        }


        public double OriginX
        {
            get { return _originX; }
            set { _originX = value; }
        }


        public double OriginY
        {
            get { return _originY; }
            set { _originY = value; }
        }


        public string Attribute
        {
            get { return _attribute; }
            set { _attribute = value; }
        }
    }
    #endregion


    /// <summary>
    /// Liste der Formatgrößen.
    /// </summary>
    public class XmlNxBorderTool_Size
    {
        /// <summary>
        /// Filled only by ReadDataItemNode; each sizeitem element adds one entry, even a repeated
        /// or incomplete one.
        /// </summary>
        private List<XmlNxBorderTool_SizeItem> _items = new List<XmlNxBorderTool_SizeItem>();


        public XmlNxBorderTool_Size()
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

                    // Names arrive lowercased from ReadXmlElement, so SizeItem and sizeitem both
                    // match; all other children, comments included, are ignored.
                    switch (attribute)
                    {
                        case "sizeitem":
                            ReadDataItemNode(xnode);
                            break;
                        default:
                            break;
                    }
                }
            }

            // Always returns true, whatever the node held.
            return ret;
        }


        protected internal bool ReadDataItemNode(XmlNode node)
        {
            bool ret = true;

            if (node != null)
            {
                string attribute = "";
                string value = "";

                // A new struct for each sizeitem, so fields from one item never carry into the
                // next.
                XmlNxBorderTool_SizeItem ne;
                ne = new XmlNxBorderTool_SizeItem();

                foreach (XmlNode xnode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(xnode, ref attribute, ref value);

                    // A child whose first node is an element yields a null value. The check skips
                    // expansion then, and the IsNullOrEmpty tests below skip the field.
                    if (value != null) value = Environment.ExpandEnvironmentVariables(value);

                    switch (attribute)
                    {
                        case "name":
                            if (!string.IsNullOrEmpty(value))
                            {
                                ne.Name = value;
                            }
                            break;
                        case "code":
                            if (!string.IsNullOrEmpty(value))
                            {
                                // The hexadecimal style does not accept a 0x prefix, hence the
                                // Replace beforehand. Examples: 0x1A gives 26, plain 10 gives 16
                                // and FFFFFFFF gives -1. An upper-case 0X prefix or nine hex
                                // digits fail to parse and leave 0.
                                try
                                {
                                    value = value.Replace("0x", "");
                                    ne.Code = int.Parse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                                }
                                catch (FormatException)
                                {
                                    // A failed parse stores 0 instead of stopping the read, so one
                                    // bad value does not drop the item.
                                    ne.Code = 0;
                                }
                                catch (ArgumentException)
                                {
                                    ne.Code = 0;
                                }
                                catch (OverflowException)
                                {
                                    ne.Code = 0;
                                }
                            }
                            break;
                        case "id":
                            if (!string.IsNullOrEmpty(value))
                            {
                                // Stored as written; its case matters in Equals and GetHashCode.
                                ne.ID = value;
                            }
                            break;
                        case "sizex":
                            if (!string.IsNullOrEmpty(value))
                            {
                                try
                                {
                                    // Invariant culture uses a dot as decimal point, so 420.5
                                    // reads as 420.5. In 420,5 the comma is taken as a group
                                    // separator, giving 4205, and text like abc leaves 0.
                                    ne.SizeX = double.Parse(value, CultureInfo.InvariantCulture);
                                }
                                catch (FormatException)
                                {
                                    ne.SizeX = 0;
                                }
                                catch (ArgumentException)
                                {
                                    ne.SizeX = 0;
                                }
                                catch (OverflowException)
                                {
                                    ne.SizeX = 0;
                                }
                            }
                            break;
                        case "sizey":
                            if (!string.IsNullOrEmpty(value))
                            {
                                try
                                {
                                    // Read the same way as sizex; a negative or zero value is
                                    // stored as given, since no range is checked.
                                    ne.SizeY = double.Parse(value, CultureInfo.InvariantCulture);
                                }
                                catch (FormatException)
                                {
                                    ne.SizeY = 0;
                                }
                                catch (ArgumentException)
                                {
                                    ne.SizeY = 0;
                                }
                                catch (OverflowException)
                                {
                                    ne.SizeY = 0;
                                }
                            }
                            break;
                        case "originx":
                            if (!string.IsNullOrEmpty(value))
                            {
                                try
                                {
                                    // Origins follow the same parse and fallback rules as the
                                    // sizes, and a leading sign is allowed, so -10 reads as -10.
                                    ne.OriginX = double.Parse(value, CultureInfo.InvariantCulture);
                                }
                                catch (FormatException)
                                {
                                    ne.OriginX = 0;
                                }
                                catch (ArgumentException)
                                {
                                    ne.OriginX = 0;
                                }
                                catch (OverflowException)
                                {
                                    ne.OriginX = 0;
                                }
                            }
                            break;
                        case "originy":
                            if (!string.IsNullOrEmpty(value))
                            {
                                try
                                {
                                    ne.OriginY = double.Parse(value, CultureInfo.InvariantCulture);
                                }
                                catch (FormatException)
                                {
                                    ne.OriginY = 0;
                                }
                                catch (ArgumentException)
                                {
                                    ne.OriginY = 0;
                                }
                                catch (OverflowException)
                                {
                                    ne.OriginY = 0;
                                }
                            }
                            break;
                        case "attribute":
                            if (!string.IsNullOrEmpty(value))
                            {
                                // Kept as text; only its case is ignored when items are compared.
                                ne.Attribute = value;
                            }
                            break;
                        default:
                            break;
                    }
                }

                // The item is appended after all its children are read, in the order of the
                // sizeitem elements.
                _items.Add(ne);
            }

            return ret;
        }


        public List<XmlNxBorderTool_SizeItem> Items
        {
            // The live list, not a copy; callers that sort or edit it change the loaded sizes.
            get { return _items; }
        }


    }


}
