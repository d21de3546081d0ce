using System;
using System.Collections;

namespace TestAutomation.BusinessLogic.Projects
{
    /// <summary>
    /// One run of a test case, from its start to its end. Runs have no active flag, so Remove
    /// deletes the row.
    /// </summary>
    public class TestCaseRun : DatabaseMember
    {
        private TestCase _test;
        private string _description;
        private DateTime _runStartDate;
        private DateTime _runEndDate;

        /// <summary>
        /// A new run (startsNow true) starts and ends now until its end is set; a run loaded from a
        /// row takes its dates from the row.
        /// </summary>
        public TestCaseRun(TestCase testCase, bool startsNow)
            : base("testcaserun")
        {
            _test = testCase;
            _description = string.Empty;
            if (startsNow)
            {
                _runStartDate = DateTime.Now;
                _runEndDate = _runStartDate;
            }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public DateTime RunStartDate
        {
            get { return _runStartDate; }
            set { _runStartDate = value; }
        }

        public DateTime RunEndDate
        {
            get { return _runEndDate; }
            set { _runEndDate = value; }
        }

        public override string OutputString
        {
            get { return _runStartDate + " - " + _runEndDate + "  " + _description; }
        }

        public override void Update()
        {
            _databaseAccessLayer.ExecuteModificationQuery("UPDATE testcaserun SET description=@description, runstartdate=@start, runenddate=@end WHERE id=@id",
                                                          parameters());
        }

        public override void Insert()
        {
            _databaseAccessLayer.ExecuteModificationQuery(
                "INSERT INTO testcaserun(testcase_fk, description, runstartdate, runenddate) VALUES (@testcase, @description, @start, @end)",
                parameters());
            _id = _databaseAccessLayer.IdentityValueOfInsert;
        }

        public override void Remove()
        {
            _databaseAccessLayer.ExecuteModificationQuery("DELETE FROM testcaserun WHERE id=@id", new ArrayList { "@id", _id });
        }

        private ArrayList parameters()
        {
            return new ArrayList { "@testcase", _test.ID, "@description", _description, "@start", _runStartDate.ToString("s"),
                                   "@end", _runEndDate.ToString("s"), "@id", _id };
        }
    }
}
