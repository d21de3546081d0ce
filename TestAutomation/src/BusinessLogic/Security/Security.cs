/*
 * Represents a test user account stored in the testuser table, with login checking, privilege
 * lookup, and lists of the projects the user can and cannot view. Login checks the username and
 * encrypted password with a count query, copies name, id and email from the first matching row,
 * then builds the privileges and both project lists from this object. Project access lives in
 * testuser_project rows, and each add or remove rewrites those rows and then rebuilds both lists.
 * The password is held in plain form and encrypted by the same cryptor whenever it is compared
 * with or written to the database.
 */
using System;
using System.Data;
using TestAutomation.BusinessLogic.Projects;
using TestAutomation.BusinessLogic.Projects.Collections;
using TestAutomation.Utilities;
using TestAutomation.AccessLayers;

namespace TestAutomation.BusinessLogic.Security
{
    public class Security : DatabaseMember
    {
        public Security() : base("TESTUSER")
        {
            _isLoggedIn = false;
            _cryptor = new CryptorEngine();
            _databaseAccessLayer = new DatabaseAccessLayer();

            _viewableProjects = new ProjectCollection();
            _nonViewableProjects = new ProjectCollection();
        }
        #region Properties

        public ProjectCollection ViewableProjects
        {
            get
            {
                return _viewableProjects;
            }
        }

        public ProjectCollection NonViewableProjects
        {
            get
            {
                return _nonViewableProjects;
            }
        }

        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        public string Password
        {
            // Returns the encrypted form, not what was set, so Update stores the encrypted value
            // through this getter.
            get { return _cryptor.Encrypt(_password, true); }
            set { _password = value; }
        }

        public string FullName
        {
            get { return _firstName + " " + _lastName; }
        }    

        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        public string Name
        {
            // Built from the first and last name exactly like FullName; the value given to the
            // setter does not affect what is read here.
            get
            {
                return _firstName + " " + _lastName;
            }
            set
            {
                _name = value;
            }
        }
        public string EmailAddress
        {
            get { return _emailAddress; }
            set { _emailAddress = value; }
        }

        public PrivilegeCollection Privileges
        { get { return _privileges; } }
        #endregion

        #region Methods
        public bool Login(string username, string password)
        {            
            _username = username;
            _password = password;
            // A login that fails after an earlier one succeeded leaves the user logged out.
            _isLoggedIn = false;

            // Any count above zero counts as a match. Both values have single quotes doubled
            // first, so a username like O'Brien is sent as O''Brien.
            if (int.Parse(_databaseAccessLayer.GetQueryResultsAsString("SELECT COUNT(*) FROM testuser WHERE username='" + EscapeSqlValue(username) + "' AND password='" + EscapeSqlValue(_cryptor.Encrypt(_password, true)) + "'")) > 0)
            {
                // Selects by username alone; the loop reads only the first row and breaks, and if
                // no row comes back the earlier field values are kept.
                DataTable personData = _databaseAccessLayer.GetQueryResultsAsDataTable("SELECT firstname, lastname, id, emailaddress FROM testuser WHERE username='" + EscapeSqlValue(_username) + "'");

                foreach (DataRow row in personData.Rows)
                {
                    _id = int.Parse(row["id"].ToString());
                    _firstName = row["firstname"].ToString();
                    _lastName = row["lastname"].ToString();
                    _emailAddress = row["emailaddress"].ToString();

                    break;
                }

                _isLoggedIn = true;
                // Built only after the fields above are filled, since each of these receives this
                // object.
                _privileges = new PrivilegeCollection(this);
                _viewableProjects.SetListOfViewableProjects(this);
                _nonViewableProjects.SetListOfNonViewableProjects(this);
            }
            
            return _isLoggedIn;
        }

        /// <summary>
        /// Needs Login or SetNonLoggedInUserAttributes to have run first, as _privileges is only
        /// assigned there. The match ignores case, so "admin" finds "ADMIN".
        /// </summary>
        public bool HasPrivilege(string privilegeName)
        {
            foreach (Privilege privilege in _privileges.ListOfMembers)
            {
                if (privilege.Name.ToUpper() == privilegeName.ToUpper())
                    return true;
            }

            return false;
        }

