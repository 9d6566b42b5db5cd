/*
 * Collects static helpers for moving single values in and out of XML nodes. Other helpers turn
 * text into numbers, Booleans, enum values and integer lists, with a fallback. The configuration
 * readers call ReadXmlElement on each child node to get a lowercased name and its first text, and
 * XmlNxBorderToolUser writes its settings with WriteXmlElement. The ParseWithDefault overloads
 * catch parse exceptions and return the given default instead, and AddInteger2List builds on the
 * integer overload.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Welnevik.Lib.Xml
{
    /// <summary>
    /// Hilfsfunktionen zur Arbeit mit XML-Objekten
    /// </summary>
    public static class XmlTools
    {
        /// <summary>
        /// Builds an element under parentNode, so name site with value A gives an element site
        /// holding the text A. With a null doc or parent nothing is added, yet true is returned.
        /// </summary>
        public static bool WriteXmlElement(XmlDocument doc, XmlNode parentNode, string name, string value)
        {
            bool ret=true;

            if (doc != null)
            {
                if(parentNode != null)
                {
                    // XmlElement erzeugen
                    XmlElement xelement = doc.CreateElement(name);
                    // XmlElement anfügen
                    XmlNode xnode = parentNode.AppendChild(xelement);
                    // Textwert setzen
                    XmlText xtext = doc.CreateTextNode(value);
                    xnode.AppendChild(xtext);
                }
            }

            return ret;
        }


        public static bool ReadXmlElement(XmlNode node, ref string name, ref string value)
        {
            bool ret=true;

            // value is cleared on every call, but name is set only when node is not null, so a
            // null node leaves the caller's previous name in place.
            value = "";

            if (node != null)
            {
                if (node.ChildNodes.Count >= 1)
                {
                    // Only the first child counts. For text or CDATA it is that text, and for a
                    // child element Value is null. For an element with no children the empty
                    // string set above stays.
                    value = node.ChildNodes[0].Value;
                }
                // Lowercased with the invariant culture so callers can switch on lower-case names.
                // Comment and text nodes report names such as #comment and #text.
                name = node.Name.ToLower(CultureInfo.InvariantCulture);
            }

            return ret;
        }


        // Versuche Wert als Ganzzahl zu lesen. Im Falle eines Fehlers liefere Standardwert zurück.
        public static int ParseWithDefault(string value, int defaultValue)
        {
            int ret=defaultValue;

            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    // Integer style allows surrounding spaces and a sign, so ' -7 ' gives -7.
                    // Inputs like 1.5, abc and 3000000000 give the default.
                    ret = int.Parse(value, CultureInfo.InvariantCulture);
                }
                catch (ArgumentException)
                {
                    ret = defaultValue;
                }
                catch (FormatException)
                {
                    ret = defaultValue;
                }
                catch (OverflowException)
                {
                    ret = defaultValue;
                }
            }

            return ret;
        }

        // Versuche Wert als Wahrheitswert zu lesen. Im Falle eines Fehlers liefere Standardwert zurück.
        public static bool ParseWithDefault(string value, bool defaultValue)
        {
            bool ret=defaultValue;

            if (!string.IsNullOrEmpty(value))
            {
                // bool.Parse already ignores case: true and FALSE parse, while 1 and yes give the
                // default.
                value = value.ToLower(CultureInfo.InvariantCulture);
                try
                {
                    ret = bool.Parse(value);
                }
                catch (ArgumentException)
                {
                    ret = defaultValue;
                }
                catch (FormatException)
                {
                    ret = defaultValue;
                }
                catch (OverflowException)
                {
                    ret = defaultValue;
                }
            }

            return ret;
        }

        // Versuche Wert als Zahl (Kommazahl) zu lesen. Im Falle eines Fehlers liefere Standardwert zurück.
        public static double ParseWithDefault(string value, double defaultValue)
        {
            double ret=defaultValue;

            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    // A dot is the decimal point and a comma is read as a group separator, so 1,5
                    // gives 15; empty or unparsable text gives the default.
                    ret = double.Parse(value, CultureInfo.InvariantCulture);
                }
                catch (ArgumentException)
                {
                    ret = defaultValue;
                }
                catch (FormatException)
                {
                    ret = defaultValue;
                }
                catch (OverflowException)
                {
                    ret = defaultValue;
                }
            }

            return ret;
        }


        // Versuche Wert in Enumerationswert zu wandeln. Im Falle eines Fehlers liefere Standardwert zurück.
        public static object ParseWithDefault(string value, Type enumType, object defaultValue)
        {
            object ret=defaultValue;

            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    // Case-insensitive, and a numeric string is accepted even when no member has
                    // that value, so 99 gives enum value 99. A null or non-enum type ends in
                    // ArgumentException and returns the default. The result is boxed, so callers
                    // cast it.
                    ret = Enum.Parse(enumType, value, true);
                }
                catch (ArgumentNullException)
                {
                    ret = defaultValue;
                }
                catch (ArgumentException)
                {
                    ret = defaultValue;
                }
            }

            return ret;
        }

        // Versuche Wert als Zahl bzw. Zahlenbereich zu lesen und füge diesen der Liste hinzu.
        public static bool AddInteger2List(string value, List<int> list)
        {
            // Returns false only for null or empty input; text that adds nothing still returns
            // true.
            bool ret=true;

            if (!string.IsNullOrEmpty(value))
            {
                // A range such as 3-5 adds 3, 4 and 5. Both ends must be positive and the end must
                // be greater than the start, and values already in the list are skipped. Because
                // the dash marks a range, -3 splits into an empty start and adds nothing.
                if (value.Contains("-"))	// Format für Bereich
                {
                    // Splitting into at most two parts turns 1-2-3 into 1 and 2-3. The second part
                    // fails to parse, so nothing is added.
                    string[] split = value.Split(new char[] { '-' }, 2);
                    if (split.Length == 2)
                    {
                        int istart = ParseWithDefault(split[0], -1);
                        int iend = ParseWithDefault(split[1], -1);
                        if ((istart > 0) && (istart <= int.MaxValue) && (iend > 0) && (iend <= int.MaxValue) && (iend > istart))
                        {
                            for (int i = istart; i <= iend; i++)
                            {
                                if (!list.Contains(i))
                                {
                                    list.Add(i);
                                }
                            }
                        }
                    }
                }
                else // Einzelwert
                {
                    // A single value must be positive: 7 is added once, while 0 or text is
                    // ignored.
                    int i = ParseWithDefault(value, -1);
                    if ((i > 0) && (i <= int.MaxValue))
                    {
                        if (!list.Contains(i))
                        {
                            list.Add(i);
                        }
                    }
                }
            }
            else
            {
                ret = false;
            }

            return ret;
        }

    }
}
