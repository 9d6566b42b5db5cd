/*
 * Reads the main NxBorderTool configuration through the XmlBasic base class. InitClass names the
 * root element, and ReadItem receives each element by name. For the version it stores the text;
 * for each of the six section names it creates a fresh section object that parses the element's
 * children itself. Callers then reach sizes, styles, tolerances, attributes, pattern lookups and
 * languages only through the read-only properties. Sections missing from the file keep the empty
 * objects created with the fields, and the version stays 2.0 unless the file gives one.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Welnevik.Lib.Xml
{
    /// <summary>
    /// Konfigurationsdatei mit Definitionen für NxBorderTool. Diese Daten treffen Aussagen zur allgemeinen Verwendung.
    /// </summary>
    public class XmlNxBorderTool : XmlBasic
    {
        // Konfigurationsdaten
        private string _version = "2.0";
        /// <summary>
        /// Each section starts as an empty object, so the section properties hand out an empty
        /// section instead of null when the file lacks it. ReadItem replaces the object rather than
        /// filling the existing one.
        /// </summary>
        private XmlNxBorderTool_Attributes _attributeItems = new XmlNxBorderTool_Attributes();
        private XmlNxBorderTool_Size _sizeItems = new XmlNxBorderTool_Size();
        private XmlNxBorderTool_Style _styleItems = new XmlNxBorderTool_Style();
        private XmlNxBorderTool_Tolerance _toleranceItems = new XmlNxBorderTool_Tolerance();
        private XmlNxBorderTool_Patterns _patterns = new XmlNxBorderTool_Patterns();
        private XmlNxBorderTool_UsedLanguages _usedLanguages = new XmlNxBorderTool_UsedLanguages();


        public XmlNxBorderTool(String filename)
            : base(filename)
        {
        }


        //-------------------------------------------------------------------
        #region Protected Member


        /// <summary>
        /// Initialisieren (On_New).
        /// </summary>
        protected override bool InitClass()
        {
            bool ret = true;

            // Root element name for this configuration; the user settings class sets
            // NxBorderToolUser here instead.
            this.MainNode = "NxBorderTool";

            return ret;
        }


        /// <summary>
        /// Lesen Attribut (On_Read)
        /// </summary>
        /// <param name="node">XmlNode enthält nicht unmittelbar den Wert, sondern weitere Subelemente, falls nicht null.</param>
        protected override bool ReadItem(string name, string value, XmlNode node)
        {
            // Stays false unless a case below takes the item, so an unknown name, an empty version
            // value or a section without a subnode all report false.
            bool ret = false;

            if (!string.IsNullOrEmpty(name))
            {
                // Names are matched exactly and in lower case: a name passed as sizeitems is
                // handled, while SizeItems falls to the default branch.
                switch (name)
                {
                    case "attributes":
                        if (node != null)
                        {
                            // A new object is created before reading because ReadItemNode appends
                            // to its list. If the attributes section appears twice, only the
                            // entries of the last one remain.
                            _attributeItems = new XmlNxBorderTool_Attributes();
                            _attributeItems.ReadItemNode(node);
                            ret = true;
                        }
                        break;
                    // The version is a plain text value, taken only when non-empty; otherwise the
                    // default 2.0 or an earlier read value stays.
                    case "version":
                        if (!string.IsNullOrEmpty(value))
                        {
                            _version = value;
                            ret = true;
                        }
                        break;
                    case "sizeitems":
                        if (node != null)
                        {
                            _sizeItems = new XmlNxBorderTool_Size();
                            _sizeItems.ReadItemNode(node);
                            ret = true;
                        }
                        break;
                    case "styleitems":
                        if (node != null)
                        {
                            _styleItems = new XmlNxBorderTool_Style();
                            _styleItems.ReadItemNode(node);
                            ret = true;
                        }
                        break;
                    case "toleranceitems":
                        if (node != null)
                        {
                            _toleranceItems = new XmlNxBorderTool_Tolerance();
                            _toleranceItems.ReadItemNode(node);
                            ret = true;
                        }
                        break;
                    case "patterns":
                        if (node != null)
                        {
                            _patterns = new XmlNxBorderTool_Patterns();
                            _patterns.ReadItemNode(node);
                            ret = true;
                        }
                        break;
                    case "usedlanguages":
                        if (node != null)
                        {
                            _usedLanguages = new XmlNxBorderTool_UsedLanguages();
                            _usedLanguages.ReadItemNode(node);
                            ret = true;
                        }
                        break;
                    default:
                        break;
                }
            }

            return ret;
        }


        /// <summary>
        /// Schreibe Inhalt des XML-Objektes in den Dokumentenzweig.
        /// </summary>
        protected override bool WriteXmlConfig(XmlDocument doc, XmlNode parentNode)
        {
            bool ret = true;

            if (doc != null)
            {
                if(parentNode != null)
                {
                    // XmlElement erzeugen
                    XmlNode xnode = doc.CreateNode(XmlNodeType.Element, "MAIN", null);
                    // XmlElement anfügen
                    parentNode.AppendChild(xnode);
                }
            }

            return ret;
        }


        #endregion
        //-------------------------------------------------------------------



        public XmlNxBorderTool_Attributes Attributes
        {
            // Returns the current section object. A reference fetched before a later ReadItem of
            // the same section keeps pointing at the replaced object.
            get { return _attributeItems; }
        }


        public XmlNxBorderTool_Size SizeItems
        {
            get { return _sizeItems; }
        }


        public XmlNxBorderTool_Style StyleItems
        {
            get { return _styleItems; }
        }

        public XmlNxBorderTool_Tolerance ToleranceItems
        {
            get { return _toleranceItems; }
        }

        public XmlNxBorderTool_Patterns Patterns
        {
            get { return _patterns; }
        }

        /// <summary>
        /// Versionierung der Datei
        /// </summary>
        public string Version
        {
            // The setter accepts any string, including null, while ReadItem only ever stores
            // non-empty text.
            set { _version = value; }
            get { return _version; }
        }


        /// <summary>
        /// Liste der verwendeten Sprachen
        /// </summary>
        public List<string> UsedLanguages
        {
            // Hands out the list held by the section object, so changes to it change the
            // configuration in memory.
            get { return _usedLanguages.Items; }
        }


    }


}
