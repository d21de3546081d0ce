using System;
using System.Windows.Forms;

namespace TestAutomation.AccessLayers
{
    /// <summary>
    /// Drives the screen under test, which is the active window, through what Windows Forms offers:
    /// the active form and its title, its controls found by their text or name, and SendKeys.
    /// </summary>
    public class UIAccess
    {
        public string GetScreenTitle()
        {
            return activeScreen().Text;
        }

        public bool CurrentScreenContainsText(string text)
        {
            Form screen = Form.ActiveForm;
            return screen != null && screen.Text.Contains(text);
        }

        /// <summary>
        /// Clicks the first button of the active screen whose text, without its '&amp;' mnemonic
        /// marks, is the given text; false when there is none.
        /// </summary>
        public bool ClickButton(string buttonText)
        {
            Button button = findButton(activeScreen(), buttonText);
            if (button == null)
                return false;
            button.PerformClick();
            return true;
        }

        /// <summary>
        /// Adds the text to the end of the named text box on the open screen whose title contains
        /// screenTitle.
        /// </summary>
        public void AddTextToTextBox(string screenTitle, string textBoxName, string text)
        {
            foreach (Form screen in Application.OpenForms)
            {
                if (!screen.Text.Contains(screenTitle))
                    continue;
                foreach (Control control in screen.Controls.Find(textBoxName, true))
                {
                    if (control is TextBoxBase)
                    {
                        ((TextBoxBase)control).AppendText(text);
                        return;
                    }
                }
            }
            throw new Exception("No text box " + textBoxName + " on a screen titled " + screenTitle);
        }

        /// <summary>
        /// Sends keys in SendKeys notation to the focused control; with wait, returns once they
        /// have been processed.
        /// </summary>
        public void SendSystemKeyToBuffer(string keys, bool wait)
        {
            if (wait)
                SendKeys.SendWait(keys);
            else
                SendKeys.Send(keys);
        }

        public void PressKey(string key)
        {
            SendSystemKeyToBuffer(key, true);
        }

        private static Form activeScreen()
        {
            Form screen = Form.ActiveForm;
            if (screen == null)
                throw new Exception("No screen is active");
            return screen;
        }

        private static Button findButton(Control parent, string buttonText)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is Button && control.Text.Replace("&", "") == buttonText)
                    return (Button)control;
                Button inside = findButton(control, buttonText);
                if (inside != null)
                    return inside;
            }
            return null;
        }
    }
}
