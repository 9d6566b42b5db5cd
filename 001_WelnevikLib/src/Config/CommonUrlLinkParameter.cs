/*
 * XML shape for one named link parameter; an element without an id attribute keeps ID at -1.
 */
using System;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
	[Serializable]
	public class CommonUrlLinkParameter
	{
		[XmlAttribute("name")]
		public string Name;

		[XmlAttribute("value")]
		public string Value;

		[XmlAttribute("id")]
		public int ID = -1;
	}
}
