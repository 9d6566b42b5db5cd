/*
 * Loads two sample files from the Data folder beside the test assembly through XmlNxRefile and
 * XmlMetaInf and checks the values read from them. Further tests check that Save does not create
 * the target folder, that a file loaded by bare name is saved back into the working directory, and
 * that a file with another root element or a nonexistent file gives null.
 */
using System;
using System.IO;
using Xunit;

namespace Welnevik.Tests
{
    public class NxRefileTests
    {
        /// <summary>
        /// The sample files are looked up under the assembly's base directory, so they have to be
        /// copied to the output folder beside the test assembly.
        /// </summary>
        private static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        [Fact]
        public void LoadFile_ReadsTheRefileSettings()
        {
            XmlNxRefile refile = XmlNxRefile.LoadFile(Data("Welnevik.NxRefile.xml"));

            Assert.NotNull(refile);
            Assert.Equal("WELNEVIK_REFILE", refile.EnvVar);
            Assert.True(refile.AssemblyHandling.LoadFirstLevel);
            Assert.Equal("WELNEVIK_REFSET", refile.AssemblyHandling.ComponentAttribute);
            Assert.Equal("plm_metainf-sap.xml", refile.PartAttributes.AttributeFileName);
            Assert.Equal(2, refile.PartAttributes.FilterAttributes.Count);
            Assert.True(refile.PartAttributes.FilterAttributes[0].preCheck);
            Assert.True(refile.PartAttributes.FilterAttributes[1].ignorForUpdate);
            Assert.True(refile.RunOnSavePart);
            Assert.Equal("*_tmp.prt", refile.FilterFileNames.FilterFileName[0]);
            // The reference sets to delete come back as a list in file order.
            Assert.Equal(new[] { "OLD_MODEL", "TMP" }, refile.ReferenceSets.RefSetToDelete.RefSet);
            Assert.Equal("Substitution=REFILE", refile.ReferenceSets.RefSetMgr.parameter[0]);
            // XmlFileName holds the bare file name even though a full path was loaded.
            Assert.Equal("Welnevik.NxRefile.xml", refile.XmlFileName);
        }

        [Fact]
        public void MetaInf_ReadsThePartAttributes()
        {
            XmlMetaInf meta = XmlMetaInf.LoadFile(Data("plm_metainf-sap.xml"));

            Assert.NotNull(meta);
            var attribute = meta.PARAMETERS.PART.ATTRIBUTES[0];
            Assert.Equal("DB_PART_NO", attribute.NAME);
            Assert.Equal("STRING", attribute.DATATYPE);
            Assert.Equal("4711-001", attribute.VALUE);
        }

        [Fact]
        public void Save_IntoAMissingFolder_Throws()
        {
            // The GUID folder is never created, so Save has no folder to write into.
            string file = Path.Combine(Path.GetTempPath(), "welnevik-tests-" + Guid.NewGuid().ToString("N"), "file.xml");

            Assert.ThrowsAny<IOException>(() => XmlNxRefile.LoadFile(Data("Welnevik.NxRefile.xml")).Save(file));
            Assert.ThrowsAny<IOException>(() => XmlMetaInf.LoadFile(Data("plm_metainf-sap.xml")).Save(file));
        }

        [Fact]
        public void LoadedByBareName_SaveWritesInTheWorkingDirectory()
        {
            string dir = Path.Combine(Path.GetTempPath(), "welnevik-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Copies keep the Data originals intact, since the files are deleted below.
            File.Copy(Data("Welnevik.NxRefile.xml"), Path.Combine(dir, "Welnevik.NxRefile.xml"));
            File.Copy(Data("plm_metainf-sap.xml"), Path.Combine(dir, "plm_metainf-sap.xml"));
            string current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                XmlNxRefile refile = XmlNxRefile.LoadFile("Welnevik.NxRefile.xml");
                XmlMetaInf meta = XmlMetaInf.LoadFile("plm_metainf-sap.xml");
                File.Delete("Welnevik.NxRefile.xml");
                File.Delete("plm_metainf-sap.xml");

                // Both files were deleted after loading, so Save must write them again into the
                // working directory for the checks below to pass.
                refile.Save();
                meta.Save();

                Assert.True(File.Exists(Path.Combine(dir, "Welnevik.NxRefile.xml")));
                Assert.True(File.Exists(Path.Combine(dir, "plm_metainf-sap.xml")));
            }
            finally
            {
                // The working directory is restored before the folder is deleted, because a folder
                // in use as the working directory may not be removable.
                Environment.CurrentDirectory = current;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void LoadFile_OtherRootOrMissingFile_IsNull()
        {
            // Each sample file has the other class's root element, so each load gives null instead
            // of a partly filled object.
            Assert.Null(XmlNxRefile.LoadFile(Data("plm_metainf-sap.xml")));
            Assert.Null(XmlMetaInf.LoadFile(Data("Welnevik.NxRefile.xml")));
            Assert.Null(XmlNxRefile.LoadFile(Data("missing.xml")));
        }
    }
}