        public void SetNonLoggedInUserAttributes(string firstname, string lastname, string username, string password, string emailAddress)
        {
            _isLoggedIn = false;
            _firstName = firstname;
            _lastName = lastname;
            _username = username;
            // The password arrives encrypted and is decrypted here, so later Encrypt calls in
            // Create and Update produce the stored value again.
            _password = _cryptor.Decrypt(password, true);
            _emailAddress = emailAddress;

            Name = _firstName + " " + _lastName;
            _viewableProjects.SetListOfViewableProjects(this);
            _nonViewableProjects.SetListOfNonViewableProjects(this);
            _privileges = new PrivilegeCollection(this);
        }

        public void AddProjectToViewableProjects(Project project)
        {
            // Deleting any existing link before inserting means adding the same project twice
            // still leaves a single row.
            _databaseAccessLayer.ExecuteModificationQuery("DELETE FROM testuser_project WHERE testuser_fk='" + this.ID + "' AND project_fk='" + project.ID + "'");
            _databaseAccessLayer.ExecuteModificationQuery("INSERT INTO testuser_project(testuser_fk, project_fk) VALUES ('" + this.ID + "', '" + project.ID + "')");
            // Both lists are reloaded so a project moves from the non-viewable list to the
            // viewable one.
            _viewableProjects.SetListOfViewableProjects(this);
            _nonViewableProjects.SetListOfNonViewableProjects(this);
        }

        public void RemoveProjectFromViewableProjects(Project project)
        {
            _databaseAccessLayer.ExecuteModificationQuery("DELETE FROM testuser_project WHERE testuser_fk='" + this.ID + "' AND project_fk='" + project.ID + "'");
            _viewableProjects.SetListOfViewableProjects(this);
            _nonViewableProjects.SetListOfNonViewableProjects(this);
        }

        public void Create()
        {
            // An id of zero marks a user not yet stored; afterwards the id is taken from the
            // identity value of the insert, so a second call inserts nothing.
            if (_id == 0)
            {
                _databaseAccessLayer.ExecuteModificationQuery("INSERT INTO testuser (firstname, lastname, username, password, emailaddress) VALUES ('" + GetCorrectedUserInput(_firstName) + "', '" + GetCorrectedUserInput(_lastName) + "', '" + EscapeSqlValue(_username) + "', '" + EscapeSqlValue(_cryptor.Encrypt(_password, true)) + "', '" + EscapeSqlValue(_emailAddress) + "')");
                this._id = _databaseAccessLayer.IdentityValueOfInsert;
            }
        }

        public override void Insert()
        {
            Create();
        }

        public override void Update()
        {
            // Uses the Password property, which already returns the encrypted form.
            _databaseAccessLayer.ExecuteModificationQuery("UPDATE testuser SET firstname='" + EscapeSqlValue(this.FirstName) + "', lastname='" + EscapeSqlValue(this.LastName) + "', password='" + EscapeSqlValue(this.Password) + "', emailaddress='" + EscapeSqlValue(_emailAddress) + "' WHERE id='" + this.ID + "'");
        }

        public bool UserCanViewProject(Project project)
        {
            // Reloads the list before checking, so the answer reflects the current
            // testuser_project rows rather than the list from login. Projects are matched by ID
            // only.
            _viewableProjects.SetListOfViewableProjects(this);

            foreach (Project user_project in _viewableProjects.ListOfProjects)
            {
                if (user_project.ID == project.ID)
                    return true;
            }

            return false;
        }

        private static string EscapeSqlValue(string value)
        {
            // Null passes through unchanged; otherwise each single quote is doubled so it stays
            // inside the quoted SQL literal.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
        #region Data
        private string _username;
        private string _password;
        private string _firstName;
        private string _lastName;
        private bool _isLoggedIn;
        private string _emailAddress;
        private CryptorEngine _cryptor;

        private PrivilegeCollection _privileges;
        private ProjectCollection _viewableProjects;
        private ProjectCollection _nonViewableProjects;
        #endregion
    }
}
