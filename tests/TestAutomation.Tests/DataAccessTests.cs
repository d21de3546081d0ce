/*
 * Exercises DatabaseAccessLayer and DatabaseMemberCreatorFactory against the database that
 * DatabaseFixture builds and shares with the other "Database" classes. The tests run queries and
 * modifications with and without parameters, and check schema objects. They create a login through
 * stored procedures and then connect with it. They also load business objects from whole tables,
 * build one from a joined row, and remove a project through DatabaseMemberCollection. Parameters
 * are passed as flat ArrayLists of name, value pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using TestAutomation.AccessLayers;
using TestAutomation.BusinessLogic;
using TestAutomation.BusinessLogic.Projects;
using TestAutomation.BusinessLogic.Security;
using Xunit;

namespace TestAutomation.Tests
{
    /// <summary>
    /// Classes in the same xUnit collection share one DatabaseFixture instance and do not run in
    /// parallel with each other.
    /// </summary>
    [Collection("Database")]
    public class DataAccessTests
    {
        private readonly DatabaseFixture _database;

        /// <summary>
        /// xUnit injects the shared collection fixture, which supplies the server name for explicit
        /// connections.
        /// </summary>
        public DataAccessTests(DatabaseFixture database)
        {
            _database = database;
        }

        [Fact]
        public void QueriesModificationsAndExistenceChecksRunOnTheDatabase()
        {
            DatabaseAccessLayer database = new DatabaseAccessLayer();
            database.ExecuteModificationQuery("INSERT INTO job(name) VALUES ('Nightly')");
            int id = database.IdentityValueOfInsert;
            database.ExecuteModificationQuery("INSERT INTO job(name) VALUES (@name)", new ArrayList { "@name", "Week's end" });
            // IdentityValueOfInsert follows the latest insert, so the second row's id is the first
            // row's id plus one.
            Assert.Equal(id + 1, database.IdentityValueOfInsert);
            // The two names come back joined with no separator, "Nightly" then "Week's end", in id
            // order.
            Assert.Equal("NightlyWeek's end", database.GetQueryResultsAsString("select name from job order by id"));
            Assert.Equal("2", database.GetQueryResultsAsString("select count(*) FROM job"));
            // The upper-case name still matches the stored "Week's end". The inserts never set
            // isactive, yet it reads back as true.
            DataTable job = database.GetQueryResultsAsDataTable("SELECT id, isactive FROM job WHERE name=@name", new ArrayList { "@name", "WEEK'S END" });
            Assert.Equal(new object[] { id + 1, true }, job.Rows[0].ItemArray);
            // Assert.Equal compares the cell as an object here, so this passes only if the cell
            // holds the string "2" rather than an integer.
            Assert.Equal("2", database.GetQueryResultsAsDataTable("SELECT COUNT(*) FROM job").Rows[0][0]);
            database.ExecuteModificationQuery("DROP TABLE job");

            Assert.True(database.TableExists("JOB"));
            Assert.False(database.TableExists("nothing"));
            // A primary key is not reported by IndexExists or ConstraintExists; PrimaryKeyExists
            // is the check for one.
            Assert.True(database.IndexExists("IX_requirement_project_fk"));
            Assert.False(database.IndexExists("PK_testuser"));
            Assert.True(database.ConstraintExists("DF_settings_usesexchange"));
            Assert.False(database.ConstraintExists("PK_testuser"));
            Assert.True(database.PrimaryKeyExists("PK_testuser_privilege"));
            Assert.True(database.ServerLoginExists("AutomationUser"));
            Assert.True(database.DatabaseExists("TestAutomation"));
            Assert.False(database.DatabaseExists("Nothing"));
        }

        [Fact]
        public void StoredProceduresRunWithTheirParameters()
        {
            // This connects as sa, because creating a server login and granting a role need it.
            DatabaseAccessLayer sa = new DatabaseAccessLayer(_database.ServerName, "TestAutomation", "sa", DatabaseFixture.SaPassword);
            sa.AddSysLogin(new List<StoredProcedureParameter> { new StoredProcedureParameter("@loginame", "Reporter"), new StoredProcedureParameter("@passwd", "Report1") });
            sa.AddDatabaseLogin("Reporter");
            sa.AddDatabaseRoleForUser("Reporter", "db_datareader");
            // Reading the schema with the new credentials only succeeds if the login, the database
            // user and the reader role all took effect.
            Assert.True(new DatabaseAccessLayer(_database.ServerName, "TestAutomation", "Reporter", "Report1").TableExists("testuser"));
            // An unknown procedure surfaces the server's SqlException with its message unchanged.
            SqlException missing = Assert.Throws<SqlException>(() => sa.ProcessStoredProcedureAsDataTable("sp_nothing", new ArrayList { "@a", "1" }));
            Assert.Equal("Could not find stored procedure 'sp_nothing'.", missing.Errors[0].Message);
            // Throws<Exception> requires exactly Exception, not SqlException, so a parameter name
            // with no value is rejected as a different error.
            Assert.Throws<Exception>(() => sa.ProcessStoredProcedureAsDataTable("sp_nothing", new ArrayList { "@a" }));
        }

        [Fact]
        public void CollectionsStoreAndRemoveMembersAndTheFactoryBuildsEveryTable()
        {
            // The asserts below expect TestData to have stored a test case step named "Open", a
            // run described "First run", and a requirement named after the prefix.
            TestData data = new TestData("Factory");
            new DefectNote(data.Defect) { Description = "Noted" }.Insert();
            DatabaseAccessLayer database = new DatabaseAccessLayer();
            // Each table is read newest first, so element [0] is the row just written. The factory
            // picks the member type from the table name.
            Func<string, List<IDatabaseMember>> load = table => DatabaseMemberCreatorFactory.GetListFromTable(
                database.GetQueryResultsAsDataTable("SELECT * FROM " + table + " ORDER BY id DESC"), table);

            Defect defect = (Defect)load("defect")[0];
            Assert.Equal(data.Project.ID, defect.ParentProject.ID);
            // Both dates are compared through ToString, which drops fractions of a second.
            Assert.Equal(data.Defect.CreateDate.ToString(), defect.CreateDate.ToString());
            Assert.Equal("Noted", ((DefectNote)load("defectnote")[0]).Description);
            Assert.Equal("First run", ((TestCaseRun)load("testcaserun")[0]).Description);
            Assert.Equal("Open", ((TestCaseStep)load("testcasestep")[0]).Name);
            Assert.Equal(data.Project.ID, ((TestCase)load("testcase")[0]).Project.ID);
            Assert.Equal(1, ((Requirement)load("requirement")[0]).SortOrder);
            Assert.Contains(load("privilege"), p => p.Name == "Run Macros");
            Assert.Contains(load("systemvalue"), v => v.Name == "Closed");
            // testuser rows are built as Security objects, and their Name is expected in upper
            // case.
            Assert.Contains(load("testuser").Cast<Security>(), u => u.Username == "admin" && u.Name == "ADMIN ADMIN");

            // INSERT ... SELECT links the defect to every requirement of the project in one
            // statement.
            database.ExecuteModificationQuery("INSERT INTO defect_requirement(defect_fk, requirement_fk) SELECT @defect, id FROM requirement WHERE project_fk=@project",
                                              new ArrayList { "@defect", data.Defect.ID, "@project", data.Project.ID });
            DataTable linked = database.GetQueryResultsAsDataTable("SELECT defect_requirement.requirement_fk, requirement.project_fk, requirement.name, requirement.description " +
                                                                   "FROM defect_requirement JOIN requirement ON requirement.id=defect_requirement.requirement_fk WHERE defect_fk=@defect",
                                                                   new ArrayList { "@defect", data.Defect.ID });
            // Given "defect_requirement", the factory builds a member from the joined requirement
            // columns, so its Name is the requirement's name.
            Assert.Equal("Factory requirement", DatabaseMemberCreatorFactory.GetMemberFromRow(linked.Rows[0], "defect_requirement", null).Name);
            // An empty table name matches no member type and throws.
            Assert.Throws<Exception>(() => DatabaseMemberCreatorFactory.GetMemberFromRow(linked.Rows[0], "", null));

            DatabaseMemberCollection projects = new DatabaseMemberCollection();
            projects.LoadAllActiveRecords("PROJECT");
            projects.Remove((DatabaseMember)projects.ListOfMembers.Single(p => p.ID == data.Project.ID));
            // The reload shows that the removed project is no longer among the active records.
            projects.LoadAllActiveRecords("PROJECT");
            Assert.DoesNotContain(projects.ListOfMembers, p => p.ID == data.Project.ID);
        }
    }
}
