using System;

namespace TestAutomation.Utilities
{
    /// <summary>
    /// Writes to the automation log in the working folder.
    /// </summary>
    public static class Logger
    {
        private const string _logFileName = "AutomationLog.txt";

        /// <summary>
        /// Appends the text on a new line, after the current date and time in brackets.
        /// </summary>
        public static void Log(string text)
        {
            new FileSystemUtilities().AddTextToFile(_logFileName, Environment.NewLine + "[" + DateTime.Now.ToString() + "] " + text);
        }
    }
}
