using System;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    /// <summary>
    /// Serialized list of department IDs and a "use" attribute switch.
    /// </summary>
    [Serializable]
    public class CommonSelectedList
    {
        /// <summary> If true, common profile is use for filtering software </summary>
        private bool use;

        [XmlAttribute("use")]
        public bool Use
        {
            get { return use; }
            set { use = value; }
        }

        /// <summary>
        /// List of DepartmentIDs
        /// </summary>
        [XmlElement("item")]
        public System.Collections.Generic.List<string> Items = new System.Collections.Generic.List<string>();

    }
}
