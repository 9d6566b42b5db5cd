/*
 * Static entry points for an NXOpen library, each forwarding to one shared NXDll instance that
 * attaches an AssemblyResolve handler and then lazily creates a single NXWorker. Main and Startup
 * reach the same worker, and UnloadLibrary closes it. The resolve handler turns a requested
 * assembly name into a .dll file name. It looks for that file first relative to the working
 * directory, then in the current directory, then in every PATH entry, and loads the first hit.
 * When the DebugWelnevikNxTools environment variable exists, file search steps are also appended
 * to a log file in the temp directory.
 */
using log4net;
using NXOpen;
using System;
using System.IO;
using System.Reflection;

namespace Welnevik
{
    internal class NXDll
    {
        /// <summary>
        /// Created on first need by SetWorker and kept for the life of the process; Main, Startup
        /// and UnloadLibrary all use this one worker.
        /// </summary>
        private static INXDllWorker _worker = null;
        /// <summary>
        /// Returned unchanged by GetUnloadOption.
        /// </summary>
        private static int _unloadOptions = 3;
        private static bool _debugFileSearch = false;
        private static String _debugFileSearchLogFilename = "";
        private static String _executingFilename = "";
        /// <summary>
        /// Declared after the other static fields because initializers run in text order. The
        /// constructor's writes to _executingFilename, _debugFileSearch and
        /// _debugFileSearchLogFilename therefore survive; placed above them, the later initializers
        /// would reset those values.
        /// </summary>
        private static readonly NXDll _instance = new NXDll();

        #region Konstruktoren und Destruktoren

