using System;
using System.Windows.Forms;
using TestAutomation.BusinessLogic.Projects;
using TestAutomation.BusinessLogic.Projects.Collections;
using TestAutomation.BusinessLogic.Security;
using TestAutomation.UI.Reports;

namespace TestAutomation.UI
{
    /// <summary>
    /// The main window: after the login, the projects the user may view, and for the chosen
    /// project its requirements, defects and test cases, with the steps and runs of a test case.
    /// </summary>
    public partial class frmProjectManagement : Form
    {
        private Security _securityObject;
        private bool _stepEditorIsOpen;

        public frmProjectManagement()
        {
            InitializeComponent();
        }

        public bool StepEditorIsOpen
        {
            get { return _stepEditorIsOpen; }
            set { _stepEditorIsOpen = value; }
        }

        private void onFormLoad(object sender, EventArgs e)
        {
            // Closing the login without logging in ends the application: frmLogin tells the user and
            // calls Application.Exit, which under Mono disposes this form before Application.Run's
            // loop has started, so that loop would never end; the process ends here instead.
            frmLogin login = new frmLogin();
            login.ShowDialog();
            if (!login.IsLoggedIn)
                Environment.Exit(0);
            // Under Mono a dialog that hides itself instead of closing leaves this form disabled.
            Enabled = true;

            _securityObject = login.SecurityObject;
            Text = "TestAutomation - " + _securityObject.FullName;
            _cmbProjects.DataSource = _securityObject.ViewableProjects.ListOfProjects;
            _cmbProjects.DisplayMember = "Name";
        }

        private void oncmbProjectsSelectedIndexChanged(object sender, EventArgs e)
        {
            Project project = _cmbProjects.SelectedItem as Project;
            if (project == null)
                return;

            _lbRequirements.Items.Clear();
            foreach (Requirement requirement in project.Requirements.ListOfMembers)
                _lbRequirements.Items.Add(requirement.ListBoxLabel);
            _rtxtRequirement.Text = string.Empty;

            _lbDefects.DataSource = new DefectCollection(project).ListOfMembers;
            _lbDefects.DisplayMember = "Name";
            // Steps and runs are those of the chosen test case: choosing one fills them again, and a
            // project without test cases leaves them empty.
            _lbSteps.DataSource = null;
            _lbRuns.DataSource = null;
            _lbTestCases.DataSource = project.TestCases.ListOfMembers;
            _lbTestCases.DisplayMember = "Name";
        }

        private void onlbRequirementsSelectedIndexChanged(object sender, EventArgs e)
        {
            // The requirement is found again from its list label, as Requirement(text, project) does.
            if (_lbRequirements.SelectedItem != null)
                _rtxtRequirement.Text = new Requirement((string)_lbRequirements.SelectedItem, (Project)_cmbProjects.SelectedItem).OutputString;
        }

        private void onlbTestCasesSelectedIndexChanged(object sender, EventArgs e)
        {
            TestCase testCase = _lbTestCases.SelectedItem as TestCase;
            if (testCase == null)
                return;

            _lbSteps.SetDataSource(testCase.Steps);
            _lbRuns.DataSource = new TestCaseRunCollection(testCase).ListOfMembers;
            _lbRuns.DisplayMember = "OutputString";
        }

        private void onlbStepsDoubleClick(object sender, EventArgs e)
        {
            if (!_stepEditorIsOpen)
                _pnlStepEditor.ShowEditor();
        }

        private void onbtnAddDefectNoteClick(object sender, EventArgs e)
        {
            if (_lbDefects.SelectedItem != null)
                new frmAddDefectNote((Defect)_lbDefects.SelectedItem, _securityObject).ShowDialog(this);
        }

        private void onmnuDefectReportClick(object sender, EventArgs e)
        {
            new frmReportViewer("DefectReport.rpt").Show();
        }

        private void onmnuUserIdentifiedDefectsClick(object sender, EventArgs e)
        {
            new frmReportViewer("UserIdentifiedDefects.rpt").Show();
        }

        private void onmnuDefectCountByProjectClick(object sender, EventArgs e)
        {
            new frmReportViewer("DefectCountByProject").Show();
        }

        private void onmnuMacroManagerClick(object sender, EventArgs e)
        {
            new frmMacroManager().Show();
        }
    }
}
