namespace TestAutomation.AccessLayers
{
    /// <summary>
    /// One condition of a where clause and the table it belongs to. Two clauses are equal when
    /// their text and table are equal.
    /// </summary>
    public class WhereClause
    {
        private string _clause;
        private string _parentTable;

        public WhereClause(string clause, string parentTable)
        {
            _clause = clause;
            _parentTable = parentTable;
        }

        public string Clause
        {
            get { return _clause; }
        }

        public string ParentTable
        {
            get { return _parentTable; }
        }

        public override bool Equals(object obj)
        {
            WhereClause other = obj as WhereClause;
            return other != null && other._clause == _clause && other._parentTable == _parentTable;
        }

        public override int GetHashCode()
        {
            return (_clause ?? "").GetHashCode() ^ (_parentTable ?? "").GetHashCode();
        }
    }
}
