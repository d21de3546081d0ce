/*
 * Lists stored macros in a combo box, shows the chosen macro's steps in a list box, and lets the
 * user create, rename and save macros and add, reorder, delete or edit steps. Three fields carry
 * the state: _allMacros is bound to the combo, _selectedMacro follows the combo's selection and
 * _selectedStep follows the list box's selection. Every action that changes stored data reloads
 * from storage (a new MacroCollection or InitializeListOfSteps) and then rebinds the controls.
 * Rebinding moves the selection, so the handlers keep the old macro or step first and look it up
 * again by ID. The action type combo is filled on Load with StepType names; choosing one relabels
 * the argument boxes, and saving a step joins the visible boxes into one semicolon-separated
 * argument.
 */
using System;
using System.Windows.Forms;
using TestAutomation.BusinessLogic.Jobs.Macros;
using TestAutomation.BusinessLogic.Jobs.Macros.Steps;

namespace TestAutomation
{
    public partial class frmMacroManager : Form
    {
        /// <summary>
        /// The macro whose steps are shown. onCmbMacroListIndexChanged overwrites it every time the
        /// combo's selection changes, and it is null while the combo has no item.
        /// </summary>
        Macro _selectedMacro;
        /// <summary>
        /// The loaded macros. It is replaced by a new instance after an edit or a new macro, and
        /// each replacement is followed by setComboDataSource.
        /// </summary>
        MacroCollection _allMacros;
        /// <summary>
        /// The step highlighted in the list box, kept up to date by onLbStepsIndexChanged.
        /// Rebinding the list box can change it.
        /// </summary>
        Step _selectedStep;
        public frmMacroManager()
        {
            // This must run before InitializeComponent and setComboDataSource, because the binding
            // reads _allMacros.ListOfMacros.
            _allMacros = new MacroCollection();
            InitializeComponent();
            // Binding happens after InitializeComponent, so the combo's SelectedIndexChanged
            // handler is already attached. Any selection the binding makes therefore reaches
            // onCmbMacroListIndexChanged and sets _selectedMacro.
            setComboDataSource();
            // Double-click is wired here rather than in the designer file. It opens the step
            // editor for the highlighted step.
            lbSteps.DoubleClick += new EventHandler(onLbStepsDoubleClick);
        }

        void onLbStepsDoubleClick(object sender, EventArgs e)
        {
            // SelectedItem is null when no step is highlighted, and there is then no step to edit.
            if (lbSteps.SelectedItem == null) return;
            _selectedStep = (Step)lbSteps.SelectedItem;

            frmStepEditor f = new frmStepEditor(_selectedStep);
            // ShowDialog blocks until the editor closes, so the reload below sees whatever the
            // editor saved.
            f.ShowDialog(this);

            //When the step editor closes, reload all macros and set the selected macro
            _allMacros = new MacroCollection();
            // Kept because setComboDataSource fires the combo's index handler, which replaces
            // _selectedMacro with whatever item the new binding selects.
            Macro oldMacro = _selectedMacro;
            // The combo is bound to the new collection too, so a later choice in it gives the new
            // Macro objects. Rebinding changes the combo's selection.
            setComboDataSource();
            foreach (Macro m in _allMacros)
            {
                // Matching is by ID because the reloaded collection holds new Macro objects. For
                // example, if ID 7 was shown and the rebind selected ID 3, this loop picks the new
                // ID 7 object. If no ID matches, _selectedMacro stays as the rebind left it.
                if (m.ID == oldMacro.ID)
                {
                    _selectedMacro = m;
                    break;
                }
            }
            // Setting SelectedItem raises the index handler again, and that handler rebinds the
            // steps. The call after it rebinds them once more.
            cmbMacroList.SelectedItem = _selectedMacro;

            setStepListBoxDataSource();
        }

        void setComboDataSource()
        {
            // Clearing the DataSource before assigning the list makes the combo rebuild its items
            // even when the same list instance is bound again, as happens after a save.
            cmbMacroList.DataSource = null;
            cmbMacroList.Refresh();
            cmbMacroList.DataSource = _allMacros.ListOfMacros;
            // Each Macro is shown by its Name property, not by ToString.
            cmbMacroList.DisplayMember = "Name";
        }

