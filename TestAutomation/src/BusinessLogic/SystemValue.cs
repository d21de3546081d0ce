namespace TestAutomation.BusinessLogic
{
    /// <summary>
    /// A value from the systemvalue table, such as a defect's priority, severity or status.
    /// </summary>
    public class SystemValue : DatabaseMember
    {
        public SystemValue() : base("systemvalue")
        {
        }

        /// <summary>
        /// Carries the ID only; the name is not read.
        /// </summary>
        public SystemValue(int id) : base("systemvalue")
        {
            _id = id;
        }
    }
}
