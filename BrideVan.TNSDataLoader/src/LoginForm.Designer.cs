using BrideVan.Components.Dynamics;
using System;

namespace BrideVan.TNSDataLoader
{
    partial class LoginForm
    {

        #region "Component Designer generated code "

        public LoginForm()
            : base()
        {

            //This call is required by the Component Designer.
            InitializeComponent();
            BrideVan.Components.Dynamics.ServiceManager.Initialize(StorageModeType.CurrentUser, intelliCTiApplicationClientId);
            SetFormLayout(FormLayout.LoginCapture);
            DefineDialog();

        }

        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Required by the Component Designer
        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.Label labProcessingMessage;
        internal System.Windows.Forms.Label lblServerHeaderInfo;
        internal System.Windows.Forms.PictureBox picSpinner;
        internal System.Windows.Forms.Button btnAction;
        internal System.Windows.Forms.PictureBox PictureBox4;
        private System.Windows.Forms.CheckBox chkCacheUser;
        internal System.Windows.Forms.Panel pnlConnectInfo;
        internal System.Windows.Forms.Label lblDomain;
        internal System.Windows.Forms.Label lblOrgTerm;
        internal System.Windows.Forms.Label lblOrganisation;
        internal System.Windows.Forms.Label lblServerName;
        internal System.Windows.Forms.Label labSubHeader;
        private System.Windows.Forms.FlowLayoutPanel flowMain;
        internal System.Windows.Forms.Label lblServerTerm;
        internal System.Windows.Forms.GroupBox gbxLoginCredentials;
        internal System.Windows.Forms.FlowLayoutPanel FlowPanelCredentials;
        internal System.Windows.Forms.Label lblAuthTypeHeader;
        internal System.Windows.Forms.RadioButton rbWinAuthentication;
        internal System.Windows.Forms.RadioButton rbCRMAuthentication;
        internal System.Windows.Forms.Panel pnlUserInfo;
        internal System.Windows.Forms.Label lblUserName;
        internal System.Windows.Forms.Label lblPassword;
        internal System.Windows.Forms.TextBox txtUsername;
        internal System.Windows.Forms.TextBox txtPassword;
        internal System.Windows.Forms.Panel pnlDomain;
        private System.Windows.Forms.Panel pnlCacheUser;
        internal System.ComponentModel.BackgroundWorker thread_Logon;
        internal System.Windows.Forms.PictureBox PictureBox2;
        private System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.Panel Panel3;
        internal System.Windows.Forms.Label labVersionInfo;
        internal System.Windows.Forms.Button btnCancel;
        internal System.Windows.Forms.ComboBox cmbServices;
        internal System.Windows.Forms.GroupBox gbxServiceConnection;
        internal System.Windows.Forms.Button btnManageConnections;
        internal System.Windows.Forms.TextBox txtDomain;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel panel18;
        private System.Windows.Forms.CheckBox chkTokenAuthentication;
        private System.Windows.Forms.PictureBox pictureBox3;

