/*
 * Runs a login dialog that picks a configured Dynamics 365 service, collects credentials and
 * connects on a background worker. The constructor initializes ServiceManager, switches to the
 * capture layout and fills the dialog; the Shown event then restores saved credentials from
 * AppSettings and fills it again. The Connect button validates input in ActionLogin, records the
 * chosen authentication mode, switches to the in-progress layout and starts thread_Logon, whose
 * DoWork connects myConnection and reports a LoginResult. RunWorkerCompleted returns to the
 * capture layout on cancel or failure. On success it shows a TNSDataLoader form modally, then
 * saves the connection choice and, if asked, the credentials before closing with OK.
 */
using BrideVan.Components.Dynamics;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace BrideVan.TNSDataLoader
{
    internal partial class LoginForm : Form
    {
        #region " Fields: LoginForm "

        /// <summary>
        /// Set by ActionLogin from the connection type and radio buttons, read by the worker to
        /// pick the user kind, and saved to AppSettings after a successful login.
        /// </summary>
        private CRMUserAuthentication authenticationType;
        /// <summary>
        /// These three hold a snapshot of the text boxes taken when Connect is clicked; they are
        /// written to AppSettings only when Remember Me is checked after success.
        /// </summary>
        private string strDomain;
        private string strUsername;
        private string strPassword;
        private bool tokenBasedAuthentication;

        /// <summary>
        /// Height used for the capture layout; UpdateDialog overwrites it per connection type (505
        /// for AD, 445 for Federated or Spla, 420 for Passport), so 500 applies only until a
        /// service is selected.
        /// </summary>
        private int StandardFormHeight = 500;
        /// <summary>
        /// During a connection the input panels are hidden and the form shrinks to this height,
        /// leaving the progress panel and buttons.
        /// </summary>
        private const int LoggingInFormHeight = 187;

        /// <summary>
        /// Host for the selected service, replaced each time UpdateDialog runs with a selection;
        /// the worker connects it and a successful login hands it to TNSControl.
        /// </summary>
        private CRMServiceHost myConnection;
        /// <summary>
        /// Holds the saved connection id, authentication type, cache flag and credentials; changes
        /// made here persist only through CommitChanges in ProcessSuccessfulLogin.
        /// </summary>
        private readonly AppSettings appSettings = new AppSettings();
        /// <summary>
        /// True from the moment the worker is started until RunWorkerCompleted; Cancel uses it to
        /// choose between cancelling the connection and closing the form.
        /// </summary>
        private bool LoginInProcess;
        /// <summary>
        /// When set, RunWorkerCompleted discards whatever the worker produced and returns to the
        /// capture layout.
        /// </summary>
        private bool LoginCancelled;
        /// <summary>
        /// Written on the worker thread and read in RunWorkerCompleted, which runs only after
        /// DoWork has finished.
        /// </summary>
        private string ErrorInfo;

        /// <summary>
        /// AuthenticationTypChange does nothing while this is true.
        /// </summary>
        private bool FormLoading;
        private const string intelliCTiApplicationClientId = "00000000-0000-0000-0000-000000000000";
        #endregion


        #region " ... Event procedures .............."

        /// <summary>
        /// Runs after the constructor's DefineDialog, so saved username, password and domain are
        /// loaded first and DefineDialog runs again to reapply the saved selection and control
        /// states.
        /// </summary>
        private void FrmLogin_Shown(object sender, EventArgs e)
        {
            FormLoading = false;
            txtUsername.Text = appSettings.Username;
            txtPassword.Text = appSettings.Password;
            txtDomain.Text = appSettings.Domain;
            DefineDialog();
        }

        private void BtnAction_Click(System.Object sender, System.EventArgs e)
        {
            ActionLogin();
        }

        private void BtnCancel_Click(System.Object sender, System.EventArgs e)
        {
            // The worker is only asked to cancel; DoWork does not check CancellationPending, so
            // the Connect call runs to its end and the LoginCancelled flag makes the completion
            // handler ignore its result.
            if (LoginInProcess)
            {
                thread_Logon.CancelAsync();
                labProcessingMessage.Text = "Cancelling connection request, please wait...";
                LoginCancelled = true;
            }
            else
            {
                // With no connection in progress, Cancel closes the dialog with a Cancel result.
                DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// Shared by both radio buttons, so one change of selection raises it twice; each run sets
        /// the field states from rbCRMAuthentication alone, so both runs give the same result.
        /// </summary>
        private void AuthenticationTypChange(object sender, System.EventArgs e)
        {
            if (!FormLoading)
            {
                // Specify-credentials mode enables the entry fields and Remember Me; default mode
                // disables them but keeps their text.
                if (rbCRMAuthentication.Checked)
                {
                    lblDomain.Enabled = true;
                    lblUserName.Enabled = true;
                    lblPassword.Enabled = true;

                    txtDomain.Enabled = true;
                    txtUsername.Enabled = true;
                    txtPassword.Enabled = true;
                    chkCacheUser.Enabled = true;

                    txtUsername.Focus();
                }
                else
                {
                    lblDomain.Enabled = false;
                    lblUserName.Enabled = false;
                    lblPassword.Enabled = false;

                    txtDomain.Enabled = false;
                    txtUsername.Enabled = false;
                    txtPassword.Enabled = false;
                    chkCacheUser.Enabled = false;
                }
            }
        }
        #endregion

        #region " ... Local procedures..."

        /// <summary>
        /// Rebuilds the service list from ServiceManager, restores the saved service and
        /// authentication mode, then lets UpdateDialog shape the form; called from the constructor,
        /// from Shown and after managing connections.
        /// </summary>
        private void DefineDialog()
        {
            labVersionInfo.Text = "Version: " + System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;

            //Update Dialog Controls
            cmbServices.Items.Clear();
            foreach (CRMServiceOutline service in ServiceManager.CRMServices.GetCRMServiceList())
            {
                cmbServices.Items.Add(service);
                // Matching on the saved ConnectionId; if several entries match, the last one
                // visited stays selected.
                if (service.ID == this.appSettings.ConnectionId)
                {
                    cmbServices.SelectedItem = service;
                }
            }

            // Falls back to the first entry of the sorted list when nothing matched; with an empty
            // list nothing is selected and UpdateDialog leaves the connection fields as they were.
            if (cmbServices.SelectedItem == null & cmbServices.Items.Count > 0) cmbServices.SelectedIndex = 0;

            // Checking a radio button raises AuthenticationTypChange, which enables or disables
            // the credential fields to match.
            if (this.appSettings.AuthenticationType == CRMUserAuthentication.Specific)
            {
                rbCRMAuthentication.Checked = true;
            }
            else
            {
                rbWinAuthentication.Checked = true;
            }

            chkCacheUser.Checked = this.appSettings.CacheCredentials;
            UpdateDialog();
        }

        /// <summary>
        /// Reconfigures the form for the selected service: loads its host into myConnection, shows
        /// server and organization, and sets heights, captions and which authentication options
        /// appear according to the connection type. Does nothing when no service is selected.
        /// </summary>
        private void UpdateDialog()
        {
            if (cmbServices.SelectedItem != null)
            {
                CRMServiceOutline crmserver = (CRMServiceOutline)cmbServices.SelectedItem;
                this.myConnection = ServiceManager.CRMServices.GetCRMServiceHost(crmserver.ID);

                lblServerName.Text = myConnection.Server.ServerAddress;

                // Mirrors the server's OAuth flag on every selection change, replacing whatever
                // the user ticked.
                chkTokenAuthentication.Checked = myConnection.Server.OAuth;

                // The organization row is hidden when the server has no organization or its
                // friendly name is empty.
                if (myConnection.Server.Organization != null && !string.IsNullOrEmpty(myConnection.Server.Organization.FriendlyName))
                {
                    lblOrganisation.Text = myConnection.Server.Organization.FriendlyName;
                    lblOrganisation.Visible = true;
                    lblOrgTerm.Visible = true;
                }
                else
                {

                    lblOrganisation.Visible = false; ;
                    lblOrgTerm.Visible = false;
                }

                switch (myConnection.ConnectionType)
                {
                    // On-premise AD offers both default and specified credentials and shows the
                    // domain box; the domain field is enabled here only in specify mode.
                    case CRMServiceConnectionType.AD:
                        StandardFormHeight = 505;
                        Height = StandardFormHeight;
                        gbxLoginCredentials.Height = 230;
                        lblAuthTypeHeader.Text = "Windows Authentication";
                        lblServerHeaderInfo.Text = "Microsoft D365 Service (On-Premise)";
                        lblServerTerm.Text = "Server Name:";
                        rbWinAuthentication.Text = "&Default Credentials";
                        rbCRMAuthentication.Text = "&Specify Credentials";

                        rbWinAuthentication.Enabled = true;
                        rbWinAuthentication.Visible = true;
                        rbCRMAuthentication.Enabled = true;
                        rbCRMAuthentication.Visible = true;
                        pnlDomain.Visible = true;
                        if (rbCRMAuthentication.Checked)
                        {
                            txtDomain.Enabled = true;
                            txtUsername.Focus();
                            chkCacheUser.Enabled = true;
                        }

                        break;
                    // Federated and Spla hide the radio buttons and force specified credentials;
                    // checking rbCRMAuthentication raises AuthenticationTypChange, which enables
                    // all credential boxes, so the domain box is then disabled again and hidden.
                    case CRMServiceConnectionType.Federated:
                    case CRMServiceConnectionType.Spla:
                        StandardFormHeight = 445;
                        Height = StandardFormHeight;
                        gbxLoginCredentials.Height = 170;
                        lblAuthTypeHeader.Text = "Authentication";
                        lblServerHeaderInfo.Text = "Microsoft D365 Service (On-Premise Federated)";
                        lblServerTerm.Text = "Web Site:";
                        rbWinAuthentication.Text = "&Default Credentials";
                        rbCRMAuthentication.Text = "&Microsoft D365 Server Authentication";

                        rbWinAuthentication.Enabled = false;
                        rbWinAuthentication.Visible = false;
                        rbCRMAuthentication.Enabled = false;
                        rbCRMAuthentication.Visible = false;
                        rbCRMAuthentication.Checked = true;
                        pnlDomain.Visible = false;
                        if (rbCRMAuthentication.Checked)
                        {
                            txtDomain.Enabled = false;
                            txtUsername.Focus();
                            chkCacheUser.Enabled = true;
                        }

                        break;
                    // Online (Passport) also forces specified credentials with no domain;
                    // ActionLogin and the worker map this type to Passport authentication.
                    case CRMServiceConnectionType.Passport:
                        StandardFormHeight = 420;
                        Height = StandardFormHeight;
                        gbxLoginCredentials.Height = 145;
                        lblAuthTypeHeader.Text = "Authentication";
                        lblServerHeaderInfo.Text = "Microsoft D365 Service (Online)";
                        lblServerTerm.Text = "Web Site:";
                        rbWinAuthentication.Text = "&Default Credentials";
                        rbCRMAuthentication.Text = "Microsoft D365 Online ID";

                        rbWinAuthentication.Enabled = false;
                        rbWinAuthentication.Visible = false;
                        rbCRMAuthentication.Enabled = false;
                        rbCRMAuthentication.Visible = false;
                        rbCRMAuthentication.Checked = true;
                        pnlDomain.Visible = false;
                        txtDomain.Enabled = false;
                        txtUsername.Focus();

                        break;
                }

                // Connect is enabled here once a service has configured the form.
                btnAction.Enabled = true;
                this.Refresh();
            }
        }

        /// <summary>
        /// Snapshots the inputs, derives authenticationType, checks the fields each connection type
        /// needs, highlights any gaps and starts the worker only when nothing is missing.
        /// </summary>
        private void ActionLogin()
        {
            this.strDomain = txtDomain.Text;
            this.strUsername = txtUsername.Text;
            this.strPassword = txtPassword.Text;
            this.tokenBasedAuthentication = this.chkTokenAuthentication.Checked;

            // Clears the highlight left by an earlier failed attempt before checking again.
            SetTextBoxNotMissing(txtUsername);
            SetTextBoxNotMissing(txtPassword);
            bool missingUsername = false;
            bool missingPassword = false;
            switch (myConnection.ConnectionType)
            {
                case CRMServiceConnectionType.AD:
                    // For AD only the username is required, even with specified credentials; a
                    // blank password passes.
                    if (rbWinAuthentication.Checked)
                    {
                        authenticationType = CRMUserAuthentication.ActiveDirectory;
                    }
                    if (rbCRMAuthentication.Checked)
                    {
                        authenticationType = CRMUserAuthentication.Specific;
                    }
                    if (authenticationType == CRMUserAuthentication.Specific
                        && string.IsNullOrWhiteSpace(strUsername))
                    {
                        missingUsername = true;
                    }

                    break;

                case CRMServiceConnectionType.Federated:
                case CRMServiceConnectionType.Spla:
                    {
                        authenticationType = CRMUserAuthentication.Specific;
                        if (string.IsNullOrWhiteSpace(strUsername))
                        {
                            missingUsername = true;
                        }
                        if (string.IsNullOrWhiteSpace(strPassword))
                        {
                            missingPassword = true;
                        }
                        break;
                    }
                case CRMServiceConnectionType.Passport:
                    {
                        authenticationType = CRMUserAuthentication.Passport;
                        if (string.IsNullOrWhiteSpace(strUsername))
                        {
                            missingUsername = true;
                        }
                        // Example: Passport with Token Authentication ticked and an empty password
                        // passes, while Federated with an empty password is flagged.
                        if (string.IsNullOrWhiteSpace(strPassword) && tokenBasedAuthentication == false)
                        {
                            missingPassword = true;
                        }
                        break;
                    }
            }
            if (missingUsername)
            {
                // When both are missing, each highlight beeps and takes focus in turn, so focus
                // ends on the password box.
                SetTextBoxMissing(txtUsername);
            }
            if (missingPassword)
            {
                SetTextBoxMissing(txtPassword);
            }

            if (missingUsername | missingPassword) return;

            // This layout hides the inputs and sets Cancel's DialogResult to None so a Cancel
            // click reaches BtnCancel_Click without closing the form.
            SetFormLayout(FormLayout.LoginInProcess);

            // Set here, before the worker starts, so a Cancel clicked at once is seen as a cancel.
            LoginInProcess = true;
            LoginCancelled = false;
            thread_Logon.RunWorkerAsync();

        }

        private void SetTextBoxMissing(TextBox textBox)
        {
            // Pale red background plus a 300 Hz, 50 ms beep marks the box as required.
            textBox.BackColor = System.Drawing.Color.FromArgb(255, 255, 210, 210);
            Console.Beep(300, 50);
            textBox.Focus();
        }

        private void SetTextBoxNotMissing(TextBox textBox)
        {
            textBox.BackColor = System.Drawing.Color.White;

        }
        private enum FormLayout
        {
            LoginCapture = 0,
            LoginInProcess = 1
        }
        /// <summary>
        /// LoginCapture restores the input panels, clears server and organization labels and
        /// disables Connect, then UpdateDialog refills the labels and re-enables Connect if a
        /// service is selected; LoginInProcess shows only the progress panel.
        /// </summary>
        private void SetFormLayout(FormLayout Layout)
        {
            switch (Layout)
            {
                case FormLayout.LoginCapture:
                    pnlConnectInfo.Visible = false;
                    labSubHeader.Visible = true;
                    gbxServiceConnection.Visible = true;
                    gbxLoginCredentials.Visible = true;

                    btnAction.Enabled = true;

                    btnCancel.DialogResult = DialogResult.Cancel;

                    // Set before UpdateDialog, which may change the height again for the selected
                    // connection type.
                    Height = StandardFormHeight;
                    lblServerName.Text = string.Empty;
                    lblOrganisation.Text = String.Empty;
                    btnAction.Enabled = false;
                    UpdateDialog();

                    break;

                case FormLayout.LoginInProcess:
                    flowMain.Height = 80;
                    labSubHeader.Visible = false;
                    gbxServiceConnection.Visible = false;
                    gbxLoginCredentials.Visible = false;
                    btnAction.Enabled = false;

                    labProcessingMessage.Text = "Connecting to Microsoft D365 Service...";


                    pnlConnectInfo.Visible = true;
                    // Without this, the button's Cancel DialogResult would close the form while
                    // the worker is still running.
                    btnCancel.DialogResult = DialogResult.None;
                    Height = LoggingInFormHeight;
                    break;
            }

            this.Refresh();

        }

        /// <summary>
        /// Hides the login form and shows TNSDataLoader modally; settings are saved and the login
        /// closes with OK only after that window closes. An exception while opening it is shown in
        /// a message box and the settings are still saved.
        /// </summary>
        private void ProcessSuccessfulLogin()
        {
            try
            {
                if (cmbServices.SelectedItem != null)
                {
                    this.Hide();
                    _ = new TNSControl(myConnection);
                    using (TNSDataLoader frmOperation = new TNSDataLoader()) { frmOperation.ShowDialog(this); }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }


            // Connection id and authentication type are stored only when a service is selected.
            if (cmbServices.SelectedItem != null)
            {
                CRMServiceOutline crmServer = (CRMServiceOutline)cmbServices.SelectedItem;
                this.appSettings.ConnectionId = crmServer.ID;
                this.appSettings.AuthenticationType = authenticationType;
            }

            // With Remember Me off, credentials stored earlier are left as they are, not cleared.
            this.appSettings.CacheCredentials = chkCacheUser.Checked;

            if (this.appSettings.CacheCredentials)
            {
                this.appSettings.Username = strUsername;
                this.appSettings.Password = strPassword;
                this.appSettings.Domain = strDomain;
            }

            this.appSettings.CommitChanges();
            DialogResult = DialogResult.OK;
            Close();
        }

        private enum LoginResult
        {
            OK = 0,
            Failure = -1
        }
        /// <summary>
        /// Runs on the worker thread: builds a CRMUser from the text boxes according to the
        /// connection type and connects; any state other than Connected, or any exception, becomes
        /// Failure with ErrorInfo set.
        /// </summary>
        private void thread_Logon_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                CRMUser crmUser = null;
                CRMServiceConnectionState connectionToken = CRMServiceConnectionState.Disconnected;

                // If the type matches no case, connectionToken stays Disconnected and the result
                // is Failure with "Connection state: Disconnected".
                switch (myConnection.ConnectionType)
                {
                    case CRMServiceConnectionType.AD:
                        if (this.authenticationType == CRMUserAuthentication.Specific)
                        {
                            // The domain is passed only for AD with specified credentials; AD
                            // default credentials take no username or password.
                            crmUser = ServiceManager.CRMUsers.GetCRMUser(CRMUserAuthentication.Specific, txtUsername.Text, txtPassword.Text, txtDomain.Text);
                        }
                        else
                        {
                            crmUser = ServiceManager.CRMUsers.GetCRMUser(CRMUserAuthentication.ActiveDirectory);
                        }
                        connectionToken = myConnection.Connect(crmUser);
                        break;

                    case CRMServiceConnectionType.Passport:
                        crmUser = ServiceManager.CRMUsers.GetCRMUser(CRMUserAuthentication.Passport, txtUsername.Text, txtPassword.Text);
                        connectionToken = myConnection.Connect(crmUser);
                        break;

                    case CRMServiceConnectionType.Federated:
                    case CRMServiceConnectionType.Spla:
                        crmUser = ServiceManager.CRMUsers.GetCRMUser(CRMUserAuthentication.Specific, txtUsername.Text, txtPassword.Text);
                        connectionToken = myConnection.Connect(crmUser);
                        break;
                }
                if (connectionToken != CRMServiceConnectionState.Connected)
                {
                    ErrorInfo = "Connection state: " + connectionToken;
                    e.Result = LoginResult.Failure;
                }
                else
                {
                    e.Result = LoginResult.OK;
                }
            }
            catch (Exception ex)
            {
                ErrorInfo = ex.Message;
                e.Result = LoginResult.Failure;
            }
        }

        private void thread_Logon_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {

        }
        /// <summary>
        /// Runs on the UI thread after DoWork ends. The cancel flag is checked first, so even a
        /// successful connection that finishes after Cancel is discarded.
        /// </summary>
        private void thread_Logon_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            LoginInProcess = false;
            if (LoginCancelled)
            {
                SetFormLayout(FormLayout.LoginCapture);
                return;
            }

            // DoWork sets Result on every path, including exceptions, so this cast always receives
            // a LoginResult.
            switch ((LoginResult)e.Result)
            {
                case LoginResult.OK:
                    ProcessSuccessfulLogin();
                    break;
                case LoginResult.Failure:
                    MessageBox.Show("CRM Service Connection Failure!" + Environment.NewLine + Environment.NewLine + ErrorInfo,
                        "Microsoft Dynamics 365 Connection"
                        , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    SetFormLayout(FormLayout.LoginCapture);
                    break;
            }
        }

        /// <summary>
        /// Each change of selection reloads myConnection and reshapes the form for that service.
        /// </summary>
        private void cmbServices_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateDialog();
        }

        private void btnManageConnections_Click(object sender, EventArgs e)
        {
            // After the management window returns, the list is rebuilt so added or removed
            // services appear and the saved selection is reapplied.
            ServiceManager.CRMServices.ManageServices(this);
            DefineDialog();
        }

        #endregion
    }
}
