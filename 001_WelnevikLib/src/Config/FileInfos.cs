/*
 * Reads a file's product version and its PE bitness from disk into a serializable record, and
 * compares that version against lower or upper limits. Each constructor with a path runs Init.
 * Init records the path and description, checks that the file exists, and fills VersionInfo from
 * FileVersionInfo, using either the numeric parts or the parsed ProductVersion string. It then
 * reads the PE header to set BitWith. SplitVersionString turns dotted strings into the four-part
 * Version, which is used both for the file itself and for the limits given to CheckVersionMin and
 * CheckVersionMax. GetFullFilename is a static helper that builds a path by plain string
 * concatenation.
 */
using System;
using System.IO;
using System.Reflection;

namespace Welnevik.Lib.Config
{
    [Serializable]
    public class FileInfos
    {
        [NonSerialized]
        protected static readonly log4net.ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Four version parts, each zero by default. They are compared in the order Major, Minor,
        /// Build, Private.
        /// </summary>
        [Serializable]
        public struct Version
        {
            public int Major;
            public int Minor;
            public int Build;
            public int Private;
        }
        public Version VersionInfo;


        /// <summary>
        /// Leaves every member at its default and reads no file.
        /// </summary>
        public FileInfos()
        {

        }
        public FileInfos(string fullpath, string description)
        {
            this.Init(fullpath, description, false);
        }
        public FileInfos(string fullpath, string description, bool useVesionString)
        {
            this.Init(fullpath, description, useVesionString);
        }
        private void Init(string fullpath, string description, bool useVesionString)
        {
            this.FullFilename = fullpath;
            this.Description = description;
            this.VersionInfo = new Version();
            this.Exists = File.Exists(fullpath);

            if (this.Exists)
            {
                try
                {
                    var fileVI = System.Diagnostics.FileVersionInfo.GetVersionInfo(fullpath);

                    if (!useVesionString)
                    {
                        // ProductxxxPart may wrongly be zero, then the version string is used
                        VersionInfo.Major = fileVI.ProductMajorPart;
                        VersionInfo.Minor = fileVI.ProductMinorPart;
                        VersionInfo.Build = fileVI.ProductBuildPart;
                        VersionInfo.Private = fileVI.ProductPrivatePart;

                        if (VersionInfo.Major == 0 &&
                            VersionInfo.Minor == 0 &&
                            VersionInfo.Build == 0 &&
                            VersionInfo.Private == 0 &&
                            string.Compare(fileVI.ProductVersion, "0.0.0.0") != 0)
                        {
                            VersionInfo = SplitVersionString(fileVI.ProductVersion);
                        }
                    }
                    else
                    {
                        VersionInfo = SplitVersionString(fileVI.ProductVersion);
                    }
                }
                catch (Exception ex)
                {
                    // A failure while reading the version is only logged. Construction continues
                    // with whatever VersionInfo holds at that point.
                    _log.WarnFormat("Exception FileInfos: {0}", ex.Message);
                }

                // Placed outside the try, so the bitness is still read when the version lookup
                // failed.
                this.BitWith = GetFileBitwith(fullpath);
            }
        }

        private Version SplitVersionString(string version)
        {
            int cnt;
            var vArray = version.Split('.', ' ');
            var ret = new Version();

            if (vArray.Length > 0)
            {
                cnt = 0;
                int.TryParse(vArray[0], out cnt);
                ret.Major = cnt;
            }
            else ret.Major = 0;
            if (vArray.Length > 1)
            {
                cnt = 0;
                int.TryParse(vArray[1], out cnt);
                ret.Minor = cnt;
            }
            else ret.Minor = 0;
            if (vArray.Length > 2)
            {
                cnt = 0;
                int.TryParse(vArray[2], out cnt);
                ret.Build = cnt;
            }
            else ret.Build = 0;
            if (vArray.Length > 3)
            {
                cnt = 0;
                int.TryParse(vArray[3], out cnt);
                ret.Private = cnt;
            }
            else ret.Private = 0;

            return ret;
        }

        public bool Exists { get; set; }
        public string FullFilename { get; set; }
        public string Description { get; set; }
        public Bitwith BitWith { get; set; }

