/*
 * Tests the Welnevik.NX plug-in against the NXOpen.StandIn part model, in three areas: the
 * interface dialog started through the internal Welnevik.NXDll.Main, the SetLayer and
 * SetLayerSpecial layer calls on a part loaded from an XML string, and parsing of the NX startup
 * XML by XmlNXStartup. The layer tests start the module through the TestSession and open LayerPart
 * before they connect an NXBasic. Dialogs and message boxes are handled by a WinForms Timer whose
 * ticks only run inside the message loop of the code under test, so the checks on a dialog sit in
 * the tick handler. Dispose closes the part, empties the static menu answers and disposes the
 * session, so no state passes to the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NXOpen;
using NXOpen.Layer;
using NXOpen.StandIn;
using Menu = NXOpen.StandIn.Menu;
using Welnevik.Lib.Xml;
using Welnevik.NX;
using Xunit;

namespace Welnevik.Tests
{
    /// <summary>
    /// Welnevik.NX: the NX interface dialog opened through Main, the layer calls on a part of the
    /// NX Open stand-in, and the NX startup file.
    /// </summary>
    public class NxTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own session;
        /// only the tests that need the installed module call Start.
        /// </summary>
        private readonly TestSession _module = new TestSession();

        /// <summary>
        /// Layer 1 is the work layer, the common layer 200 and the German layer 202 are hidden,
        /// two objects lie on layer 5.
        /// </summary>
        private const string LayerPart =
            "<Parts><Part name=\"P\"><Layer number=\"1\" state=\"WorkLayer\"/>" +
            "<Layer number=\"10\" state=\"Hidden\"/><Layer number=\"200\" state=\"Hidden\"/><Layer number=\"202\" state=\"Hidden\"/>" +
            "<Solid id=\"s1\" layer=\"5\"/><Solid id=\"s2\" layer=\"5\"/></Part></Parts>";

        public void Dispose()
        {
            PartFile.Close();
            // Menu.Answers is a static queue, so an answer one test leaves unused would be taken
            // by the next menu any later test shows.
            Menu.Answers.Clear();
            _module.Dispose();
        }

        /// <summary>
        /// Asserting Init here makes a failed connection fail the test at this point instead of
        /// showing up later as an odd return code from a layer call.
        /// </summary>
        private static NXBasic Connected()
        {
            NXBasic nxBasic = new NXBasic();
            Assert.True(nxBasic.Init());
            return nxBasic;
        }

        /// <summary>
        /// Returns the states in the order the layers are given, so an asserted array compares
        /// position by position; States(part, 1, 200) on LayerPart gives WorkLayer then Hidden
        /// before any call.
        /// </summary>
        private static State[] States(Part part, params int[] layers)
        {
            return layers.Select(l => part.Layers.GetState(l)).ToArray();
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // The search goes into nested controls, and Single throws when the name matches no
            // control or more than one, so a renamed or duplicated control fails the test.
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void Main_OpensTheInterfaceDialog_AndItsButtonsFollowTheConnection()
        {
            // The layer part is opened first so that a work part exists while the dialog runs.
            PartFile.OpenXml(LayerPart);
            // An assertion thrown inside the tick handler would not reach xUnit directly, so it is
            // stored here and checked once Application.Run has returned.
            Exception failure = null;
            using (Timer timer = new Timer { Interval = 50 })
            {
                // The first tick comes only after Application.Run below has started the message
                // loop, and the timer stops itself so the checks run once.
                timer.Tick += delegate
                {
                    timer.Stop();
                    Form gui = Application.OpenForms.OfType<TestGui>().First();
                    try
                    {
                        Button open = Find<Button>(gui, "button_OpenNXInterface");
                        Button property = Find<Button>(gui, "button_NXProperty");
                        Button close = Find<Button>(gui, "button_CloseNXInterface");
                        // Before connecting, only the open button is enabled.
                        Assert.Equal(new[] { true, false, false }, new[] { open.Enabled, property.Enabled, close.Enabled });

                        // Clicking open connects; the first log line reports it and the enabled
                        // states swap.
                        open.PerformClick();
                        Assert.Equal("nxBasic Loaded!", Find<ListBox>(gui, "listBox_Log").Items[0]);
                        Assert.Equal(new[] { false, true, true }, new[] { open.Enabled, property.Enabled, close.Enabled });

                        close.PerformClick();
                        Assert.Equal(new[] { true, false, false }, new[] { open.Enabled, property.Enabled, close.Enabled });

                        Assert.True(gui.TopMost);
                        // Clearing the always-on-top box also clears the form's TopMost.
                        Find<CheckBox>(gui, "checkBox_AlwaysOnTop").Checked = false;
                        Assert.False(gui.TopMost);

                        // OK closes the dialog, which ends Application.Run.
                        Find<Button>(gui, "button_OK").PerformClick();
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                        // Closing the dialog on failure ends the message loop so that the test
                        // cannot hang.
                        gui.Close();
                    }
                };
                timer.Start();

                // As NX calls the library: the internal entry class, by reflection.
                Type entry = typeof(TestGui).Assembly.GetType("Welnevik.NXDll", true);
                // Main gets an empty argument array and returns with the form open but no loop of
                // its own running; the next line requires exactly one such form.
                entry.GetMethod("Main", BindingFlags.Static | BindingFlags.Public).Invoke(null, new object[] { new string[0] });

                TestGui shown = Application.OpenForms.OfType<TestGui>().Single();
                Assert.Equal("NX Interface", shown.Text);
                // Run blocks until the form closes and pumps the messages that fire the timer.
                Application.Run(shown);
            }

            // Both a failure stored by the tick handler and a form left open fail the test.
            Assert.Null(failure);
            Assert.Equal(0, Application.OpenForms.Count);
        }

        [Fact]
        public void Language_ShowsCommonAndChosenLanguageLayer_HidesTheOthers()
        {
            _module.Start();
            Part part = PartFile.OpenXml(LayerPart);

            // A return of 0 is success.
            Assert.Equal(0, new SetLayer(Connected()).Language("0407", false));

            // Layer 200 and the chosen layer 202 turn selectable although LayerPart had them
            // hidden, 201 is hidden and the work layer 1 is left alone.
            Assert.Equal(new[] { State.WorkLayer, State.Selectable, State.Hidden, State.Selectable }, States(part, 1, 200, 201, 202));
        }

        [Fact]
        public void Language_MovesTheWorkLayerOffAHiddenLanguage_AndKnowsAllAndUnknownCodes()
        {
            _module.Start();
            Part part = PartFile.OpenXml(LayerPart);
            SetLayer setLayer = new SetLayer(Connected());

            // The English layer is the work layer: it goes hidden, the work layer moves to the common layer.
            part.Layers.WorkLayer = 201;
            // The call runs while 201 is the work layer and 0407 does not show 201.
            setLayer.Language("0407", false);
            Assert.Equal(new[] { State.WorkLayer, State.Hidden, State.Selectable }, States(part, 200, 201, 202));

            // With set2Work the chosen language becomes the work layer.
            setLayer.Language("0409", true);
            // With set2Work true, 201 is shown and becomes the work layer, and 202 is hidden
            // again.
            Assert.Equal(new[] { State.Selectable, State.WorkLayer, State.Hidden }, States(part, 200, 201, 202));

            // "9999" shows every language layer.
            setLayer.Language("9999", false);
            // 9999 makes 202 selectable while 201 stays the work layer.
            Assert.Equal(new[] { State.Selectable, State.WorkLayer, State.Selectable }, States(part, 200, 201, 202));

            // An unknown code hides every language layer except the work layer and keeps the common layer.
            part.Layers.WorkLayer = 1;
            // The work layer goes back to 1 so that 201 is free to be hidden; the unknown code
            // 0410 still returns 0.
            Assert.Equal(0, setLayer.Language("0410", false));
            Assert.Equal(new[] { State.Selectable, State.Hidden, State.Hidden }, States(part, 200, 201, 202));

            // No code: -4 and nothing changed.
            Assert.Equal(-4, setLayer.Language("", false));
            // The states are the same as after the previous call, so the -4 return left the layers
            // untouched.
            Assert.Equal(new[] { State.Selectable, State.Hidden, State.Hidden }, States(part, 200, 201, 202));
        }

        [Fact]
        public void Worklayer_SetsOneLayerDirectly_AndAsksForOneOfSeveral()
        {
            _module.Start();
            Part part = PartFile.OpenXml(LayerPart);
            SetLayer setLayer = new SetLayer(Connected());
            // Menu.Shown is static and collects every menu shown; clearing it lets Single below
            // see only this test's menu.
            Menu.Shown.Clear();

            // With a single layer no menu is shown and the layer becomes the work layer at once.
            setLayer.Worklayer(new List<int> { 7 });
            Assert.Equal(7, part.Layers.WorkLayer);
            Assert.Empty(Menu.Shown);

            // The queued answer goes to the next menu; with the entries "Page 1", 3, 5 and 20,
            // answer 6 chooses layer 5, as the assert shows.
            Menu.Answers.Enqueue(6);
            setLayer.Worklayer(new List<int> { 3, 5, 20 });
            Assert.Equal(5, part.Layers.WorkLayer);
            // The object counts come from the part: both solids lie on layer 5 and none lie on 3
            // or 20.
            Assert.Equal(new[] { "Page 1", "Layer = 3  ( 0 Objects )", "Layer = 5  ( 2 Objects )", "Layer = 20  ( 0 Objects )" }, Menu.Shown.Single());

            // Cancel leaves the work layer.
            Menu.Answers.Enqueue(2);
            // The queued answer 2 is treated as cancel, so layer 5 stays the work layer.
            setLayer.Worklayer(new List<int> { 3, 20 });
            Assert.Equal(5, part.Layers.WorkLayer);
        }

        [Fact]
        public void Special_SetsTheWorkLayerFirst_ThenHidesAndShows()
        {
            _module.Start();
            Part part = PartFile.OpenXml(LayerPart);

            // Layer 10 from the first list turns selectable, layers 1 and 20 from the second list
            // are hidden, and in Set mode layer 5 becomes the work layer first, so the old work
            // layer 1 can be hidden too.
            new SetLayerSpecial(Connected()).Special(new List<int> { 10 }, new List<int> { 1, 20 }, 5, XmlNXStartupSetLayerSpecial.WorklayerMode.Set);

            Assert.Equal(new[] { State.Hidden, State.WorkLayer, State.Selectable, State.Hidden }, States(part, 1, 5, 10, 20));
        }

        [Fact]
        public void Special_NeverHidesTheWorkLayer_UnlessDefaultModeMovesItFirst()
        {
            _module.Start();
            Part part = PartFile.OpenXml(LayerPart);
            SetLayerSpecial special = new SetLayerSpecial(Connected());

            // In None mode the work layer 1 stays the work layer although it is in the hide list,
            // 2 is hidden and 5 is left as it was; a null first list is accepted.
            special.Special(null, new List<int> { 1, 2 }, 5, XmlNXStartupSetLayerSpecial.WorklayerMode.None);
            Assert.Equal(new[] { State.WorkLayer, State.Hidden, State.Selectable }, States(part, 1, 2, 5));

            // In Default mode the work layer moves to 5 before the hiding, so layer 1 can now be
            // hidden.
            special.Special(null, new List<int> { 1 }, 5, XmlNXStartupSetLayerSpecial.WorklayerMode.Default);
            Assert.Equal(new[] { State.Hidden, State.WorkLayer }, States(part, 1, 5));
        }

        [Fact]
        public void LayerCalls_WithoutWorkPart_ShowTheirWarning()
        {
            _module.Start();
            // With no part open, each layer call should find no work part.
            PartFile.Close();
            NXBasic nxBasic = Connected();
            List<string> boxes = new List<string>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    // The list is copied because closing a form changes OpenForms while it is
                    // being enumerated; each box is closed so that its call can return.
                    foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
                    {
                        boxes.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();

                // Each of the three calls shows one warning box, and boxes collects their titles
                // in call order.
                new SetLayer(nxBasic).Language("0407", false);
                new SetLayer(nxBasic).Worklayer(new List<int> { 5 });
                new SetLayerSpecial(nxBasic).Special(null, null, 5, XmlNXStartupSetLayerSpecial.WorklayerMode.Set);
            }

            // The stand-in's text translation gives back the key of the title.
            Assert.Equal(new[] { "LNG_WELNEVIK_BASE_0276", "LNG_WELNEVIK_BASE_0276", "LNG_WELNEVIK_BASE_0276" }, boxes);
        }

        [Fact]
        public void LayerCalls_WithoutNXBasic_ReturnTheFailure()
        {
            _module.Start();
            PartFile.OpenXml(LayerPart);

            // With a null NXBasic each call returns -4, the same code an empty language code
            // gives.
            Assert.Equal(-4, new SetLayer(null).Language("0407", false));
            Assert.Equal(-4, new SetLayer(null).Worklayer(new List<int> { 5 }));
            Assert.Equal(-4, new SetLayerSpecial(null).Special(null, new List<int> { 10 }, 5, XmlNXStartupSetLayerSpecial.WorklayerMode.Set));
        }

        private string StartupFile(string items)
        {
            // The file goes into the session root, so the session's Dispose clears it; every
            // test's file carries version 1.2 and wraps the items it is given.
            string file = Path.Combine(_module.Root, "NxStartup.xml");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<NxStartup><version>1.2</version>" + items + "</NxStartup>");
            return file;
        }

        [Fact]
        public void StartupFile_IsReadIntoItsActionItems()
        {
            // The items cover the mixed spellings "setlayer" and "SetLayer", every subtype, both
            // file item types and one unknown type.
            string file = StartupFile(
                "<actionitem><type>setlayer</type><name>Drawing</name><data><subtype>Special</subtype>" +
                "<view>1-10</view><view>100</view><hide>200-256</hide><worklayer>5</worklayer><worklayermode>Set</worklayermode></data></actionitem>" +
                "<actionitem><type>SetLayer</type><name>Language</name><data><subtype>Language</subtype><language>0407</language><worklayer>true</worklayer></data></actionitem>" +
                "<actionitem><type>setlayer</type><name>Work</name><data><subtype>Worklayer</subtype><layer>1-3</layer><layer>61</layer></data></actionitem>" +
                "<actionitem><type>opentxt</type><name>Notes</name><data><filename>notes.txt</filename></data></actionitem>" +
                "<actionitem><type>openfile</type><name>Checklist</name><data><filename>check.xlsx</filename><parameter>/r</parameter></data></actionitem>" +
                "<actionitem><type>unknown</type><name>Skipped</name></actionitem>");

            XmlNXStartup startup = new XmlNXStartup(file);

            Assert.Equal("1.2", startup.Version);
            // Five items are read, in document order; the item with type unknown is dropped.
            Assert.Equal(new[] { "Drawing", "Language", "Work", "Notes", "Checklist" }, startup.ActionItems.Select(i => i.Name));
            XmlNXStartupSetLayerSpecial special = (XmlNXStartupSetLayerSpecial)((XmlNXStartupSetLayer)startup.ActionItems[0]).Data;
            // The range "1-10" expands to 1 through 10, and the separate view 100 follows it in
            // document order.
            Assert.Equal(Enumerable.Range(1, 10).Concat(new[] { 100 }), special.View);
            // "200-256" includes both ends, which makes 57 layers starting at 200.
            Assert.Equal(Enumerable.Range(200, 57), special.Hide);
            Assert.Equal(5, special.Worklayer);
            Assert.Equal(XmlNXStartupSetLayerSpecial.WorklayerMode.Set, special.Mode);
            XmlNXStartupSetLayerLanguage language = (XmlNXStartupSetLayerLanguage)((XmlNXStartupSetLayer)startup.ActionItems[1]).Data;
            Assert.Equal("0407", language.Language);
            Assert.True(language.SetWorklayer);
            // Ranges and single layers mix within one list: "1-3" and "61" give 1, 2, 3, 61.
            Assert.Equal(new[] { 1, 2, 3, 61 }, ((XmlNXStartupSetLayerWorklayer)((XmlNXStartupSetLayer)startup.ActionItems[2]).Data).Layer);
            // A plain filename is stored under the key "0000".
            Assert.Equal("notes.txt", ((XmlNXStartupOpenTxt)startup.ActionItems[3]).FileNames["0000"]);
            XmlNXStartupOpenFile openFile = (XmlNXStartupOpenFile)startup.ActionItems[4];
            Assert.Equal("check.xlsx", openFile.FileNames["0000"]);
            Assert.Equal("/r", openFile.Parameters["0000"]);
        }

        [Fact]
        public void StartupFile_KeysFilesAndParametersByLanguage()
        {
            // The variable is set before reading so the %WELNEVIK_TEST_DOCS% references in the
            // file names can expand to /docs.
            Environment.SetEnvironmentVariable("WELNEVIK_TEST_DOCS", "/docs");
            string file = StartupFile(
                "<actionitem><type>opentxt</type><data><filename>%WELNEVIK_TEST_DOCS%/notes.txt</filename>" +
                "<Language_0407>%WELNEVIK_TEST_DOCS%/notes_de.txt</Language_0407><language_DE>de.txt</language_DE></data></actionitem>" +
                "<actionitem><type>openfile</type><data><filename>check.xlsx</filename><language_0409>check_en.xlsx</language_0409>" +
                "<parameter_0409>/r /en</parameter_0409></data></actionitem>");

            XmlNXStartup startup = new XmlNXStartup(file);

            XmlNXStartupOpenTxt txt = (XmlNXStartupOpenTxt)startup.ActionItems[0];
            // Language_0407 gives the key "0407" and language_DE the key "de", so the tag prefix
            // is matched without regard to case and the suffix is stored in lower case.
            Assert.Equal(new Dictionary<string, string> { { "0000", "/docs/notes.txt" }, { "0407", "/docs/notes_de.txt" }, { "de", "de.txt" } }, txt.FileNames);
            XmlNXStartupOpenFile openFile = (XmlNXStartupOpenFile)startup.ActionItems[1];
            Assert.Equal(new Dictionary<string, string> { { "0000", "check.xlsx" }, { "0409", "check_en.xlsx" } }, openFile.FileNames);
            // A file name without a language suffix still gets the key "0000", but only
            // parameter_0409 appears here, so Parameters has no "0000" entry.
            Assert.Equal(new Dictionary<string, string> { { "0409", "/r /en" } }, openFile.Parameters);
        }
    }
}
