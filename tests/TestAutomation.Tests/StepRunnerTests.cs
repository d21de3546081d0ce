/*
 * Runs each macro step runner against a real form that the test shows and activates, holding a
 * text box and an OK button, all through one UIAccess. step builds a Step whose single argument
 * string carries the runner's fields separated by semicolons, as in Under Test;txtName;typed. Each
 * Run result is asserted, and its effects are checked on the controls and in AutomationLog.txt.
 */
using System.IO;
using System.Windows.Forms;
using TestAutomation.AccessLayers;
using TestAutomation.BusinessLogic.Jobs.Macros.Steps;
using TestAutomation.BusinessLogic.Jobs.Macros.Steps.StepRunners;
using Xunit;

namespace TestAutomation.Tests
{
    [Collection("Database")]
    public class StepRunnerTests
    {
        /// <summary>
        /// Only one argument is added; each runner here reads its settings from that one string.
        /// </summary>
        private static Step step(string argument)
        {
            Step step = new Step(null);
            step.Arguments.ListOfArguments.Add(new StepArgument { ArgumentString = argument });
            return step;
        }

        [Fact]
        public void EachRunnerActsOnTheActiveScreen()
        {
            Form screen = new Form { Text = "Screen Under Test" };
            TextBox name = new TextBox { Name = "txtName" };
            Button ok = new Button { Text = "&OK", Top = 40 };
            bool clicked = false;
            ok.Click += (sender, e) => clicked = true;
            screen.Controls.Add(name);
            screen.Controls.Add(ok);
            screen.Show();
            screen.Activate();
            // A second of message pumping lets the form become the active window before the
            // runners look for the active screen.
            Ui.Pump(1000);
            name.Focus();
            UIAccess ui = new UIAccess();

            Assert.True(new CurrentScreenLogger(step(";;"), 0, ui).Run());
            // "OK" finds the button whose text is "&OK", where the ampersand only marks the access
            // key.
            Assert.True(new ButtonClicker(step("OK"), 0, ui).Run());
            Assert.True(clicked);
            Assert.False(new ButtonClicker(step("Missing"), 0, ui).Run());
            string log = File.ReadAllText("AutomationLog.txt");
            Assert.Contains("] Current screen: Screen Under Test", log);
            Assert.Contains("Unable to Click Button in step 0", log);

            // The title part "Under Test" is only a fragment of the form's title "Screen Under
            // Test".
            Assert.True(new ControlModifier(step("Under Test;txtName;typed"), 0, ui).Run());
            Assert.Equal("typed", name.Text);
            // "+x" is Shift+X, so "typed" becomes "typedX" once the pump below lets the key be
            // processed.
            Assert.True(new KeyPresser(step("+x"), 0, ui).Run());
            Ui.Pump();
            Assert.Equal("typedX", name.Text);

            // A matching title succeeds; for a non-matching title STOP and RETRY fail, while
            // PRESSKEY sends y and succeeds, giving "typedXy".
            Assert.True(new TitleScreenEnsurer(step("Under Test;STOP;"), 0, ui).Run());
            Assert.False(new TitleScreenEnsurer(step("Another Screen;STOP;"), 0, ui).Run());
            Assert.True(new TitleScreenEnsurer(step("Another Screen;PRESSKEY;y"), 0, ui).Run());
            Ui.Pump();
            Assert.Equal("typedXy", name.Text);
            Assert.False(new TitleScreenEnsurer(step("Another Screen;RETRY;"), 0, ui).Run());
            screen.Close();
        }
    }
}
