/*
 * Wraps access to a running NX session. Init fetches the Session, UFSession and UI objects, caches
 * them in fields and exposes them through properties, and IsInit records whether the first two
 * were obtained. Before that, Init can poll the license server through CheckNXLicense and wait
 * while all licenses of the configured bundles are taken. CheckNXLicense runs the FlexLM lmutil
 * tool once per bundle and sums the issued and in-use counts parsed from its output. SaveSysLog
 * copies the session log file; failures inside the try blocks are logged through one static
 * log4net logger rather than thrown.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Xml.Serialization;
using NXOpen;
using NXOpen.Assemblies;
using NXOpen.BlockStyler;
using NXOpen.UF;
using NXOpen.Utilities;

namespace Welnevik.NX
{
    public class NXBasic : IDisposable
    {
        /// <summary>
        /// Init standard nx session
        /// </summary>
        public NXBasic()
        {
        }

        /// <summary>
        /// Clears IsInit when the object is collected without a prior Dispose.
        /// </summary>
        ~NXBasic()
        {
            _isInit = false;
            Dispose(false);
        }

        /// <summary>
        /// Because finalization is suppressed, an explicit Dispose leaves IsInit unchanged.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Marks the object disposed in both branches; no field is released in either.
        /// </summary>
        private void Dispose(bool disposing)
        {
            try
            {
                if (!this._disposed)
                {
                    if (disposing)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception: " + ex);
            }

            this._disposed = true;
        }

        /// <summary>
        /// Was this module initialized with an NX session
        /// </summary>
        public bool IsInit
        {
            get { return _isInit; }
        }

        /// <summary>
        /// try to initialize the NX session objects
        /// </summary>
        /// <returns></returns>
        public bool Init()
        {
            return Init(true, false);
        }

        /// <summary>
        /// generateError only chooses whether an unavailable session is logged as an error or as a
        /// warning; the return value is the same. Session objects already obtained are kept, so a
        /// repeated call retries only the missing ones. UI is requested again on every call once
        /// both sessions exist.
        /// </summary>
        public bool Init(bool generateError, bool checkLicenseFirst)
        {
            bool result = false;

            if (checkLicenseFirst)
            {
                // The first Next(30) draw is discarded; later draws add 0 to 29 seconds of jitter.
                Random random = new Random();
                random.Next(30);
                int all = 0;
                int inUse = 0;
                bool licOk = CheckNXLicense(out all, out inUse);
                _log.InfoFormat("License check: All {0}, In use {1}", all, inUse);
                int count = 1;
                int maxCount = 5;
                int sleepTimeInS = 45;
                // Waiting happens only when the check succeeded, reported at least one license and
                // found all of them in use. count starts at 1 and stops at 5, so there are at most
                // four waits of 45 to 74 seconds each, about five minutes at worst. After the loop
                // the session is requested whether or not a license became free.
                while (licOk && (all > 0) && (inUse >= all) && (count < maxCount))
                {
                    int sleep = sleepTimeInS + random.Next(30);
                    _log.InfoFormat("All License in use I try it in {0}s again.", sleep);
                    System.Threading.Thread.Sleep(sleep * 1000);
                    licOk = CheckNXLicense(out all, out inUse);
                    _log.InfoFormat("License check: All {0}, In use {1}", all, inUse);
                    count++;
                }
            }

            try
            {

                // Each step runs only if the earlier one succeeded. Its exception is logged as
                // fatal and leaves the field null instead of leaving Init.
                if (_session == null)
                {
                    _log.Debug("Get Session!");
                    try
                    {
                        _session = Session.GetSession();
                    }
                    catch (Exception ex)
                    {
                        _log.Fatal("NXBasic.Init", ex);
                    }
                }

                if (_session != null)
                {
                    if (_ufSession == null)
                    {
                        _log.Debug("Get UFSession!");
                        try
                        {
                            _ufSession = UFSession.GetUFSession();
                        }
                        catch (Exception ex)
                        {
                            _log.Fatal("NXBasic.Init (2)", ex);
                        }
                    }
                }

                // A missing UI is logged only as a warning and does not affect the result.
                if(_session != null && _ufSession != null)
                {
                    _log.Debug("Get UI!");
                    try
                    {
                        _ui = UI.GetUI();
                    }
                    catch (Exception ex)
                    {
                        _log.Warn("NXBasic.Init (4)", ex);
                    }
                }


                // Success needs Session and UFSession; UI may still be null.
                if ((_session != null) && (_ufSession != null))
                {
                    result = true;
                }
                else
                {
                    if (_session == null)
                        _log.Debug("Welnevik.NX - Session not init!");
                    if (_ufSession == null)
                        _log.Debug("Welnevik.NX - UFSession not init!");
                    if (_ui == null)
                        _log.Debug("Welnevik.NX - UI not init!");

                    if(generateError)
                        _log.Error("NXSession not availible!");
                    else
                        _log.Warn("NXSession not availible!");
                }
            }
            catch(Exception ex)
            {
                _log.Fatal("NXBasic.Init (99)", ex);
            }

            // Assigned on every call, so a failed retry turns IsInit back to false.
            _isInit = result;
            return result;
        }

        /// <summary>
        /// Needs UGS_LICENSE_BUNDLE (bundle names separated by semicolons), UGS_LICENSE_SERVER and
        /// UGII_ROOT_DIR; lmutil.exe is looked up in the UGFLEXLM folder beside the NX root folder.
        /// Example: bundles A;B, with A reporting 10 issued and 3 in use and B 5 issued and 5 in
        /// use, give all 15, inUse 8 and a result of true. The result is true once any bundle line
        /// was parsed; exceptions are logged and keep the counts gathered so far.
        /// </summary>
        public static bool CheckNXLicense(out int all, out int inUse)
        {
            bool start = false;
            all = 0;
            inUse = 0;

            try
            {
                string bundle   = Environment.GetEnvironmentVariable("UGS_LICENSE_BUNDLE");
                string server   = Environment.GetEnvironmentVariable("UGS_LICENSE_SERVER");
                string lmExePath= Environment.GetEnvironmentVariable("UGII_ROOT_DIR") + System.IO.Path.DirectorySeparatorChar + ".." + System.IO.Path.DirectorySeparatorChar + "UGFLEXLM";

                if (!string.IsNullOrEmpty(bundle) && !string.IsNullOrEmpty(server) && !string.IsNullOrEmpty(lmExePath))
                {
                    String[] bundels = bundle.Split(';');
                    foreach (string b in bundels)
                    {
                        string exeFile = lmExePath + System.IO.Path.DirectorySeparatorChar + "lmutil.exe";
                        // Quotes are removed from the server and bundle values before each is
                        // wrapped in quotes on the command line.
                        string arg = "lmstat -c \"" + server.Replace("\"", "") + "\" -f \"" + b.Replace("\"", "") + "\"";

                        Process process = new Process();
                        process.StartInfo.RedirectStandardOutput = true;
                        // Do not wants to see a cmd window
                        process.StartInfo.CreateNoWindow = true;
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.Arguments = arg;
                        process.StartInfo.FileName = exeFile;
                        process.Start();
                    
                        // Reading all output before WaitForExit keeps the child process from
                        // blocking on a full output pipe.
                        string output   = process.StandardOutput.ReadToEnd();
                        process.WaitForExit();
                        int exitCode    = process.ExitCode;
                        process.Close();
                    
                        if (exitCode == 0)
                        {
                            // Matches the lmstat summary line, including its double spaces. Only
                            // the first matching row per bundle is counted, and rows are split on
                            // CRLF only.
                            string regEx = "^Users of " + b + ":  \\(Total of (\\d+) licenses issued;  Total of (\\d+) licenses in use\\)$";
                            string[] rows = output.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string row in rows)
                            {
                                Match match = Regex.Match(row.Trim(), regEx, RegexOptions.IgnoreCase);
                                // The pattern has exactly two capture groups besides the whole
                                // match, so Groups.Count is 3 on success.
                                if (match.Success && match.Groups.Count == 3)
                                {
                                    string g1 = match.Groups[1].Value;
                                    int g1I;
                                    if (int.TryParse(g1, out g1I))
                                        all += g1I;
                                    string g2 = match.Groups[2].Value;
                                    int g2I;
                                    if (int.TryParse(g2, out g2I))
                                        inUse += g2I;
                                    start = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            _log.WarnFormat("License check result: {0}", exitCode);
                            // A failing lmutil run stops the loop; bundles already summed keep
                            // their counts.
                            break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                _log.Fatal("NXBasic.CheckNXLicense", ex);
            }


            return start;
        }

        public Session Session
        {
            get { return _session; }
            protected set { _session = value; }
        }

        public UFSession UFSession
        {
            get { return _ufSession; }
            protected set { _ufSession = value; }
        }

        public UI UI
        {
            get { return _ui; }
            protected set { _ui = value; }
        }

        /// <summary>
        /// Copy the NX syslog to the given file
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool SaveSysLog(string filename)
        {
            bool result = false;
            // Without a session nothing is copied. An existing target file is deleted first
            // because File.Copy without the overwrite flag throws on an existing target; if the
            // delete or the copy fails, the exception is logged and false is returned.
            if (_session != null)
            {
                string  CurrentLogFile = _session.LogFile.FileName;
                try
                {
                    if(System.IO.File.Exists(filename))
                    {
                        System.IO.File.Delete(filename);
                    }

                    if (!System.IO.File.Exists(filename))
                    {
                        System.IO.File.Copy(CurrentLogFile, filename);
                        result = true;
                    }
                    else
                    {
                        _log.Warn("Logfile already exist!");
                    }
                }
                catch(Exception ex)
                {
                    _log.WarnFormat("Syslog can't copy! {0}", ex.Message);
                }
            }

            return result;
        }


        /// <summary>
        /// static logger object for all Methods
        /// </summary>
        [NonSerialized]
        protected static readonly log4net.ILog _log   = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        
        private bool            _disposed;
        private bool            _isInit;
        /// <summary>
        /// Set by Init and kept for the object's lifetime; the protected property setters let
        /// subclasses replace them.
        /// </summary>
        private Session         _session;
        private UFSession       _ufSession;
        private UI              _ui;
    }

}
