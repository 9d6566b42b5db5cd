/*
 * Collects where several applications are installed by reading the Windows registry and one fixed
 * file path when the object is built. Each Read method wraps its lookups in try/catch, so any
 * exception in a lookup leaves that property null instead of stopping construction. Command
 * strings read from the registry pass through ExtractFullfilename, which reduces them to a
 * lowercase executable path. The default browser comes from the per-user URL association first and
 * falls back to the handler registered for the HTTP class.
 */
using System.Windows.Forms;
using log4net;
using Microsoft.Win32;
using System.IO;
using System;
using System.Reflection;

namespace Welnevik.Lib.Config
{
    [Serializable()]
    public class Software
    {
        public FileInfos DefaultBrowser { get; set; }
        public FileInfos Dameware { get; set; }
        public FileInfos Microstation { get; set; }
        public FileInfos Word { get; set; }
        public FileInfos Excel { get; set; }
        public FileInfos Powerpoint { get; set; }
        public FileInfos Outlook { get; set; }
        public FileInfos OpenPdf { get; set; }
        public FileInfos OpenTif { get; set; }

        [NonSerialized()]
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Not public, so only this assembly or derived types create the snapshot; each lookup is
        /// independent and a failed one does not affect the others.
        /// </summary>
        protected internal Software()
        {
            this.DefaultBrowser = ReadDefaultBrowser();
            this.Dameware = ReadDamewareInfos();
            this.Microstation = ReadMicrostationVersion();

            this.Excel = ReadOfficeApp("excel.exe", "Excel");
            this.Word = ReadOfficeApp("winword.exe", "Word");
            this.Outlook = ReadOfficeApp("outlook.exe", "Outlook");
            this.Powerpoint = ReadOfficeApp("powerpnt.exe", "Powerpoint");
            this.OpenPdf = ReadExtensionApp(".pdf");
            this.OpenTif = ReadExtensionApp(".tif");
        }

