/*
 * Exercises Security user objects against the shared database: logging in, creating and updating
 * users, granting and revoking privileges, and changing which projects a user may view. logIn
 * asserts that a fresh Security object logs in, so a test that logs in again after a change sees
 * the stored state rather than the object it changed. The tests rely on seeded data: an admin user
 * with password admin, an Administrator privilege and a project named First Project.
 */
using System.Linq;
using TestAutomation.BusinessLogic.Projects;
using TestAutomation.BusinessLogic.Projects.Collections;
using TestAutomation.BusinessLogic.Security;
using Xunit;

namespace TestAutomation.Tests
{
    [Collection("Database")]
    public class SecurityTests
    {
        private static Security logIn(string username, string password)
        {
            Security user = new Security();
            // A failed login stops the test here rather than at a later, less clear assertion.
            Assert.True(user.Login(username, password));
            return user;
        }

        [Fact]
        public void SeededAdministratorLogsInAndAWrongPasswordDoesNot()
        {
            Security admin = logIn("admin", "admin");
            Assert.True(admin.HasPrivilege("administrator"));
            // An unknown privilege name yields false rather than an error.
            Assert.False(admin.HasPrivilege("no such privilege"));
            Assert.Contains(admin.ViewableProjects.ListOfProjects, p => p.Name == "First Project");
            // The same object that logged in successfully still reports a wrong password as a
            // failed login.
            Assert.False(admin.Login("admin", "wrong"));
        }

        [Fact]
        public void ACreatedUserIsUpdatedAndGainsAndLosesPrivilegesAndProjects()
        {
            // The apostrophe in the last name must survive storing and reading back.
            Security created = new Security { FirstName = "Jane", LastName = "O'Brien", Username = "jane", Password = "secret", EmailAddress = "jane@localhost" };
            created.Create();
            Security jane = logIn("jane", "secret");
            Assert.Equal(created.ID, jane.ID);
            Assert.Equal("Jane O'Brien", jane.FullName);

            jane.LastName = "Smith";
            jane.Password = "changed";
            jane.Update();
            // After Update the old password no longer logs in.
            Assert.False(new Security().Login("jane", "secret"));
            jane = logIn("jane", "changed");
            Assert.Equal("Smith", jane.LastName);
            // In the user collection, Name joins first and last name, giving "Jane Smith" after
            // the update.
            Assert.Contains(new SecurityCollection().ListOfMembers.Cast<Security>(), u => u.Username == "jane" && u.Name == "Jane Smith");

            // Single fails the test unless exactly one privilege in the list built from a null
            // argument is named Run Macros.
            Privilege runMacros = new PrivilegeCollection(null).ListOfMembers.Cast<Privilege>().Single(p => p.Name == "Run Macros");
            jane.Privileges.Add(runMacros);
            // The name is matched without regard to case, so RUN MACROS finds Run Macros, and the
            // fresh login shows the grant was stored.
            Assert.True(logIn("jane", "changed").HasPrivilege("RUN MACROS"));
            jane.Privileges.Remove(runMacros);
            // The removal must show both in the in-memory collection and after a fresh login.
            Assert.False(jane.Privileges.HasPrivilege("Run Macros"));
            Assert.False(logIn("jane", "changed").HasPrivilege("Run Macros"));

            Project first = new ProjectCollection().ListOfProjects.Single(p => p.Name == "First Project");
            // Projects are compared by ID because the lists hold separate instances of First
            // Project.
            Assert.False(jane.UserCanViewProject(first));
            Assert.Contains(jane.NonViewableProjects.ListOfProjects, p => p.ID == first.ID);
            jane.AddProjectToViewableProjects(first);
            Assert.True(logIn("jane", "changed").UserCanViewProject(first));
            Assert.DoesNotContain(jane.NonViewableProjects.ListOfProjects, p => p.ID == first.ID);
            jane.RemoveProjectFromViewableProjects(first);
            Assert.False(jane.UserCanViewProject(first));
        }

        [Fact]
        public void TheAdministratorNeverLosesAPrivilege()
        {
            Security admin = logIn("admin", "admin");
            // Removing Administrator from admin must change neither the in-memory check nor what a
            // fresh login reads.
            Privilege administrator = admin.Privileges.ListOfMembers.Cast<Privilege>().Single(p => p.Name == "Administrator");
            admin.Privileges.Remove(administrator);
            Assert.True(admin.HasPrivilege("Administrator"));
            Assert.True(logIn("admin", "admin").HasPrivilege("Administrator"));
        }
    }
}
