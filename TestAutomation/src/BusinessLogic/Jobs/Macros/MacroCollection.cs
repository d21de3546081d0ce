/*
 * Loads active macros into Macro objects at construction, either all of them or only those
 * attached to one LinqJob, and lets callers enumerate them. loadMacros reads rows through its own
 * DatabaseAccessLayer and fills each Macro's ID, name, job link, run count and order before
 * calling InitializeListOfSteps on it.
 */
using System.Collections.Generic;
using System.Collections;
using System.Data;
using TestAutomation.AccessLayers;

namespace TestAutomation.BusinessLogic.Jobs.Macros
{
    public class MacroCollection : IEnumerable
    {
        /// <summary>
        /// Null after the parameterless constructor, which makes loadMacros use the all-macros
        /// query.
        /// </summary>
        private LinqJob _owner;
        private DatabaseAccessLayer _databaseAccessLayer;
        private List<Macro> _listOfMacros;

        public MacroCollection(LinqJob owner)
        {
            _databaseAccessLayer = new DatabaseAccessLayer();
            _listOfMacros = new List<Macro>();
            _owner = owner;
            loadMacros();
        }

        public MacroCollection()
        {
            _databaseAccessLayer = new DatabaseAccessLayer();
            _listOfMacros = new List<Macro>();
            loadMacros();
        }

        /// <summary>
        /// With an owner, this loads that job's active macros together with the per-job columns.
        /// Without one, it loads all active macros. Rows are ordered by the SortOrder they are loaded
        /// with, the job's own for a job. A JobMacroID of 0 marks a macro not tied to a job.
        /// </summary>
        private void loadMacros()
        {
            _listOfMacros.Clear();
            DataTable results;
            if (_owner != null)
            {
                // Only this branch returns a JobMacroID column, with TimesToRun and SortOrder
                // taken from job_macro; the job ID is written into the text as a quoted literal.
                results = _databaseAccessLayer.GetQueryResultsAsDataTable(
                    "SELECT macro.id, " +
     				"macro.name, " +
					"job_macro.ID AS JobMacroID, " +
					"job_macro.SortOrder, " +
					"job_macro.TimesToRun " +
					"FROM macro " +
					"JOIN job_macro ON macro.id=job_macro.macro_fk " +
					"JOIN job ON job_macro.job_fk=job.id " +
					"WHERE job.id='" + _owner.ID + "' " +	
					"AND macro.isactive=1 " +
					"ORDER BY job_macro.sortorder");
            }
            else
            {
                // Here macro.* must itself supply timestorun and sortorder columns, since the loop
                // reads both from every row.
                results = _databaseAccessLayer.GetQueryResultsAsDataTable(
                    "SELECT macro.* " +
					"FROM macro WHERE macro.isactive=1 ORDER BY macro.sortorder");
            }

            Macro newMacro;
            foreach (DataRow row in results.Rows)
            {
                // The owner goes to the constructor and also to ParentJob; both get null in the
                // all-macros case.
                newMacro = new Macro(_owner);
                newMacro.ID = int.Parse(row["id"].ToString());
                newMacro.ParentJob = _owner;
                newMacro.Name = row["name"].ToString();
                if (results.Columns.Contains("JobMacroID"))
                    newMacro.JobMacroID = int.Parse(row["JobMacroID"].ToString());
                else
                    newMacro.JobMacroID = 0;
                // DataRow lookup ignores case, so "timestorun" finds TimesToRun; a NULL value has
                // empty text and int.Parse throws FormatException.
                newMacro.TimesToRun = int.Parse(row["timestorun"].ToString());
                newMacro.SortOrder =  int.Parse(row["sortorder"].ToString());
                newMacro.InitializeListOfSteps();
                _listOfMacros.Add(newMacro);
            }
        }

        public List<Macro> ListOfMacros
        {
            get { return _listOfMacros; }
        }

        /// <summary>
        /// Enumerates the same list ListOfMacros returns, handing out each Macro typed as object.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _listOfMacros.GetEnumerator();
        }
    }
}
