/*
 * Applies a script of schema and login commands to a SQL Server database, aiming to run each
 * command once. DatabaseConfigurationReader walks the XML script testautomation.sql and, at each
 * version text, builds a DatabaseModification, whose constructor does all the work. That object
 * creates the database if it is missing. It skips a command already recorded in the
 * databaseversion table, or whose table, index, constraint or login already exists. Otherwise it
 * runs the command as a stored-procedure call or as plain SQL, then records it with its version.
 * Errors while applying a command go to DBManager.log, so the next command still runs.
 */
using System;
using System.Xml;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TestAutomation.Utilities;
using TestAutomation.AccessLayers;

namespace DatabaseManager
{
    public class DatabaseModification
    {
        private String _version;
        private String _command;
        private String _databaseName;
        private DatabaseAccessLayer _databaseAccessLayer;
        private FileSystemUtilities _file;

        /// <summary>
        /// Building the object runs the whole apply step at once, so callers create it and drop it.
        /// </summary>
        public DatabaseModification(String command, String version, String saUser, String saPassword, String server, String databaseName)
        {
            _file = new FileSystemUtilities();
            _databaseName = databaseName;
            _databaseAccessLayer = new DatabaseAccessLayer(server, _databaseName, saUser, saPassword);
            _version = version;
            _command = command;
            applyModification();
        }

        public String Version
        {
            set { _version = value; }
            get { return _version; }
        }

        public String Command
        {
            set { _command = value; }
            get { return _command; }
        }

        /// <summary>
        /// Judges from the command text whether its target already exists, taking the first word
        /// after the matched keyword and stripping brackets. For example, "CREATE TABLE
        /// [dbo].[Orders] (Id int)" yields "[dbo].[Orders]", which becomes "Orders" for
        /// tableExists. The branch order matters: a command with both CREATE TABLE and CONSTRAINT
        /// is judged by the table name only. A command with none of the keywords returns false, so
        /// it runs.
        /// </summary>
        private Boolean attributeExists()
        {
            try
            {
                if (Command.ToUpper().Contains("CREATE TABLE"))
                {
                    // The split ignores case as the test above does, so "create table" is found too.
                    String[] array = Regex.Split(Command, "CREATE TABLE ", RegexOptions.IgnoreCase);
                    String tableName = Regex.Split(array[1], " ")[0];
                    tableName = tableName.Replace("[dbo].", "");
                    tableName = tableName.Replace("[", "");
                    tableName = tableName.Replace("]", "");
                    if (tableExists(tableName))
                        return true;
                }
                else if (Command.ToUpper().Contains("CREATE INDEX"))
                {
                    String[] array = Regex.Split(Command, "CREATE INDEX ", RegexOptions.IgnoreCase);
                    String indexName = Regex.Split(array[1], " ")[0];
                    indexName = indexName.Replace("[", "");
                    indexName = indexName.Replace("]", "");
                    if (_databaseAccessLayer.IndexExists(indexName))
                        return true;
                }
                else if (Command.ToUpper().Contains("CONSTRAINT") && (!Command.ToUpper().Contains("PRIMARY KEY")))
                {
                    String[] array = Regex.Split(Command, "CONSTRAINT ", RegexOptions.IgnoreCase);
                    String constraintName = Regex.Split(array[1], " ")[0];
                    constraintName = constraintName.Replace("[", "");
                    constraintName = constraintName.Replace("]", "");
                    return _databaseAccessLayer.ConstraintExists(constraintName);
                }
                else if (Command.ToUpper().Contains("CONSTRAINT") && (Command.ToUpper().Contains("PRIMARY KEY")))
                {
                    String[] array = Regex.Split(Command, "CONSTRAINT ", RegexOptions.IgnoreCase);
                    String constraintName = Regex.Split(array[1], " ")[0];
                    constraintName = constraintName.Replace("[", "");
                    constraintName = constraintName.Replace("]", "");
                    return _databaseAccessLayer.PrimaryKeyExists(constraintName);
                }
                else if (Command.ToUpper().Contains("SP_ADDLOGIN"))
                {
                    // This split is case-sensitive and expects no spaces, as in
                    // "@loginame='tester',"; if the marker is missing, array[1] throws and the
                    // catch below rewraps it.
                    String[] array = Regex.Split(Command, "@loginame=");
                    String loginName = Regex.Split(array[1], ",")[0];
                    loginName = loginName.Replace("'", "");
                    return _databaseAccessLayer.ServerLoginExists(loginName);
                }
                return false;
            }
            catch (Exception e)
            {
                // The command text is added so the log line written by applyModification names the
                // failing command.
                throw new Exception("Error in attributeExists() [" + Command + "]   " + e.Message);
            }
        }

