using System;
using System.Drawing;
using System.Windows.Forms;
using Welnevik.Lib.Config;

namespace Welnevik.Example
{
    /// <summary>
    /// Starts a session on the installed module (registry HKLM\Software\WELNEVIK\Welnevik,
    /// ProgramFolder) and shows the user settings pages; OK saves the user settings when a page
    /// was changed.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main()
        {
            Application.EnableVisualStyles();
            WelnevikConfig config = WelnevikConfig.GetInstance();
            if (config.ErrorFound || config.Session == null)
            {
                Console.Error.WriteLine("No session: is the module installed (registry ProgramFolder)?");
                return 1;
            }
            Application.Run(new FormUserSettings(config));
            return 0;
        }
    }

    /// <summary>
    /// The three user settings pages on tabs, with OK and Cancel.
    /// </summary>
    internal class FormUserSettings : Form
    {
        private readonly WelnevikConfig _config;
        private readonly UserControlUSBase _base = new UserControlUSBase();
        private readonly UserControlUSEnvironment _environment = new UserControlUSEnvironment();
        private readonly UserControlUSFeatures _features = new UserControlUSFeatures();

        public FormUserSettings(WelnevikConfig config)
        {
            _config = config;
            Text = "Welnevik - user settings (" + config.Session.Location.Name + ")";
            ClientSize = new Size(640, 480);

            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            AddPage(tabs, "General", _base);
            AddPage(tabs, "Environment", _environment);
            AddPage(tabs, "Features", _features);

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            ok.Click += OkClick;
            cancel.Click += (sender, e) => Close();
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 32, Padding = new Padding(4) };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);

            Controls.Add(tabs);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private static void AddPage(TabControl tabs, string title, Control page)
        {
            TabPage tab = new TabPage(title);
            page.Dock = DockStyle.Fill;
            tab.Controls.Add(page);
            tabs.TabPages.Add(tab);
        }

        /// <summary>
        /// Saves the session's user settings (welnevik_usersettings.cfg.xml) when a page changed
        /// something.
        /// </summary>
        private void OkClick(object sender, EventArgs e)
        {
            if (_base.UpdateNecessary || _environment.UpdateNecessary || _features.UpdateNecessary)
            {
                _config.Session.Save();
            }
            Close();
        }
    }
}
