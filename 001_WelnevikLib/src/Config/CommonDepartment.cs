/*
 * Holds one department entry that is read from and written to XML, with name, id, translation id
 * and image as elements and a code as an attribute. A new instance gets a random GUID as its code.
 * The Code setter keeps that code unless a non-empty value replaces it, so a department read from
 * XML without a code attribute still has one. Equality compares the code and the text fields
 * without regard to case.
 */
using System;
using System.ServiceProcess;
using System.Xml.Serialization;

/// @ingroup WelnevikConfigLib

namespace Welnevik.Lib.Config
{
    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// configuration  -  class CommonDepartment
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////
    [Serializable]
    public class CommonDepartment
    {
        // ##########################################################
        // predefinition
        // ##########################################################
        private string _code;  // max length 16
        [XmlElement("name")]
        public string Name;
        [XmlElement("id")]
        public string Id;
        [XmlElement("translationid")]
        public string TranslationId;
        [XmlElement("image")]
        public string Image;

        public CommonDepartment()
        {
            // XmlSerializer runs this constructor before it reads attributes, so the GUID remains
            // only when the XML has no code attribute.
            _code = Guid.NewGuid().ToString();
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", Name, Id);
        }

        [XmlAttribute("code")]
        public string Code
        {
            get { return _code; }
            set {
                // Null or empty never clears the code: the setter keeps the current value, or
                // creates a GUID if none is set yet.
                if (!string.IsNullOrEmpty(value))
                    _code = value;
                else
                if (string.IsNullOrEmpty(_code))
                    _code = Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Vergleicht die Objekte und gibt true zurück wenn alle Parameter gleich sind
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            bool rv = false;
            CommonDepartment comDep2 = obj as CommonDepartment;

            if (comDep2 != null)
            {
                if (obj == this)
                    rv = true;
                else
                {
                    rv = true;
                    // Code, Name, Id and TranslationId are compared case-insensitively, so "A1"
                    // equals "a1"; Image is not compared. String.Compare treats two nulls as equal
                    // and null as differing from any string.
                    if (String.Compare(this._code, comDep2._code, true) != 0)
                        rv = false;
                    else
                    if (String.Compare(this.Name, comDep2.Name, true) != 0)
                        rv = false;
                    else
                    if (String.Compare(this.Id, comDep2.Id, true) != 0)
                        rv = false;
                    else
                    if (String.Compare(this.TranslationId, comDep2.TranslationId, true) != 0)
                        rv = false;
                }
            }
            return rv;
        }
    }
}
