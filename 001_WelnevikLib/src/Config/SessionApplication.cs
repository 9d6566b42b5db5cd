/*
 * Holds what has been gathered about one named application: whether it exists, its paths, feature
 * data, registry values keyed by upper-cased name, and a list of file checks whose results
 * VersionCheckOK combines.
 */
using System;
using System.Collections.Generic;

namespace Welnevik.Lib.Config
{
    [Serializable]
    public class SessionApplication
    {
        public string Name { get; private set; }
        public bool Exist { get; set; }
        public List<Config.SessionApplicationCheckFile> ApplicationChecks { get; set; }
        public FeatureProperties Feature { get; set; }
        public FeatureApp AppSettings { get; set; }
        public string FullFilename { get; set; }
        public string InstallPath { get; set; }
        public Dictionary<string, string> RegValue = new Dictionary<string, string>();

        /// <summary>
        /// The name is required; null or empty throws ArgumentNullException. Exist starts false and
        /// the check list starts empty, so VersionCheckOK is true until a failing check is added.
        /// </summary>
        public SessionApplication(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("SessionApplication Object need a name!");
            }

            this.Name = name;
            this.Exist = false;
            this.ApplicationChecks = new List<Config.SessionApplicationCheckFile>();
        }

        /// <summary>
        /// Names are stored upper-cased, so setting "InstallDir" and then "INSTALLDIR" overwrites a
        /// single entry.
        /// </summary>
        public void SetRegValue(string valueName, string value)
        {
            var valueNameUpper = valueName.ToUpper();

            if (RegValue.ContainsKey(valueNameUpper))
            {
                RegValue[valueNameUpper] = value;
            }
            else
            {
                RegValue.Add(valueNameUpper, value);
            }
        }
        /// <summary>
        /// Looks up the name with the same upper-casing and returns an empty string when it was
        /// never set.
        /// </summary>
        public string GetRegValue(string valueName)
        {
            var ret = "";

            if (RegValue.ContainsKey(valueName.ToUpper()))
            {
                ret = RegValue[valueName.ToUpper()];
            }

            return ret;
        }

        /// <summary>
        /// True only when the list exists and no item has CheckOK false. An empty list gives true
        /// and a null list gives false. Every item is visited, even after a failure.
        /// </summary>
        public bool VersionCheckOK
        {
            get
            {
                var ret = false;

                if (this.ApplicationChecks != null)
                {
                    ret = true;

                    foreach (var item in this.ApplicationChecks)
                    {
                        if (!item.CheckOK) ret = false;
                    }
                }

                return ret;
            }
        }
    }
}
