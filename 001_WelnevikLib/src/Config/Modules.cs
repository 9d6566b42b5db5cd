/*
 * Finds the installed modules through the registry and searches their folders for files. Init
 * finds the registry hive that holds the product key, loads the product's own module as the base
 * module, and then loads every module registered by a Module_ value under the product key. Only
 * modules whose folder exists enter ModuleList. SearchFile and SearchIconFile look first in the
 * debug folder, then in feature or module folders, and return the first existing full path or an
 * empty string.
 */
using log4net;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Welnevik.Lib.Config
{
    [Serializable]
    public class Modules
    {
        private WelnevikConfig _config;

        public List<Module> ModuleList;

        /// <summary>
        /// Set only when the product module has a Common.cfg.xml; otherwise null.
        /// </summary>
        public Module BaseModule { get; protected set; }
        public string CommenConfigFile { get; protected set; }
        /// <summary>
        /// Folder of the executing assembly when it differs from the base module folder. Both
        /// searches try it before any module folder.
        /// </summary>
        public string DebugPath { get; protected set; }
        public string DefaultRootPath { get; protected set; }
        /// <summary>
        /// Hive prefix ending in a separator, to which module names are appended. Empty when no
        /// product key was found.
        /// </summary>
        public String CurrentRegistrySubkey { get; internal set; }

        protected internal Modules()
        {
        }

        /// <summary>
        /// Init
        /// </summary>
        protected internal void Init()
        {
            _config = WelnevikConfig.GetInstanceInternal();
            // ModuleList is created before CollectModules because AddModule adds to it.
            ModuleList = new List<Module>();
            CollectModules();
        }

        /// <summary>
        /// CollectModules
        /// </summary>
        private void CollectModules()
        {
            CurrentRegistrySubkey = SearchRegistryHive();

            if (!string.IsNullOrEmpty(CurrentRegistrySubkey))
            {
                // The product name doubles as the base module name. DefaultRootPath takes the
                // module's folder even when that folder is missing and the module was not listed.
                Module baseModule = AddModule(_config.ProductName);
                DefaultRootPath = baseModule.FullPath;

                if (baseModule.CommonCfgExist)
                {
                    // Reading Module-Path from Assembly
                    string currentPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                    if (!string.IsNullOrEmpty(currentPath))
                    {
                        string debugPath = Path.GetDirectoryName(currentPath);
                        // The comparison ignores case. A match means the code runs from the
                        // installed folder, and DebugPath then stays null.
                        if (string.Compare(debugPath, baseModule.FullPath, true) != 0)
                            DebugPath = debugPath;
                    }
                    // we have to know what we have as base module
                    BaseModule = baseModule;
                    CommenConfigFile = baseModule.CommonCfgFullPath;
                }
                else _log.Warn("CommonConfig in BaseModule not found!");
            }

            // Runs even when no hive was found; AddModule then rejects every name, because
            // CurrentRegistrySubkey is empty.
            SearchOtherModules();
        }

        /// <summary>
        /// Tries the native WELNEVIK key before the Wow6432Node one and returns the first prefix
        /// under which the product key opens. Returns an empty string if neither opens or an
        /// exception occurs.
        /// </summary>
        private string SearchRegistryHive()
        {
            string currentRegistrySubkey = "";

            try
            {
                // Suche Registry-Hive für die bestehende Installation
                List<string> searchList = new List<string>();
                searchList.Add(@"Software{0}WELNEVIK{0}");
                searchList.Add(@"Software{0}Wow6432Node{0}WELNEVIK{0}");
                foreach (string search in searchList)
                {
                    string currentRegPath = String.Format(search, Path.DirectorySeparatorChar);
                    RegistryKey regVersion = Registry.LocalMachine.OpenSubKey(currentRegPath + _config.ProductName);
                    if (regVersion != null)
                    {
                        regVersion.Close();
                        currentRegistrySubkey = currentRegPath;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.WarnFormat("Excpetion SearchRegistryHive: {0}", ex.Message);
            }

            return currentRegistrySubkey;
        }

        /// <summary>
        /// Suche nach Modulen die in der Registry eingetragen sind
        /// </summary>
        private void SearchOtherModules()
        {
            RegValues registryValues = new RegValues();
            // Each value found under the product key holds a module name, as written by
            // Module.Create. Names already listed are skipped, compared ignoring case and
            // including the base module.
            var regVals = registryValues.SearchRegValues(string.Format(@"Software{0}WELNEVIK{0}{1}", Path.DirectorySeparatorChar, _config.ProductName), @"^Module_*");

            foreach (var val in regVals)
            {
                RegValues.RegValue retVal = registryValues.GetRegValue(val);
                if (retVal != null)
                {
                    string name = (string)retVal.ValueObj;
                    if (GetModule(name) == null)
                    {
                        AddModule(name);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first module whose FullPath equals path ignoring case, or null. A path with
        /// a trailing separator never matches, because FullPath has its separators stripped.
        /// </summary>
        internal Module GetModuleByPath(string path)
        {
            Module requestedModule = null;

            foreach (Module module in ModuleList)
            {
                if (string.Compare(module.FullPath, path, true) == 0)
                {
                    requestedModule = module;
                    break;
                }
            }
            return requestedModule;
        }

        internal Module GetModule(string name)
        {
            Module requestedModule = null;

            foreach (Module module in ModuleList)
            {
                if (string.Compare(module.Name, name, true) == 0)
                {
                    requestedModule = module;
                    break;
                }
            }
            return requestedModule;
        }

        /// <summary>
        /// Returns null when the name or the registry subkey is empty. Otherwise it returns the new
        /// Module even when its folder is missing, but only modules with Exists true are added to
        /// ModuleList.
        /// </summary>
        private Module AddModule(string name)
        {
            Module result = null;

            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(CurrentRegistrySubkey))
            {
                result = new Module(name);
                if (result.Exists)
                {
                    ModuleList.Add(result);
                    _log.Debug("Module " + name + " loaded.");
                }
                else
                {
                    _log.Warn("Module " + name + " not found!");
                }
            }
            else
            {
                _log.Warn("Modulename or Registrykey not defined!");
            }
            return result;
        }

        /// <summary>
        /// Search order: DebugPath, then the feature's folder, then each listed module folder in
        /// list order. The first existing file wins and its full path is returned, otherwise an
        /// empty string. A null or empty filename returns an empty string at once.
        /// </summary>
        public string SearchFile(String filename, FeatureProperties feature)
        {
            String filepath = "";

            // nur wenn filename nicht NULL
            if (!String.IsNullOrEmpty(filename))
            {
                // Debug-Pfad
                if (!String.IsNullOrEmpty(DebugPath))
                {
                    filepath = CheckFileExists(DebugPath, filename);
                }

                // Feature-Pfad
                if (feature != null && String.IsNullOrEmpty(filepath))
                {
                    filepath = CheckFileExists(feature.FullPath, filename);
                }

                if (String.IsNullOrEmpty(filepath))
                {
                    // jetzt die einzelnen Module
                    foreach (Module module in ModuleList)
                    {
                        filepath = CheckFileExists(module.FullPath, filename);
                        if (!String.IsNullOrEmpty(filepath))
                        {
                            break;
                        }
                    }
                }
            }
            return filepath;
        }

        /// <summary>
        /// Uses the same order as SearchFile without the feature step, and searches each module's
        /// IconPath instead of its FullPath.
        /// </summary>
        public string SearchIconFile(String filename)
        {
            String filepath = "";

            // nur wenn filename nicht NULL
            if (!String.IsNullOrEmpty(filename))
            {
                // Debug-Pfad
                if (!String.IsNullOrEmpty(DebugPath))
                {
                    filepath = CheckFileExists(DebugPath, filename);
                }

                if (String.IsNullOrEmpty(filepath))
                {
                    // jetzt die einzelnen Module
                    foreach (Module module in ModuleList)
                    {
                        filepath = CheckFileExists(module.IconPath, filename);
                        if (!String.IsNullOrEmpty(filepath))
                        {
                            break;
                        }
                    }
                }
            }
            return filepath;
        }

        /// <summary>
        /// Joins path and name with the platform separator and returns the result only if that file
        /// exists, otherwise an empty string. For example, P and a.xml test P\a.xml.
        /// </summary>
        private string CheckFileExists(string path, string name)
        {
            string filepath = "";
            string file = $"{path}{Path.DirectorySeparatorChar}{name}";
            if (File.Exists(file))
            {
                filepath = file;
            }
            return filepath;
        }

        public override string ToString()
        {
            return string.Format("Modules");
        }

        /// <summary>
        /// Equal when obj is this same instance, or another Modules whose ModuleList compares equal
        /// through ListTools.EqualList. Null and other types give false.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool returnValue = false;
            Modules other = obj as Modules;
            if (other != null)
            {
                if (obj == this)
                    returnValue = true;
                else
                {
                    returnValue = true;
                    if (!ListTools.EqualList(ModuleList, other.ModuleList))
                        returnValue = false;
                }
            }
            return returnValue;
        }

        #region Logging

        /// <summary>
        /// This class logger
        /// </summary>
        [NonSerialized]
        protected static readonly ILog _log =
            LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Logging
    }
}
