namespace TestAutomation.BusinessLogic.Projects
{
    /// <summary>
    /// The kind of a test case, stored as testcase.testtype_fk.
    /// </summary>
    public class TestCaseType
    {
        private int _typeID;

        public TestCaseType(TestCase testCase)
        {
        }

        public int TypeID
        {
            get { return _typeID; }
            set { _typeID = value; }
        }
    }
}
