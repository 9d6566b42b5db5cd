/*
 * Exercises the library's config and XML classes against real files in a temporary folder,
 * checking what each reads, what it writes back and what it keeps or returns on absent, truncated
 * or wrongly rooted input. xUnit builds a new instance for each test, so every test gets its own
 * empty folder, which the constructor creates and Dispose removes with everything in it. Most
 * tests write a file through the File helper, load it through a library class, then assert on the
 * loaded values or on a second load after Save.
 */
using System;
using System.IO;
using System.Net;
using Welnevik.Lib;
using Welnevik.Lib.Config;
using Welnevik.Lib.Xml;
using Xunit;

namespace Welnevik.Tests
{
    /// <summary>
    /// The library's files, read and written through its own classes.
    /// </summary>
    public class LibFileTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance keeps tests from seeing each other's files, even when the same
        /// file name is used in several tests.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "welnevik-tests-" + Guid.NewGuid().ToString("N"));

        public LibFileTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // The recursive delete also removes any subfolders a test created.
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Returns the path of a file in the test folder and writes the content only when content
        /// is given, so a call without content yields a path to a file that does not exist yet. The
        /// name hides System.IO.File, which is why the class spells that out in full.
        /// </summary>
        private string File(string name, string content = null)
        {
            string path = Path.Combine(_dir, name);
            if (content != null)
                System.IO.File.WriteAllText(path, content);
            return path;
        }

        [Fact]
        public void FeatureShortcut_WithoutRun_StartsAnApplication()
        {
            // The shortcut item has no run attribute, and the test expects the loader to fall back
            // to the application mode.
            FeatureProperties feature = FeatureProperties.LoadFile(File("App.cfg.xml",
                "<Feature><name>App</name><Shortcuts><item name=\"App\" icon=\"app.png\" command=\"app.exe\" /></Shortcuts></Feature>"), null);

            Assert.Equal(FeatureShortcut.RunModeEnum.APPLICATION, feature.Shortcuts.ShortcutList[0].RunMode);
        }

        [Fact]
        public void EqualItems_HashAlike()
        {
            // The two names differ only in case, and a set of one means OSListItem equality and
            // hashing both ignore case.
            Assert.Single(new System.Collections.Generic.HashSet<OSListItem> { new OSListItem { Name = "Windows 10" }, new OSListItem { Name = "WINDOWS 10" } });

            string file = File("NxBorderTool.xml",
                "<NxBorderTool><attributes><item><name>Material</name></item><item><name>MATERIAL</name></item></attributes>" +
                "<sizeitems><sizeitem><name>A4</name><code>0x1A</code></sizeitem><sizeitem><name>A4</name><code>0x1B</code></sizeitem></sizeitems>" +
                "<styleitems><styleitem><name>Thin</name></styleitem><styleitem><name>THIN</name></styleitem></styleitems></NxBorderTool>");
            // Attributes and style items repeat a name in different case, while the two size items
            // share the name A4 but differ in code.
            XmlNxBorderTool tool = new XmlNxBorderTool(file);

            Assert.Single(new System.Collections.Generic.HashSet<XmlNxBorderTool_Attribute>(tool.Attributes.Items));
            // Size items with the same name are still unequal, so their equality also takes the
            // code into account.
            Assert.NotEqual(tool.SizeItems.Items[0], tool.SizeItems.Items[1]);
            Assert.Equal(2, new System.Collections.Generic.HashSet<XmlNxBorderTool_SizeItem>(tool.SizeItems.Items).Count);
            Assert.Single(new System.Collections.Generic.HashSet<XmlNxBorderTool_StyleItem>(tool.StyleItems.Items));
        }

        [Fact]
        public void BorderToolPatterns_ReferenceCycle_EndsWithoutAFile()
        {
            // style_a and style_b refer to each other through use, so following the references
            // never reaches a file name, while style_c names one directly.
            string file = File("NxBorderTool.xml",
                "<NxBorderTool><patterns><border><style_a><use>style_b</use></style_a><style_b><use>style_a</use></style_b>" +
                "<style_c><size_a4>c_a4.prt</size_a4></style_c></border></patterns></NxBorderTool>");
            XmlNxBorderTool_Patterns patterns = new XmlNxBorderTool(file).Patterns;

            // The lookup runs on a pool thread so that an endless walk through the cycle fails the
            // wait below instead of hanging the test run.
            System.Threading.Tasks.Task<string> lookup = System.Threading.Tasks.Task.Run(() => patterns.GetBorderPattern("a", "A4"));

            Assert.True(lookup.Wait(5000));
            // A cycle yields an empty string rather than an exception.
            Assert.Equal("", lookup.Result);
            // "c" and "A4" find the style_c element and its size_a4 child, so the lookup matches
            // the lower-cased size name.
            Assert.Equal("c_a4.prt", patterns.GetBorderPattern("c", "A4"));
        }

