/*
 * Holds one required feature code taken from an XML element's text, compared and hashed without
 * regard to case.
 */
using System;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable()]
    public class RequiredFeature
    {
        [XmlText(DataType = "string")]
        public string Code;

        /// <summary>
        /// Starts with an empty code rather than null; XmlSerializer also creates instances through
        /// this constructor.
        /// </summary>
        public RequiredFeature()
        {
            Code = "";
        }

        public RequiredFeature(string code)
        {
            Code = code;
        }

        public override string ToString()
        {
            return Code;
        }

        /// <summary>
        /// Codes differing only in case are equal, so "abc" equals "ABC"; two null codes are equal
        /// too, and an object that is not a RequiredFeature never is.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;
            RequiredFeature other = obj as RequiredFeature;
            if (other != null)
            {
                if (obj == this)
                    result = true;
                else
                {
                    result = true;
                    if (String.Compare(this.Code, other.Code, true) != 0)
                        result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Hashes the code without regard to case, as Equals compares it.
        /// </summary>
        public override int GetHashCode()
        {
            return (Code == null) ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(Code);
        }
    }
}