        /// <summary>
        /// Two registry steps: the default value of HKCR\&lt;extension&gt; names the file type, and
        /// the default value of that type's shell\open\command gives the command line. For example,
        /// a command of "C:\App\Viewer.exe" "%1" yields the path c:\app\viewer.exe and the name
        /// viewer.exe. An empty result at any step returns null.
        /// </summary>
        private FileInfos ReadExtensionApp(string _extension)
        {
            FileInfos infos = null;
            try
            {
                RegistryKey reg_key = Registry.ClassesRoot.OpenSubKey("" + _extension + "", false);
                if (reg_key != null)
                {
                    string type = (string)reg_key.GetValue(null, "");
                    reg_key.Close();
                    if (!string.IsNullOrEmpty(type))
                    {
                        RegistryKey type_key = Registry.ClassesRoot.OpenSubKey(@"" + type + @"\shell\open\command", false);
                        if (type_key != null)
                        {
                            string app = (string)type_key.GetValue(null, "");
                            type_key.Close();

                            app = ExtractFullfilename(app);
                            if (!string.IsNullOrEmpty(app))
                            {
                                infos = new FileInfos(app, Path.GetFileName(app));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return infos;
        }

        /// <summary>
        /// Looks up the executable under the machine-wide App Paths key and takes its default value
        /// as the path. The description is appName followed by the release suffix, so a file with
        /// major version 10 gets appName plus XP.
        /// </summary>
        private FileInfos ReadOfficeApp(string appExe, string appName)
        {
            FileInfos infos = null;
            try
            {
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths", false);
                if (regKey != null)
                {
                    RegistryKey appKey = regKey.OpenSubKey(@appExe, false);
                    regKey.Close();
                    if (appKey != null)
                    {
                        string app = (string)appKey.GetValue(null, "");
                        appKey.Close();
                        app = ExtractFullfilename(app);
                        infos = new FileInfos(app, appName);
                        infos.Description = appName + OfficeVersion(infos.VersionInfo.Major);
                    }
                }
            }
            catch (Exception)
            {
            }
            return infos;
        }

        /// <summary>
        /// Majors not in this table, such as 13 or 16, give an empty suffix, leaving the
        /// description as just the app name.
        /// </summary>
        private string OfficeVersion(int majorVersion)
        {
            string result = "";
            if (majorVersion == 7)
                result = "97";
            else if (majorVersion == 8)
                result = "98";
            else if (majorVersion == 9)
                result = "2000";
            else if (majorVersion == 10)
                result = "XP";
            else if (majorVersion == 11)
                result = "2003";
            else if (majorVersion == 12)
                result = "2007";
            else if (majorVersion == 14)
                result = "2010";
            else if (majorVersion == 15)
                result = "2013";

            return result;
        }

        /// <summary>
        /// Only a file at this fixed path is inspected. Versions 5.5 and 5.7 get a distinct
        /// description; any other version keeps whatever description the FileInfos constructor set.
        /// </summary>
        private FileInfos ReadMicrostationVersion()
        {
            FileInfos infos = null;
            try
            {
                string app = @"C:\WIN32APP\ustation\ustation.exe";
                if (System.IO.File.Exists(app))
                {
                    infos = new FileInfos(app, "Microstation");
                    if (infos.VersionInfo.Major == 5 && infos.VersionInfo.Minor == 5)
                        infos.Description = "Microstation95";
                    else if (infos.VersionInfo.Major == 5 && infos.VersionInfo.Minor == 7)
                        infos.Description = "MicrostationSE";
                }
            }
            catch (Exception)
            {
            }
            return infos;
        }

        /// <summary>
        /// Reads the ImagePath of the service registered under the name in appName. A service key
        /// without ImagePath makes ToString throw, which ends in the catch and returns null.
        /// </summary>
        private FileInfos ReadDamewareInfos()
        {
            FileInfos infos = null;
            try
            {
                string appName = "dwmrcs";
                string serviceName = @"SYSTEM\CurrentControlSet\Services\" + appName;
                RegistryKey machineKey = Registry.LocalMachine;
                RegistryKey key = machineKey.OpenSubKey(serviceName);
                if (key != null)
                {
                    string imagePath = key.GetValue("ImagePath").ToString();
                    key.Close();

                    imagePath = ExtractFullfilename(imagePath);
                    infos = new FileInfos(imagePath, "Dameware");
                }
            }
            catch (Exception)
            {
            }
            return infos;
        }

        /// <summary>
        /// UserChoice is tried first; only a null result there falls back to the HTTP class
        /// handler.
        /// </summary>
        private FileInfos ReadDefaultBrowser()
        {
            FileInfos infos = null;

            infos = DefaultBroswerUserChoice();

            if (infos == null)
                infos = ReadDefaultBrowserOld();

            return infos;
        }

        /// <summary>
        /// Follows the per-user Progid for http to HKCR\&lt;progid&gt;\shell\open\command. The
        /// using blocks close both keys, and the inner catch keeps a failure in path extraction or
        /// FileInfos from escaping, leaving null.
        /// </summary>
        private FileInfos DefaultBroswerUserChoice()
        {
            FileInfos infos = null;
            try
            {
                using (RegistryKey userChoiceKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice"))
                {
                    if (userChoiceKey != null)
                    {
                        var progIdValue = userChoiceKey.GetValue("Progid");
                        if (progIdValue != null)
                        {
                            string progId = progIdValue.ToString();
                            using (var progIdClasses = Registry.ClassesRoot.OpenSubKey(progId + @"\shell\open\command"))
                            {
                                if (progIdClasses != null)
                                {
                                    try
                                    {
                                        string app = (string)progIdClasses.GetValue(null, "");
                                        app = ExtractFullfilename(app);
                                        infos = new FileInfos(app, Path.GetFileNameWithoutExtension(app));
                                    }
                                    catch { }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return infos;
        }

        /// <summary>
        /// Lowercases the value and drops every double quote, then cuts everything after the last
        /// .exe unless the text already ends with it. Example: "C:\Prog\App.exe" -n "%1" becomes
        /// c:\prog\app.exe -n %1 and then c:\prog\app.exe. A null value throws, which the callers
        /// catch.
        /// </summary>
        private static string ExtractFullfilename(string value)
        {
            string result = "";
            result = value.ToLower().Replace("\"", "");
            if (!result.EndsWith(".exe"))
            {
                result = result.Substring(0, result.LastIndexOf(".exe", StringComparison.Ordinal) + ".exe".Length);
            }
            return result;
        }

        /// <summary>
        /// Reads the default command of HKCR\HTTP\shell\open\command; a missing key or value throws
        /// inside the try, is logged as a warning and yields null, and finally closes any opened
        /// key.
        /// </summary>
        private FileInfos ReadDefaultBrowserNew()
        {
            FileInfos defaultBrowser = null;
            RegistryKey RegKey = null;

            try
            {
                RegKey = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false);
                string fileName = ExtractFullfilename((string)RegKey.GetValue(null));
                defaultBrowser = new FileInfos(fileName, Path.GetFileNameWithoutExtension(fileName));
            }
            catch (Exception ex)
            {
                _log.WarnFormat("Exception: {0}", ex.Message);
            }
            finally
            {
                if (RegKey != null)
                    RegKey.Close();
            }
            return defaultBrowser;
        }

        /// <summary>
        /// Fallback used by ReadDefaultBrowser with the same lookup as the method above; the name
        /// is the executable file name without extension.
        /// </summary>
        private FileInfos ReadDefaultBrowserOld()
        {
            FileInfos defaultBrowser = null;
            RegistryKey RegKey = null;

            try
            {
                RegKey = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false);
                string fileName = ExtractFullfilename((string)RegKey.GetValue(null));
                defaultBrowser = new FileInfos(fileName, Path.GetFileNameWithoutExtension(fileName));
            }
            catch (Exception ex)
            {
                _log.WarnFormat("Exception: {0}", ex.Message);
            }
            finally
            {
                if (RegKey != null)
                    RegKey.Close();
            }
            return defaultBrowser;
        }
    }
}
