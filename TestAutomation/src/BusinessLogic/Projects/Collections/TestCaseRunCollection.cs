/*
 * Loads the TestCaseRun rows of one TestCase into the inherited member list.
 */
using System.Data;
using TestAutomation.BusinessLogic.Jobs.Macros.Steps;

namespace TestAutomation.BusinessLogic.Projects.Collections
{
    public class TestCaseRunCollection : DatabaseMemberCollection
    {
        private TestCase _parentTestCase;

        /// <summary>
        /// The base constructor runs first and creates the access layer and list; _parentTestCase
        /// must be set before LoadAllActiveRecords because the override reads its ID.
        /// </summary>
        public TestCaseRunCollection(TestCase parentTestCase)
        {
            _parentTestCase = parentTestCase;
            LoadAllActiveRecords("TestCaseRun");
        }

        /// <summary>
        /// Unlike the base version this filters on testcase_fk instead of isactive, so inactive
        /// runs are included, and RawCollection is left unset.
        /// </summary>
        public override void LoadAllActiveRecords(string tableName)
        {
            DataTable queryResults = _databaseAccessLayer.GetQueryResultsAsDataTable(
                "SELECT * FROM " + tableName + " WHERE testcase_fk=" +
                "'" + _parentTestCase.ID + "'");
            IDatabaseMember member;
            foreach (DataRow row in queryResults.Rows)
            {
                member = DatabaseMemberCreatorFactory.GetMemberFromRow(row, tableName, null);
                ListOfMembers.Add(member);
            }
        }
    }
}
