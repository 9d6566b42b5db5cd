// Stand-in for the company portal server (not the portal): an HTTP server on HttpListener that
// answers what Welnevik.Lib asks, worked out from its own data files (folder set in its settings):
//   rights.xml    the catalogue of brands, locations, departments, features and profiles, in the
//                 client's own <userrights> format (the same as welnevik_globalsettings.cfg.xml)
//   groups.xml    the user groups: <group code= name= description= profiles="ID ID">, members
//                 <user>DOMAIN\login</user>, <location>ID</location>, <brand>ID</brand> and
//                 <department>ID</department>, the ids the client sends
//   ratings.txt   written: one line per tool rating, "date<TAB>tool<TAB>rating<TAB>user"
//   versions.xml  <versions><app name= os= version= /></versions>, the current versions
//   news.xml      <news><item ...></news>, the news in the client's format (XmlNews)
// The pages, by the last part of the path:
//   request.php  POST <request><data>encrypted inventory</data></request>, answers
//                <answer><data>the user's rights, encrypted as Global.SaveCrypt writes</data></answer>
//   rating.php   GET ?tool=&rating=&user=, records it, answers "rating=" the tool's mean rating
//   version.php  GET ?app=&version=&os=, answers "app=", "version=" (current) and "result="
//                (current, update or unknown)
//   news.php     GET ?all=1 every news, ?k1caxprofile=PROFILE the active news of that profile and
//                of all profiles, else the active news of all profiles
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Welnevik.Config;
using Welnevik.Lib.Config;

namespace PortalServer
{
    /// <summary>
    /// The portal server: Start listens on http://HOST:PORT/ and answers each request on its own
    /// thread, one after the other; Dispose stops it.
    /// </summary>
    public class Server : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private Thread _thread;

        public string Host { get; private set; }
        public int Port { get; private set; }
        public string DataFolder { get; private set; }

        /// <summary>
        /// Reads the settings file (host, port, data folder relative to the file); a missing file
        /// or element leaves the default localhost, 8642 and the folder Data beside it.
        /// </summary>
        public Server(string settingsFile)
        {
            Host = "localhost";
            Port = 8642;
            string folder = Path.GetDirectoryName(Path.GetFullPath(settingsFile));
            DataFolder = Path.Combine(folder, "Data");
            if (File.Exists(settingsFile))
            {
                XmlDocument settings = new XmlDocument();
                settings.Load(settingsFile);
                XmlNode node = settings.SelectSingleNode("/portalserver/host");
                if (node != null)
                    Host = node.InnerText.Trim();
                node = settings.SelectSingleNode("/portalserver/port");
                if (node != null)
                    Port = int.Parse(node.InnerText.Trim(), CultureInfo.InvariantCulture);
                node = settings.SelectSingleNode("/portalserver/data");
                if (node != null)
                    DataFolder = Path.Combine(folder, node.InnerText.Trim());
            }
        }

        public string Url
        {
            get { return string.Format("http://{0}:{1}/", Host, Port); }
        }

