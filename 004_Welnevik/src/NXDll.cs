using log4net;
using log4net.Config;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Welnevik
{
    /// <summary>
    /// Entry class for the NX library: Startup, Main, GetUnloadOption and UnloadLibrary are the
    /// static hooks NX calls, and each forwards to the single instance or to the shared worker.
    /// </summary>
    internal class NXDll
	{
        #region *** variables  ***
        // Singleton
        private static INXDllWorker _worker = null;

        // Unload Section
        private static int _unloadOptions = 3;
        private static bool _debugFileSearch = false;
        /// <summary>
        /// Stays empty unless the DebugWelnevikNxTools environment variable is set; WriteToLog only
        /// uses it when _debugFileSearch is true.
        /// </summary>
        private static string _debugFileSearchLogFilename = "";
        private static string _executingFilename = "";
        /// <summary>
        /// Created when the type is first touched, so the constructor (debug prompt, log file name)
        /// runs before any hook body or resolve callback does.
        /// </summary>
        private static readonly NXDll _instance = new NXDll();
        #endregion

        #region *** Constructor  ***
        protected NXDll()
        {
            Assembly assem = Assembly.GetExecutingAssembly();
            _executingFilename = Path.GetFileName(assem.Location);

            // Only the presence of the variable matters; any value, even an empty one, turns on
            // the debug prompt and the file-search log.
            string debugenv = Environment.GetEnvironmentVariable("DebugWelnevikNxTools");
            if (debugenv != null)
            {
                // The prompt is skipped when a debugger is already attached, so a running debug
                // session is not asked again.
                if (!Debugger.IsAttached && MessageBox.Show( "Would you like to debug (" + _executingFilename + ") ?", 
                                "Debug", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    Debugger.Launch();

                // GetTempPath already ends in a separator, so this yields a doubled separator,
                // e.g. "...\Temp\\FileSearch_X.dll.log", which Windows still accepts.
                _debugFileSearchLogFilename = Path.GetTempPath() + Path.DirectorySeparatorChar + "FileSearch_" + _executingFilename + ".log";
                _debugFileSearch = true;
            }
            // Passes false so it skips touching Instance, since the instance is still being built
            // here.
            WriteToLog("DebugFileSearch (" + _executingFilename + ") : " + _debugFileSearch.ToString(), false);
        }
        #endregion

        #region *** Public  ***
        protected static NXDll Instance
        {
            get { return _instance; }
        }

        public static int Startup()
        {
            // This function is declared in NXSpecs file and exported through 
            // dlxapi.dll to identify this library as a library of prefix 'Startup'.
            // All the library levels specified in the file will be invoked in 
            // sequential order after this function call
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
            return 0;
        }

        [STAThread]
        public static void Main(string[] args)
        {
            try
            {
                // Prevent .Net Exception and raise UG exception
                // Microsoft .NET Framework
                // Debugger has encountered a problem.
                if (Instance != null)
                {
                    // Exceptions are caught and only traced, so a failing run does not surface a
                    // .NET error dialog inside NX.
                    Instance.DoIt(args); // call the non-static version.
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception MAIN: " + ex.Message);
            }
            finally
            {
            }
        }

        //instance methods
        protected virtual void DoIt(string[] args)
        {
            try
            {
                // Subscribe to AssemblyResolve so NX can resolve our assemblies.
                AppDomain domain = AppDomain.CurrentDomain;
                // Must be attached before SetWorker: creating the worker can require referenced
                // assemblies that normal probing cannot find. Removed first, so repeated calls keep
                // a single subscription.
                domain.AssemblyResolve -= new ResolveEventHandler(MyResolveEventHandler);
                domain.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);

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

        protected virtual void StartupDoIt()
        {
            try
            {
                // Subscribe to AssemblyResolve so NX can resolve our assemblies.
                AppDomain domain = AppDomain.CurrentDomain;
                // Same ordering as in DoIt; the handler stays attached once when the library is
                // started through Startup and then run through Main.
                domain.AssemblyResolve -= new ResolveEventHandler(MyResolveEventHandler);
                domain.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);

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

        /// <summary>
        /// The argument is ignored; the same value is returned on every call.
        /// </summary>
        public static int GetUnloadOption(string dummy)
        {
            return _unloadOptions;
        }

        public static int UnloadLibrary()
        {
            if (_worker != null)
            {
                // The worker is closed but kept, so a later SetWorker reuses the closed instance.
                _worker.Close();
            }

            return (0);
        }

        /// <summary>
        /// Add this method to your library if your application library consists of some attached
        /// assemblies without which the main assembly will not be able to load.  This method will 
        /// be called by the CLR to resolve any assemblies which can't be located through normal 
        /// probing rules.
        /// </summary>
        /// <param name="sender">The object raising the event</param>
        /// <param name="args">Event arguments including info on the name of the assembly to be resolved</param>
        /// <returns>The assembly on a successful resolve, otherwise null</returns>
        public static Assembly MyResolveEventHandler(object sender, ResolveEventArgs args)
        {
            Assembly assemblyToReturn = null;

            // load every referenced dll
            Assembly myassembly = Assembly.GetExecutingAssembly();
            AssemblyName[] refs = myassembly.GetReferencedAssemblies();

            bool FoundName = false;
            foreach (AssemblyName refname in refs)
            {
                try
                {
                    // Reduces "Name, Version=..., Culture=..." to the simple name. A full name
                    // without a comma makes IndexOf return -1, Substring throws, and the catch
                    // moves on to the next reference.
                    string myrefname = refname.FullName.Substring(0, refname.FullName.IndexOf(","));

                    string arg_refname = args.Name;
                    if (arg_refname.IndexOf(",") >= 0)
                        arg_refname = arg_refname.Substring(0, arg_refname.IndexOf(","));

                    // Case-insensitive match on the simple name only, so version and public key
                    // are not checked.
                    if (String.Compare(myrefname, arg_refname, true) == 0)
                    {
                        FoundName = true;
                        string filename = arg_refname + ".dll";
                        
						assemblyToReturn = LoadAssembly(filename);
                        if (assemblyToReturn != null)
                        {
                            WriteToLog("Load: " + filename, true);
                        }
                        else
                        {
                            WriteToLog("Not load: " + filename, true);
                        }
                        // Stops at the first matching reference whether or not the load succeeded;
                        // the fallback below runs only when no reference name matched.
                        break;
                    }
                }
                catch (Exception)
                {
                }
            }

            // Names that are not direct references, e.g. resource or transitive assemblies, are
            // still searched as "<name>.dll" on the search path.
            if (!FoundName)
            {
                string arg_filename = args.Name;
                if (arg_filename.IndexOf(",") >= 0)
                    arg_filename = arg_filename.Substring(0, arg_filename.IndexOf(","));
                string filename = arg_filename + ".dll";
                
				assemblyToReturn = LoadAssembly(filename);
                if (assemblyToReturn != null)
                {
                    WriteToLog("Load: " + filename, true);
                }
                else
                {
                    WriteToLog("Not load: " + filename, true);
                }
            }

            return assemblyToReturn;
        }

        public static Assembly LoadAssembly(string filename)
        {
            Assembly loadAssembly = null;

            string fullFilename = "";
            // A null or empty name leaves fullFilename empty, File.Exists returns false, and null
            // is returned.
            if (!string.IsNullOrEmpty(filename))
            {
                // Is filename an absolut filename
                if (File.Exists(filename))
                    fullFilename = Path.GetFullPath(filename);
                else
                    fullFilename = SearchFile(filename, "");
            }
            if (File.Exists(fullFilename))
            {
                try
                {
                    loadAssembly = Assembly.LoadFrom(fullFilename);
                }
                catch (Exception)
                {
                    loadAssembly = null;
                    // Load failures such as a bad image are rethrown to the caller; inside the
                    // resolve handler they are swallowed by its catch.
                    throw;
                }
            }
            return loadAssembly;
        }

        public static string SearchFile(string filename, string searchpath)
        {
            string foundfilename = "";
            if (!string.IsNullOrEmpty(filename))
            {
				WriteToLog("filename: " + filename + "( searchpath=" + searchpath + ")", true);
                if (string.IsNullOrEmpty(searchpath))
                {
                    // With no search path given, PATH is used; if PATH is also empty nothing is
                    // searched and "" is returned.
                    searchpath = Environment.GetEnvironmentVariable("PATH");
					WriteToLog("set searchpath=" + searchpath, true);
                }
                if (!string.IsNullOrEmpty(searchpath))
                {
                    // The current directory always comes first, e.g. "C:\Work;C:\Tools" is
                    // searched as C:\Work then C:\Tools.
                    searchpath = Directory.GetCurrentDirectory() + Path.PathSeparator + searchpath;
                    string[] paths = searchpath.Split(Path.PathSeparator);
                    for (int i = 0; i < paths.Length; i++)
                    {
                        if (!string.IsNullOrWhiteSpace(paths[i]))
                        {
                            string checkfilename = paths[i] + Path.DirectorySeparatorChar + filename;
                            // PATH entries may be quoted; the quotes are stripped from the built
                            // path.
                            checkfilename = checkfilename.Replace("\"", "");
                            // Collapsing "\\" also turns a UNC prefix into a single backslash, so
                            // the check below adds the leading backslash back.
                            checkfilename = checkfilename.Replace("\\\\", "\\");
                            checkfilename = checkfilename.Replace("\\.\\", "\\");
                            if(checkfilename.StartsWith("\\"))
                            {
                                checkfilename = checkfilename.Insert(0, "\\");
                            }
                            if (File.Exists(checkfilename))
                            {
                                foundfilename = checkfilename;
								WriteToLog("File found: " + foundfilename, true);
                                break;
                            }
                        }
                    }
                }
            }
            return foundfilename;
        }

        private static void WriteToLog(string text, bool inst = true)
        {
            // Touching Instance makes sure the constructor has run, so _debugFileSearch and the
            // log file name are set before they are checked.
            if (inst)
                Instance.ToString();
            Trace.WriteLine(text);
            if (_debugFileSearch)
            {
                try
                {
                    using (StreamWriter w = File.AppendText(_debugFileSearchLogFilename))
                    {
                        // The "u" format gives a sortable timestamp such as "2000-01-02
                        // 03:04:05Z"; write failures are ignored so logging never breaks a
                        // resolve.
                        w.WriteLine("{0}; {1}", DateTime.Now.ToString("u"), text);
                    }
                }
                catch
                {
                }
            }
        }
        #endregion


        #region *** Protected ***
        protected void SetWorker()
        {
            if (_worker == null)
            {
                // Created once; later calls keep the existing worker.
                _worker = new RefSetMgrWorker();
            }
        }
        #endregion
    }
}
