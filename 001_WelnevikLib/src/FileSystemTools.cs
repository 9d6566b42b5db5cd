using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Welnevik.Lib
{
    /// <summary>
    /// Helpers for files and folders.
    /// </summary>
    public static class FileSystemTools
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetShortPathName(string longPath, StringBuilder shortPath, int bufferSize);

        /// <summary>
        /// The 8.3 form of an existing path, e.g. "C:\Program Files\x" gives "C:\PROGRA~1\x". A
        /// path that has no short form, or a system without one, gives the path unchanged.
        /// </summary>
        public static string GetShortPath(string path)
        {
            string result = path;

            if (!string.IsNullOrEmpty(path))
            {
                try
                {
                    StringBuilder shortPath = new StringBuilder(1024);
                    int length = GetShortPathName(path, shortPath, shortPath.Capacity);
                    if (length > 0 && length < shortPath.Capacity)
                        result = shortPath.ToString();
                }
                catch (Exception)
                {
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes the folder with everything in it. What cannot be deleted stays; its error is
        /// added to errors and the rest is deleted all the same.
        /// </summary>
        public static void DeleteFolder(string path, List<Exception> errors)
        {
            try
            {
                foreach (string file in Directory.GetFiles(path))
                {
                    try
                    {
                        File.SetAttributes(file, FileAttributes.Normal);
                        File.Delete(file);
                    }
                    catch (Exception ex)
                    {
                        errors.Add(ex);
                    }
                }

                foreach (string folder in Directory.GetDirectories(path))
                {
                    DeleteFolder(folder, errors);
                }

                Directory.Delete(path, false);
            }
            catch (Exception ex)
            {
                errors.Add(ex);
            }
        }
    }
}