        public void Start()
        {
            _listener.Prefixes.Add(Url);
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true, Name = "PortalServer" };
            _thread.Start();
        }

        public void Dispose()
        {
            if (_listener.IsListening)
                _listener.Stop();
            _listener.Close();
            if (_thread != null)
                _thread.Join(5000);
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    // Stopped.
                    break;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("PortalServer: {0} {1}: {2}", context.Request.HttpMethod, context.Request.Url, ex.Message);
                    try
                    {
                        Write(context.Response, 500, "text/plain", "error=" + ex.Message);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            Console.WriteLine("PortalServer: {0} {1}", request.HttpMethod, request.Url);
            string page = request.Url.Segments.Last().ToLowerInvariant();
            if (page == "request.php" && request.HttpMethod == "POST")
            {
                string body;
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                string rights = UserRights(body);
                if (rights == null)
                    Write(context.Response, 400, "text/plain", "error=no request");
                else
                    Write(context.Response, 200, "text/xml; charset=utf-8", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<answer>\n <data>" + rights + "</data>\n</answer>\n");
            }
            else if (page == "rating.php")
            {
                string answer = Rating(request.QueryString["tool"], request.QueryString["rating"], request.QueryString["user"]);
                Write(context.Response, answer == null ? 400 : 200, "text/plain; charset=utf-8", answer ?? "error=tool, rating and user expected");
            }
            else if (page == "version.php")
            {
                Write(context.Response, 200, "text/plain; charset=utf-8", Version(request.QueryString["app"], request.QueryString["version"], request.QueryString["os"]));
            }
            else if (page == "news.php")
            {
                Write(context.Response, 200, "text/xml; charset=utf-8", News(request.QueryString["all"] == "1", request.QueryString["k1caxprofile"]));
            }
            else
            {
                Write(context.Response, 404, "text/plain", "error=not found");
            }
        }

        private static void Write(HttpListenerResponse response, int status, string contentType, string text)
        {
            byte[] bytes = new UTF8Encoding(false).GetBytes(text);
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
        }

        /// <summary>
        /// The rights for the user, location, brand and department the encrypted request names: the
        /// catalogue of rights.xml with the groups the user is in and their profiles, as the text
        /// Global.SaveCrypt writes. Null when the request holds no readable data.
        /// </summary>
        private string UserRights(string body)
        {
            Match data = Regex.Match(body, "<data>(.*?)</data>", RegexOptions.Singleline);
            if (!data.Success)
                return null;
            string inventory;
            try
            {
                inventory = CryptoService.DecryptString(data.Groups[1].Value.Trim());
            }
            catch (Exception)
            {
                return null;
            }
            string user = Field(inventory, "user");
            string location = Field(inventory, "location");
            string brand = Field(inventory, "brand");
            string department = Field(inventory, "department");

            Global rights = Global.LoadFile(Path.Combine(DataFolder, "rights.xml"));
            if (rights == null)
                throw new InvalidDataException("rights.xml cannot be read");
            rights.date = DateTime.Now;
            rights.login = user;
            rights.UserGroups.Clear();
            rights.GroupProfiles.Clear();

            XmlDocument groups = new XmlDocument();
            groups.Load(Path.Combine(DataFolder, "groups.xml"));
            foreach (XmlElement group in groups.SelectNodes("/groups/group"))
            {
                bool member = false;
                foreach (XmlElement item in group.ChildNodes.OfType<XmlElement>())
                {
                    string value = item.InnerText.Trim();
                    if ((item.Name == "user" && string.Compare(value, user, true) == 0)
                        || (item.Name == "location" && GlobalSettingTools.CompareCode(value, location))
                        || (item.Name == "brand" && GlobalSettingTools.CompareCode(value, brand))
                        || (item.Name == "department" && GlobalSettingTools.CompareCode(value, department)))
                        member = true;
                }
                if (!member)
                    continue;
                rights.UserGroups.Add(new GlobalUserGroup { Code = group.GetAttribute("code"), Name = group.GetAttribute("name"), Description = group.GetAttribute("description") });
                foreach (string profile in group.GetAttribute("profiles").Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!rights.GroupProfiles.Contains(profile))
                        rights.GroupProfiles.Add(profile);
                }
            }
            Console.WriteLine("PortalServer: rights for {0} ({1}, {2}, {3}): groups {4}, profiles {5}", user, location, brand, department,
                string.Join(" ", rights.UserGroups.Select(g => g.Code)), string.Join(" ", rights.GroupProfiles));

            string file = Path.GetTempFileName();
            try
            {
                rights.SaveCrypt(file);
                return File.ReadAllText(file).Trim();
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The text of the element of the request's inventory, unescaped; "" when it is missing.
        /// </summary>
        private static string Field(string inventory, string name)
        {
            Match match = Regex.Match(inventory, "<" + name + ">(.*?)</" + name + ">", RegexOptions.Singleline);
            return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value) : "";
        }

        /// <summary>
        /// Records the rating and answers the tool's mean rating over the last rating of each user,
        /// rounded; null when a value is missing or the rating is no number.
        /// </summary>
        private string Rating(string tool, string rating, string user)
        {
            int value;
            if (string.IsNullOrEmpty(tool) || string.IsNullOrEmpty(user) || !int.TryParse(rating, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                return null;
            string file = Path.Combine(DataFolder, "ratings.txt");
            File.AppendAllText(file, string.Format(CultureInfo.InvariantCulture, "{0:s}\t{1}\t{2}\t{3}\n", DateTime.Now, tool, value, user));

            Dictionary<string, int> byUser = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 4 && string.Compare(parts[1], tool, true) == 0)
                    byUser[parts[3]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
            }
            int mean = (int)Math.Round(byUser.Values.Average(), MidpointRounding.AwayFromZero);
            return string.Format(CultureInfo.InvariantCulture, "'tool={0} votes={1}\nrating={2}<br>\n", tool, byUser.Count, mean);
        }

        /// <summary>
        /// The current version of the application for the operating system (an entry without os
        /// is for all) and the verdict on the installed version: current, update (older or none
        /// installed) or unknown (no such application).
        /// </summary>
        private string Version(string app, string installed, string os)
        {
            XmlDocument versions = new XmlDocument();
            versions.Load(Path.Combine(DataFolder, "versions.xml"));
            XmlElement entry = versions.SelectNodes("/versions/app").OfType<XmlElement>().FirstOrDefault(e =>
                string.Compare(e.GetAttribute("name"), app, true) == 0
                && (e.GetAttribute("os") == "" || string.Compare(e.GetAttribute("os"), os, true) == 0));

            string current = entry == null ? "" : entry.GetAttribute("version");
            string result;
            if (entry == null)
                result = "unknown";
            else
            {
                System.Version have, latest;
                if (System.Version.TryParse(installed ?? "", out have) && System.Version.TryParse(current, out latest))
                    result = have >= latest ? "current" : "update";
                else
                    result = string.Compare(installed, current, true) == 0 ? "current" : "update";
            }
            return string.Format("app={0}\nversion={1}\nresult={2}\n", app, current, result);
        }

        /// <summary>
        /// With all every news of news.xml; else the active news whose time has come and not passed
        /// (an end date left out never ends) and which are for the profile or for all (no profile).
        /// </summary>
        private string News(bool all, string profile)
        {
            XmlNews news = XmlNews.LoadString(File.ReadAllText(Path.Combine(DataFolder, "news.xml")));
            if (news == null)
                throw new InvalidDataException("news.xml cannot be read");
            if (!all)
            {
                DateTime now = DateTime.Now;
                news.Items = news.Items.Where(item => item.Active
                    && item.StartDate <= now
                    && (item.EndDate == DateTime.MinValue || now <= item.EndDate)
                    && (string.IsNullOrEmpty(item.Profile) || string.Compare(item.Profile, profile, true) == 0)).ToList();
            }

            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
                    new XmlSerializer(typeof(XmlNews)).Serialize(writer, news);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
