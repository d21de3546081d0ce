using System;
using System.Windows.Forms;
using TestAutomation.BusinessLogic.Jobs.Macros.Steps;

namespace TestAutomation
{
    /// <summary>
    /// Edits the name, type and argument of one macro step and saves them.
    /// </summary>
    public partial class frmStepEditor : Form
    {
        Step _step;
        StepArgument _argument;

        public frmStepEditor(Step step)
        {
            _step = step;
            InitializeComponent();
        }

        void onFormLoad(object sender, EventArgs e)
        {
            foreach (StepType stepType in Enum.GetValues(typeof(StepType)))
            {
                cmbActionType.Items.Add(stepType.ToString());
            }

            // A step saved without an argument gets a new one, stored as its first.
            _argument = _step.Arguments.ListOfArguments.Count > 0 ? _step.Arguments.ListOfArguments[0] : new StepArgument();
            txtStepName.Text = _step.Name;
            cmbActionType.Text = _step.Type.ToString();
            txtArgument.Text = _argument.ArgumentString;
        }

        void onBtnSaveClick(object sender, EventArgs e)
        {
            _step.Name = txtStepName.Text;
            _step.Type = (StepType)Enum.Parse(typeof(StepType), cmbActionType.Text);
            _argument.ArgumentString = txtArgument.Text;
            _step.Save(_step.ParentMacro, _argument);
            this.Close();
        }
    }
}
