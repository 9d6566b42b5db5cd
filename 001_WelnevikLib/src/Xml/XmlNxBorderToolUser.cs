/*
 * Holds the per-user choices for NxBorderTool as four strings: version, site, language and
 * tolerance. They are read and written through the XmlBasic base class under the root element
 * NxBorderToolUser. ReadItem takes each text value by name, and WriteXmlConfig emits the same four
 * element names that ReadItem accepts. The properties let the program change the choices between
 * reading and writing.
 */
using System;
using System.Globalization;
using System.Xml;

namespace Welnevik.Lib.Xml
{
    /// <summary>
    /// Konfigurationsdatei mit Benutzervorgaben für NxBorderTool.
    /// </summary>
    public class XmlNxBorderToolUser : XmlBasic
    {
        // Konfigurationsdaten
        private string _version = "1.0";
        /// <summary>
        /// These start empty and stay empty when the file's text for them is empty, because
        /// ReadItem skips empty values.
        /// </summary>
        private string _site = "";
        private string _language = "";
        private string _tolerance = "";


        public XmlNxBorderToolUser(String filename)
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

            this.MainNode = "NxBorderToolUser";

            return ret;
        }


        /// <summary>
        /// Lesen Attribut (On_Read)
        /// </summary>
        /// <param name="node">XmlNode enthält nicht unmittelbar den Wert, sondern weitere Subelemente, falls nicht null.</param>
        protected override bool ReadItem(string name, string value, XmlNode node)
        {
            // True only when the name is known and the value is non-empty. An element with empty
            // text keeps the previous value and returns false.
            bool ret = false;

            if (!string.IsNullOrEmpty(name))
            {
                // Case-sensitive match on lower-case names: site is taken, but Site falls through
                // to the default branch.
                switch (name)
                {
                    case "version":
                        if (!string.IsNullOrEmpty(value))
                        {
                            _version = value;
                            ret = true;
                        }
                        break;
                    case "site":
                        if (!string.IsNullOrEmpty(value))
                        {
                            _site = value;
                            ret = true;
                        }
                        break;
                    case "language":
                        if (!string.IsNullOrEmpty(value))
                        {
                            _language = value;
                            ret = true;
                        }
                        break;
                    case "tolerance":
                        if (!string.IsNullOrEmpty(value))
                        {
                            _tolerance = value;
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

            // Nothing is written when either the document or the parent node is null, yet the
            // method still returns true.
            if (doc != null)
            {
                if(parentNode != null)
                {
                    // ToString with InvariantCulture on a string returns that same string, so each
                    // value goes out unchanged as element text. None of the fields may be null
                    // here; ReadItem never stores null, but the setters can.
                    XmlTools.WriteXmlElement(doc, parentNode, "version", _version.ToString(CultureInfo.InvariantCulture));
                    XmlTools.WriteXmlElement(doc, parentNode, "site", _site.ToString(CultureInfo.InvariantCulture));
                    XmlTools.WriteXmlElement(doc, parentNode, "language", _language.ToString(CultureInfo.InvariantCulture));
                    XmlTools.WriteXmlElement(doc, parentNode, "tolerance", _tolerance.ToString(CultureInfo.InvariantCulture));
                }
            }

            return ret;
        }


        #endregion
        //-------------------------------------------------------------------


        /// <summary>
        /// Versionierung der Datei
        /// </summary>
        public string Version
        {
            // Any value can be set, including an empty string, which WriteXmlElement writes as an
            // element with empty text.
            set { _version = value; }
            get { return _version; }
        }


        /// <summary>
        /// Ausgewählter Standort
        /// </summary>
        public string Site
        {
            set { _site = value; }
            get { return _site; }
        }


        /// <summary>
        /// Ausgewählte Sprache
        /// </summary>
        public string Language
        {
            set { _language = value; }
            get { return _language; }
        }


        /// <summary>
        /// Ausgewählte Toleranz
        /// </summary>
        public string Tolerance
        {
            set { _tolerance = value; }
            get { return _tolerance; }
        }

    }


}
