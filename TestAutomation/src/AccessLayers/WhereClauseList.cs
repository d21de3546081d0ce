using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace TestAutomation.AccessLayers
{
    /// <summary>
    ///   Represents a list of where clauses that will be used in a query.  Clauses joined by "AND" will be separated
    ///   inside of this object.
    /// </summary>
    public class WhereClauseList
    {
        #region Variables

        /// <summary>
        /// The clause as given, before it is split.
        /// </summary>
        private string _clause;
        private string _parentTable;
        private List<WhereClause> _listOfClauses;

        #endregion

        #region Constructors

        /// <summary>
        ///   Initialize the constructor with the basic attributes
        /// </summary>
        public WhereClauseList(string clause, string parentTable)
        {
            _parentTable = parentTable;
            _clause = clause;

            buildListOfClauses();
        }

        #endregion

        #region Properties

        /// <summary>
        ///   Get the list of clauses that were simplified from our original full where clause.  This list is intended
        ///   to be used in the construction of a query.
        /// </summary>
        public List<WhereClause> ListOfClauses
        {
            get { return _listOfClauses; }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Fills _listOfClauses from _clause; a null clause leaves the list empty.
        /// </summary>
        private void buildListOfClauses()
        {
            //Turn our one clause into a list of multiple clauses for easier use.
            _listOfClauses = new List<WhereClause>();

            if (_clause == null)
                return;

            //This needs to be broken up into pieces, loop through and create multiple individual WhereClause objects.
            if (!_clause.ToUpper().Contains(" AND "))
            {
                //Nevermind, just use one clause.
                _listOfClauses.Add(new WhereClause(_clause, _parentTable));
            }
            else
            {
                // Splitting on the whole word "AND " in any case keeps the space before it, so each
                // piece except the last ends with a space; the pieces keep their case.
                string[] splitClause = Regex.Split(_clause, @"\bAND ", RegexOptions.IgnoreCase);

                foreach (string whereClause in splitClause)
                {
                    WhereClause newClause = new WhereClause(whereClause, _parentTable);
                    // A piece already in the list is skipped, compared by WhereClause's equality.
                    if (!_listOfClauses.Contains(newClause))
                        _listOfClauses.Add(newClause);
                }
            }
        }

        #endregion
    }
}