        /// <summary>
        /// Runs once, when the static state is initialized. If DebugWelnevikNxTools exists at all,
        /// whatever its value, file logging is turned on. If no debugger is attached, the user is
        /// also offered one.
        /// </summary>
        protected NXDll()
        {
            try
            {
                Assembly a = System.Reflection.Assembly.GetExecutingAssembly();
                _executingFilename = System.IO.Path.GetFileName(a.Location);
                String strDebug = System.Environment.GetEnvironmentVariable("DebugWelnevikNxTools");
                if (strDebug != null)
                {
                    if (!System.Diagnostics.Debugger.IsAttached)
                        if (System.Windows.Forms.MessageBox.Show("Would you like to debug (" + _executingFilename + ") ?", "Debug", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                            System.Diagnostics.Debugger.Launch();
                    _debugFileSearchLogFilename = System.IO.Path.GetTempPath() + System.IO.Path.DirectorySeparatorChar + "FileSearch_" + _executingFilename + ".log";
                    _debugFileSearch = true;
                }
                // Passes false so logging does not read Instance while _instance is still being
                // built.
                WriteToLog("DebugFileSearch (" + _executingFilename + ") : " + _debugFileSearch.ToString(), false);
            }
            catch(Exception)
            {
                throw;
            }

        }

        #endregion

        protected static NXDll Instance
        {
            get { return _instance; }
        }

        #region NXStartup
        public static int Startup()
        {
            try
            {
                if (Instance != null)
                {
                    Instance.StartupDoIt();
                }
            }
            finally
            {

            }

            // Returns 0 whatever happens, since StartupDoIt swallows its own exceptions.
            return 0;
        }
        #endregion

        #region NXMain
        [STAThread]
        public static void Main(string[] args)
        {
            try
            {
                if (Instance != null)
                {
                    Instance.DoIt(args);
                }
            }
            catch (Exception ex)
            {
                // Failures from DoIt or the worker end here and are only traced, never passed on
                // to the caller.
                System.Diagnostics.Trace.WriteLine("Exception MAIN: " + ex.Message);
            }
            finally
            {
            }
        }
        #endregion

        #region DoIt
        protected virtual void DoIt(string[] args)
        {
            try
            {
                System.AppDomain aD = System.AppDomain.CurrentDomain;
                // Removed first here and in StartupDoIt, so repeated calls keep the handler
                // attached once.
                aD.AssemblyResolve -= new ResolveEventHandler(MyResolveEventHandler);
                aD.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);

                // The worker is created only after the resolver is attached, so references pulled
                // in by NXWorker can already be resolved.
                SetWorker();
                if (_worker != null)
                {
                    _worker.Run(args);
                }
            }
            catch (Exception)
            {
                // Passed on to Main, which traces it.
                throw;
            }
        }
        #endregion

        #region StartupDoIt
        /// <summary>
        /// Same setup as DoIt, but errors are dropped without any logging.
        /// </summary>
        protected virtual void StartupDoIt()
        {
            try
            {
                System.AppDomain aD = System.AppDomain.CurrentDomain;
                aD.AssemblyResolve -= new ResolveEventHandler(MyResolveEventHandler);
                aD.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);

                SetWorker();
                if (_worker != null)
                {
                    _worker.RunStartup();
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region GetUnloadOption
        /// <summary>
        /// The argument is ignored.
        /// </summary>
        public static int GetUnloadOption(string dummy)
        {
            return _unloadOptions;
        }
        #endregion

        #region UnloadLibrary
        /// <summary>
        /// Does nothing if neither Main nor Startup has created the worker yet; returns 0 in every
        /// case.
        /// </summary>
        public static int UnloadLibrary()
        {
            if (_worker != null)
            {
                _worker.Close();
            }
            return 0;
        }
        #endregion     

        #region MyResolveEventHandler

        public static Assembly MyResolveEventHandler(object sender, ResolveEventArgs args)
        {
            Assembly MyAssembly = null;
            Assembly execAssembly = Assembly.GetExecutingAssembly();
            AssemblyName[] referencedAssemblies = execAssembly.GetReferencedAssemblies();
            bool bFound = false;
            foreach (AssemblyName refAssemblyName in referencedAssemblies)
            {
                try
                {
                    // Throws if the full name has no comma; the catch below then skips that entry.
                    // Exceptions from LoadAssembly are also swallowed there, leaving MyAssembly
                    // null.
                    string name = refAssemblyName.FullName.Substring(0, refAssemblyName.FullName.IndexOf(","));
                    string argsName = args.Name;
                    if (argsName.IndexOf(",") >= 0)
                        argsName = argsName.Substring(0, argsName.IndexOf(","));
                    if (String.Compare(name, argsName, true) == 0)
                    {
                        bFound = true;
                        string dllname = argsName + ".dll";
                        MyAssembly = LoadAssembly(dllname);
                        if (MyAssembly != null)
                        {
                            WriteToLog("Load: " + dllname);
                        }
                        else
                        {
                            WriteToLog("Not load: " + dllname);
                        }
                        break;
                    }
                }
                catch (Exception)
                {
                }
            }

            // Unmatched names go through the same file lookup, but here a failing load is not
            // caught and goes out to the caller.
            if (!bFound)
            {
                string argsName = args.Name;
                if (argsName.IndexOf(",") >= 0)
                    argsName = argsName.Substring(0, argsName.IndexOf(","));
                string dllname = argsName + ".dll";
                MyAssembly = LoadAssembly(dllname);
                if (MyAssembly != null)
                {
                    WriteToLog("Load: " + dllname);
                }
                else
                {
                    WriteToLog("Not load: " + dllname);
                }
            }

            return MyAssembly;
        }

        /// <summary>
        /// A name that exists relative to the current directory is used directly; otherwise PATH is
        /// searched. An empty search result fails File.Exists, giving null, and load errors are
        /// rethrown.
        /// </summary>
        public static Assembly LoadAssembly(string filename)
        {
            Assembly ret = null;
            String sFile = "";
            if (!String.IsNullOrEmpty(filename))
            {
                if (System.IO.File.Exists(filename))
                    sFile = Path.GetFullPath(filename);
                else
                    sFile = SearchFile(filename, "");
            }           

            if (File.Exists(sFile))
            {
                try
                {                 
                    ret = Assembly.LoadFrom(sFile);
                }
                catch (Exception)
                {
                    ret = null;
                    throw;
                }
            }
            return ret;
        }

        public static String SearchFile(String filename, String searchpath)
        {
            String sret = "";
            if (!String.IsNullOrEmpty(filename))
            {
                WriteToLog("filename: " + filename + "( searchpath=" + searchpath + ")");

                // An empty searchpath means the PATH variable.
                if (String.IsNullOrEmpty(searchpath))
                {
                    searchpath = System.Environment.GetEnvironmentVariable("PATH");
                    WriteToLog("set searchpath=" + searchpath);
                }
                if (!String.IsNullOrEmpty(searchpath))
                {
                    // The current directory is always tried before any other entry.
                    searchpath = System.IO.Directory.GetCurrentDirectory()
                        + System.IO.Path.PathSeparator + searchpath;
                    var aPath = searchpath.Split(System.IO.Path.PathSeparator);
                    for (int i = 0; i < aPath.Length; i++)
                    {
                        if (!String.IsNullOrWhiteSpace(aPath[i]))
                        {
                            var stmp = aPath[i] + System.IO.Path.DirectorySeparatorChar + filename;
                            // Quotes are stripped because PATH entries may be quoted.
                            stmp = stmp.Replace("\"", "");
                            // Collapses doubled backslashes and removes "\.\" segments. This also
                            // shortens a UNC prefix, so a leading backslash is doubled again.
                            // "\\srv\share" plus "A.dll" gives "\\srv\share\A.dll", then
                            // "\srv\share\A.dll", then "\\srv\share\A.dll" once more.
                            stmp = stmp.Replace("\\\\", "\\");
                            stmp = stmp.Replace("\\.\\", "\\");
                            if (stmp.StartsWith("\\"))
                            {
                                stmp = stmp.Insert(0, "\\");
                            }
                            if (System.IO.File.Exists(stmp))
                            {
                                sret = stmp;
                                WriteToLog("File found: " + sret);
                                // The first existing file wins. If no entry matches, "" is
                                // returned.
                                break;
                            }
                        }
                    }
                }
            }
            return sret;
        }

        /// <summary>
        /// Reading Instance first ensures the constructor has set the debug flags before they are
        /// checked.
        /// </summary>
        private static void WriteToLog(String text, bool inst = true)
        {
            if (inst)
            {
                var t = Instance;
            }
            System.Diagnostics.Trace.WriteLine(text);
            // File logging happens only in debug mode. Each line gets a universal sortable
            // timestamp, and write errors are ignored.
            if (_debugFileSearch)
            {
                try
                {
                    using (StreamWriter fs = File.AppendText(_debugFileSearchLogFilename))
                    {
                        fs.WriteLine(System.DateTime.Now.ToString("u") + "; " + text);
                    }
                }
                catch
                {
                }
            }
        }
        #endregion

        #region SetWorker
        /// <summary>
        /// Creates the worker only once; later calls from Main or Startup reuse it.
        /// </summary>
        protected void SetWorker()
        {
            if (_worker == null)
            {
                _worker = new NXWorker();
            }
        }
        #endregion
    }
}
