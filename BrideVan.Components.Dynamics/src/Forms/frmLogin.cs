/*
 * Collects CRM login credentials in a dialog and connects on a background worker while a
 * processing panel is shown. On Load the fields are filled from a cached user object, and then the
 * dialog is shaped to the host's connection type. Clicking Connect validates the input for that
 * type, writes it into the same user object, switches the layout and starts the worker. The worker
 * calls Connect on the service host and stores a LoginResult. The completion handler, which the
 * BackgroundWorker raises on the UI thread, either caches the domain and closes with OK, or shows
 * the error and returns to the capture view. The flags LoginInProcess and LoginCancelled link the
 * Cancel button to that handler.
 */
using BrideVan.Components.Dynamics;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Security.Authentication;
using System.Windows.Forms;

namespace BrideVan.Components.Dynamics.Forms
{
    internal partial class frmLogin : Form
    {
        /// <summary>
        /// Service host supplied by the caller. DefineDialog reads its server, organization and
        /// connection type, and the worker calls Connect on it.
        /// </summary>
        private CRMServiceHost myConnection;
        /// <summary>
        /// Credentials object that LoadUserDefaults reads from and ActionLogin writes the entered
        /// values into before the worker passes it to Connect. The first constructor creates an
        /// empty one; the second uses the caller's instance.
        /// </summary>
        private CRMUser myCachedUser;
        /// <summary>
        /// Passed to Connect, and used by DefineDialog to hide the organization row when it is
        /// RetrieveOrganizationList. The first constructor leaves it at the enum's default value.
        /// </summary>
        private ConnectMode mode;

        /// <summary>
        /// True from the moment the worker is started until the completion handler runs. It decides
        /// whether Cancel requests cancellation or closes the dialog.
        /// </summary>
        private bool LoginInProcess;
        /// <summary>
        /// Set by Cancel while a login runs. The completion handler then discards the worker's
        /// result and returns to the capture view.
        /// </summary>
        private bool LoginCancelled;
        /// <summary>
        /// Written on the worker thread in DoWork's catch block, and read on the UI thread by the
        /// completion handler for the failure message.
        /// </summary>
        private string ErrorInfo;
        /// <summary>
        /// While true, AuthenticationTypChange does nothing. Only the second constructor sets it,
        /// and Load clears it.
        /// </summary>
        private bool FormLoading;

        /// <summary>
        /// The two views SetFormLayout switches between: credential entry, and the processing
        /// panel.
        /// </summary>
        private enum FormLayout
        {
            LoginCapture = 0,
            LoginInProcess = 1
        }

        /// <summary>
        /// Value DoWork stores in e.Result; the completion handler switches on it.
        /// </summary>
        private enum LoginResult
        {
            OK = 0,
            Failure = -1
        }

        //------------------------------------------------------------------------------- 
        //-- Constructors --//

        /// <summary>
        /// Used to capture user info and create a new connection
        /// </summary>
        /// <param name="Connection"></param>
        public frmLogin(CRMServiceHost Connection)
            : base()
        {
            //-- Initialise Components -- //
            InitializeComponent();
            // Starts in the capture view: processing panel hidden, Connect enabled, and Cancel
            // closing the dialog.
            SetFormLayout(FormLayout.LoginCapture);

            myConnection = Connection;
            // A fresh user, so LoadUserDefaults applies that object's initial values to the
            // fields.
            myCachedUser = new CRMUser();
        }

        /// <summary>
        /// Used to quickly reconnect to a previous connection
        /// </summary>
        /// <param name="Connection"></param>
        /// <param name="CachedUser"></param>
        public frmLogin(CRMServiceHost Connection, CRMUser CachedUser, ConnectMode Mode)
            : base()
        {
            // Set before InitializeComponent so that radio changes made while the controls are
            // built do not toggle the credential fields.
            FormLoading = true;

            //-- Initialise Components -- //
            InitializeComponent();

            myConnection = Connection;
            myCachedUser = CachedUser;
            mode = Mode;
        }

        //------------------------------------------------------------------------------- 
        #region Event Trappers

