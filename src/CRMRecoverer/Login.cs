/*
 * Handles sign-in to a CRM deployment in two steps. Submit checks the server, user and password
 * fields, builds a discovery service address from the chosen setup style and scheme, and loads the
 * organizations it returns into the list. Sign In then connects to the selected organization's
 * service endpoint, hands the service and a new progress bar to MainPage, and hides this form. The
 * _crmSetup value, set by the three setup radio buttons, is read by both steps: it picks the
 * address format and whether device credentials are loaded. Failures are shown in an ErrorWindow
 * built by the static handlers at the end.
 */
using Microsoft.Crm.Services.Utility;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Discovery;
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using System.Windows.Forms;

namespace CRMRecoverer
{
    public partial class Login : Form
    {
        
        #region CONTANTS
         /// <summary>
         /// User-facing message texts and window titles, shown through MessageBox after
         /// MessageBoxHelper.PrepToCenterMessageBoxOnForm centres the box on this form.
         /// </summary>
         const string ChooseServerType = "Please choose a Server type.";
        const string ServerCanNotBeEmpty = "Server Url can not be empty";
        const string UserNameCanNotBeEmpty = "User name can not be empty";
        const string PasswordCanNotBeEmpty = "Password can not be empty";
        const string IncorrectCredentials = "Incorrect Credentials";
        const string SelectAnOrganization = "You must select an organization before connecting";
        const string LoadingText = "Loading . . .";
        const string ErrorTitle = "Error:";
        const string CRMRecovererTitle = "CRM Recoverer:";
        #endregion

        #region PRIVATE_PROPERTIES
        /// <summary>
        /// Organization picked in the list at sign-in; its OrganizationService endpoint becomes the
        /// connection address.
        /// </summary>
        private OrganizationDetail _currentOrganizationDetail { get; set; }
        /// <summary>
        /// Setup style code: 1 for Online, 2 for Onpremise, 3 for IFD. Login_Load sets it to 1, and
        /// the radio handlers change it. Any other value makes GetDiscoveryServiceUri return null.
        /// </summary>
        private int _crmSetup { get; set; }
        /// <summary>
        /// Connection built at sign-in and passed to MainPage.
        /// </summary>
        private IOrganizationService _orgService { get; set; }
        /// <summary>
        /// Log file path in the user's Personal folder; the constructor creates it when missing.
        /// </summary>
        string fileLoc = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + @"CRMRecovererLog.txt";
        #endregion
      

        public Login()
        {
            InitializeComponent();

            FileStream fs = null;
            if (!File.Exists(fileLoc))
            {
                // The empty using block closes the new file at once, so it is not left open while
                // the form is in use.
                using (fs = File.Create(fileLoc)) { }
            }

        }

        /// <summary>
        /// Builds the discovery address as scheme + host + "/XRMServices/2011/Discovery.svc". It
        /// returns null when the server field reduces to empty or the setup code is not 1 to 3.
        /// </summary>
        private Uri GetDiscoveryServiceUri()
        {
            string serverType = string.Empty;
            // If neither scheme button is checked, a message is shown and serverType stays empty.
            // The address is then built without a scheme.
            if (rbHttps.Checked)
                serverType = "https://";
            else if (rbHttp.Checked)
                serverType = "http://";
            else
            {

               MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
               MessageBox.Show(ChooseServerType, ErrorTitle);
            }
            // The server text is lowercased first, so the Contains and Replace checks below only
            // need lowercase patterns.
            string serverName = txtServerUrl.Text.ToLower().ExceptBlanks();
            if(serverName.Contains("https://"))
            {
                serverName = serverName.Replace("https://", "");
            }
            if (serverName.Contains("disco."))
            {
                serverName = serverName.Replace("disco.", "");
            }
            if (serverName.Contains("http://"))
            {
                serverName = serverName.Replace("http://", "");
            }
            switch (_crmSetup)
            {
                case 1:
                    return serverName != string.Empty ? new Uri(string.Format("{0}disco.{1}{2}", serverType, serverName, @"/XRMServices/2011/Discovery.svc")) : null;
                
                case 2:
                    return serverName != string.Empty ? new Uri(string.Format("{0}{1}{2}", serverType, serverName, @"/XRMServices/2011/Discovery.svc")) : null;
                
                // IFD builds the same address as Onpremise; the two differ only elsewhere, never
                // here.
                case 3:
                    return serverName != string.Empty ? new Uri(string.Format("{0}{1}{2}", serverType, serverName, @"/XRMServices/2011/Discovery.svc")) : null;
                
                default:
                    return null;
            }
        }
      
