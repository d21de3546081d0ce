/*
 * Stores a macro either on its own or as part of a job. A macro with a parent job gets two rows on
 * its first save, one in macro and one in job_macro. After that, JobMacroID decides which row
 * later saves write the sort order and times to run to. The step list starts empty and is filled
 * from the database only by InitializeListOfSteps, which needs ID to be set first.
 */
using System.Collections;
using TestAutomation.AccessLayers;
using TestAutomation.BusinessLogic.Jobs.Macros.Steps;

namespace TestAutomation.BusinessLogic.Jobs.Macros
{
    /// <summary>
    /// A named list of steps. Within a job (JobMacroID not 0) the sort order and the times to run
    /// belong to the job_macro row, otherwise to the macro row.
    /// </summary>
    public class Macro
    {
        private DatabaseAccessLayer _databaseAccessLayer;
        private int _id;
        private string _name;
        private LinqJob _parentJob;
        /// <summary>
        /// This is 0 until Save links the macro to a job or a caller sets it. Any non-zero value
        /// sends later saves of sort order and times to run to that job_macro row.
        /// </summary>
        private int _jobMacroID;
        /// <summary>
        /// Starts at 1, so a macro saved without setting it is stored to run once.
        /// </summary>
        private int _timesToRun;
        private int _sortOrder;
        /// <summary>
        /// Empty until InitializeListOfSteps runs.
        /// </summary>
        private StepCollection _listOfSteps;

        public Macro() : this(null)
        {
        }

        public Macro(LinqJob parentJob)
        {
            _databaseAccessLayer = new DatabaseAccessLayer();
            _parentJob = parentJob;
            _name = string.Empty;
            _timesToRun = 1;
            _listOfSteps = new StepCollection();
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public LinqJob ParentJob
        {
            get { return _parentJob; }
            set { _parentJob = value; }
        }

        public int JobMacroID
        {
            get { return _jobMacroID; }
            set { _jobMacroID = value; }
        }

        public int TimesToRun
        {
            get { return _timesToRun; }
            set { _timesToRun = value; }
        }

        public int SortOrder
        {
            get { return _sortOrder; }
            set { _sortOrder = value; }
        }

        public StepCollection ListOfSteps
        {
            get { return _listOfSteps; }
        }

        /// <summary>
        /// Loads the macro's steps again, in sort order.
        /// </summary>
        public void InitializeListOfSteps()
        {
            // Replaces the list rather than adding to it, so steps already held are dropped and
            // the reload shows what the database holds. With ID 0 the query looks for steps whose
            // macro_fk is 0.
            _listOfSteps = new StepCollection(this);
        }

        /// <summary>
        /// Stores a new macro (ID 0), linked to its job when it has one, or the changes to an
        /// existing one.
        /// </summary>
        public void Save()
        {
            // ID 0 marks a macro that is not yet stored. This branch sets the ID from the insert,
            // so a second call to Save takes one of the update branches.
            if (_id == 0)
            {
                _databaseAccessLayer.ExecuteModificationQuery("INSERT INTO macro(name, sortorder, timestorun, isactive) VALUES (@name, @sortorder, @timestorun, 1)",
                                                              new ArrayList { "@name", _name, "@sortorder", _sortOrder, "@timestorun", _timesToRun });
                // This must be set before the job_macro insert, which passes it as @macro.
                _id = _databaseAccessLayer.IdentityValueOfInsert;
                // Example: parent job 7, sort order 3 and times to run 2 give a macro row with 3
                // and 2 and a job_macro row (7, new ID, 3, 2). Both rows start with the same
                // values.
                if (_parentJob != null)
                {
                    _databaseAccessLayer.ExecuteModificationQuery("INSERT INTO job_macro(job_fk, macro_fk, sortorder, timestorun) VALUES (@job, @macro, @sortorder, @timestorun)",
                                                                  new ArrayList { "@job", _parentJob.ID, "@macro", _id, "@sortorder", _sortOrder, "@timestorun", _timesToRun });
                    _jobMacroID = _databaseAccessLayer.IdentityValueOfInsert;
                }
            }
            else if (_jobMacroID != 0)
            {
                // Within a job, only the name is written to the macro row. Sort order and times to
                // run go to the job_macro row below, and the macro row keeps its own values for
                // them.
                _databaseAccessLayer.ExecuteModificationQuery("UPDATE macro SET name=@name WHERE id=@id", new ArrayList { "@name", _name, "@id", _id });
                _databaseAccessLayer.ExecuteModificationQuery("UPDATE job_macro SET sortorder=@sortorder, timestorun=@timestorun WHERE id=@id",
                                                              new ArrayList { "@sortorder", _sortOrder, "@timestorun", _timesToRun, "@id", _jobMacroID });
            }
            else
                _databaseAccessLayer.ExecuteModificationQuery("UPDATE macro SET name=@name, sortorder=@sortorder, timestorun=@timestorun WHERE id=@id",
                                                              new ArrayList { "@name", _name, "@sortorder", _sortOrder, "@timestorun", _timesToRun, "@id", _id });
        }
    }
}
