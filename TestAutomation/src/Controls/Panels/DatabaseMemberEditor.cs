using System.Windows.Forms;
using TestAutomation.Controls.ListBoxes;

namespace TestAutomation.Controls.Panels
{
    /// <summary>
    /// A panel that opens over a list box to edit the member chosen in it, in a text box it creates.
    /// </summary>
    public class DatabaseMemberEditor : Panel
    {
        protected TestCaseStepListBox _owner;
        protected RichTextBox _editorTextBox;
    }
}
