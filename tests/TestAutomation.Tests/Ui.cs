using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TestAutomation.UI;

namespace TestAutomation.Tests
{
    /// <summary>
    /// Drives Windows Forms as a user does: pumps messages, finds controls by name, raises their
    /// events, and acts on modal dialogs from a timer while their loops run.
    /// </summary>
    static class Ui
    {
        public static void Pump(int milliseconds = 300)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Raises an event as the control itself does, through its protected On method.
        /// </summary>
        public static void Raise(Control control, string onMethod, EventArgs e)
        {
            control.GetType().GetMethod(onMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
                   .Invoke(control, new object[] { e });
        }

        public static T Open<T>(Func<T, bool> match = null) where T : Form
        {
            foreach (Form form in Application.OpenForms)
                if (form is T && form.Visible && (match == null || match((T)form)))
                    return (T)form;
            return null;
        }

        /// <summary>
        /// Clicks once the current event is handled, so a dialog that the click opens runs its
        /// loop outside the caller.
        /// </summary>
        public static void ClickLater(Button button)
        {
            button.BeginInvoke(new Action(button.PerformClick));
        }

        /// <summary>
        /// Runs the steps in turn on a timer while a modal loop runs; a step that returns false is
        /// tried again on the next tick. After 30 seconds every open form is closed.
        /// </summary>
        public static void WhileModal(params Func<bool>[] steps)
        {
            Queue<Func<bool>> queue = new Queue<Func<bool>>(steps);
            DateTime deadline = DateTime.Now.AddSeconds(30);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (sender, e) =>
            {
                if (queue.Count > 0 && queue.Peek()())
                    queue.Dequeue();
                if (queue.Count > 0 && DateTime.Now < deadline)
                    return;
                timer.Dispose();
                if (queue.Count > 0)
                    foreach (Form form in Application.OpenForms.OfType<Form>().ToList())
                        form.Close();
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the login dialog of a new main window and shows the window.
        /// </summary>
        public static frmProjectManagement LogIn()
        {
            frmProjectManagement main = new frmProjectManagement();
            WhileModal(() => AnswerLogin("admin"));
            main.Show();
            Pump();
            return main;
        }

        /// <summary>
        /// Runs xdotool on the X display, as a user's keys and window manager act on a program of
        /// its own; returns what it prints, or null when it fails or takes over 30 seconds.
        /// </summary>
        public static string Xdotool(string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo("xdotool", arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start))
            {
                if (!process.WaitForExit(30000))
                    process.Kill();
                return process.HasExited && process.ExitCode == 0 ? process.StandardOutput.ReadToEnd().Trim() : null;
            }
        }

        public static bool AnswerLogin(string password)
        {
            frmLogin login = Open<frmLogin>();
            if (login == null)
                return false;
            Find<TextBox>(login, "_txtUsername").Text = "admin";
            Find<TextBox>(login, "_txtPassword").Text = password;
            ClickLater(Find<Button>(login, "_btnLogin"));
            return true;
        }
    }
}
