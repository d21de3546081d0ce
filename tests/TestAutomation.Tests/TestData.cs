/*
 * Builds one set of related records for a test under a given name and stores them by adding each
 * to one DatabaseMemberCollection. Records are added in the order project, requirement, defect,
 * test case, step, run, each after the record it is built on. Dependent names are the given name
 * plus a suffix, for example "Report's project defect". Finally it logs in as admin and adds the
 * project to admin's viewable projects, so views opened as admin can list it.
 */
using TestAutomation.BusinessLogic;
using TestAutomation.BusinessLogic.Projects;
using TestAutomation.BusinessLogic.Security;

namespace TestAutomation.Tests
{
    /// <summary>
    /// A project that the administrator may view, with one requirement, defect, test case, step
    /// and run, stored through the business classes.
    /// </summary>
    class TestData
    {
        /// <summary>
        /// The stored records stay reachable through these fields, so tests can refer to them after
        /// construction.
        /// </summary>
        public Project Project;
        public Defect Defect;
        public TestCase TestCase;
        public TestCaseStep Step;

        public TestData(string name)
        {
            DatabaseMemberCollection members = new DatabaseMemberCollection();
            Project = new Project(null) { Name = name };
            members.Add(Project);
            members.Add(new Requirement(Project) { Name = name + " requirement", Description = "It's described", SortOrder = 1, Type = new RequirementType() });
            Defect = new Defect(Project, null) { Name = name + " defect", Description = "Broken" };
            members.Add(Defect);
            TestCase = new TestCase { Name = name + " test case", Project = Project };
            members.Add(TestCase);
            Step = new TestCaseStep(TestCase) { Name = "Open", StepDescription = "Open the screen" };
            members.Add(Step);
            members.Add(new TestCaseRun(TestCase, true) { Description = "First run" });
            Security admin = new Security();
            admin.Login("admin", "admin");
            // Admin's access to the project is stored through its own call, separately from the
            // collection above.
            admin.AddProjectToViewableProjects(Project);
        }
    }
}
