using System.Collections;

namespace TestAutomation.BusinessLogic.Projects
{
    /// <summary>
    /// A project; its requirements and test cases are loaded anew on each read.
    /// </summary>
    public class Project : DatabaseMember
    {
        public Project(Security.Security securityObject)
            : base("project")
        {
        }

        /// <summary>
        /// The project's active requirements in sort order.
        /// </summary>
        public DatabaseMemberCollection Requirements
        {
            get
            {
                return loadMembers("SELECT * FROM requirement WHERE project_fk=@project AND isactive=1 ORDER BY sortorder",
                                   new ArrayList { "@project", _id }, "REQUIREMENT");
            }
        }

        /// <summary>
        /// The project's active test cases.
        /// </summary>
        public DatabaseMemberCollection TestCases
        {
            get
            {
                return loadMembers("SELECT * FROM testcase WHERE project_fk=@project AND isactive=1 ORDER BY id",
                                   new ArrayList { "@project", _id }, "TESTCASE");
            }
        }
    }
}
