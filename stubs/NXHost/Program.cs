// Stand-in for NX as the program that loads plug-ins (not NX): opens a part file of the NX Open
// stand-in (format: stubs/NXOpen/StandIn/PartFile.cs) as work and display part, loads the plug-in
// assembly, calls the static Startup() (with --startup) and Main(args) of its class
// Welnevik.NXDll, keeps a Windows Forms message loop running while a window is open, calls
// UnloadLibrary() and, with --save, writes the parts' resulting state in the same format.
//
//   mono NXHost.exe [--part PART.xml] --dll PLUGIN.dll [--startup] [--save OUT.xml] [ARG...]
//
// Every other argument goes to Main. Exit code 0 when all went through, 1 when a step failed,
// 2 on a wrong command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NXOpen.StandIn;

namespace NXHost
{
    internal static class Program
    {
        private const string EntryClass = "Welnevik.NXDll";
        private static string _pluginFolder = "";

        [STAThread]
        private static int Main(string[] args)
        {
            string partFile = null;
            string dll = null;
            string saveFile = null;
            bool startup = false;
            List<string> pluginArgs = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                bool hasValue = i + 1 < args.Length;
                if (args[i] == "--part" && hasValue)
                    partFile = args[++i];
                else if (args[i] == "--dll" && hasValue)
                    dll = args[++i];
                else if (args[i] == "--save" && hasValue)
                    saveFile = args[++i];
                else if (args[i] == "--startup")
                    startup = true;
                else
                    pluginArgs.Add(args[i]);
            }
            if (dll == null)
            {
                Console.Error.WriteLine("Usage: NXHost.exe [--part PART.xml] --dll PLUGIN.dll [--startup] [--save OUT.xml] [ARG...]");
                return 2;
            }

            try
            {
                if (partFile != null)
                {
                    PartFile.Open(partFile);
                    Console.WriteLine("NXHost: opened " + partFile);
                }
                else
                    Console.WriteLine("NXHost: no part open");
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("NXHost: cannot open " + partFile + ": " + Messages(ex));
                return 1;
            }

            Type entry = null;
            try
            {
                string dllPath = Path.GetFullPath(dll);
                _pluginFolder = Path.GetDirectoryName(dllPath);
                AppDomain.CurrentDomain.AssemblyResolve += Resolve;
                entry = Assembly.LoadFrom(dllPath).GetType(EntryClass, true);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("NXHost: cannot load " + EntryClass + " from " + dll + ": " + Messages(ex));
                return 1;
            }

            bool ok = true;
            if (startup)
                ok &= Call(entry, "Startup", new object[0]);
            ok &= Call(entry, "Main", new object[] { pluginArgs.ToArray() });
            RunWhileWindowsOpen();
            ok &= Call(entry, "UnloadLibrary", new object[0]);

            if (saveFile != null)
            {
                try
                {
                    PartFile.Save(saveFile);
                    Console.WriteLine("NXHost: saved " + saveFile);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("NXHost: cannot save " + saveFile + ": " + Messages(ex));
                    ok = false;
                }
            }
            return ok ? 0 : 1;
        }

        private static bool Call(Type entry, string name, object[] parameters)
        {
            MethodInfo method = entry.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                Console.Error.WriteLine("NXHost: " + EntryClass + "." + name + " not found");
                return false;
            }
            try
            {
                object result = method.Invoke(null, parameters);
                Console.WriteLine("NXHost: " + name + " returned" + (result == null ? "" : " " + result));
                return true;
            }
            catch (TargetInvocationException ex)
            {
                Console.Error.WriteLine("NXHost: " + name + " failed: " + Messages(ex.InnerException));
                return false;
            }
        }

        /// <summary>
        /// Runs the message loop until no window of the plug-in is open any more.
        /// </summary>
        private static void RunWhileWindowsOpen()
        {
            if (Application.OpenForms.Count == 0)
                return;
            Console.WriteLine("NXHost: " + Application.OpenForms.Count + " window(s) open, running until they are closed");
            using (Timer timer = new Timer())
            {
                timer.Interval = 200;
                timer.Tick += delegate
                {
                    if (Application.OpenForms.Count == 0)
                    {
                        timer.Stop();
                        Application.ExitThread();
                    }
                };
                timer.Start();
                Application.Run();
            }
        }

        /// <summary>
        /// An assembly that is loaded already (so host and plug-in share NXOpen), else one from
        /// the host's folder, else one from the plug-in's folder.
        /// </summary>
        private static Assembly Resolve(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name;
            foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (String.Compare(loaded.GetName().Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                    return loaded;
            }
            foreach (string folder in new string[] { AppDomain.CurrentDomain.BaseDirectory, _pluginFolder })
            {
                string file = Path.Combine(folder, name + ".dll");
                if (File.Exists(file))
                    return Assembly.LoadFrom(file);
            }
            return null;
        }

        private static string Messages(Exception ex)
        {
            string text = ex.GetType().Name + ": " + ex.Message;
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                text += " -> " + inner.GetType().Name + ": " + inner.Message;
            return text;
        }
    }
}
