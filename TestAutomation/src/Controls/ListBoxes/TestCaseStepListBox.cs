using System.Windows.Forms;
using TestAutomation.BusinessLogic;

namespace TestAutomation.Controls.ListBoxes
{
    /// <summary>
    /// Lists the steps of a test case by name; the items are the TestCaseStep objects.
    /// </summary>
    public class TestCaseStepListBox : ListBox
    {
        public void SetDataSource(DatabaseMemberCollection steps)
        {
            DataSource = null;
            DataSource = steps.ListOfMembers;
            DisplayMember = "Name";
        }
    }
}
