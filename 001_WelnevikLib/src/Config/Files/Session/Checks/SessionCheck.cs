/*
 * Runs a fixed series of session checks against a configuration and returns their outcomes as a
 * list of CheckResult entries. A null config or a null Session yields a single Error entry and
 * nothing else. Otherwise the checks run in this order: operating system, profile (only when a
 * shortcut is given), update service, then location. Each result goes through AddCheckToList,
 * which logs it, appends it and pumps pending window messages. An exception escaping a check ends
 * the series, keeps the results gathered so far and adds one "Checkengine" error entry.
 */
namespace Welnevik.Lib.Config.Files.Session.Checks
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.ServiceProcess;
    using System.Windows.Forms;
    using log4net;

    /// <summary>
    /// CheckResult
    /// </summary>
    public class CheckResult
    {
        public CheckResult()
        {
        }

        public string Title;
        public string ResultText;
        /// <summary>
        /// Check keeps a profile result only when this is not Ok, so a permitted profile leaves no
        /// entry in the list.
        /// </summary>
        public CheckStatus Status;
        /// <summary>
        /// Every check in this class that sets this field sets it to an empty string.
        /// </summary>
        public string HelpUrl;
    }

    /// <summary>
    /// Summary description for Check.
    /// </summary>
    public static class SessionCheck
    {
        /// <summary>
        /// One logger is shared by all checks, and every result added to a list is written to it at
        /// Info level.
        /// </summary>
        [field: NonSerialized]
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Check

        /// <summary>
        /// Convenience overload that passes checkAll as false.
        /// </summary>
        public static List<CheckResult> Check(WelnevikConfig config, FeatureShortcut shortcut)
        {
            return Check(config, shortcut, false);
        }

        public static List<CheckResult> Check(WelnevikConfig config, FeatureShortcut shortcut, bool checkAll)
        {
            List<CheckResult> output = new List<CheckResult>();
            // Null config and null Session are reported as results rather than thrown, so a caller
            // always gets a non-null list.
            if (config == null)
            {
                CheckResult locResult = new CheckResult();
                locResult.Title = "WELNEVIK-Config";
                locResult.Status = CheckStatus.Error;
                locResult.ResultText = "WELNEVIK.Config object is NULL!";
                AddCheckToList(locResult, output);
            }
            else if (config.Session == null)
            {
                CheckResult locResult = new CheckResult();
                locResult.Title = "WELNEVIK-Config.Session";
                locResult.Status = CheckStatus.Error;
                locResult.ResultText = "WELNEVIK.Config.Session object is NULL!";
                AddCheckToList(locResult, output);
            }
            else
            {
                // A single try covers every check, so an exception in one skips all the checks
                // after it.
                try
                {
                    // CheckOs catches its own exceptions, so an OS lookup failure becomes an Error
                    // entry and the later checks still run.
                    AddCheckToList(CheckOs(config), output);

                    if (shortcut != null || checkAll)
                    {
                        // Checks only for start application
                        if (shortcut != null)
                        {
                            CheckResult result = CheckProfile(config);
                            // An allowed profile produces no entry; only Error outcomes reach the
                            // list.
                            if (result.Status != CheckStatus.Ok) AddCheckToList(result, output);
                        }
                    }

                    // CheckUpdateService has no try of its own, so any exception it throws lands
                    // in the catch below and ends the series.
                    AddCheckToList(CheckUpdateService(config), output);

                    AddCheckToList(new SessionCheckLocation(config), output);
                }
                catch (Exception exp)
                {
                    CheckResult locResult = new CheckResult();
                    locResult.Title = "Checkengine";
                    locResult.Status = CheckStatus.Error;
                    // Only the exception message is kept in the result; the stack trace is not
                    // recorded.
                    locResult.ResultText = "Check Exception: " + exp.Message;

                    AddCheckToList(locResult, output);
                }
            }
            return output;
        }

        /// <summary>
        /// Update result in the resultlog
        /// </summary>
        /// <param name="result"></param>
        /// <param name="list"></param>
        private static void AddCheckToList(CheckResult result, List<CheckResult> list)
        {
            // Null results are skipped without logging.
            if (result != null)
            {
                _log.InfoFormat("Check {0}: {1} - {2}", result.Title, result.Status.ToString(), result.ResultText);

                list.Add(result);

                // DoEvents processes queued window messages between checks so a form showing
                // progress can repaint, and it lets other UI events run before the next check.
                Application.DoEvents();
            }
        } // private void AddCheckToList(CheckResult result, List<CheckResult> list)

        private static void AddCheckToList(SessionCheckObject checkObject, List<CheckResult> list)
        {
            if (checkObject != null)
            {
                // The check object does its work here, when it is added, not when it is
                // constructed.
                CheckResult result = checkObject.Run();

                _log.InfoFormat("Check {0}: {1} - {2}", result.Title, result.Status.ToString(), result.ResultText);

                list.Add(result);

                Application.DoEvents();
            }
        }
        #region Sub-Rotine's

        private static CheckResult CheckUpdateService(WelnevikConfig config)
        {
            CheckResult result = new CheckResult();
            result.Title = "Update Service";
            result.HelpUrl = "";

            // A missing service is an Error, which is stronger than the Warning or Info given when
            // the service exists but misbehaves.
            if (config.Session.UpdateService.Exist)
            {
                // The three conditions are tested independently and each appends its own sentence,
                // so the text can name several problems. For example, a stopped service with
                // inactive notify gives "Service is not running! UpdateService notify is not
                // running! " with Status Warning.
                bool error = false;
                string text = "";

                if (config.Session.UpdateService.OldService)
                {
                    error = true;
                    text += "Old update service active. Please inform support@helpdesk.example . ";
                }
                if (config.Session.UpdateService.Status != ServiceControllerStatus.Running)
                {
                    error = true;
                    text += "Service is not running! ";
                }
                if (!config.Session.UpdateService.NotifyActive)
                {
                    error = true;
                    text += "UpdateService notify is not running! ";
                }

                if (error)
                {
                    // A case-insensitive match of the session location id against this fixed code
                    // downgrades the problem to Info instead of Warning.
                    if (String.Compare(config.Session.Location.Id, "cx", true) == 0)
                        result.Status = CheckStatus.Info;
                    else
                        result.Status = CheckStatus.Warning;
                }
                else
                    result.Status = CheckStatus.Ok;

                // The text is empty exactly when no problem was found, which is also the Ok case.
                if (String.IsNullOrEmpty(text))
                    result.ResultText = string.Format("Update Service is OK!");
                else
                    result.ResultText = string.Format("{0}", text);
            }
            else
            {
                result.Status = CheckStatus.Error;
                result.ResultText = String.Format("UpdtaeService not found!");
            }
            return result;
        } // private CheckResult CheckUpdateService()

        private static CheckResult CheckProfile(WelnevikConfig config)
        {
            CheckResult result = new CheckResult();
            result.Title = "Profile";

            // A null or disabled profile means use is not allowed. An enabled profile whose Exist
            // is false is still an Error, but with the missing-features message.
            if (config.Session.GlobalSettings.CurrentProfile != null && config.Session.GlobalSettings.CurrentProfile.Enabled)
            {
                if (config.Session.GlobalSettings.CurrentProfile.Exist)
                {
                    result.Status = CheckStatus.Ok;
                    result.ResultText = String.Format("Profile use allowed.");
                }
                else
                {
                    result.Status = CheckStatus.Error;
                    result.ResultText = String.Format("Not all needed features installed!");
                }
            }
            else
            {
                result.Status = CheckStatus.Error;
                result.ResultText = String.Format("You are not allowed to use this Profile!");
            }

            return result;
        } // private CheckResult CheckProfile()

        private static CheckResult CheckOs(WelnevikConfig config)
        {
            CheckResult result = new CheckResult();
            result.Title = "Operatingsystem";
            result.HelpUrl = "";

            try
            {
                // An unsupported OS is only a Warning, while an exception while reading OS data is
                // an Error.
                if (config.Workstation.OS.IsOSSupported)
                {
                    result.Status = CheckStatus.Ok;
                    result.ResultText = string.Format("Operatingsystem OK ({0})", config.Workstation.OS.FullOSName);
                }
                else
                {
                    result.Status = CheckStatus.Warning;
                    result.ResultText = string.Format("Operatingsystem not supported (found: {0}; required: {1})", config.Workstation.OS.FullOSName, config.Workstation.OS.GetSupportedOS());
                }
            }
            catch (Exception exp)
            {
                result.Status = CheckStatus.Error;
                result.ResultText = String.Format("Operatingsystem check exception: {0}", exp.Message);
            }
            return result;
        } // private CheckResult CheckOS()
        #endregion
        #endregion
    } // class Check
} // namespace Welnevik.Lib.Config.Files.Session.Checks
