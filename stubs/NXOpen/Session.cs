// Stand-in for the NX Open API (not NX): the session, its part collection and log file, and the
// part. The work part and the display part are the same Part object: the first part loaded by
// NXOpen.StandIn.PartFile, or none.
using System.Collections.Generic;
using System.IO;
using NXOpen.Assemblies;
using NXOpen.Layer;

namespace NXOpen
{
    public class Session
    {
        private static readonly Session _session = new Session();

        private Session()
        {
            Parts = new PartCollection();
            LogFile = new LogFile();
        }

        public static Session GetSession()
        {
            return _session;
        }

        public PartCollection Parts { get; private set; }

        public LogFile LogFile { get; private set; }
    }

    public class PartCollection
    {
        internal PartCollection()
        {
        }

        public Part Work
        {
            get { return Model.Work; }
        }

        public Part Display
        {
            get { return Model.Work; }
        }

        /// <summary>
        /// Always null: the work part is the display part.
        /// </summary>
        public Component WorkComponent
        {
            get { return null; }
        }
    }

    public class LogFile
    {
        internal LogFile()
        {
        }

        /// <summary>
        /// A file in the temp folder, made with one line when first asked for.
        /// </summary>
        public string FileName
        {
            get
            {
                string fileName = Path.Combine(Path.GetTempPath(), "NXOpen-standin-" + System.Diagnostics.Process.GetCurrentProcess().Id + ".syslog");
                if (!File.Exists(fileName))
                    File.WriteAllText(fileName, "Session log of the NX Open stand-in\n");
                return fileName;
            }
        }
    }

    public class Part : NXObject
    {
        internal Part(string name, string fullPath)
            : base(null, 0, 0, false)
        {
            Name = name;
            FullPath = fullPath;
            Layers = new LayerManager(this);
            Assembly = new ComponentAssembly(this);
            Root = new Component(this, this, null);
        }

        public string FullPath { get; private set; }

        public LayerManager Layers { get; private set; }

        /// <summary>
        /// Objects of the part in the order of their making; cycling walks this list.
        /// </summary>
        internal readonly List<NXObject> Objects = new List<NXObject>();
        internal readonly ComponentAssembly Assembly;
        /// <summary>
        /// Root part occurrence; its children are the components of the part's instances.
        /// </summary>
        internal readonly Component Root;
    }
}
