using System;
using System.Xml;

namespace Welnevik.Lib.Xml
{
    /// <summary>
    /// Base of the XML configuration files: the constructor initialises the subclass (InitClass,
    /// which names the root element) and reads the file, handing each child element of the root
    /// to ReadItem. Save writes the root element and lets the subclass fill it (WriteXmlConfig).
    /// </summary>
    public abstract class XmlBasic
    {
        private string _fileName;
        private string _mainNode = "";

        protected XmlBasic(string fileName)
        {
            _fileName = fileName;

            if (InitClass())
                Read();
        }

        /// <summary>
        /// Initialisieren (On_New): sets MainNode.
        /// </summary>
        protected abstract bool InitClass();

        /// <summary>
        /// Lesen Attribut (On_Read): name lower-cased, value the element's first text.
        /// </summary>
        protected abstract bool ReadItem(string name, string value, XmlNode node);

        /// <summary>
        /// Schreibe Inhalt des XML-Objektes in den Dokumentenzweig (the root element).
        /// </summary>
        protected abstract bool WriteXmlConfig(XmlDocument doc, XmlNode parentNode);

        /// <summary>
        /// Name of the root element.
        /// </summary>
        protected string MainNode
        {
            get { return _mainNode; }
            set { _mainNode = value; }
        }

        /// <summary>
        /// A missing or broken file leaves the defaults; a root element of another name is not
        /// read.
        /// </summary>
        private bool Read()
        {
            bool ret = false;

            if (System.IO.File.Exists(_fileName))
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.Load(_fileName);
                }
                catch (XmlException ex)
                {
                    _log.WarnFormat("XML file wrong: {0} (Exception: {1})", _fileName, ex.Message);
                    return false;
                }

                XmlElement root = doc.DocumentElement;
                if (root != null && string.Compare(root.Name, _mainNode, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    string name = "";
                    string value = "";
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        if (node.NodeType == XmlNodeType.Element)
                        {
                            XmlTools.ReadXmlElement(node, ref name, ref value);
                            ReadItem(name, value, node);
                        }
                    }
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Writes the file read by the constructor.
        /// </summary>
        public bool Save()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlNode root = doc.AppendChild(doc.CreateElement(_mainNode));

            bool ret = WriteXmlConfig(doc, root);
            if (ret)
                doc.Save(_fileName);

            return ret;
        }

        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
