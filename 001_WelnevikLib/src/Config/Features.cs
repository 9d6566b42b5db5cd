/*
 * Collects the feature definitions of all configured modules into FeatureList and looks them up by
 * code. Init must run after construction: it takes the shared configuration, creates the list and
 * scans each module's feature folder. Every subfolder that contains a matching configuration file
 * is loaded through FeatureProperties.LoadFile. Until Init runs, FeatureList is null and
 * GetFeature returns null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;

/// @ingroup WelnevikConfigLib

namespace Welnevik.Lib.Config
{
    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// configuration  -  class Features
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////
    [Serializable]
    public class Features
    {
        // ##########################################################
        // references to usefull classes
        // ##########################################################
        private WelnevikConfig _config;

        // ##########################################################
        // prepare mainclass
        // ##########################################################
        [NonSerialized]
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public List<FeatureProperties> FeatureList;

        protected internal Features() { }

        protected internal void Init()
        {
            // The configuration must already have its modules loaded, because ReadFeatures walks
            // _config.Modules right away.
            this._config = WelnevikConfig.GetInstanceInternal();
            this.FeatureList = new List<FeatureProperties>();
            this.ReadFeatures();
        }

        /// <summary>
        /// Reads the features
        /// </summary>        
        private void ReadFeatures()
        {
            string modulepath, featureXml;
            FeatureProperties feature;

            foreach (Module m in this._config.Modules.ModuleList)
            {
                modulepath = m.FeaturePath;

                if (Directory.Exists(modulepath))
                {
                    foreach (string directory in Directory.GetDirectories(modulepath))
                    {
                        // Lets the Windows Forms message loop handle pending messages between
                        // folders, so the UI stays responsive during a long scan.
                        Application.DoEvents();
                        // A folder counts as a feature only if it holds a file named after the
                        // folder. Example: folder features\Demo is loaded from
                        // features\Demo\Demo.cfg.xml.
                        featureXml = directory + Path.DirectorySeparatorChar + Path.GetFileName(directory) + ".cfg.xml";

                        if (File.Exists(featureXml))
                        {
                            _log.InfoFormat("Feature settings: {0}", featureXml);
                            try
                            {
                                // LoadFile logs a bad file and returns null, and that file is
                                // skipped here. Any exception that does escape is replaced by a
                                // new one naming the file; it ends the whole scan, so Init throws.
                                feature = FeatureProperties.LoadFile(featureXml, m);
                                if (feature != null)
                                    this.FeatureList.Add(feature);
                            }
                            catch (Exception)
                            {
                                throw new System.Exception("Can't read the Feature settings! " + featureXml);
                            }
                        }
                        else
                        {
                            _log.InfoFormat("Feature {0} not found", directory);
                        }
                    }
                }
                else
                {
                    _log.Warn("Module path not found! " + m.Name);
                }
            }
        }

        public FeatureProperties GetFeature(string code)
        {
            FeatureProperties rv = null;
            
            try
            {
                if (this.FeatureList != null)
                {
                    // An empty code throws inside the try and ends in the catch below, where a
                    // warning is logged and null is returned.
                    if (String.IsNullOrEmpty(code))
                        throw new ArgumentNullException("code", "GetFeature code is null!");

                    // The first feature whose code matches by GlobalSettingTools.CompareCode wins;
                    // null entries are skipped.
                    foreach (FeatureProperties feature in this.FeatureList)
                    {
                        if (feature != null)
                        {
                            if (GlobalSettingTools.CompareCode(feature.Code, code))
                            {
                                rv = feature;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.WarnFormat("Exception: {0} - {1}", e.Message, e.StackTrace);
                rv = null;
            }

            return rv;

        }

        /// <summary>
        /// Converts the properties to a human readable format.
        /// </summary>
        /// <returns>string with all information</returns>
        public override string ToString()
        {
            return string.Format("Features");
        }


        /// <summary>
        /// Vergleicht die Objekte und gibt true zurück wenn alle Parameter gleich sind
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            bool rv = false;
            Features f2 = obj as Features;

            if (f2 != null)
            {
                if (obj == this)
                    rv = true;
                else
                {
                    rv = true;
                    // Only the feature lists are compared; the configuration reference is not.
                    if (!(ListTools.EqualList(this.FeatureList, f2.FeatureList)))
                        rv = false;
                }
            }

            return rv;
        }
    }
}
