/*
 * Keeps an in-memory list of members alongside the database: Add and Remove change the list and
 * then call the member's Insert or Remove, and LoadAllActiveRecords fills it from a table's rows
 * with isactive=1 through DatabaseMemberCreatorFactory. Each collection builds its own
 * DatabaseAccessLayer with default connection settings.
 */
using System.Collections.Generic;
using System.Data;
using TestAutomation.AccessLayers;

namespace TestAutomation.BusinessLogic
{
    public class DatabaseMemberCollection
    {
        protected List<IDatabaseMember> _listOfMembers;
        protected DatabaseAccessLayer _databaseAccessLayer;
        protected DataTable _rawCollection;

        public DatabaseMemberCollection()
        {
            _databaseAccessLayer = new DatabaseAccessLayer();
            _listOfMembers = new List<IDatabaseMember>();
        }

        public DataTable RawCollection
        {
            get { return _rawCollection; }
        }

        /// <summary>
        /// The member is listed before Insert runs, so if Insert throws it stays in the list.
        /// </summary>
        public void Add(DatabaseMember member)
        {
            _listOfMembers.Add(member);
            member.Insert();
        }

        public void Remove(DatabaseMember member)
        {
            _listOfMembers.Remove(member);
            member.Remove();
        }

        public List<IDatabaseMember> ListOfMembers
        {
            get { return _listOfMembers; }
            set { _listOfMembers = value; }
        }

        /// <summary>
        /// Appends to the existing list without clearing it, so a second call adds the members
        /// again; tableName goes into the SQL text unquoted, and the raw DataTable is kept for
        /// RawCollection.
        /// </summary>
        public virtual void LoadAllActiveRecords(string tableName)
        {
            DataTable queryResults = _databaseAccessLayer.GetQueryResultsAsDataTable(
                "SELECT * FROM " + tableName + " WHERE isactive=1");
            _rawCollection = queryResults;
            IDatabaseMember member;
            foreach (DataRow row in queryResults.Rows)
            {
                member = DatabaseMemberCreatorFactory.GetMemberFromRow(row, tableName, null);
                ListOfMembers.Add(member);
            }
        }
    }
}
