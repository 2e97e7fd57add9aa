/*
 * xUnit tests for the Login window, ErrorWindow and DeviceIdManager's device registration. One
 * DeviceRegistrationService, built from the registration URL in the app settings, serves every
 * test. The constructor re-enables it and deletes the stored device file before each test, and
 * Dispose closes all open forms afterwards. Tests show a Login form, set its controls through Ui,
 * click buttons and compare the message box texts that Ui.Messages collects. Submitting to a
 * loopback port where nothing listens drives device registration and the incorrect-credentials
 * path without any server answering.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.Description;
using System.Windows.Forms;
using CRMRecoverer.Stubs;
using Microsoft.Crm.Services.Utility;
using Xunit;

namespace CRMRecoverer.Tests
{
    public class LoginTests : IDisposable
    {
        // One stand-in for the whole run: Mono's HttpListener does not take a port back at once.
        private static readonly DeviceRegistrationService Registration =
            new DeviceRegistrationService(ConfigurationManager.AppSettings[DeviceIdManager.RegistrationUrlSetting]);

        /// <summary>
        /// Runs before each test; without it, a test that switched InterfaceEnabled off would leave
        /// the shared service refusing, and a device file left by an earlier test would change
        /// whether registration happens.
        /// </summary>
        public LoginTests()
        {
            Registration.InterfaceEnabled = true;
            File.Delete(DeviceIdManager.DeviceFile);
        }

        public void Dispose()
        {
            Ui.CloseAll();
        }

        private static Login ShowLogin()
        {
            Login login = new Login();
            login.Show();
            return login;
        }

        /// <summary>A server address on this machine where nothing answers.</summary>
        private static string FreeAddress()
        {
            // Port 0 makes the system pick a free port; stopping the listener straight away leaves
            // that port with nothing answering.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "127.0.0.1:" + port;
        }

        private static void Fill(Login login, string server, string user, string password)
        {
            Ui.Find<TextBox>(login, "txtServerUrl").Text = server;
            Ui.Find<TextBox>(login, "txtUserName").Text = user;
            Ui.Find<TextBox>(login, "txtPWD").Text = password;
        }

        [Fact]
        public void StartsWithOnlineHttpsAndMakesTheLogFile()
        {
            // The log lives in the user's Personal folder; deleting it first means the zero-length
            // check below shows that opening Login made a new, empty file (FileInfo.Length throws
            // if the file does not exist).
            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CRMRecovererLog.txt");
            File.Delete(log);

            Login login = ShowLogin();

            Assert.Equal(new Size(16, 16), login.Icon.Size);
            Assert.True(Ui.Find<RadioButton>(login, "rbOnline").Checked);
            Assert.True(Ui.Find<RadioButton>(login, "rbHttps").Checked);
            Assert.False(Ui.Find<Panel>(login, "panelOrgList").Enabled);
            Assert.Equal(0, new FileInfo(log).Length);
        }

        [Fact]
        public void SubmitNamesEachEmptyFieldAndFocusesIt()
        {
            Login login = ShowLogin();
            string[] fields = { "txtServerUrl", "txtUserName", "txtPWD" };
            string[] expected = { "Server Url can not be empty", "User name can not be empty", "Password can not be empty" };

            // Each pass clicks Submit while this field is the first empty one, expects exactly its
            // message and focus on it, then fills it with "x" so the next click reaches the next
            // field: server, then user name, then password.
            for (int i = 0; i < fields.Length; i++)
            {
                Assert.Equal(new[] { expected[i] }, Ui.Messages(() => Ui.Click(login, "btnSubmit")));
                Assert.True(Ui.Find<TextBox>(login, fields[i]).Focused);
                Ui.Find<TextBox>(login, fields[i]).Text = "x";
            }
        }

        [Fact]
        public void SubmitToAnUnreachableServerRegistersTheDeviceAndReportsIncorrectCredentials()
        {
            Login login = ShowLogin();
            // Plain HTTP to the closed loopback port makes the connection fail after the device
            // has been registered.
            Ui.Find<RadioButton>(login, "rbHttp").Checked = true;
            Fill(login, FreeAddress(), "user@contoso.com", "secret");

            // Exactly one message box is expected, so a successful registration during submit
            // shows none of its own.
            Assert.Equal(new[] { "Incorrect Credentials" }, Ui.Messages(() => Ui.Click(login, "btnSubmit")));

            Assert.True(File.Exists(DeviceIdManager.DeviceFile));
            // After the failure the server field is cleared, the input panel stays enabled and the
            // organization list stays disabled.
            Assert.Equal(string.Empty, Ui.Find<TextBox>(login, "txtServerUrl").Text);
            Assert.True(Ui.Find<Panel>(login, "panelSubmit").Enabled);
            Assert.False(Ui.Find<Panel>(login, "panelOrgList").Enabled);
            Assert.Empty(Ui.Open<ErrorWindow>());
        }

        [Fact]
        public void ARefusedDeviceIsShownAndDiscoveryGoesOnWithoutIt()
        {
            // The registration service now refuses; the constructor turns it back on for the next
            // test.
            Registration.InterfaceEnabled = false;
            Login login = ShowLogin();
            Ui.Find<RadioButton>(login, "rbHttp").Checked = true;
            Fill(login, FreeAddress(), "user@contoso.com", "secret");

            Assert.Equal(new[] { "Incorrect Credentials" }, Ui.Messages(() => Ui.Click(login, "btnSubmit")));

            // Single also asserts that exactly one ErrorWindow is open; its message names the
            // refusal code while discovery still ends with the credentials message, and no device
            // file is written.
            ErrorWindow error = Ui.Open<ErrorWindow>().Single();
            Assert.Contains("InterfaceDisabled", Ui.Find<Label>(error, "lblMessage").Text);
            Assert.False(File.Exists(DeviceIdManager.DeviceFile));
        }

        [Fact]
        public void SignInWithoutAnOrganizationAsksForOne()
        {
            Login login = ShowLogin();
            // The organization panel is enabled directly, skipping discovery, so Sign In runs with
            // no organization chosen.
            Ui.Find<Panel>(login, "panelOrgList").Enabled = true;

            Assert.Equal(new[] { "You must select an organization before connecting" },
                Ui.Messages(() => Ui.Click(login, "btnSIgnIn")));
        }

        [Fact]
        public void CancelGivesTheInputPanelBack()
        {
            Login login = ShowLogin();
            Ui.Find<Panel>(login, "panelSubmit").Enabled = false;
            Ui.Find<Panel>(login, "panelOrgList").Enabled = true;

            Ui.Click(login, "btnCancel");

            Assert.True(Ui.Find<Panel>(login, "panelSubmit").Enabled);
            Assert.False(Ui.Find<Panel>(login, "panelOrgList").Enabled);
        }

        [Fact]
        public void DeviceCredentialsAreRegisteredOnceThenReused()
        {
            // The first call registers and writes DeviceFile; the second must read back the same
            // user name and password from that file, with a non-empty password.
            ClientCredentials registered = DeviceIdManager.LoadOrRegisterDevice();
            Assert.True(File.Exists(DeviceIdManager.DeviceFile));
            ClientCredentials stored = DeviceIdManager.LoadOrRegisterDevice();

            Assert.Equal(registered.UserName.UserName, stored.UserName.UserName);
            Assert.Equal(registered.UserName.Password, stored.UserName.Password);
            Assert.NotEmpty(stored.UserName.Password);
        }

        [Fact]
        public void ARefusalCarriesItsErrorCode()
        {
            Registration.InterfaceEnabled = false;

            // With the interface disabled, LoadOrRegisterDevice must throw exactly
            // DeviceRegistrationFailedException (Assert.Throws checks the exact type), carrying
            // the InterfaceDisabled code.
            DeviceRegistrationFailedException refusal = Assert.Throws<DeviceRegistrationFailedException>(() => DeviceIdManager.LoadOrRegisterDevice());

            Assert.Equal(DeviceRegistrationErrorCode.InterfaceDisabled, refusal.RegistrationErrorCode);
        }

        [Fact]
        public void AnErrorWindowShowsItsDetailsOnDemand()
        {
            // The second argument is the detail text, kept hidden in label1 until linkLabel1 is
            // clicked.
            ErrorWindow window = new ErrorWindow("Something failed", "Code: 42");
            window.Show();
            Label details = Ui.Find<Label>(window, "label1");
            Assert.Equal("Something failed", Ui.Find<Label>(window, "lblMessage").Text);
            Assert.False(details.Visible);

            Ui.ClickLink(window, "linkLabel1");

            Assert.True(details.Visible);
            Assert.Equal("Code: 42", details.Text);
        }
    }
}
