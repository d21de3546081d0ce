/*
 * Holds the active defects of one project, loaded when constructed: LoadAllActiveRecords clears
 * the members, queries rows whose project_fk equals the project's ID and isactive is 1, keeps the
 * raw result, and converts each row through DatabaseMemberCreatorFactory. TimeSinceInstantiation
 * measures time since construction.
 */
using System;
using System.Data;

namespace TestAutomation.BusinessLogic.Projects.Collections
{
    public class DefectCollection : DatabaseMemberCollection
    {
        private Project _project;
        private DateTime _timeInstantiated;

        public DefectCollection(Project parentProject)
        {
            _timeInstantiated = DateTime.Now;

            // The project must be set before loading, because the query reads _project.ID.
            _project = parentProject;
            LoadAllActiveRecords("DEFECT");
        }

        public override void LoadAllActiveRecords(string tableName)
        {
            ListOfMembers.Clear();
            var results = _databaseAccessLayer.GetQueryResultsAsDataTable("SELECT * FROM " + tableName +
                                                                          " WHERE project_fk='" + _project.ID +
                                                                          "' AND isactive=1");
            _rawCollection = results;

            foreach (DataRow row in results.Rows)
            {
                IDatabaseMember newMember = DatabaseMemberCreatorFactory.GetMemberFromRow(row, tableName, null);
                ListOfMembers.Add(newMember);
            }
        }

        public TimeSpan TimeSinceInstantiation
        {
            get { return DateTime.Now - _timeInstantiated; }
        }
    }
}
