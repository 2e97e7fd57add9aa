using System.Windows.Forms;

namespace CRMRecoverer
{
    /// <summary>
    /// Shows a message with its details behind a link. MainPage reuses it as the results window
    /// by hiding linkLabel1 and showing label1, which holds the details.
    /// </summary>
    public partial class ErrorWindow : Form
    {
        public ErrorWindow(string message, string details)
        {
            InitializeComponent();
            lblMessage.Text = message;
            label1.Text = details;
            linkLabel1.Top = label1.Top = lblMessage.Bottom + 12;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            label1.Visible = true;
            linkLabel1.Visible = false;
        }
    }
}
