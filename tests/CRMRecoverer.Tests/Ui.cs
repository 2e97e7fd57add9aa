/*
 * Drives the program's forms from tests: finds controls by name, presses buttons and links, calls
 * protected On... methods by reflection, answers message boxes while collecting their texts, lists
 * open forms, pumps messages until a condition holds, and closes every form. The assembly
 * attribute turns off xUnit's parallel runs, since all of these work on the one process-wide
 * Application.OpenForms list and message loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CRMRecoverer.Tests
{
    /// <summary>Drives the program's windows as a user would, and reads what they show.</summary>
    static class Ui
    {
        public static T Find<T>(Form form, string name) where T : Control
        {
            // Searches child controls at any depth; Single throws when the name matches no control
            // or more than one, and the cast throws when the type differs.
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        public static void ClickLink(Form form, string link)
        {
            LinkLabel label = Find<LinkLabel>(form, link);
            Raise(label, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(label.Links[0]));
        }

        /// <summary>Calls a protected On... method, which raises the event as a user's action does.</summary>
        public static void Raise(Control control, string method, EventArgs args)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(control, new object[] { args });
        }

        /// <summary>Runs the action, answers each message box it shows and returns their texts.</summary>
        public static List<string> Messages(Action action)
        {
            List<string> texts = new List<string>();
            EventHandler answer = (sender, e) =>
            {
                // Runs on Application.Idle, which fires while a modal box's loop waits, so each
                // box is read through its private msgbox_text field and closed, letting the action
                // go on.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    box.Close();
                }
            };
            Application.Idle += answer;
            try
            {
                action();
            }
            finally
            {
                // Unhooked in finally so an action that throws doesn't leave later tests closing
                // message boxes.
                Application.Idle -= answer;
            }
            return texts;
        }

        public static List<T> Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().ToList();
        }

        public static bool WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Pumps messages until the condition holds or ten seconds pass, then checks once more,
            // so a condition met at the last moment still returns true.
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Application.DoEvents();
            }
            return condition();
        }

        public static void CloseAll()
        {
            // Copied to a list first, since closing a form removes it from OpenForms during the
            // loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Close();
            }
        }
    }
}
