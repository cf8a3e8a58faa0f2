using System.IO;

namespace Keysight.KtM9353AEx.Tests
{
    /// <summary>
    /// Opens each test's own module, reset, and writes the host files that tests hand to it.
    /// </summary>
    internal static class Modules
    {
        public static KtM9353AExResource Open(string name)
        {
            return new KtM9353AEx(name, false, true).Service.PrimaryResource;
        }

        /// <summary>
        /// Writes the lines to a new temporary file per call and returns its path for a module to
        /// read.
        /// </summary>
        public static string HostFile(params string[] lines)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            return path;
        }
    }
}
