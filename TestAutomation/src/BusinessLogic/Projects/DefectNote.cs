/*
 * Stores notes on a defect. Only Insert is overridden, so Update and Remove come from the base and
 * touch only name and isactive. The project ID is taken from the defect's ParentProject, so that
 * defect must have a project when the note is inserted.
 */
using System;
using System.Collections;

namespace TestAutomation.BusinessLogic.Projects
{
    /// <summary>
    /// A dated note on a defect.
    /// </summary>
    public class DefectNote : DatabaseMember
    {
        private Defect _defect;
        private string _description;
        /// <summary>
        /// Holds the default date until Insert sets it. Any value a caller sets is overwritten
        /// there.
        /// </summary>
        private DateTime _noteDate;

        public DefectNote(Defect defect)
            : base("defectnote")
        {
            _defect = defect;
            _description = string.Empty;
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public DateTime NoteDate
        {
            get { return _noteDate; }
            set { _noteDate = value; }
        }

        /// <summary>
        /// Stores the note for its defect and that defect's project, dated now.
        /// </summary>
        public override void Insert()
        {
            // Dated at insert time whatever NoteDate held before. The field keeps this value, so
            // the caller sees the date that was stored.
            _noteDate = DateTime.Now;
            _databaseAccessLayer.ExecuteModificationQuery(
                "INSERT INTO defectnote(defect_fk, project_fk, description, notedate, isactive) VALUES (@defect, @project, @description, @notedate, @isactive)",
                new ArrayList { "@defect", _defect.ID, "@project", _defect.ParentProject.ID, "@description", _description,
                                "@notedate", _noteDate.ToString("s"), "@isactive", IsActiveString });
            // The ID comes from the insert, as in the base Insert, so later Update or Remove calls
            // target this row.
            _id = _databaseAccessLayer.IdentityValueOfInsert;
        }
    }
}
