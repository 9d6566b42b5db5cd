/*
 * Describes one target reference set from the rule file: its name, mode entries keyed by an
 * optional substitution, a WaveLinks flag, and the rules whose matches become its members.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welnevik
{
    public class XmlRefSet
    {
        // Attribute
        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Mode")]
        public List<XmlRefSetMode> Mode {get;set;}

        /// <summary>
        /// An entry whose substitution equals the argument, ignoring case, wins. Otherwise the last
        /// entry without a substitution is used, and otherwise None. Example: entries (none:
        /// Create) and (A: Update) give Update for 'a' and Create for 'B'.
        /// </summary>
        public XmlRefSetMode.RefSetMode GetMode(string substitution)
        {
            XmlRefSetMode.RefSetMode tmp = XmlRefSetMode.RefSetMode.None;
            bool found = false;
            foreach (XmlRefSetMode mode in Mode)
            {
                if (String.Compare(mode.Substitution, substitution, true) == 0)
                {
                    tmp = mode.Value;
                    found = true;
                }
                else if(!found && String.IsNullOrEmpty(mode.Substitution))
                {
                    tmp = mode.Value;
                }
            }
            return tmp;
        }

        [XmlElement("WaveLinks")]
        public bool WaveLinks { get; set; }

        // Elements
        [XmlArray("Rules")]
        [XmlArrayItem("Rule")]
        public List<XmlRefSetRule> Rules;

        public XmlRefSet()
        {
            this.Rules = new List<XmlRefSetRule>();
        }
    }
}
