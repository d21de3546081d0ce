/*
 * Runs DatabaseManager.exe as a separate process against the shared server and checks the result
 * through the database, the log and the config it writes. One test reruns it on the already built
 * TestAutomation database. Another feeds a hand-written script with a malformed command into a new
 * database, twice. The third runs it in a folder with no script. The first test depends on the
 * files left in Folder by the fixture's initial build run.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TestAutomation.AccessLayers;
using Xunit;

namespace TestAutomation.Tests
{
    [Collection("Database")]
    public class DatabaseManagerTests
    {
        private readonly DatabaseFixture _database;

        public DatabaseManagerTests(DatabaseFixture database)
        {
            _database = database;
        }

        [Fact]
        public void ARunOnAnUpToDateDatabaseChangesNothingAndKeepsTheEditedConfig()
        {
            // These are the config and log that the fixture's build run left in Folder.
            string config = Path.Combine(_database.Folder, "TestAutomation.exe.config");
            string log = Path.Combine(_database.Folder, "DBManager.log");
            Assert.Contains("<add key=\"Server\" value=\"" + _database.ServerName + "\"/>", File.ReadAllText(config));
            Assert.False(File.Exists(log));
            // The config is edited as a user would edit it, so the later check can show that a
            // rerun leaves the file exactly as edited.
            File.WriteAllText(config, File.ReadAllText(config).Replace("PASSWORD_PLACEHOLDER", "Automation1"));
            string edited = File.ReadAllText(config);

            DatabaseAccessLayer database = new DatabaseAccessLayer();
            // Counts from three tables are joined into one string, for example "4 12 1", so before
            // and after can be compared in one assert.
            Func<string> rows = () => database.GetQueryResultsAsString("SELECT COUNT(*) FROM settings") + " " +
                                      database.GetQueryResultsAsString("SELECT COUNT(*) FROM systemvalue") + " " +
                                      database.GetQueryResultsAsString("SELECT COUNT(*) FROM testuser_project");
            string before = rows();
            // Unrecorded objects that exist are found by the existence checks and skipped.
            database.ExecuteModificationQuery("DELETE FROM databaseversion WHERE command LIKE 'CREATE%' OR command LIKE 'ALTER%' OR command LIKE 'sp_addlogin%'");
            Assert.Equal(0, _database.RunDatabaseManager(_database.Folder, "TestAutomation"));
            // The inserts are still recorded, so they are not repeated and the counts stay equal.
            Assert.Equal(before, rows());
            Assert.Equal(edited, File.ReadAllText(config));
            // A run with no failing command writes no log.
            Assert.False(File.Exists(log));
        }

        [Fact]
        public void ABrokenCommandIsLoggedAndTheCommandsAfterItStillRun()
        {
            string folder = Directory.CreateDirectory(Path.Combine(_database.Folder, "broken")).FullName;
            // Entry 2 has an unterminated column list and cannot run. Entry 4 quotes an integer
            // value, and entry 6 upper-cases the procedure name.
            File.WriteAllText(Path.Combine(folder, "testautomation.sql"), "<database>" +
                "<entry><command>CREATE TABLE [dbo].[DatabaseVersion] ([id] [int] IDENTITY(1,1) NOT NULL, [version] [nvarchar](50) NULL, [command] [nvarchar](max) NULL)</command><version>1</version></entry>" +
                "<entry><command>CREATE TABLE [dbo].[broken] ([id] [int] NOT NULL,</command><version>2</version></entry>" +
                "<entry><command>create table [dbo].[after] ([id] [int] NOT NULL)</command><version>3</version></entry>" +
                "<entry><command>INSERT INTO [after](id) VALUES ('1')</command><version>4</version></entry>" +
                "<entry><command>sp_addlogin @loginame=Viewer, @passwd=Viewer1</command><version>5</version></entry>" +
                "<entry><command>SP_ADDUSER @loginame=Viewer</command><version>6</version></entry></database>");
            // The second run finds every applied command recorded, whatever its quotes.
            Assert.Equal(0, _database.RunDatabaseManager(folder, "Broken"));
            // The broken command is never recorded, so both runs retry it. That yields exactly two
            // logged errors.
            Assert.Equal(0, _database.RunDatabaseManager(folder, "Broken"));
            // Splitting on the log's error marker and skipping the first piece leaves one string
            // per error.
            string[] errors = Regex.Split(File.ReadAllText(Path.Combine(folder, "DBManager.log")), "] Error updating database: ").Skip(1).ToArray();
            Assert.Equal(2, errors.Length);
            // Each error names the wrapping method and then the failing command's text.
            Assert.All(errors, error => Assert.StartsWith("Error in chooseBetweenQueryAndStoredProcedure() [CREATE TABLE [dbo].[broken]", error));
            DatabaseAccessLayer broken = new DatabaseAccessLayer(_database.ServerName, "Broken", "sa", DatabaseFixture.SaPassword);
            Assert.True(broken.TableExists("after"));
            Assert.False(broken.TableExists("broken"));
            // Exactly one row after two runs shows that the insert after the broken command ran
            // once and was recorded.
            Assert.Equal("1", broken.GetQueryResultsAsString("SELECT COUNT(*) FROM [after]"));
        }

        [Fact]
        public void AMissingScriptIsReportedWithANonZeroExitCode()
        {
            string folder = Directory.CreateDirectory(Path.Combine(_database.Folder, "empty")).FullName;
            // The empty folder has no testautomation.sql, which gives exit code 1.
            Assert.Equal(1, _database.RunDatabaseManager(folder, "TestAutomation"));
        }
    }
}
