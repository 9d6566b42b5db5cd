namespace Welnevik
{
    /// <summary>
    /// Contract for the NX entry points: Run per call on the NX main thread, RunStartup once at NX
    /// start, Close at NX exit.
    /// </summary>
    internal interface INXDllWorker
    {
        /// <summary>
        /// Called inside NX main thread.
        /// Our Welnevik.NX.dll entry point.
        /// </summary>
        /// <param name="args">
        /// Arguments passed from the host executable's main function, 
        /// or optionally from Theme.properties for these parameters 
        /// NXOPEN_LIB_, NXOPEN_ENC_, NXOPEN_EXE_, NXOPEN_ADD_, NXOPEN_SCR_</param>
        void Run(string[] args);

        /// <summary>
        /// Called only on NX startup. Initialize DLL functions, add custom 
        /// resources, etc.
        /// </summary>
        void RunStartup();

        /// <summary>
        /// Called when NX program is closed
        /// </summary>
        void Close();

    }
}
