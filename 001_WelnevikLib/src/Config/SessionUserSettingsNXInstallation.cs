/*
 * Holds a named installation path as an XML-serializable pair, with "name" and "path" stored as
 * attributes.
 */
using System;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable]
    public class SessionUserSettingsNXInstallation
    {
        private string _name;
        private string _path;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create instances while reading.
        /// </summary>
        public SessionUserSettingsNXInstallation()
        { }

        public SessionUserSettingsNXInstallation(string name, string path)
        {
            Name = name;
            Path = path;
        }

        [XmlAttribute("name")]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        [XmlAttribute("path")]
        public string Path
        {
            get { return this._path; }
            set { this._path = value; }
        }

        /// <summary>
        /// Renders as "name (path)", for example name "A" and path "p" give "A (p)".
        /// </summary>
        public override string ToString()
        {
            string result = "";
            result = Name + " (" + Path + ")";
            return result;
        }
    }
}
