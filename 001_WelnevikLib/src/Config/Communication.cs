/*
 * Reaches a product server over HTTP. It pings an internal host first and falls back to an
 * external host when that ping fails. SendAndReceiveData posts an XML request built from the
 * configuration through RequestUserData and turns an XML reply into a CommunicationAnswer.
 * SendToolRating sends a GET with query parameters and reads a "rating=" line from a plain-text
 * reply. Both entry points record in config.Session.InternalUse which host was chosen, so later
 * code can read it. Exceptions are caught and turned into log text rather than rethrown, so an
 * unreachable server or an exception yields null or -1.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.IO;
using System.Xml.Serialization;
using System.Text;

namespace Welnevik.Lib.Config
{
    /// <summary>
    /// Static, so it keeps no per-call state; the only shared member is the logger. Each call works
    /// on the WelnevikConfig it is given or fetches.
    /// </summary>
    public static class Communication
    {
        /// <summary>
        /// Returns the round-trip time in milliseconds on success, otherwise -1, and sets log in
        /// every case, also when Send throws. Callers only test for -1 versus &gt;= 0, so a 0 ms
        /// reply still counts as reachable.
        /// </summary>
        internal static int Ping(string server, out string log)
        {
            StringBuilder sb = new StringBuilder();
            int erg = -1;
            try
            {
                Ping pingSender = new Ping();
                PingOptions options = new PingOptions();

                // Use the default Ttl value which is 128,
                // but change the fragmentation behavior.
                options.DontFragment = true;

                // Create a buffer of 32 bytes of data to be transmitted.
                string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
                byte[] buffer = Encoding.ASCII.GetBytes(data);
                // Milliseconds. A host that answers slower than 120 ms reports a non-success
                // status, so the result stays -1 and the callers switch to the external server.
                int timeout = 120;
                PingReply reply = pingSender.Send(server, timeout, buffer, options);
                if (reply.Status == IPStatus.Success)
                {
                    erg = (int)reply.RoundtripTime;
                    sb.AppendFormat("Try to ping \"{0}\" , result = {1} ({2}ms).", server, reply.Status, erg);
                }
                else
                {
                    sb.AppendFormat("Try to ping \"{0}\" , result = {1}.", server, reply.Status);
                }
            }
            catch (Exception e)
            {
                // Ping.Send reports many failures as a PingException whose inner exception holds
                // the actual cause, so the inner message is logged when there is one.
                if (e.InnerException != null)
                    sb.AppendFormat("Try to ping \"{0}\" , error = {1}.", server, e.InnerException.Message);
                else
                    sb.AppendFormat("Try to ping \"{0}\" , error = {1}.", server, e.Message);
            }

            log = sb.ToString();
            return erg;
        }


        /// <summary>
        /// Discards the log and passes ignorePing as false, so only the server picked by the pings
        /// is contacted.
        /// </summary>
        internal static CommunicationAnswer SendAndReceiveData(WelnevikConfig config)
        {
            string log = "";
            return SendAndReceiveData(config, out log, false);
        }


        /// <summary>
        /// Pings the internal server. If it answers, the internal URL is used; otherwise the
        /// external server is pinged and its URL used. Without ignorePing nothing is posted when
        /// both pings fail, and null is returned. With ignorePing the request goes to both URLs
        /// whatever the pings showed.
        /// </summary>
        internal static CommunicationAnswer SendAndReceiveData(WelnevikConfig config, out string log, bool ignorePing)
        {
            // Process-wide setting: later HttpWebRequests no longer send "Expect: 100-continue",
            // so a POST body goes out at once instead of waiting for an interim server reply.
            ServicePointManager.Expect100Continue = false;

            StringBuilder sb = new StringBuilder();

            // The URL settings are format strings whose {0} is replaced by the host from
            // ProductServer or ProductServerEx. A template without {0} ignores the host.
            string urlIntern = String.Format(config.Common.Product.ProductServerUrl, config.Common.Product.ProductServer);
            string urlExtern = String.Format(config.Common.Product.ProductServerUrlEx, config.Common.Product.ProductServerEx);

            string url = urlIntern;
            CommunicationAnswer answer = null;

            try
            {
                string logBase = "";
                sb.AppendFormat("Ping 1: intern server: \n");
                _log.Info("Ping 1: intern server:");
                int erg = Communication.Ping(config.Common.Product.ProductServer, out logBase);
                sb.AppendLine(logBase);
                _log.Info(logBase);
                sb.AppendLine("");

                // -1 means the internal server gave no successful reply within the ping timeout.
                // The session is then marked external whether or not the external ping succeeds.
                if (erg == -1)
                {
                    url = urlExtern;
                    sb.AppendFormat("Ping 2: extern server: \n", erg);
                    _log.Info("Ping 1: intern server:");
                    erg = Communication.Ping(config.Common.Product.ProductServerEx, out logBase);
                    sb.AppendLine(logBase);
                    _log.Info(logBase);
                    sb.AppendLine("");
                    config.Session.InternalUse = false;
                }
                else
                {
                    config.Session.InternalUse = true;
                }

                // In this mode the pings only set InternalUse and the ping time sent with the
                // request; erg may still be -1 and is passed on as it is.
                if (ignorePing)
                {
                    sb.AppendFormat("Webpage intern: {0}\n", urlIntern);
                    _log.InfoFormat("Webpage intern: {0}", urlIntern);
                    answer = RequestUserData(config, urlIntern, erg, out logBase);
                    sb.AppendLine(logBase);
                    _log.Info(logBase);
                    sb.AppendLine("");

                    sb.AppendFormat("Webpage extern: {0}\n", urlExtern);
                    _log.InfoFormat("Webpage extern: {0}", urlExtern);
                    CommunicationAnswer answerEx = RequestUserData(config, urlExtern, erg, out logBase);
                    // The internal answer wins. The external one is used only when the internal
                    // request produced none, that is, a reply not starting with the XML
                    // declaration or an exception.
                    if (answer == null)
                        answer = answerEx;

                    sb.AppendLine(logBase);
                    _log.Info(logBase);
                    sb.AppendLine("");
                }
                else if (erg >= 0)
                {
                    // Reached only when the chosen server answered its ping; url already points to
                    // that internal or external address.
                    sb.AppendFormat("Webpage: {0}\n", url);
                    _log.InfoFormat("Webpage: {0}", url);
                    answer = RequestUserData(config, url, erg, out logBase);
                    sb.AppendLine(logBase);
                    _log.Info(logBase);
                    sb.AppendLine("");
                }
            }
            catch (Exception e)
            {
                // Ping and RequestUserData catch their own exceptions, so this catches failures
                // such as a null config member or a bad format string. In that case answer stays
                // null.
                sb.AppendFormat("SendAndReceiveData Exception: {0}\n", e.Message);
                _log.WarnFormat("SendAndReceiveData Exception: {0}", e.Message);

                if (e.InnerException != null)
                {
                    sb.AppendFormat("SendAndReceiveData innerException: {0}\n", e.InnerException.Message);
                    _log.WarnFormat("SendAndReceiveData innerException: {0}", e.InnerException.Message);
                }
            }

            log = sb.ToString();
            return answer;
        }

        /// <summary>
        /// Posts the XML from CommunicationRequest.CreateRequest to url and parses the reply. An
        /// answer is returned only when the reply begins exactly with "&lt;?xml ". Otherwise the
        /// reply text before the first declaration, or all of it, goes to log and null is returned.
        /// </summary>
        static CommunicationAnswer RequestUserData(WelnevikConfig config, string url, int pingTime, out string log)
        {
            StringBuilder sb = new StringBuilder();
            CommunicationAnswer answer = null;
            try
            {
                string xml = CommunicationRequest.CreateRequest(config, pingTime);
                UTF8Encoding encoding = new UTF8Encoding();
                // ContentLength below is the UTF-8 byte count, not the string length, so non-ASCII
                // characters in the XML are counted correctly.
                byte[] buffer = encoding.GetBytes(xml);

                Uri uri = new Uri(url);

                // create a http request to send xml
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);

                // get default system proxy and set credentials of current user
                IWebProxy proxy = WebRequest.GetSystemWebProxy();
                // The system proxy gets the current user's default credentials, so the request can
                // pass an authenticating proxy without a stored password.
                proxy.Credentials = (NetworkCredential)CredentialCache.DefaultCredentials;
                request.Proxy = proxy;

                request.Method = "POST";
                request.UserAgent = "Mozilla/5.0 (WELNEVIK Group)";
                // Milliseconds; HttpWebRequest applies this to GetRequestStream and GetResponse.
                // SendToolRating uses 5000.
                request.Timeout = 15000;
                request.ContentType = "application/xml";
                request.ContentLength = buffer.Length;

                // Write data
                Stream postData = request.GetRequestStream();
                postData.Write(buffer, 0, buffer.Length);
                // The request stream has to be closed before GetResponse so the body is complete
                // when the request is sent.
                postData.Close();

                WebResponse response = request.GetResponse();

                string s = "";
                // A reply without a Content-Length header (e.g. chunked) reports -1 and is read
                // to its end as well; only an empty reply is skipped.
                if (response.ContentLength != 0)
                {
                    Stream responseStream = response.GetResponseStream();
                    Encoding encode = Encoding.GetEncoding("utf-8");
                    Char[] read = new Char[256];
                    StreamReader streamRead = new StreamReader(responseStream, encode);
                    // Reads 256-character chunks. The loop ends only when Read returns 0 at end of
                    // stream, not on a short read.
                    int count = streamRead.Read(read, 0, 256);
                    StringBuilder sb2 = new StringBuilder();
                    while (count > 0)
                    {
                        String str = new String(read, 0, count);
                        sb2.Append(str);
                        count = streamRead.Read(read, 0, 256);
                    }
                    s = sb2.ToString();
                    streamRead.Close();
                }
                response.Close();

                // The declaration must sit at index 0, so leading whitespace makes the reply count
                // as non-XML. An empty reply also lands here and logs nothing.
                if (s.IndexOf("<?xml ") != 0)
                {
                    string data = s;
                    int index = data.Length;
                    // Example: the reply "Error<?xml ..." logs "Error". With no declaration at
                    // all, index stays at the length and the whole reply is logged.
                    if (data.IndexOf("<?xml ") > 0)
                        index = data.IndexOf("<?xml ");

                    data = data.Substring(0, index);
                    sb.Append(data);
                }
                else
                {
                    // ReadAnswer returns an object even when the XML does not deserialize, so a
                    // reply starting with the declaration always yields a non-null answer.
                    answer = CommunicationAnswer.ReadAnswer(s);
                    sb.Append("Request received. (length=" + s.Length + ") " + s.Substring(0, 45) + "...");
                }
            }
            catch (Exception e)
            {
                sb.AppendFormat("SendAndReceiveData Exception: {0}\n", e.Message);
                if (e.InnerException != null)
                    sb.AppendFormat("SendAndReceiveData innerException: {0}\n", e.InnerException.Message);
            }
            log = sb.ToString();
            return answer;
        }


        /// <summary>
        /// Sends a tool rating to the tools server, picked by the same internal-then-external ping
        /// order, and returns the rating the server sends back. It returns -1 when both pings fail,
        /// on an exception, or when no rating line is found. A rating line whose value does not
        /// parse yields 0, because int.TryParse sets its out value to 0 on failure.
        /// </summary>
        public static int SendToolRating(string toolname, int rating)
        {
            int ret = -1;
            // Uses the shared configuration instance, so its Session.InternalUse is changed as a
            // side effect.
            WelnevikConfig config = WelnevikConfig.GetInstance();

            StringBuilder sb = new StringBuilder();

            string server = config.Common.Product.ProductServer;
            // ToolsServerUrl and ToolsServerUrlEx take the host as {0}, like the product URLs.
            string url = String.Format(config.Common.Product.ToolsServerUrl, server);

            try
            {
                string log = "";

                sb.AppendFormat("Ping 2 intern server: \n");
                int erg = Communication.Ping(server, out log);
                sb.AppendLine(log);
                if (erg == -1)
                {
                    server = config.Common.Product.ProductServerEx;
                    url = String.Format(config.Common.Product.ToolsServerUrlEx, server);
                    sb.AppendFormat("Ping 2 extern server: \n", erg);
                    erg = Communication.Ping(server, out log);
                    sb.AppendLine(log);
                    config.Session.InternalUse = false;
                }
                else
                {
                    config.Session.InternalUse = true;
                }

                // Sent only when one of the pings succeeded. For example, tool "x", rating 4 and
                // login "u" append "?tool=x&rating=4&user=u" to the formatted URL.
                if (erg >= 0)
                {
                    // read session data from server
                    Uri uri = new Uri(url + "?tool=" + toolname + "&rating=" + rating + "&user=" + config.Workstation.CurrentLogin);

                    HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(uri);

                    // get default system proxy and set credentials of current user
                    IWebProxy proxy = WebRequest.GetSystemWebProxy();
                    proxy.Credentials = (NetworkCredential)CredentialCache.DefaultCredentials;
                    webrequest.Proxy = proxy;


                    webrequest.Method = "GET";
                    webrequest.UserAgent = "Mozilla/5.0 (WELNEVIK Group)";
                    webrequest.Timeout = 5000;

                    WebResponse webResponse = webrequest.GetResponse();
                    string s = "";
                    if (webResponse.ContentLength != 0)
                    {
                        Stream responseStream = webResponse.GetResponseStream();
                        Encoding encode = Encoding.GetEncoding("utf-8");
                        Char[] read = new Char[256];
                        StreamReader streamRead = new StreamReader(responseStream, encode);
                        int count = streamRead.Read(read, 0, 256);
                        StringBuilder sb2 = new StringBuilder();
                        while (count > 0)
                        {
                            String str = new String(read, 0, count);
                            sb2.Append(str);
                            count = streamRead.Read(read, 0, 256);
                        }

                        s = sb2.ToString();
                        streamRead.Close();
                    }
                    webResponse.Close();

                    if (!String.IsNullOrEmpty(s))
                    {
                        // The reply is read as lines of key=value pairs. Lines starting with an
                        // apostrophe are skipped, and each line is split at its first '=' only, so
                        // a value may itself contain '='.
                        string[] values = s.Split('\n');
                        foreach (string value in values)
                        {
                            if (value.StartsWith("'"))
                                continue;
                            string[] parts = value.Split(new char[] { '=' }, 2);
                            if (parts.Length == 2)
                            {
                                if (String.Compare(parts[0], "rating", true) == 0)
                                {
                                    string answer = parts[1];
                                    // A trailing "<br>" is cut off so that an HTML line break
                                    // after the number does not stop parsing.
                                    if (answer.EndsWith("<br>"))
                                        answer = answer.Remove(answer.Length - 4);
                                    // Each matching line overwrites ret, so the last rating line
                                    // wins; the key compare ignores case.
                                    int.TryParse(answer, out ret);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                sb.AppendFormat("Exception: {0}\n", e.Message);
                sb.AppendFormat("  {0}\n", e.StackTrace);
            }
            return ret;
        }

        /// <summary>
        /// Logger named after this class. Only SendAndReceiveData writes to it; Ping and
        /// RequestUserData hand their text back through log instead.
        /// </summary>
        private static readonly log4net.ILog _log =
          log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
