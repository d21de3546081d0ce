using System.Collections;
using System.Data;
using TestAutomation.AccessLayers;

namespace TestAutomation.BusinessLogic.Jobs.Macros.Steps
{
    /// <summary>
    /// One action of a macro. A smaller SortOrder sits higher in the macro's list.
    /// </summary>
    public class Step
    {
        private DatabaseAccessLayer _databaseAccessLayer;
        private int _id;
        private string _name;
        private Macro _parentMacro;
        private int _sortOrder;
        private StepType _type;
        private StepArgumentCollection _arguments;

        public Step(Macro parentMacro)
        {
            _databaseAccessLayer = new DatabaseAccessLayer();
            _parentMacro = parentMacro;
            _name = string.Empty;
            _arguments = new StepArgumentCollection();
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

        public Macro ParentMacro
        {
            get { return _parentMacro; }
            set { _parentMacro = value; }
        }

        public int SortOrder
        {
            get { return _sortOrder; }
            set { _sortOrder = value; }
        }

        public StepType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// The step's arguments.
        /// </summary>
        public StepArgumentCollection Arguments
        {
            get { return _arguments; }
            set { _arguments = value; }
        }

        /// <summary>
        /// The line the macro manager lists: name, type and first argument.
        /// </summary>
        public string StepDescription
        {
            get
            {
                string argument = _arguments.ListOfArguments.Count > 0 ? ": " + _arguments.ListOfArguments[0].ArgumentString : "";
                return _name + "  [" + _type + argument + "]";
            }
        }

        /// <summary>
        /// Stores a new step (ID 0) of the macro or the changes to this one, and the argument with it.
        /// </summary>
        public void Save(Macro macro, StepArgument argument)
        {
            _parentMacro = macro;
            ArrayList values = new ArrayList { "@macro", macro.ID, "@name", _name, "@type", (int)_type, "@sortorder", _sortOrder, "@id", _id };
            if (_id == 0)
            {
                _databaseAccessLayer.ExecuteModificationQuery("INSERT INTO step(macro_fk, name, steptype, sortorder) VALUES (@macro, @name, @type, @sortorder)", values);
                _id = _databaseAccessLayer.IdentityValueOfInsert;
            }
            else
                _databaseAccessLayer.ExecuteModificationQuery("UPDATE step SET name=@name, steptype=@type, sortorder=@sortorder WHERE id=@id", values);

            values = new ArrayList { "@step", _id, "@argument", argument.ArgumentString, "@order", argument.Order, "@id", argument.ID };
            if (argument.ID == 0)
            {
                _databaseAccessLayer.ExecuteModificationQuery("INSERT INTO stepargument(step_fk, argumentstring, argumentorder) VALUES (@step, @argument, @order)", values);
                argument.ID = _databaseAccessLayer.IdentityValueOfInsert;
            }
            else
                _databaseAccessLayer.ExecuteModificationQuery("UPDATE stepargument SET argumentstring=@argument, argumentorder=@order WHERE id=@id", values);
            if (!_arguments.ListOfArguments.Contains(argument))
                _arguments.ListOfArguments.Add(argument);
        }

        /// <summary>
        /// Moves the step one place up: it takes the sort order of the step above, which takes its own.
        /// </summary>
        public void LowerSortOrder()
        {
            swapWith("SELECT TOP 1 id, sortorder FROM step WHERE macro_fk=@macro AND sortorder<@sortorder ORDER BY sortorder DESC");
        }

        /// <summary>
        /// Moves the step one place down, swapping sort orders with the step below.
        /// </summary>
        public void RaiseSortOrder()
        {
            swapWith("SELECT TOP 1 id, sortorder FROM step WHERE macro_fk=@macro AND sortorder>@sortorder ORDER BY sortorder");
        }

        /// <summary>
        /// Removes the step and its arguments; the steps below it move up one place.
        /// </summary>
        public void Delete()
        {
            ArrayList values = new ArrayList { "@id", _id, "@macro", _parentMacro.ID, "@sortorder", _sortOrder };
            _databaseAccessLayer.ExecuteModificationQuery("DELETE FROM stepargument WHERE step_fk=@id", values);
            _databaseAccessLayer.ExecuteModificationQuery("DELETE FROM step WHERE id=@id", values);
            _databaseAccessLayer.ExecuteModificationQuery("UPDATE step SET sortorder=sortorder-1 WHERE macro_fk=@macro AND sortorder>@sortorder", values);
        }

        private void swapWith(string neighbourQuery)
        {
            DataTable neighbour = _databaseAccessLayer.GetQueryResultsAsDataTable(neighbourQuery,
                new ArrayList { "@macro", _parentMacro.ID, "@sortorder", _sortOrder });
            if (neighbour.Rows.Count == 0)
                return;
            int neighbourSortOrder = int.Parse(neighbour.Rows[0]["sortorder"].ToString());
            _databaseAccessLayer.ExecuteModificationQuery("UPDATE step SET sortorder=@sortorder WHERE id=@id",
                new ArrayList { "@sortorder", _sortOrder, "@id", neighbour.Rows[0]["id"] });
            _databaseAccessLayer.ExecuteModificationQuery("UPDATE step SET sortorder=@sortorder WHERE id=@id",
                new ArrayList { "@sortorder", neighbourSortOrder, "@id", _id });
            _sortOrder = neighbourSortOrder;
        }
    }
}
