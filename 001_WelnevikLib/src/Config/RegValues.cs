/*
 * Keeps a set of registry value requests under HKEY_LOCAL_MACHINE, each identified by a tag, and
 * fills in their values by reading both the plain path and its Wow6432Node counterpart. Callers
 * register values with AddRegValue, or find them by name pattern with SearchRegValues, and then
 * call ReadRegValues. ReadRegValues groups the requests by path, so each key is opened once per
 * path variant. Paths are stored with Wow6432Node removed, and the first path variant that yields
 * a value wins. Results are looked up afterwards by tag or by value name.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;

namespace Welnevik.Lib.Config
{
    public class RegValues
    {
        /// <summary>
        /// Requests keyed by tag. A tag can be registered only once, because Dictionary.Add throws
        /// ArgumentException on a duplicate key.
        /// </summary>
        private Dictionary<object, RegValue> regValues = new Dictionary<object, RegValue>();

        public RegValues()
        {

        }

        /// <summary>
        /// Stores the path with Wow6432Node removed and returns the tag under which the request can
        /// later be fetched. When no tag is given, the new RegValue's hash code is used. No value
        /// is read here; ReadRegValues does that.
        /// </summary>
        public object AddRegValue(string regPath, string keyName, object tag = null)
        {
            object ret = null;

            regPath = RemoveWow6432Node(regPath);

            var regvalue = new RegValue(regPath, keyName, tag);

            this.regValues.Add(regvalue.Tag, regvalue);

            ret = regvalue.Tag;

            return ret;
        }
        /// <summary>
        /// Removes only the exact-case segment "\Wow6432Node\", and only when it is not at the very
        /// start. For example, "Software\Wow6432Node\Vendor" becomes "Software\Vendor".
        /// </summary>
        private static string RemoveWow6432Node(string regPath)
        {
            if (regPath.IndexOf("Wow6432Node") > 0)
            {
                regPath = regPath.Replace(Path.DirectorySeparatorChar + "Wow6432Node" + Path.DirectorySeparatorChar, Path.DirectorySeparatorChar.ToString());
            }

            return regPath;
        }
        /// <summary>
        /// Tries the path as given and its Wow6432Node form; the Replace is case-sensitive, so only
        /// "Software\" gets the extra path. A value name is registered and returned once, from the
        /// first path that has it. Open errors are skipped.
        /// </summary>
        public List<object> SearchRegValues(string regPath, string regValueNamePattern)
        {
            var ret = new List<object>();
            var regKey = Registry.LocalMachine;
            var pathArray = new List<string>();

            regPath = RemoveWow6432Node(regPath);
            pathArray.Add(regPath);
            pathArray.Add(regPath.Replace("Software" + Path.DirectorySeparatorChar, "Software" + Path.DirectorySeparatorChar + "Wow6432Node" + Path.DirectorySeparatorChar));

            foreach (var rPath in pathArray)
            {
                try
                {
                    // The key is opened read-only; a missing key gives null and is passed over.
                    var regK = regKey.OpenSubKey(rPath, false);

                    if (regK != null)
                    {
                        var rValues = regK.GetValueNames();

                        foreach (var rValue in rValues)
                        {
                            // The pattern is not anchored, so it can match anywhere in the value
                            // name.
                            var m = System.Text.RegularExpressions.Regex.Match(rValue, regValueNamePattern);

                            if (m.Success && !ret.Exists(tag => string.Compare(this.regValues[tag].KeyName, rValue, true) == 0))
                            {
                                ret.Add(this.AddRegValue(rPath, rValue));
                            }
                        }
                        regK.Close();
                    }
                }
                catch (Exception)
                {

                }
            }

            // Reads every registered request, not just the ones found by this search.
            this.ReadRegValues();

            return ret;
        }

        /// <summary>
        /// Looks up each request whose ValueObj is still null. Once a path yields a non-null value,
        /// FoundPath records that path and later paths skip the request. Calling this method again
        /// therefore retries only the requests that are still missing. Keys that cannot be opened
        /// are skipped.
        /// </summary>
        public void ReadRegValues()
        {
            var groupedRegValues = this.SearchSamePath();
            var regKey = Registry.LocalMachine;

            foreach (var item in groupedRegValues)
            {
                var pathArray = new List<string>();

                pathArray.Add(item.Key);
                // Upper-casing lets the "SOFTWARE\" match ignore the case of the stored path, and
                // registry key names are case-insensitive, so the upper-cased path still opens the
                // same key. When the path has no such segment, both variants name the same key.
                pathArray.Add(item.Key.ToUpperInvariant().Replace("SOFTWARE" + Path.DirectorySeparatorChar, "SOFTWARE" + Path.DirectorySeparatorChar + "WOW6432NODE" + Path.DirectorySeparatorChar));

                foreach (var rPath in pathArray)
                {
                    try
                    {
                        var regK = regKey.OpenSubKey(rPath, false);

                        if (regK != null)
                        {
                            foreach (var regV in item.Value)
                            {
                                if (regV.ValueObj == null)
                                {
                                    regV.ValueObj = regK.GetValue(regV.KeyName);

                                    if (regV.ValueObj != null) regV.FoundPath = rPath;
                                }
                            }
                            regK.Close();
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }
        /// <summary>
        /// Groups requests by exact KeyPath, skipping any with a blank path or name. Paths that
        /// differ only in case form separate groups.
        /// </summary>
        private Dictionary<string, List<RegValue>> SearchSamePath()
        {
            var ret = new Dictionary<string, List<RegValue>>();

            foreach (var item in regValues)
            {
                if (!string.IsNullOrWhiteSpace(item.Value.KeyPath) && !string.IsNullOrWhiteSpace(item.Value.KeyName))
                {
                    if (ret.ContainsKey(item.Value.KeyPath))
                    {
                        ret[item.Value.KeyPath].Add(item.Value);
                    }
                    else
                    {
                        var list = new List<RegValue>();

                        list.Add(item.Value);
                        ret.Add(item.Value.KeyPath, list);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Matches value names ignoring case and can return several requests, for example the same
        /// name registered under two paths. Returns an empty list when nothing matches. A string
        /// argument binds to this overload rather than to the tag overload.
        /// </summary>
        public List<RegValue> GetRegValue(string keyName)
        {
            var ret = new List<RegValue>();

            foreach (var item in regValues)
            {
                if (string.Compare(item.Value.KeyName, keyName, true) == 0)
                {
                    ret.Add(item.Value);
                }
            }

            return ret;
        }
        /// <summary>
        /// Returns null for an unknown tag.
        /// </summary>
        public RegValue GetRegValue(object tag)
        {
            RegValue ret = null;

            if (regValues.ContainsKey(tag))
            {
                ret = regValues[tag];
            }

            return ret;
        }

        /// <summary>
        /// One requested registry value: where to look, what it is called and, after ReadRegValues,
        /// what was read and from which path. ValueObj stays null and FoundPath stays empty until a
        /// read succeeds.
        /// </summary>
        public class RegValue
        {
            private RegValue()
            {
            }
            /// <summary>
            /// A null tag is replaced with this instance's hash code, boxed as an int.
            /// </summary>
            public RegValue(string path, string name, object tag = null)
            {
                this.KeyPath = path;
                this.KeyName = name;

                if (tag != null) this.Tag = tag;
                else this.Tag = this.GetHashCode();
            }

            public string KeyPath { get; private set; }
            public string KeyName { get; private set; }
            public object Tag { get; private set; }
            public object ValueObj = null;
            public string FoundPath = "";
        }
    }
}