        void setStepListBoxDataSource()
        {
            // Without a macro there are no steps to show, and the list box and name box keep their
            // previous contents.
            if (_selectedMacro == null) return;

            lbSteps.DataSource = _selectedMacro.ListOfSteps.ListOfSteps;
            //cool trick to show a string presentation of the object in a listbox
            lbSteps.DisplayMember = "StepDescription";
            // Each item's value is the step's ID. focusAppropriateStepInStepList reads the ID from
            // the cast Step, not through this value.
            lbSteps.ValueMember = "ID";
            // Keeps the rename box in step with the chosen macro, so onBtnSaveMacroClick writes
            // back the name shown here.
            txtMacroName.Text = _selectedMacro.Name;
        }

        void onBtnSaveMacroClick(object sender, EventArgs e)
        {
            _selectedMacro.Name = txtMacroName.Text;
            // The rename goes into the object already in _allMacros, so rebinding the same
            // collection below shows the new name without a reload.
            _selectedMacro.Save();

            setComboDataSource();
        }

        void onBTNNewMacroClick(object sender, EventArgs e)
        {
            Macro nm = new Macro();
            // A new macro is saved with ID 0, sort order 0 and the parent job of the currently
            // chosen macro, or a null parent when none is chosen.
            nm.ID = 0;
            nm.ParentJob = _selectedMacro == null ? null : _selectedMacro.ParentJob;
            nm.Name = "New Macro";
            nm.SortOrder = 0;

            nm.Save();
            // The collection is reloaded so the saved macro appears in the combo. The selection is
            // then whatever the rebind chooses, not necessarily the new macro.
            _allMacros = new MacroCollection();
            setComboDataSource();
        }
        void onBtnUpArrowClick(object sender, EventArgs e)
        {
            // With no step chosen there is nothing to move.
            if (lbSteps.SelectedItem == null) return;
            // Kept because rebinding the list box raises onLbStepsIndexChanged, which overwrites
            // _selectedStep.
            Step oldStep = _selectedStep;
            // The up button calls LowerSortOrder and the down button calls RaiseSortOrder. The
            // steps are then reloaded and rebound so the list shows the new order.
            _selectedStep.LowerSortOrder();
            _selectedMacro.InitializeListOfSteps();
            setStepListBoxDataSource();
            // The moved step is selected again, so repeated clicks keep moving the same step.
            focusAppropriateStepInStepList(oldStep);
        }

        void onBtnDownArrowClick(object sender, EventArgs e)
        {
            if (lbSteps.SelectedItem == null) return;
            // Same sequence as the up button, using RaiseSortOrder.
            Step oldStep = _selectedStep;
            _selectedStep.RaiseSortOrder();
            _selectedMacro.InitializeListOfSteps();
            setStepListBoxDataSource();

            focusAppropriateStepInStepList(oldStep);
        }

        /// <summary>
        /// Selects the first list item whose ID matches the given step, comparing IDs rather than
        /// references because the reload builds new Step objects. If nothing matches, the selection
        /// is left as the rebind set it. SetSelected raises onLbStepsIndexChanged, so _selectedStep
        /// becomes the reloaded object.
        /// </summary>
        void focusAppropriateStepInStepList(Step selectedStep)
        {
            int i = 0;
            foreach(object o in lbSteps.Items)
            {
                try
                {
                    if (((Step)o).ID == selectedStep.ID)
                    {
                        lbSteps.SetSelected(i, true);
                        return;
                    }
                    i++;
                }
                catch { }
            }
        }
        void onLbStepsIndexChanged(object sender, EventArgs e)
        {
            // When nothing is selected, SelectedItem is null and the cast gives a null
            // _selectedStep.
            _selectedStep = (Step)lbSteps.SelectedItem;
        }

