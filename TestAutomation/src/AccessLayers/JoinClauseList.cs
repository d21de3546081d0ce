/*
 * Turns each string of the given array into a JoinClause, in order, once at construction; SELECT
 * strings are kept as clauses with ValidJoinStatement false, and a null array throws
 * NullReferenceException.
 */
using System.Collections.Generic;

namespace TestAutomation.AccessLayers
{
    public class JoinClauseList
    {
        private List<JoinClause> _listOfJoinClauses;
        private string[] _passedList;

        public JoinClauseList(string[] list)
        {
            _passedList = list;
            setupJoinClauseList();
        }

        public List<JoinClause> ListOfJoinClauses
        {
            get { return _listOfJoinClauses; }
        }

        private void setupJoinClauseList()
        {
            _listOfJoinClauses = new List<JoinClause>();
            foreach (string listString in _passedList)
            {
                _listOfJoinClauses.Add(new JoinClause(listString));
            }
        }
    }
}
