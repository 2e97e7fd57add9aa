using System;
using System.Drawing;
using System.Windows.Forms;

namespace CRMRecoverer
{
    internal static class MessageBoxHelper
    {
        /// <summary>
        /// Centres the message box that opens next over the given form. The box is looked for
        /// among the open forms once the application goes idle, which happens as soon as the box
        /// waits for the user. Where the box is not a managed form nothing is moved, and no error
        /// here ever stops the message from showing.
        /// </summary>
        public static void PrepToCenterMessageBoxOnForm(Form form)
        {
            EventHandler center = null;
            center = (sender, e) =>
            {
                Application.Idle -= center;
                try
                {
                    foreach (Form box in Application.OpenForms)
                    {
                        if (box != form && box.Modal)
                        {
                            box.Location = new Point(form.Left + (form.Width - box.Width) / 2,
                                form.Top + (form.Height - box.Height) / 2);
                        }
                    }
                }
                catch (Exception)
                {
                }
            };
            Application.Idle += center;
        }
    }
}
