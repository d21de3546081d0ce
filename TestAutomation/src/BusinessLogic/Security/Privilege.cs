namespace TestAutomation.BusinessLogic.Security
{
    /// <summary>
    /// A right that users are granted through testuser_privilege.
    /// </summary>
    public class Privilege : DatabaseMember
    {
        public Privilege() : base("privilege")
        {
        }
    }
}
