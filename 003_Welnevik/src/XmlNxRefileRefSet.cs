/*
 * Maps the ReferenceSets section: three switches, a list of reference set names to delete, and a
 * RefSetMgr block with a path, parameters and file masks.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welnevik
{
    /// <summary>
    /// With no constructor, the switches default to false and the nested blocks stay null when
    /// their elements are missing.
    /// </summary>
    public class XmlNxRefileRefSet
    {
        [XmlElement("OptimizeCompRefSet")]
        public bool OptimizeCompRefSet;

        [XmlElement("DeleteRefSets")]
        public bool DeleteRefSets;

        [XmlElement("RunRefSetManager")]
        public bool RunRefSetManager;

        [XmlElement("RefSetToDelete")]
        public XmlNxRefileRefSetToDelete RefSetToDelete;

        [XmlElement("RefSetMgr")]
        public XmlNxRefileRefSetMgr RefSetMgr;
    }
    public class XmlNxRefileRefSetMgr
    {
        [XmlElement("path")]
        public string path;

        /// <summary>
        /// parameter and filemask are repeated elements directly inside RefSetMgr, one element per
        /// list entry.
        /// </summary>
        [XmlElement("parameter")]
        public List<string> parameter;

        [XmlElement("filemask")]
        public List<string> filemask;
    }

    public class XmlNxRefileRefSetToDelete
    {
        [XmlElement("RefSet")]
        public List<string> RefSet;
    }
}
