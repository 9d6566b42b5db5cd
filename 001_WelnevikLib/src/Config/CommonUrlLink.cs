/*
 * XML shape for one link: address and language as attributes, then repeated parameter elements; a
 * missing lang attribute leaves the key as "--".
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
	[Serializable]
	public class CommonUrlLink
	{
		[XmlAttribute("value")]
		public string Url;

		[XmlAttribute("lang")]
		public string LangKey = "--";

		[XmlElement("parameter")]
		public List<CommonUrlLinkParameter> Parameter = new List<CommonUrlLinkParameter>();
	}
}