        [Fact]
        public void ShuffelPicture_RiffleStartsAGameAndBoardsKeepTheirSize()
        {
            // The class is looked up by name in the assembly that holds WelnevikConfig and driven
            // through reflection, with a board size of 3 passed to its constructor.
            Type type = typeof(WelnevikConfig).Assembly.GetType("Welnevik.ShuffelPicture");
            object board = Activator.CreateInstance(type, 3);
            Func<string, object[], object> call = (name, args) => type.GetMethod(name).Invoke(board, args);
            // After these two moves on a new board the test expects IsFinished to be true.
            call("TryMove", new object[] { 1, 0 });
            call("TryMove", new object[] { 0, 0 });
            Assert.True((bool)type.GetProperty("IsFinished").GetValue(board));

            // Riffle with argument 1 has to leave the board unfinished, even when it was finished
            // just before.
            call("Riffle", new object[] { 1 });
            Assert.False((bool)type.GetProperty("IsFinished").GetValue(board));

            // Building a second board of size 4 must not change the first one: column 3 still lies
            // outside the size-3 board, so GetValue returns -1.
            Activator.CreateInstance(type, 4);
            Assert.Equal(-1, call("GetValue", new object[] { 3, 0 }));
        }

        [Fact]
        public void BorderTool_ReadsItsSections()
        {
            string file = File("NxBorderTool.xml",
                "<NxBorderTool><version>3.1</version>" +
                "<sizeitems><sizeitem><name>A4</name><code>0x1A</code><sizex>297</sizex><sizey>210</sizey></sizeitem></sizeitems>" +
                "<usedlanguages><languages>DE</languages><languages>en</languages></usedlanguages></NxBorderTool>");

            XmlNxBorderTool tool = new XmlNxBorderTool(file);

            Assert.Equal("3.1", tool.Version);
            Assert.Equal("A4", tool.SizeItems.Items[0].Name);
            // The code text 0x1A is read as hexadecimal, giving 26.
            Assert.Equal(26, tool.SizeItems.Items[0].Code);
            Assert.Equal(297.0, tool.SizeItems.Items[0].SizeX);
            // The languages come back lower-cased and in file order: "DE" becomes "de".
            Assert.Equal(new[] { "de", "en" }, tool.UsedLanguages);
        }

        [Fact]
        public void BorderToolUser_SavedAndReadAgain()
        {
            // No content is passed, so the file does not exist before Save.
            string file = File("NxBorderToolUser.xml");
            XmlNxBorderToolUser user = new XmlNxBorderToolUser(file);
            user.Site = "Plant 1";
            user.Language = "de";

            Assert.True(user.Save());

            XmlNxBorderToolUser again = new XmlNxBorderToolUser(file);
            Assert.Equal("Plant 1", again.Site);
            Assert.Equal("de", again.Language);
            // Version was never set, so the saved file carries the default "1.0".
            Assert.Equal("1.0", again.Version);
        }

        [Fact]
        public void XmlBasic_MissingBrokenOrOtherRoot_KeepsDefaults()
        {
            // A nonexistent file, a file cut off before its closing tag, and a file with another
            // root element all load without throwing and keep the empty default for Site.
            Assert.Equal("", new XmlNxBorderToolUser(File("missing.xml")).Site);
            Assert.Equal("", new XmlNxBorderToolUser(File("broken.xml", "<NxBorderToolUser><site>x</site>")).Site);
            Assert.Equal("", new XmlNxBorderToolUser(File("other.xml", "<NxBorderTool><site>x</site></NxBorderTool>")).Site);
        }