        /// <summary>
        /// On a new database, the command runs without the skip checks, since there is nothing yet
        /// to find. On an existing one, a recorded command or an existing object ends the call
        /// before anything runs. Any exception is caught here and appended to DBManager.log with a
        /// timestamp, so the constructor never throws from this step.
        /// </summary>
        private void applyModification()
        {
            try
            {
                if (databaseExists())
                {
                    if (entryExists())
                        return;
                    if (attributeExists())
                        return;
                    chooseBetweenQueryAndStoredProcedure();
                    // Recording comes after the run, so a command that throws is not recorded and
                    // is tried again on the next run.
                    addCommandToDatabaseVersion();
                }
                else
                {
                    _databaseAccessLayer.CreateDatabase(_databaseName);
                    chooseBetweenQueryAndStoredProcedure();
                    addCommandToDatabaseVersion();
                }
            }
            catch (Exception e)
            {
                _file.AddTextToFile("DBManager.log", Environment.NewLine + "[" + System.DateTime.Now.ToString() + "] Error updating database: " + e.Message);
            }
        }
        
        private void chooseBetweenQueryAndStoredProcedure()
        {
            try
            {
                // Only a command naming sp_addlogin goes through the login path.
                if (Command.ToUpper().Contains("SP_ADDLOGIN"))
                {
                    // The login name is the text between "@loginame=" and the next comma. The
                    // password is everything after "@passwd=", so that argument must come last.
                    // Single quotes are stripped from both.
                    String userName = Regex.Split(Regex.Split(Command, "@loginame=")[1], ",")[0];
                    String password = Regex.Split(Command, "@passwd=")[1];
                    List<StoredProcedureParameter> parameterSet = new List<StoredProcedureParameter>();
                    StoredProcedureParameter parameterUser = new StoredProcedureParameter("@loginame", userName.Replace("'", ""));
                    StoredProcedureParameter parameterPass = new StoredProcedureParameter("@passwd", password.Replace("'", ""));
                    parameterSet.Add(parameterUser);
                    parameterSet.Add(parameterPass);
                    _databaseAccessLayer.AddSysLogin(parameterSet);
                }
                else if (Command.ToUpper().Contains("SP_ADDUSER"))
                {
                    // The user name is all text after "sp_adduser @loginame =", with any case and
                    // spacing, and is passed on as is, quotes included.
                    String userName = Regex.Split(Command, @"sp_adduser\s+@loginame\s*=\s*", RegexOptions.IgnoreCase)[1];
                    _databaseAccessLayer.AddDatabaseLogin(userName);
                }
                else if (Command.ToUpper().Contains("SP_ADDROLEMEMBER"))
                {
                    // Role and member names run up to the next comma; a member name given last
                    // takes the rest of the command.
                    String roleName = Regex.Split(Regex.Split(Command, "@rolename=")[1], ",")[0];
                    String userName = Regex.Split(Regex.Split(Command, "@membername=")[1], ",")[0];
                    _databaseAccessLayer.AddDatabaseRoleForUser(userName, roleName);
                }
                else
                {
                    // Only this branch turns "*****" back into single quotes, and it overwrites
                    // Command. addCommandToDatabaseVersion then maps the quotes back to "*****"
                    // when it records the command.
                    Command = Command.Replace("*****", "'");
                    _databaseAccessLayer.ExecuteModificationQuery(Command);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error in chooseBetweenQueryAndStoredProcedure() [" + Command + "]   " + e.Message);
            }
        }

        /// <summary>
        /// Matches on the whole command text, so a command that differs only in spacing or case
        /// counts as new and runs again.
        /// </summary>
        private Boolean entryExists()
        {
            try
            {
                // Quotes are looked up as "*****", the form addCommandToDatabaseVersion stores them in.
                int number = Int32.Parse(_databaseAccessLayer.GetQueryResultsAsString("SELECT COUNT(*) FROM databaseversion WHERE command='" + _command.Replace("'", "*****") + "'"));
                return (number > 0);
            }
            catch (Exception e)
            {
                throw new Exception("Error in entryExists(): [" + Command + "]   " + e.Message);
            }
        }

        private Boolean databaseExists()
        {
            if (_databaseAccessLayer.DatabaseExists(_databaseName))
                return true;
            return false;
        }

        private Boolean tableExists(String tableName)
        {
            // Quotes in the name are doubled for the SQL literal. Only base tables count, so a
            // view of the same name does not stop a CREATE TABLE.
            if (int.Parse(_databaseAccessLayer.GetQueryResultsAsString("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='BASE TABLE' AND TABLE_NAME='" + tableName.Replace("'", "''") + "'")) > 0)
                return true;
            return false;
        }

        private void addCommandToDatabaseVersion()
        {
            try
            {
                // With no DatabaseVersion table nothing is recorded. Until the script creates that
                // table, commands run again unless attributeExists finds their object.
                if (tableExists("DatabaseVersion"))
                {
                    // The case-sensitive match skips recording any command that names the table,
                    // such as its own CREATE TABLE; on later runs attributeExists finds the table
                    // and skips that command instead.
                    if (_command.Contains("DatabaseVersion"))
                        return;
                    // Single quotes in the command are stored as "*****", as the script writes
                    // them, so entryExists finds the command again on the next run.
                    _databaseAccessLayer.ExecuteModificationQuery("INSERT INTO databaseversion(version, command) VALUES ('" + (_version ?? "").Replace("'", "''") + "', '" + _command.Replace("'", "*****") + "')");
                }
                else
                    return;
            }
            catch (Exception e)
            {
                throw new Exception("Error in addCommandToDatabaseVersion() [" + Command + "]   " + e.Message);
            }
        }
    }
    
