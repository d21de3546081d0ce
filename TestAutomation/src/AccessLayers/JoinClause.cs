/*
 * Parses one join text of the form "JOIN table ON a.col = b.col" into the joined table and its
 * column and the other table and its column. Parsing runs once in the constructor on the
 * upper-cased text, so every value comes back in upper case.
 */
using System.Text.RegularExpressions;

namespace TestAutomation.AccessLayers
{
    public class JoinClause
    {
        private string _joinStatement;
        private string _newTable;
        private string _existingTable;
        private string _newTableColumn;
        private string _existingTableColumn;
        /// <summary>
        /// False only when the text starts with SELECT; then the table and column fields stay null
        /// and their getters throw NullReferenceException on Trim.
        /// </summary>
        private bool _validJoinStatement;

        public JoinClause(string joinStatement)
        {
            _joinStatement = joinStatement;
            extractComponentsOfJoinClause();
        }

        public bool ValidJoinStatement
        {
            get { return _validJoinStatement; }
        }

        public string NewTable
        {
            get { return _newTable.Trim(); }
        }

        public string NewTableColumn
        {
            get { return _newTableColumn.Trim(); }
        }

        public string ExistingTable
        {
            get { return _existingTable.Trim(); }
        }

        public string ExistingTableColumn
        {
            get { return _existingTableColumn.Trim(); }
        }

        private void extractComponentsOfJoinClause()
        {
            if (_joinStatement.ToUpper().Trim().StartsWith("SELECT"))
            {
                _validJoinStatement = false;
            }
            else
            {
                _validJoinStatement = true;
                // For "join Orders on Orders.CustId = Customers.Id" this gives "JOIN ORDERS" and
                // "ORDERS.CUSTID = CUSTOMERS.ID"; text without " ON " yields one element and
                // splitResult[1] throws IndexOutOfRangeException.
                string[] splitResult = Regex.Split(_joinStatement.ToUpper(), " ON ");
                // Removes every "JOIN ", so only a plain JOIN prefix leaves the bare table name,
                // here ORDERS.
                _newTable = splitResult[0].Replace("JOIN ", "").Trim();
                string[] tableResult = Regex.Split(splitResult[1], "=");
                foreach (string columnReference in tableResult)
                {
                    // Spaces around the equals sign are dropped before the table is compared.
                    string[] tableAndColumn = columnReference.Trim().Split('.');
                    // The side naming the new table gives NewTableColumn (CUSTID) and the other
                    // gives ExistingTable and ExistingTableColumn (CUSTOMERS, ID); a reference
                    // without a dot throws at index 1.
                    if (tableAndColumn[0].ToUpper() == _newTable.ToUpper())
                    {
                        _newTableColumn = tableAndColumn[1].ToUpper();
                    }
                    else
                    {
                        _existingTable = tableAndColumn[0].ToUpper();
                        _existingTableColumn = tableAndColumn[1].ToUpper();
                    }
                }
            }
        }
    }
}
