namespace TestAutomation.BusinessLogic.Jobs
{
    /// <summary>
    /// A job: the macros it runs are linked to it through job_macro.
    /// </summary>
    public class LinqJob
    {
        private int _id;

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
