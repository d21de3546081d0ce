/*
 * Keeps one row of the testcasestep table for a step of a test case. Insert writes the row with
 * its test case's ID as testcase_fk, plus the name, step description and active flag, and takes
 * the new identity value as the step's ID. Update then rewrites only the name and step description
 * of the row with that ID, so it needs Insert or a loaded ID first.
 */
using System.Collections;

namespace TestAutomation.BusinessLogic.Projects
{
    /// <summary>
    /// One step of a test case: a name and a description of what to do.
    /// </summary>
    public class TestCaseStep : DatabaseMember
    {
        private TestCase _test;
        private string _stepDescription;

        public TestCaseStep(TestCase testCase)
            : base("testcasestep")
        {
            _test = testCase;
            // Starts empty rather than null, so a step saved before its description is set sends
            // empty text.
            _stepDescription = string.Empty;
        }

        public string StepDescription
        {
            get { return _stepDescription; }
            set { _stepDescription = value; }
        }

        public TestCase Test
        {
            get { return _test; }
            set { _test = value; }
        }

        /// <summary>
        /// Stores the name and the description.
        /// </summary>
        public override void Update()
        {
            _databaseAccessLayer.ExecuteModificationQuery("UPDATE testcasestep SET name=@name, stepdescription=@description WHERE id=@id",
                                                          new ArrayList { "@name", _name, "@description", _stepDescription, "@id", _id });
        }

        public override void Insert()
        {
            // The parameter list alternates each placeholder name with its value, matching the @
            // names in the query text.
            _databaseAccessLayer.ExecuteModificationQuery(
                "INSERT INTO testcasestep(testcase_fk, name, stepdescription, isactive) VALUES (@testcase, @name, @description, @isactive)",
                new ArrayList { "@testcase", _test.ID, "@name", _name, "@description", _stepDescription, "@isactive", IsActiveString });
            _id = _databaseAccessLayer.IdentityValueOfInsert;
        }
    }
}
