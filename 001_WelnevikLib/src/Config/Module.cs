/*
 * Describes one installed module: its program folder and optional module subfolder read from the
 * registry, the icon and feature folders derived from them, and whether the folder and its
 * Common.cfg.xml exist. The name constructor reads the registry and then checks the file system;
 * the parameterless one only fetches the shared config. Create makes the folder and registers the
 * module under the current registry subkey and in the base module's key, which is how Modules
 * later finds it. GetFeatures picks the entries of the shared feature list whose parent is this
 * instance.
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
    public class Module
    {
        #region private member

        /// <summary>
        /// Shared configuration. It supplies the feature list for GetFeatures, and the default root
        /// path, registry subkey and base module for Create.
        /// </summary>
        private WelnevikConfig _config;

        private string _name;
        private string _absolutePath;
        private string _dllSubPath;
        private string _registryPath;
        private bool _commonCfgExist;
        private string _commonCfgFullPath;
        private bool _exists;

        #endregion private member

        #region public properties

        /// <summary>
        /// Name of the module, used for registry path and config-files-folder in main-path
        /// </summary>
        public string Name { get => _name; internal set => _name = value; }

        /// <summary>
        /// Full path to the module
        /// </summary>        
        public string FullPath { get => _absolutePath; private set => _absolutePath = value; }

        /// <summary>
        /// last sub folder of the module
        /// </summary>
        public string ModuleSubPath { get => _dllSubPath; private set => _dllSubPath = value; }

        /// <summary>
        /// Path to the registry-entry with the name of the module
        /// </summary>
        public string RegistryPath { get => _registryPath; private set => _registryPath = value; }

        /// <summary>
        /// if Common.cfg.xml exists
        /// </summary>
        public bool CommonCfgExist { get => _commonCfgExist; private set => _commonCfgExist = value; }

        /// <summary>
        /// Full path to the Common.cfg.xml
        /// </summary>
        public string CommonCfgFullPath { get => _commonCfgFullPath; private set => _commonCfgFullPath = value; }

        /// <summary>
        /// Overall flag if CHecks are OK
        /// </summary>
        public bool Exists { get => _exists; private set => _exists = value; }

        #endregion public properties

        /// <summary>
        /// constructor
        /// </summary>
        public Module()
        {
            // Leaves every path null and Exists false; only the name constructor reads the
            // registry.
            _config = WelnevikConfig.GetInstanceInternal();
        }

        /// <summary>
        /// constructor
        /// </summary>
        public Module(string name)
        {
            _config = WelnevikConfig.GetInstanceInternal();

            Name = name;
            // The registry is read first because CheckConfig tests the folder in FullPath. Without
            // a ProgramFolder value, FullPath stays null and Exists stays false.
            ReadRegistryValues();
            CheckConfig();
        }


        /// <summary>
        /// Reads ProgramFolder and ModuleDir under the native WELNEVIK key; any exception only logs,
        /// leaving the paths null.
        /// </summary>
        private void ReadRegistryValues()
        {
            try
            {
                // Builds Software\WELNEVIK\<Name> with the platform separator. ProgramFolder gives
                // FullPath and ModuleDir gives ModuleSubPath, and a value counts as found only
                // when RegValues reports a non-blank FoundPath.
                String regModulePath = String.Format(@"Software{0}WELNEVIK{0}{1}", Path.DirectorySeparatorChar, Name);

                RegValues rv = new RegValues();
                object regValId = rv.AddRegValue(regModulePath, @"ProgramFolder", null);
                object regDllId = rv.AddRegValue(regModulePath, @"ModuleDir", null);
                rv.ReadRegValues();

                RegValues.RegValue regValue = rv.GetRegValue(regValId);
                if (regValue != null && !string.IsNullOrWhiteSpace(regValue.FoundPath))
                {
                    FullPath = (string)regValue.ValueObj;
                    FullPath = RemoveEndingBackslash(FullPath);
                }
                RegValues.RegValue regDllValue = rv.GetRegValue(regDllId);
                if (regDllValue != null && !string.IsNullOrWhiteSpace(regDllValue.FoundPath))
                {
                    ModuleSubPath = (string)regDllValue.ValueObj;
                    ModuleSubPath = RemoveEndingBackslash(ModuleSubPath);
                }
            }
            catch (Exception ex)
            {
                _log.Warn("Excpetion ReadRegistryValues:" + ex.Message);
            }
        }

        /// <summary>
        /// Strips every trailing separator, so P followed by two separators becomes P. Null or
        /// empty input is returned unchanged.
        /// </summary>
        private string RemoveEndingBackslash(string fullPath)
        {
            string newPath = fullPath;

            if (!string.IsNullOrEmpty(fullPath))
            {
                while (newPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    newPath = newPath.Remove(newPath.Length - 1, 1);
                }
            }


            return newPath;
        }

        /// <summary>
        /// standard toString()
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Name;
        }

        internal List<FeatureProperties> GetFeatures()
        {
            List<FeatureProperties> ret = new List<FeatureProperties>();
            // Compares each feature's ParentModule by reference, so a different Module instance
            // with the same name finds nothing.
            foreach (var feature in _config.Features.FeatureList)
            {
                if (feature.ParentModule == this)
                {
                    ret.Add(feature);
                }
            }
            return ret;
        }

        public string IconPath
        {
            get
            {
                // With a subfolder the result is FullPath\sub\Icon, otherwise FullPath\Icon. For
                // example, FullPath P and ModuleSubPath bin give P\bin\Icon.
                if (string.IsNullOrEmpty(ModuleSubPath))
                {
                    return $"{FullPath}{Path.DirectorySeparatorChar}Icon";
                }
                else
                {
                    return $"{FullPath}{Path.DirectorySeparatorChar}{ModuleSubPath}{Path.DirectorySeparatorChar}Icon";
                }
            }
        }

        /// <summary>
        /// Built the same way as IconPath, with Features as the last folder.
        /// </summary>
        public string FeaturePath
        {
            get
            {
                if (string.IsNullOrEmpty(ModuleSubPath))
                {
                    return $"{FullPath}{Path.DirectorySeparatorChar}Features";
                }
                else
                {
                    return $"{FullPath}{Path.DirectorySeparatorChar}{ModuleSubPath}{Path.DirectorySeparatorChar}Features";
                }
            }
        }

        /// <summary>
        /// Creates the module folder, which defaults to DefaultRootPath\Name, and stores it as
        /// ProgramFolder under CurrentRegistrySubkey plus Name. It then records a
        /// Module_&lt;Name&gt; value holding the name in the base module's key, which
        /// Modules.SearchOtherModules reads back. Exists and the Common.cfg.xml flags are not
        /// refreshed here. Any exception is logged and rethrown.
        /// </summary>
        internal void Create()
        {
            if (string.IsNullOrEmpty(FullPath))
                FullPath = $"{_config.Modules.DefaultRootPath}{Path.DirectorySeparatorChar}{Name}";

            try
            {
                if (!Directory.Exists(FullPath))
                    Directory.CreateDirectory(FullPath);

                RegistryKey root = Registry.LocalMachine;
                RegistryKey regKey = null;
                if (root != null)
                    regKey = root.OpenSubKey(_config.Modules.CurrentRegistrySubkey + Name, true);
                if (regKey == null)
                    regKey = root.CreateSubKey(_config.Modules.CurrentRegistrySubkey + Name);
                if (regKey != null)
                {
                    regKey.SetValue("ProgramFolder", FullPath);
                }
                regKey.Close();

                // Requires BaseModule to be set; if it is null the exception is logged and thrown
                // to the caller by the catch below.
                if (root != null)
                    regKey = root.OpenSubKey(_config.Modules.CurrentRegistrySubkey + _config.Modules.BaseModule.Name, true);
                if (regKey != null)
                {
                    regKey.SetValue("Module_" + Name, Name);
                }
                regKey.Close();

                root.Close();
            }
            catch (Exception ex)
            {
                _log.Error("Exception Create module " + Name + ": " + ex.Message, ex);
                throw;
            }
        }

        #region private functions

        /// <summary>
        /// Resets all three results first. Exists needs only the folder, while the return value and
        /// CommonCfgExist also need Common.cfg.xml directly inside FullPath, not inside
        /// ModuleSubPath.
        /// </summary>
        private bool CheckConfig()
        {
            bool returnValue = false;
            CommonCfgFullPath = "";
            CommonCfgExist = false;
            Exists = false;

            if (!string.IsNullOrEmpty(FullPath))
            {

                if (Directory.Exists(FullPath))
                {
                    Exists = true;
                    String file = $"{FullPath}{Path.DirectorySeparatorChar}Common.cfg.xml";
                    if (File.Exists(file))
                    {
                        CommonCfgFullPath = file;
                        CommonCfgExist = true;
                        returnValue = true;
                    }
                }
            }

            return returnValue;
        }

        #endregion private functions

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
