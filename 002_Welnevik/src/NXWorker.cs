/*
 * Worker used by NXDll: Run initializes an NXBasic helper and shows a new TestGui dialog, while
 * Close and RunStartup do nothing.
 */
using Welnevik.NX;
using NXOpen;

namespace Welnevik
{
    internal class NXWorker : INXDllWorker
    {
        NXBasic _nxBasic = null;
        /// <summary>
        /// Static, so the dialog reference outlives the Run call; each Run replaces it.
        /// </summary>
        private static TestGui vDialog;
        public NXWorker()
        {
            _nxBasic = new NXBasic();
        }

        public void Run(string[] args)
        {
            System.Diagnostics.Trace.Indent();
            {
                if (_nxBasic != null)
                {
                    _nxBasic.Init();

                    vDialog = new TestGui();
                    vDialog.Show();
                }
            }
            System.Diagnostics.Trace.Unindent();
        }

        public void Close()
        {
        }

        public void RunStartup()
        {

        }
    }
}
