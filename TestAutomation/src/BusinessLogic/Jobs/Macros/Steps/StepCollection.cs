/*
 * Holds the steps of one macro. The owner constructor loads the macro's step rows, ordered by
 * sortorder and then by id. For each row it builds a Step tied to the macro and loads that step's
 * arguments with one more query per step.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using TestAutomation.AccessLayers;

namespace TestAutomation.BusinessLogic.Jobs.Macros.Steps
{
    /// <summary>
    /// The steps of a macro in sort order, each with its arguments.
    /// </summary>
    public class StepCollection
    {
        private List<Step> _listOfSteps;

        public StepCollection()
        {
            _listOfSteps = new List<Step>();
        }

        public StepCollection(Macro owner) : this()
        {
            // Ordering by id after sortorder keeps steps that share a sort order in the same order
            // on every load.
            DataTable rows = new DatabaseAccessLayer().GetQueryResultsAsDataTable(
                "SELECT * FROM step WHERE macro_fk=@macro ORDER BY sortorder, id", new ArrayList { "@macro", owner.ID });
            foreach (DataRow row in rows.Rows)
            {
                Step step = new Step(owner);
                step.ID = int.Parse(row["id"].ToString());
                step.Name = row["name"].ToString();
                // steptype is stored as the enum's integer value, the same way Step.Save writes
                // it.
                step.Type = (StepType)int.Parse(row["steptype"].ToString());
                step.SortOrder = int.Parse(row["sortorder"].ToString());
                // ID is assigned above before this line, because the argument query filters on
                // step.ID.
                step.Arguments = new StepArgumentCollection(step);
                _listOfSteps.Add(step);
            }
        }

        public List<Step> ListOfSteps
        {
            get { return _listOfSteps; }
        }
    }
}
