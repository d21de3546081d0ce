using System;
using System.Linq;
using System.Windows.Forms;
using TestAutomation.BusinessLogic;
using TestAutomation.BusinessLogic.Projects;
using TestAutomation.Controls.ListBoxes;
using TestAutomation.UI;
using TestAutomation.UI.Reports;
using Xunit;

namespace TestAutomation.Tests
{
    [Collection("Database")]
    public class MainWindowTests
    {
        private const string Separator = "\n----------------------------------------\n";

        [Fact]
        public void AWrongPasswordShowsTheErrorAndTheAdministratorThenSeesTheProjectData()
        {
            TestData data = new TestData("Main window");
            frmProjectManagement main = new frmProjectManagement();
            bool errorShown = false;
            Ui.WhileModal(() => Ui.AnswerLogin("wrong"),
                          () =>
                          {
                              Form error = Ui.Open<Form>(f => f.Text == "Login Error");
                              if (error != null)
                                  error.Close();
                              return errorShown = error != null;
                          },
                          () => Ui.AnswerLogin("admin"));
            main.Show();
            Ui.Pump();
            Assert.True(errorShown);
            Assert.True(main.Enabled);

            choose(main, data.Project);
            ListBox requirements = Ui.Find<ListBox>(main, "_lbRequirements");
            Assert.Equal(new object[] { "1.  Main window requirement" }, requirements.Items.Cast<object>());
            requirements.SelectedIndex = 0;
            Assert.Contains("It's described", Ui.Find<RichTextBox>(main, "_rtxtRequirement").Text);
            Assert.Equal("Main window defect", Ui.Find<ListBox>(main, "_lbDefects").Text);
            ListBox testCases = Ui.Find<ListBox>(main, "_lbTestCases");
            testCases.SelectedIndex = 0;
            Assert.Equal("Open", Ui.Find<ListBox>(main, "_lbSteps").Items.Cast<TestCaseStep>().Single().Name);
            Assert.Equal("First run", Ui.Find<ListBox>(main, "_lbRuns").Items.Cast<TestCaseRun>().Single().Description);
            main.Close();
        }

        [Fact]
        public void ClosingTheLoginWithoutLoggingInEndsTheApplication()
        {
            frmProjectManagement main = new frmProjectManagement();
            bool noticeShown = false;
            Ui.WhileModal(() =>
                          {
                              frmLogin login = Ui.Open<frmLogin>();
                              if (login != null)
                                  login.BeginInvoke(new Action(login.Close));
                              return login != null;
                          },
                          () =>
                          {
                              Form notice = Ui.Open<Form>(f => f.GetType().Name == "MessageBoxForm");
                              if (notice != null)
                                  notice.Close();
                              return noticeShown = notice != null;
                          });
            main.Show();
            Ui.Pump();
            Assert.True(noticeShown);
            Assert.False(main.Visible);
        }

        [Fact]
        public void AStepEditedWithCtrlSIsStoredAndEscLeavesItUnchanged()
        {
            TestData data = new TestData("Step editor");
            frmProjectManagement main = Ui.LogIn();
            choose(main, data.Project);
            TestCaseStepListBox steps = Ui.Find<TestCaseStepListBox>(main, "_lbSteps");

            edit(main, steps, "Login" + Separator + "Type the user's name", Keys.Control | Keys.S);
            Assert.False(main.StepEditorIsOpen);
            Assert.Equal("Login", ((TestCaseStep)steps.Items[0]).Name);
            TestCaseStep stored = (TestCaseStep)data.TestCase.Steps.ListOfMembers.Single();
            Assert.Equal("Type the user's name", stored.StepDescription);

            edit(main, steps, "Changed" + Separator + "Changed", Keys.Escape);
            stored = (TestCaseStep)data.TestCase.Steps.ListOfMembers.Single();
            Assert.Equal("Login", stored.Name);
            Assert.Equal("Type the user's name", stored.StepDescription);
            main.Close();
        }

        private static void choose(frmProjectManagement main, Project project)
        {
            ComboBox projects = Ui.Find<ComboBox>(main, "_cmbProjects");
            projects.SelectedIndex = projects.Items.Cast<Project>().ToList().FindIndex(p => p.ID == project.ID);
        }

        private static void edit(frmProjectManagement main, TestCaseStepListBox steps, string text, Keys keys)
        {
            steps.SelectedIndex = 0;
            Ui.Raise(steps, "OnDoubleClick", EventArgs.Empty);
            Assert.True(main.StepEditorIsOpen);
            RichTextBox editor = Ui.Find<Panel>(main, "_pnlStepEditor").Controls.OfType<RichTextBox>().Single();
            editor.Text = text;
            Ui.Raise(editor, "OnKeyDown", new KeyEventArgs(keys));
            Ui.Pump(100);
        }

        [Fact]
        public void ANoteAddedToADefectIsStoredAndTheMenuOpensEachForm()
        {
            TestData data = new TestData("Defect note");
            frmProjectManagement main = Ui.LogIn();
            choose(main, data.Project);
            Ui.Find<ListBox>(main, "_lbDefects").SelectedIndex = 0;
            string signature = null;
            Ui.WhileModal(() =>
            {
                frmAddDefectNote form = Ui.Open<frmAddDefectNote>();
                if (form == null)
                    return false;
                RichTextBox note = Ui.Find<RichTextBox>(form, "_rtxtAddDefectNote");
                signature = note.Text;
                note.AppendText("Seen again");
                Ui.ClickLater(Ui.Find<Button>(form, "_btnAddNote"));
                return true;
            });
            Ui.Find<Button>(main, "_btnAddDefectNote").PerformClick();
            Assert.Equal("[ADMIN ADMIN]" + Environment.NewLine, signature);
            DatabaseMemberCollection notes = new DatabaseMemberCollection();
            notes.LoadAllActiveRecords("DEFECTNOTE");
            Assert.Contains(notes.ListOfMembers.Cast<DefectNote>(), n => n.Description.EndsWith("Seen again"));

            MenuStrip menu = Ui.Find<MenuStrip>(main, "_mnuMain");
            foreach (ToolStripMenuItem top in menu.Items)
                foreach (ToolStripItem item in top.DropDownItems)
                    item.PerformClick();
            Ui.Pump();
            Assert.Equal(3, Application.OpenForms.OfType<frmReportViewer>().Count());
            Assert.Single(Application.OpenForms.OfType<frmMacroManager>());
            foreach (Form form in Application.OpenForms.OfType<Form>().ToList())
                form.Close();
        }
    }
}
