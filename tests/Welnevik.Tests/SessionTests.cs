/*
 * Tests that start a Welnevik session on a module prepared by TestSession and check what the
 * started WelnevikConfig exposes: resolved language, location, brand and department, the NX
 * profile's environment, the session checks, user settings saved and read back, string expansion
 * and registry lookups. Several tests first alter the module's Common.cfg.xml or feature folder,
 * or write registry values, and then call Start so the change is read. Tests that write registry
 * keys remove them in a finally block, so a failing assertion does not leave keys behind for later
 * tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Welnevik.Lib.Config;
using Welnevik.Lib.Config.Files.Session.Checks;
using Xunit;

namespace Welnevik.Tests
{
    public class SessionTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test gets its own
        /// TestSession, and Dispose runs after each test.
        /// </summary>
        private readonly TestSession _module = new TestSession();

        public void Dispose()
        {
            _module.Dispose();
        }

        [Fact]
        public void GetInstance_StartsTheSessionOnTheInstalledModule()
        {
            // Global settings are written before Start; the NX profile assertions below depend on
            // them.
            _module.WriteGlobalSettings();

            WelnevikConfig config = _module.Start();

            Assert.False(config.ErrorFound);
            Assert.Equal(_module.ModuleFolder, config.Modules.BaseModule.FullPath);
            Assert.Equal("nx", config.Features.FeatureList.Single().Code);
            SessionData session = config.Session;
            Assert.Equal("en", session.Language.Code);
            Assert.Equal("hq", session.Location.Code);
            Assert.Equal("wln", session.Brand.Code);
            Assert.Equal("eng", session.Department.Code);
            // Only the prefix Root/tmp/WELNEVIK is fixed, so any further folder the session
            // appends to TempPath is accepted.
            Assert.StartsWith(Path.Combine(_module.Root, "tmp", "WELNEVIK"), session.TempPath);

            SessionGlobalProfile profile = session.GlobalSettings.GetProfileByName("NX");
            Assert.True(profile.Enabled);
            Assert.True(profile.Loaded);
            var environment = profile.Environments.CurrentEnvironmentItems;
            Assert.Equal("english", environment["ugii_welnevik_lang"].Value);
            Assert.Equal("Headquarters", environment["ugii_welnevik_location"].Value);
            // The profile's NX temp variable is TempPath joined with a forward slash, and that
            // folder must already exist after Start.
            Assert.Equal(session.TempPath + "/nx", environment["welnevik_nx_tmp"].Value);
            Assert.True(Directory.Exists(session.TempPath + "/nx"));
            // The session id is exported into the profile environment; the LoadDllConfig test
            // reads it back from the matching process variable.
            Assert.Equal(session.SessionId, environment["ugii_welnevik_session_id"].Value);
            Assert.True(File.Exists(session.SessionDataPath));
            Assert.Equal(Welnevik.Lib.OSType.Workstation, config.Workstation.OS.OSType);
            Assert.True(config.Workstation.MemOSSize > 0);
        }

        [Fact]
        public void LoadDllConfig_ReadsTheSessionBackThroughSessionData()
        {
            _module.WriteGlobalSettings();
            SessionData started = _module.Start().Session;

            // NX started by the session's profile: its environment names the session.
            Environment.SetEnvironmentVariable("UGII_WELNEVIK_SESSION_ID", started.SessionId);
            Environment.SetEnvironmentVariable("SESSION_DATA", started.SessionDataPath);
            Environment.SetEnvironmentVariable("TEMP", started.TempPath);
            // Reset runs after the three variables are set and before GetInstance, so the config
            // asserted on is obtained while the environment names the started session.
            TestSession.Reset();
            WelnevikConfig config = WelnevikConfig.GetInstance();
            config.LoadDllConfig();

            Assert.Equal(started.SessionId, config.Session.SessionId);
            Assert.Equal(started.SessionDataPath, config.Session.SessionDataPath);
            Assert.True(config.Session.GlobalSettings.GetProfileByName("NX").Loaded);
            Assert.Equal("Headquarters", config.Session.Location.Name);
            // LoadDllConfig is expected to leave a log named after the test assembly in the
            // session's temp folder.
            Assert.True(File.Exists(Path.Combine(started.TempPath, "Welnevik.Tests.log")));
        }

        [Fact]
        public void Check_ReportsOsUpdateServiceAndLocation()
        {
            // No global settings are written here; the checks run on the module as installed.
            WelnevikConfig config = _module.Start();

            var results = SessionCheck.Check(config, null);

            // The results come in a fixed order, which the indexes 1 and 2 below rely on.
            Assert.Equal(new[] { "Operatingsystem", "Update Service", "Location" }, results.Select(r => r.Title));
            Assert.Contains("UpdateService notify is not running!", results[1].ResultText);
            Assert.Equal(CheckStatus.Ok, results[2].Status);
        }

        [Fact]
        public void Check_BrandListsOfTheIpRange()
        {
            WelnevikConfig config = _module.Start();
            // The range is edited in memory on the started config, and each check is a new
            // SessionCheckLocation on that same config, so it sees the lists as edited so far.
            CommonIPRange range = config.Common.Locations.GetLocation("hq").IPRangeList[0];

            // An enabled but empty white list excludes the session brand "wln" and gives Error;
            // adding "wln" gives Ok; a black list holding "WLN" gives Error again, so the
            // black-list match ignores case.
            range.WhiteListBrand.Use = true;
            Assert.Equal(CheckStatus.Error, new SessionCheckLocation(config).Run().Status);
            range.WhiteListBrand.Items.Add("wln");
            Assert.Equal(CheckStatus.Ok, new SessionCheckLocation(config).Run().Status);
            range.BlackListBrand.Use = true;
            range.BlackListBrand.Items.Add("WLN");
            Assert.Equal(CheckStatus.Error, new SessionCheckLocation(config).Run().Status);
        }

        [Fact]
        public void Location_IsFoundByTheIpRangeBeforeTheDefault()
        {
            // The workstation's first address becomes a single-address range (start equals end)
            // for the location "here".
            string ip = WelnevikConfig.GetInstance().Workstation.IPs[0].ToString();
            string common = Path.Combine(_module.ModuleFolder, "Common.cfg.xml");
            // The greedy [\s\S]* spans from the first <locations> to the last </locations>, so the
            // whole block is replaced: default "far" with a range that cannot hold the
            // workstation, and "here" whose range does.
            File.WriteAllText(common, Regex.Replace(File.ReadAllText(common), "<locations>[\\s\\S]*</locations>",
                "<locations><defaultcode>far</defaultcode><items>" +
                "<item code=\"far\"><name>Far</name><ipranges><item start=\"0.0.0.1\" end=\"0.0.0.2\" /></ipranges></item>" +
                "<item code=\"here\"><name>Here</name><ipranges><item start=\"" + ip + "\" end=\"" + ip + "\" /></ipranges></item>" +
                "</items></locations>"));

            WelnevikConfig config = _module.Start();

            Assert.Equal("here", config.Session.Location.Code);
            // The brand is still resolved to "wln" after the location changes from the default.
            Assert.Equal("wln", config.Session.Brand.Code);
        }

        [Fact]
        public void UserSettings_SavedAndReadAtTheNextStart()
        {
            _module.WriteGlobalSettings();
            WelnevikConfig config = _module.Start();
            // The language is changed in memory and saved; the second Start must read it from the
            // saved user settings, and the NX language variable follows it.
            config.Session.Language = config.Common.Languages.GetLanguageByCode("de");
            config.Session.Save();

            config = _module.Start();

            Assert.Equal("de", config.Session.Language.Code);
            var environment = config.Session.GlobalSettings.GetProfileByName("NX").Environments;
            Assert.Equal("german", environment.CurrentEnvironmentItems["ugii_welnevik_lang"].Value);
        }

        [Fact]
        public void ExpandString_EnvironmentAndConfigurationValues()
        {
            _module.WriteGlobalSettings();
            WelnevikConfig config = _module.Start();
            var environment = config.Session.GlobalSettings.GetProfileByName("NX").Environments;

            // %NAME% is taken from the profile environment, @@path@@ is evaluated against the
            // config, including a method call with an argument, and an unknown %NOT_SET% stays as
            // written.
            Assert.Equal(config.Session.TempPath + "/nx|Welnevik|Deutsch|%NOT_SET%",
                environment.ExpandString("%WELNEVIK_NX_TMP%|@@Session.Brand.Name@@|@@Common.Languages.GetLanguageByCode(de).Name@@|%NOT_SET%"));
        }

        [Fact]
        public void Start_DotNet4WithoutReleaseAndAFeatureFolderWithADot()
        {
            // The Client key gets Install but no Release value, and the NX feature folder and its
            // config file are renamed to contain a dot, while the feature code is still expected
            // as "nx".
            const string dotNet = @"HKEY_LOCAL_MACHINE\Software\Microsoft\NET Framework Setup\NDP\v4\Client";
            Registry.SetValue(dotNet, "Install", 1);
            string features = Path.Combine(_module.ModuleFolder, "Features");
            Directory.Move(Path.Combine(features, "NX"), Path.Combine(features, "NX.12"));
            File.Move(Path.Combine(features, "NX.12", "NX.cfg.xml"), Path.Combine(features, "NX.12", "NX.12.cfg.xml"));
            try
            {
                WelnevikConfig config = _module.Start();

                Assert.False(config.ErrorFound);
                Assert.True(config.Workstation.DotNet_4_0_Client);
                Assert.Equal("nx", config.Features.FeatureList.Single().Code);
            }
            finally
            {
                // Passing false makes the cleanup not throw when the key is already gone.
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\NET Framework Setup\NDP\v4\Client", false);
            }
        }

        [Fact]
        public void SearchRegValues_EachValueOnce()
        {
            // The same value is written under the native product key and under Wow6432Node; a
            // search must return it once, both with the path as given and upper-cased.
            Registry.SetValue(TestSession.ProductKey, "Module_cam", "cam");
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\WELNEVIK\Welnevik", "Module_cam", "cam");
            try
            {
                // The separator comes from Path.DirectorySeparatorChar, a backslash on Windows.
                string path = string.Format("Software{0}WELNEVIK{0}Welnevik", Path.DirectorySeparatorChar);

                Assert.Single(new RegValues().SearchRegValues(path, "^Module_"));
                Assert.Single(new RegValues().SearchRegValues(path.ToUpperInvariant(), "^Module_"));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\Wow6432Node\WELNEVIK", false);
            }
        }

        [Fact]
        public void MissingCommonConfig_ModuleCreateFails()
        {
            // Create is non-public, so it is called through reflection, and reflection wraps
            // whatever Create throws in TargetInvocationException, which is what is asserted.
            File.Delete(Path.Combine(_module.ModuleFolder, "Common.cfg.xml"));
            _module.Start();
            Module module = new Module("cam");
            try
            {
                Assert.Throws<System.Reflection.TargetInvocationException>(() =>
                    typeof(Module).GetMethod("Create", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(module, null));
            }
            finally
            {
                // The cam key is removed whatever Create managed to write before it failed.
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\WELNEVIK\cam", false);
            }
        }

        [Fact]
        public void CheckApplicationVersion_WithoutUrlReportsFalse()
        {
            string common = Path.Combine(_module.ModuleFolder, "Common.cfg.xml");
            // Everything from the first "<url value" to the last "</url>" is removed, so the
            // configuration has no update URL; the check returns false but still reports itself
            // finished.
            File.WriteAllText(common, Regex.Replace(File.ReadAllText(common), "<url value[\\s\\S]*</url>", ""));
            _module.Start();
            CheckApplicationVersion check = new CheckApplicationVersion();

            Assert.False(check.Run(new FeatureAppCheckUpdateService { AppName = "Welnevik" }));
            Assert.True(check.CheckFinished);
        }

        [Fact]
        public void MissingCommonConfig_StartsNoSession()
        {
            File.Delete(Path.Combine(_module.ModuleFolder, "Common.cfg.xml"));

            WelnevikConfig config = _module.Start();

            Assert.True(config.ErrorFound);
            Assert.Null(config.Session);
            // Without a session the check yields a single result, an Error, instead of the three
            // results listed in Check_ReportsOsUpdateServiceAndLocation.
            Assert.Equal(CheckStatus.Error, SessionCheck.Check(config, null).Single().Status);
        }
    }
}