        /// <summary>
        /// Parses the limit with the same rules as file versions, so "2.5" means 2.5.0.0.
        /// </summary>
        public bool CheckVersionMin(string minVersion)
        {
            var version = SplitVersionString(minVersion);

            return CheckVersionMin(version.Major, version.Minor, version.Build, version.Private);
        }
        public bool CheckVersionMin(int minMajor, int minMinor, int minBuild, int minPrivate)
        {
            var ret = false;

            if (this.VersionInfo.Major > minMajor) ret = true;
            else if (this.VersionInfo.Major == minMajor)
            {
                if (this.VersionInfo.Minor > minMinor) ret = true;
                else if (this.VersionInfo.Minor == minMinor)
                {
                    if (this.VersionInfo.Build > minBuild) ret = true;
                    else if (this.VersionInfo.Build == minBuild)
                    {
                        if (this.VersionInfo.Private >= minPrivate) ret = true;
                    }
                }
            }

            return ret;
        }
        public bool CheckVersionMax(string maxVersion)
        {
            var version = SplitVersionString(maxVersion);

            return CheckVersionMax(version.Major, version.Minor, version.Build, version.Private);
        }
        public bool CheckVersionMax(int maxMajor, int maxMinor, int maxBuild, int maxPrivate)
        {
            var ret = false;

            if (this.VersionInfo.Major < maxMajor) ret = true;
            else if (this.VersionInfo.Major == maxMajor)
            {
                if (this.VersionInfo.Minor < maxMinor) ret = true;
                else if (this.VersionInfo.Minor == maxMinor)
                {
                    if (this.VersionInfo.Build < maxBuild) ret = true;
                    else if (this.VersionInfo.Build == maxBuild)
                    {
                        if (this.VersionInfo.Private <= maxPrivate) ret = true;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// The 4-byte little-endian value at offset 60 (0x3C) of the DOS header points to the
        /// "PE\0\0" signature. That signature is followed by the 20-byte COFF file header, and then
        /// by the optional header, whose first 2 bytes are its magic: 0x10B for PE32, 0x20B for
        /// PE32+. A non-PE file, an unknown magic or any read error returns X86.
        /// </summary>
        private static Bitwith GetFileBitwith(string filename)
        {
            var ret = Bitwith.X86;
            var fbyte = new byte[4];
            FileStream fs = null;

            try
            {
                fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                {
                    fs.Seek(60, SeekOrigin.Begin);

                    fs.Read(fbyte, 0, 4);
                    var offset = BitConverter.ToInt32(fbyte, 0);

                    // The pointer must lie past the DOS header field itself; a value of 60 or less
                    // is treated as not a PE file.
                    if (offset > 60)
                    {
                        fbyte = new byte[4];
                        fs.Seek(offset, SeekOrigin.Begin);
                        fs.Read(fbyte, 0, 4);

                        if (fbyte[0] == 0x50 // PE\0\0
                            && fbyte[1] == 0x45
                            && fbyte[2] == 0x00
                            && fbyte[3] == 0x00)
                        {
                            // Reads the COFF file header into a throwaway buffer so that the
                            // stream is left on the optional header magic.
                            fbyte = new byte[20];
                            fs.Read(fbyte, 0, 20);
                            fbyte = new byte[2];
                            fs.Read(fbyte, 0, 2);
                            var magic = BitConverter.ToInt16(fbyte, 0);

                            if (magic == 0x10B) ret = Bitwith.X86;
                            else if (magic == 0x20B) ret = Bitwith.X64;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // Closes the stream whether or not the reads above threw, because the catch swallows
            // every exception.
            if (fs != null)
            {
                fs.Close();
                fs.Dispose();

                fs = null;
            }

            return ret;
        }

        public override string ToString()
        {
            return string.Format("{0} {1}.{2}.{3}.{4} {5}", this.Description, this.VersionInfo.Major, this.VersionInfo.Minor, this.VersionInfo.Build, this.VersionInfo.Private, this.BitWith);
        }
        public string ShortString()
        {
            return string.Format("{0}.{1}.{2}.{3} {4}", this.VersionInfo.Major, this.VersionInfo.Minor, this.VersionInfo.Build, this.VersionInfo.Private, this.BitWith);
        }

        /// <summary>
        /// Two instances are equal when path and description match ignoring case, and all four
        /// version parts and BitWith match exactly. Exists is not compared. A null argument, or one
        /// that is not a FileInfos, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var ret = false;
            var p = obj as FileInfos;

            if (p != null)
            {
                if (obj == this) ret = true;
                else
                {
                    ret = true;

                    if (string.Compare(this.FullFilename, p.FullFilename, true) != 0) ret = false;
                    else if (string.Compare(this.Description, p.Description, true) != 0) ret = false;
                    else if (this.VersionInfo.Major != p.VersionInfo.Major) ret = false;
                    else if (this.VersionInfo.Minor != p.VersionInfo.Minor) ret = false;
                    else if (this.VersionInfo.Build != p.VersionInfo.Build) ret = false;
                    else if (this.VersionInfo.Private != p.VersionInfo.Private) ret = false;
                    else if (this.BitWith != p.BitWith) ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Concatenates the parts: subPath is appended as given, one separator is added unless the
        /// text already ends in a backslash, and then the file name is appended. For example,
        /// ("C:\App", "\bin", "x.dll") gives "C:\App\bin\x.dll"; an empty or null subPath gives
        /// "C:\App\x.dll".
        /// </summary>
        public static string GetFullFilename(string installpath, string subPath, string filename)
        {
            var ret = installpath;

            if (!string.IsNullOrEmpty(subPath))
            {
                ret += subPath;
            }

            if (!ret.EndsWith("\\")) ret += Path.DirectorySeparatorChar;

            ret += filename;

            return ret;
        }
    }
}
