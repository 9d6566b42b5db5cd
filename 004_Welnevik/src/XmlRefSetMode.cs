/*
 * One mode entry: the enum value as element text, optionally tied to a substitution attribute.
 */
using System.Xml.Serialization;

namespace Welnevik
{
    public class XmlRefSetMode
    {
        public enum RefSetMode
        {
            None, Create, Always, Update
        }

        [XmlAttribute("substitution")]
		public string Substitution;

        [XmlText()]
        public RefSetMode Value;

	}
}
