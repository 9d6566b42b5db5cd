/*
 * Describes an application feature as read from XML: its name and title, how it is launched,
 * reminder and check settings, registry and image data, and any number of start entries. Lists
 * marked XmlElement appear as repeated sibling elements with no wrapping element. The collections
 * and the registry and image objects start out non-null, so an absent element yields an empty
 * value, while Exe and Check stay null when their element is missing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
	[Serializable]
	public class FeatureApp
	{
		[XmlAttribute("name", DataType = "string")]
		public string Name;

		[XmlAttribute("title", DataType = "string")]
		public string Title;

		[XmlElement("exe")]
		public FeatureAppExe Exe;

		[XmlAttribute("reminder", DataType = "boolean")]
		public bool Reminder;

		[XmlAttribute("use")]
		public string Use;

		[XmlElement("check")]
		public FeatureAppCheck Check;

		[XmlElement("registry")]
		public FeatureAppRegList Registry = new FeatureAppRegList();

		[XmlElement("images")]
		public FeatureAppImages Images = new FeatureAppImages();

		[XmlElement("start")]
		public List<FeatureAppStart> Start = new List<FeatureAppStart>();
	}

	[Serializable]
	public class FeatureAppCheck
	{
		/// <summary>
		/// Unlike FeatureApp.Reminder, which defaults to false, a check without a reminder
		/// attribute keeps reminding.
		/// </summary>
		[XmlAttribute("reminder")]
		public bool Reminder = true;

		[XmlElement("file")]
		public List<FeatureAppCheckFile> Files = new List<FeatureAppCheckFile>();

		[XmlElement("updateservice")]
		public List<FeatureAppCheckUpdateService> UpdateService = new List<FeatureAppCheckUpdateService>();
	}

	[Serializable]
	public class FeatureAppCheckUpdateService
	{
		[XmlAttribute("appname", DataType = "string")]
		public string AppName;
	}
}
