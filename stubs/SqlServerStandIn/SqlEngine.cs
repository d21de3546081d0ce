// Stand-in for Microsoft SQL Server: the databases (one SQLite file each in the data folder, with
// master holding sysdatabases and syslogins), the statements and DDL that the application sends,
// and the system procedures it calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public class TSqlException : Exception
    {
        public TSqlException(int number, string message) : base(message)
        {
            Number = number;
        }

        public int Number { get; private set; }
    }

    /// <summary>
    /// One statement's outcome: a result set (Columns, Types, Rows), a row count (-1 for none), a
    /// change of database, or an error.
    /// </summary>
    public class SqlResult
    {
        public List<string> Columns;
        public List<Type> Types;
        public List<object[]> Rows;
        public int Count = -1;
        public string NewDatabase;
        public string OldDatabase;
        public TSqlException Error;
    }

    public class SqlEngine
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private const string Name = TSqlTranslator.Name;
        private string _folder;
        private Dictionary<string, SqliteConnection> _connections = new Dictionary<string, SqliteConnection>();
        private object _lock = new object();

        /// <summary>
        /// Each start sets sa's password to the one passed in, whereas SQL Server keeps a login's
        /// password across restarts.
        /// </summary>
        public SqlEngine(string dataFolder, string saPassword)
        {
            _folder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(_folder);
            lock (_lock)
            {
                bool isNew = !File.Exists(databasePath("master"));
                SqliteConnection master = connection("master");
                if (isNew)
                {
                    createSystemTables(master);
                    run(master, "CREATE TABLE sysdatabases (name nvarchar COLLATE NOCASE)", null);
                    run(master, "CREATE TABLE syslogins (name nvarchar COLLATE NOCASE, password nvarchar)", null);
                    run(master, "INSERT INTO sysdatabases (name) VALUES ('master')", null);
                    run(master, "INSERT INTO syslogins (name) VALUES ('sa')", null);
                }
                run(master, "UPDATE syslogins SET password=@p WHERE name='sa'", parameters("@p", saPassword));
            }
        }

        public void Close()
        {
            lock (_lock)
            {
                foreach (SqliteConnection connection in _connections.Values)
                    connection.Close();
                _connections.Clear();
            }
        }

        /// <summary>
        /// Checks the login against syslogins and returns the database the session starts on.
        /// </summary>
        public string Login(string user, string password, string database)
        {
            lock (_lock)
            {
                SqlResult login = run(connection("master"), "SELECT COUNT(*) FROM syslogins WHERE name=@n AND password=@p",
                                      parameters("@n", user, "@p", password));
                if (Convert.ToInt32(login.Rows[0][0]) == 0)
                    throw new TSqlException(18456, "Login failed for user '" + user + "'.");
                string name = databaseName(database.Length == 0 ? "master" : database);
                if (name == null)
                    throw new TSqlException(4060, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
                return name;
            }
        }

        /// <summary>
        /// Runs each statement of the batch in turn; an error ends the batch and is the last result.
        /// </summary>
        public List<SqlResult> Execute(ref string database, string sql, List<KeyValuePair<string, object>> values)
        {
            List<SqlResult> results = new List<SqlResult>();
            lock (_lock)
            {
                // Whereas in SQL Server many errors, such as a constraint violation, end only the
                // statement and the rest of the batch still runs, here any error stops the batch.
                try
                {
                    foreach (string statement in TSqlTranslator.SplitStatements(sql))
                        results.Add(executeStatement(ref database, statement, values));
                }
                catch (TSqlException e)
                {
                    results.Add(new SqlResult { Error = e });
                }
                catch (SqliteException e)
                {
                    // Every SQLite failure comes back as error 50000 with SQLite's own message,
                    // where SQL Server would give its own number, such as 2627 for a duplicate
                    // key.
                    results.Add(new SqlResult { Error = new TSqlException(50000, e.Message) });
                }
            }
            return results;
        }

        public List<SqlResult> ExecuteProcedure(ref string database, string procedure, List<KeyValuePair<string, object>> values)
        {
            string name = procedure.ToLowerInvariant().Replace("[", "").Replace("]", "").Replace("dbo.", "");
            // The second argument, the parameter declarations SQL Server uses to type the values,
            // is skipped unread; the values after it go in as they were sent.
            if (name == "sp_executesql")
                return Execute(ref database, values[0].Value.ToString(), values.GetRange(Math.Min(2, values.Count), Math.Max(0, values.Count - 2)));
            lock (_lock)
            {
                try
                {
                    // Only these three system procedures exist here, and any other name gives
                    // error 2812, whereas SQL Server would also run its other system procedures
                    // and user procedures.
                    if (name == "sp_addlogin")
                        addLogin(value(values, "@loginame"), value(values, "@passwd") ?? "");
                    else if (name == "sp_adduser")
                        addUser(connection(database), value(values, "@loginame"), value(values, "@name_in_db"));
                    else if (name == "sp_addrolemember")
                        addRoleMember(connection(database), value(values, "@rolename"), value(values, "@membername"));
                    else
                        throw new TSqlException(2812, "Could not find stored procedure '" + procedure + "'.");
                }
                catch (SqliteException e)
                {
                    throw new TSqlException(50000, e.Message);
                }
            }
            return new List<SqlResult>();
        }

        private SqlResult executeStatement(ref string database, string statement, List<KeyValuePair<string, object>> values)
        {
            Match match = Regex.Match(statement, @"^USE\s+(.+)$", Options);
            if (match.Success)
            {
                string name = databaseName(TSqlTranslator.Unquote(TSqlTranslator.Translate(match.Groups[1].Value, false)));
                if (name == null)
                    throw new TSqlException(911, "Database '" + match.Groups[1].Value.Trim() + "' does not exist. Make sure that the name is entered correctly.");
                SqlResult result = new SqlResult { NewDatabase = name, OldDatabase = database };
                database = name;
                return result;
            }
            match = Regex.Match(statement, @"^CREATE\s+DATABASE\s+(.+)$", Options);
            if (match.Success)
            {
                createDatabase(TSqlTranslator.Unquote(TSqlTranslator.Translate(match.Groups[1].Value, false)));
                return new SqlResult();
            }
            // SET options are accepted and ignored, so settings such as NOCOUNT have no effect
            // here, unlike in SQL Server.
            if (Regex.IsMatch(statement, @"^SET\s", Options))
                return new SqlResult();
            SqliteConnection connection = this.connection(database);
            string sql = TSqlTranslator.Translate(statement, database == "master");
            if (Regex.IsMatch(sql, @"^CREATE\s+TABLE\s", Options))
                return createTable(connection, sql);
            if (Regex.IsMatch(sql, @"^CREATE\s+(UNIQUE\s+)?INDEX\s", Options))
                return createIndex(connection, sql);
            match = Regex.Match(sql, @"^ALTER\s+TABLE\s+" + Name + @"\s+ADD\s+CONSTRAINT\s+" + Name + @"\s+(.*)$", Options);
            if (match.Success)
                return addConstraint(connection, TSqlTranslator.Unquote(match.Groups[1].Value), TSqlTranslator.Unquote(match.Groups[2].Value), match.Groups[3].Value);
            return run(connection, sql, values);
        }

        /// <summary>
        /// An IDENTITY column becomes SQLite's INTEGER PRIMARY KEY AUTOINCREMENT, and a primary key
        /// on that column alone is then left to it; text columns compare without case. The table,
        /// its named primary key and its named defaults are recorded in sysobjects.
        /// </summary>
        private SqlResult createTable(SqliteConnection connection, string sql)
        {
            Match match = Regex.Match(sql, @"^CREATE\s+TABLE\s+" + Name + @"\s*\((.*)\)\s*$", Options);
            if (!match.Success)
                return run(connection, sql, null);
            string table = TSqlTranslator.Unquote(match.Groups[1].Value);
            string identity = null;
            string primaryKey = null;
            string primaryKeyName = null;
            List<string> primaryKeyColumns = new List<string>();
            List<string> defaults = new List<string>();
            List<string> definitions = new List<string>();
            foreach (string part in TSqlTranslator.SplitTopLevel(match.Groups[2].Value, ','))
            {
                string definition = part.Trim();
                Match key = Regex.Match(definition, @"^(?:CONSTRAINT\s+" + Name + @"\s+)?PRIMARY\s+KEY\s*\((.*)\)", Options);
                if (key.Success)
                {
                    primaryKey = definition;
                    primaryKeyName = key.Groups[1].Success ? TSqlTranslator.Unquote(key.Groups[1].Value) : null;
                    primaryKeyColumns = columnNames(key.Groups[2].Value);
                }
                else if (Regex.IsMatch(definition, @"^(CONSTRAINT|UNIQUE|FOREIGN|CHECK)\b", Options))
                    definitions.Add(definition);
                else
                    definitions.Add(columnDefinition(definition, ref identity, defaults));
            }
            if (primaryKey != null && !(identity != null && primaryKeyColumns.Count == 1 && string.Equals(primaryKeyColumns[0], identity, StringComparison.OrdinalIgnoreCase)))
                definitions.Add(primaryKey);
            run(connection, "CREATE TABLE " + TSqlTranslator.Quote(table) + " (" + string.Join(", ", definitions.ToArray()) + ")", null);
            long id = recordObject(connection, table, "U", 0);
            // A primary key written without a CONSTRAINT name is left out of sysobjects, whereas
            // SQL Server gives it a generated name and records it.
            if (primaryKeyName != null)
                recordObject(connection, primaryKeyName, "PK", id);
            foreach (string name in defaults)
                recordObject(connection, name, "D", id);
            return new SqlResult();
        }

        private static string columnDefinition(string definition, ref string identity, List<string> defaults)
        {
            Match column = Regex.Match(definition, "^" + Name + "\\s+(\"[^\"]+\"|\\w+)(\\s*\\(\\s*(?:\\d+\\s*(?:,\\s*\\d+\\s*)?|max\\s*)\\))?(.*)$", Options);
            if (!column.Success)
                return definition;
            string rest = column.Groups[4].Value;
            Match identityMatch = Regex.Match(rest, @"\bIDENTITY\s*(\(\s*\d+\s*,\s*\d+\s*\))?", Options);
            if (identityMatch.Success)
            {
                identity = TSqlTranslator.Unquote(column.Groups[1].Value);
                // The seed and increment are dropped: SQLite numbers from one past the largest key
                // the table has used, while SQL Server follows IDENTITY(seed, increment).
                return column.Groups[1].Value + " INTEGER PRIMARY KEY AUTOINCREMENT" + rest.Remove(identityMatch.Index, identityMatch.Length);
            }
            foreach (Match constraint in Regex.Matches(rest, @"\bCONSTRAINT\s+" + Name + @"\s+DEFAULT\b", Options))
                defaults.Add(TSqlTranslator.Unquote(constraint.Groups[1].Value));
            string type = TSqlTranslator.Unquote(column.Groups[2].Value);
            // SQLite's NOCASE folds only ASCII letters, so accented letters still compare by case,
            // unlike SQL Server's case-insensitive collations.
            bool isText = Regex.IsMatch(type, @"^(n?(var)?char|n?text|sysname)$", Options);
            string size = column.Groups[3].Value.ToLowerInvariant().Contains("max") ? "" : column.Groups[3].Value;
            // SQLite keeps the declared type and length only as affinity and enforces neither,
            // whereas SQL Server rejects a string that is too long and converts values to the
            // column type.
            return column.Groups[1].Value + " " + type + size + (isText ? " COLLATE NOCASE" : "") + rest;
        }

        /// <summary>
        /// Creates the index and records it, with one key row per column, in sysindexes and
        /// sysindexkeys.
        /// </summary>
        private SqlResult createIndex(SqliteConnection connection, string sql)
        {
            Match match = Regex.Match(sql, @"^CREATE\s+(?:UNIQUE\s+)?INDEX\s+" + Name + @"\s+ON\s+" + Name + @"\s*\((.*)\)\s*$", Options);
            run(connection, sql, null);
            if (match.Success)
                recordIndex(connection, TSqlTranslator.Unquote(match.Groups[1].Value), TSqlTranslator.Unquote(match.Groups[2].Value), columnNames(match.Groups[3].Value));
            return new SqlResult();
        }

        private void recordIndex(SqliteConnection connection, string index, string table, List<string> columns)
        {
            long id = Convert.ToInt64(scalar(connection, "SELECT IFNULL(MAX(id), 0) FROM sysobjects WHERE name=@t AND xtype='U'", parameters("@t", table)));
            // Index ids count from 1 per table in creation order, whereas SQL Server keeps indid 0
            // for a heap and 1 for the clustered index and numbers the others from 2.
            long indexId = Convert.ToInt64(scalar(connection, "SELECT COUNT(*) FROM sysindexes WHERE id=@id", parameters("@id", id))) + 1;
            run(connection, "INSERT INTO sysindexes (id, indid, name) VALUES (@id, @indid, @name)", parameters("@id", id, "@indid", indexId, "@name", index));
            for (int i = 0; i < columns.Count; i++)
                run(connection, "INSERT INTO sysindexkeys (id, indid, colid, keyno) SELECT @id, @indid, cid + 1, @keyno FROM pragma_table_info(@t) WHERE name=@c COLLATE NOCASE",
                    parameters("@id", id, "@indid", indexId, "@keyno", i + 1, "@t", table, "@c", columns[i]));
        }

        /// <summary>
        /// ALTER TABLE t ADD CONSTRAINT name DEFAULT (value) FOR column writes the default into the
        /// column's definition; ADD CONSTRAINT name PRIMARY KEY (columns) becomes a unique index.
        /// </summary>
        private SqlResult addConstraint(SqliteConnection connection, string table, string name, string rest)
        {
            string tableSql = scalar(connection, "SELECT sql FROM sqlite_master WHERE type='table' AND name=@t COLLATE NOCASE", parameters("@t", table)) as string;
            if (tableSql == null)
                throw new TSqlException(4902, "Cannot find the object \"" + table + "\" because it does not exist or you do not have permissions.");
            long id = Convert.ToInt64(scalar(connection, "SELECT IFNULL(MAX(id), 0) FROM sysobjects WHERE name=@t AND xtype='U'", parameters("@t", table)));
            Match match = Regex.Match(rest, @"^DEFAULT\s+(.*)\s+FOR\s+" + Name + @"\s*$", Options);
            if (match.Success)
            {
                addDefault(connection, table, tableSql, name, match.Groups[1].Value.Trim(), TSqlTranslator.Unquote(match.Groups[2].Value));
                recordObject(connection, name, "D", id);
                return new SqlResult();
            }
            match = Regex.Match(rest, @"^PRIMARY\s+KEY\s*\((.*)\)\s*$", Options);
            // Only DEFAULT and PRIMARY KEY can be added this way; foreign key, unique and check
            // constraints, which SQL Server accepts, give error 102.
            if (!match.Success)
                throw new TSqlException(102, "The SQL Server stand-in does not take this constraint: " + rest);
            // The primary key becomes a plain unique index, which lets its columns hold NULL in
            // any number of rows, whereas a SQL Server primary key requires its columns to be NOT
            // NULL.
            run(connection, "CREATE UNIQUE INDEX " + TSqlTranslator.Quote(name) + " ON " + TSqlTranslator.Quote(table) + " (" + match.Groups[1].Value + ")", null);
            recordObject(connection, name, "PK", id);
            return new SqlResult();
        }

        private void addDefault(SqliteConnection connection, string table, string tableSql, string name, string value, string column)
        {
            Match body = Regex.Match(tableSql, @"^(CREATE\s+TABLE\s+[^(]+\()(.*)\)\s*$", Options);
            List<string> definitions = TSqlTranslator.SplitTopLevel(body.Groups[2].Value, ',');
            int index = definitions.FindIndex(d => string.Equals(TSqlTranslator.Unquote(Regex.Match(d.Trim(), "^" + Name).Value), column, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                throw new TSqlException(1752, "Column '" + column + "' in table '" + table + "' is invalid for creating a default constraint.");
            if (Regex.IsMatch(definitions[index], @"\bDEFAULT\b", Options))
                throw new TSqlException(1781, "Column already has a DEFAULT bound to it.");
            definitions[index] = definitions[index].TrimEnd() + " CONSTRAINT " + TSqlTranslator.Quote(name) + " DEFAULT (" + value + ")";
            long version = Convert.ToInt64(scalar(connection, "PRAGMA schema_version", null));
            run(connection, "PRAGMA writable_schema=ON", null);
            run(connection, "UPDATE sqlite_master SET sql=@sql WHERE type='table' AND name=@t COLLATE NOCASE",
                parameters("@sql", body.Groups[1].Value + string.Join(",", definitions.ToArray()) + ")", "@t", table));
            run(connection, "PRAGMA schema_version=" + (version + 1), null);
            run(connection, "PRAGMA writable_schema=OFF", null);
        }

        private long recordObject(SqliteConnection connection, string name, string type, long parent)
        {
            if (Convert.ToInt64(scalar(connection, "SELECT COUNT(*) FROM sysobjects WHERE name=@n", parameters("@n", name))) > 0)
                throw new TSqlException(2714, "There is already an object named '" + name + "' in the database.");
            run(connection, "INSERT INTO sysobjects (name, xtype, parent_obj) VALUES (@n, @x, @p)", parameters("@n", name, "@x", type, "@p", parent));
            return Convert.ToInt64(scalar(connection, "SELECT last_insert_rowid()", null));
        }

        private void createDatabase(string name)
        {
            if (name.Length == 0 || Path.GetFileName(name) != name)
                throw new TSqlException(102, "Incorrect database name '" + name + "'.");
            if (databaseName(name) != null)
                throw new TSqlException(1801, "Database '" + name + "' already exists. Choose a different database name.");
            File.Delete(databasePath(name));
            createSystemTables(connection(name));
            run(connection("master"), "INSERT INTO sysdatabases (name) VALUES (@n)", parameters("@n", name));
        }

        private void createSystemTables(SqliteConnection connection)
        {
            run(connection, "CREATE TABLE sysobjects (id INTEGER PRIMARY KEY AUTOINCREMENT, name nvarchar COLLATE NOCASE, xtype nvarchar COLLATE NOCASE, parent_obj int)", null);
            run(connection, "CREATE TABLE sysindexes (id int, indid int, name nvarchar COLLATE NOCASE)", null);
            run(connection, "CREATE TABLE sysindexkeys (id int, indid int, colid int, keyno int)", null);
            run(connection, "CREATE TABLE sysusers (name nvarchar COLLATE NOCASE)", null);
            run(connection, "CREATE TABLE sysmembers (rolename nvarchar COLLATE NOCASE, membername nvarchar COLLATE NOCASE)", null);
            run(connection, "CREATE VIEW information_schema_tables AS SELECT name AS TABLE_NAME, 'BASE TABLE' AS TABLE_TYPE FROM sysobjects WHERE xtype='U'", null);
        }

        private void addLogin(string login, string password)
        {
            SqliteConnection master = connection("master");
            if (Convert.ToInt64(scalar(master, "SELECT COUNT(*) FROM syslogins WHERE name=@n", parameters("@n", login))) > 0)
                throw new TSqlException(15025, "The server principal '" + login + "' already exists.");
            run(master, "INSERT INTO syslogins (name, password) VALUES (@n, @p)", parameters("@n", login, "@p", password));
        }

        private void addUser(SqliteConnection connection, string login, string name)
        {
            name = name ?? login;
            if (Convert.ToInt64(scalar(this.connection("master"), "SELECT COUNT(*) FROM syslogins WHERE name=@n", parameters("@n", login))) == 0)
                throw new TSqlException(15007, "'" + login + "' is not a valid login or you do not have permission.");
            if (Convert.ToInt64(scalar(connection, "SELECT COUNT(*) FROM sysusers WHERE name=@n", parameters("@n", name))) > 0)
                throw new TSqlException(15023, "User, group, or role '" + name + "' already exists in the current database.");
            run(connection, "INSERT INTO sysusers (name) VALUES (@n)", parameters("@n", name));
        }

        private void addRoleMember(SqliteConnection connection, string role, string member)
        {
            if (Convert.ToInt64(scalar(connection, "SELECT COUNT(*) FROM sysusers WHERE name=@n", parameters("@n", member))) == 0)
                throw new TSqlException(15410, "User or role '" + member + "' does not exist in this database.");
            // The role name is not checked against any list of roles, whereas SQL Server rejects a
            // role that does not exist.
            run(connection, "INSERT INTO sysmembers (rolename, membername) VALUES (@r, @m)", parameters("@r", role, "@m", member));
        }

        /// <summary>
        /// The name as sysdatabases holds it, or null when there is no such database.
        /// </summary>
        private string databaseName(string name)
        {
            return scalar(connection("master"), "SELECT name FROM sysdatabases WHERE name=@n", parameters("@n", name)) as string;
        }

        private string databasePath(string name)
        {
            return Path.Combine(_folder, name.ToLowerInvariant() + ".db");
        }

        /// <summary>
        /// One open SQLite connection per database; every database but master has master attached.
        /// </summary>
        private SqliteConnection connection(string database)
        {
            string key = database.ToLowerInvariant();
            SqliteConnection connection;
            if (!_connections.TryGetValue(key, out connection))
            {
                connection = new SqliteConnection("Data Source=" + databasePath(database));
                connection.Open();
                if (key != "master")
                    run(connection, "ATTACH DATABASE @path AS master", parameters("@path", databasePath("master")));
                _connections[key] = connection;
            }
            return connection;
        }

        private static SqlResult run(SqliteConnection connection, string sql, List<KeyValuePair<string, object>> values)
        {
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                if (values != null)
                    foreach (KeyValuePair<string, object> value in values)
                        command.Parameters.Add(new SqliteParameter(value.Key, value.Value));
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    SqlResult result = new SqlResult();
                    if (reader.FieldCount == 0)
                    {
                        result.Count = reader.RecordsAffected;
                        return result;
                    }
                    result.Columns = new List<string>();
                    result.Types = new List<Type>();
                    result.Rows = new List<object[]>();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        result.Columns.Add(reader.GetName(i));
                        result.Types.Add(reader.GetFieldType(i));
                    }
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        result.Rows.Add(row);
                    }
                    return result;
                }
            }
        }

        private static object scalar(SqliteConnection connection, string sql, List<KeyValuePair<string, object>> values)
        {
            SqlResult result = run(connection, sql, values);
            return result.Rows.Count == 0 ? null : result.Rows[0][0];
        }

        private static List<KeyValuePair<string, object>> parameters(params object[] namesAndValues)
        {
            List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>();
            for (int i = 0; i < namesAndValues.Length; i += 2)
                list.Add(new KeyValuePair<string, object>((string)namesAndValues[i], namesAndValues[i + 1]));
            return list;
        }

        private static string value(List<KeyValuePair<string, object>> values, string name)
        {
            KeyValuePair<string, object> found = values.Find(v => string.Equals(v.Key, name, StringComparison.OrdinalIgnoreCase));
            return found.Value == null || found.Value is DBNull ? null : found.Value.ToString();
        }

        private static List<string> columnNames(string list)
        {
            List<string> names = new List<string>();
            foreach (string part in TSqlTranslator.SplitTopLevel(list, ','))
                names.Add(TSqlTranslator.Unquote(Regex.Replace(part.Trim(), @"\s+(ASC|DESC)$", "", Options)));
            return names;
        }
    }
}