        void onCmbActionTypeIndexChanged(object sender, EventArgs e)
        {
            // The checks compare the combo's text with StepType names, because
            // setDataSourceForActionTypeCombo fills the combo with those names. Each branch sets
            // only the labels it shows. Hidden labels keep their old text, and text that matches
            // no branch changes nothing.
            if (cmbActionType.Text == "ApplicationClose")
            {
                lblArguments1.Text = "App Name";
                rtxtNotes.Text = "This option looks for an application's title bar, in order to close the application";
                setArgumentControlVisibility(ArgumentVisibilityState.Argument1);
            }
            else if (cmbActionType.Text == "KeyPress")
            {
                lblArguments1.Text = "Key to press";
                // The examples use SendKeys syntax, where braces name a special key and % means
                // Alt.
                rtxtNotes.Text = "To send system keys, reference Microsoft's documentation on SendKeys.Send()." + Environment.NewLine;
                rtxtNotes.Text += "Examples are: " + Environment.NewLine;
                rtxtNotes.Text += "\tEnter key: {ENTER}" + Environment.NewLine;
                rtxtNotes.Text += "\tTab key: {TAB}" + Environment.NewLine;
                rtxtNotes.Text += "\tAlt-F4: %({F4})" + Environment.NewLine;
                setArgumentControlVisibility(ArgumentVisibilityState.Argument1);

            }
            else if (cmbActionType.Text == "ApplicationOpen")
            {
                lblArguments1.Text = "Application";
                lblArguments2.Text = "Arguments";
                rtxtNotes.Text = "If you are starting an application that requires arguments at the end, put that in the Arguments textbox" + Environment.NewLine + "Also remember to include the whole directory of the application in the 'Application' textbox";
                setArgumentControlVisibility(ArgumentVisibilityState.Argument1And2);

            }
            else if (cmbActionType.Text == "Sleep")
            {
                lblArguments1.Text = "Sleep time (ms)";
                rtxtNotes.Text = "Sleep time in milliseconds.  1 second=1000 milliseconds";
                setArgumentControlVisibility(ArgumentVisibilityState.Argument1);

            }
            else if (cmbActionType.Text == "ModifyControl")
            {
                lblArguments1.Text = "Screen Title";
                lblArguments2.Text = "Text Box";
                lblArguments3.Text = "Text";
                rtxtNotes.Text = "This adds the text to the named text box on the screen whose title contains the screen title";
                setArgumentControlVisibility(ArgumentVisibilityState.Argument1And2And3);
            }
            else if (cmbActionType.Text == "ClickButton")
            {
                lblArguments1.Text = "Button text";
                rtxtNotes.Text = "Enter the text that the button will contain";
                setArgumentControlVisibility(ArgumentVisibilityState.Argument1);
            }
            else if (cmbActionType.Text == "BringApplicationToFront")
            {
                // This returns without touching the fields; its one argument box is always shown.
                return;
            }
            else if (cmbActionType.Text == StepType.LogCurrentScreen.ToString())
            {
                lblArguments1.Text = "No ahrguments";
                rtxtNotes.Text = "This step type will log the screen title bar to the Automation Log";
                setArgumentControlVisibility(ArgumentVisibilityState.Argument1);

            }
            else if (cmbActionType.Text == StepType.Log.ToString())
            {
                lblArguments1.Text = "Text to log";
                rtxtNotes.Text = "With a 'Log' step type, you can put debug information into the AutomationLog";
                setArgumentControlVisibility(ArgumentVisibilityState.Argument1);

            }
            else if (cmbActionType.Text == "EnsureScreenTitle")
            {
                lblArguments1.Text = "Screen Title";
                lblArguments2.Text = "Fail Action";
                lblArguments3.Text = "Key To Press";
                // The fail action box is prefilled with STOP, one of the two values the notes
                // below list.
                txtArguments2.Text = "STOP";
                rtxtNotes.Text = "This ensures that the screen the job is on is the correct one";
                rtxtNotes.Text += Environment.NewLine + Environment.NewLine;
                rtxtNotes.Text += "Appropriate Values: " + Environment.NewLine;
                rtxtNotes.Text += "STOP" + Environment.NewLine;
                rtxtNotes.Text += "PRESSKEY" + Environment.NewLine;
                rtxtNotes.Text += Environment.NewLine + "If choosing PRESSKEY, enter a key to press";
                setArgumentControlVisibility(ArgumentVisibilityState.Argument1And2And3);
            }
        }
        /// <summary>
        /// The matching branch builds one StepArgument with Order 0, whose string joins the boxes
        /// with ';' in box order; for example, ApplicationOpen with "app.exe" and "-x" stores
        /// "app.exe;-x". The new step's SortOrder is the current step count (3 for a macro with
        /// three loaded steps), which places it after the loaded steps.
        /// </summary>
        void onBtnSaveStep(object sender, EventArgs e)
        {
            StepArgument sa;
            Step s;
            

            if (cmbActionType.Text == "ApplicationClose")
            {
                sa = new StepArgument();
                sa.ArgumentString = txtArguments1.Text;
                sa.Order = 0;

                s = new Step(_selectedMacro);
                s.Name = txtStepName.Text;
                s.ParentMacro = _selectedMacro;
                s.SortOrder = _selectedMacro.ListOfSteps.ListOfSteps.Count;
                s.Type = StepType.ApplicationClose;
                s.Save(_selectedMacro, sa);
            }
            else if (cmbActionType.Text == "KeyPress")
            {
                sa = new StepArgument();
                sa.ArgumentString = txtArguments1.Text;
                sa.Order = 0;

                s = new Step(_selectedMacro);
                s.Name = txtStepName.Text;
                s.ParentMacro = _selectedMacro;
                s.SortOrder = _selectedMacro.ListOfSteps.ListOfSteps.Count;
                s.Type = StepType.KeyPress;
                s.Save(_selectedMacro, sa);
            }
            else if (cmbActionType.Text == "ApplicationOpen")
            {
                sa = new StepArgument();
                sa.ArgumentString = txtArguments1.Text + ";" + txtArguments2.Text;
                sa.Order = 0;

                s = new Step(_selectedMacro);
                s.Name = txtStepName.Text;
                s.ParentMacro = _selectedMacro;
                s.SortOrder = _selectedMacro.ListOfSteps.ListOfSteps.Count;
                s.Type = StepType.ApplicationOpen;
                s.Save(_selectedMacro, sa);
            }
            else if (cmbActionType.Text == "Sleep")
            {
                sa = new StepArgument();
                sa.ArgumentString = txtArguments1.Text;
                sa.Order = 0;

                s = new Step(_selectedMacro);
                s.Name = txtStepName.Text;
                s.ParentMacro = _selectedMacro;
                s.SortOrder = _selectedMacro.ListOfSteps.ListOfSteps.Count;
                s.Type = StepType.Sleep;
                s.Save(_selectedMacro, sa);
            }
            else if (cmbActionType.Text == "ModifyControl")
            {
                sa = new StepArgument();
                sa.ArgumentString = txtArguments1.Text + ";" + txtArguments2.Text + ";" + txtArguments3.Text;
                sa.Order = 0;

                s = new Step(_selectedMacro);
                s.Name = txtStepName.Text;
                s.ParentMacro = _selectedMacro;
                s.SortOrder = _selectedMacro.ListOfSteps.ListOfSteps.Count;
                s.Type = StepType.ModifyControl;
                s.Save(_selectedMacro, sa);
            }
            else if (cmbActionType.Text == "ClickButton")
            {
                sa = new StepArgument();
                sa.ArgumentString = txtArguments1.Text;
                sa.Order = 0;

                s = new Step(_selectedMacro);
                s.Name = txtStepName.Text;
                s.ParentMacro = _selectedMacro;
                s.SortOrder = _selectedMacro.ListOfSteps.ListOfSteps.Count;
                s.Type = StepType.ClickButton;
                s.Save(_selectedMacro, sa);
            }
            else if (cmbActionType.Text == "BringApplicationToFront")
            {
                sa = new StepArgument();
                sa.ArgumentString = txtArguments1.Text;
                sa.Order = 0;

                s = new Step(_selectedMacro);
                s.Name = txtStepName.Text;
                s.ParentMacro = _selectedMacro;
                s.SortOrder = _selectedMacro.ListOfSteps.ListOfSteps.Count;
                s.Type = StepType.BringApplicationToFront;
                s.Save(_selectedMacro, sa);
            }
            else if (cmbActionType.Text == "EnsureScreenTitle")
            {
                sa = new StepArgument();
                sa.ArgumentString = txtArguments1.Text + ";" + txtArguments2.Text + ";" + txtArguments3.Text;
                sa.Order = 0;

                s = new Step(_selectedMacro);
                s.Name = txtStepName.Text;
                s.ParentMacro = _selectedMacro;
                s.SortOrder = _selectedMacro.ListOfSteps.ListOfSteps.Count;
                s.Type = StepType.EnsureScreenTitle;
                s.Save(_selectedMacro, sa);
            }
            else if (cmbActionType.Text == StepType.Log.ToString())
            {
                sa = new StepArgument();
                sa.ArgumentString = txtArguments1.Text;
                sa.Order = 0;

                s = new Step(_selectedMacro);
                s.Name = txtStepName.Text;
                s.ParentMacro = _selectedMacro;
                s.SortOrder = _selectedMacro.ListOfSteps.ListOfSteps.Count;
                s.Type = StepType.Log;
                s.Save(_selectedMacro, sa);
            }
            else if (cmbActionType.Text == StepType.LogCurrentScreen.ToString())
            {
                sa = new StepArgument();
                // This type ignores the boxes and always stores the fixed separator-only string.
                sa.ArgumentString = ";;";
                sa.Order = 0;

                s = new Step(_selectedMacro);
                s.Name = txtStepName.Text;
                s.ParentMacro = _selectedMacro;
                s.SortOrder = _selectedMacro.ListOfSteps.ListOfSteps.Count;
                s.Type = StepType.LogCurrentScreen;
                s.Save(_selectedMacro, sa);
            }


            // The steps are reloaded and the fields reset even when no branch matched, for example
            // with no action type chosen, in which case nothing is saved.
            _selectedMacro.InitializeListOfSteps();
            setStepListBoxDataSource();

            //clear text boxes
            cmbActionType.SelectedIndex = -1;
            txtArguments1.Text = string.Empty;
            txtArguments2.Text = string.Empty;
            txtArguments3.Text = string.Empty;
            txtStepName.Text = string.Empty;
        }

