/*
 * XML shape for an update service: one url link, its messages, and a hint whose link list starts
 * out non-null.
 */
using System;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
	[Serializable]
	public class CommonUpdateService
	{
		[XmlElement("url")]
		public CommonUrlLink Url;

		[XmlElement("messages")]
		public Welnevik.Lib.xml.XmlMessages Messages;

		[XmlElement("hint")]
		public CommonHintLink Hint = new CommonHintLink();
	}
}
