/*
 * Starts one TdsServer for the whole "Database" collection, with its data in a unique temporary
 * folder. It then runs DatabaseManager.exe under mono in that folder to build TestAutomation from
 * a copy of testautomation.sql. Finally it rewrites the Server setting of this assembly's config.
 * The server must be started before ServerName is read, and the database must be built before
 * tests connect. Tests reuse RunDatabaseManager with other folders and databases, and SetConfig
 * for other sections. Dispose stops the server before deleting the folder that holds its data.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using SqlServerStandIn;
using Xunit;

namespace TestAutomation.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on a free loopback port, builds the TestAutomation database
    /// with DatabaseManager as a user runs it, and points this assembly's config at it.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        /// <summary>
        /// The sa password used to start the server and for every sa connection the tests open.
        /// </summary>
        public const string SaPassword = "saPassword";
        /// <summary>
        /// DatabaseManager runs here, so the config and DBManager.log that it writes end up in this
        /// folder.
        /// </summary>
        public readonly string Folder;
        /// <summary>
        /// Host and port separated by a comma, the form SqlClient takes for a TCP port.
        /// </summary>
        public readonly string ServerName;
        private TdsServer _server;

        public DatabaseFixture()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Folder = Path.Combine(Path.GetTempPath(), "TestAutomationTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // Port 0 lets the server choose a free port, which is read from Port once Start has
            // run.
            _server = new TdsServer(0, Path.Combine(Folder, "data"), SaPassword);
            _server.Start();
            ServerName = "127.0.0.1," + _server.Port;
            // DatabaseManager looks for the script in its working directory; without it, it exits
            // with 1.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "testautomation.sql"), Path.Combine(Folder, "testautomation.sql"));
            // A non-zero exit fails the fixture, and with it every test in the collection.
            Assert.Equal(0, RunDatabaseManager(Folder, "TestAutomation"));
            // Settings["Server"] must already exist in appSettings, otherwise this line throws
            // NullReferenceException.
            SetConfig("appSettings", section => ((AppSettingsSection)section).Settings["Server"].Value = ServerName);
        }

        /// <summary>
        /// Runs DatabaseManager.exe in the folder as a user does and returns its exit code.
        /// </summary>
        public int RunDatabaseManager(string folder, string database)
        {
            // Arguments are server, database, sa login and password, separated by spaces. Only the
            // exe path is quoted.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DatabaseManager.exe") + "\" "
                                                          + ServerName + " " + database + " sa " + SaPassword);
            start.WorkingDirectory = folder;
            start.UseShellExecute = false;
            using (Process process = Process.Start(start))
            {
                // This waits with no timeout, so a process that hangs stalls the test.
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        /// <summary>
        /// Opens this assembly's config file, lets the caller edit one section, and saves it. It
        /// then forces a reread so later ConfigurationManager lookups see the change.
        /// </summary>
        public static void SetConfig(string sectionName, Action<ConfigurationSection> change)
        {
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            change(configuration.GetSection(sectionName));
            configuration.Save();
            ConfigurationManager.RefreshSection(sectionName);
            // Mono's RefreshSection does nothing, so its cached copy of the file is dropped too.
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // If configSystem is absent, GetValue above throws NullReferenceException. The cfg
            // field is only cleared when it exists.
            FieldInfo cache = system.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance);
            if (cache != null)
                cache.SetValue(system, null);
        }

        public void Dispose()
        {
            // The server is stopped first because its data directory lies inside Folder.
            _server.Stop();
            Directory.Delete(Folder, true);
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
