/*
 * Holds the four values needed to reach the application database. The constructor reads them once
 * from appSettings under the keys Server, Database, User and Password. The setters let a caller
 * replace any of them afterwards, which does not change the config file.
 */
using System.Configuration;

namespace TestAutomation.AccessLayers
{
    /// <summary>
    /// Server, database and credentials of the application database, read from the appSettings of
    /// the application's config file as ConfigFileMaker writes them.
    /// </summary>
    public class DatabaseConnectionParameters
    {
        private string _server;
        private string _database;
        private string _user;
        private string _password;

        /// <summary>
        /// A key missing from appSettings leaves its field null, and the matching property then
        /// returns null.
        /// </summary>
        public DatabaseConnectionParameters()
        {
            _server = ConfigurationManager.AppSettings["Server"];
            _database = ConfigurationManager.AppSettings["Database"];
            _user = ConfigurationManager.AppSettings["User"];
            _password = ConfigurationManager.AppSettings["Password"];
        }

        public string Server
        {
            get { return _server; }
            set { _server = value; }
        }

        public string Database
        {
            get { return _database; }
            set { _database = value; }
        }

        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
    }
}
