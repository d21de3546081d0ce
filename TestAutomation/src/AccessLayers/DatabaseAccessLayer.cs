/*
 * Runs SQL Server work for the test tool over one SqlConnection field: stored procedures, ad hoc
 * queries returned as text or DataTables, modifications with an insert identity, database creation
 * and existence checks against system tables. Most operations first close any open connection
 * through handleConnectionState, then open, run a freshly built SqlCommand and close again. Which
 * database a call reaches depends on earlier calls, because connectToMasterDatabase and
 * connectToApplicationDatabase replace the shared connection. Query parameters travel as an
 * ArrayList of alternating names and values that assembleStoredProcedureParameters pairs onto the
 * current command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;

namespace TestAutomation.AccessLayers
{
    public class DatabaseAccessLayer : IAccessLayer
    {
        /// <summary>
        /// Replaced rather than reopened whenever the target database changes; its Database
        /// property is what connectToApplicationDatabase compares to decide whether to rebuild it.
        /// </summary>
        private SqlConnection _sqlConnection;
        private SqlDataReader _sqlQueryReader;
        /// <summary>
        /// Holds the command of the latest call; assembleStoredProcedureParameters adds to whatever
        /// command is stored here, so the command must be created before it runs.
        /// </summary>
        private SqlCommand _sqlCommand;
        /// <summary>
        /// Source for every connection string the class builds, so switching between master and the
        /// application database keeps the same server and credentials.
        /// </summary>
        private DatabaseConnectionParameters _databaseConnectionParameters;
        private int _identityValueOfInsert;
        /// <summary>
        /// Set only while a parameter-taking overload runs and read by the single-argument
        /// overloads; null means the query has no parameters.
        /// </summary>
        private ArrayList _queryParameters;

        /// <summary>
        /// Since no connection exists yet, connectToApplicationDatabase always builds one here from
        /// the new parameters object; nothing is opened until a query runs.
        /// </summary>
        public DatabaseAccessLayer()
        {
            _databaseConnectionParameters = new DatabaseConnectionParameters();
            connectToApplicationDatabase();
        }

        public DatabaseConnectionParameters ConnectionParameters
        {
            get { return _databaseConnectionParameters; }
        }

        /// <summary>
        /// Builds the connection directly and copies the same values into the parameters object,
        /// which later switches to master and back use to rebuild the connection.
        /// </summary>
        public DatabaseAccessLayer(string server, string database, string uid, string pwd)
        {
            _sqlConnection = new SqlConnection("Server=" + server + ";" + "DataBase=" + database + ";" + "uid=" + uid + ";" + "pwd=" + pwd);
            _databaseConnectionParameters = new DatabaseConnectionParameters();
            _databaseConnectionParameters.Server = server;
            _databaseConnectionParameters.Database = database;
            _databaseConnectionParameters.User = uid;
            _databaseConnectionParameters.Password = pwd;
        }

        /// <summary>
        /// Keeps the current connection if it already names the configured database, otherwise
        /// replaces it; after connectToMasterDatabase its Database is master, so a new application
        /// connection is built unless the configured database is itself master.
        /// </summary>
        private void connectToApplicationDatabase()
        {
            if (_sqlConnection != null)
                if (_sqlConnection.Database == _databaseConnectionParameters.Database)
                    return;

            _sqlConnection = new SqlConnection("Server=" +
                                               _databaseConnectionParameters.Server +
                                               ";" +
                                               "DataBase=" +
                                               _databaseConnectionParameters.Database +
                                               ";" +
                                               "uid=" +
                                               _databaseConnectionParameters.User +
                                               ";" +
                                               "pwd=" +
                                               _databaseConnectionParameters.Password);
        }

        /// <summary>
        /// Always replaces the connection with one to master on the same server with the same
        /// credentials.
        /// </summary>
        private void connectToMasterDatabase()
        {
            _sqlConnection = new SqlConnection("Server=" +
                                               _databaseConnectionParameters.Server +
                                               ";" +
                                               "DataBase=master" +
                                               ";" +
                                               "uid=" +
                                               _databaseConnectionParameters.User +
                                               ";" +
                                               "pwd=" +
                                               _databaseConnectionParameters.Password);
        }


        /// <summary>
        /// Closes any open connection first because SqlConnection.Open throws
        /// InvalidOperationException on one that is already open. Each parameter goes through
        /// AddWithValue with its string value. If ExecuteNonQuery throws, the connection stays open
        /// until a later handleConnectionState closes it.
        /// </summary>
        public void ExecuteModificationStoredProcedure(string procedureName,
                                                       List<StoredProcedureParameter> parameterList)
        {
            handleConnectionState();
            _sqlConnection.Open();
            _sqlCommand = new SqlCommand(procedureName, _sqlConnection);
            _sqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
            foreach (StoredProcedureParameter sp in parameterList)
            {
                _sqlCommand.Parameters.AddWithValue(sp.ParameterName, sp.ParameterValue);
            }
            _sqlCommand.ExecuteNonQuery();
            _sqlConnection.Close();
        }

        /// <summary>
        /// Runs sp_addlogin through a master connection, then switches back so the next call
        /// targets the application database; if the procedure throws, the connection is left built
        /// for master.
        /// </summary>
        public void AddSysLogin(List<StoredProcedureParameter> userAttributes)
        {
            connectToMasterDatabase();
            ExecuteModificationStoredProcedure("sp_addlogin", userAttributes);
            connectToApplicationDatabase();
        }

        public void AddDatabaseLogin(string sysLoginName)
        {
            connectToApplicationDatabase();
            List<StoredProcedureParameter> parameters = new List<StoredProcedureParameter>();
            StoredProcedureParameter parameter;
            parameter = new StoredProcedureParameter("@loginame", sysLoginName);
            parameters.Add(parameter);
            ExecuteModificationStoredProcedure("sp_adduser", parameters);
        }

        public void AddDatabaseRoleForUser(string sysLoginName, string privilege)
        {
            connectToApplicationDatabase();
            List<StoredProcedureParameter> parameters = new List<StoredProcedureParameter>();
            StoredProcedureParameter parameter;
            parameter = new StoredProcedureParameter("@membername", sysLoginName);
            parameters.Add(parameter);
            parameter = new StoredProcedureParameter("@rolename", privilege);
            parameters.Add(parameter);
            ExecuteModificationStoredProcedure("sp_addrolemember", parameters);
        }


        public DataTable ProcessStoredProcedureAsDataTable(string procedureName, ArrayList parameters)
        {
            DataTable result = new DataTable();
            if (arrayListCountIsEven(parameters))
            {
                handleConnectionState();
                _sqlConnection.Open();
                _sqlCommand = new SqlCommand(procedureName, _sqlConnection);
                _sqlCommand.CommandType = System.Data.CommandType.StoredProcedure;

                // Must follow the creation of _sqlCommand, since parameters are attached to
                // whatever command is stored.
                assembleStoredProcedureParameters(parameters);

                _sqlQueryReader = _sqlCommand.ExecuteReader();
                result.Load(_sqlQueryReader);
                _sqlConnection.Close();
                _sqlCommand = null;
                return result;
            }
            else
            {
                throw new Exception("Error processing stored procedure.  Invalid parameter list");
            }
        }

        /// <summary>
        /// Flattens results to text: a query containing SELECT COUNT(*) FROM in any case goes
        /// through ExecuteScalarQuery and yields the count as digits; any other query concatenates
        /// the first column of every row with no separator, so rows "a" and "b" give "ab". The
        /// column count is computed first, so a query without FROM throws
        /// ArgumentOutOfRangeException before the database is touched.
        /// </summary>
        public string GetQueryResultsAsString(object query)
        {
            int columnCount = getColumnCountOfQuery((string) query);

            string returnvalue = "";

            string testForSelectCount = "SELECT COUNT(*) FROM";

            try
            {
                // Closes a connection left open by an earlier call so the Open inside the helpers
                // succeeds.
                handleConnectionState();
                if (!((string) query).ToUpper().Contains(testForSelectCount))
                {
                    returnvalue = executeNonScalarQuery((string) query, columnCount);
                }
                else
                {
                    returnvalue = ExecuteScalarQuery((string) query);
                }
                // executeNonScalarQuery returns with the connection still open; this closes it
                // before the text is returned.
                handleConnectionState();
                return returnvalue;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Runs the query with its values passed as parameters, given as in
        /// assembleStoredProcedureParameters: names at even positions, values at odd ones.
        /// </summary>
        public DataTable GetQueryResultsAsDataTable(object query, ArrayList parameters)
        {
            // The single-argument overload reads _queryParameters; finally resets it, even on
            // failure, so a later call without parameters does not pick these up.
            _queryParameters = parameters;
            try
            {
                return GetQueryResultsAsDataTable(query);
            }
            finally
            {
                _queryParameters = null;
            }
        }

        /// <summary>
        /// Unlike GetQueryResultsAsString the COUNT test here is case-sensitive, so only an
        /// upper-case SELECT COUNT(*) FROM takes the scalar path, which returns one unnamed column
        /// and one row holding the value. Parameters come from _queryParameters when the
        /// two-argument overload has set it.
        /// </summary>
        public DataTable GetQueryResultsAsDataTable(object query)
        {
            int columnCount = getColumnCountOfQuery((string) query);
            DataTable returnTable = new DataTable();

            string testForSelectCount = "SELECT COUNT(*) FROM";
            handleConnectionState();
            try
            {
                _sqlConnection.Open();
                if (!((string) query).Contains(testForSelectCount))
                {
                    _sqlCommand = new SqlCommand((string) query, _sqlConnection);
                    assembleStoredProcedureParameters(_queryParameters);
                    SqlDataReader reader = _sqlCommand.ExecuteReader();
                    returnTable.Load(reader);
                }
                else
                {
                    _sqlCommand = new SqlCommand((string) query, _sqlConnection);
                    assembleStoredProcedureParameters(_queryParameters);
                    if (returnTable.Columns.Count == 0)
                        returnTable.Columns.Add();
                    returnTable.Rows.Add(_sqlCommand.ExecuteScalar());
                }
                // Closes the connection after the table is filled; if the query throws, it stays
                // open until the next handleConnectionState.
                handleConnectionState();
                return returnTable;
            }
            catch (SqlException exc)
            {
                throw exc;
            }
        }


        private void assembleStoredProcedureParameters(ArrayList parameters)
        {
            //Clear out the previous parameters
            if (_sqlCommand.Parameters != null)
            {
                if (_sqlCommand.Parameters.Count > 0)
                    _sqlCommand.Parameters.Clear();
            }
            if (parameters != null)
            {
                int i = 0;
                string paramName = "";
                string paramValue = "";
                foreach (object param in parameters)
                {
                    if (i == 0)
                        paramName = param.ToString();
                    else
                        paramValue = param.ToString();

                    i++;
                    // After a value, i returns to 0 so the next item is read as a name.
                    if (i > 1)
                    {
                        i = 0;
                        _sqlCommand.Parameters.Add(new SqlParameter(paramName, paramValue));
                    }
                }
            }
        }

        /// <summary>
        /// Closes the connection unless it is already Closed, so a following Open does not throw; a
        /// failed Close is retried once, and a second failure becomes a generic Exception.
        /// </summary>
        private void handleConnectionState()
        {
            if (_sqlConnection.State != ConnectionState.Closed)
            {
                try
                {
                    _sqlConnection.Close();
                }
                catch
                {
                    try
                    {
                        _sqlConnection.Close();
                    }
                    catch
                    {
                        throw new Exception("Error closing database connection");
                    }
                }
            }
        }

        /// <summary>
        /// Treats null and an empty list as even so calls without parameters pass; a list of 2
        /// items passes, one of 3 fails.
        /// </summary>
        private bool arrayListCountIsEven(ArrayList list)
        {
            if (list == null)
            {
                return true;
            }
            else if (list.Count == 0)
            {
                return true;
            }
            else if ((list.Count%2) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Counts one column plus each comma before the first "FROM" in any case. For example
        /// "SELECT a, b, c FROM t" gives 3. Commas inside function calls are counted too. Any query
        /// other than SELECT GETDATE() must contain "FROM", or Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private int getColumnCountOfQuery(string query)
        {
            int returnValue = 1;
            if (query.ToUpper() == "SELECT GETDATE()")
                return 1;
            // IndexOf also matches FROM inside a longer word, so "SELECT fromdate, x FROM t" stops
            // at "fromdate" and returns 1.
            int fromPosition = query.ToUpper().IndexOf("FROM");
            string subMatch = query.Substring(0, fromPosition);
            foreach (char t in subMatch)
            {
                if (t == ',')
                {
                    returnValue ++;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Opens without closing first, so the caller must have closed the connection. Only the
        /// first column of each row is read, and the connection is left open for
        /// GetQueryResultsAsString to close.
        /// </summary>
        private string executeNonScalarQuery(string query, int columnCount)
        {
            string returnValue = String.Empty;
            try
            {
                _sqlConnection.Open();
                _sqlCommand = new SqlCommand(query, _sqlConnection);
                SqlDataReader reader = _sqlCommand.ExecuteReader();

                while (reader.Read())
                {
                    returnValue += assembleReaderObjectIntoString(reader[0]);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return returnValue;
        }

        /// <summary>
        /// Opens without closing first, so an already open connection makes Open throw;
        /// GetQueryResultsAsString closes it beforehand. Convert.ToInt32 turns a null result (no
        /// rows) into 0 and throws InvalidCastException on a DBNull value.
        /// </summary>
        public string ExecuteScalarQuery(string query)
        {
            string returnValue = String.Empty;
            try
            {
                _sqlConnection.Open();
                _sqlCommand = new SqlCommand(query, _sqlConnection);
                returnValue = Convert.ToInt32(_sqlCommand.ExecuteScalar()).ToString();
                _sqlConnection.Close();
                return returnValue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Formats with the current culture; any type not listed, including DBNull, bool and Guid,
        /// becomes an empty string.
        /// </summary>
        private string assembleReaderObjectIntoString(object readerColumn)
        {
            if (readerColumn is DateTime)
            {
                return ((DateTime) readerColumn).ToString();
            }
            else if (readerColumn is string)
            {
                return (string) readerColumn;
            }
            else if (readerColumn is int)
            {
                return ((int) readerColumn).ToString();
            }
            else if (readerColumn is short)
            {
                return ((short) readerColumn).ToString();
            }
            else if (readerColumn is long)
            {
                return ((long) readerColumn).ToString();
            }
            else if (readerColumn is float)
            {
                return ((float) readerColumn).ToString();
            }
            else if (readerColumn is double)
            {
                return ((double) readerColumn).ToString();
            }
            else if (readerColumn is decimal)
            {
                return ((Decimal) readerColumn).ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Set by ExecuteModificationQuery after each INSERT and kept until the next one.
        /// </summary>
        public int IdentityValueOfInsert
        {
            get { return _identityValueOfInsert; }
            set { _identityValueOfInsert = value; }
        }

        /// <summary>
        /// Closes the old connection before connectToMasterDatabase replaces it, then creates the
        /// database under a bracket-quoted name. Afterwards the connection is still built for
        /// master; ExecuteModificationQuery issues its own USE of the configured database, and
        /// methods calling connectToApplicationDatabase rebuild it.
        /// </summary>
        public void CreateDatabase(string databaseName)
        {
            handleConnectionState();
            try
            {
                connectToMasterDatabase();
                _sqlConnection.Open();
                _sqlCommand = new SqlCommand("USE master", _sqlConnection);
                _sqlCommand.ExecuteNonQuery();
                _sqlCommand = new SqlCommand("CREATE DATABASE " + quoteIdentifier(databaseName), _sqlConnection);
                _sqlCommand.ExecuteNonQuery();
                _sqlCommand = new SqlCommand("USE " + quoteIdentifier(databaseName), _sqlConnection);
                _sqlCommand.ExecuteNonQuery();
                _sqlConnection.Close();
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Runs the modification with its values passed as parameters, given as in
        /// assembleStoredProcedureParameters.
        /// </summary>
        public void ExecuteModificationQuery(object query, ArrayList parameters)
        {
            // Same pattern as the query overload: the parameters live in _queryParameters only for
            // this call.
            _queryParameters = parameters;
            try
            {
                ExecuteModificationQuery(query);
            }
            finally
            {
                _queryParameters = null;
            }
        }

        /// <summary>
        /// Runs only statements it recognises: UPDATE, INSERT or DELETE at the very start in any
        /// case, or ALTER, "CREATE " or "USE " anywhere; anything else returns without touching the
        /// database. For example "  DELETE FROM t" with leading spaces matches none of these and is
        /// skipped.
        /// </summary>
        public void ExecuteModificationQuery(object query)
        {
            string theQuery = (string) query;
            // Tabs and line breaks are removed only for the ALTER test; the other tests and the
            // executed text use the query as given.
            theQuery = theQuery.Replace("\t", "");
            theQuery = theQuery.Replace("\r", "");
            theQuery = theQuery.Replace("\n", "");

            if (((string) query).ToUpper().StartsWith("UPDATE") ||
                theQuery.ToUpper().Contains("ALTER") ||
                ((string) query).ToUpper().StartsWith("INSERT") ||
                ((string) query).ToUpper().StartsWith("DELETE") ||
                ((string) query).ToUpper().Contains("CREATE ") ||
                ((string) query).ToUpper().Contains("USE "))
            {
                handleConnectionState();
                try
                {
                    _sqlConnection.Open();
                    // Switches the session to the configured database first, so the statement runs
                    // there even when the connection was built for master.
                    _sqlCommand = new SqlCommand( "USE " + _databaseConnectionParameters.Database, 
                                                  _sqlConnection);
                    _sqlCommand.ExecuteNonQuery();
                    if (((string)query).ToUpper().StartsWith("INSERT"))
                    {
                        // @@identity gives the last identity value generated in the session; if
                        // none was generated it is NULL, its text is empty and int.Parse throws
                        // FormatException, and a value above Int32.MaxValue throws
                        // OverflowException.
                        query = ((string)query) + "; SELECT @@identity";
                        _sqlCommand = new SqlCommand((string)query, _sqlConnection);
                        assembleStoredProcedureParameters(_queryParameters);
                        IdentityValueOfInsert = int.Parse(_sqlCommand.ExecuteScalar().ToString());
                        _sqlConnection.Close();
                        return;
                    }
                    else
                    {
                        _sqlCommand = new SqlCommand((string)query, _sqlConnection);
                        assembleStoredProcedureParameters(_queryParameters);
                        _sqlCommand.ExecuteNonQuery();
                        _sqlConnection.Close();
                    }
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
        }

        /// <summary>
        /// Queries master for the name. On true the connection goes back to the application
        /// database; on false it stays built for master, so following checks such as TableExists
        /// query master until something reconnects.
        /// </summary>
        public bool DatabaseExists(string databaseName)
        {
            connectToMasterDatabase();
            if (int.Parse(GetQueryResultsAsString("SELECT COUNT(*) FROM master..sysdatabases WHERE name='"
                                                  + escapeLiteral(databaseName) + "'")) > 0)
            {
                connectToApplicationDatabase();
                return true;
            }
            else
            {
                connectToMasterDatabase();
                return false;
            }
}

        /// <summary>
        /// Searches the current connection's database, joining indexes to user tables (xtype 'U')
        /// and their key columns while leaving out auto-created statistics named _WA_Sys_ and the
        /// dtproperties table; each key column adds a row, so any count above 0 means found.
        /// </summary>
        public bool IndexExists(string indexName)
        {
            return int.Parse(GetQueryResultsAsString("SELECT COUNT(*) FROM sysindexes i inner join "
                + "sysobjects o on i.id=o.id inner join sysindexkeys k on k.id=o.id and k.indid=i.indid "
                + "where o.xtype='U' and i.[name] not like '_WA_Sys_%' and o.[name]<>'dtproperties' "
                + "AND i.name='" + escapeLiteral(indexName) + "'")) > 0;	
        }

        /// <summary>
        /// xtype 'D' in sysobjects marks default constraints, so constraints of other kinds are not
        /// found.
        /// </summary>
        public bool ConstraintExists(string constraintName)
        {
            return int.Parse(GetQueryResultsAsString("SELECT COUNT(*) FROM sysobjects WHERE xtype='D' "
                + "AND name='" + escapeLiteral(constraintName) + "'")) > 0;
        }

        /// <summary>
        /// Looks in the current connection's database for an object of type 'PK' with this name.
        /// </summary>
        public bool PrimaryKeyExists(string keyName)
        {
            return int.Parse(GetQueryResultsAsString("SELECT COUNT(*) FROM sysobjects WHERE xtype='PK' "
                + "AND name='" + escapeLiteral(keyName) + "'")) > 0;
        }

        /// <summary>
        /// The master.. prefix makes the lookup independent of the database the connection points
        /// at.
        /// </summary>
        public bool ServerLoginExists(string loginName)
        {
            return int.Parse(GetQueryResultsAsString("SELECT COUNT(*) FROM master..syslogins WHERE name='" 
                + escapeLiteral(loginName) + "'")) > 0;	
        }

        /// <summary>
        /// Matches base tables of any schema in the current connection's database; views are not
        /// counted.
        /// </summary>
        public bool TableExists(string tableName)
        {
            return int.Parse(GetQueryResultsAsString("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES " +
                                                     "WHERE TABLE_TYPE='BASE TABLE' " +
                                                     " AND TABLE_NAME='" + escapeLiteral(tableName) + "'")) > 0;
        }

        /// <summary>
        /// Doubles single quotes so the value fits inside a '...' literal, e.g. O'Brien becomes
        /// O''Brien; null stays null.
        /// </summary>
        private static string escapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Wraps the name in brackets and doubles any closing bracket, e.g. my]db becomes [my]]db];
        /// null stays null.
        /// </summary>
        private static string quoteIdentifier(string value)
        {
            return value == null ? null : "[" + value.Replace("]", "]]") + "]";
        }
    }
}