        /// <summary>
        /// Device credentials are used only for the Online setup. On a timeout or any other
        /// failure, the error is shown in an ErrorWindow and null is returned, so the caller goes
        /// on with null device credentials.
        /// </summary>
        protected virtual ClientCredentials GetDeviceCredentials()
        {
            try
            {
                return DeviceIdManager.LoadOrRegisterDevice();
            }
            catch (TimeoutException ex)
            {
                HandleTimeoutException(ex);
                return null;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return null;
            }
        }
        /// <summary>
        /// The org list stays disabled until discovery succeeds. _crmSetup is set here because the
        /// designer checks rbOnline before attaching its CheckedChanged handler, so that handler
        /// never runs for the default choice.
        /// </summary>
        private void Login_Load(object sender, EventArgs e)
        {
            panelOrgList.Enabled = false;
            _crmSetup = 1;
        }

        /// <summary>
        /// Fields are checked in the order server, user name, password. Only the first empty one is
        /// reported and focused. A field holding only spaces passes this check.
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            
            if (txtServerUrl.Text == string.Empty)
            {
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                MessageBox.Show(ServerCanNotBeEmpty, ErrorTitle);
                txtServerUrl.Focus();
            }
            else if (txtUserName.Text == string.Empty)
            {
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                MessageBox.Show(UserNameCanNotBeEmpty, ErrorTitle);
                txtUserName.Focus();
            }
            else if (txtPWD.Text == string.Empty)
            {
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                MessageBox.Show(PasswordCanNotBeEmpty, ErrorTitle);
                txtPWD.Focus();
            }
            else
            {
                // The input panel is locked while discovery runs. Each catch branch below unlocks
                // it and disables the organization list again, so only one of the two panels is
                // usable at a time.
                panelSubmit.Enabled = false;
                try
                {
                    // May be null (see GetDiscoveryServiceUri). Any resulting failure from the
                    // proxy is caught by the general handler below.
                    Uri discoUrl = GetDiscoveryServiceUri();
                    ClientCredentials userCredentials = new ClientCredentials();
                    // Blanks are stripped from the user name for discovery; the password is sent as
                    // typed, as the sign-in step sends it.
                    userCredentials.UserName.UserName = txtUserName.Text.ExceptBlanks();
                    userCredentials.UserName.Password = txtPWD.Text;
                    DiscoveryServiceProxy discoveryProxy;
                    switch (_crmSetup)
                    {
                        // Online: device credentials are loaded and passed to the proxy along with
                        // the user credentials.
                        case 1:
                            
                            ClientCredentials deviceCredentials = GetDeviceCredentials();
                            discoveryProxy = new DiscoveryServiceProxy(discoUrl, null, userCredentials, deviceCredentials);
                            


                            RetrieveOrganizationsRequest orgRequest = new RetrieveOrganizationsRequest();

                            RetrieveOrganizationsResponse orgResponse =
                            discoveryProxy.Execute(orgRequest) as RetrieveOrganizationsResponse;
                            // DisplayMember makes the list show each OrganizationDetail's
                            // FriendlyName, while SelectedItem still gives the whole detail object
                            // at sign-in.
                            lbOrganizations.DisplayMember = "FriendlyName";
                            if (orgResponse != null)
                                lbOrganizations.DataSource = orgResponse.Details;
                            // The list is enabled even when the response cast gives null; in that
                            // case the list keeps its previous contents.
                            panelOrgList.Enabled = true;
                            break;

                        // Onpremise and IFD use only the user credentials and pass null for device
                        // credentials.
                        case 2:
                            discoveryProxy = new DiscoveryServiceProxy(discoUrl, null, userCredentials, null);
                            RetrieveOrganizationsRequest orgRequestOndemise = new RetrieveOrganizationsRequest();
                            RetrieveOrganizationsResponse orgResponseOndemise =
                            discoveryProxy.Execute(orgRequestOndemise) as RetrieveOrganizationsResponse;
                            lbOrganizations.DisplayMember = "FriendlyName";
                            if (orgResponseOndemise != null)
                                lbOrganizations.DataSource = orgResponseOndemise.Details;
                            panelOrgList.Enabled = true;
                            break;

                        case 3:
                            discoveryProxy = new DiscoveryServiceProxy(discoUrl, null, userCredentials, null);

                            RetrieveOrganizationsRequest orgRequestIFD = new RetrieveOrganizationsRequest();

                            RetrieveOrganizationsResponse orgResponseIFD =
                            discoveryProxy.Execute(orgRequestIFD) as RetrieveOrganizationsResponse;
                            lbOrganizations.DisplayMember = "FriendlyName";
                            if (orgResponseIFD != null)
                                lbOrganizations.DataSource = orgResponseIFD.Details;
                            panelOrgList.Enabled = true;
                            break;
                    }
                   

                }
                catch (FaultException<DiscoveryServiceFault> ex)
                {
                    // A discovery fault shows its reason and detail. The form stays as entered so
                    // the user can correct the fields.
                    HandleDiscoveryServiceFault(ex);
                    panelSubmit.Enabled = true;
                    panelOrgList.Enabled = false;
                }
                catch (TimeoutException ex)
                {
                    HandleTimeoutException(ex);
                    panelSubmit.Enabled = true;
                    panelOrgList.Enabled = false;
                }
                catch (Exception ex)
                {
                    // Known failure messages are matched by text and reported as incorrect
                    // credentials. Each branch clears different fields: this one clears the server
                    // URL and focuses it.
                    if (ex.Message.Contains("Metadata contains a reference that cannot be resolved"))
                    {
                        MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                        MessageBox.Show(IncorrectCredentials, ErrorTitle);
                        panelSubmit.Enabled = true;
                        panelOrgList.Enabled = false;
                        txtServerUrl.Text = string.Empty;
                        txtServerUrl.Focus();
                    }
                    else if (ex.Message.Contains("Parameter name: CurrentServiceEndpoint"))
                    {
                        MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                        MessageBox.Show(IncorrectCredentials, ErrorTitle);
                        panelSubmit.Enabled = true;
                        panelOrgList.Enabled = false;
                    }
                    else if (ex.Message.Contains("An unsecured or incorrectly secured fault was received from the other party. See the inner FaultException for the fault code and detail"))
                    {
                        MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                        MessageBox.Show(IncorrectCredentials, ErrorTitle);
                        panelSubmit.Enabled = true;
                        panelOrgList.Enabled = false;
                        txtUserName.Text = string.Empty;
                        txtPWD.Text = string.Empty;
                        txtUserName.Focus();
                    }
                    else
                    {
                        // Any other error is shown in full, and all three input fields are
                        // cleared.
                        HandleException(ex);
                        panelSubmit.Enabled = true;
                        panelOrgList.Enabled = false;
                        txtServerUrl.Text = string.Empty;
                        txtUserName.Text = string.Empty;
                        txtPWD.Text = string.Empty;
                    }

                }
            }
        }
        /// <summary>
        /// Needs discovery to have filled the list. Without a selection it shows a message and
        /// returns before anything else changes.
        /// </summary>
        private void btnSIgnIn_Click_1(object sender, EventArgs e)
        {
            

            try
            {
                if (lbOrganizations.SelectedItem == null)
                {
                    MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                    MessageBox.Show(SelectAnOrganization, CRMRecovererTitle);
                    return;
                }
                // The as cast gives null if the item is not an OrganizationDetail. The connection
                // block below is then skipped silently.
                _currentOrganizationDetail = lbOrganizations.SelectedItem as OrganizationDetail;

                // The bar is created here and handed to MainPage, which drives its value within 0
                // to 100. It is placed on panelProgressbar, which stays on this form.
                ProgressBar progressBar=new ProgressBar();      
                progressBar.Minimum=0;
                progressBar.Maximum = 100;
                progressBar.Width = 813;
                progressBar.Height = 20;
                lblLoad.Text = LoadingText;
                // Update repaints the label at once, so "Loading" is visible while the connection
                // is set up on the UI thread.
                lblLoad.Update();
                panelProgressbar.Controls.Add(progressBar);



                if (_currentOrganizationDetail != null)
                {
                    // The endpoint comes from the organization detail returned by discovery, not
                    // from the server field.
                    Uri organizationUri = new Uri((_currentOrganizationDetail.Endpoints[EndpointType.OrganizationService]));

                    // serviceConfiguration is created from the organization address but is not
                    // passed to the proxy below.
                    IServiceConfiguration<IOrganizationService> serviceConfiguration =
                        ServiceConfigurationFactory.CreateConfiguration<IOrganizationService>(organizationUri);
                   
                    // Device credentials are loaded for the online setup only, as in discovery.
                    ClientCredentials deviceCredentials = _crmSetup == 1 ? GetDeviceCredentials() : null;
                    ClientCredentials userCredentials = new ClientCredentials();
                    // The user name is taken as typed here, unlike discovery, which passes it
                    // through ExceptBlanks.
                    userCredentials.UserName.UserName = txtUserName.Text;
                    userCredentials.UserName.Password = txtPWD.Text;

                    _orgService = new OrganizationServiceProxy(organizationUri, null, userCredentials, deviceCredentials);
                    

                    // The form is hidden, not closed, so it and its controls stay alive while
                    // MainPage is open.
                    MainPage main = new MainPage(_orgService, progressBar);
                    main.Show();
                    this.Hide();
                }


            }
            catch (FaultException<OrganizationServiceFault> ex)
            { HandleOrganizationServiceFault(ex); }
            catch (TimeoutException ex)
            { HandleTimeoutException(ex); }
            catch (Exception ex)
            { HandleException(ex); }
        }