    /// <summary>
    /// Holds the privileged login and the target server and database that are passed to each
    /// DatabaseModification.
    /// </summary>
    class DatabaseConfigurationReader
    {
        private String _user;
        private String _password;
        private String _database;
        private String _server;

        public DatabaseConfigurationReader(String privilegedUser, String password, String server, String database)
        {
            _user = privilegedUser;
            _password = password;
            _server = server;
            _database = database;
        }

        /// <summary>
        /// Returns false only if reading the script throws, for example on a missing or malformed
        /// file. A failing command is logged by DatabaseModification and still gives true.
        /// </summary>
        public Boolean BringToDate()
        {
            try
            {
                readFile();
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void readFile()
        {
            XmlTextReader reader = new XmlTextReader("testautomation.sql");
            // With no resolver, external resources named in the script, such as a DTD, are not
            // fetched.
            reader.XmlResolver = null;
            reader.WhitespaceHandling = WhitespaceHandling.Significant;
            String commandValue = String.Empty;
            String name = String.Empty;
            String version = String.Empty;
            try
            {
                while (reader.Read())
                {
                    // name follows the latest start or end tag, so each text node is credited to
                    // the element around it.
                    if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.EndElement))
                        name = reader.Name;
                    else if (reader.NodeType == XmlNodeType.Text)
                    {
                        // Command text builds up over text nodes. If two commands come before one
                        // version, their texts are joined, and a command with no version after it
                        // never runs.
                        if (name.ToUpper() == "COMMAND")
                            commandValue += reader.Value;
                        else if (name.ToUpper() == "VERSION")
                        {
                            version = reader.Value;
                            // Each version text applies the gathered command at once, so commands
                            // run in file order. For example, <command>CREATE INDEX ix ON
                            // t(c)</command><version>3</version> runs that index and records it
                            // with version "3".
                            new DatabaseModification(commandValue, version, _user, _password, _server, _database);
                            version = String.Empty;
                            commandValue = String.Empty;
                        }
                    }
                }
            }
            finally
            {
                // The script file is closed even when it is not well-formed XML.
                reader.Close();
            }
        }
    }
}
