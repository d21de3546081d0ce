namespace TestAutomation.BusinessLogic.Security
{
    /// <summary>
    /// The active users, each built as a Security object from its testuser row.
    /// </summary>
    public class SecurityCollection : DatabaseMemberCollection
    {
        public SecurityCollection()
        {
            LoadAllActiveRecords("TESTUSER");
        }
    }
}
