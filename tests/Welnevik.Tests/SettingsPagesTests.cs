/*
 * Each test starts a session through TestSession, adds a settings page to one shared Form and
 * shows it, then drives the page's private controls through reflection. Field reads a private
 * field by name, Raise calls Control's protected On* method to fire an event as user input would,
 * and Answer closes the modal dialogs an action opens from a timer while the action is blocked.
 * The assertions check both what the controls show and what the page writes into the session or
 * common configuration, often starting again to read saved values back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Welnevik.Lib.Config;
using Welnevik.Lib.Config.Gui;
using Welnevik.Lib.Config.UserAssistant;
using Xunit;

namespace Welnevik.Tests
{
    /// <summary>
    /// The user settings pages, the settings editor pages and the system information page, each in
    /// a shown window on a started session.
    /// </summary>
    public class SettingsPagesTests : IDisposable
    {
        private readonly TestSession _module = new TestSession();
        /// <summary>
        /// Pages are added to this window and it is shown, so they get window handles and their
        /// load and selection events run; Dispose closes it before the fixture.
        /// </summary>
        private readonly Form _window = new Form();

        public void Dispose()
        {
            _window.Dispose();
            _module.Dispose();
        }

        [Fact]
        public void UserBase_ListsWithIconsAndTheChoiceSaved()
        {
            _module.WriteGlobalSettings();
            WelnevikConfig config = _module.Start();
            var page = Show(new UserControlUSBase());
            var languages = Field<ComboBox>(page, "comboBoxLanguage");

            // The languages appear in configured order, and the selected item is the same object
            // as the session language, not an equal copy.
            Assert.Equal(new[] { "en", "de" }, languages.Items.Cast<CommonLanguage>().Select(l => l.Code));
            Assert.Same(config.Session.Language, languages.SelectedItem);
            // Gainsboro behind a found icon (the blank 48x48 placeholder), AliceBlue without one.
            Assert.Equal(Color.Gainsboro.ToArgb(), ((Bitmap)Field<PictureBox>(page, "pictureBoxBrand").Image).GetPixel(60, 60).ToArgb());
            Assert.False(page.UpdateNecessary);

            // Selecting index 1 ("de") is enough to mark the page changed; Save followed by a new
            // Start must return "de".
            languages.SelectedIndex = 1;

            Assert.True(page.UpdateNecessary);
            config.Session.Save();
            Assert.Equal("de", _module.Start().Session.Language.Code);
        }

        [Fact]
        public void UserEnvironment_OwnValueAndBackToTheDefault()
        {
            _module.WriteGlobalSettings();
            WelnevikConfig config = _module.Start();
            var page = Show(new UserControlUSEnvironment());
            var variables = Field<ListView>(page, "listViewVariablenames");

            // Only UGII_TMP_DIR is listed; selecting it fills the default box with the unexpanded
            // @@Session.TempPath@@ template.
            Assert.Equal(new[] { "UGII_TMP_DIR" }, variables.Items.Cast<ListViewItem>().Select(i => i.Text));
            variables.Items[0].Selected = true;
            Assert.Equal("@@Session.TempPath@@", Field<TextBox>(page, "textBoxDefaultValue").Text);
            Assert.False(page.UpdateNecessary);

            var value = Field<TextBox>(page, "textBoxEnvironmentValue");
            // The value box is clicked before the edit and left after it; leaving is what stores
            // "/scratch" as an active, own value.
            Raise(value, "OnClick");
            value.Text = "/scratch";
            Raise(value, "OnLeave");

            Assert.True(page.UpdateNecessary);
            // The entry is looked up in lower case though the list shows the name upper-cased.
            var entry = config.Session.Environments.UserEnvironmentItems["ugii_tmp_dir"];
            Assert.True(entry.Active && !entry.Usedefault);
            // Checking the default radio switches Usedefault at once, while the typed value is
            // kept and saved with it.
            Field<RadioButton>(page, "radioButtonValueDefault").Checked = true;
            Assert.True(entry.Usedefault);
            config.Session.Save();
            var saved = _module.Start().Session.Environments.UserEnvironmentItems["ugii_tmp_dir"];
            Assert.Equal("/scratch", saved.Value);
            Assert.True(saved.Usedefault);
        }

        [Fact]
        public void UserEnvironment_ValueBoxLeft_ChangeMarkedAndModeKept()
        {
            _module.WriteGlobalSettings();
            WelnevikConfig config = _module.Start();
            // The entry is preset as active with its own value, so the test starts from an
            // existing user value rather than the default.
            config.Session.Environments.SetUserEnvironment("ugii_tmp_dir", true, "/scratch", false);
            var page = Show(new UserControlUSEnvironment());
            Field<ListView>(page, "listViewVariablenames").Items[0].Selected = true;
            var value = Field<TextBox>(page, "textBoxEnvironmentValue");
            var entry = config.Session.Environments.UserEnvironmentItems["ugii_tmp_dir"];

            Raise(value, "OnClick");
            value.Text = "/data";
            Raise(value, "OnLeave");
            Assert.True(page.UpdateNecessary);
            Assert.Equal("/data", entry.Value);

            // Leaving the value box again after switching to the default must keep both Active and
            // Usedefault set.
            Field<RadioButton>(page, "radioButtonValueDefault").Checked = true;
            Raise(value, "OnLeave");
            Assert.True(entry.Active && entry.Usedefault);
        }

        [Fact]
        public void UserFeatures_FeatureSwitchedOffAndSaved()
        {
            _module.WriteGlobalSettings();
            WelnevikConfig config = _module.Start();
            var page = Show(new UserControlUSFeatures());
            var profiles = Field<ListView>(page, "listViewProfils");
            var features = Field<ListView>(page, "listViewFeatures");

            // The one profile NX is listed checked; selecting it fills the feature list with its
            // one feature, also checked.
            Assert.Equal("NX", profiles.Items.Cast<ListViewItem>().Single().Text);
            Assert.True(profiles.Items[0].Checked);
            profiles.Items[0].Selected = true;
            Assert.Equal("NX with the Welnevik tools", features.Items.Cast<ListViewItem>().Single().Text);
            Assert.True(features.Items[0].Checked);
            Assert.False(page.UpdateNecessary);

            // Unchecking the feature marks the page changed, and after Save and a new Start the NX
            // feature is disabled.
            features.Items[0].Checked = false;

            Assert.True(page.UpdateNecessary);
            config.Session.Save();
            Assert.False(_module.Start().Session.GlobalSettings.GetProfileByName("NX").Features.Single().Enabled);
        }

        [Fact]
        public void UserFeatures_StartFailed_ShownWithoutUpdate()
        {
            // Without TEMP the session cannot start.
            TestSession.Reset();
            // TEMP is cleared only while the page is constructed and then restored under Root/tmp,
            // so the rest of the test and later tests have it again.
            Environment.SetEnvironmentVariable("TEMP", null);
            var page = new UserControlUSFeatures();
            Environment.SetEnvironmentVariable("TEMP", System.IO.Path.Combine(_module.Root, "tmp"));

            Exception shown = null;
            // Any exception that reaches Application.ThreadException while the page is shown is
            // caught here; none is expected, and the connection test button must stay disabled.
            System.Threading.ThreadExceptionEventHandler handler = (s, e) => shown = e.Exception;
            Application.ThreadException += handler;
            try
            {
                Show(page);
            }
            finally
            {
                Application.ThreadException -= handler;
            }

            Assert.Null(shown);
            Assert.False(Field<Button>(page, "buttonConnectionTest").Enabled);
        }

        [Fact]
        public void Session_SelectionsWrittenToTheSession()
        {
            WelnevikConfig config = _module.Start();
            var page = Show(new UserControlSession());
            // The session itself is passed as the page's data object, which is what the leave
            // handlers below write into.
            page.SetData(_window, new TreeNode(), config, null, config.Session, true, false, false, false);
            var languages = Field<ComboBox>(page, "comboBoxUseLanguage");

            Assert.Equal(config.Session.SessionId, Field<TextBox>(page, "textBoxSessionId").Text);
            Assert.Equal(2, languages.Items.Count);
            Assert.Same(config.Session.Language, languages.SelectedItem);

            // The combo box and the folder box are each left after the change; the checkbox is
            // only set, with no leave of its own.
            languages.SelectedIndex = 1;
            Raise(languages, "OnLeave");
            Field<CheckBox>(page, "checkBoxServerUpdateEveryTime").Checked = true;
            var folder = Field<TextBox>(page, "textBoxLocalUserDoc");
            folder.Text = "/data/documents";
            Raise(folder, "OnLeave");

            Assert.Equal("de", config.Session.Language.Code);
            Assert.True(config.Session.ServerUpdateEveryTime);
            Assert.Equal("/data/documents", config.Session.LocalUserDocuments);

            // A page given something other than a session: leaving it changes nothing.
            var other = Show(new UserControlSession());
            other.SetData(_window, new TreeNode(), config, null, config.Common, true, false, false, false);
            // No assertion follows: the test passes if leaving this page raises no exception.
            Raise(other, "OnLeave");
        }

        [Fact]
        public void SystemInfo_ShowsTheWorkstationInventory()
        {
            const string dotNet = @"HKEY_LOCAL_MACHINE\Software\Microsoft\NET Framework Setup\NDP\v4\Full";
            const string bios = @"HKEY_LOCAL_MACHINE\Hardware\DESCRIPTION\System\BIOS";
            // A Full key with this Release value is expected to show both "4.0f" and "4.7f"; the
            // BIOS manufacturer is set to a test name that the label must show.
            Registry.SetValue(dotNet, "Install", 1);
            Registry.SetValue(dotNet, "Release", 460798);
            Registry.SetValue(bios, "SystemManufacturer", "Acme");
            try
            {
                WelnevikConfig config = _module.Start();
                var page = Show(new UserControl_SystemInfo());

                page.UpdateView();

                // Each label is its caption followed by the value; IPs are joined with ";" and the
                // login is domain and user name separated by a backslash.
                Assert.Equal("DotNet: 4.0f; 4.7f; ", Field<Label>(page, "labelSwDotNET").Text);
                Assert.Equal("Manufacture: Acme", Field<Label>(page, "labelHwManufacture").Text);
                Assert.Equal("Cores: " + Environment.ProcessorCount, Field<Label>(page, "labelHwCores").Text);
                Assert.Equal("IP: " + string.Join(";", config.Workstation.IPs.Select(ip => ip.ToString())), Field<Label>(page, "labelHwIps").Text);
                Assert.Equal("Login: " + config.Workstation.CurrentLoginDomain + "\\" + Environment.UserName, Field<Label>(page, "labelUiLogin").Text);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\Microsoft\NET Framework Setup\NDP\v4\Full", false);
                Registry.LocalMachine.DeleteSubKeyTree(@"Hardware\DESCRIPTION\System\BIOS", false);
            }
        }

        [Fact]
        public void IpRange_AddressesBrandListsAndOrderEdited()
        {
            WelnevikConfig config = _module.Start();
            CommonLocation location = config.Common.Locations.GetLocation("hq");
            CommonIPRange range = location.IPRangeList[0];
            // The white list is set up before the page is bound so that its checked state can be
            // asserted, and a second range is added so that Move down has a place to go.
            range.WhiteListBrand.Use = true;
            range.WhiteListBrand.Items.Add("wln");
            location.IPRangeList.Add(new CommonIPRange { Start = "224.0.0.0", End = "224.0.0.255" });
            var tree = new TreeView();
            _window.Controls.Add(tree);
            TreeNode locationNode = tree.Nodes.Add(location.Name);
            // UpdateIpRanges adds a child node for each range under the location node; the page is
            // bound to the first child and the first range.
            FormCommonSettings.UpdateIpRanges(locationNode, location, config);
            var page = Show(new UserControlCSIpRange());
            page.SetData(_window, locationNode.Nodes[0], config, location, range, true, true, true, true);

            // The first octet box of the end address shows 223, taken from the range as
            // configured.
            Assert.Equal("223", Field<MaskedTextBox>(page, "maskedTextBoxEnd1").Text);
            var whiteList = Field<CheckedListBox>(page, "checkedListBoxWhiteList");
            // The list shows brand names while the range stores codes: "Welnevik" is checked
            // because "wln" is in the white list.
            Assert.Equal(new[] { "Welnevik" }, whiteList.Items.Cast<string>());
            Assert.True(whiteList.GetItemChecked(0));

            var start = Field<MaskedTextBox>(page, "maskedTextBoxStart1");
            start.Text = "10";
            Raise(start, "OnLeave");
            Assert.Equal("10.0.0.0 - 223.255.255.255", locationNode.Nodes[0].Text);

            var blackList = Field<CheckedListBox>(page, "checkedListBoxBlackList");
            Field<CheckBox>(page, "checkBoxUseBlackList").Checked = true;
            blackList.SetItemChecked(0, true);
            // On leave the checked name is written back to the range as the brand code "wln".
            Raise(blackList, "OnLeave");
            Assert.True(range.BlackListBrand.Use);
            Assert.Equal(new[] { "wln" }, range.BlackListBrand.Items);

            // Move down swaps the range with the one added after it; the node text moves to index
            // 1 and the tree selection follows the range through the node's Tag.
            Field<Button>(page, "buttonMoveDown").PerformClick();
            Assert.Same(range, location.IPRangeList[1]);
            Assert.Equal("10.0.0.0 - 223.255.255.255", locationNode.Nodes[1].Text);
            Assert.Same(range, tree.SelectedNode.Tag);
        }

        [Fact]
        public void IpRange_OverlapsListedAndInvalidAddressesRefused()
        {
            WelnevikConfig config = _module.Start();
            CommonLocation location = config.Common.Locations.GetLocation("hq");
            location.IPRangeList.Clear();
            var range = new CommonIPRange { Start = "10.0.0.0", End = "10.0.255.255" };
            location.IPRangeList.Add(range);
            location.IPRangeList.Add(new CommonIPRange { Start = "10.0.200.0", End = "10.1.0.255" });
            location.IPRangeList.Add(new CommonIPRange { Start = "10.1.1.0", End = "10.1.1.255" });
            var page = Show(new UserControlCSIpRange());
            // No tree node is passed; these checks work without one.
            page.SetData(_window, null, config, location, range, true, false, false, false);

            List<string> messages = Answer(() => Field<Button>(page, "buttonCheckIPRange").PerformClick());
            Assert.Equal("This IP range overlap with the following ranges:\r\nHeadquarters - 10.0.200.0 - 10.1.0.255 \r\n", messages.Single());

            var start = Field<MaskedTextBox>(page, "maskedTextBoxStart3");
            // 300 is outside 0 to 255, so leaving shows a parse message and the range keeps its
            // start.
            start.Text = "300";
            messages = Answer(() => Raise(start, "OnLeave"));
            Assert.StartsWith("Can't parse the start input!", messages.Single());
            Assert.Equal("10.0.0.0", range.Start);

            messages = Answer(() => Field<Button>(page, "buttonCheckIP").PerformClick(), new byte[] { 10, 1, 0, 1 });
            Assert.StartsWith("IP 10.1.0.1 is not in range!", messages.Single());
            messages = Answer(() => Field<Button>(page, "buttonCheckIP").PerformClick(), new byte[] { 10, 0, 7, 1 });
            Assert.StartsWith("IP 10.0.7.1 is OK.", messages.Single());
        }

        /// <summary>
        /// The window is shown on every call, so a second page goes into the same window beside the
        /// first.
        /// </summary>
        private T Show<T>(T page) where T : Control
        {
            _window.Controls.Add(page);
            _window.Show();
            return page;
        }

        private static T Field<T>(object owner, string name)
        {
            // GetField with NonPublic and Instance finds only fields declared on the runtime type
            // itself, not private fields of base classes; a wrong name gives null and the call
            // fails with a NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void Raise(Control control, string method)
        {
            // The method is looked up on Control, so the call still reaches a derived override and
            // fires the handlers the page attached, as user input would.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Runs the action and answers the dialogs it shows: the address dialog with the address
        /// and Ok, each message box by closing it. Returns the message boxes' texts.
        /// </summary>
        private static List<string> Answer(Action action, byte[] address = null)
        {
            var texts = new List<string>();
            // A Windows Forms timer ticks on the UI thread while a modal dialog runs its own
            // message loop, so the tick can reach dialogs that keep action from returning.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The open forms are copied with ToList first, because closing a dialog
                    // changes Application.OpenForms while it is enumerated.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (dialog is FormAskIpV4Address)
                        {
                            for (int i = 0; i < 4; i++)
                                Field<NumericUpDown>(dialog, "numericUpDownPart" + (i + 1)).Value = address[i];
                            Field<Button>(dialog, "buttonOk").PerformClick();
                        }
                        else
                        {
                            // Any other modal form is treated as a message box whose text is held
                            // in its private msgbox_text field.
                            texts.Add(Field<string>(dialog, "msgbox_text"));
                            dialog.Close();
                        }
                    }
                };
                timer.Start();
                // The timer is disposed after action returns, so it stops ticking before the texts
                // are returned.
                action();
            }
            return texts;
        }
    }
}