        [Fact]
        public void FeatureProperties_SavedAndLoaded()
        {
            FeatureProperties feature = new FeatureProperties();
            feature.Name = "NX";
            feature.Code = "nx-basic";
            feature.RequiredFeatures.Add(new RequiredFeature("Basic"));
            feature.EnvironmentItemList.Add(new FeaturePropEnv("UGII_LANG", null, null, null, "de", null, "german", true));
            string file = File("NX.cfg.xml");
            feature.Save(file);

            FeatureProperties loaded = FeatureProperties.LoadFile(file, null);

            Assert.Equal("nx-basic", loaded.Code);
            // XmlFileName holds only the file name and FullPath the folder it was loaded from.
            Assert.Equal("NX.cfg.xml", loaded.XmlFileName);
            Assert.Equal(_dir, loaded.FullPath);
            Assert.Equal("german", loaded.EnvironmentItemList[0].Value);
            Assert.True(loaded.EnvironmentItemList[0].ChangeAllowed);
            // Assert.Equal compares the two lists item by item, so this relies on RequiredFeature
            // comparing by value.
            Assert.Equal(feature.RequiredFeatures, loaded.RequiredFeatures);
            // Unlike the user file above, a truncated feature file gives null instead of an object
            // with defaults.
            Assert.Null(FeatureProperties.LoadFile(File("broken.cfg.xml", "<Feature><name>"), null));
        }

        [Fact]
        public void SettingsFile_SavedAndLoaded()
        {
            string file = File("settings.xml");
            // Loading a file that does not exist gives an empty list, and the later parameterless
            // Save writes to the path given here.
            SettingsFile settings = SettingsFile.LoadFile(file);
            Assert.Empty(settings.EnvList);
            settings.EnvList.Add(new SettingsFile_Env { Name = "UGII_ROOT", Value = "/opt/nx", Active = true });
            settings.Save();

            SettingsFile loaded = SettingsFile.LoadFile(file);

            Assert.Equal("UGII_ROOT", loaded.EnvList[0].Name);
            Assert.Equal("/opt/nx", loaded.EnvList[0].Value);
            Assert.True(loaded.EnvList[0].Active);
        }

        [Fact]
        public void LoggerAndErrorFiles_SavedAndLoaded()
        {
            LoggerConfig logger = LoggerConfig.LoadFile(File("Common.cfg.xml"));
            logger.ProductList.Add(new LoggerConfigProduct { Name = "UgsMaster", Level = System.Diagnostics.TraceLevel.Warning });
            logger.Save();
            // The trace level must survive the round trip, here Warning.
            Assert.Equal(System.Diagnostics.TraceLevel.Warning, LoggerConfig.LoadFile(File("Common.cfg.xml")).ProductList[0].Level);

            ErrorMessages messages = ErrorMessages.LoadFile(File("errors.xml"));
            messages.ErrorMessageList.Add(new ErrorMessage { ErrorId = 9, Message = "Part load error", Hint = "Check the path" });
            messages.Save();
            ErrorMessage message = ErrorMessages.LoadFile(File("errors.xml")).ErrorMessageList[0];
            Assert.Equal(9, message.ErrorId);
            Assert.Equal("Check the path", message.Hint);

            ErrorLog log = ErrorLog.LoadFile(File("errorlog.xml", "<errorlog><tasks><task><mainpart>a.prt</mainpart><errorcount>1</errorcount></task></tasks></errorlog>"));
            Assert.Equal("a.prt", log.ErrorTaskList[0].Mainpart);
            // A truncated error log gives an empty task list rather than null.
            Assert.Empty(ErrorLog.LoadFile(File("broken-log.xml", "<errorlog><tasks>")).ErrorTaskList);
        }

        [Fact]
        public void Save_IntoAMissingFolder_Throws()
        {
            string file = Path.Combine(_dir, "missing", "file.xml");

            // None of these Save methods creates the target folder; each is expected to throw some
            // IOException for a folder that does not exist.
            Assert.ThrowsAny<IOException>(() => new FeatureProperties().Save(file));
            Assert.ThrowsAny<IOException>(() => new SessionUserSettings().Save(file));
            Assert.ThrowsAny<IOException>(() => new SettingsFile().Save(file));
            Assert.ThrowsAny<IOException>(() => new LoggerConfig().Save(file));
            Assert.ThrowsAny<IOException>(() => new ErrorMessages().Save(file));
            Assert.ThrowsAny<IOException>(() => new ErrorLog().Save(file));
            Assert.ThrowsAny<IOException>(() => new Global().Save(file));
        }

