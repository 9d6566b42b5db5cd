/*
 * Keeps the environment variables of one session profile as an ordered history of assignments plus
 * the current value for each lowercased name. Each SetEnvironment call appends a history entry and
 * resolves it into the current set. Resolving expands %name% references against current values and
 * @@member.path@@ references against the config object by reflection, and it lets allowed user or
 * settings-file overrides replace the value. Clear reseeds the set from the OS environment,
 * SetUserItems layers user values on top, and SetToCurrentprocess copies the result into this
 * process. The order of SetEnvironment calls matters, because each value is expanded against what
 * earlier calls left.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Text;
using Welnevik.Lib.Config;

namespace Welnevik.Lib.Config
{
    [Serializable]
    public class SessionProfileEnvironment
    {
        private WelnevikConfig _config;

        /// <summary>
        /// A null config falls back to the shared instance from WelnevikConfig.GetInstanceInternal.
        /// </summary>
        internal SessionProfileEnvironment(WelnevikConfig config)
        {
            if (config == null)
                _config = WelnevikConfig.GetInstanceInternal();
            else
                _config = config;
        }

        public SessionProfileEnvironment()
        {
            _config = WelnevikConfig.GetInstanceInternal();
        }

        /// <summary>
        /// Current values keyed by lowercased name; each item keeps the original-case name and the
        /// history entry that set it last.
        /// </summary>
        private SortedDictionary<string, SessionEnvironmentCurrentItem> _currentEnvironmentItems = new SortedDictionary<string, SessionEnvironmentCurrentItem>();
        /// <summary>
        /// Every assignment in call order, keyed by position 0, 1, 2…, where each key equals the
        /// history count at insertion time.
        /// </summary>
        private SortedDictionary<int, SessionEnvironmentHistoryItem> _environmentItems = new SortedDictionary<int, SessionEnvironmentHistoryItem>();

        /// <summary>
        /// After clearing, the OS variables are added again first, labelled "OS", so later
        /// assignments can refer to them.
        /// </summary>
        internal void Clear()
        {
            _environmentItems.Clear();
            _currentEnvironmentItems.Clear();
            foreach (var item in _config.Session.Environments.OsEnvironmentItems)
            {
                SetEnvironment(new FeaturePropEnv(item.Key, null, null, null, null, null, item.Value, false), "OS");
            }            
        }

        /// <summary>
        /// Setting a process variable to an empty string removes it, so this first empties the
        /// process environment and then installs exactly the current items. Any variable outside
        /// the current set is gone from this process afterwards.
        /// </summary>
        public void SetToCurrentprocess()
        {
            //remove all--> Clear it!
            foreach (System.Collections.DictionaryEntry env in System.Environment.GetEnvironmentVariables())
                System.Environment.SetEnvironmentVariable(env.Key as string, "", EnvironmentVariableTarget.Process);

            foreach (var item in _currentEnvironmentItems)
            {
                var sessitem = item.Value;
                if (sessitem != null)
                    System.Environment.SetEnvironmentVariable(sessitem.Key, sessitem.Value, EnvironmentVariableTarget.Process);
            }
        }

        /// <summary>
        /// A user value is applied when the name is not set yet, or when the last assignment of
        /// that name allows change; otherwise the profile value stays. The applied value still
        /// passes through SolveHistoryItem and its override rules.
        /// </summary>
        internal void SetUserItems()
        {
            foreach (var item in _config.Session.Environments.UserEnvironmentItems)
            {
                if (_currentEnvironmentItems.ContainsKey(item.Key))
                {
                    SessionEnvironmentCurrentItem sessitem = _currentEnvironmentItems[item.Key];
                    if (sessitem.LastHistoryItem.Property.ChangeAllowed)
                        SetEnvironment(new FeaturePropEnv(item.Key, null, null, null, null, null, item.Value.Value, false), "USER");
                }
                else
                    SetEnvironment(new FeaturePropEnv(item.Key, null, null, null, null, null, item.Value.Value, false), "USER");
            }
        }

        /// <summary>
        /// Skips an entry that has no name or value, or whose property reports it is not needed for
        /// this session. With ChangeAllowed, an active user item that does not ask for the default
        /// replaces the value. A settings-file item is used only when there is no active user item,
        /// and it is consulted only when the session location code matches the fixed code below,
        /// ignoring case. An active user item with Usedefault set keeps the profile value and also
        /// blocks the settings-file value. Override values are expanded like any other.
        /// </summary>
        private void SolveHistoryItem(SessionEnvironmentHistoryItem _env)
        {
            if (_env != null && _env.Property.Name !=null && _env.Property.Value !=null && _env.Property.PropertyNeeded(_config.Session))
            {               
                string key   = _env.Property.Name.ToLower();
                string value = ExpandString(_env.Property.Value);

                if (_env.Property.ChangeAllowed)
                {
                    string envValSettingsfile = null;
                    string envValuser = null;
                    if (String.Compare(_config.Session.Location.Code, "e1fa823e-5b35-402b-b88b-4e7ba3a1252e", true) == 0)
                    {
                        if (_config.Session.Environments.SettingsfileEnvironmentItems.ContainsKey(key))
                        {
                            if (_config.Session.Environments.SettingsfileEnvironmentItems[key].Active)
                                envValSettingsfile = _config.Session.Environments.SettingsfileEnvironmentItems[key].Value;
                        }
                    }

                    if (_config.Session.Environments.UserEnvironmentItems.ContainsKey(key))
                    {
                        if (_config.Session.Environments.UserEnvironmentItems[key].Active)
                            envValuser = _config.Session.Environments.UserEnvironmentItems[key].Value;
                    }

                    _env.ReplacedByUser = false;
                    _env.ReplacedBySettingsfile = false;
                    if (envValuser != null)
                    {
                        if ( !_config.Session.Environments.UserEnvironmentItems[key].Usedefault)
                        {
                            _env.ReplacedByUser = true;
                            value = ExpandString(envValuser);
                        }
                    }
                    else if (envValSettingsfile != null)
                    {
                        _env.ReplacedBySettingsfile = true;
                        value = ExpandString(envValSettingsfile);
                    }
                }

                // Short-path conversion runs after any override, so it also applies to user and
                // settings-file values.
                if (_env.Property.Try2Conv2ShortPath)
                {
                    value = FileSystemTools.GetShortPath(value);
                }

                // An existing name gets the new value and history link; a new name is added.
                if (_currentEnvironmentItems.ContainsKey(key))
                {
                    _currentEnvironmentItems[key].SetNewValue(value, _env);
                }
                else
                    _currentEnvironmentItems.Add(key, new SessionEnvironmentCurrentItem(_env.Property.Name, value, _env));
            }
        }

        public string ExpandString(string value)
        {
            string str = value;
            str = ReplaceEnvironments(str);
            str = ReplaceParameters(str);
            return str;
        }

        /// <summary>
        /// A lookup that throws leaves its placeholder in the text, while a path that reaches null
        /// replaces it with an empty string.
        /// </summary>
        private string ReplaceParameters(string value)
        {
            string subStr = value;
            List<string> replaceKeys = FindSpecialKeys(subStr, "@@");
            foreach( string replaceKey in replaceKeys)
            {
                try
                {
                    string replaceValue = GetPropertieValue(replaceKey);
                    subStr = subStr.Replace("@@" + replaceKey + "@@", replaceValue);
                }
                catch
                {
                }
            }
            return subStr;
        }

        /// <summary>
        /// Walks the dotted path from the config object; for example, "Session.TempPath" reads
        /// _config.Session and then its TempPath. Returns the final value's ToString, or "" when
        /// any step yields null.
        /// </summary>
        private string GetPropertieValue(string fullPropertyName)
        {
            string result = "";
            string[] names = GetObjectNames(fullPropertyName);
            object parent = _config;
            foreach(string name in names)
            {
                parent = SearchClassMember(name, parent);
                if (parent == null)
                {
                    break;
                }
            }

            if (parent != null)
                result = parent.ToString();
            return result;
        }
       
        /// <summary>
        /// Splits at dots outside parentheses and keeps each parenthesised argument with its name:
        /// "A.B(x.y).C" gives "A", "B(x.y)" and "C".
        /// </summary>
        private string[] GetObjectNames(string fullstring)
        {
            List<string> names = new List<string>();
            StringBuilder str = new StringBuilder();
            bool clip = false;
            for (int i=0; i < fullstring.Length; i++)
            {
                if ( !clip)
                {
                    if (fullstring[i] == '(')
                    {
                        clip = true;
                        str.Append(fullstring[i]);
                    } else if (fullstring[i] == '.')
                    {
                        names.Add(str.ToString());
                        str.Clear();
                    }
                    else
                        str.Append(fullstring[i]);
                }
                else
                {
                    str.Append(fullstring[i]);
                    if (fullstring[i] == ')')
                    {
                        clip = false;
                    }
                }
            }
            if (str.Length > 0)
                names.Add(str.ToString());
            return names.ToArray();
        }

        /// <summary>
        /// Tries a public property, then a field, then a method: with one string argument when the
        /// name has parentheses, else without arguments. A member that exists but returns null
        /// falls through to the next kind of lookup.
        /// </summary>
        private object SearchClassMember(string propName, object parent)
        {
            object result = null;

            string[] names = propName.Split(new char[] { '(' }, 2);
            if (names.Length >= 1)
            {
                Type t = parent.GetType();
                
                string name = names[0];
                MemberInfo mi = null;
                string param = null;
                if (names.Length >= 2)
                {
                    // All parentheses are stripped, so "B(x)" calls B with the single string "x".
                    param = names[1].Replace("(", "");
                    param = param.Replace(")", "");
                }

                PropertyInfo pi = t.GetProperty(name);
                if ( pi != null)
                {
                    result = pi.GetValue(parent, null);
                    mi = pi;
                }

                if (result == null)
                {
                    FieldInfo fi = t.GetField(name);
                    if ( fi != null)
                    {
                        result = fi.GetValue(parent);
                        mi = fi;
                    }
                }


                if (result == null)
                {
                    MethodInfo m = t.GetMethod(name, param != null ? new Type[] { typeof(string) } : Type.EmptyTypes);
                    if (m != null)
                    {
                        if (param != null)
                            result = m.Invoke(parent, new object[] {  param });
                        else

                            result = m.Invoke(parent, null);
                        mi = m;
                    }
                }
                
            }
            return result;
        }

        /// <summary>
        /// Collects the keys between pairs of delimiters, pairing them left to right without
        /// overlap, and drops empty and repeated keys. With "%", the text "%a%b%c%" yields "a" and
        /// "c", because "%b%" shares its delimiters with its neighbours. An unpaired final
        /// delimiter ends the search.
        /// </summary>
        private List<string> FindSpecialKeys(string value, string searchPattern)
        {
            List<string> keys = new List<string>();
            int start = 0;
            int i1 = 0;
            int i2 = 0;
            int step = searchPattern.Length;
            while ( start >= 0 && start < value.Length )
            {
                i1 = value.IndexOf(searchPattern, start);
                if (i1 >= 0)
                {
                    i2 = value.IndexOf(searchPattern, i1 + step);
                    if (i2 >= 0)
                    {
                        int len = i2 - i1 + step;
                        string match = value.Substring(i1, len);
                        string key = match.Replace(searchPattern, "");
                        if (!string.IsNullOrEmpty(key) && !keys.Contains(key))
                            keys.Add(key);
                        start = i2 + step;
                    }
                    else
                        start = -1;

                }
                else
                    start = -1;
            }
            return keys;
        }
        

        /// <summary>
        /// Lookup ignores case through the lowercased key. A name with no current value keeps its
        /// %name% text, so callers can spot an unresolved reference by a remaining '%'.
        /// </summary>
        private string ReplaceEnvironments(String value)
        {
            string str = value;
            List<string> replaceKeys = FindSpecialKeys(str, "%");
            foreach (string replaceKey in replaceKeys)
            {
                if (_currentEnvironmentItems.ContainsKey(replaceKey.ToLower()))
                    str = str.Replace("%" + replaceKey + "%", _currentEnvironmentItems[replaceKey.ToLower()].Value);
            }
            return str;
        }

        /// <summary>
        /// Appends the entry at a position equal to the history count and resolves it. If resolving
        /// throws, the entry is removed again, so positions stay contiguous, and the exception is
        /// not passed on. A null property does nothing.
        /// </summary>
        public void SetEnvironment(FeaturePropEnv prop, string infoText)
        {
            int pos = _environmentItems.Count;
            try
            {
                if (prop != null)
                {
                    SessionEnvironmentHistoryItem sess = new SessionEnvironmentHistoryItem(pos, prop, infoText);

                    _environmentItems.Add(pos, sess);
                    SolveHistoryItem(sess);
                }
            }
            catch
            {
                if (_environmentItems.ContainsKey(pos))
                    _environmentItems.Remove(pos);
            }
        }

        /// <summary>
        /// Returns the live dictionary itself; the script runner reads it and tests keys in it
        /// directly.
        /// </summary>
        public SortedDictionary<string, SessionEnvironmentCurrentItem> CurrentEnvironmentItems
        {
            get { return _currentEnvironmentItems; }
        }

        public SortedDictionary<int, SessionEnvironmentHistoryItem> EnvironmentItemsHistory
        {
            get { return _environmentItems; }
        }
    }
}
