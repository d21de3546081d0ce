/*
 * Holds a step's arguments. The plain constructor gives an empty list for a step that is still
 * being built. The other constructor loads every stepargument row for the owner's ID, sorted by
 * argumentorder.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using TestAutomation.AccessLayers;

namespace TestAutomation.BusinessLogic.Jobs.Macros.Steps
{
    /// <summary>
    /// The arguments of a step, in their order.
    /// </summary>
    public class StepArgumentCollection
    {
        private List<StepArgument> _listOfArguments;

        public StepArgumentCollection()
        {
            _listOfArguments = new List<StepArgument>();
        }

        /// <summary>
        /// The owner's ID must be set before this runs, since the query filters on it.
        /// StepCollection sets the ID from the row before building this.
        /// </summary>
        public StepArgumentCollection(Step owner) : this()
        {
            DataTable rows = new DatabaseAccessLayer().GetQueryResultsAsDataTable(
                "SELECT * FROM stepargument WHERE step_fk=@step ORDER BY argumentorder", new ArrayList { "@step", owner.ID });
            foreach (DataRow row in rows.Rows)
            {
                StepArgument argument = new StepArgument();
                // Values are read through ToString and int.Parse, so a NULL id or argumentorder
                // gives an empty string, which int.Parse rejects with a FormatException.
                argument.ID = int.Parse(row["id"].ToString());
                argument.ArgumentString = row["argumentstring"].ToString();
                argument.Order = int.Parse(row["argumentorder"].ToString());
                _listOfArguments.Add(argument);
            }
        }

        public List<StepArgument> ListOfArguments
        {
            get { return _listOfArguments; }
        }
    }
}
