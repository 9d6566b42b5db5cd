/*
 * Reads an NX startup configuration through two override hooks of XmlBasic. InitClass names the
 * root element NxStartup. ReadItem handles one element by its name: a version element sets the
 * Version string, and each actionitem element is turned by ReadActionItem into typed action
 * objects that are appended to ActionItems in document order. Each action object reads its own
 * name and data from the actionitem node. Writing produces only an empty MAIN element under the
 * given parent.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace Welnevik.Lib.Xml
{
    public class XmlNXStartup : XmlBasic
    {
        public XmlNXStartup(string fileName)
            : base(fileName)
        {
        }

        #region "Protected methods"

        /// <summary>
        /// Init all variables for read/save XML Structure in file
        /// </summary>
        /// <returns>init OK</returns>
        protected override bool InitClass()
        {
            // Always succeeds; the root element name is the only setup.
            bool result = true;

            MainNode = "NxStartup";

            return result;
        }

        /// <summary>
        /// read one Item
        /// </summary>
        /// <param name="name">Element name</param>
        /// <param name="value">Element inner text</param>
        /// <param name="node">Element contain (in case of sub elements)</param>
        /// <returns>read successfully</returns>
        protected override bool ReadItem(string name, string value, XmlNode node)
        {
            // Returns false for names other than version and actionitem, for an empty version text
            // and for an actionitem without a node.
            bool result = false;
            if (!string.IsNullOrEmpty(name))
            {
                switch (name)
                {
                    case "version":
                        if (!string.IsNullOrEmpty(value))
                        {
                            // An empty version element keeps the previous value, which starts as
                            // 1.0.
                            _version = value;
                            result = true;
                        }
                        break;
                    case "actionitem":
                        if (node != null)
                        {
                            // Every actionitem element appends to the same list, so several
                            // actionitem elements accumulate; the list is never cleared here.
                            ReadActionItem(node);
                            result = true;
                        }
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// read ActionItem sub tree
        /// </summary>
        /// <param name="node">XmlNode</param>
        /// <returns>read successfully</returns>
        protected internal bool ReadActionItem(XmlNode node)
        {
            // Always returns true, even when the node is null or has no recognised type; an
            // unknown type value such as Print is skipped without any message.
            bool result = true;

            if (node != null)
            {
                string elementName = "";
                string elementValue = "";
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(childNode, ref elementName, ref elementValue);
                    XmlNXStartupActionItem item = null;
                    switch (elementName)
                    {
                        case "type":
                            // The type value is matched case-insensitively, so SetLayer, SETLAYER
                            // and setlayer all create an XmlNXStartupSetLayer. The element name
                            // type must still be lower case, because the outer switch compares
                            // exactly.
                            switch (elementValue.ToLower(CultureInfo.InvariantCulture))
                            {
                                case "setlayer":
                                    item = new XmlNXStartupSetLayer();
                                    // The whole actionitem node is handed over, not the type
                                    // child, so the item finds its name and data siblings wherever
                                    // type appears among them. A second type child in the same
                                    // actionitem adds a second item read from the same node.
                                    item.ReadItemNode(node);
                                    _listActionItems.Add(item);
                                    break;

                                case "opentxt":
                                    item = new XmlNXStartupOpenTxt();
                                    item.ReadItemNode(node);
                                    _listActionItems.Add(item);
                                    break;

                                case "openfile":
                                    item = new XmlNXStartupOpenFile();
                                    item.ReadItemNode(node);
                                    _listActionItems.Add(item);
                                    break;
                            }

                            break;
                    }
                }
            }
            return result;
        }

        protected override bool WriteXmlConfig(XmlDocument doc, XmlNode parentNode)
        {
            bool result = true;
            // Something is written only when doc and parentNode are both non-null; the result is
            // true either way.
            if (doc != null)
            {
                if (parentNode != null)
                {
                    XmlNode node = doc.CreateNode(System.Xml.XmlNodeType.Element, "MAIN", null);
                    parentNode.AppendChild(node);
                }
            }
            return result;
        }
        #endregion

        #region "Public property"

        /// <summary>
        /// Startup action items
        /// </summary>
        public List<XmlNXStartupActionItem> ActionItems
        {
            // Returns the list itself, not a copy, so callers see the parsed items and can change
            // them.
            get { return _listActionItems; }
        }

        /// <summary>
        /// Read version control for own customize
        /// </summary>
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }
        #endregion

        #region "private data"
        private string                      _version            = "1.0";
        /// <summary>
        /// 50 is only the initial capacity; the list grows past it.
        /// </summary>
        private List<XmlNXStartupActionItem> _listActionItems    = new List<XmlNXStartupActionItem>(50);
        #endregion
    }
}