        /// <summary>
        /// Initialise dialog on show
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmLogin_Load(object sender, EventArgs e)
        {
            // Cleared before LoadUserDefaults so that checking rbCRMAuthentication there runs
            // AuthenticationTypChange and enables the credential fields. DefineDialog runs last,
            // so for Federated, Spla and Passport its forced radio choice overrides the cached
            // one.
            FormLoading = false;
            LoadUserDefaults(myCachedUser);
            DefineDialog();
        }

        /// <summary>
        /// Process credentials and login
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAction_Click(object sender, EventArgs e)
        {
            ActionLogin();
        }

        /// <summary>
        /// Cancel login process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // During a login, SetFormLayout has set btnCancel.DialogResult to None, so this click
            // does not close the form. CancelAsync only sets CancellationPending, which DoWork
            // never checks. Connect therefore runs to its end, and the flag makes the completion
            // handler ignore its result.
            if (LoginInProcess)
            {
                //-- Raise cancel request --//
                thread_Logon.CancelAsync();
                labProcessingMessage.Text = "Cancelling connection request, please wait...";
                LoginCancelled = true;
            }
            else
            {
                //-- Close Dialog --//
                this.DialogResult = DialogResult.Cancel;
                // Outside a login the button's DialogResult is Cancel, so the caller receives
                // Cancel.
                this.Hide();
            }
        }

