using System.IO;

namespace LORRAVIA.UnitParsingConverter
{
    public static class TemporaryPersistence
    {
        /// <summary>
        /// The program's folder under the system temp path, created when missing.
        /// </summary>
        public static string getTemporaryDirectory()
        {
            string directory = Path.Combine(Path.GetTempPath(), "LORRAVIA");
            Directory.CreateDirectory(directory);
            return directory;
        }
    }
}
