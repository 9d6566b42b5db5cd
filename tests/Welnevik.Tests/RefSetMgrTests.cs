/*
 * Tests the RefSetMgr NX plug-in, reached through the internal Welnevik.NXDll type by reflection,
 * on parts built from XML with PartFile. RefSetMgrSession is a class fixture that all tests in the
 * class share: it saves global settings, starts the module once, sets SESSION_DATA, resets log4net
 * and clears the cached worker, so the first Main builds a new one. Run opens the parts, calls
 * Main with the given arguments, reads only the log text written during that call, and returns the
 * saved part, which Members and Find turn into short strings for the asserts. Tests that change
 * the rule file or the type's static state put it back and clear the worker again.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using log4net;
using NXOpen.StandIn;
using Xunit;

namespace Welnevik.Tests
{
    /// <summary>
    /// NX started from a session: SESSION_DATA names it, so the plug-in logs into its temp folder.
    /// </summary>
    public class RefSetMgrSession : IDisposable
    {
        private readonly TestSession _module = new TestSession();
        /// <summary>
        /// The plug-in writes this log inside the session's temp folder.
        /// </summary>
        public readonly string LogFile;

        public RefSetMgrSession()
        {
            _module.WriteGlobalSettings();
            Lib.Config.SessionData session = _module.Start().Session;
            // SESSION_DATA has to be set before the first Main, since the plug-in finds the
            // session through it.
            Environment.SetEnvironmentVariable("SESSION_DATA", session.SessionDataPath);
            LogFile = Path.Combine(session.TempPath, "Welnevik.RefSetMgr.log");
            // Resetting log4net lets the plug-in set up its logging anew for this session's temp
            // path.
            LogManager.ResetConfiguration();
            RefSetMgrTests.NewWorker();
        }

        public void Dispose()
        {
            PartFile.Close();
            RefSetMgrTests.NewWorker();
            LogManager.ResetConfiguration();
            Environment.SetEnvironmentVariable("SESSION_DATA", null);
            _module.Dispose();
        }
    }

    public class RefSetMgrTests : IClassFixture<RefSetMgrSession>
    {
        /// <summary>
        /// throwOnError true makes a missing NXDll fail at type initialization instead of as a null
        /// reference later.
        /// </summary>
        private static readonly Type NxDll = typeof(RefSetMgrWorker).Assembly.GetType("Welnevik.NXDll", true);
        /// <summary>
        /// A component part with one solid and a BODY reference set, appended after the work part
        /// by several tests.
        /// </summary>
        private const string Bolt = "<Part name='BOLT'><Solid id='b'/><RefSet id='r' name='BODY'/></Part>";
        private readonly RefSetMgrSession _session;
        private string _log;

        public RefSetMgrTests(RefSetMgrSession session)
        {
            _session = session;
        }

        /// <summary>
        /// The next Main makes a new worker, as after loading the library anew.
        /// </summary>
        internal static void NewWorker()
        {
            // Clears the private static _worker, so the next Main has to build a worker and read
            // the rule file again.
            NxDll.GetField("_worker", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// Opens the parts, runs the plug-in as NX does and returns the work part as saved.
        /// </summary>
        private XElement Run(string parts, params string[] args)
        {
            PartFile.OpenXml("<Parts>" + parts + "</Parts>");
            // The log's current length is kept so that only this call's lines are read; the mark
            // is 0 when the log does not exist yet.
            long mark = File.Exists(_session.LogFile) ? new FileInfo(_session.LogFile).Length : 0;
            NxDll.GetMethod("Main").Invoke(null, new object[] { args });
            // ReadWrite sharing lets the file be opened while log4net still holds it for writing.
            using (FileStream stream = new FileStream(_session.LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Position = mark;
                _log = new StreamReader(stream).ReadToEnd();
            }
            // The work part is the first Part in each test's XML, and this returns that element.
            return XElement.Parse(PartFile.ToXml()).Element("Part");
        }

        /// <summary>
        /// "id: member member" of the reference set, null if the part has none; objects made by the
        /// run read "new", faceted models made by it "facet:" + their solid.
        /// </summary>
        private static string Members(XElement part, string name)
        {
            // Ids that start with "tag" are objects the run made: a facet made from s1 reads
            // "facet:s1", and anything else reads "new".
            Func<string, string> show = id => !id.StartsWith("tag") ? id
                : Find(part, id).Name == "Facet" ? "facet:" + Find(part, id).Attribute("solid").Value : "new";
            // SingleOrDefault gives null when no set has the name and throws when two sets do.
            XElement set = part.Elements("RefSet").SingleOrDefault(e => (string)e.Attribute("name") == name);
            // An existing set "a" holding n1 and n2 reads "a: n1 n2"; an empty set reads "lw:".
            return set == null ? null : show((string)set.Attribute("id")) + ":" + string.Concat(set.Elements("Member").Select(m => " " + show((string)m.Attribute("ref"))));
        }

        private static XElement Find(XElement part, string id)
        {
            // Throws when no child has the id or more than one has.
            return part.Elements().Single(e => (string)e.Attribute("id") == id);
        }

        [Fact]
        public void Main_MakesTheReferenceSetsOfTheWorkPartAndLogsIt()
        {
            XElement part = Run("<Part name='ASSY'><Solid id='s1' name='BASE_PLATE'/><Solid id='s2' layer='3'/><Solid id='s3' layer='20'/>"
                + "<Object id='n1' type='25' name='PMI_NOTE' layer='200'/><RefSet id='a' name='ANNOTATION'/>"
                + "<Component id='c1' instance='i1' part='BOLT' refset='BODY'/></Part>" + Bolt);

            // MODEL is made new from s1, s2 and the component c1; s3 on layer 20 and the note n1
            // stay out.
            Assert.Equal("new: s1 s2 c1", Members(part, "MODEL"));
            // LIGHTWEIGHT is made new with a faceted model of s1 only.
            Assert.Equal("new: facet:s1", Members(part, "LIGHTWEIGHT"));
            // The existing ANNOTATION set is reused and gets the note on layer 200.
            Assert.Equal("a: n1", Members(part, "ANNOTATION"));
            Assert.Contains("Start Welnevik.RefSetMgr", _log);
            Assert.Contains("Create RefSet: MODEL", _log);
            Assert.Contains("Add Object: BASE_PLATE", _log);
            Assert.Contains("End Welnevik.RefSetMgr", _log);
        }

        [Fact]
        public void Modes_CreateUpdateAlwaysNone_ChosenByTheSubstitution()
        {
            const string assy = "<Part name='ASSY'><Object id='l1' type='3' layer='30'/><Solid id='s1' layer='2'/><RefSet id='m' name='MODEL'><Member ref='l1'/></RefSet>"
                + "<RefSet id='lw' name='LIGHTWEIGHT'/><Object id='n1' type='25' name='PMI' layer='200'/></Part>";

            // Update fills the set it has, Create leaves it alone, None makes none.
            XElement part = Run(assy);
            // MODEL keeps its member l1 and gets s1 added, without being made anew.
            Assert.Equal("m: l1 s1", Members(part, "MODEL"));
            // LIGHTWEIGHT stays empty, and no ANNOTATION set is made.
            Assert.Equal("lw:", Members(part, "LIGHTWEIGHT"));
            Assert.Null(Members(part, "ANNOTATION"));
            // With the substitution the rule file names, MODEL is made anew.
            Assert.Equal("new: s1", Members(Run(assy, "substitution=refile"), "MODEL"));
            // The next call without it in the same NX session is an update again.
            Assert.Equal("m: l1 s1", Members(Run(assy), "MODEL"));
        }

        [Fact]
        public void Rules_NamePatternsLayersStatusAndUncheckedCriteria()
        {
            XElement part = Run("<Part name='ASSY'><RefSet id='a' name='ANNOTATION'/>"
                + "<Object id='n1' type='25' subtype='3' name='pmi_lower' layer='200'/><Object id='n2' type='25' name='PMI' layer='230'/>"
                + "<Object id='n3' type='25' name='NOTE_PMI' layer='200'/><Object id='n4' type='25' name='PMI_4' layer='231'/>"
                + "<Object id='n5' type='25' name='PMI_5' layer='200' status='2'/><Object id='n6' type='3' name='PMI_6' layer='200'/>"
                + "<Solid id='s1' layer='10' color='5' font='2' width='1'/><Solid id='s2' layer='11'/><Solid id='s3' blank='1'/>"
                + "<Object id='f' type='70' subtype='1'/></Part>");

            // Only n1 and n2 go into ANNOTATION; n3, n4, the status-2 n5 and the type-3 n6 stay
            // out.
            Assert.Equal("a: n1 n2", Members(part, "ANNOTATION"));
            // s1 goes in despite its color, font and width, while s2 on layer 11 and the blanked
            // s3 stay out.
            Assert.Equal("new: s1", Members(part, "MODEL"));
        }

        [Fact]
        public void Facets_ExistingModelReused_NewOneTakesTheSolidsLook()
        {
            XElement part = Run("<Part name='ASSY'><Layer number='5' state='WorkLayer'/><Solid id='s1'/><Facet id='f1' solid='s1' layer='5'/>"
                + "<Solid id='s2' color='7' blank='1'/></Part>");

            // The existing facet f1 of s1 is reused, and a new facet is made for s2.
            Assert.Equal("new: f1 facet:s2", Members(part, "LIGHTWEIGHT"));
            XElement facet = part.Elements("Facet").Single(e => (string)e.Attribute("solid") == "s2");
            // The new facet is on layer 1 and takes s2's color 7 and blank status, although layer
            // 5 is the work layer.
            Assert.Equal(new[] { "1", "7", "1" }, new[] { "layer", "color", "blank" }.Select(a => (string)facet.Attribute(a)));
            // Only one facet was made, since f1 already covered s1.
            Assert.Equal(2, part.Elements("Facet").Count());
        }

        [Fact]
        public void Components_ReferenceSetReplacedWhileAddedAndPutBack()
        {
            XElement part = Run("<Part name='ASSY'><Component id='c1' instance='i1' part='BOLT' refset='BODY'/><Component id='c2' instance='i2' part='NUT'/>"
                + "<Component id='c3' instance='i3' part='PIN'/><Component id='c4' instance='i4' part='BOLT' refset='Empty'/></Part>"
                + "<Part name='BOLT'><RefSet id='r1' name='BODY'/><RefSet id='r2' name='MODEL'/></Part><Part name='NUT'><RefSet id='r' name='SOLID'/></Part><Part name='PIN'/>");

            // c4, whose reference set is Empty, is not added.
            Assert.Equal("new: c1 c2 c3", Members(part, "MODEL"));
            Assert.Contains("OldRefset=BODY;NewRefset=MODEL;", _log);
            Assert.Contains("OldRefset=Entire Part;NewRefset=SOLID;", _log);
            // A component part without reference sets stays on Entire Part even during the add.
            Assert.Contains("OldRefset=Entire Part;NewRefset=Entire Part;", _log);
            // After the run each component is back on its earlier reference set.
            Assert.Equal(new[] { "BODY", "Entire Part", "Entire Part", "Empty" }, new[] { "c1", "c2", "c3", "c4" }.Select(c => (string)Find(part, c).Attribute("refset")));
            // c1 also carries an attribute holding its earlier set BODY.
            Assert.Equal("BODY", (string)Find(part, "c1").Element("Attribute").Attribute("value"));
        }

        [Fact]
        public void OtherRules_GroupMembersAndValidOrFilteredComponentReferenceSets()
        {
            // The rule file next to the plug-in is replaced for this test, and the finally block
            // writes its shipped text back.
            string rules = Path.Combine(Path.GetDirectoryName(NxDll.Assembly.Location), "Welnevik.RefSetMgr.cfg.xml");
            string shipped = File.ReadAllText(rules);
            // Each definition has Update mode and one rule whose RuleId is the set's name.
            Func<string, string, string> set = (name, rule) => "<RefSet><Name>" + name + "</Name><Mode>Update</Mode><Rules><Rule><RuleId>" + name + "</RuleId>" + rule + "</Rule></Rules></RefSet>";
            try
            {
                File.WriteAllText(rules, "<RefSetMgr><RefSetDefs>" + set("GROUPS", "<Type>15</Type><Name>*ribs</Name>")
                    + set("VALID", "<Type>68</Type><ValidCompRefsetList><ValidRefset>BODY</ValidRefset></ValidCompRefsetList>")
                    + set("FILTERED", "<Type>68</Type><FilterCompRefsetList><FilterRefset>BODY</FilterRefset></FilterCompRefsetList>")
                    + set("ANYLAYER", "<Type>70</Type><Color>-1</Color><LineWidth>-1</LineWidth><Font>-1</Font><BlankStatus>-1</BlankStatus>") + "</RefSetDefs></RefSetMgr>");
                // The worker is rebuilt so that the new rules are read.
                NewWorker();
                XElement part = Run("<Part name='ASSY'><Solid id='s1' blank='1'/><Object id='l1' type='3'/><Solid id='s2'/>"
                    + "<Group id='g1' name='Ribs'><Member ref='s1'/><Member ref='l1'/></Group><Group id='g2' name='OTHER'><Member ref='s2'/></Group>"
                    + "<Component id='c1' instance='i1' part='BOLT' refset='BODY'/><Component id='c2' instance='i2' part='BOLT'/>"
                    + "<Component id='c3' instance='i3' part='BOLT' refset='Empty'/></Part>" + Bolt);

                // The pattern "*ribs" matches the group named Ribs, which adds its members s1 and
                // l1; group OTHER is ignored.
                Assert.Equal("new: s1 l1", Members(part, "GROUPS"));
                // VALID takes only the component on BODY, and FILTERED takes only c2, which has no
                // set, leaving out both BODY and Empty.
                Assert.Equal("new: c1", Members(part, "VALID"));
                Assert.Equal("new: c2", Members(part, "FILTERED"));
                // Without a Layers element the rule takes every layer.
                Assert.Equal("new: s1 s2", Members(part, "ANYLAYER"));
            }
            finally
            {
                File.WriteAllText(rules, shipped);
                // The worker is rebuilt so later tests read the shipped rules again.
                NewWorker();
            }
        }

        [Fact]
        public void RuleFile_SavedIntoTheFileItCameFrom_AndAFailedSaveThrows()
        {
            // A unique folder and file name keep concurrent or earlier runs from clashing.
            string dir = Path.Combine(Path.GetTempPath(), "refsetmgr-" + Guid.NewGuid().ToString("N"));
            string name = "RefSetMgr-" + Guid.NewGuid().ToString("N") + ".cfg.xml";
            string current = Environment.CurrentDirectory;
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllText(Path.Combine(dir, name), "<RefSetMgr><Version>1.0</Version></RefSetMgr>");
                // With the working folder set, LoadFile gets a relative name, and Save with no
                // argument must write back to that same file.
                Environment.CurrentDirectory = dir;
                XmlRefSetMgr config = XmlRefSetMgr.LoadFile(name);
                config.Version = "2.0";
                config.Save();
                // Reading the file back through its full path confirms that the save went where
                // the file came from.
                Assert.Equal("2.0", XmlRefSetMgr.LoadFile(Path.Combine(dir, name)).Version);

                // Saving into a folder that does not exist throws instead of failing silently.
                Assert.ThrowsAny<Exception>(() => config.Save(Path.Combine(dir, "missing", name)));
            }
            finally
            {
                // The working folder is reset before the temp folder is deleted.
                Environment.CurrentDirectory = current;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Main_WithoutOpenPart_AsksForOne()
        {
            // No part is open, so Main can only ask for one.
            PartFile.Close();
            string shown = null;
            using (Timer timer = new Timer { Interval = 100 })
            {
                // Mono's message box keeps its text in msgbox_text.
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        // The title is joined with the message text, read by reflection, and only
                        // the first form is taken before it is closed.
                        shown = form.Text + ": " + form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                        form.Close();
                        return;
                    }
                };
                timer.Start();
                // Main shows the message box modally, and the timer closes it so that Main can
                // return.
                NxDll.GetMethod("Main").Invoke(null, new object[] { new string[0] });
            }
            Assert.Equal("Information: Please open a Part.", shown);
        }

        [Fact]
        public void DebugVariable_LibraryLoadLogsTheFileSearch()
        {
            // The file-search log the library writes into the temp folder while the debug variable
            // is set.
            string log = Path.Combine(Path.GetTempPath(), "FileSearch_Welnevik.RefSetMgr.dll.log");
            string missing = "Missing" + Guid.NewGuid().ToString("N");
            Environment.SetEnvironmentVariable("DebugWelnevikNxTools", "1");
            try
            {
                using (Timer timer = new Timer { Interval = 100 })
                {
                    // The library is loaded anew with the variable set; its debug prompt is answered.
                    timer.Tick += delegate
                    {
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                            form.Close();
                    };
                    timer.Start();
                    // Running the type initializer again makes the library read the variable; the
                    // timer answers the prompt it shows.
                    NxDll.TypeInitializer.Invoke(null, null);
                }
                // The resolve handler gets an assembly that cannot be found; the log names it with
                // the version dropped and ".dll" added.
                NxDll.GetMethod("MyResolveEventHandler").Invoke(null, new object[] { null, new ResolveEventArgs(missing + ", Version=1.0.0.0") });

                Assert.Contains("Not load: " + missing + ".dll", File.ReadAllText(log));
            }
            finally
            {
                Environment.SetEnvironmentVariable("DebugWelnevikNxTools", null);
                // The initializer runs again without the variable, so later tests see the library
                // without its debug setup.
                NxDll.TypeInitializer.Invoke(null, null);
                File.Delete(log);
            }
        }
    }
}
