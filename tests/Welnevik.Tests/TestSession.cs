/*
 * Sets up an isolated install of the module for tests and removes it afterwards. The constructor
 * copies the Module folder next to the test binaries into a unique temporary root. It then points
 * the product registry key and the process environment at that root. WriteGlobalSettings writes an
 * encrypted rights file into the user folder. Start and Reset clear the library's cached
 * WelnevikConfig singleton through reflection, and Dispose undoes the registry, singleton and
 * folder changes.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Welnevik.Lib.Config;

namespace Welnevik.Tests
{
    /// <summary>
    /// Installs the shipped module in a temporary folder, as an installer would (files and the
    /// registry keys), with its own TEMP and user folder, and starts the library's session on it.
    /// </summary>
    internal class TestSession : IDisposable
    {
        public const string ProductKey = @"HKEY_LOCAL_MACHINE\Software\WELNEVIK\Welnevik";

        /// <summary>
        /// The GUID in "N" format is 32 hex digits with no hyphens, so each instance gets its own
        /// root and concurrent sessions do not share files.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "welnevik-session-" + Guid.NewGuid().ToString("N"));

        public string ModuleFolder { get { return Path.Combine(Root, "Module"); } }
        public string UserFolder { get { return Path.Combine(Root, "home", "WELNEVIK", "Welnevik"); } }

        public TestSession()
        {
            // The source must exist next to the test binaries, otherwise Directory.GetFiles throws
            // and the session never starts.
            CopyFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Module"), ModuleFolder);
            Directory.CreateDirectory(Path.Combine(Root, "tmp"));
            Directory.CreateDirectory(UserFolder);

            Registry.SetValue(ProductKey, "ProgramFolder", ModuleFolder);
            Environment.SetEnvironmentVariable("TEMP", Path.Combine(Root, "tmp"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "home"));
            // Setting a variable to null deletes it for this process, so values inherited from the
            // launching shell cannot reach the library.
            Environment.SetEnvironmentVariable("UGII_WELNEVIK_SESSION_ID", null);
            Environment.SetEnvironmentVariable("SESSION_DATA", null);
            Environment.SetEnvironmentVariable("WELNEVIK_SERVICES", "WelnevikUpdateServiceV2=Running");
        }

        /// <summary>
        /// The user rights the portal would answer: one profile "NX" with the feature "nx", for
        /// every brand, location and department.
        /// </summary>
        public void WriteGlobalSettings()
        {
            Global rights = new Global();
            rights.Brand.Add(new GlobalBrand { Code = "wln" });
            rights.Locations.Add(new GlobalLocation { Code = "hq" });
            rights.Departments.Add(new GlobalDepartment { Code = "eng" });
            rights.Features.Add(new GlobalFeature { Code = "nx" });
            GlobalProfile profile = new GlobalProfile { Id = "p-nx", Name = "NX" };
            profile.Features.Add(new GlobalProfileFeature { Id = "f-nx", Code = "nx", Default = true, AllowChange = true, Limit = DateTime.Now.AddYears(1) });
            profile.Defaults.Add(new GlobalProfileDefault { BrandId = "", LocationId = "", DepartmentId = "" });
            rights.Profiles.Add(profile);
            rights.SaveCrypt(Path.Combine(UserFolder, "welnevik_globalsettings.cfg"));
        }

        /// <summary>
        /// A new configuration of this process, started as a program starts it.
        /// </summary>
        public WelnevikConfig Start()
        {
            Reset();
            return WelnevikConfig.GetInstance();
        }

        public static void Reset()
        {
            // GetField returns null if the private field is renamed, and the call then throws
            // NullReferenceException.
            typeof(WelnevikConfig).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        public void Dispose()
        {
            Reset();
            // Passing false means no exception is thrown if the key is already gone.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\WELNEVIK\Welnevik", false);
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }

        private static void CopyFolder(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            foreach (string folder in Directory.GetDirectories(source))
                CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
        }
    }
}
