using System.IO;

namespace TestAutomation.Utilities
{
    /// <summary>
    /// File helpers; paths are taken as given, so a relative name lands in the working folder.
    /// </summary>
    public class FileSystemUtilities
    {
        /// <summary>
        /// Appends the text to the file, creating the file when it is missing.
        /// </summary>
        public void AddTextToFile(string fileName, string text)
        {
            File.AppendAllText(fileName, text);
        }
    }
}