        /// <summary>
        /// Handle Authentication change of type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AuthenticationTypChange(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, so it runs for the one being unchecked as
            // well as the one being checked. Each run reads the current state, so the final result
            // is the same.
            if (!FormLoading)
            {
                // The user name, password, domain and Remember Me fields are usable only when
                // explicit credentials are chosen. Choosing them moves focus to the user name.
                if (this.rbCRMAuthentication.Checked)
                {
                    lblDomain.Enabled = true;
                    lblUserName.Enabled = true;
                    lblPassword.Enabled = true;
                    cmbDomain.Enabled = true;
                    txtUserName.Enabled = true;
                    txtPassword.Enabled = true;
                    chkCacheUser.Enabled = true;
                    txtUserName.Focus();
                }
                else
                {
                    lblDomain.Enabled = false;
                    lblUserName.Enabled = false;
                    lblPassword.Enabled = false;
                    cmbDomain.Enabled = false;
                    txtUserName.Enabled = false;
                    txtPassword.Enabled = false;
                    chkCacheUser.Enabled = false;
                }
            }
        }

        #endregion


        //------------------------------------------------------------------------------- 
        #region Private Functions

        /// <summary>
        /// Populate login dialog details
        /// </summary>
        private void DefineDialog()
        {
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            labVersionInfo.Text = string.Format("Version: {0} (#{1})", myAssembly.GetName().Version, _Constants.BuildNumber);

            //-- Connection type specific settings --//
            lblServerName.Text = myConnection.Server.serverAddress;
            // The organization row is shown only when an organization exists, its friendly name is
            // non-empty and the mode is not RetrieveOrganizationList. For example, a FriendlyName
            // of "" hides both the value and its "Organization:" caption.
            if ((myConnection.Server.Organization != null) && (myConnection.Server.Organization.FriendlyName.Length > 0) && (mode != ConnectMode.RetrieveOrganizationList))
                lblOrganisation.Text = myConnection.Server.Organization.FriendlyName;
            else
            {
                lblOrganisation.Visible = false;
                lblOrgTerm.Visible = false;
            }


            // Any connection type without a case keeps the texts and states set in the designer.
            switch (myConnection.ConnectionType)
            {
                case CRMServiceConnectionType.AD:
                    lblAuthTypeHeader.Text = "Windows Authentication";
                    lblServerHeaderInfo.Text = "Microsoft CRM Service (On-Premise Active Directory)";
                    lblServerTerm.Text = "Server Name:";

                    rbWinAuthentication.Text = "&Default Credentials";
                    rbCRMAuthentication.Text = "&Specify Credentials";
                    rbWinAuthentication.Enabled = true;
                    rbWinAuthentication.Visible = true;
                    rbCRMAuthentication.Enabled = true;
                    rbCRMAuthentication.Visible = true;

                    lblDomain.Visible = true;
                    cmbDomain.Visible = true;

                    // This hides Remember Me. The Enabled set below does not make it visible
                    // again.
                    this.DisableUserCaching();

                    // Applies when the cached user chose specific credentials. The domain combo is
                    // enabled and focus moves to the user name.
                    if (this.rbCRMAuthentication.Checked)
                    {
                        this.cmbDomain.Enabled = true;
                        this.txtUserName.Focus();
                        this.chkCacheUser.Enabled = true;
                    }
                    break;
                case CRMServiceConnectionType.Spla:
                case CRMServiceConnectionType.Federated:
                    lblAuthTypeHeader.Text = "Authentication";
                    lblServerHeaderInfo.Text = "Microsoft CRM Service (On-Premise Federated)";
                    lblServerTerm.Text = "Web Site:";

                    rbWinAuthentication.Text = "&Default Credentials";
                    rbCRMAuthentication.Text = "&Microsoft CRM Server Authentication";
                    rbWinAuthentication.Enabled = false;
                    rbWinAuthentication.Visible = false;
                    rbCRMAuthentication.Enabled = false;
                    rbCRMAuthentication.Visible = false;
                    // The radio buttons are hidden, and CRM authentication is forced. Because
                    // FormLoading is already false, this change runs AuthenticationTypChange and
                    // enables the credential fields, so the check below is then true.
                    rbCRMAuthentication.Checked = true;

                    // Hidden here, but ActionLogin still copies the combo's text into the user's
                    // Domain.
                    lblDomain.Visible = false;
                    cmbDomain.Visible = false;

                    this.DisableUserCaching();

                    if (this.rbCRMAuthentication.Checked)
                    {
                        this.cmbDomain.Enabled = true;
                        this.txtUserName.Focus();
                        this.chkCacheUser.Enabled = true;
                    }
                    break;
                case CRMServiceConnectionType.Passport:
                    lblAuthTypeHeader.Text = "Authentication";
                    lblServerHeaderInfo.Text = "Microsoft CRM Service (CRM Online)";
                    lblServerTerm.Text = "Web Site:";

                    rbWinAuthentication.Text = "&Default Credentials";
                    rbCRMAuthentication.Text = "Microsoft CRM Online ID";
                    rbWinAuthentication.Enabled = false;
                    rbWinAuthentication.Visible = false;
                    rbCRMAuthentication.Enabled = false;
                    rbCRMAuthentication.Visible = false;
                    // Forcing this choice also runs AuthenticationTypChange, which enables
                    // cmbDomain. The line below disables it again.
                    rbCRMAuthentication.Checked = true;

                    lblDomain.Visible = false;
                    cmbDomain.Visible = false;
                    cmbDomain.Enabled = false;

                    this.txtUserName.Focus();
                    break;
            }

            this.Refresh();
        }

        /// <summary>
        /// Load user credentials
        /// </summary>
        /// <param name="DefaultUserInfo"></param>
        private void LoadUserDefaults(CRMUser DefaultUserInfo)
        {
            // With a null user the designer defaults stay in place: Windows authentication, empty
            // fields and an empty domain list.
            if (DefaultUserInfo != null)
            {
                //-- Set screen radio buttons --//
                switch (DefaultUserInfo.Authentication)
                {
                    case CRMUserAuthentication.ActiveDirectory:
                        rbWinAuthentication.Checked = true;
                        break;
                    case CRMUserAuthentication.Specific:
                        rbCRMAuthentication.Checked = true;
                        break;
                    // Passport users share the specific-credentials radio button, because this
                    // form has only two choices.
                    case CRMUserAuthentication.Passport:
                        rbCRMAuthentication.Checked = true;
                        break;
                }

                //-- Populate cached domains combo --//
                foreach (string Domain in Unity.CachedDomains)
                    this.cmbDomain.Items.Add(Domain);

                // The combo is sorted, so cached domains appear alphabetically whatever their
                // order in Unity.CachedDomains.
                cmbDomain.Text = DefaultUserInfo.Domain;
                txtUserName.Text = DefaultUserInfo.Username;
                txtPassword.Text = DefaultUserInfo.password;
            }
        }

        /// <summary>
        /// Switch to login view and start authentication
        /// </summary>
        private void ActionLogin()
        {
            // Values are trimmed before they are validated and used, so input made only of spaces
            // counts as empty. The password is kept as typed, as its spaces are part of it.
            myCachedUser.Domain = cmbDomain.Text.Trim();
            myCachedUser.Username = txtUserName.Text.Trim();
            myCachedUser.password = txtPassword.Text;

            // Each connection type sets its own authentication kind and required fields. When a
            // field is missing, the code beeps, focuses that field and returns. This leaves the
            // capture view in place without starting the worker.
            switch (myConnection.ConnectionType)
            {
                // Windows integrated login needs no input. Specific credentials here need only a
                // user name; an empty password is accepted.
                case CRMServiceConnectionType.AD:
                    //-- Set User Authentication --//
                    if (this.rbWinAuthentication.Checked)
                        myCachedUser.Authentication = CRMUserAuthentication.ActiveDirectory;

                    // The checked radio button decides the kind. If neither is checked, the user
                    // object keeps its earlier Authentication value.
                    if (this.rbCRMAuthentication.Checked)
                        myCachedUser.Authentication = CRMUserAuthentication.Specific;

                    //-- Check Credentials entered --//
                    if ((myCachedUser.Authentication == CRMUserAuthentication.Specific) && (myCachedUser.Username.Length == 0))
                    {
                        this.txtUserName.Focus();
                        System.Console.Beep(300, 50);
                        return;
                    }
                    break;
                // Federated and Spla logins need both a user name and a password.
                case CRMServiceConnectionType.Spla:
                case CRMServiceConnectionType.Federated:

                    //-- Set User Authentication --//
                    myCachedUser.Authentication = CRMUserAuthentication.Specific;

                    //-- Check Credentials entered --//
                    if (myCachedUser.Username.Length == 0)
                    {
                        this.txtUserName.Focus();
                        System.Console.Beep(300, 50);
                        return;
                    }

                    if (myCachedUser.password.Length == 0)
                    {
                        this.txtPassword.Focus();
                        System.Console.Beep(300, 50);
                        return;
                    }
                    break;
                // Passport logins need both a user name and a password.
                case CRMServiceConnectionType.Passport:
                    //-- Set User Authentication --//
                    myCachedUser.Authentication = CRMUserAuthentication.Passport;

                    //-- Check Credentials entered --//
                    if (myCachedUser.Username.Length == 0)
                    {
                        this.txtUserName.Focus();
                        System.Console.Beep(300, 50);
                        return;
                    }

                    if (myCachedUser.password.Length == 0)
                    {
                        this.txtPassword.Focus();
                        System.Console.Beep(300, 50);
                        return;
                    }
                    break;
            }

            //-- Switch display to login in process mode --//
            this.SetFormLayout(FormLayout.LoginInProcess);

            // Set on the UI thread before the worker starts, so a Cancel click at once asks for
            // cancellation and the worker cannot clear a cancel already made.
            LoginInProcess = true;
            LoginCancelled = false;

            //-- Initiate Login -- //
            thread_Logon.RunWorkerAsync();
        }

        /// <summary>
        /// Selectively enabled/disabled controls based upon selected form layout
        /// </summary>
        /// <param name="Layout"></param>
        private void SetFormLayout(FormLayout Layout)
        {
            //-- Suspend render for layout changes --//
            this.SuspendLayout();

            // The two cases swap btnCancel.DialogResult. Cancel lets a click close the dialog
            // while capturing; None keeps it open during a login so btnCancel_Click can request
            // cancellation instead.
            switch (Layout)
            {
                case FormLayout.LoginCapture:
                    this.pnlConnectInfo.Visible = false;
                    this.labSubHeader.Visible = true;
                    this.gbxLoginCredentials.Visible = true;
                    this.btnAction.Enabled = true;
                    this.btnCancel.DialogResult = DialogResult.Cancel;
                    break;
                case FormLayout.LoginInProcess:
                    //-- Hide login capture controls --//
                    this.labSubHeader.Visible = false;
                    this.gbxLoginCredentials.Visible = false;
                    this.btnAction.Enabled = false;

                    //-- Enable Processing Panel --//
                    this.labProcessingMessage.Text = "Connecting to Microsoft CRM Service, please wait...";
                    this.pnlConnectInfo.Visible = true;
                    this.btnCancel.DialogResult = DialogResult.None;
                    break;
            }

            //-- Resume Layout --//
            this.ResumeLayout();
        }

        /// <summary>
        /// Cache the entered domain for future use and close the dialog
        /// </summary>
        private void ProcessSuccessfulLogin()
        {
            //-- Store domain cache --//
            if ((cmbDomain.Text.Trim().Length > 0) && (!Unity.CachedDomains.Contains(cmbDomain.Text.Trim())))
            {
                // A domain is cached only if its trimmed text is non-empty and not already in the
                // list. Settings are then flagged as changed and saved, so the domain appears in
                // the combo next time.
                Unity.CachedDomains.Add(cmbDomain.Text.Trim());
                Unity.ApplicationSettings.Settingschanged = true;
                Unity.ApplicationSettings.Save("Manual configuration change");
            }

            //-- Successful Login - Close Dialog --//
            this.DialogResult = DialogResult.OK;
            // OK is set before Hide and Close so that the caller receives OK.
            this.Hide();
            this.Close();
        }

        /// <summary>
        /// Disable user caching
        /// </summary>
        private void DisableUserCaching()
        {
            this.chkCacheUser.Enabled = false;
            this.chkCacheUser.Visible = false;
        }


        #endregion


        //------------------------------------------------------------------------------- 
        #region Worker Thread

        /// <summary>
        /// Connect To CRM using Credentials
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void thread_Logon_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                //-- Connect to CRM Server --//
                myConnection.Connect(myCachedUser, mode);
                // Reached only if Connect returns without throwing.
                e.Result = LoginResult.OK;
            }
            catch (System.Exception ex)
            {
                //-- Return Error Info --//
                ErrorInfo = ex.Message;
                // Except for AuthenticationException, an inner exception's message replaces the
                // outer one. A wrapper exception with an inner error reports the inner text, while
                // an authentication error keeps its own message.
                if (!(ex is AuthenticationException))
                    if (ex.InnerException != null)
                        ErrorInfo = ex.InnerException.Message;

                // Every exception is caught here, so the worker always completes with a
                // LoginResult in e.Result.
                e.Result = LoginResult.Failure;
            }
        }

        /// <summary>
        /// ProgressChanged event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void thread_Logon_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        /// <summary>
        /// RunWorkerCompleted event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void thread_Logon_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cleared first, so that once the capture view is back, Cancel closes the dialog
            // again.
            LoginInProcess = false;

            if (LoginCancelled)
            {
                // Whether Connect succeeded or failed, the user returns to the capture view with
                // the fields as they were left.
                SetFormLayout(FormLayout.LoginCapture);
            }
            else
            {
                // The cast always succeeds, because DoWork sets e.Result on both its success and
                // failure paths.
                LoginResult result = ((LoginResult)e.Result);

                switch (result)
                {
                    case LoginResult.OK:
                        //-- Store domain cache and close --//
                        ProcessSuccessfulLogin();
                        break;
                    case LoginResult.Failure:
                        //-- Display Error Message and Return to Capture Screen --//
                        System.Windows.Forms.MessageBox.Show(string.Format("CRM Service Connection Failure{0}{0}Detail:{0}{1}", Environment.NewLine, ErrorInfo),
                                    "Microsoft Dynamics CRM Connection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // After the warning is dismissed, the entered values remain so the user
                        // can correct them and connect again.
                        SetFormLayout(FormLayout.LoginCapture);
                        break;
                }
            }
        }

        #endregion

    }
}