        [Fact]
        public void LoadedByBareName_SaveWritesInTheWorkingDirectory()
        {
            // Creates the two files that LoadFile needs below, since these two classes are
            // expected to be loaded from an existing file here.
            new FeatureProperties().Save(File("bare-feature.cfg.xml"));
            new Global().Save(File("bare-global.xml"));
            string current = Environment.CurrentDirectory;
            // The working directory belongs to the whole process, so the finally block puts it
            // back even when an assertion or a Save throws.
            Environment.CurrentDirectory = _dir;
            try
            {
                FeatureProperties feature = FeatureProperties.LoadFile("bare-feature.cfg.xml", null);
                Global global = Global.LoadFile("bare-global.xml");
                // The files are deleted after loading, so the checks at the end can only pass if
                // Save writes them again.
                System.IO.File.Delete(File("bare-feature.cfg.xml"));
                System.IO.File.Delete(File("bare-global.xml"));

                // Each object was loaded by bare name, so a parameterless Save resolves that name
                // against the working directory, which is still the test folder.
                feature.Save();
                global.Save();
                SessionUserSettings.LoadFile("bare-user.xml").Save();
                SettingsFile.LoadFile("bare-settings.xml").Save();
                LoggerConfig.LoadFile("bare-logger.xml").Save();
                ErrorMessages.LoadFile("bare-messages.xml").Save();
                ErrorLog.LoadFile("bare-log.xml").Save();
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }

            foreach (string name in new[] { "bare-feature.cfg.xml", "bare-global.xml", "bare-user.xml", "bare-settings.xml", "bare-logger.xml", "bare-messages.xml", "bare-log.xml" })
                Assert.True(System.IO.File.Exists(File(name)), name);
        }

        [Fact]
        public void Global_SaveCryptThenLoadCrypt_GivesTheSameRights()
        {
            Global rights = new Global();
            rights.login = "DOMAIN\\user";
            rights.GroupProfiles.Add("p1");
            GlobalProfile profile = new GlobalProfile();
            profile.Id = "p1";
            profile.Name = "NX";
            rights.Profiles.Add(profile);
            string file = File("welnevik_globalsettings.cfg");

            rights.SaveCrypt(file);

            // The saved file must not show this text in plain form, so SaveCrypt does not write
            // the rights as readable XML.
            Assert.DoesNotContain("userrights", System.IO.File.ReadAllText(file));
            Global loaded = Global.LoadCrypt(file);
            Assert.Equal("DOMAIN\\user", loaded.login);
            Assert.Equal("NX", loaded.Profiles[0].Name);
            Assert.Equal(new[] { "p1" }, loaded.GroupProfiles);
            // LoadCrypt on a file that does not exist gives null.
            Assert.Null(Global.LoadCrypt(File("missing.cfg")));
        }

        [Fact]
        public void IpRange_InRangeOverlapAndAddressesKept()
        {
            // Start and End are given as dotted text, and IpRangeObj is built from them.
            CommonIPRange range = new CommonIPRange { Start = "10.1.0.0", End = "10.1.255.255" };

            Assert.True(range.IpRangeObj.IsIpInRange(IPAddress.Parse("10.1.20.3")));
            Assert.False(range.IpRangeObj.IsIpInRange(IPAddress.Parse("10.2.0.1")));

            CommonIPRange other = new CommonIPRange { Start = "10.1.128.0", End = "10.3.0.0" };
            CommonIPRange apart = new CommonIPRange { Start = "192.168.0.1", End = "192.168.0.20" };
            Assert.True(range.IpRangeObj.IsRangeOverlap(other.IpRangeObj));
            Assert.False(range.IpRangeObj.IsRangeOverlap(apart.IpRangeObj));
            // A range compared with itself does not count as overlapping.
            Assert.False(range.IpRangeObj.IsRangeOverlap(range.IpRangeObj));

            range.EndAddress = new byte[] { 10, 1, 0, 255 };
            Assert.False(range.IpRangeObj.IsIpInRange(IPAddress.Parse("10.1.20.3")));
            Assert.Equal(new byte[] { 10, 1, 0, 0 }, range.StartAddress);
            // ToString joins the start and end addresses with " - ".
            Assert.Equal("10.1.0.0 - 10.1.0.255", range.ToString());
        }
    }
}
