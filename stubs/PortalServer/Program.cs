// Stand-in for the company portal server (not the portal), as a console program: reads its
// settings file (default: PortalServer.settings.xml beside the program), answers on
// http://HOST:PORT/ until Ctrl+C (or until it is killed).
//
//   mono PortalServer.exe [SETTINGS.xml]
using System;
using System.IO;
using System.Threading;

namespace PortalServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string settings = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PortalServer.settings.xml");
            using (Server server = new Server(settings))
            {
                server.Start();
                Console.WriteLine("PortalServer: {0} answers from {1}; Ctrl+C stops.", server.Url, server.DataFolder);

                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
