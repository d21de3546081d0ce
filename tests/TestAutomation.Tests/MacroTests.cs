/*
 * Drives frmMacroManager through its named controls: creating and renaming a macro, adding one
 * step of each StepType, and reordering and deleting steps. It also edits a step in the modal
 * frmStepEditor. Each result is read back from the database through a fresh MacroCollection, not
 * from the form's objects. The last test saves macros of a job directly and checks that the job
 * lists them by SortOrder.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using TestAutomation.AccessLayers;
using TestAutomation.BusinessLogic.Jobs;
using TestAutomation.BusinessLogic.Jobs.Macros;
using TestAutomation.BusinessLogic.Jobs.Macros.Steps;
using Xunit;

namespace TestAutomation.Tests
{
    [Collection("Database")]
    public class MacroTests
    {
        /// <summary>
        /// A new MacroCollection reloads from the database, so asserts see what was saved. Single
        /// throws if the id is absent.
        /// </summary>
        private static Macro stored(int id)
        {
            return new MacroCollection().ListOfMacros.Single(m => m.ID == id);
        }

        private static frmMacroManager openManager()
        {
            frmMacroManager manager = new frmMacroManager();
            manager.Show();
            Ui.Pump();
            return manager;
        }

        [Fact]
        public void ANewMacroIsRenamedAndGetsAStepOfEachTypeWithItsArguments()
        {
            frmMacroManager manager = openManager();
            ComboBox macros = Ui.Find<ComboBox>(manager, "cmbMacroList");
            int count = macros.Items.Count;
            // With no macro selected, New still adds one, named "New Macro".
            macros.SelectedIndex = -1;
            Ui.Find<Button>(manager, "btnNewMacro").PerformClick();
            Assert.Equal(count + 1, macros.Items.Count);
            // The macro just created has the highest ID.
            Macro created = macros.Items.Cast<Macro>().OrderBy(m => m.ID).Last();
            Assert.Equal("New Macro", created.Name);

            macros.SelectedItem = created;
            Ui.Find<TextBox>(manager, "txtMacroName").Text = "Login macro";
            Ui.Find<Button>(manager, "btnSaveMacro").PerformClick();
            Assert.Equal("Login macro", stored(created.ID).Name);

            // The macro is chosen again by ID from the current Items rather than by reusing the
            // created reference.
            macros.SelectedItem = macros.Items.Cast<Macro>().Single(m => m.ID == created.ID);
            foreach (StepType type in Enum.GetValues(typeof(StepType)))
            {
                Ui.Find<ComboBox>(manager, "cmbActionType").SelectedItem = type.ToString();
                // Only ModifyControl and EnsureScreenTitle show the third argument box.
                Assert.Equal(type == StepType.ModifyControl || type == StepType.EnsureScreenTitle, Ui.Find<TextBox>(manager, "txtArguments3").Visible);
                Ui.Find<TextBox>(manager, "txtStepName").Text = type + " step";
                Ui.Find<TextBox>(manager, "txtArguments1").Text = "a";
                Ui.Find<TextBox>(manager, "txtArguments2").Text = "b";
                Ui.Find<TextBox>(manager, "txtArguments3").Text = "c";
                Ui.Find<Button>(manager, "btnSaveStep").PerformClick();
            }
            Assert.Equal(Enum.GetValues(typeof(StepType)).Length, Ui.Find<ListBox>(manager, "lbSteps").Items.Count);
            // Each step keeps a single argument that joins its boxes with semicolons. ToDictionary
            // throws if any type was saved twice.
            var steps = stored(created.ID).ListOfSteps.ListOfSteps.ToDictionary(s => s.Type, s => s.Arguments.ListOfArguments.Single().ArgumentString);
            // Stored steps come back in the order they were saved, which is the enum's order.
            Assert.Equal(Enum.GetNames(typeof(StepType)), steps.Keys.Select(type => type.ToString()));
            Assert.Equal("a;b;c", steps[StepType.ModifyControl]);
            Assert.Equal("a;b;c", steps[StepType.EnsureScreenTitle]);
            // The number of boxes kept depends on the type: ApplicationOpen keeps two ("a;b"),
            // BringApplicationToFront one, and LogCurrentScreen keeps three empty fields (";;")
            // even though a, b and c were typed.
            Assert.Equal("a;b", steps[StepType.ApplicationOpen]);
            Assert.Equal("a", steps[StepType.BringApplicationToFront]);
            Assert.Equal(";;", steps[StepType.LogCurrentScreen]);
            manager.Close();
        }

        [Fact]
        public void StepsMoveUpAndDownAreDeletedAndAreEditedInTheStepEditor()
        {
            new Macro { Name = "Another" }.Save();
            Macro macro = new Macro { Name = "Ordering" };
            macro.Save();
            // Three Log steps with SortOrder 0 to 2. Each name ends in the digit that order()
            // reads.
            for (int i = 0; i < 3; i++)
                new Step(macro) { Name = "Step " + i, SortOrder = i, Type = StepType.Log }.Save(macro, new StepArgument { ArgumentString = "argument " + i });
            frmMacroManager manager = openManager();
            ComboBox macros = Ui.Find<ComboBox>(manager, "cmbMacroList");
            macros.SelectedItem = macros.Items.Cast<Macro>().Single(m => m.ID == macro.ID);
            ListBox steps = Ui.Find<ListBox>(manager, "lbSteps");
            // The last character of each stored name, for example "Step 2" gives '2', joined with
            // commas.
            Func<string> order = () => string.Join(",", stored(macro.ID).ListOfSteps.ListOfSteps.Select(s => s.Name.Last()));

            steps.SelectedIndex = -1;
            Ui.Find<Button>(manager, "btnDeleteStep").PerformClick();
            // Delete with nothing selected changes nothing.
            Assert.Equal("0,1,2", order());
            steps.SelectedIndex = 2;
            Ui.Find<Button>(manager, "btnUpArrow").PerformClick();
            // Up on index 2 turns 0,1,2 into 0,2,1.
            Assert.Equal("0,2,1", order());
            steps.SelectedIndex = 0;
            Ui.Find<Button>(manager, "btnDownArrow").PerformClick();
            // Down on index 0 turns 0,2,1 into 2,0,1.
            Assert.Equal("2,0,1", order());
            steps.SelectedIndex = 1;
            Ui.Find<Button>(manager, "btnDeleteStep").PerformClick();
            // Deleting index 1 removes step 0.
            Assert.Equal("2,1", order());
            // The sort orders of the two remaining steps are renumbered to 0 and 1, with no gap.
            Assert.Equal(new[] { 0, 1 }, stored(macro.ID).ListOfSteps.ListOfSteps.Select(s => s.SortOrder));

            // The editor is modal, so its handler is registered before the double-click. The
            // callback returns false until the editor is found, and true once it has filled the
            // editor in.
            Ui.WhileModal(() =>
            {
                frmStepEditor editor = Ui.Open<frmStepEditor>();
                if (editor == null)
                    return false;
                // Index 0 is now "Step 2", so the editor shows that step's argument.
                Assert.Equal("argument 2", Ui.Find<TextBox>(editor, "txtArgument").Text);
                Ui.Find<TextBox>(editor, "txtStepName").Text = "Press enter";
                Ui.Find<ComboBox>(editor, "cmbActionType").SelectedItem = "KeyPress";
                Ui.Find<TextBox>(editor, "txtArgument").Text = "{ENTER}";
                Ui.ClickLater(Ui.Find<Button>(editor, "btnSave"));
                return true;
            });
            steps.SelectedIndex = 0;
            Ui.Raise(steps, "OnDoubleClick", EventArgs.Empty);
            // A description is the name, two spaces, then "[Type: argument]".
            Assert.Equal("Press enter  [KeyPress: {ENTER}]", ((Step)steps.Items[0]).StepDescription);
            // A step added after the editor closed is still listed when the macro is chosen again.
            Ui.Find<ComboBox>(manager, "cmbActionType").SelectedItem = "Log";
            // This adds a third step through the manager after the editor has closed.
            Ui.Find<Button>(manager, "btnSaveStep").PerformClick();
            macros.SelectedItem = macros.Items.Cast<Macro>().First(m => m.ID != macro.ID);
            macros.SelectedItem = macros.Items.Cast<Macro>().Single(m => m.ID == macro.ID);
            // Switching macros reloads the list: the two remaining steps plus the new one.
            Assert.Equal(3, steps.Items.Count);
            manager.Close();
        }

        [Fact]
        public void AJobListsItsMacrosInItsOwnOrder()
        {
            DatabaseAccessLayer database = new DatabaseAccessLayer();
            database.ExecuteModificationQuery("INSERT INTO job(name) VALUES (@name)", new ArrayList { "@name", "Ordered job" });
            // The job row is inserted with raw SQL and removed in the finally block, so other
            // tests never see it.
            LinqJob job = new LinqJob { ID = database.IdentityValueOfInsert };
            try
            {
                Macro first = new Macro(job) { Name = "First", SortOrder = 0 };
                Macro second = new Macro(job) { Name = "Second", SortOrder = 1 };
                first.Save();
                second.Save();
                first.SortOrder = 1;
                first.Save();
                second.SortOrder = 0;
                second.Save();
                // The sort orders were swapped after the first save, so this order shows that
                // updates are saved and that the job's list sorts by SortOrder, not by ID.
                Assert.Equal(new[] { "Second", "First" }, new MacroCollection(job).ListOfMacros.Select(m => m.Name));
            }
            finally
            {
                database.ExecuteModificationQuery("DELETE FROM job WHERE id=@id", new ArrayList { "@id", job.ID });
            }
        }
    }
}
