/*
 * Lets the user edit the step selected in a TestCaseStepListBox in a rich text box laid over the
 * list, showing the name, a dashed separator line and the description. ShowEditor builds a new
 * text box each time and HideEditor disposes it; both set the parent form's StepEditorIsOpen flag
 * and the _isHidden state. In the text box, Escape drops the edits. Ctrl+S splits the text at the
 * separator back into name and description, saves the step and reloads the list.
 */
using System;
using System.Windows.Forms;
using TestAutomation.BusinessLogic.Projects;
using System.Text.RegularExpressions;
using TestAutomation.Controls.ListBoxes;
using TestAutomation.UI;

namespace TestAutomation.Controls.Panels
{
    class TestCaseStepEditorPanel : DatabaseMemberEditor
    {
        private TestCaseStep _selectedStep;
        private bool _isHidden;
        /// <summary>
        /// The editor text is name + this separator + description, and saving splits at it. Element
        /// 0 is taken as the name and element 1 as the description.
        /// </summary>
        private string _nameDescriptionSeparator = "\n" +
                                                       "----------------------------------------" +
                                                   "\n";

        /// <summary>
        /// Starts hidden and at the list's location, so the panel covers the list when it is shown.
        /// </summary>
        public TestCaseStepEditorPanel(TestCaseStepListBox owner)
        {
            _owner = owner;
            _isHidden = true;
            this.Location = _owner.Location;
        }

        public bool IsHidden
        {
            get
            {
                return _isHidden;
            }
        }

        /// <summary>
        /// Does nothing while no step is selected in the list.
        /// </summary>
        public void ShowEditor()
        {
            if (_owner.SelectedItem != null)
            {

                // The cast fails unless the panel sits on a frmProjectManagement form.
                frmProjectManagement parentForm = (frmProjectManagement)this.FindForm();
                parentForm.StepEditorIsOpen = true;
                _isHidden = false;

                _selectedStep = (TestCaseStep)_owner.SelectedItem;
                _editorTextBox = new RichTextBox();
                _editorTextBox.BackColor = System.Drawing.Color.MintCream;
                setHandlersForTextBox();

                // A null description shows the name and the separator alone, so saving keeps
                // the name.
                if (_selectedStep.StepDescription != null)
                {
                    // An empty name is replaced on the step object itself, before any save; a test
                    // named Login gives "Test Case Step For [Login]".
                    if (_selectedStep.Name == String.Empty)
                        _selectedStep.Name = "Test Case Step For [" + _selectedStep.Test.Name + "]";
                    _editorTextBox.Text = _selectedStep.Name + _nameDescriptionSeparator + _selectedStep.StepDescription;
                }
                else
                    _editorTextBox.Text = _selectedStep.Name + _nameDescriptionSeparator;

                // The text box takes the panel's size, so it fills the whole editor area.
                _editorTextBox.Size = this.Size;
                _editorTextBox.Location = this.Location;
                _editorTextBox.Location.Offset(150, 125);

                this.Controls.Add(_editorTextBox);
                this.Show();
            }
        }

        /// <summary>
        /// Only sets the field; ShowEditor overwrites it from the list's current selection.
        /// </summary>
        public void SetStep(TestCaseStep step)
        {
            _selectedStep = step;
        }

        public void HideEditor()
        {
            frmProjectManagement parentForm = (frmProjectManagement)this.FindForm();
            parentForm.StepEditorIsOpen = false;
            _isHidden = true;
            // The step list takes the focus before the text box goes; under Mono the form's focus
            // would otherwise stay with the disposed text box and no key would reach the window.
            _owner.Focus();
            _editorTextBox.Hide();
            _owner.SelectedIndex = -1;
            _editorTextBox.Dispose();
            this.Hide();
            // Each ShowEditor attaches the handler to a new box, so it is detached here from the
            // disposed one.
            unsetHandlersForTextBox();
        }

        private void setHandlersForTextBox()
        {
            _editorTextBox.KeyDown += oneditorTextBoxKeyDown;
        }

        private void unsetHandlersForTextBox()
        {
            _editorTextBox.KeyDown -= oneditorTextBoxKeyDown;
        }

        private void oneditorTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // The box is disposed right after, so this only discards the edits; the step
                // itself is untouched.
                _editorTextBox.Text = _selectedStep.Name + _nameDescriptionSeparator + _selectedStep.StepDescription;
                HideEditor();
            }
            if (e.Control && e.KeyCode == Keys.S)
            {
                TestCaseStep selectedStep = _selectedStep;

                // Example: "Login" + separator + "Open page" splits into ["Login", "Open page"].
                if (_editorTextBox.Text.Contains(_nameDescriptionSeparator))
                {
                    var nameDescriptionInTextbox = Regex.Split(_editorTextBox.Text, _nameDescriptionSeparator);
                    selectedStep.Name = nameDescriptionInTextbox[0]; //name
                    selectedStep.StepDescription = nameDescriptionInTextbox[1]; //description
                }
                else
                {
                    // Without the separator the whole text becomes the description and the name
                    // falls back to the default built from the test's name.
                    selectedStep.Name = "Test Case Step For [" + _selectedStep.Test.Name + "]";
                    selectedStep.StepDescription = _editorTextBox.Text; //description
                }

                // Update stores the step, and the list is then rebound to the test's steps so it
                // shows the new name.
                selectedStep.Update();
                _owner.SetDataSource(_selectedStep.Test.Steps);
                HideEditor();
            }
        }
    }
}
