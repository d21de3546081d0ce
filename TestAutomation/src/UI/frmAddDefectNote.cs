/*
 * Lets the user write a note on a defect. On load the box is prefilled with the logged-in user's
 * full name in brackets and a newline. Add inserts the whole text as an active note on the given
 * defect and closes the form.
 */
using System;
using System.Windows.Forms;
using TestAutomation.BusinessLogic.Projects;
using TestAutomation.BusinessLogic.Security;

namespace TestAutomation.UI
{
    public partial class frmAddDefectNote : Form
    {
        Defect _defect;
        Security _securityObject;
        public frmAddDefectNote(Defect defect, Security securityObject)
        {
            _securityObject = securityObject;
            _defect = defect;
            InitializeComponent();
        }

        void onFormLoad(object sender, EventArgs e)
        {
            _rtxtAddDefectNote.Text = "[" + _securityObject.FullName + "]" + Environment.NewLine;
        }

        void onbtnAddNoteClick(object sender, EventArgs e)
        {
            // The name prefix stays in the saved description unless the user deletes it.
            DefectNote note = new DefectNote(_defect)
            {
                Description = _rtxtAddDefectNote.Text,
                IsActive = true
            };

            note.Insert();
            this.Close();
        }
    }
}
