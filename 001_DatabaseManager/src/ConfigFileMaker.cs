using TestAutomation.Utilities;

namespace DatabaseManager {
    /// <summary>
    /// Writes a default connection file for the main application.
    /// </summary>
    public class ConfigFileMaker {
        private static FileSystemUtilities _file;
        public static void MakeConfigFile(string server, string database) {
            _file = new FileSystemUtilities();
            // An existing file is left as it is, so settings entered by hand are not overwritten.
            if (System.IO.File.Exists("TestAutomation.exe.config"))
                return;
            string text = "<?xml version=\"1.0\"?>";
            text += System.Environment.NewLine;
            text += "   <configuration>";
            text += System.Environment.NewLine;
            text += System.Environment.NewLine;
            text += "   <appSettings>";
            text += System.Environment.NewLine;
            // Server and database are inserted without escaping, so a quote or angle bracket in
            // them makes the XML invalid.
            text += "      <add key=\"Server\" value=\"" + server + "\"/>";
            text += System.Environment.NewLine;
            text += "      <add key=\"Database\" value=\"" + database + "\"/>";
            text += System.Environment.NewLine;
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
