using System;
using System.IO;
using Cyreria.PostCoderNet.Net;

namespace Cyreria.PostCoderNet.Tests
{
    /// <summary>
    /// The engine stand-in's shipped control file, which the build copies beside the tests.
    /// </summary>
    internal static class Engine
    {
        public static readonly string ControlFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pcutils", "pcutils.ctl");

        public static PostCoderAPINet Api()
        {
            PostCoderAPINet api = new PostCoderAPINet();
            api.ProfessionalControlFileLocation = ControlFile;
            return api;
        }

        /// <summary>
        /// Copies the control file and its data into a new folder, with one line changed.
        /// </summary>
        public static string CopyControlFile(string line, string newLine)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(ControlFile)))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }
            string copy = Path.Combine(dir, "pcutils.ctl");
            File.WriteAllText(copy, File.ReadAllText(copy).Replace(line, newLine));
            return copy;
        }
    }
}
