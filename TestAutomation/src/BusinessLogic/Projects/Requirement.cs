using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;

namespace TestAutomation.BusinessLogic.Projects
{
    public class Requirement : DatabaseMember
    {
        private string _description;

        // Requirements are sorted in a custom order instead of in alphabetical
        // order, so a SortOrder field is kept.
        private int _sortOrder;

        // Requirement also contains a field for the parent project
        private Project _project;

        private RequirementType _requirementType;

        public Requirement(Project parentProject)
            : base("Requirement")
        {
            this._project = parentProject;
        }

        public Requirement(string inputText, Project parentProject)
            : base("Requirement")
        {
            this._project = parentProject;

            if (inputText.Length > 0 && inputText.Contains(".  "))
            {
                // The input text is required to be in the form of a Sort Order #, a dot, 
                // two spaces, the name and a newline immediately afterwards.
                //
                // For example:     5.  New Requirement<newline>
                //
                SortOrder = int.Parse(Regex.Split(inputText, @"\.  ")[0]);

                // Requirement names are not allowed to have a newline, so we have to remove it
                Name = Regex.Split(inputText, @"\.  ")[1].Replace("\r\n", string.Empty);

                // Requirement names are not unique, so the sort order together with the name
                // and the parent project is used to get the id of the object the list box item
                // was based on
                this.ID = int.Parse(_databaseAccessLayer.GetQueryResultsAsDataTable(
                    "SELECT top 1 id FROM requirement WHERE sortorder='" +
                        this.SortOrder + "' AND name='" + GetCorrectedUserInput(this.Name) + "' AND project_fk=@project",
                    new ArrayList { "@project", _project.ID }).Rows[0][0].ToString());
                this.Description = _databaseAccessLayer.GetQueryResultsAsString(
                    "SELECT description FROM requirement WHERE id='" + this.ID + "'");
            }
            else
            {
                this.ID = 0;
                // if the user didn't use the constructor that allowed setting the project
                // on the creation of this object then it will be null, so we have to guard
                // against that condition
                if (_project != null)
                    this.SortOrder = _project.Requirements.ListOfMembers.Count;
                else
                    this.SortOrder = 0;
                this.Description = string.Empty;
                this.Name = string.Empty;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                this._description = value;
            }
        }

        // OutputString and ListBoxLabel are strings that combine 2 properties, and in some cases
        // other information to create a string that is easier for the user in context to understand
        // and knows how it is to be used.
        public override string OutputString
        {
            get
            {
                return _sortOrder + ".  " + _name + Environment.NewLine + Environment.NewLine + _description;
            }
        }

        public string ListBoxLabel
        {
            get
            {
                return _sortOrder + ".  " + _name;
            }
        }

        public int SortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                this._sortOrder = value;
            }
        }

        public Project ParentProject
        {
            get
            {
                return _project;
            }
        }

        public RequirementType Type
        {
            get
            {
                return _requirementType;
            }
            set
            {
                this._requirementType = value;
            }
        }

        public override void Update()
        {
            _databaseAccessLayer.ExecuteModificationQuery(
                "UPDATE requirement SET description='" + GetCorrectedUserInput(this.Description) +
                "', sortorder='" + this.SortOrder + "', name='" + GetCorrectedUserInput(this.Name) +
                "' WHERE id='" + this.ID + "'");
        }

        public override void Insert()
        {
            _databaseAccessLayer.ExecuteModificationQuery(
            "INSERT INTO requirement(project_fk, description, name, sortorder, requirementtype_fk) VALUES ('" +
                this.ParentProject.ID + "', '" + GetCorrectedUserInput(this.Description) +
                "', '" + GetCorrectedUserInput(this.Name) + "', '" + this.SortOrder +
                "', '" + this.Type.ID + "')");
            this.ID = _databaseAccessLayer.IdentityValueOfInsert;
        }
    }
}
