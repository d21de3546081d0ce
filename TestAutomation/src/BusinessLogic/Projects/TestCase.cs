/*
 * Stores a test case with its project and test type. The constructor creates a TestCaseType tied
 * to this test case, and Insert writes that type's TypeID. Project must be set before Insert,
 * which reads its ID. Steps runs its query again each time it is read.
 */
using System.Collections;

namespace TestAutomation.BusinessLogic.Projects
{
    /// <summary>
    /// A test case of a project; its steps are loaded anew on each read.
    /// </summary>
    public class TestCase : DatabaseMember
    {
        private Project _project;
        private TestCaseType _testType;

        public TestCase()
            : base("testcase")
        {
            // Gets this test case, so the type refers back to the test case that owns it.
            _testType = new TestCaseType(this);
        }

        public Project Project
        {
            get { return _project; }
            set { _project = value; }
        }

        public TestCaseType TestType
        {
            get { return _testType; }
            set { _testType = value; }
        }

        /// <summary>
        /// The test case's active steps.
        /// </summary>
        public DatabaseMemberCollection Steps
        {
            get
            {
                // Each read builds a new collection from a fresh query, so nothing is cached and
                // the ID must already be set. With ID 0 the query loads steps whose testcase_fk is
                // 0.
                return loadMembers("SELECT * FROM testcasestep WHERE testcase_fk=@testcase AND isactive=1 ORDER BY id",
                                   new ArrayList { "@testcase", _id }, "TESTCASESTEP");
            }
        }

        /// <summary>
        /// Overridden because the base insert writes only name and isactive, not the project and
        /// test type.
        /// </summary>
        public override void Insert()
        {
            _databaseAccessLayer.ExecuteModificationQuery(
                "INSERT INTO testcase(project_fk, name, testtype_fk, isactive) VALUES (@project, @name, @testtype, @isactive)",
                new ArrayList { "@project", _project.ID, "@name", _name, "@testtype", _testType.TypeID, "@isactive", IsActiveString });
            _id = _databaseAccessLayer.IdentityValueOfInsert;
        }
    }
}
