/*
 * Tests the frmProjectManagement window end to end: the login with a wrong and then a right
 * password, project switching and the lists that follow the selection, and step editing with a
 * mouse click and keys sent through xdotool. It also covers defect notes, every menu item, and the
 * application ending when its login is closed. Modal dialogs are answered by callbacks given to
 * Ui.WhileModal before the action that opens them. The close-login test starts TestAutomation.exe
 * under mono as its own process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TestAutomation.BusinessLogic;
using TestAutomation.BusinessLogic.Projects;
using TestAutomation.BusinessLogic.Projects.Collections;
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
            // The requirement, defect, test case, step and run checked below are the rows TestData
            // stores for this prefix.
            TestData data = new TestData("Main window");
            // Another project's requirement with the same sort order and name.
            TestData twin = new TestData("Main window's twin");
            new DatabaseMemberCollection().Add(new Requirement(twin.Project) { Name = "Main window requirement", Description = "The twin's", SortOrder = 1, Type = new RequirementType() });
            frmProjectManagement main = new frmProjectManagement();
            bool errorShown = false;
            // The callbacks run in turn: a wrong password, then closing the error dialog and
            // recording that it appeared, then the admin login.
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
            // Requirements are listed as sort order, a dot, two spaces and the name.
            Assert.Equal(new object[] { "1.  Main window requirement" }, requirements.Items.Cast<object>());
            requirements.SelectedIndex = 0;
            Assert.Contains("It's described", Ui.Find<RichTextBox>(main, "_rtxtRequirement").Text);
            Assert.Equal("Main window defect", Ui.Find<ListBox>(main, "_lbDefects").Text);
            ListBox testCases = Ui.Find<ListBox>(main, "_lbTestCases");
            testCases.SelectedIndex = 0;
            Assert.Equal("Open", Ui.Find<ListBox>(main, "_lbSteps").Items.Cast<TestCaseStep>().Single().Name);
            Assert.Equal("First run", Ui.Find<ListBox>(main, "_lbRuns").Items.Cast<TestCaseRun>().Single().Description);
            choose(main, twin.Project);
            requirements.SelectedItem = "1.  Main window requirement";
            Assert.Contains("The twin's", Ui.Find<RichTextBox>(main, "_rtxtRequirement").Text);

            // Switching to a project with no test case steps or runs empties both lists.
            choose(main, new ProjectCollection().ListOfProjects.Single(p => p.Name == "First Project"));
            Assert.Empty(Ui.Find<ListBox>(main, "_lbSteps").Items);
            Assert.Empty(Ui.Find<ListBox>(main, "_lbRuns").Items);
            main.Close();
        }

        [Fact]
        public void ClosingTheLoginWithoutLoggingInEndsTheApplication()
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestAutomation.exe") + "\"");
            start.UseShellExecute = false;
            using (Process application = Process.Start(start))
            {
                try
                {
                    // The window manager closes the login, as Alt+F4 does for a user; the notice
                    // that follows has no title, and Return answers its OK.
                    Assert.NotNull(Ui.Xdotool("search --sync --onlyvisible --name \"^TestAutomation Login$\" windowactivate --sync key alt+F4"));
                    // The loop polls the active window's name every 100 ms for up to 10 seconds,
                    // until it is the empty name of the notice.
                    string active = null;
                    for (DateTime deadline = DateTime.Now.AddSeconds(10); active != string.Empty && DateTime.Now < deadline; Thread.Sleep(100))
                        active = Ui.Xdotool("getactivewindow getwindowname");
                    Assert.Equal(string.Empty, active);
                    Ui.Xdotool("key Return");
                    // WaitForExit returns false if 10000 ms pass without the process ending.
                    Assert.True(application.WaitForExit(10000));
                }
                finally
                {
                    // Any process still running is killed so it does not outlive the test.
                    if (!application.HasExited)
                        application.Kill();
                }
            }
        }

        [Fact]
        public void AStepEditedWithCtrlSIsStoredAndEscLeavesItUnchanged()
        {
            TestData data = new TestData("Step editor");
            frmProjectManagement main = Ui.LogIn();
            choose(main, data.Project);
            TestCaseStepListBox steps = Ui.Find<TestCaseStepListBox>(main, "_lbSteps");

            // Ctrl+S saves: the text before the separator becomes the name and the text after it
            // the description.
            edit(main, steps, "Login" + Separator + "Type the user's name", "ctrl+s");
            Assert.Equal("Login", ((TestCaseStep)steps.Items[0]).Name);
            TestCaseStep stored = (TestCaseStep)data.TestCase.Steps.ListOfMembers.Single();
            Assert.Equal("Type the user's name", stored.StepDescription);

            // Escape leaves the editor without saving, so the stored step keeps its name and
            // description.
            edit(main, steps, "Changed" + Separator + "Changed", "Escape");
            stored = (TestCaseStep)data.TestCase.Steps.ListOfMembers.Single();
            Assert.Equal("Login", stored.Name);
            Assert.Equal("Type the user's name", stored.StepDescription);
            main.Close();
        }

        /// <summary>
        /// Selects the project by ID. If it is not listed, FindIndex gives -1, which clears the
        /// selection.
        /// </summary>
        private static void choose(frmProjectManagement main, Project project)
        {
            ComboBox projects = Ui.Find<ComboBox>(main, "_cmbProjects");
            projects.SelectedIndex = projects.Items.Cast<Project>().ToList().FindIndex(p => p.ID == project.ID);
        }

        /// <summary>
        /// Opens the editor on the first step, replaces its text, clicks the middle of the editor
        /// and sends the keys. The editor must be closed afterwards.
        /// </summary>
        private static void edit(frmProjectManagement main, TestCaseStepListBox steps, string text, string keys)
        {
            steps.SelectedIndex = 0;
            Ui.Raise(steps, "OnDoubleClick", EventArgs.Empty);
            Assert.True(main.StepEditorIsOpen);
            RichTextBox editor = Ui.Find<Panel>(main, "_pnlStepEditor").Controls.OfType<RichTextBox>().Single();
            editor.Text = text;
            // The click and the keys come through the X display, as a user's do.
            System.Drawing.Point inside = editor.PointToScreen(new System.Drawing.Point(editor.Width / 2, editor.Height / 2));
            // PointToScreen gives screen coordinates for the click into the editor.
            Ui.Xdotool("mousemove " + inside.X + " " + inside.Y + " click 1 key " + keys);
            Ui.Pump(100);
            Assert.False(main.StepEditorIsOpen);
        }

        [Fact]
        public void ANoteAddedToADefectIsStoredAndTheMenuOpensEachForm()
        {
            TestData data = new TestData("Defect note");
            frmProjectManagement main = Ui.LogIn();
            choose(main, data.Project);
            Ui.Find<ListBox>(main, "_lbDefects").SelectedIndex = 0;
            string signature = null;
            // The note form opens already holding the user's signature, and the test appends its
            // text after it.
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
            // This click opens the modal note form that the callback above fills in and saves.
            Ui.Find<Button>(main, "_btnAddDefectNote").PerformClick();
            Assert.Equal("[ADMIN ADMIN]" + Environment.NewLine, signature);
            DatabaseMemberCollection notes = new DatabaseMemberCollection();
            notes.LoadAllActiveRecords("DEFECTNOTE");
            // The stored description starts with the signature, hence EndsWith.
            Assert.Contains(notes.ListOfMembers.Cast<DefectNote>(), n => n.Description.EndsWith("Seen again"));

            MenuStrip menu = Ui.Find<MenuStrip>(main, "_mnuMain");
            foreach (ToolStripMenuItem top in menu.Items)
                foreach (ToolStripItem item in top.DropDownItems)
                    item.PerformClick();
            Ui.Pump();
            Assert.Equal(3, Application.OpenForms.OfType<frmReportViewer>().Count());
            Assert.Single(Application.OpenForms.OfType<frmMacroManager>());
            // OpenForms is copied with ToList because closing forms changes it during the loop.
            foreach (Form form in Application.OpenForms.OfType<Form>().ToList())
                form.Close();
        }
    }
}
