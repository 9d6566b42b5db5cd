/*
 * Stores one user settings profile for XML serialization: a code attribute, a data element and the
 * selected features. A profile made without arguments gets a fresh GUID string as its code. Both
 * constructors start with an empty feature list, so Features is null only if it is set that way.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Welnevik.Lib.Config;

namespace Welnevik.Lib.Config
{
    public class SessionUserSettingsProfile
    {
        private string _code;
        private string _data;
        private List<SessionUserSettingsProfileFeature> _selectedFeatures;

        public SessionUserSettingsProfile()
        {
            Code = Guid.NewGuid().ToString();
            Features = new List<SessionUserSettingsProfileFeature>();
        }
        /// <summary>
        /// The code is stored as given, with no format check.
        /// </summary>
        public SessionUserSettingsProfile(string code, string data)
        {
            Code = code;
            Data = data;
            Features = new List<SessionUserSettingsProfileFeature>();
        }

        [XmlAttribute("code")]
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        [XmlElement("data")]
        public string Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// Each list entry is written as its own "feature" element directly under the profile, with
        /// no wrapper element.
        /// </summary>
        [XmlElement("feature")]
        public List<SessionUserSettingsProfileFeature> Features
        {
            get { return _selectedFeatures; }
            set { _selectedFeatures = value; }
        }
    }
}
