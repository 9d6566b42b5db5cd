/*
 * Looks up the JavaHome value of a given Java Runtime Environment version in the registry through
 * RegValues and returns it as a path. The result is an empty string when the value is missing or
 * is not a string, and any exception is only logged at info level.
 */
using log4net;
using System;
using System.IO;

namespace Welnevik.Lib.Config
{
    [Serializable]
    public class JavaInstallation
    {
        public JavaInstallation()
        {

        }

        /// <summary>
        /// Liest den Pfad der angegebenen JavaInstallation aus der Registry
        /// </summary>
        /// <returns></returns>
        public string GetJavaInstallationPath(string version)
        {
            string retVal = "";

            try
            {
                RegValues rv = new RegValues();
                // For version 1.8 the key is SOFTWARE\JavaSoft\Java Runtime Environment\1.8.
                object regValId = rv.AddRegValue(
                    String.Format(@"SOFTWARE\JavaSoft\Java Runtime Environment{0}{1}", Path.DirectorySeparatorChar, version),
                    @"JavaHome", null);
                rv.ReadRegValues();

                RegValues.RegValue regValue = rv.GetRegValue(regValId);
                if (regValue != null)
                {
                    // The exact type check means only a value whose type is string is returned.
                    if ((regValue.ValueObj != null) && (regValue.ValueObj.GetType() == typeof(string)))
                    {
                        retVal = regValue.ValueObj as string;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Info("Exception GetJavaInstallationPath: " + ex.Message);
            }
            return retVal;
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
