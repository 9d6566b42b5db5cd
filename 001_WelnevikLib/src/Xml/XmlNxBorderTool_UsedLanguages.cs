using System;
using System.Collections.Generic;
using System.Xml;

namespace Welnevik.Lib.Xml
{
	/// <summary>
	/// Defines the <see cref="XmlNxBorderTool_UsedLanguages"/> class.
	/// </summary>
	public class XmlNxBorderTool_UsedLanguages
	{
		private List<string> _items;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlNxBorderTool_UsedLanguages"/> class.
		/// </summary>
		public XmlNxBorderTool_UsedLanguages()
		{
			_items = new List<string>();
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Reads the item node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <returns>The result of the function.</returns>
		public bool ReadItemNode(System.Xml.XmlNode node)
		{
			bool ret = true;
			if (node != null) {
				string xmlName = "";
				string xmlValue = "";
				System.Xml.XmlNode child_node;
				System.Collections.IEnumerator it = node.ChildNodes.GetEnumerator();
				while (it.MoveNext()) {
					child_node = (System.Xml.XmlNode)it.Current;
					// Unlike the tolerance reader, values here are not expanded for environment
					// variables.
					XmlTools.ReadXmlElement(child_node, ref xmlName, ref xmlValue);
					switch (xmlName) {
					case "languages":
						// Languages are stored lowercase under the invariant culture so
						// comparisons do not depend on the machine locale; duplicates are kept. An
						// element without a text value (null) is skipped.
						if (xmlValue != null) _items.Add(xmlValue.ToLower(System.Globalization.CultureInfo.InvariantCulture));
						break;
					}
				}
			}
			return ret;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets the items list.
		/// </summary>
		public List<string> Items
		{
			get
			{
				return _items;
			}
		}

		#endregion
	}
}
