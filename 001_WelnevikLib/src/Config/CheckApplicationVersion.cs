/*
 * Builds an update-check request from the configured update-service URL and its parameters, sends
 * it asynchronously with WebClient, and exposes the outcome through properties the caller polls.
 * Run fills the parameter map, reading the installed version from the registry, and then calls
 * StartApplicationCheck, which builds the query string and starts the download. The completion
 * handler stores the response text or an error flag, and only then sets CheckFinished. A caller
 * calls Run, polls CheckFinished until it is true, and then reads Error and Result.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Threading;

namespace Welnevik.Lib.Config
{
    public class CheckApplicationVersion
    {
        /// <summary>
        /// Cleared at the start of Run. Set again when the request cannot be started, or when the
        /// completion handler has stored its outcome.
        /// </summary>
        private bool _checkFinished = false;
        private bool _error = false;
        private String _result;
        /// <summary>
        /// Query parameters by name. The map lives as long as the object, so a later Run overwrites
        /// the names it sets again and keeps all other entries.
        /// </summary>
        private Dictionary<String, String> _parameters = new Dictionary<string, string>();
        private WelnevikConfig _config = null;

        public CheckApplicationVersion()
        {
            _config = WelnevikConfig.GetInstance();
        }

        /// <summary>
        /// Prefers the key under Wow6432Node and falls back to the native WELNEVIK key, then reads
        /// the Version value of the app's subkey. Returns an empty string for an empty name or a
        /// missing key, and null when the subkey has no Version value. A non-string value makes the
        /// cast throw; that is logged and the empty string is kept.
        /// </summary>
        private String getVersionString(String appname)
        {
            String returnvalue = "";
            if (!String.IsNullOrEmpty(appname))
            {
                RegistryKey regVersion = Registry.LocalMachine;
                RegistryKey regKeyWow = regVersion.OpenSubKey(@"SOFTWARE\Wow6432Node\WELNEVIK");
                if (regKeyWow == null)
                {
                    regKeyWow = regVersion.OpenSubKey(@"SOFTWARE\WELNEVIK");
                }
                if (regKeyWow != null)
                {
                    try
                    {
                        RegistryKey regApp = regKeyWow.OpenSubKey(appname);
                        if (regApp != null)
                        {
                            returnvalue = (String)regApp.GetValue("Version");
                            regApp.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("Exception: " + ex.Message);
                    }
                    regKeyWow.Close();
                }
            }
            return returnvalue;
        }

        /// <summary>
        /// Returns true only when the request was handed to WebClient, so the answer arrives later
        /// and must be awaited through CheckFinished. Returns false when checkConfig or the config
        /// is null, or when StartApplicationCheck fails.
        /// </summary>
        public bool Run(FeatureAppCheckUpdateService checkConfig)
        {
            bool retVal = false;

            // Cleared first so that a flag left true by an earlier run is not mistaken for this
            // one.
            CheckFinished = false;          // Flag setzen
            if (checkConfig != null && _config != null)
            {
                // Parameter ID 1 formats in the application name, ID 2 the installed version, any
                // other ID is used as is. Without a url element there are no parameters, and the
                // check reports false.
                foreach (CommonUrlLinkParameter param in (_config.Common.UpdateService.Url ?? new CommonUrlLink()).Parameter)
                {
                    switch (param.ID)
                    {
                        case 1:
                            _parameters[param.Name] = String.Format(param.Value, checkConfig.AppName);
                            break;

                        case 2:
                            _parameters[param.Name] = String.Format(param.Value, getVersionString(checkConfig.AppName));
                            break;

                        default:
                            _parameters[param.Name] = param.Value;
                            break;
                    }
                }

                retVal = StartApplicationCheck();

                if (!retVal)
                    CheckFinished = true;       // Wenn der Aufruf schief geht, muss auch der Flag gesetzt werden!
            }
            return retVal;
        }

        /// <summary>
        /// Needs at least three parameters and a non-blank server URL. Otherwise, or on any
        /// exception, it returns false without sending anything.
        /// </summary>
        private bool StartApplicationCheck()
        {
            bool retVal = false;

            if (_parameters != null && _parameters.Count >= 3)
            {
                try
                {
                    //Proxy-Einstellungen über die Credentials aus der Arbeitstation ermöglichen
                    NetworkCredential credentials = CredentialCache.DefaultNetworkCredentials;

                    WebClient client = new WebClient();
                    client.Proxy = WebRequest.DefaultWebProxy;
                    client.Proxy.Credentials = credentials;

                    // Polls up to 20 times at 100 ms, about two seconds, for the client to become
                    // idle.
                    int waitTime = 0;
                    while (client.IsBusy && waitTime < 20)
                    {
                        Thread.Sleep(100);
                        waitTime++;
                    }

                    if (!client.IsBusy)
                    {
                        client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);

                        String serverurl = _config.Common.UpdateService.Url.Url;
                        if (!String.IsNullOrWhiteSpace(serverurl))
                        {
                            // Appends parameters in the map's enumeration order, with '?' before
                            // the first and '&' before each later one. For example, base U with
                            // a=x and b=y gives U?a=x&b=y.
                            StringBuilder sb = new StringBuilder(serverurl);
                            bool first = true;
                            foreach (KeyValuePair<String, String> keyValue in _parameters)
                            {
                                if (first)
                                {
                                    sb.Append("?");
                                    first = false;
                                }
                                else
                                {
                                    sb.Append("&");
                                }
                                sb.AppendFormat("{0}={1}", keyValue.Key, keyValue.Value);
                            }
                            if (!String.IsNullOrEmpty(sb.ToString()))
                            {
                                client.DownloadStringAsync(new Uri(sb.ToString()));
                                retVal = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Exception CheckVersion: " + ex.Message);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reading e.Result throws when the download failed or was cancelled, so the catch sets
        /// Error to true and leaves Result unchanged. CheckFinished is set last, so a caller that
        /// sees it true also sees the final Error and Result.
        /// </summary>
        private void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                Trace.WriteLine("CheckVersion result: " + e.Result);
                Error = false;
                Result = e.Result;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception CheckVersion: " + ex.Message);
                Error = true;
            }
            ((WebClient)sender).Dispose();
            CheckFinished = true;
        }

        public bool CheckFinished { get => _checkFinished; private set => _checkFinished = value; }

        public bool Error { get => _error; private set => _error = value; }

        public String Result { get => _result; private set => _result = value; }
    }
}