        /// <summary>
        /// Returns to the input step. The organization list keeps its loaded entries, and they are
        /// replaced on the next successful Submit.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            panelSubmit.Enabled = true;
            panelOrgList.Enabled = false;

        }

        /// <summary>
        /// CheckedChanged fires for both the button losing and the button gaining the check. The
        /// Checked guard lets only the newly chosen style set _crmSetup.
        /// </summary>
        private void rbOnline_CheckedChanged(object sender, EventArgs e)
        {
            if (rbOnline.Checked)
            {
                _crmSetup = 1;
            }
        }

        private void rbOnpremise_CheckedChanged(object sender, EventArgs e)
        {
            if (rbOnpremise.Checked)
            {
                _crmSetup = 2;
            }
        }

        private void rbIFD_CheckedChanged(object sender, EventArgs e)
        {
            if (rbIFD.Checked)
            {
                _crmSetup = 3;
            }
        }


        /// <summary>
        /// Shows a general error. Detailed timestamp, code, message, trace and inner fault are
        /// added only when the inner exception is an OrganizationServiceFault fault. Otherwise the
        /// detail text is empty.
        /// </summary>
        static void HandleException(Exception ex)
        {

            string primaryMessage = "The application terminated with an error." + Environment.NewLine + ex.Message + Environment.NewLine;
            StringBuilder detailedMessage = new StringBuilder();


            if (ex.InnerException != null)
            {
                FaultException<OrganizationServiceFault> fe = ex.InnerException as FaultException<OrganizationServiceFault>;

                if (fe != null)
                {
                    detailedMessage.Append("Timestamp: " + Environment.NewLine + fe.Detail.Timestamp + Environment.NewLine);
                    detailedMessage.Append("Code: " + Environment.NewLine + fe.Detail.ErrorCode + Environment.NewLine);
                    detailedMessage.Append("Message: " + Environment.NewLine + fe.Detail.Message + Environment.NewLine);
                    detailedMessage.Append("Trace: " + Environment.NewLine + fe.Detail.TraceText + Environment.NewLine);
                    detailedMessage.Append("Inner Fault: " + Environment.NewLine + fe.Detail.InnerFault + Environment.NewLine);
                }
            }
            // Show opens the error window without blocking, so the calling handler goes on to
            // reset the form right away.
            ErrorWindow errorWindow = new ErrorWindow(primaryMessage, detailedMessage.ToString());
            errorWindow.Show();
        }

        /// <summary>
        /// Formats message, source and stack trace, each under a dashed rule, and uses the
        /// exception message as the window's main text.
        /// </summary>
        private static void HandleOrganizationServiceFault(FaultException<OrganizationServiceFault> ex)
        {
            StringBuilder detailedMessage = new StringBuilder();
            detailedMessage.Append("Message:");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append("-------------------------------");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append(ex.Message);
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append("Source:");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append("-------------------------------");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append(ex.Source);
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append("StackTrace:");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append("-------------------------------");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append(ex.StackTrace);
            ErrorWindow errorWindow = new ErrorWindow(ex.Message, detailedMessage.ToString());
            errorWindow.Show();
        }

        /// <summary>
        /// Same layout as HandleOrganizationServiceFault, for timeouts from discovery, device
        /// registration or sign-in.
        /// </summary>
        private static void HandleTimeoutException(TimeoutException ex)
        {

            StringBuilder detailedMessage = new StringBuilder();
            detailedMessage.Append("Message:");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append("-------------------------------");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append(ex.Message);
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append("Source:");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append("-------------------------------");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append(ex.Source);
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append("StackTrace:");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append("-------------------------------");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append(ex.StackTrace);
            ErrorWindow errorWindow = new ErrorWindow(ex.Message, detailedMessage.ToString());
            errorWindow.Show();
        }

        /// <summary>
        /// Uses the fault's Reason as the main text, and puts the fault Detail, source and stack
        /// trace in the details.
        /// </summary>
        private static void HandleDiscoveryServiceFault(FaultException<DiscoveryServiceFault> ex)
        {
            StringBuilder detailedMessage = new StringBuilder();
            detailedMessage.Append("Details:");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append("-------------------------------");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append(ex.Detail);
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append("Source:");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append("-------------------------------");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append(ex.Source);
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append("StackTrace:");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append("-------------------------------");
            detailedMessage.Append(Environment.NewLine);
            detailedMessage.Append(ex.StackTrace);
            ErrorWindow errorWindow = new ErrorWindow(ex.Reason.ToString(), detailedMessage.ToString());
            errorWindow.Show();
        }       
    }
}
