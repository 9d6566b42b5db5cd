/*
 * XML shapes for two profile actions: creating a folder, whose element text is the folder path,
 * and running an application, whose element text is the file name, with path and parameter
 * attributes.
 */
using System;
using System.Xml.Serialization;
using Welnevik.Lib.xml;

namespace Welnevik.Lib.Config
{
	[Serializable]

	public class ActionCreateFolder
	{
		string _value;

		[XmlText]
		public string FullFolderPath
		{
			get { return _value; }
			set { _value = value; }
		}
	}

	[Serializable]
	public class ActionExecuteApplication
	{
		string _value;
		string _path;
		string _parameter;

		/// <summary>
		/// Path and parameter start as empty strings, so a missing attribute reads as "" rather
		/// than null.
		/// </summary>
		public ActionExecuteApplication()
		{
			FullPath = "";
			Parameter = "";
		}

		[XmlText]
		public string Filenamename
		{
			get { return _value; }
			set { _value = value; }
		}

		[XmlAttribute("path")]
		public string FullPath
		{
			get { return _path;}
			set { _path = value; }
		}

		[XmlAttribute("parameter")]
		public string Parameter
		{
			get { return _parameter; }
			set { _parameter = value; }
		}
		
	}
}
