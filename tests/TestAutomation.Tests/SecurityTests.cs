using TestAutomation.BusinessLogic.Security;
using Xunit;

namespace TestAutomation.Tests
{
    [Collection("Database")]
    public class SecurityTests
    {
        [Fact]
        public void SeededAdministratorLogsInAndAWrongPasswordDoesNot()
        {
            Security admin = new Security();
            Assert.True(admin.Login("admin", "admin"));
            Assert.True(admin.HasPrivilege("administrator"));
            Assert.Contains(admin.ViewableProjects.ListOfProjects, p => p.Name == "First Project");
            Assert.False(new Security().Login("admin", "wrong"));
        }
    }
}