        //NOTE: The following procedure is required by the Component Designer
        //It can be modified using the Component Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            this.labProcessingMessage = new System.Windows.Forms.Label();
            this.lblServerHeaderInfo = new System.Windows.Forms.Label();
            this.btnAction = new System.Windows.Forms.Button();
            this.chkCacheUser = new System.Windows.Forms.CheckBox();
            this.pnlConnectInfo = new System.Windows.Forms.Panel();
            this.picSpinner = new System.Windows.Forms.PictureBox();
            this.lblDomain = new System.Windows.Forms.Label();
            this.lblOrgTerm = new System.Windows.Forms.Label();
            this.lblOrganisation = new System.Windows.Forms.Label();
            this.lblServerName = new System.Windows.Forms.Label();
            this.labSubHeader = new System.Windows.Forms.Label();
            this.flowMain = new System.Windows.Forms.FlowLayoutPanel();
            this.gbxServiceConnection = new System.Windows.Forms.GroupBox();
            this.btnManageConnections = new System.Windows.Forms.Button();
            this.cmbServices = new System.Windows.Forms.ComboBox();
            this.lblServerTerm = new System.Windows.Forms.Label();
            this.gbxLoginCredentials = new System.Windows.Forms.GroupBox();
            this.FlowPanelCredentials = new System.Windows.Forms.FlowLayoutPanel();
            this.lblAuthTypeHeader = new System.Windows.Forms.Label();
            this.rbWinAuthentication = new System.Windows.Forms.RadioButton();
            this.rbCRMAuthentication = new System.Windows.Forms.RadioButton();
            this.pnlUserInfo = new System.Windows.Forms.Panel();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.pnlDomain = new System.Windows.Forms.Panel();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.pnlCacheUser = new System.Windows.Forms.Panel();
            this.chkTokenAuthentication = new System.Windows.Forms.CheckBox();
            this.thread_Logon = new System.ComponentModel.BackgroundWorker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Panel3 = new System.Windows.Forms.Panel();
            this.panel18 = new System.Windows.Forms.Panel();
            this.labVersionInfo = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.PictureBox4 = new System.Windows.Forms.PictureBox();
            this.PictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pnlConnectInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSpinner)).BeginInit();
            this.flowMain.SuspendLayout();
            this.gbxServiceConnection.SuspendLayout();
            this.gbxLoginCredentials.SuspendLayout();
            this.FlowPanelCredentials.SuspendLayout();
            this.pnlUserInfo.SuspendLayout();
            this.pnlDomain.SuspendLayout();
            this.pnlCacheUser.SuspendLayout();
            this.Panel3.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // labProcessingMessage
            // 
            this.labProcessingMessage.AutoSize = true;
            this.labProcessingMessage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labProcessingMessage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.labProcessingMessage.Location = new System.Drawing.Point(6, 8);
            this.labProcessingMessage.Name = "labProcessingMessage";
            this.labProcessingMessage.Size = new System.Drawing.Size(214, 14);
            this.labProcessingMessage.TabIndex = 0;
            this.labProcessingMessage.Text = "Connecting to Microsoft 365 Service...";
            this.labProcessingMessage.UseWaitCursor = true;
            // 
            // lblServerHeaderInfo
            // 
            this.lblServerHeaderInfo.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblServerHeaderInfo.ForeColor = System.Drawing.Color.Black;
            this.lblServerHeaderInfo.Location = new System.Drawing.Point(98, 60);
            this.lblServerHeaderInfo.Margin = new System.Windows.Forms.Padding(3, 0, 3, 2);
            this.lblServerHeaderInfo.Name = "lblServerHeaderInfo";
            this.lblServerHeaderInfo.Size = new System.Drawing.Size(300, 14);
            this.lblServerHeaderInfo.TabIndex = 0;
            this.lblServerHeaderInfo.Text = "Microsoft D365 Service";
            // 
            // btnAction
            // 
            this.btnAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAction.Location = new System.Drawing.Point(268, 7);
            this.btnAction.Name = "btnAction";
            this.btnAction.Size = new System.Drawing.Size(75, 24);
            this.btnAction.TabIndex = 2;
            this.btnAction.Text = "&Connect";
            this.btnAction.UseVisualStyleBackColor = true;
            this.btnAction.Click += new System.EventHandler(this.BtnAction_Click);
            // 
            // chkCacheUser
            // 
            this.chkCacheUser.AutoSize = true;
            this.chkCacheUser.ForeColor = System.Drawing.Color.Black;
            this.chkCacheUser.Location = new System.Drawing.Point(12, 3);
            this.chkCacheUser.Name = "chkCacheUser";
            this.chkCacheUser.Size = new System.Drawing.Size(95, 17);
            this.chkCacheUser.TabIndex = 0;
            this.chkCacheUser.Text = "Remember Me";
            this.chkCacheUser.UseVisualStyleBackColor = true;
            // 
            // pnlConnectInfo
            // 
            this.pnlConnectInfo.BackColor = System.Drawing.Color.White;
            this.pnlConnectInfo.Controls.Add(this.picSpinner);
            this.pnlConnectInfo.Controls.Add(this.labProcessingMessage);
            this.pnlConnectInfo.Location = new System.Drawing.Point(3, 3);
            this.pnlConnectInfo.Name = "pnlConnectInfo";
            this.pnlConnectInfo.Size = new System.Drawing.Size(308, 28);
            this.pnlConnectInfo.TabIndex = 2;
            this.pnlConnectInfo.UseWaitCursor = true;
            this.pnlConnectInfo.Visible = false;
            // 
            // picSpinner
            // 
            this.picSpinner.BackColor = System.Drawing.Color.White;
            this.picSpinner.Image = global::BrideVan.TNSDataLoader.Properties.Resources.picSpinner_Image;
            this.picSpinner.InitialImage = null;
            this.picSpinner.Location = new System.Drawing.Point(279, 2);
            this.picSpinner.Name = "picSpinner";
            this.picSpinner.Size = new System.Drawing.Size(26, 26);
            this.picSpinner.TabIndex = 25;
            this.picSpinner.TabStop = false;
            this.picSpinner.UseWaitCursor = true;
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Enabled = false;
            this.lblDomain.ForeColor = System.Drawing.Color.Black;
            this.lblDomain.Location = new System.Drawing.Point(9, 6);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(46, 13);
            this.lblDomain.TabIndex = 0;
            this.lblDomain.Text = "&Domain:";
            // 
            // lblOrgTerm
            // 
            this.lblOrgTerm.AutoSize = true;
            this.lblOrgTerm.ForeColor = System.Drawing.Color.DimGray;
            this.lblOrgTerm.Location = new System.Drawing.Point(12, 66);
            this.lblOrgTerm.Name = "lblOrgTerm";
            this.lblOrgTerm.Size = new System.Drawing.Size(69, 13);
            this.lblOrgTerm.TabIndex = 4;
            this.lblOrgTerm.Text = "Organization:";
            // 
            // lblOrganisation
            // 
            this.lblOrganisation.AutoEllipsis = true;
            this.lblOrganisation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.lblOrganisation.Location = new System.Drawing.Point(98, 66);
            this.lblOrganisation.Name = "lblOrganisation";
            this.lblOrganisation.Size = new System.Drawing.Size(204, 13);
            this.lblOrganisation.TabIndex = 5;
            this.lblOrganisation.Text = "< Organization >";
            // 
            // lblServerName
            // 
            this.lblServerName.AutoEllipsis = true;
            this.lblServerName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.lblServerName.Location = new System.Drawing.Point(98, 48);
            this.lblServerName.Name = "lblServerName";
            this.lblServerName.Size = new System.Drawing.Size(204, 13);
            this.lblServerName.TabIndex = 3;
            this.lblServerName.Text = "< Server >";
            // 
            // labSubHeader
            // 
            this.labSubHeader.ForeColor = System.Drawing.Color.Black;
            this.labSubHeader.Location = new System.Drawing.Point(3, 34);
            this.labSubHeader.Name = "labSubHeader";
            this.labSubHeader.Size = new System.Drawing.Size(318, 24);
            this.labSubHeader.TabIndex = 0;
            this.labSubHeader.Text = "Specify your Microsoft Dynamics 365 connection details";
            // 
            // flowMain
            // 
            this.flowMain.AutoSize = true;
            this.flowMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowMain.Controls.Add(this.pnlConnectInfo);
            this.flowMain.Controls.Add(this.labSubHeader);
            this.flowMain.Controls.Add(this.gbxServiceConnection);
            this.flowMain.Controls.Add(this.gbxLoginCredentials);
            this.flowMain.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowMain.Location = new System.Drawing.Point(96, 76);
            this.flowMain.Name = "flowMain";
            this.flowMain.Size = new System.Drawing.Size(324, 385);
            this.flowMain.TabIndex = 1;
            // 
            // gbxServiceConnection
            // 
            this.gbxServiceConnection.Controls.Add(this.btnManageConnections);
            this.gbxServiceConnection.Controls.Add(this.cmbServices);
            this.gbxServiceConnection.Controls.Add(this.lblServerTerm);
            this.gbxServiceConnection.Controls.Add(this.lblOrgTerm);
            this.gbxServiceConnection.Controls.Add(this.lblServerName);
            this.gbxServiceConnection.Controls.Add(this.lblOrganisation);
            this.gbxServiceConnection.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.gbxServiceConnection.Location = new System.Drawing.Point(3, 61);
            this.gbxServiceConnection.Name = "gbxServiceConnection";
            this.gbxServiceConnection.Size = new System.Drawing.Size(308, 89);
            this.gbxServiceConnection.TabIndex = 1;
            this.gbxServiceConnection.TabStop = false;
            this.gbxServiceConnection.Text = "Microsoft Dynamics 365 Service Connection";
            // 
            // btnManageConnections
            // 
            this.btnManageConnections.Location = new System.Drawing.Point(267, 19);
            this.btnManageConnections.Name = "btnManageConnections";
            this.btnManageConnections.Size = new System.Drawing.Size(29, 23);
            this.btnManageConnections.TabIndex = 1;
            this.btnManageConnections.Text = "...";
            this.btnManageConnections.UseVisualStyleBackColor = false;
            this.btnManageConnections.Click += new System.EventHandler(this.btnManageConnections_Click);
            // 
            // cmbServices
            // 
            this.cmbServices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbServices.FormattingEnabled = true;
            this.cmbServices.Location = new System.Drawing.Point(15, 21);
            this.cmbServices.Name = "cmbServices";
            this.cmbServices.Size = new System.Drawing.Size(246, 21);
            this.cmbServices.Sorted = true;
            this.cmbServices.TabIndex = 0;
            this.cmbServices.SelectedIndexChanged += new System.EventHandler(this.cmbServices_SelectedIndexChanged);
            // 
            // lblServerTerm
            // 
            this.lblServerTerm.AutoSize = true;
            this.lblServerTerm.ForeColor = System.Drawing.Color.DimGray;
            this.lblServerTerm.Location = new System.Drawing.Point(12, 48);
            this.lblServerTerm.Name = "lblServerTerm";
            this.lblServerTerm.Size = new System.Drawing.Size(41, 13);
            this.lblServerTerm.TabIndex = 2;
            this.lblServerTerm.Text = "Server:";
            // 
            // gbxLoginCredentials
            // 
            this.gbxLoginCredentials.Controls.Add(this.FlowPanelCredentials);
            this.gbxLoginCredentials.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.gbxLoginCredentials.Location = new System.Drawing.Point(3, 156);
            this.gbxLoginCredentials.Name = "gbxLoginCredentials";
            this.gbxLoginCredentials.Size = new System.Drawing.Size(308, 226);
            this.gbxLoginCredentials.TabIndex = 2;
            this.gbxLoginCredentials.TabStop = false;
            this.gbxLoginCredentials.Text = "Login Credentials";
            // 
            // FlowPanelCredentials
            // 
            this.FlowPanelCredentials.AutoSize = true;
            this.FlowPanelCredentials.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.FlowPanelCredentials.Controls.Add(this.lblAuthTypeHeader);
            this.FlowPanelCredentials.Controls.Add(this.rbWinAuthentication);
            this.FlowPanelCredentials.Controls.Add(this.rbCRMAuthentication);
            this.FlowPanelCredentials.Controls.Add(this.pnlUserInfo);
            this.FlowPanelCredentials.Controls.Add(this.pnlDomain);
            this.FlowPanelCredentials.Controls.Add(this.pnlCacheUser);
            this.FlowPanelCredentials.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.FlowPanelCredentials.Location = new System.Drawing.Point(15, 23);
            this.FlowPanelCredentials.Name = "FlowPanelCredentials";
            this.FlowPanelCredentials.Size = new System.Drawing.Size(264, 195);
            this.FlowPanelCredentials.TabIndex = 0;
            // 
            // lblAuthTypeHeader
            // 
            this.lblAuthTypeHeader.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAuthTypeHeader.ForeColor = System.Drawing.Color.Black;
            this.lblAuthTypeHeader.Location = new System.Drawing.Point(3, 0);
            this.lblAuthTypeHeader.Margin = new System.Windows.Forms.Padding(3, 0, 3, 1);
            this.lblAuthTypeHeader.Name = "lblAuthTypeHeader";
            this.lblAuthTypeHeader.Size = new System.Drawing.Size(258, 20);
            this.lblAuthTypeHeader.TabIndex = 0;
            this.lblAuthTypeHeader.Text = "Authentication";
            // 
            // rbWinAuthentication
            // 
            this.rbWinAuthentication.AutoSize = true;
            this.rbWinAuthentication.Checked = true;
            this.rbWinAuthentication.ForeColor = System.Drawing.Color.Black;
            this.rbWinAuthentication.Location = new System.Drawing.Point(15, 26);
            this.rbWinAuthentication.Margin = new System.Windows.Forms.Padding(15, 5, 3, 3);
            this.rbWinAuthentication.Name = "rbWinAuthentication";
            this.rbWinAuthentication.Size = new System.Drawing.Size(140, 17);
            this.rbWinAuthentication.TabIndex = 1;
            this.rbWinAuthentication.TabStop = true;
            this.rbWinAuthentication.Text = "&Windows Authentication";
            this.rbWinAuthentication.UseVisualStyleBackColor = true;
            this.rbWinAuthentication.CheckedChanged += new System.EventHandler(this.AuthenticationTypChange);
            // 
            // rbCRMAuthentication
            // 
            this.rbCRMAuthentication.AutoSize = true;
            this.rbCRMAuthentication.ForeColor = System.Drawing.Color.Black;
            this.rbCRMAuthentication.Location = new System.Drawing.Point(15, 51);
            this.rbCRMAuthentication.Margin = new System.Windows.Forms.Padding(15, 5, 3, 10);
            this.rbCRMAuthentication.Name = "rbCRMAuthentication";
            this.rbCRMAuthentication.Size = new System.Drawing.Size(200, 17);
            this.rbCRMAuthentication.TabIndex = 2;
            this.rbCRMAuthentication.Text = "&Microsoft D365 Server Authentication";
            this.rbCRMAuthentication.UseVisualStyleBackColor = true;
            this.rbCRMAuthentication.CheckedChanged += new System.EventHandler(this.AuthenticationTypChange);
            // 
            // pnlUserInfo
            // 
            this.pnlUserInfo.Controls.Add(this.lblUserName);
            this.pnlUserInfo.Controls.Add(this.lblPassword);
            this.pnlUserInfo.Controls.Add(this.txtUsername);
            this.pnlUserInfo.Controls.Add(this.txtPassword);
            this.pnlUserInfo.Location = new System.Drawing.Point(3, 81);
            this.pnlUserInfo.Name = "pnlUserInfo";
            this.pnlUserInfo.Size = new System.Drawing.Size(242, 55);
            this.pnlUserInfo.TabIndex = 3;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Enabled = false;
            this.lblUserName.ForeColor = System.Drawing.Color.Black;
            this.lblUserName.Location = new System.Drawing.Point(9, 6);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(63, 13);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "&User Name:";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Enabled = false;
            this.lblPassword.ForeColor = System.Drawing.Color.Black;
            this.lblPassword.Location = new System.Drawing.Point(9, 35);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "&Password:";
            // 
            // txtUsername
            // 
            this.txtUsername.Enabled = false;
            this.txtUsername.Location = new System.Drawing.Point(80, 3);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(159, 20);
            this.txtUsername.TabIndex = 1;
            // 
            // txtPassword
            // 
            this.txtPassword.Enabled = false;
            this.txtPassword.Location = new System.Drawing.Point(80, 32);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(159, 20);
            this.txtPassword.TabIndex = 3;
            // 
            // pnlDomain
            // 
            this.pnlDomain.Controls.Add(this.txtDomain);
            this.pnlDomain.Controls.Add(this.lblDomain);
            this.pnlDomain.Location = new System.Drawing.Point(3, 140);
            this.pnlDomain.Margin = new System.Windows.Forms.Padding(3, 1, 3, 0);
            this.pnlDomain.Name = "pnlDomain";
            this.pnlDomain.Size = new System.Drawing.Size(242, 26);
            this.pnlDomain.TabIndex = 4;
            // 
            // txtDomain
            // 
            this.txtDomain.Enabled = false;
            this.txtDomain.Location = new System.Drawing.Point(80, 3);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(159, 20);
            this.txtDomain.TabIndex = 4;
            // 
            // pnlCacheUser
            // 
            this.pnlCacheUser.Controls.Add(this.chkTokenAuthentication);
            this.pnlCacheUser.Controls.Add(this.chkCacheUser);
            this.pnlCacheUser.Location = new System.Drawing.Point(3, 169);
            this.pnlCacheUser.Name = "pnlCacheUser";
            this.pnlCacheUser.Size = new System.Drawing.Size(242, 23);
            this.pnlCacheUser.TabIndex = 5;
            // 
            // chkTokenAuthentication
            // 
            this.chkTokenAuthentication.AutoSize = true;
            this.chkTokenAuthentication.ForeColor = System.Drawing.Color.Black;
            this.chkTokenAuthentication.Location = new System.Drawing.Point(111, 3);
            this.chkTokenAuthentication.Name = "chkTokenAuthentication";
            this.chkTokenAuthentication.Size = new System.Drawing.Size(128, 17);
            this.chkTokenAuthentication.TabIndex = 1;
            this.chkTokenAuthentication.Text = "Token Authentication";
            this.chkTokenAuthentication.UseVisualStyleBackColor = true;
            // 
            // thread_Logon
            // 
            this.thread_Logon.WorkerSupportsCancellation = true;
            this.thread_Logon.DoWork += new System.ComponentModel.DoWorkEventHandler(this.thread_Logon_DoWork);
            this.thread_Logon.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.thread_Logon_ProgressChanged);
            this.thread_Logon.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.thread_Logon_RunWorkerCompleted);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(424, 1);
            this.panel1.TabIndex = 0;
            // 
            // Panel3
            // 
            this.Panel3.BackColor = System.Drawing.Color.AliceBlue;
            this.Panel3.Controls.Add(this.panel18);
            this.Panel3.Controls.Add(this.panel1);
            this.Panel3.Controls.Add(this.labVersionInfo);
            this.Panel3.Controls.Add(this.btnCancel);
            this.Panel3.Controls.Add(this.btnAction);
            this.Panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Panel3.Location = new System.Drawing.Point(0, 467);
            this.Panel3.Name = "Panel3";
            this.Panel3.Size = new System.Drawing.Size(424, 35);
            this.Panel3.TabIndex = 3;
            // 
            // panel18
            // 
            this.panel18.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel18.BackgroundImage")));
            this.panel18.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel18.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel18.Location = new System.Drawing.Point(0, 1);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(424, 5);
            this.panel18.TabIndex = 67;
            // 
            // labVersionInfo
            // 
            this.labVersionInfo.AutoSize = true;
            this.labVersionInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labVersionInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labVersionInfo.Location = new System.Drawing.Point(7, 13);
            this.labVersionInfo.Name = "labVersionInfo";
            this.labVersionInfo.Size = new System.Drawing.Size(60, 12);
            this.labVersionInfo.TabIndex = 1;
            this.labVersionInfo.Text = "Version 1.2.3";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(345, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(80)))));
            this.pnlTop.Controls.Add(this.pictureBox3);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(424, 46);
            this.pnlTop.TabIndex = 43;
            // 
            // PictureBox4
            // 
            this.PictureBox4.Dock = System.Windows.Forms.DockStyle.Left;
            this.PictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox4.Image")));
            this.PictureBox4.Location = new System.Drawing.Point(0, 46);
            this.PictureBox4.Name = "PictureBox4";
            this.PictureBox4.Size = new System.Drawing.Size(25, 421);
            this.PictureBox4.TabIndex = 39;
            this.PictureBox4.TabStop = false;
            // 
            // PictureBox2
            // 
            this.PictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox2.Image")));
            this.PictureBox2.Location = new System.Drawing.Point(40, 62);
            this.PictureBox2.Name = "PictureBox2";
            this.PictureBox2.Size = new System.Drawing.Size(50, 50);
            this.PictureBox2.TabIndex = 42;
            this.PictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox3.Image = global::BrideVan.TNSDataLoader.Properties.Resources.Dynamics_CRM_text;
            this.pictureBox3.Location = new System.Drawing.Point(0, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(297, 46);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox3.TabIndex = 1;
            this.pictureBox3.TabStop = false;
            // 
            // LoginForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(424, 502);
            this.ControlBox = false;
            this.Controls.Add(this.lblServerHeaderInfo);
            this.Controls.Add(this.PictureBox4);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.flowMain);
            this.Controls.Add(this.PictureBox2);
            this.Controls.Add(this.Panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "intelli-TNS Data Load Utility - Login";
            this.Shown += new System.EventHandler(this.FrmLogin_Shown);
            this.pnlConnectInfo.ResumeLayout(false);
            this.pnlConnectInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSpinner)).EndInit();
            this.flowMain.ResumeLayout(false);
            this.gbxServiceConnection.ResumeLayout(false);
            this.gbxServiceConnection.PerformLayout();
            this.gbxLoginCredentials.ResumeLayout(false);
            this.gbxLoginCredentials.PerformLayout();
            this.FlowPanelCredentials.ResumeLayout(false);
            this.FlowPanelCredentials.PerformLayout();
            this.pnlUserInfo.ResumeLayout(false);
            this.pnlUserInfo.PerformLayout();
            this.pnlDomain.ResumeLayout(false);
            this.pnlDomain.PerformLayout();
            this.pnlCacheUser.ResumeLayout(false);
            this.pnlCacheUser.PerformLayout();
            this.Panel3.ResumeLayout(false);
            this.Panel3.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
