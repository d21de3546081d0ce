/*
 * Writes the application config file TestAutomation.exe.config, with Server, Database, User and
 * Password app settings, but only when no file of that name is already in the working directory.
 * The XML is built up as one string and handed to FileSystemUtilities.AddTextToFile.
 */
using TestAutomation.Utilities;

namespace DatabaseManager {
    public class ConfigFileMaker {
        private static FileSystemUtilities _file;
        public static void MakeConfigFile(string server, string database) {
            _file = new FileSystemUtilities();
            // Returning here means a later call with other values leaves an existing config file
            // as it is.
            if (System.IO.File.Exists("TestAutomation.exe.config"))
                return;
            string text = "<?xml version=\"1.0\"?>";
            text += System.Environment.NewLine;
            text += "   <configuration>";
            text += System.Environment.NewLine;
            text += System.Environment.NewLine;
            text += "   <appSettings>";
            text += System.Environment.NewLine;
            // Server and database are escaped, so a quote, ampersand or angle bracket in them
            // keeps the XML valid.
            text += "      <add key=\"Server\" value=\"" + System.Security.SecurityElement.Escape(server) + "\"/>";
            text += System.Environment.NewLine;
            text += "      <add key=\"Database\" value=\"" + System.Security.SecurityElement.Escape(database) + "\"/>";
            text += System.Environment.NewLine;
            // User and Password are fixed text; only Server and Database come from the caller.
            text += "      <add key=\"User\" value=\"AutomationUser\"/>";
            text += System.Environment.NewLine;
            text += "      <add key=\"Password\" value=\"PASSWORD_PLACEHOLDER\"/>";
            text += System.Environment.NewLine;
            text += "   </appSettings>";
            text += System.Environment.NewLine;
            text += "<startup><supportedRuntime version=\"v2.0.50727\"/></startup></configuration>";
            _file.AddTextToFile("TestAutomation.exe.config", text);
        }
    }
}