        void onFormLoad(object sender, EventArgs e)
        {
            setDataSourceForActionTypeCombo();
        }

        void setDataSourceForActionTypeCombo()
        {
            // Clearing first means the combo holds each StepType name only once, in enum order.
            cmbActionType.Items.Clear();

            foreach (StepType actionType in Enum.GetValues(typeof(StepType)))
            {
                cmbActionType.Items.Add(actionType.ToString());
            }

        }

        void onCmbMacroListIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when the bound list is empty or while it is being cleared, and
            // setStepListBoxDataSource ignores a null macro.
            _selectedMacro = (Macro)cmbMacroList.SelectedItem;
            setStepListBoxDataSource();
        }

        void onBtnDeleteStepClick(object sender, EventArgs e)
        {
            // After Delete the steps are reloaded and rebound. The remaining steps keep whatever
            // sort orders Delete leaves them. With no step chosen there is nothing to delete.
            if (lbSteps.SelectedItem == null) return;
            // The step deleted is _selectedStep, which equals the highlighted item as long as
            // onLbStepsIndexChanged has run for the current selection.
            _selectedStep.Delete();
            _selectedMacro.InitializeListOfSteps();
            setStepListBoxDataSource();
        }

        /// <summary>
        /// Shows the first argument row, the first two rows, or, for any other state, all three
        /// rows. Label text is set by the caller, not here.
        /// </summary>
        void setArgumentControlVisibility(ArgumentVisibilityState visibility)
        {
            if (visibility == ArgumentVisibilityState.Argument1)
            {
                lblArguments1.Visible = true;
                txtArguments1.Visible = true;
                lblArguments2.Visible = false;
                txtArguments2.Visible = false;
                lblArguments3.Visible = false;
                txtArguments3.Visible = false;
                return;
            }
            else if (visibility == ArgumentVisibilityState.Argument1And2)
            {
                lblArguments1.Visible = true;
                txtArguments1.Visible = true;
                lblArguments2.Visible = true;
                txtArguments2.Visible = true;
                lblArguments3.Visible = false;
                txtArguments3.Visible = false;
                return;
            }
            else
            {
                lblArguments1.Visible = true;
                txtArguments1.Visible = true;
                lblArguments2.Visible = true;
                txtArguments2.Visible = true;
                lblArguments3.Visible = true;
                txtArguments3.Visible = true;
                return;
            }
        }
    }
}
