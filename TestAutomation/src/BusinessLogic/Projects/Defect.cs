/*
 * Stores a defect of a project through the DatabaseMember base, with its own extra columns. Insert
 * and Update share one parameter list from parameters(), which carries values for both statements;
 * each statement uses only the names it contains. Priority, severity and status are written as the
 * IDs of their system values. The project and create date are written only on insert.
 */
using System;
using System.Collections;

namespace TestAutomation.BusinessLogic.Projects
{
    /// <summary>
    /// A defect of a project. Priority, severity and status are system values.
    /// </summary>
    public class Defect : DatabaseMember
    {
        private Project _project;
        private string _description;
        private DateTime _createDate;
        private SystemValue _priority;
        private SystemValue _severity;
        private SystemValue _status;

        public Defect(Project parentProject, Security.Security securityObject)
            : base("defect")
        {
            _project = parentProject;
            _description = string.Empty;
            // Set when the object is built, so a new defect carries the time it was constructed,
            // not the time Insert ran.
            _createDate = DateTime.Now;
            // New system values give parameters() an object to read ID from even when the caller
            // never sets priority, severity or status.
            _priority = new SystemValue();
            _severity = new SystemValue();
            _status = new SystemValue();
        }

        public Project ParentProject
        {
            get { return _project; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }

        public SystemValue Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        public SystemValue Severity
        {
            get { return _severity; }
            set { _severity = value; }
        }

        public SystemValue Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public override void Update()
        {
            // project_fk and createdate are not in this statement, so an update keeps the defect's
            // project and date.
            _databaseAccessLayer.ExecuteModificationQuery(
                "UPDATE defect SET name=@name, description=@description, priority_sv_fk=@priority, severity_sv_fk=@severity, " +
                "status_sv_fk=@status, isactive=@isactive WHERE id=@id", parameters());
        }

        public override void Insert()
        {
            _databaseAccessLayer.ExecuteModificationQuery(
                "INSERT INTO defect(project_fk, name, description, createdate, priority_sv_fk, severity_sv_fk, status_sv_fk, isactive) " +
                "VALUES (@project, @name, @description, @createdate, @priority, @severity, @status, @isactive)", parameters());
            // Insert is overridden as a whole, so the base insert, which writes only name and
            // isactive, never runs for defects.
            _id = _databaseAccessLayer.IdentityValueOfInsert;
        }

        /// <summary>
        /// The "s" format gives year, month, day, hour, minute and second with no fraction, so
        /// seconds are the finest part stored.
        /// </summary>
        private ArrayList parameters()
        {
            // Dates are passed in the ISO 8601 form, which SQL Server reads the same in every language.
            return new ArrayList { "@project", _project.ID, "@name", _name, "@description", _description,
                                   "@createdate", _createDate.ToString("s"), "@priority", _priority.ID,
                                   "@severity", _severity.ID, "@status", _status.ID, "@isactive", IsActiveString, "@id", _id };
        }
    }
}
