/*
 * Lists active projects by name. The constructor loads all of them. The two Set methods clear the
 * list and refill it with either the active projects a user is linked to in testuser_project or
 * the ones the user is not linked to, so the collection shows whichever query ran last. Each row
 * becomes a Project through DatabaseMemberCreatorFactory.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using TestAutomation.AccessLayers;

namespace TestAutomation.BusinessLogic.Projects.Collections
{
    /// <summary>
    /// Built with every active project; the Set methods replace the list with the projects a user
    /// may, or may not, view through testuser_project.
    /// </summary>
    public class ProjectCollection
    {
        private DatabaseAccessLayer _databaseAccessLayer;
        private List<Project> _listOfProjects;

        public ProjectCollection()
        {
            _databaseAccessLayer = new DatabaseAccessLayer();
            _listOfProjects = new List<Project>();
            // There is no user here, so no parameters are passed and the factory gets a null user.
            loadProjects("SELECT * FROM project WHERE isactive=1 ORDER BY name", null, null);
        }

        public List<Project> ListOfProjects
        {
            get { return _listOfProjects; }
        }

        public void SetListOfViewableProjects(Security.Security user)
        {
            loadProjects("SELECT project.* FROM project JOIN testuser_project ON testuser_project.project_fk=project.id " +
                         "WHERE testuser_project.testuser_fk=@user AND project.isactive=1 ORDER BY project.name", user.ID, user);
        }

        public void SetListOfNonViewableProjects(Security.Security user)
        {
            // NOT IN over the user's project_fk values gives the active projects that
            // SetListOfViewableProjects leaves out.
            loadProjects("SELECT * FROM project WHERE isactive=1 AND id NOT IN " +
                         "(SELECT project_fk FROM testuser_project WHERE testuser_fk=@user) ORDER BY name", user.ID, user);
        }

        private void loadProjects(string query, object userID, Security.Security user)
        {
            // Clearing first makes each load a replacement. Without it, a Set call would add its
            // projects to the ones already held.
            _listOfProjects.Clear();
            // The parameter list is built only when a user ID is given, because the constructor's
            // query has no @user.
            DataTable rows = _databaseAccessLayer.GetQueryResultsAsDataTable(query, userID == null ? null : new ArrayList { "@user", userID });
            foreach (DataRow row in rows.Rows)
                _listOfProjects.Add((Project)DatabaseMemberCreatorFactory.GetMemberFromRow(row, "PROJECT", user));
        }
    }
}
