/*
 * Models the action items of an NX startup configuration and reads each one from its actionitem
 * XML node. XmlNXStartupActionItem is the abstract base that holds a name and an ActionItemType.
 * Each concrete class sets its type in its constructor and implements ReadItemNode, which takes
 * the name child and hands the data child to a second reader. The open-file and open-text items
 * collect file names, and for open-file also parameters, keyed by language, with 0000 as the key
 * for the entry without a language. The set-layer item reads a subtype from its data and then
 * builds one of three XmlNXStartupSetLayerSubtype objects, which read the same data node again.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace Welnevik.Lib.Xml
{
    #region "XmlNXStartupActionItem"
    /// <summary>
    /// Base for the startup actions. ItemType has a protected setter, so only subclasses choose it;
    /// a new instance reports Open until a subclass constructor replaces it.
    /// </summary>
    public abstract class XmlNXStartupActionItem
    {
        #region "Properties"
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public ActionItemType ItemType
        {
            get { return _type; }
            protected set { _type = value; }
        }
        #endregion

        /// <summary>
        /// The numbers are fixed explicitly. Open is only the initial value of _type; none of the
        /// subclasses below uses it.
        /// </summary>
        public enum ActionItemType
        {
            SetLayer = 0,
            Open = 1,
            OpenTxt = 2,
            OpenFile = 3
        }
        /// <summary>
        /// Receives the whole actionitem element; the implementations below return true even when
        /// the node is null.
        /// </summary>
        public abstract bool ReadItemNode(XmlNode node);

        #region "Private data"
        private string              _name = "";
        private ActionItemType      _type = ActionItemType.Open;
        #endregion
    }
    #endregion

    #region "XmlStartupOpenFile"
    public class XmlNXStartupOpenFile : XmlNXStartupActionItem
    {
        public XmlNXStartupOpenFile()
        {
            ItemType = ActionItemType.OpenFile;
        }
        /// <summary>
        /// Children are read in order. An empty name element leaves the previous Name. Every data
        /// child is read into the same two dictionaries, so several data children add to FileNames
        /// and Parameters together.
        /// </summary>
        public override bool ReadItemNode(XmlNode node)
        {
            bool result = true;

            if (node != null)
            {
                string elementName = "";
                string elementValue = "";
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(childNode, ref elementName, ref elementValue);
                    switch (elementName)
                    {
                        case "name":
                            if (!string.IsNullOrEmpty(elementValue))
                                Name = elementValue;
                            break;
                        case "data":
                            ReadDataItemNode(childNode);
                            break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Fills FileNames and Parameters from the children of one data element. A plain filename
        /// or parameter goes under key 0000; language_xx and parameter_xx go under the lower-case
        /// suffix. Keys must be unique: Dictionary.Add throws ArgumentException on a repeated key,
        /// for example for two filename elements, and nothing in this method catches it.
        /// </summary>
        protected internal bool ReadDataItemNode(XmlNode node)
        {
            bool result = true;
            if (node != null)
            {
                string elementName = "";
                string elementValue = "";
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(childNode, ref elementName, ref elementValue);
                    // Expansion happens before the empty check, so a value like %TEMP%\start.prt
                    // becomes the full temp path; undefined variables stay in the text unchanged.
                    elementValue = System.Environment.ExpandEnvironmentVariables(elementValue);
                    switch (elementName)
                    {
                        case "filename":
                            if (!string.IsNullOrEmpty(elementValue))
                            {
                                _filenames.Add("0000", elementValue);
                            }
                            break;
                        case "parameter":
                            if (!string.IsNullOrEmpty(elementValue))
                            {
                                _parameters.Add("0000", elementValue);
                            }
                            break;
                        default:
                            // The prefix test ignores case, so Language_DE is accepted, and the
                            // key is then lower-cased: Language_DE becomes language_de, and
                            // Replace leaves de. The switch matches filename and parameter
                            // case-sensitively, so an element named Filename ends up here, fits
                            // neither prefix and is ignored.
                            if (elementName.StartsWith("language_", true, CultureInfo.InvariantCulture))
                            {
                                string lang = elementName.ToLower(CultureInfo.InvariantCulture).Replace("language_", "");
                                if (!string.IsNullOrEmpty(elementValue))
                                {
                                    _filenames.Add(lang, elementValue);
                                }
                            }
                            else if (elementName.StartsWith("parameter_", true, CultureInfo.InvariantCulture))
                            {
                                // Same derivation for parameters: Parameter_EN gives the key en.
                                string lang = elementName.ToLower(CultureInfo.InvariantCulture).Replace("parameter_", "");
                                if (!string.IsNullOrEmpty(elementValue))
                                {
                                    _parameters.Add(lang, elementValue);
                                }
                            }
                            break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// FileNames and Parameters return the dictionaries themselves; ReadItemNode fills them as
        /// a side effect.
        /// </summary>
        public Dictionary<string, string> FileNames
        {
            get { return _filenames; }
        }

        public Dictionary<string, string> Parameters
        {
            get { return _parameters; }
        }

        #region "Private data"
        private Dictionary<string, string> _filenames = new Dictionary<string, string>(10);
        private Dictionary<string, string> _parameters = new Dictionary<string, string>(10);
        #endregion
    }
    #endregion

    #region "XmlStartupOpenTxt"
    public class XmlNXStartupOpenTxt : XmlNXStartupActionItem
    {
        public XmlNXStartupOpenTxt()
        {
            ItemType = ActionItemType.OpenTxt;
        }
        /// <summary>
        /// Same reading scheme as XmlNXStartupOpenFile, but the data reader keeps only file names.
        /// </summary>
        public override bool ReadItemNode(XmlNode node)
        {
            bool result = true;

            if (node != null)
            {
                string elementName = "";
                string elementValue = "";
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(childNode, ref elementName, ref elementValue);
                    switch (elementName)
                    {
                        case "name":
                            if (!string.IsNullOrEmpty(elementValue))
                                Name = elementValue;
                            break;
                        case "data":
                            ReadDataItemNode(childNode);
                            break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Only filename and language_xx children are used; parameter elements are ignored for text
        /// items. As with the open-file item, a repeated key such as a second filename makes
        /// Dictionary.Add throw.
        /// </summary>
        protected internal bool ReadDataItemNode(XmlNode node)
        {
            bool result = true;
            if (node != null)
            {
                string elementName = "";
                string elementValue = "";
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(childNode, ref elementName, ref elementValue);
                    elementValue = System.Environment.ExpandEnvironmentVariables(elementValue);
                    switch (elementName)
                    {
                            case "filename":
                            if (!string.IsNullOrEmpty(elementValue))
                            {
                                _filenames.Add("0000", elementValue);
                            }
                            break;
                        default:
                            if (elementName.StartsWith("language_", true, CultureInfo.InvariantCulture))
                            {
                                // Example: Language_FR becomes the key fr.
                                string lang = elementName.ToLower(CultureInfo.InvariantCulture).Replace("language_", "");
                                if (!string.IsNullOrEmpty(elementValue))
                                {
                                    _filenames.Add(lang, elementValue);
                                }
                            }
                            break;
                    }
                }
            }

            return result;
        }

        public Dictionary<string, string> FileNames
        {
            get { return _filenames; }
        }

        #region "Private data"
        private Dictionary<string, string> _filenames = new Dictionary<string, string>(10);
        #endregion
    }
    #endregion

    #region "XmlNXStartupSetLayer"
    /// <summary>
    /// A set-layer action. Its data child names a subtype, and the matching subtype object then
    /// reads the whole data element again for its own settings.
    /// </summary>
    public class XmlNXStartupSetLayer : XmlNXStartupActionItem
    {
        /// <summary>
        /// Parsed from the subtype element by name or by number, so subtype 3 and subtype Worklayer
        /// select the same reader.
        /// </summary>
        public enum ActionItemSubType
        {
            None = 0,
            Special = 1,
            Language = 2,
            Worklayer = 3
        }

        #region "Public methods"
        public XmlNXStartupSetLayer()
        {
            ItemType = ActionItemType.SetLayer;
        }

        /// <summary>
        /// Hands each data child to ReadSubItemNode. With several data children, the last one
        /// holding a non-empty subtype element decides Data.
        /// </summary>
        public override bool ReadItemNode(XmlNode node)
        {
            bool result = true;
            if (node != null)
            {
                string elementName = "";
                string elementValue = "";
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(childNode, ref elementName, ref elementValue);
                    switch (elementName)
                    {
                        case "name":
                            if (!string.IsNullOrEmpty(elementValue))
                                Name = elementValue;
                            break;
                        case "data":
                            ReadSubItemNode(childNode);
                            break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Only subtype children do anything: every other child hits continue and skips the second
        /// switch. Each non-empty subtype replaces the previous _subData with a new object that
        /// reads the whole data node, including elements that come before the subtype child.
        /// Without any subtype child, SubType keeps its initial Special but Data stays null.
        /// </summary>
        protected internal bool ReadSubItemNode(XmlNode node)
        {
            bool result = true;
            if (node != null)
            {
                string elementName = "";
                string elementValue = "";
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(childNode, ref elementName, ref elementValue);
                    switch (elementName)
                    {
                        case "subtype":
                            if (string.IsNullOrEmpty(elementValue))
                                continue;

                            try
                            {
                                // Enum.Parse is case-sensitive here and also accepts numbers.
                                // Language and 2 both give Language. The text language throws and
                                // falls back to None. An undefined number such as 7 parses without
                                // error, reaches the default case below and leaves Data null.
                                _subType = (ActionItemSubType)Enum.Parse(typeof(ActionItemSubType), elementValue);
                            }
                            catch
                            {
                                _subType = ActionItemSubType.None;
                            }

                            break;
                        default:
                            continue;
                    }
                    switch (_subType)
                    {
                        case ActionItemSubType.Special:
                            _subData = new XmlNXStartupSetLayerSpecial();
                            // The data node is passed, not the subtype child, so the subtype
                            // reader sees sibling elements such as view, hide or language.
                            _subData.ReadItemNode(node);
                            break;

                        case ActionItemSubType.Language:
                            _subData = new XmlNXStartupSetLayerLanguage();
                            _subData.ReadItemNode(node);
                            break;

                        case ActionItemSubType.Worklayer:
                            _subData = new XmlNXStartupSetLayerWorklayer();
                            _subData.ReadItemNode(node);
                            break;

                        default:
                            // None and unknown values discard any subtype object read before.
                            _subData = null;
                            break;
                    }
                }
            }
            return result;
        }
        #endregion

        #region "Properties"
        public ActionItemSubType SubType
        {
            get { return _subType; }
            set { _subType = value; }
        }

        public XmlNXStartupSetLayerSubtype Data
        {
            get { return _subData; }
            set { _subData = value; }
        }

        #endregion

        #region "Private data"
        /// <summary>
        /// Special is only the starting value; SubType still reports it when no subtype element was
        /// read.
        /// </summary>
        private ActionItemSubType               _subType = ActionItemSubType.Special;
        private XmlNXStartupSetLayerSubtype   _subData = null;
        #endregion
    }
    #endregion

    #region "XmlNXStartupSetLayerSpecial"
    /// <summary>
    /// Holds the layers to show and hide and an optional work layer for a set-layer action; these
    /// match the parameters of SetLayerSpecial.Special.
    /// </summary>
    public class XmlNXStartupSetLayerSpecial : XmlNXStartupSetLayerSubtype
    {
        /// <summary>
        /// None means no work layer handling. Default is chosen automatically once a work layer
        /// number parses while the mode is still None.
        /// </summary>
        public enum WorklayerMode
        {
            None = 0,
            Set = 1,
            Default = 2
        }

        #region "Public methods"
        /// <summary>
        /// Elements are handled in document order, and several view or hide elements add to the
        /// same lists. The order of worklayer and worklayermode matters only when the mode text is
        /// invalid: a later invalid worklayermode resets the mode to None.
        /// </summary>
        public override bool ReadItemNode(XmlNode node)
        {
            bool result = true;

            if (node != null)
            {
                string elementName = "";
                string elementValue = "";
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(childNode, ref elementName, ref elementValue);
                    elementValue = System.Environment.ExpandEnvironmentVariables(elementValue);
                    switch (elementName)
                    {
                        case "view":
                            if (!string.IsNullOrEmpty(elementValue))
                                XmlTools.AddInteger2List(elementValue, _view);
                            break;
                        case "hide":
                            if (!string.IsNullOrEmpty(elementValue))
                                XmlTools.AddInteger2List(elementValue, _hide);
                            break;
                        case "worklayer":
                            if (!string.IsNullOrEmpty(elementValue))
                                SetWorklayer(elementValue);
                            break;
                        case "worklayermode":
                            if (!string.IsNullOrEmpty(elementValue))
                                SetWorklayerMode(elementValue);
                            break;
                    }
                }
            }
            return result;
        }
        #endregion

        #region "Protected methods"
        /// <summary>
        /// Only 1 to 256 is stored. Example: 12 stores 12 and, if the mode is still None, sets
        /// Default. 0 or 300 also parse, so the mode still becomes Default, but Worklayer keeps its
        /// old value. abc throws inside Parse and changes nothing. An explicit Set read earlier is
        /// kept.
        /// </summary>
        protected bool SetWorklayer(string value)
        {
            bool result = true;
            if (!string.IsNullOrEmpty(value))
            {
                int wl = -1;
                try
                {
                    wl = int.Parse(value, CultureInfo.InvariantCulture);
                    if (_worklayerMode == WorklayerMode.None)
                    {
                        _worklayerMode = WorklayerMode.Default;
                    }
                }
                catch (Exception)
                {
                    wl = -1;
                }

                if ((wl > 0) && (wl <= 256))
                {
                    _worklayer = wl;
                }
            }
            return result;
        }

        /// <summary>
        /// Case-sensitive parse by name or number: Set or 1 give Set, while set fails and gives
        /// None.
        /// </summary>
        protected bool SetWorklayerMode(string value)
        {
            bool result = true;
            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    _worklayerMode = (WorklayerMode)Enum.Parse(typeof(WorklayerMode), value);
                }
                catch (Exception)
                {
                    _worklayerMode = WorklayerMode.None;
                }
            }
            return result;
        }
        #endregion

        #region "Properties"
        public List<int> View
        {
            get { return _view; }
        }

        public List<int> Hide
        {
            get { return _hide; }
        }

        public int Worklayer
        {
            get { return _worklayer; }
            protected set { _worklayer = value; }
        }

        public WorklayerMode Mode
        {
            get { return _worklayerMode; }
            protected set { _worklayerMode = value; }
        }
        #endregion

        #region "Privat data"
        private List<int>   _view = new List<int>(256);
        private List<int>   _hide = new List<int>(256);

        /// <summary>
        /// 0 means no work layer was read; SetWorklayer never stores 0.
        /// </summary>
        private int         _worklayer = 0;
        private WorklayerMode _worklayerMode = WorklayerMode.None;
        #endregion
    }
    #endregion

    #region "XmlNXStartupSetLayerLanguage"
    public class XmlNXStartupSetLayerLanguage : XmlNXStartupSetLayerSubtype
    {
        #region "Public methods"
        /// <summary>
        /// The worklayer flag becomes true only for the text true in any letter case. Any other
        /// non-empty text, such as yes or 1, sets it to false, and an empty element leaves the
        /// previous value.
        /// </summary>
        public override bool ReadItemNode(XmlNode node)
        {
            bool result = true;

            if (node != null)
            {
                string elementName = "";
                string elementValue = "";
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(childNode, ref elementName, ref elementValue);
                    elementValue = System.Environment.ExpandEnvironmentVariables(elementValue);
                    switch (elementName)
                    {
                        case "language":
                            if (!string.IsNullOrEmpty(elementValue))
                                _language = elementValue;
                            break;
                        case "worklayer":
                            if (string.IsNullOrEmpty(elementValue))
                                continue;
                            if (string.Compare(elementValue, "true", true, CultureInfo.InvariantCulture) == 0)
                            {
                                _setworklayer = true;
                            }
                            else
                            {
                                _setworklayer = false;
                            }
                            break;
                    }
                }
            }
            return result;
        }
        #endregion

        #region "Properties"
        public string Language
        {
            get { return _language; }
            set { _language = value; }
        }
        public bool SetWorklayer
        {
            get { return _setworklayer; }
            set { _setworklayer = value; }
        }
        #endregion

        #region "Privat data"
        private string _language = "";        
        private bool _setworklayer;
        #endregion
    }
    #endregion

    #region "XmlNXStartupSetLayerWorklayer"
    public class XmlNXStartupSetLayerWorklayer : XmlNXStartupSetLayerSubtype
    {
        #region "Public methods"
        /// <summary>
        /// Collects layer numbers from every layer element into one list; XmlTools.AddInteger2List
        /// decides which values from the text end up in Layer.
        /// </summary>
        public override bool ReadItemNode(XmlNode node)
        {
            bool result = true;

            if (node != null)
            {
                string elementName = "";
                string elementValue = "";
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    XmlTools.ReadXmlElement(childNode, ref elementName, ref elementValue);
                    elementValue = System.Environment.ExpandEnvironmentVariables(elementValue);
                    switch (elementName)
                    {
                        case "layer":
                            if (!string.IsNullOrEmpty(elementValue))
                                XmlTools.AddInteger2List(elementValue, _layer);
                            break;
                    }
                }
            }
            return result;
        }
        #endregion

        #region "Properties"
        public List<int> Layer
        {
            get { return _layer; }
        }
        #endregion

        #region "Privat data"
        private List<int>   _layer = new List<int>(256);
        #endregion
    }
    #endregion

    /// <summary>
    /// Common base for the objects stored in XmlNXStartupSetLayer.Data; each subclass reads its
    /// settings from the whole data element.
    /// </summary>
    public abstract class XmlNXStartupSetLayerSubtype
    {
        public abstract bool ReadItemNode(XmlNode node);
    }
}
