/*
 * XML shape for a hint: a default language key plus any number of repeated url links.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
	[Serializable]
	public class CommonHintLink
	{
		[XmlAttribute("default")]
		public string DefaultLangKey;

		[XmlElement("url")]
		public List<CommonUrlLink> Url = new List<CommonUrlLink>();
	}
}
