/*
 * Checks that the report viewer form binds each listed table to the fixture's server and the
 * TestAutomation database, and that its text changes as the project and user combo boxes are used.
 * Each test opens the viewer through open, which shows it, pumps messages and asserts the table
 * bindings. Later assertions read the same text, which then ends with a selection formula. The
 * tests share the database collection fixture, so they see records that other tests create.
 */
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;
using TestAutomation.BusinessLogic.Security;
using TestAutomation.UI.Reports;
using Xunit;

namespace TestAutomation.Tests
{
    [Collection("Database")]
    public class ReportTests
    {
        private readonly DatabaseFixture _database;

        public ReportTests(DatabaseFixture database)
        {
            _database = database;
        }

        /// <summary>
        /// The form gets 300 ms of message pumping after Show, so the text it fills in while
        /// loading is in place before it is read; each table name must appear together with the
        /// fixture's server name.
        /// </summary>
        private frmReportViewer open(string reportName, string[] tables)
        {
            frmReportViewer viewer = new frmReportViewer(reportName);
            viewer.Show();
            Ui.Pump();
            string text = report(viewer);
            foreach (string table in tables)
                Assert.Contains("Table " + table + ": server " + _database.ServerName + ", database TestAutomation", text);
            return viewer;
        }

        private static string report(Form viewer)
        {
            // The text comes from the first child control of crystalReportViewer1; Ui.Find indexes
            // the search result, so a missing control throws instead of returning null.
            return Ui.Find<CrystalReportViewer>(viewer, "crystalReportViewer1").Controls[0].Text;
        }

        [Fact]
        public void DefectReportIsFilteredByTheChosenProject()
        {
            // The project name holds an apostrophe, so the formula asserted below must show it
            // doubled, as in 'Report''s project'.
            new TestData("Report's project");
            frmReportViewer viewer = open("DefectReport.rpt", new[] { "Project", "Defect" });
            ComboBox projects = Ui.Find<ComboBox>(viewer, "_cmbProject");
            // For this report the user chooser starts disabled.
            Assert.False(Ui.Find<ComboBox>(viewer, "_cmbUser").Enabled);
            projects.SelectedIndex = projects.FindStringExact("Report's project");
            Assert.EndsWith("{Project.Name} = 'Report''s project'", report(viewer));
            viewer.Close();
        }

        [Fact]
        public void UserIdentifiedDefectsIsFilteredByTheChosenUser()
        {
            frmReportViewer viewer = open("UserIdentifiedDefects.rpt", new[] { "Project", "Defect", "TestUser" });
            ComboBox users = Ui.Find<ComboBox>(viewer, "_cmbUser");
            Security admin = users.Items.Cast<Security>().First(u => u.Username == "admin");
            // Clearing the selection first makes the next assignment a change of index even if the
            // admin entry was already selected.
            users.SelectedIndex = -1;
            // The admin entry is listed as ADMIN ADMIN, and the formula filters by the ID of the
            // item whose Username is admin.
            users.SelectedIndex = users.FindStringExact("ADMIN ADMIN");
            Assert.EndsWith("{TestUser.ID} = " + admin.ID, report(viewer));
            viewer.Close();
        }

        [Fact]
        public void DefectCountByProjectHidesBothChoosers()
        {
            frmReportViewer viewer = open("DefectCountByProject", new[] { "Project", "Defect" });
            Assert.False(Ui.Find<ComboBox>(viewer, "_cmbProject").Visible);
            Assert.False(Ui.Find<ComboBox>(viewer, "_cmbUser").Visible);
            viewer.Close();
        }
    }
}
