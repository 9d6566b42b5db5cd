using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace Welnevik.Lib.Xml
{
	/// <summary>
	/// Description of XmlNxBorderTool_ToleranceItem.
	/// XmlNxBorderTool_ToleranceItem class
	/// </summary>
	public struct XmlNxBorderTool_ToleranceItem
	{
		private String _name;
		private Int32 _code;
		private String _id;

		#region Equality members

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
		/// <returns>
		/// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			//Check for null and compare run-time types.
			if ((obj == null) || this.GetType() != obj.GetType()) {
				return false;
			} else {
				XmlNxBorderTool_ToleranceItem p = (XmlNxBorderTool_ToleranceItem)obj;
				// Name and ID compare case-insensitively under the invariant culture, so "ABC" and
				// "abc" match; GetHashCode must use the same rule or equal items would hash apart.
				return ((string.Compare(_name, p._name, true, CultureInfo.InvariantCulture) == 0) && (_code == p._code) && (string.Compare(_id, p._id, true, CultureInfo.InvariantCulture) == 0));
			}
		}

		/// <summary>
		/// Implements the operator ==.
		/// </summary>
		/// <param name="obj1">The obj1.</param>
		/// <param name="obj2">The obj2.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator ==(XmlNxBorderTool_ToleranceItem obj1, XmlNxBorderTool_ToleranceItem obj2)
		{
			return obj1.Equals(obj2);
		}

		/// <summary>
		/// Implements the operator !=.
		/// </summary>
		/// <param name="obj1">The obj1.</param>
		/// <param name="obj2">The obj2.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator !=(XmlNxBorderTool_ToleranceItem obj1, XmlNxBorderTool_ToleranceItem obj2)
		{
			return !obj1.Equals(obj2);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			// A null name or id hashes to 0, which matches Equals treating two nulls as equal.
			int nameHash = (_name == null) ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(_name);
			int idHash = (_id == null) ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(_id);
			// XOR of the three parts; equal items always give equal hashes, though different items
			// may collide.
			return (nameHash ^ _code.GetHashCode() ^ idHash);
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets or sets the Tolerance name.
		/// </summary>
		public String Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		/// <summary>
		/// Gets or sets the Tolerance code.
		/// </summary>
		public Int32 Code
		{
			get
			{
				return _code;
			}
			set
			{
				_code = value;
			}
		}

		/// <summary>
		/// Gets or sets the tolerance id.
		/// </summary>
		public String ID
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		#endregion
	}

	/// <summary>
	/// Defines the <see cref="XmlNxBorderTool_Tolerance"/> class.
	/// </summary>
	public class XmlNxBorderTool_Tolerance
	{
		private String _default_id;
		private List<XmlNxBorderTool_ToleranceItem> _items;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlNxBorderTool_Tolerance"/> class.
		/// </summary>
		public XmlNxBorderTool_Tolerance()
		{
			_items = new List<XmlNxBorderTool_ToleranceItem>();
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
					XmlTools.ReadXmlElement(child_node, ref xmlName, ref xmlValue);
					// Environment variables are expanded before matching, so a value such as
					// "%TEMP%" is stored already resolved.
					if (!string.IsNullOrEmpty(xmlValue)) xmlValue = System.Environment.ExpandEnvironmentVariables(xmlValue);
					switch (xmlName) {
					case "default_code":
						if (!string.IsNullOrEmpty(xmlValue)) {
							// An empty default_code leaves any earlier default in place; a later
							// non-empty one replaces it.
							_default_id = xmlValue;
						}
						break;
					case "toleranceitem":
						ReadDataItemNode(child_node);
						break;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Reads the data item node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <returns>The result of the function.</returns>
		protected internal bool ReadDataItemNode(System.Xml.XmlNode node)
		{
			bool ret = true;
			if (node != null) {
				string xmlName = "";
				string xmlValue = "";
				// A new item per tolerance node; fields missing from the XML keep their defaults
				// (null strings, code 0).
				XmlNxBorderTool_ToleranceItem item = new XmlNxBorderTool_ToleranceItem();
				System.Xml.XmlNode child_node;
				System.Collections.IEnumerator it = node.ChildNodes.GetEnumerator();
				while (it.MoveNext()) {
					child_node = (System.Xml.XmlNode)it.Current;
					XmlTools.ReadXmlElement(child_node, ref xmlName, ref xmlValue);
					if (!string.IsNullOrEmpty(xmlValue)) xmlValue = System.Environment.ExpandEnvironmentVariables(xmlValue);
					switch (xmlName) {
					case "code":
						if (!string.IsNullOrEmpty(xmlValue)) {
							try {
								//XML file entry like  strtoint64("0x153"); // 0X80070452
								xmlValue = xmlValue.Replace("0x", "");
								// Hex values above 7FFFFFFF, such as 80070452, parse as negative
								// Int32 values, not as an overflow.
								item.Code = Int32.Parse(xmlValue, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture);
							} catch (FormatException) {
								// Any bad code text falls back to 0 instead of dropping the item.
								item.Code = 0;
							} catch (ArgumentNullException) {
								item.Code = 0;
							} catch (OverflowException) {
								item.Code = 0;
							}
						}
						break;
					case "name":
						if (!string.IsNullOrEmpty(xmlValue)) {
							item.Name = xmlValue;
						}
						break;
					case "id":
						if (!string.IsNullOrEmpty(xmlValue)) {
							item.ID = xmlValue;
						}
						break;
					}
				}
				// The item is always added, even when no child matched, so duplicates and empty
				// entries can occur.
				_items.Add(item);
			}
			return ret;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets the items list.
		/// </summary>
		public List<XmlNxBorderTool_ToleranceItem> Items
		{
			get
			{
				return _items;
			}
		}

		/// <summary>
		/// Gets the default item.
		/// </summary>
		public XmlNxBorderTool_ToleranceItem DefaultItem
		{
			get
			{
				XmlNxBorderTool_ToleranceItem item = new XmlNxBorderTool_ToleranceItem();
				bool first = true;
				// The first item is the fallback; a case-insensitive match on the default id
				// overrides it and stops the search.
				foreach (XmlNxBorderTool_ToleranceItem _item in _items) {
					if (first) {
						item = _item;
						first = false;
					}

					if (string.Compare(_item.ID, _default_id, true, CultureInfo.InvariantCulture) == 0) {
						item = _item;
						break;
					}
				}
				// With an empty list this returns a default struct with null name and id and code
				// 0.
				return item;
			}
		}

		#endregion
	}
}
