/*
 * Fills this control's labels with user, hardware, operating system and software details read from
 * the workstation data of a shared config object. UpdateView is the only method here that writes
 * label texts, so the labels keep their designer captions until the owning assistant calls it. The
 * button handlers and the Load handler are empty, so this page keeps no state beyond what
 * UpdateView reads from _config. Memory sizes pass through FormatByteString, and lists such as IP
 * addresses and .NET versions are joined into single strings before display.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Welnevik.Lib.Config.UserAssistant
{
    /// <summary>
    /// User control class to display user, system and software informations
    ///  (for the UserAssistant class/dialogbox UserAssistantDialog)
    /// </summary>
    public partial class UserControl_SystemInfo : UserControl, Interface_Assistant
    {
        /// <summary>
        /// Fetched once when the control is constructed; every UpdateView call reads the current
        /// Workstation values through this same reference.
        /// </summary>
        private WelnevikConfig _config = WelnevikConfig.GetInstanceInternal();

        /// <summary>
        /// Constructor
        /// </summary>
        public UserControl_SystemInfo()
        {
            // Creates the labels and hooks the Load event; UpdateView dereferences these labels,
            // so it must not run before this call.
            InitializeComponent();
        }

        /// <summary>
        /// Get the LabelText for the dialog box footer
        /// </summary>
        public string LabelInfo
        {
            get
            {
                // Fixed footer text, returned the same way whatever the page shows.
                return "Page 2/2";
            }
        }

        /// <summary>
        /// Button for "cancel" or "close" is pressed
        /// </summary>
        public void ButtonClosePressed()
        {
        }

        /// <summary>
        /// Button for "next" is pressed
        /// </summary>
        public void ButtonNextPressed()
        {
        }

        /// <summary>
        /// Button for "back" is pressed
        /// </summary>
        public void ButtonBackPressed()
        {
        }

        /// <summary>
        /// Refresh the displayed data
        /// </summary>
        public void UpdateView()
        {
            BackColor = Color.White;
            labelUiLogin.Text = "Login: " + _config.Workstation.CurrentLoginDomain + "\\" + _config.Workstation.CurrentLogin;
            labelUiName.Text = "Name: " + _config.Workstation.CurrentUserName;

            //HardwarePlattform
            labelHwManufacture.Text = "Manufacture: " + _config.Workstation.SystemManufacturer;
            labelHwType.Text = "Type: " + _config.Workstation.SystemProductName;
            labelHwVideocard.Text = "Videocard: " + _config.Workstation.VideocardInfo;
            // Both sizes go through FormatByteString, so 8589934592 bytes shows as "8 GByte"; the
            // separator shown between them is a single backslash.
            labelHwMemory.Text = "Memory: OS=" + FormatByteString(_config.Workstation.MemOSSize) + " \\ Real=" + FormatByteString(_config.Workstation.MemRealSize);
            labelHwCores.Text = "Cores: " + _config.Workstation.LogicalCores;
            // Starts empty so that no separator precedes the first address; an empty address list
            // leaves the label as "IP: ".
            string localIps = "";
            foreach(IPAddress ip in _config.Workstation.IPs)
            {
                // A separator is added only once something is already in the string, so three
                // addresses give "a;b;c" with no trailing semicolon.
                if(!string.IsNullOrEmpty(localIps))
                    localIps += ";";
                localIps += ip.ToString();
            }
            labelHwIps.Text = "IP: " + localIps;

            //OperatingSystem
            labelSwOs.Text = "OS: " + _config.Workstation.OS;
            // Versions are appended in this fixed order, each followed by "; ", so 3.5 plus 4.0
            // Full gives "3.5; 4.0f; ". The "c" and "f" suffixes match the Client and Full flags.
            string dotNetVersions = "";
            if (_config.Workstation.DotNet_1_1)
                dotNetVersions += "1.1; ";
            if (_config.Workstation.DotNet_2_0)
                dotNetVersions += "2.0; ";
            if (_config.Workstation.DotNet_3_0)
                dotNetVersions += "3.0; ";
            if (_config.Workstation.DotNet_3_5)
                dotNetVersions += "3.5; ";
            if (_config.Workstation.DotNet_4_0_Client)
                dotNetVersions += "4.0c; ";
            if (_config.Workstation.DotNet_4_0_Full)
                dotNetVersions += "4.0f; ";
            if (_config.Workstation.DotNet_4_5_Client)
                dotNetVersions += "4.5c; ";
            if (_config.Workstation.DotNet_4_5_Full)
                dotNetVersions += "4.5f; ";
            if (_config.Workstation.DotNet_4_5_1_Client)
                dotNetVersions += "4.5.1c; ";
            if (_config.Workstation.DotNet_4_5_1_Full)
                dotNetVersions += "4.5.1f; ";
            if (_config.Workstation.DotNet_4_5_2_Client)
                dotNetVersions += "4.5.2c; ";
            if (_config.Workstation.DotNet_4_5_2_Full)
                dotNetVersions += "4.5.2f; ";
            if (_config.Workstation.DotNet_4_6_Client)
                dotNetVersions += "4.6c; ";
            if (_config.Workstation.DotNet_4_6_Full)
                dotNetVersions += "4.6f; ";
            if (_config.Workstation.DotNet_4_6_1_Client)
                dotNetVersions += "4.6.1c; ";
            if (_config.Workstation.DotNet_4_6_1_Full)
                dotNetVersions += "4.6.1f; ";
            if (_config.Workstation.DotNet_4_6_2_Client)
                dotNetVersions += "4.6.2c; ";
            if (_config.Workstation.DotNet_4_6_2_Full)
                dotNetVersions += "4.6.2f; ";
            if (_config.Workstation.DotNet_4_7_Client)
                dotNetVersions += "4.7c; ";
            if (_config.Workstation.DotNet_4_7_Full)
                dotNetVersions += "4.7f; ";
            // Shown when none of the flags is set.
            if (string.IsNullOrEmpty(dotNetVersions))
                dotNetVersions = "not found!";
            labelSwDotNET.Text = "DotNet: " + dotNetVersions;

            //Software
            labelSwWord.Text = "Word: not found!";
            labelSwExcel.Text = "Excel: not found!";
            labelSwPowerpoint.Text = "Powerpoint: not found!";
            labelSwOutlook.Text = "Outlook: not found!";
            labelSwDameware.Text = "Dameware: not found!";
            labelSwMicrostation.Text = "Microstation: not found!";
            labelSwE3.Text = "E3: not found!";
            labelSwOTif.Text = "*.TIF : not found!";
            labelSwOPdf.Text = "*.PDF : not found!";
            labelSwDefBrowser.Text = "Default browser: not found!";
            // The labels above were reset first, so a repeated UpdateView call cannot leave an
            // earlier value behind when SoftwareConfig or one of its entries is now null.
            if (_config.Workstation.SoftwareConfig != null)
            {
                if(_config.Workstation.SoftwareConfig.Word != null)
                    labelSwWord.Text = "Word: " + _config.Workstation.SoftwareConfig.Word;
                if (_config.Workstation.SoftwareConfig.Excel != null)
                    labelSwExcel.Text = "Excel: " + _config.Workstation.SoftwareConfig.Excel;
                if (_config.Workstation.SoftwareConfig.Powerpoint != null)
                    labelSwPowerpoint.Text = "Powerpoint: " + _config.Workstation.SoftwareConfig.Powerpoint;
                if (_config.Workstation.SoftwareConfig.Outlook != null)
                    labelSwOutlook.Text = "Outlook: " + _config.Workstation.SoftwareConfig.Outlook;
                if (_config.Workstation.SoftwareConfig.Dameware != null)
                    labelSwDameware.Text = "Dameware: " + _config.Workstation.SoftwareConfig.Dameware;
                if (_config.Workstation.SoftwareConfig.Microstation != null)
                    labelSwMicrostation.Text = "Microstation: " + _config.Workstation.SoftwareConfig.Microstation;
                if (_config.Workstation.SoftwareConfig.OpenTif != null)
                    labelSwOTif.Text = "*.TIF : " + _config.Workstation.SoftwareConfig.OpenTif;
                if (_config.Workstation.SoftwareConfig.OpenPdf != null)
                    labelSwOPdf.Text = "*.PDF : " + _config.Workstation.SoftwareConfig.OpenPdf;
                if (_config.Workstation.SoftwareConfig.DefaultBrowser != null)
                    labelSwDefBrowser.Text = "Default browser: " + _config.Workstation.SoftwareConfig.DefaultBrowser;
            }
        }

        /// <summary>
        /// Format bytes as string with size eg. kByte, MByte
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private string FormatByteString(long bytes)
        {
            // level counts how many times the value was divided by 1024, and so which unit gets
            // chosen.
            int level = 0;
            long value = bytes;
            // The loop divides while the value exceeds 2024, not 1024, so 2000 stays "2000 Byte"
            // and 1536000 stops at "1500 kByte". Integer division truncates, so 3000 becomes "2
            // kByte". Level is capped at 4, so very large inputs stay in TByte with a large
            // number.
            while (value > 2024 && level < 4)
            {
                level++;
                value = value / 1024;
            }

            // Level 0, meaning no division happened, keeps the plain byte unit.
            string unit = " Byte";
            if (level == 1)
                unit = " kByte";
            if (level == 2)
                unit = " MByte";
            if (level == 3)
                unit = " GByte";
            if (level == 4)
                unit = " TByte";

            // Concatenating with "" turns the long into its decimal text before the unit is added.
            return "" + value + unit;
        }

        /// <summary>
        /// userControl loaded
        /// </summary>
        private void UserControl_SystemInfo_Load(object sender, EventArgs e)
        {
        }
    }
}
