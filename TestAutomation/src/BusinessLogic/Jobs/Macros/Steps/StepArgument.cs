namespace TestAutomation.BusinessLogic.Jobs.Macros.Steps
{
    /// <summary>
    /// One argument of a step; several values in one argument are separated by ';'.
    /// </summary>
    public class StepArgument
    {
        private int _id;
        private string _argumentString;
        private int _order;

        public StepArgument()
        {
            _argumentString = string.Empty;
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string ArgumentString
        {
            get { return _argumentString; }
            set { _argumentString = value; }
        }

        public int Order
        {
            get { return _order; }
            set { _order = value; }
        }
    }
}
