/*
 * Shows a modal login dialog for one CRM service host: it restores a cached user into the
 * credential fields, adapts the captions and visible fields to the connection type, and validates
 * what was typed. Valid input switches the form to a connecting view and runs the host's Connect
 * on a BackgroundWorker. The UI thread and the worker share the cachedUser object and the
 * ErrorInfo string, and the flags LoginInProcess and LoginCancelled track a run in flight. When
 * Connect succeeds the dialog ends with OK. A failure shows a message and returns to credential
 * entry, and a cancelled run is dropped without a message.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Security.Authentication;
using System.Windows.Forms;
namespace BrideVan.Components.Dynamics.Forms
{
    /// <summary>
    /// Modal dialog that collects credentials for the connection, connects on a background worker,
    /// and reports OK or Cancel through DialogResult.
    /// </summary>
    internal class LoginForm : Form
        {
        /// <summary>
        /// The two views SetFormLayout switches between: credential entry, and the spinner panel
        /// shown while the worker runs.
        /// </summary>
        private enum FormLayout
            {
            LoginCapture = 0,
            LoginInProcess = 1
            }

        /// <summary>
        /// Boxed into DoWorkEventArgs.Result by the worker and unboxed by the completion handler;
        /// Failure is -1, not the default 0.
        /// </summary>
        private enum LoginResult
            {
            OK = 0,
            Failure = -1
            }

        /// <summary>
        /// The host passed to the constructor; the worker calls Connect on it with the cached user
        /// and mode.
        /// </summary>
        private readonly CRMServiceHost connection = null;
        /// <summary>
        /// The instance handed to the constructor (a fresh one in the one-argument constructor);
        /// ActionLogin and DefineDialog write into it, and the worker reads it.
        /// </summary>
        private readonly CRMUser cachedUser = null;
        /// <summary>
        /// Passed on to Connect; the one-argument constructor leaves it at FullConnect.
        /// </summary>
        private readonly ConnectMode mode = ConnectMode.FullConnect;
        /// <summary>
        /// True from the moment ActionLogin starts the worker until RunWorkerCompleted;
        /// btnCancel_Click uses it to choose between cancelling a run and closing the dialog.
        /// </summary>
        private bool LoginInProcess = false;
        /// <summary>
        /// Set by a Cancel click during a run, and read once in RunWorkerCompleted to throw away
        /// that run's outcome.
        /// </summary>
        private bool LoginCancelled = false;
        /// <summary>
        /// Written only by the worker on failure and read on the UI thread after the worker ends; a
        /// successful run leaves the previous value in place.
        /// </summary>
        private String ErrorInfo = null;
        private Boolean FormLoading = false;

        /// <summary>
        /// This constructor does not apply the product-name captions and does not set FormLoading,
        /// so the credential fields react to radio changes straight away.
        /// </summary>
        public LoginForm(CRMServiceHost Connection)
            {
            InitializeComponent();
            SetFormLayout(FormLayout.LoginCapture);
            connection = Connection;
            cachedUser = new CRMUser();
            }

        /// <summary>
        /// Fills in the product names at run time. Layout and the authentication choices come
        /// later, in the Load handler, once the cached user and connection type are known.
        /// </summary>
        public LoginForm(CRMServiceHost connection, CRMUser cachedUser, ConnectMode mode)
            {
            // Suppresses AuthenticationTypChange while InitializeComponent checks
            // rbWinAuthentication. The Load handler clears it before LoadUserDefaults, so
            // restoring the cached choice does run the handler and enables or disables the
            // credential fields.
            FormLoading = true;
            // Controls exist only after InitializeComponent, so the caption assignments below must
            // follow it.
            InitializeComponent();
            this.connection = connection;
            this.cachedUser = cachedUser;
            this.mode = mode;

            // SetFormLayout(LoginInProcess) writes the same text again, which undoes the
            // cancelling message from btnCancel_Click.
            labProcessingMessage.Text = "Connecting to " + _Constants.IntegrationLongName + " Service, please wait...";
            labSubHeader.Text = "Specify your " + _Constants.IntegrationLongName + " login credentials";
            rbCRMAuthentication.Text = "&" + _Constants.IntegrationLongName + " Server Authentication";
            rbCRMAuthentication.Name = "rb" + _Constants.IntegrationShortName + "Authentication";
            lblServerHeaderInfo.Text = _Constants.IntegrationLongName + " Service";
            this.Text = _Constants.IntegrationLongName + " - Login";
            }

        /// <summary>
        /// Order matters: defaults first, so DefineDialog sees the restored radio selection, then
        /// the OAuth auto-connect.
        /// </summary>
        private void LoginForm_Load(object sender, EventArgs e)
            {
            // Cleared before LoadUserDefaults so restoring the radio selection runs
            // AuthenticationTypChange.
            FormLoading = false;
            LoadUserDefaults(cachedUser);
            DefineDialog();

            // With OAuth there is nothing to type. DefineDialog has already shown the in-process
            // layout, so the connection starts at once.
            if (connection.Server.OAuth == true)
                {
                // ActionLogin still validates AD and Federated fields here; only Passport skips
                // the checks when OAuth is on.
                ActionLogin();
                }
            }

        private void btnAction_Click(object sender, EventArgs e)
            {
            ActionLogin();
            }

        private void btnCancel_Click(object sender, EventArgs e)
            {
            if (LoginInProcess)
                {
                // CancelAsync only raises CancellationPending, and DoWork never checks it, so
                // Connect still runs to the end. LoginCancelled makes the completion handler drop
                // that result and go back to credential capture.
                thread_Logon.CancelAsync();
                // The spinner panel stays up with this text until RunWorkerCompleted fires.
                labProcessingMessage.Text = "Cancelling connection request, please wait...";
                LoginCancelled = true;
                }
            else
                {
                // Hiding leaves the form alive, and the caller reads DialogResult from it.
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Hide();
                }
            }

        /// <summary>
        /// Wired to both radio buttons, so it runs twice per switch. Each run sets the fields from
        /// the current Checked state.
        /// </summary>
        private void AuthenticationTypChange(object sender, EventArgs e)
            {
            // While FormLoading is set the fields keep their designer state, which is disabled.
            if (!FormLoading)
                {
                if (rbCRMAuthentication.Checked)
                    {
                    lblDomain.Enabled    = true;
                    lblUserName.Enabled  = true;
                    lblPassword.Enabled  = true;
                    cmbDomain.Enabled    = true;
                    txtUserName.Enabled  = true;
                    txtPassword.Enabled  = true;
                    chkCacheUser.Enabled = true;
                    // Focus moves only when the fields are enabled; a disabled text box cannot
                    // take focus.
                    txtUserName.Focus();
                    }
                else
                    {
                    // The fields are disabled but keep their text, and ActionLogin still copies
                    // that text into cachedUser.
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

        /// <summary>
        /// Adapts the captions and the visible controls to the connection type (AD, Federated or
        /// Passport).
        /// </summary>
        private void DefineDialog()
            {
            // This returns the assembly holding this form, so the version shown belongs to this
            // library and not to the host program.
            Assembly ExeAssembly = Assembly.GetExecutingAssembly();

            labVersionInfo.Text = String.Format("Version: {0} (#{1})", ExeAssembly.GetName().Version, _Constants.BuildNumber);

            lblServerName.Text = this.connection.Server.serverAddress;
                       
            // The organization row is hidden while the organization list is being retrieved, and
            // whenever there is no friendly name.
            if (connection.Server.Organization != null && connection.Server.Organization.FriendlyName.Length > 0 && this.mode != ConnectMode.RetrieveOrganizationList)
                {
                lblOrganisation.Text = connection.Server.Organization.FriendlyName;
                }
            else
                {
                lblOrganisation.Visible = false;
                lblOrgTerm.Visible = false;
                }
            
            // OAuth skips the connection-type captions below, so the labels keep their designer or
            // constructor text.
            if (connection.Server.OAuth == true)
                {
                SetFormLayout(FormLayout.LoginInProcess);
                }
            else
                {
                // A Spla connection matches no case, so the captions stay as designed and both
                // radio buttons stay visible.
                switch (connection.ConnectionType)
                    {
                    case CRMServiceConnectionType.AD:
                        lblAuthTypeHeader.Text      = "Windows Authentication";
                        lblServerHeaderInfo.Text    = _Constants.IntegrationLongName + " (On-Premise Active Directory)";
                        lblServerTerm.Text          = "Server Name:";
                        rbWinAuthentication.Text    = "&Default Credentials";
                        rbCRMAuthentication.Text    = "&Specify Credentials";
                        rbWinAuthentication.Enabled = true;
                        rbWinAuthentication.Visible = true;
                        rbCRMAuthentication.Enabled = true;
                        rbCRMAuthentication.Visible = true;

                        lblDomain.Visible = true;
                        cmbDomain.Visible = true;
                        // Hides and disables the Remember Me box.
                        DisableUserCaching();

                        // By this point the CheckedChanged handler has already enabled the fields
                        // during LoadUserDefaults; this block also puts focus on the user name.
                        if (rbCRMAuthentication.Checked)
                            {
                            cmbDomain.Enabled = true;
                        txtUserName.Focus();
                            chkCacheUser.Enabled = true;
                            }
                        break;

                    case CRMServiceConnectionType.Federated:
                        lblAuthTypeHeader.Text      = "Authentication";
                        lblServerHeaderInfo.Text    = _Constants.IntegrationLongName + " Service (On-Premise Federated)";
                        lblServerTerm.Text          = "Web Site:";
                        rbWinAuthentication.Text    = "&Default Credentials";
                        rbCRMAuthentication.Text    = "&" + _Constants.IntegrationLongName + " Server Authentication";
                        rbWinAuthentication.Enabled = false;
                        rbWinAuthentication.Visible = false;
                        rbCRMAuthentication.Enabled = false;
                        rbCRMAuthentication.Visible = false;
                        // The radio buttons are hidden here, so server authentication is forced
                        // on.
                        rbCRMAuthentication.Checked = true;

                        // The domain box is hidden, but ActionLogin still copies any restored
                        // domain text into cachedUser.Domain.
                        lblDomain.Visible = false;
                        cmbDomain.Visible = false;
                        DisableUserCaching();
                        
                        if (rbCRMAuthentication.Checked)
                            {
                            cmbDomain.Enabled = true;
                            txtUserName.Focus();
                            chkCacheUser.Enabled = true;
                            }
                        break;

                    case CRMServiceConnectionType.Passport:
                        // Online connections always use Passport, whatever the cached user held.
                        cachedUser.Authentication = CRMUserAuthentication.Passport;

                        lblAuthTypeHeader.Text      = "Authentication";
                        lblServerHeaderInfo.Text    = _Constants.IntegrationOnlineLongName + " Service (Online)";
                        lblServerTerm.Text          = "Web Site:";
                        rbWinAuthentication.Text    = "&Default Credentials";
                        rbCRMAuthentication.Text    = _Constants.IntegrationOnlineLongName + " Online ID";
                        rbWinAuthentication.Enabled = false;
                        rbWinAuthentication.Visible = false;
                        rbCRMAuthentication.Enabled = false;
                        rbCRMAuthentication.Visible = false;
                        // FormLoading is already false, so a change here raises CheckedChanged on
                        // both buttons and the fields become enabled.
                        rbCRMAuthentication.Checked = true;

                        lblDomain.Visible = false;
                        cmbDomain.Visible = false;
                        cmbDomain.Enabled = false;
                        txtUserName.Focus();
                        break;
                    }
                }
            this.Refresh();
            }

        /// <summary>
        /// A null user leaves every control as the designer set it.
        /// </summary>
        private void LoadUserDefaults(CRMUser DefaultUserInfo)
            {
            if (DefaultUserInfo != null)
                {
                // CheckedChanged fires only when the value changes. ActiveDirectory re-checks the
                // Windows button, which the designer already checked, so no event fires and the
                // fields stay disabled. Specific and Passport check the other button, which raises
                // the event on both buttons and enables the fields.
                switch (DefaultUserInfo.Authentication)
                    {
                    case CRMUserAuthentication.ActiveDirectory:
                        rbWinAuthentication.Checked = true;
                        break;

                    case CRMUserAuthentication.Specific:
                        rbCRMAuthentication.Checked = true;
                        break;

                    case CRMUserAuthentication.Passport:
                        rbCRMAuthentication.Checked = true;
                        break;
                    }

                // The items are added as stored; ProcessSuccessfulLogin only adds a domain that is
                // not already in the list, which keeps repeats out.
                foreach(String domain in Unity.CachedDomains)
                    {
                    cmbDomain.Items.Add(domain);
                    }

                // Set after the items are filled, so a cached domain shows even when it is not in
                // the list. The list is sorted (Sorted is true).
                cmbDomain.Text       = DefaultUserInfo.Domain;
                txtUserName.Text     = DefaultUserInfo.Username;
                txtPassword.Text     = DefaultUserInfo.password;
                }
            }

        /// <summary>
        /// Validates the fields the connection type needs. On a missing value it beeps, focuses
        /// that field and stays in capture mode.
        /// </summary>
        private void ActionLogin()
            {
            // The trimmed entries are written into cachedUser before validation, so a rejected
            // attempt still overwrites the cached values. The password is kept as typed, as its
            // spaces are part of it.
            this.cachedUser.Domain      = cmbDomain.Text.Trim();
            this.cachedUser.Username    = txtUserName.Text.Trim();
            this.cachedUser.password    = txtPassword.Text;

            // A Spla connection matches no case, so it proceeds with no checks and keeps the
            // restored Authentication.
            switch (connection.ConnectionType)
                {
                case CRMServiceConnectionType.AD:
                    // If neither radio button is checked, the Authentication restored from the
                    // cached user stays as it was.
                    if (rbWinAuthentication.Checked == true)
                        {
                        this.cachedUser.Authentication = CRMUserAuthentication.ActiveDirectory;
                        }
                    if (rbCRMAuthentication.Checked == true)
                        {
                        this.cachedUser.Authentication = CRMUserAuthentication.Specific;
                        }
                    // Specified AD credentials need a user name but may have an empty password.
                    if (cachedUser.Authentication == CRMUserAuthentication.Specific && this.cachedUser.Username.Length == 0)
                        {
                        txtUserName.Focus();
                        Console.Beep(300, 50); return;
                        }
                    break;

                case CRMServiceConnectionType.Federated:
                    // Federated forces Specific whatever radio button is checked, because the
                    // buttons are hidden for this type.
                    this.cachedUser.Authentication = CRMUserAuthentication.Specific;
                    if (this.cachedUser.Username.Length == 0)
                        {
                        txtUserName.Focus();
                        Console.Beep(300, 50); return;
                        }
                    // Unlike AD, Federated needs a password: user "x" with an empty password
                    // focuses the password box, beeps and returns without starting the worker.
                    if (this.cachedUser.password.Length == 0)
                        {
                        txtPassword.Focus();
                        Console.Beep(300, 50); return;
                        }
                    break;

                case CRMServiceConnectionType.Passport:
                    // OAuth sign-in needs no user name or password, so the checks are skipped.
                    if (!connection.Server.OAuth)
                        {
                        if (this.cachedUser.Username.Length == 0)
                            {
                            txtUserName.Focus();
                            Console.Beep(300, 50); return;
                            }
                        if (this.cachedUser.password.Length == 0)
                            {
                            txtPassword.Focus();
                            Console.Beep(300, 50); return;
                            }
                        }
                    break;
                }
            SetFormLayout(FormLayout.LoginInProcess);
            // Set here on the UI thread before the worker starts, so a Cancel click at once asks
            // for cancellation and the worker cannot clear a cancel already made.
            LoginInProcess = true;
            // Resetting here keeps a cancel from an earlier run from discarding this run's result.
            LoginCancelled = false;
            // RunWorkerAsync throws InvalidOperationException if the worker is still busy. The
            // LoginInProcess layout set just before it disables btnAction so a second click cannot
            // start another run.
            thread_Logon.RunWorkerAsync();
            }
        
        /// <summary>
        /// Switches between the credential entry view and the connecting view with its spinner.
        /// </summary>
        private void SetFormLayout(FormLayout Layout)
            {
            // Suspends layout so the visibility changes cause one relayout instead of several.
            SuspendLayout();

            switch (Layout)
                {
                case FormLayout.LoginCapture:
                    pnlConnectInfo.Visible                  = false;
                    labSubHeader.Visible                    = true;
                    gbxLoginCredentials.Visible             = true;
                    btnAction.Enabled                       = true;
                    // Restores Cancel so that Esc and the Cancel button can close the dialog again
                    // while credentials are being entered.
                    this.btnCancel.DialogResult             = DialogResult.Cancel;
                    break;
                case FormLayout.LoginInProcess:
                    labSubHeader.Visible                    = false;
                    gbxLoginCredentials.Visible             = false;
                    btnAction.Enabled                       = false;
                    // Rewritten on each run because btnCancel_Click replaces this text with the
                    // cancelling message.
                    labProcessingMessage.Text               = "Connecting to " + _Constants.IntegrationLongName + " Service, please wait...";
                    this.pnlConnectInfo.Visible             = true;
                    // None stops Cancel (and Esc, through CancelButton) from closing the dialog
                    // while the worker runs. btnCancel_Click asks for cancellation instead, and
                    // LoginCapture sets Cancel again.
                    this.btnCancel.DialogResult             = DialogResult.None;
                    break;
                }
            // The changes made above are laid out in one pass here.
            ResumeLayout();
            }

        /// <summary>
        /// Runs on the UI thread from RunWorkerCompleted, so it can touch controls and settings
        /// directly.
        /// </summary>
        private void ProcessSuccessfulLogin()
            {
            // A domain is stored only after a successful login and only once. The settings are
            // saved right away, so it appears in the list next time.
            if (cmbDomain.Text.Trim().Length > 0 && !Unity.CachedDomains.Contains(cmbDomain.Text.Trim()))
                {
                Unity.CachedDomains.Add(cmbDomain.Text.Trim());
                Unity.ApplicationSettings.Settingschanged = true;
                Unity.ApplicationSettings.Save("Manual configuration change");
                }

            // DialogResult is set before Hide and Close so the caller sees OK rather than Cancel.
            DialogResult = System.Windows.Forms.DialogResult.OK;            
            this.Hide();
            Close();
            }

        private void DisableUserCaching()
            {
            chkCacheUser.Enabled = false;
            chkCacheUser.Visible = false;
            }

        /// <summary>
        /// Runs off the UI thread and must not touch controls. It hands back its outcome only
        /// through e.Result and ErrorInfo.
        /// </summary>
        private void thread_Logon_DoWork(object sender, DoWorkEventArgs e)
            {
            try
                {
                // The credential group is hidden during the run, so the values read from
                // cachedUser cannot change while Connect uses them.
                connection.Connect(this.cachedUser,mode);
                e.Result = LoginResult.OK;
                }
            catch (Exception ex)
                {
                // For an outer exception "A" with an inner exception "B" the user sees "B"; for an
                // AuthenticationException the user sees its own message even when it has an inner
                // one.
                ErrorInfo = ex.Message;
                // An AuthenticationException keeps its own message. For other exceptions the inner
                // message is shown when there is one, because the outer wrapper often says less.
                if (!(ex is AuthenticationException) && ex.InnerException != null)
                    {
                    ErrorInfo = ex.InnerException.Message;
                    }
                e.Result = LoginResult.Failure;
                }
            }
                    
        private void thread_Logon_ProgressChanged(object sender, ProgressChangedEventArgs e)
            {
            }

        /// <summary>
        /// Runs on the UI thread after DoWork ends, whether the attempt succeeded, failed or was
        /// cancelled.
        /// </summary>
        private void thread_Logon_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
            // Cleared first, so a Cancel click after completion closes the dialog instead of
            // requesting cancellation.
            LoginInProcess = false;

            // A cancelled run is dropped even if Connect succeeded: no message, no domain caching,
            // and the dialog stays open for another attempt.
            if (LoginCancelled)
                {
                SetFormLayout(FormLayout.LoginCapture);
                }
            else
                {
                // DoWork catches every exception and always sets Result, so this cast has a
                // LoginResult to read unless the login was cancelled.
                switch ((LoginResult)e.Result)
                    {
                    case LoginResult.Failure :
                        // Three newlines are inserted, giving the heading, a blank line,
                        // "Detail:", and then the error text on its own line.
                        MessageBox.Show(string.Format(
                            "CRM Service Connection Failure{0}" +
                            "{0}Detail:{0}{1}",
                            Environment.NewLine,
                            ErrorInfo
                            ), _Constants.IntegrationLongName + " Connection", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // cachedUser keeps the entered values, and the fields still hold them, so
                        // the user can correct them and retry.
                        SetFormLayout(FormLayout.LoginCapture);
                        break;

                    case LoginResult.OK:
                        ProcessSuccessfulLogin();
                        break;
                    }
                }
            }

        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// Apart from layout, this wires the button clicks, both radios' CheckedChanged, the worker
        /// events and Load. rbWinAuthentication is checked before its handler is attached, so that
        /// initial check raises no event.
        /// </summary>
        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.panel18 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.labVersionInfo = new System.Windows.Forms.Label();
            this.btnAction = new System.Windows.Forms.Button();
            this.gbxLoginCredentials = new System.Windows.Forms.GroupBox();
            this.FlowPanelCredentials = new System.Windows.Forms.FlowLayoutPanel();
            this.lblAuthTypeHeader = new System.Windows.Forms.Label();
            this.rbWinAuthentication = new System.Windows.Forms.RadioButton();
            this.rbCRMAuthentication = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.chkCacheUser = new System.Windows.Forms.CheckBox();
            this.cmbDomain = new System.Windows.Forms.ComboBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblDomain = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.labProcessingMessage = new System.Windows.Forms.Label();
            this.lblServerHeaderInfo = new System.Windows.Forms.Label();
            this.labSubHeader = new System.Windows.Forms.Label();
            this.thread_Logon = new System.ComponentModel.BackgroundWorker();
            this.flowMain = new System.Windows.Forms.FlowLayoutPanel();
            this.tblServerInfo = new System.Windows.Forms.TableLayoutPanel();
            this.lblServerTerm = new System.Windows.Forms.Label();
            this.lblOrganisation = new System.Windows.Forms.Label();
            this.lblOrgTerm = new System.Windows.Forms.Label();
            this.lblServerName = new System.Windows.Forms.Label();
            this.pnlConnectInfo = new System.Windows.Forms.TableLayoutPanel();
            this.picSpinner = new System.Windows.Forms.PictureBox();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.PictureBox2 = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.PictureBox4 = new System.Windows.Forms.PictureBox();
            this.pnlButtons.SuspendLayout();
            this.gbxLoginCredentials.SuspendLayout();
            this.FlowPanelCredentials.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowMain.SuspendLayout();
            this.tblServerInfo.SuspendLayout();
            this.pnlConnectInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSpinner)).BeginInit();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox4)).BeginInit();
            this.SuspendLayout();

            this.pnlButtons.BackColor = System.Drawing.Color.AliceBlue;
            this.pnlButtons.Controls.Add(this.panel18);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.labVersionInfo);
            this.pnlButtons.Controls.Add(this.btnAction);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 464);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(498, 35);
            this.pnlButtons.TabIndex = 5;

            this.panel18.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel18.BackgroundImage")));
            this.panel18.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel18.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel18.Location = new System.Drawing.Point(0, 0);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(498, 5);
            this.panel18.TabIndex = 66;

            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(419, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.labVersionInfo.AutoSize = true;
            this.labVersionInfo.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.labVersionInfo.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.labVersionInfo.Location = new System.Drawing.Point(6, 14);
            this.labVersionInfo.Name = "labVersionInfo";
            this.labVersionInfo.Size = new System.Drawing.Size(55, 12);
            this.labVersionInfo.TabIndex = 34;
            this.labVersionInfo.Text = "Version 1.2.3";

            this.btnAction.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAction.Location = new System.Drawing.Point(342, 6);
            this.btnAction.Name = "btnAction";
            this.btnAction.Size = new System.Drawing.Size(75, 24);
            this.btnAction.TabIndex = 2;
            this.btnAction.Text = "&Connect";
            this.btnAction.UseVisualStyleBackColor = true;
            this.btnAction.Click += new System.EventHandler(this.btnAction_Click);

            this.gbxLoginCredentials.AutoSize = true;
            this.gbxLoginCredentials.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbxLoginCredentials.Controls.Add(this.FlowPanelCredentials);
            this.gbxLoginCredentials.ForeColor = System.Drawing.Color.FromArgb(0, 94, 184);
            this.gbxLoginCredentials.Location = new System.Drawing.Point(3, 101);
            this.gbxLoginCredentials.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.gbxLoginCredentials.Name = "gbxLoginCredentials";
            this.gbxLoginCredentials.Size = new System.Drawing.Size(298, 226);
            this.gbxLoginCredentials.TabIndex = 0;
            this.gbxLoginCredentials.TabStop = false;
            this.gbxLoginCredentials.Text = "Login Credentials";

            this.FlowPanelCredentials.AutoSize = true;
            this.FlowPanelCredentials.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.FlowPanelCredentials.Controls.Add(this.lblAuthTypeHeader);
            this.FlowPanelCredentials.Controls.Add(this.rbWinAuthentication);
            this.FlowPanelCredentials.Controls.Add(this.rbCRMAuthentication);
            this.FlowPanelCredentials.Controls.Add(this.tableLayoutPanel1);
            this.FlowPanelCredentials.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.FlowPanelCredentials.Location = new System.Drawing.Point(15, 23);
            this.FlowPanelCredentials.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.FlowPanelCredentials.Name = "FlowPanelCredentials";
            this.FlowPanelCredentials.Size = new System.Drawing.Size(277, 185);
            this.FlowPanelCredentials.TabIndex = 0;

            this.lblAuthTypeHeader.AutoSize = true;
            this.lblAuthTypeHeader.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblAuthTypeHeader.ForeColor = System.Drawing.Color.Black;
            this.lblAuthTypeHeader.Location = new System.Drawing.Point(3, 0);
            this.lblAuthTypeHeader.Margin = new System.Windows.Forms.Padding(3, 0, 3, 1);
            this.lblAuthTypeHeader.Name = "lblAuthTypeHeader";
            this.lblAuthTypeHeader.Size = new System.Drawing.Size(85, 13);
            this.lblAuthTypeHeader.TabIndex = 0;
            this.lblAuthTypeHeader.Text = "Authentication";

            this.rbWinAuthentication.AutoSize = true;
            this.rbWinAuthentication.Checked = true;
            this.rbWinAuthentication.ForeColor = System.Drawing.Color.Black;
            this.rbWinAuthentication.Location = new System.Drawing.Point(15, 21);
            this.rbWinAuthentication.Margin = new System.Windows.Forms.Padding(15, 7, 3, 3);
            this.rbWinAuthentication.Name = "rbWinAuthentication";
            this.rbWinAuthentication.Size = new System.Drawing.Size(154, 17);
            this.rbWinAuthentication.TabIndex = 1;
            this.rbWinAuthentication.TabStop = true;
            this.rbWinAuthentication.Text = "&Windows Authentication";
            this.rbWinAuthentication.UseVisualStyleBackColor = true;
            this.rbWinAuthentication.CheckedChanged += new System.EventHandler(this.AuthenticationTypChange);

            this.rbCRMAuthentication.AutoSize = true;
            this.rbCRMAuthentication.ForeColor = System.Drawing.Color.Black;
            this.rbCRMAuthentication.Location = new System.Drawing.Point(15, 46);
            this.rbCRMAuthentication.Margin = new System.Windows.Forms.Padding(15, 5, 3, 10);
            this.rbCRMAuthentication.Name = "rbCRMAuthentication";
            this.rbCRMAuthentication.Size = new System.Drawing.Size(229, 17);
            this.rbCRMAuthentication.TabIndex = 2;
            this.rbCRMAuthentication.Text = "&<companyname> Server Authentication";
            this.rbCRMAuthentication.UseVisualStyleBackColor = true;
            this.rbCRMAuthentication.CheckedChanged += new System.EventHandler(this.AuthenticationTypChange);

            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.chkCacheUser, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.cmbDomain, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtPassword, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblDomain, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblPassword, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblUserName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtUserName, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 76);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 0, 30, 0);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(271, 106);
            this.tableLayoutPanel1.TabIndex = 11;

            this.chkCacheUser.AutoSize = true;
            this.chkCacheUser.Enabled = false;
            this.chkCacheUser.ForeColor = System.Drawing.Color.Black;
            this.chkCacheUser.Location = new System.Drawing.Point(79, 86);
            this.chkCacheUser.Name = "chkCacheUser";
            this.chkCacheUser.Size = new System.Drawing.Size(99, 17);
            this.chkCacheUser.TabIndex = 0;
            this.chkCacheUser.Text = "Remember Me";
            this.chkCacheUser.UseVisualStyleBackColor = true;
            this.chkCacheUser.Visible = false;

            this.cmbDomain.Enabled = false;
            this.cmbDomain.FormattingEnabled = true;
            this.cmbDomain.Location = new System.Drawing.Point(79, 59);
            this.cmbDomain.Name = "cmbDomain";
            this.cmbDomain.Size = new System.Drawing.Size(159, 21);
            this.cmbDomain.Sorted = true;
            this.cmbDomain.TabIndex = 1;

            this.txtPassword.Enabled = false;
            this.txtPassword.Location = new System.Drawing.Point(79, 31);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(159, 22);
            this.txtPassword.TabIndex = 3;

            this.lblDomain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblDomain.AutoSize = true;
            this.lblDomain.Enabled = false;
            this.lblDomain.ForeColor = System.Drawing.Color.Black;
            this.lblDomain.Location = new System.Drawing.Point(3, 56);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lblDomain.Size = new System.Drawing.Size(55, 27);
            this.lblDomain.TabIndex = 0;
            this.lblDomain.Text = "&Domain:";
            this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.lblPassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblPassword.AutoSize = true;
            this.lblPassword.Enabled = false;
            this.lblPassword.ForeColor = System.Drawing.Color.Black;
            this.lblPassword.Location = new System.Drawing.Point(3, 28);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lblPassword.Size = new System.Drawing.Size(64, 28);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "&Password:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.lblUserName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblUserName.AutoSize = true;
            this.lblUserName.Enabled = false;
            this.lblUserName.ForeColor = System.Drawing.Color.Black;
            this.lblUserName.Location = new System.Drawing.Point(3, 0);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lblUserName.Size = new System.Drawing.Size(70, 28);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "&User Name:";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.txtUserName.Enabled = false;
            this.txtUserName.Location = new System.Drawing.Point(79, 3);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(159, 22);
            this.txtUserName.TabIndex = 1;

            this.labProcessingMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.labProcessingMessage.AutoSize = true;
            this.labProcessingMessage.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.labProcessingMessage.ForeColor = System.Drawing.Color.DimGray;
            this.labProcessingMessage.Location = new System.Drawing.Point(8, 15);
            this.labProcessingMessage.Name = "labProcessingMessage";
            this.labProcessingMessage.Padding = new System.Windows.Forms.Padding(45, 0, 5, 0);
            this.labProcessingMessage.Size = new System.Drawing.Size(339, 24);
            this.labProcessingMessage.TabIndex = 2;
            this.labProcessingMessage.Text = "Connecting to <companyname> Service, please wait...";
            this.labProcessingMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labProcessingMessage.UseWaitCursor = true;

            this.lblServerHeaderInfo.AutoSize = true;
            this.lblServerHeaderInfo.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblServerHeaderInfo.ForeColor = System.Drawing.Color.Black;
            this.lblServerHeaderInfo.Location = new System.Drawing.Point(0, 5);
            this.lblServerHeaderInfo.Margin = new System.Windows.Forms.Padding(0, 5, 3, 3);
            this.lblServerHeaderInfo.Name = "lblServerHeaderInfo";
            this.lblServerHeaderInfo.Size = new System.Drawing.Size(139, 13);
            this.lblServerHeaderInfo.TabIndex = 32;
            this.lblServerHeaderInfo.Text = "<companyname> Service";

            this.labSubHeader.AutoSize = true;
            this.labSubHeader.ForeColor = System.Drawing.Color.Black;
            this.labSubHeader.Location = new System.Drawing.Point(0, 21);
            this.labSubHeader.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labSubHeader.Name = "labSubHeader";
            this.labSubHeader.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.labSubHeader.Size = new System.Drawing.Size(251, 15);
            this.labSubHeader.TabIndex = 34;
            this.labSubHeader.Text = "Specify your <companyname> login credentials";

            this.thread_Logon.WorkerSupportsCancellation = true;
            this.thread_Logon.DoWork += new System.ComponentModel.DoWorkEventHandler(this.thread_Logon_DoWork);
            this.thread_Logon.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.thread_Logon_ProgressChanged);
            this.thread_Logon.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.thread_Logon_RunWorkerCompleted);

            this.flowMain.AutoSize = true;
            this.flowMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowMain.Controls.Add(this.lblServerHeaderInfo);
            this.flowMain.Controls.Add(this.labSubHeader);
            this.flowMain.Controls.Add(this.tblServerInfo);
            this.flowMain.Controls.Add(this.gbxLoginCredentials);
            this.flowMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowMain.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowMain.Location = new System.Drawing.Point(78, 10);
            this.flowMain.Name = "flowMain";
            this.flowMain.Size = new System.Drawing.Size(304, 342);
            this.flowMain.TabIndex = 36;
            this.flowMain.WrapContents = false;

            this.tblServerInfo.AutoSize = true;
            this.tblServerInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tblServerInfo.ColumnCount = 2;
            this.tblServerInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblServerInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblServerInfo.Controls.Add(this.lblServerTerm, 0, 0);
            this.tblServerInfo.Controls.Add(this.lblOrganisation, 1, 1);
            this.tblServerInfo.Controls.Add(this.lblOrgTerm, 0, 1);
            this.tblServerInfo.Controls.Add(this.lblServerName, 1, 0);
            this.tblServerInfo.Location = new System.Drawing.Point(3, 44);
            this.tblServerInfo.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.tblServerInfo.Name = "tblServerInfo";
            this.tblServerInfo.Padding = new System.Windows.Forms.Padding(0, 5, 5, 5);
            this.tblServerInfo.RowCount = 2;
            this.tblServerInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblServerInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblServerInfo.Size = new System.Drawing.Size(189, 39);
            this.tblServerInfo.TabIndex = 40;

            this.lblServerTerm.AutoSize = true;
            this.lblServerTerm.ForeColor = System.Drawing.Color.DimGray;
            this.lblServerTerm.Location = new System.Drawing.Point(0, 5);
            this.lblServerTerm.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblServerTerm.Name = "lblServerTerm";
            this.lblServerTerm.Size = new System.Drawing.Size(41, 13);
            this.lblServerTerm.TabIndex = 37;
            this.lblServerTerm.Text = "Server:";

            this.lblOrganisation.AutoEllipsis = true;
            this.lblOrganisation.AutoSize = true;
            this.lblOrganisation.ForeColor = System.Drawing.Color.FromArgb(0, 94, 184);
            this.lblOrganisation.Location = new System.Drawing.Point(84, 18);
            this.lblOrganisation.Name = "lblOrganisation";
            this.lblOrganisation.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblOrganisation.Size = new System.Drawing.Size(97, 16);
            this.lblOrganisation.TabIndex = 39;
            this.lblOrganisation.Text = "< Organization >";

            this.lblOrgTerm.AutoSize = true;
            this.lblOrgTerm.ForeColor = System.Drawing.Color.DimGray;
            this.lblOrgTerm.Location = new System.Drawing.Point(0, 18);
            this.lblOrgTerm.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblOrgTerm.Name = "lblOrgTerm";
            this.lblOrgTerm.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblOrgTerm.Size = new System.Drawing.Size(78, 16);
            this.lblOrgTerm.TabIndex = 38;
            this.lblOrgTerm.Text = "Organization:";

            this.lblServerName.AutoEllipsis = true;
            this.lblServerName.AutoSize = true;
            this.lblServerName.ForeColor = System.Drawing.Color.FromArgb(0, 94, 184);
            this.lblServerName.Location = new System.Drawing.Point(84, 5);
            this.lblServerName.Name = "lblServerName";
            this.lblServerName.Size = new System.Drawing.Size(60, 13);
            this.lblServerName.TabIndex = 36;
            this.lblServerName.Text = "< Server >";

            this.pnlConnectInfo.AutoSize = true;
            this.pnlConnectInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlConnectInfo.ColumnCount = 2;
            this.pnlConnectInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlConnectInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlConnectInfo.Controls.Add(this.picSpinner, 1, 0);
            this.pnlConnectInfo.Controls.Add(this.labProcessingMessage, 0, 0);
            this.pnlConnectInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlConnectInfo.Location = new System.Drawing.Point(3, 361);
            this.pnlConnectInfo.Name = "pnlConnectInfo";
            this.pnlConnectInfo.Padding = new System.Windows.Forms.Padding(5, 15, 5, 15);
            this.pnlConnectInfo.RowCount = 1;
            this.pnlConnectInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.pnlConnectInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.pnlConnectInfo.Size = new System.Drawing.Size(392, 54);
            this.pnlConnectInfo.TabIndex = 37;
            this.pnlConnectInfo.Visible = false;

            this.picSpinner.BackColor = System.Drawing.Color.White;
            this.picSpinner.Image = ((System.Drawing.Image)(resources.GetObject("picSpinner.Image")));
            this.picSpinner.InitialImage = null;
            this.picSpinner.Location = new System.Drawing.Point(350, 15);
            this.picSpinner.Margin = new System.Windows.Forms.Padding(0);
            this.picSpinner.Name = "picSpinner";
            this.picSpinner.Size = new System.Drawing.Size(24, 24);
            this.picSpinner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSpinner.TabIndex = 25;
            this.picSpinner.TabStop = false;
            this.picSpinner.UseWaitCursor = true;

            this.pnlMain.AutoSize = true;
            this.pnlMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlMain.Controls.Add(this.flowMain);
            this.pnlMain.Controls.Add(this.PictureBox2);
            this.pnlMain.Location = new System.Drawing.Point(3, 3);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.pnlMain.Size = new System.Drawing.Size(392, 352);
            this.pnlMain.TabIndex = 37;

            this.PictureBox2.Dock = System.Windows.Forms.DockStyle.Left;
            this.PictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox2.Image")));
            this.PictureBox2.Location = new System.Drawing.Point(0, 10);
            this.PictureBox2.Name = "PictureBox2";
            this.PictureBox2.Padding = new System.Windows.Forms.Padding(15, 5, 15, 5);
            this.PictureBox2.Size = new System.Drawing.Size(78, 342);
            this.PictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PictureBox2.TabIndex = 33;
            this.PictureBox2.TabStop = false;

            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.pnlMain);
            this.flowLayoutPanel1.Controls.Add(this.pnlConnectInfo);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(25, 46);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(473, 418);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.WrapContents = false;

            this.pnlTop.BackColor = System.Drawing.Color.FromArgb(0, 32, 80);
            this.pnlTop.Controls.Add(this.pictureBox3);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(498, 46);
            this.pnlTop.TabIndex = 38;

            this.pictureBox3.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox3.Image = BrideVan.Components.Dynamics.Properties.Resources.Dynamics_CRM_text;
            this.pictureBox3.Location = new System.Drawing.Point(0, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(297, 46);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;

            this.PictureBox4.Dock = System.Windows.Forms.DockStyle.Left;
            this.PictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox4.Image")));
            this.PictureBox4.Location = new System.Drawing.Point(0, 46);
            this.PictureBox4.Name = "PictureBox4";
            this.PictureBox4.Size = new System.Drawing.Size(25, 418);
            this.PictureBox4.TabIndex = 30;
            this.PictureBox4.TabStop = false;

            this.AcceptButton = this.btnAction;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(498, 499);
            this.ControlBox = false;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.PictureBox4);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlButtons);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 39);
            this.Name = "LoginForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "<companyname> - Login";
            this.Load += new System.EventHandler(this.LoginForm_Load);

            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.gbxLoginCredentials.ResumeLayout(false);
            this.gbxLoginCredentials.PerformLayout();
            this.FlowPanelCredentials.ResumeLayout(false);
            this.FlowPanelCredentials.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowMain.ResumeLayout(false);
            this.flowMain.PerformLayout();
            this.tblServerInfo.ResumeLayout(false);
            this.tblServerInfo.PerformLayout();
            this.pnlConnectInfo.ResumeLayout(false);
            this.pnlConnectInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSpinner)).EndInit();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
            }

        private System.ComponentModel.IContainer components = null;
        internal System.Windows.Forms.Panel pnlButtons;
        internal System.Windows.Forms.Button btnCancel;
        internal System.Windows.Forms.Button btnAction;
        internal System.Windows.Forms.GroupBox gbxLoginCredentials;
        internal System.Windows.Forms.FlowLayoutPanel FlowPanelCredentials;
        internal System.Windows.Forms.Label lblAuthTypeHeader;
        internal System.Windows.Forms.RadioButton rbWinAuthentication;
        internal System.Windows.Forms.RadioButton rbCRMAuthentication;
        internal System.Windows.Forms.Label lblDomain;
        internal System.Windows.Forms.ComboBox cmbDomain;
        internal System.Windows.Forms.Label lblUserName;
        internal System.Windows.Forms.Label lblPassword;
        internal System.Windows.Forms.TextBox txtUserName;
        internal System.Windows.Forms.TextBox txtPassword;
        internal System.Windows.Forms.PictureBox PictureBox4;
        internal System.Windows.Forms.PictureBox picSpinner;
        internal System.Windows.Forms.Label labProcessingMessage;
        internal System.Windows.Forms.Label lblServerHeaderInfo;
        internal System.Windows.Forms.Label labSubHeader;
        internal System.Windows.Forms.PictureBox PictureBox2;
        /// <summary>
        /// WorkerSupportsCancellation is set in InitializeComponent; without it CancelAsync in
        /// btnCancel_Click would throw InvalidOperationException.
        /// </summary>
        internal System.ComponentModel.BackgroundWorker thread_Logon;
        private System.Windows.Forms.FlowLayoutPanel flowMain;
        internal System.Windows.Forms.Label lblOrgTerm;
        internal System.Windows.Forms.Label lblOrganisation;
        internal System.Windows.Forms.Label lblServerName;
        internal System.Windows.Forms.Label lblServerTerm;
        /// <summary>
        /// Starts hidden and disabled. AuthenticationTypChange and DefineDialog may enable it, but
        /// nothing here makes it visible.
        /// </summary>
        private System.Windows.Forms.CheckBox chkCacheUser;
        internal System.Windows.Forms.Label labVersionInfo;
        private System.Windows.Forms.Panel panel18;
        private System.Windows.Forms.TableLayoutPanel tblServerInfo;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel pnlConnectInfo;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.PictureBox pictureBox3;
        }
}
