/*
 * Tests the Welnevik.Lib client against PortalServer.Server, run in process on a free loopback
 * port and fed data files that the constructor writes and single tests replace. The constructor
 * writes rights, groups, versions and news data, a settings file that points the server at that
 * port and at the "portal" data folder, starts the server, and rewrites the module's
 * Common.cfg.xml so that its server URLs use the port. Each test then calls _module.Start, which
 * brings the module up and makes it contact the server. WaitFor pumps the WinForms message loop
 * while it waits for results, and CloseDialog closes modal dialogs from a timer and measures how
 * long they stay open. Dispose stops the server before it disposes the session.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Welnevik.Lib;
using Welnevik.Lib.Config;
using Xunit;

namespace Welnevik.Tests
{
    /// <summary>
    /// The library against the portal server stand-in (stubs/PortalServer), started here on a free
    /// port with data files written by each test; the installed module is pointed at that port.
    /// </summary>
    public class PortalTests : IDisposable
    {
        /// <summary>
        /// The login in DOMAIN\name form; the group file names this user, and the saved settings
        /// must show the same value.
        /// </summary>
        private static readonly string User = Environment.UserDomainName + "\\" + Environment.UserName;

        private readonly TestSession _module = new TestSession();
        private readonly string _data;
        private readonly int _port;
        private readonly PortalServer.Server _server;

        public PortalTests()
        {
            _data = Path.Combine(_module.Root, "portal");
            Directory.CreateDirectory(_data);
            // One profile, p-nx with the name NX, holds the feature nx, marked default.
            Data("rights.xml", "<userrights><brands><item><code>wln</code></item></brands><locations><item><code>hq</code></item></locations>" +
                "<departments><item><code>eng</code></item></departments><features><item><code>nx</code></item></features><profiles>" +
                "<item id=\"p-nx\" name=\"NX\"><features><item id=\"f-nx\" code=\"nx\" default=\"true\" limit=\"2099-01-01T00:00:00\" /></features></item>" +
                "</profiles></userrights>");
            // The current user belongs to group nx, which grants p-nx, so the NX profile ends up
            // enabled.
            Data("groups.xml", "<groups><group code=\"nx\" profiles=\"p-nx\"><user>" + User + "</user></group></groups>");
            Data("versions.xml", "<versions><app name=\"Welnevik\" os=\"win\" version=\"2.1.0\" /></versions>");
            // Item 2 is a priority-3 critical item with a one-second wait, item 3 is priority 2
            // for profile NX and shown every time, item 1 is priority 1, item 4 belongs to CAM and
            // item 5 is inactive; loading for NX should give three news in the order 2, 3, 1.
            Data("news.xml", "<news>" +
                "<item id=\"1\" priority=\"1\" active=\"true\"><message_en>info</message_en></item>" +
                "<item id=\"2\" priority=\"3\" waitbeforeok=\"1\" active=\"true\"><message_en>critical</message_en></item>" +
                "<item id=\"3\" priority=\"2\" showeverytime=\"1\" active=\"true\" profile=\"NX\"><message_en>warning</message_en></item>" +
                "<item id=\"4\" priority=\"3\" active=\"true\" profile=\"CAM\"><message_en>other profile</message_en></item>" +
                "<item id=\"5\" priority=\"3\" active=\"false\"><message_en>inactive</message_en></item></news>");

            // The port is fixed before the settings file and Common.cfg.xml are written, since
            // both carry it.
            _port = FreePort();
            string settings = Path.Combine(_module.Root, "portal.settings.xml");
            File.WriteAllText(settings, "<portalserver><host>localhost</host><port>" + _port + "</port><data>portal</data></portalserver>");
            _server = new PortalServer.Server(settings);
            _server.Start();
            // By default the internal server is localhost and so reaches the test server.
            Servers("localhost");
        }

        public void Dispose()
        {
            _server.Dispose();
            _module.Dispose();
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick an unused port; the listener is stopped at once and only
            // the number is kept.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        private void Data(string name, string content)
        {
            File.WriteAllText(Path.Combine(_data, name), content);
        }

        /// <summary>
        /// Points the module's internal server at the host, the external one at localhost, both
        /// on the stand-in's port.
        /// </summary>
        private void Servers(string internalHost)
        {
            string common = Path.Combine(_module.ModuleFolder, "Common.cfg.xml");
            // The text comes from the Module folder next to the test binaries, not from the module
            // folder already rewritten, so each call starts again from the shipped text; every
            // ":8642/" in a URL becomes the test port and the productserver host is replaced.
            string text = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Module", "Common.cfg.xml"));
            File.WriteAllText(common, text.Replace(":8642/", ":" + _port + "/")
                .Replace("<productserver>localhost</productserver>", "<productserver>" + internalHost + "</productserver>"));
        }

        private static void WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Polls every 20 ms for up to 20 seconds, pumping messages so that callbacks sent to
            // the UI thread can run; the final assert turns a timeout into a failure.
            while (!done() && watch.Elapsed.TotalSeconds < 20)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Runs action, which shows a modal dialog, and closes the dialog as soon as it lets itself:
        /// returns its title and OK button text as first seen and the seconds until it closed.
        /// </summary>
        private static Tuple<string, string, double> CloseDialog<T>(Action action) where T : Form
        {
            // A null title means the dialog has not been seen yet.
            string title = null, okText = null;
            Stopwatch watch = new Stopwatch();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // Ticks that come before the dialog is shown, or after it has closed, do nothing.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (form == null)
                    return;
                Button ok = form.Controls.OfType<Button>().FirstOrDefault(b => b.Name == "button_OK");
                // The title and OK text are taken only on first sight, and the watch starts then;
                // a dialog that cancels its closing is retried on every tick.
                if (title == null)
                {
                    title = form.Text;
                    okText = ok == null ? null : ok.Text;
                    watch.Start();
                }
                // A form that keeps refusing to close is let go, and the test fails on the time.
                if (ok != null && watch.Elapsed.TotalSeconds > 10)
                    ok.Enabled = true;
                // Close is tried on each tick, so the elapsed time shows how long the dialog held
                // its OK back.
                form.Close();
            };
            timer.Start();
            try
            {
                // ShowDialog runs its own message loop, and the timer ticks inside it.
                action();
            }
            finally
            {
                // Disposing the timer keeps it from closing a dialog that a later call shows.
                timer.Dispose();
            }
            return Tuple.Create(title, okText, watch.Elapsed.TotalSeconds);
        }

        private static NewsPopup LoadNews(WelnevikConfig config, bool all, string profile, out int count)
        {
            NewsPopup popup = new NewsPopup { Config = config };
            int found = -1;
            // found stays -1 until OnLoadNewsFinished reports the news count, which WaitFor then
            // polls for.
            popup.OnLoadNewsFinished += news => found = news;
            // LoadNews returning true only means loading has started.
            Assert.True(popup.LoadNews(all, profile));
            WaitFor(() => found >= 0);
            count = found;
            return popup;
        }

        [Fact]
        public void GlobalSettings_RefreshedAtStartAndByTheUpdateButton_ProfilesFollowTheGroups()
        {
            WelnevikConfig config = _module.Start();

            // LoadCrypt reads the encrypted settings file the start just wrote.
            Global saved = Global.LoadCrypt(config.Session.GlobalSettings.GlobalSettingsFile);
            Assert.Equal(User, saved.login);
            Assert.Equal(new[] { "p-nx" }, saved.GroupProfiles);
            Assert.Equal("nx", saved.UserGroups.Single().Code);
            Assert.True(config.Session.GlobalSettings.GetProfileByName("NX").Enabled);
            Assert.True(config.Session.GlobalSettings.GetProfileByName("NX").Loaded);

            // The user leaves the group: the page's "Update featuresettings" asks the server again.
            Data("groups.xml", "<groups><group code=\"nx\" profiles=\"p-nx\"><location>elsewhere</location></group></groups>");
            // The page is built without being shown, and its controls are found by name.
            UserControlUSFeatures page = new UserControlUSFeatures();
            Button update = (Button)page.Controls.Find("buttonConnectionTest", true).Single();
            Assert.Equal("Update featuresettings", update.Text);
            // CloseDialog<Form> closes whatever form opens first, here the message box titled
            // Communication Message.
            Assert.Equal("Communication Message", CloseDialog<Form>(update.PerformClick).Item1);

            // Now that the user is no longer in the group, no group profiles are saved, and the
            // page lists NX unchecked.
            Assert.Empty(Global.LoadCrypt(config.Session.GlobalSettings.GlobalSettingsFile).GroupProfiles);
            ListViewItem shown = ((ListView)page.Controls.Find("listViewProfils", true).Single()).Items.Cast<ListViewItem>().Single();
            Assert.Equal("NX", shown.Text);
            Assert.False(shown.Checked);
        }

        [Fact]
        public void SendToolRating_RecordedAndAnsweredWithTheToolsMean()
        {
            // One earlier rating of 2 for Refile already exists.
            Data("ratings.txt", "2024-01-01T00:00:00\tRefile\t2\tsomebody\n");
            WelnevikConfig config = _module.Start();

            // The server answers with the mean of the tool's ratings: (2 + 4) / 2 = 3.
            Assert.Equal(3, Communication.SendToolRating("Refile", 4));

            // The new rating is appended as a tab-separated line that ends with the workstation's
            // login.
            Assert.EndsWith("\tRefile\t4\t" + config.Workstation.CurrentLogin, File.ReadAllLines(Path.Combine(_data, "ratings.txt")).Last());
        }

        [Fact]
        public void CheckApplicationVersion_GivesTheCurrentVersionAndTheVerdict()
        {
            _module.Start();
            // Against the server's 2.1.0, an installed 2.0.5 should get "update" and 2.1.0 should
            // get "current".
            foreach (var installed in new[] { Tuple.Create("2.0.5", "update"), Tuple.Create("2.1.0", "current") })
            {
                // The version the check sends is read from this registry value, which each loop
                // sets anew.
                Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\WELNEVIK\Welnevik", "Version", installed.Item1);
                CheckApplicationVersion check = new CheckApplicationVersion();

                Assert.True(check.Run(new FeatureAppCheckUpdateService { AppName = "Welnevik" }));
                // Run returns at once, and CheckFinished turns true when the answer has arrived.
                WaitFor(() => check.CheckFinished);

                Assert.False(check.Error);
                // Result is the server's answer in key=value lines, one per line.
                Assert.Equal("app=Welnevik\nversion=2.1.0\nresult=" + installed.Item2 + "\n", check.Result);
            }
        }

        [Fact]
        public void NewsPopup_ShowsTheProfilesNewsInPriorityOrder_OkWaits_ShownIdsKept()
        {
            WelnevikConfig config = _module.Start();
            int count;
            // all is false and the profile is NX, so item 4 (profile CAM) and item 5 (inactive)
            // are left out, which leaves 1, 2 and 3.
            NewsPopup popup = LoadNews(config, false, "NX", out count);

            Assert.Equal(3, count);
            Assert.NotNull(popup.Icon);
            Assert.All(popup.Controls.OfType<Button>().Where(b => b.Name != "button_OK"), b => Assert.NotNull(b.Image));
            // The priority-3 item comes first; its OK button names the wait and refuses to close
            // until the wait is over, hence the time range.
            var critical = CloseDialog<NewsPopup>(() => popup.ShowDialog());
            Assert.Equal("&OK (wait 1s)", critical.Item2);
            Assert.InRange(critical.Item3, 0.8, 5);
            // The second item has no wait and a plain OK.
            Assert.Equal("&OK", CloseDialog<NewsPopup>(() => popup.ShowDialog()).Item2);
            CloseDialog<NewsPopup>(() => popup.ShowDialog());

            // The ids are kept in the order they were shown and saved, so a new Start reads the
            // same list back.
            Assert.Equal(new[] { 2, 3, 1 }, config.Session.NewsIds);
            Assert.Equal(new[] { 2, 3, 1 }, _module.Start().Session.NewsIds);
        }

        [Fact]
        public void News_ShownOnceUnlessShowEveryTime()
        {
            WelnevikConfig config = _module.Start();
            // Items 1, 2 and 3 count as already shown before loading.
            config.Session.NewsIds.AddRange(new[] { 1, 2, 3 });
            int count;
            // All news (4 of another profile, 5 inactive), in priority order 2, 4, 5, 3, 1.
            NewsPopup popup = LoadNews(config, true, null, out count);

            // Of the five items, 4 and 5 are new and 3 is shown every time, while 1 and 2 are
            // skipped as seen: that makes three.
            Assert.Equal(3, count);
            // In all mode each title carries the item's attributes, such as Profile, Active and
            // ShowEveryTime.
            Assert.Contains("Profile=CAM", CloseDialog<NewsPopup>(() => popup.ShowDialog()).Item1);
            Assert.Contains("Active=False", CloseDialog<NewsPopup>(() => popup.ShowDialog()).Item1);
            Assert.Contains("ShowEveryTime=1/True", CloseDialog<NewsPopup>(() => popup.ShowDialog()).Item1);
            // A fourth showing, after the three news, has the plain title.
            Assert.Equal("NEWS", CloseDialog<NewsPopup>(() => popup.ShowDialog()).Item1);
            // Ids 4 and 5 are added, and 3, though shown again, is not added a second time.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, config.Session.NewsIds);
        }

        [Fact]
        public void RightsRequest_InventoryInUtcAndEscaped_ChunkedAnswerRead()
        {
            // A relay in front of the stand-in keeps the inventory and answers chunked.
            int relayPort = FreePort();
            // The relay listens on a second free port and handles exactly one request on its own
            // thread.
            HttpListener relay = new HttpListener();
            relay.Prefixes.Add("http://localhost:" + relayPort + "/");
            relay.Start();
            string inventory = null;
            new Thread(() =>
            {
                try
                {
                    HttpListenerContext context = relay.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    // The inventory travels encrypted inside the first data element; the
                    // non-greedy Singleline match also spans line breaks.
                    inventory = CryptoService.DecryptString(Regex.Match(body, "<data>(.*?)</data>", RegexOptions.Singleline).Groups[1].Value.Trim());
                    // The unchanged body is forwarded to the server and the server's answer is
                    // passed back; SendChunked is set before writing, so the reply has no
                    // Content-Length.
                    byte[] answer = new WebClient().UploadData(_server.Url + "portal/request.php", Encoding.UTF8.GetBytes(body));
                    context.Response.SendChunked = true;
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // Closed before a request came: the test fails on the inventory.
                }
            }) { IsBackground = true }.Start();
            string common = Path.Combine(_module.ModuleFolder, "Common.cfg.xml");
            // Only the request.php URL is moved to the relay, and the other calls still reach the
            // server directly.
            File.WriteAllText(common, File.ReadAllText(common).Replace(_port + "/portal/request.php", relayPort + "/portal/request.php"));
            // A value with & and < checks escaping: the sent inventory must still parse as XML and
            // return the exact text.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\Hardware\DESCRIPTION\System\BIOS", "SystemManufacturer", "Smith & Sons <EU>");
            // A non-UTC zone with the time cache cleared makes local time differ from UTC, so a
            // local time written with a Z suffix would fall outside the one-minute range.
            Environment.SetEnvironmentVariable("TZ", "Asia/Kolkata");
            TimeZoneInfo.ClearCachedData();
            try
            {
                WelnevikConfig config = _module.Start();

                XmlDocument sent = new XmlDocument();
                sent.LoadXml(inventory);
                Assert.Equal("Smith & Sons <EU>", sent.SelectSingleNode("/nxdata/sm").InnerText);
                DateTime date = DateTime.ParseExact(sent.SelectSingleNode("/nxdata/date").InnerText, "yyyy-MM-dd HH:mm:ss'Z'", CultureInfo.InvariantCulture);
                Assert.InRange((DateTime.UtcNow - date).TotalMinutes, -1, 1);
                Assert.Equal(User, Global.LoadCrypt(config.Session.GlobalSettings.GlobalSettingsFile).login);
                Assert.True(config.Session.GlobalSettings.GetProfileByName("NX").Enabled);
            }
            finally
            {
                // The zone setting and the BIOS key are reset even when an assert fails;
                // DeleteSubKeyTree with false does not throw when the key is missing.
                Environment.SetEnvironmentVariable("TZ", null);
                TimeZoneInfo.ClearCachedData();
                Registry.LocalMachine.DeleteSubKeyTree(@"Hardware\DESCRIPTION\System\BIOS", false);
                relay.Close();
            }
        }

        [Fact]
        public void SavedRightsWithAnActiveProfile_NotAskedAgainWithinThreeHours()
        {
            // The server would now grant no profiles, so NX can only end up enabled from the saved
            // settings.
            Data("groups.xml", "<groups />");
            _module.WriteGlobalSettings();
            // A last server update of now, in the sortable "u" format, places the start inside the
            // three hours in which the server is not asked.
            File.WriteAllText(Path.Combine(_module.UserFolder, "welnevik_usersettings.cfg.xml"),
                "<usersettings><lastserverupdate>" + DateTime.Now.ToString("u") + "</lastserverupdate></usersettings>");

            WelnevikConfig config = _module.Start();

            Assert.True(config.Session.GlobalSettings.GetProfileByName("NX").Enabled);
        }

        [Fact]
        public void Ping_ChoosesTheInternalServerElseTheExternal()
        {
            // An internal host that cannot resolve makes the client fall back to the external
            // server on localhost.
            Servers("portal.invalid");
            WelnevikConfig config = _module.Start();

            Assert.False(config.Session.InternalUse);
            Assert.True(config.Session.GlobalSettings.GetProfileByName("NX").Enabled);
            // With no ratings file, the mean is the single new rating: 4.
            Assert.Equal(4, Communication.SendToolRating("Refile", 4));
            int count;
            LoadNews(config, false, "NX", out count);
            Assert.Equal(3, count);

            Servers("localhost");
            // With the internal host reachable again, a new start uses it.
            Assert.True(_module.Start().Session.InternalUse);
        }

        [Fact]
        public void ServerNotAnswering_KeepsTheSavedRightsAndFailsTheCalls()
        {
            // The server is stopped before Start, so every call below fails to connect.
            _server.Dispose();
            _module.WriteGlobalSettings();
            WelnevikConfig config = _module.Start();

            Assert.True(config.Session.GlobalSettings.GetProfileByName("NX").Loaded);
            // A failed rating returns -1, the check reports an error and no news is counted.
            Assert.Equal(-1, Communication.SendToolRating("Refile", 4));
            CheckApplicationVersion check = new CheckApplicationVersion();
            check.Run(new FeatureAppCheckUpdateService { AppName = "Welnevik" });
            WaitFor(() => check.CheckFinished);
            Assert.True(check.Error);
            int count;
            LoadNews(config, false, "NX", out count);
            Assert.Equal(0, count);
        }
    }
}
