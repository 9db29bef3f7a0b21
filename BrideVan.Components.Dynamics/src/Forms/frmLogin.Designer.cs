namespace BrideVan.Components.Dynamics.Forms
{
    partial class frmLogin
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLogin));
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
            this.PictureBox4 = new System.Windows.Forms.PictureBox();
            this.picSpinner = new System.Windows.Forms.PictureBox();
            this.labProcessingMessage = new System.Windows.Forms.Label();
            this.lblServerHeaderInfo = new System.Windows.Forms.Label();
            this.labSubHeader = new System.Windows.Forms.Label();
            this.PictureBox2 = new System.Windows.Forms.PictureBox();
            this.thread_Logon = new System.ComponentModel.BackgroundWorker();
            this.flowMain = new System.Windows.Forms.FlowLayoutPanel();
            this.tblServerInfo = new System.Windows.Forms.TableLayoutPanel();
            this.lblServerTerm = new System.Windows.Forms.Label();
            this.lblOrganisation = new System.Windows.Forms.Label();
            this.lblOrgTerm = new System.Windows.Forms.Label();
            this.lblServerName = new System.Windows.Forms.Label();
            this.pnlConnectInfo = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pnlButtons.SuspendLayout();
            this.gbxLoginCredentials.SuspendLayout();
            this.FlowPanelCredentials.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSpinner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).BeginInit();
            this.flowMain.SuspendLayout();
            this.tblServerInfo.SuspendLayout();
            this.pnlConnectInfo.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.Color.AliceBlue;
            this.pnlButtons.Controls.Add(this.panel18);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.labVersionInfo);
            this.pnlButtons.Controls.Add(this.btnAction);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 423);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(484, 35);
            this.pnlButtons.TabIndex = 5;
            // 
            // panel18
            // 
            this.panel18.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel18.BackgroundImage")));
            this.panel18.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel18.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel18.Location = new System.Drawing.Point(0, 0);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(484, 5);
            this.panel18.TabIndex = 66;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(405, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // labVersionInfo
            // 
            this.labVersionInfo.AutoSize = true;
            this.labVersionInfo.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labVersionInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labVersionInfo.Location = new System.Drawing.Point(6, 14);
            this.labVersionInfo.Name = "labVersionInfo";
            this.labVersionInfo.Size = new System.Drawing.Size(60, 11);
            this.labVersionInfo.TabIndex = 34;
            this.labVersionInfo.Text = "Version 1.2.3";
            // 
            // btnAction
            // 
            this.btnAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAction.Location = new System.Drawing.Point(328, 6);
            this.btnAction.Name = "btnAction";
            this.btnAction.Size = new System.Drawing.Size(75, 24);
            this.btnAction.TabIndex = 2;
            this.btnAction.Text = "&Connect";
            this.btnAction.UseVisualStyleBackColor = true;
            this.btnAction.Click += new System.EventHandler(this.btnAction_Click);
            // 
            // gbxLoginCredentials
            // 
            this.gbxLoginCredentials.AutoSize = true;
            this.gbxLoginCredentials.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbxLoginCredentials.Controls.Add(this.FlowPanelCredentials);
            this.gbxLoginCredentials.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.gbxLoginCredentials.Location = new System.Drawing.Point(3, 101);
            this.gbxLoginCredentials.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.gbxLoginCredentials.Name = "gbxLoginCredentials";
            this.gbxLoginCredentials.Size = new System.Drawing.Size(296, 223);
            this.gbxLoginCredentials.TabIndex = 0;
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
            this.FlowPanelCredentials.Controls.Add(this.tableLayoutPanel1);
            this.FlowPanelCredentials.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.FlowPanelCredentials.Location = new System.Drawing.Point(15, 23);
            this.FlowPanelCredentials.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.FlowPanelCredentials.Name = "FlowPanelCredentials";
            this.FlowPanelCredentials.Size = new System.Drawing.Size(275, 183);
            this.FlowPanelCredentials.TabIndex = 0;
            // 
            // lblAuthTypeHeader
            // 
            this.lblAuthTypeHeader.AutoSize = true;
            this.lblAuthTypeHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAuthTypeHeader.ForeColor = System.Drawing.Color.Black;
            this.lblAuthTypeHeader.Location = new System.Drawing.Point(3, 0);
            this.lblAuthTypeHeader.Margin = new System.Windows.Forms.Padding(3, 0, 3, 1);
            this.lblAuthTypeHeader.Name = "lblAuthTypeHeader";
            this.lblAuthTypeHeader.Size = new System.Drawing.Size(91, 13);
            this.lblAuthTypeHeader.TabIndex = 0;
            this.lblAuthTypeHeader.Text = "Authentication";
            // 
            // rbWinAuthentication
            // 
            this.rbWinAuthentication.AutoSize = true;
            this.rbWinAuthentication.Checked = true;
            this.rbWinAuthentication.ForeColor = System.Drawing.Color.Black;
            this.rbWinAuthentication.Location = new System.Drawing.Point(15, 21);
            this.rbWinAuthentication.Margin = new System.Windows.Forms.Padding(15, 7, 3, 3);
            this.rbWinAuthentication.Name = "rbWinAuthentication";
            this.rbWinAuthentication.Size = new System.Drawing.Size(141, 17);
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
            this.rbCRMAuthentication.Location = new System.Drawing.Point(15, 46);
            this.rbCRMAuthentication.Margin = new System.Windows.Forms.Padding(15, 5, 3, 10);
            this.rbCRMAuthentication.Name = "rbCRMAuthentication";
            this.rbCRMAuthentication.Size = new System.Drawing.Size(202, 17);
            this.rbCRMAuthentication.TabIndex = 2;
            this.rbCRMAuthentication.Text = "&Microsoft CRM Server Authentication";
            this.rbCRMAuthentication.UseVisualStyleBackColor = true;
            this.rbCRMAuthentication.CheckedChanged += new System.EventHandler(this.AuthenticationTypChange);
            // 
            // tableLayoutPanel1
            // 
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
            this.tableLayoutPanel1.Size = new System.Drawing.Size(269, 104);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // chkCacheUser
            // 
            this.chkCacheUser.AutoSize = true;
            this.chkCacheUser.Enabled = false;
            this.chkCacheUser.ForeColor = System.Drawing.Color.Black;
            this.chkCacheUser.Location = new System.Drawing.Point(77, 84);
            this.chkCacheUser.Name = "chkCacheUser";
            this.chkCacheUser.Size = new System.Drawing.Size(94, 17);
            this.chkCacheUser.TabIndex = 0;
            this.chkCacheUser.Text = "Remember Me";
            this.chkCacheUser.UseVisualStyleBackColor = true;
            this.chkCacheUser.Visible = false;
            // 
            // cmbDomain
            // 
            this.cmbDomain.Enabled = false;
            this.cmbDomain.FormattingEnabled = true;
            this.cmbDomain.Location = new System.Drawing.Point(77, 57);
            this.cmbDomain.Name = "cmbDomain";
            this.cmbDomain.Size = new System.Drawing.Size(159, 21);
            this.cmbDomain.Sorted = true;
            this.cmbDomain.TabIndex = 1;
            // 
            // txtPassword
            // 
            this.txtPassword.Enabled = false;
            this.txtPassword.Location = new System.Drawing.Point(77, 30);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(159, 21);
            this.txtPassword.TabIndex = 3;
            // 
            // lblDomain
            // 
            this.lblDomain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDomain.AutoSize = true;
            this.lblDomain.Enabled = false;
            this.lblDomain.ForeColor = System.Drawing.Color.Black;
            this.lblDomain.Location = new System.Drawing.Point(3, 54);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lblDomain.Size = new System.Drawing.Size(51, 27);
            this.lblDomain.TabIndex = 0;
            this.lblDomain.Text = "&Domain:";
            this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPassword
            // 
            this.lblPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPassword.AutoSize = true;
            this.lblPassword.Enabled = false;
            this.lblPassword.ForeColor = System.Drawing.Color.Black;
            this.lblPassword.Location = new System.Drawing.Point(3, 27);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lblPassword.Size = new System.Drawing.Size(62, 27);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "&Password:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserName
            // 
            this.lblUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lblUserName.AutoSize = true;
            this.lblUserName.Enabled = false;
            this.lblUserName.ForeColor = System.Drawing.Color.Black;
            this.lblUserName.Location = new System.Drawing.Point(3, 0);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lblUserName.Size = new System.Drawing.Size(68, 27);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "&User Name:";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtUserName
            // 
            this.txtUserName.Enabled = false;
            this.txtUserName.Location = new System.Drawing.Point(77, 3);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(159, 21);
            this.txtUserName.TabIndex = 1;
            // 
            // PictureBox4
            // 
            this.PictureBox4.Dock = System.Windows.Forms.DockStyle.Left;
            this.PictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox4.Image")));
            this.PictureBox4.Location = new System.Drawing.Point(0, 46);
            this.PictureBox4.Name = "PictureBox4";
            this.PictureBox4.Size = new System.Drawing.Size(25, 377);
            this.PictureBox4.TabIndex = 30;
            this.PictureBox4.TabStop = false;
            // 
            // picSpinner
            // 
            this.picSpinner.BackColor = System.Drawing.Color.White;
            this.picSpinner.Image = ((System.Drawing.Image)(resources.GetObject("picSpinner.Image")));
            this.picSpinner.InitialImage = null;
            this.picSpinner.Location = new System.Drawing.Point(354, 15);
            this.picSpinner.Margin = new System.Windows.Forms.Padding(0);
            this.picSpinner.Name = "picSpinner";
            this.picSpinner.Size = new System.Drawing.Size(24, 24);
            this.picSpinner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSpinner.TabIndex = 25;
            this.picSpinner.TabStop = false;
            this.picSpinner.UseWaitCursor = true;
            // 
            // labProcessingMessage
            // 
            this.labProcessingMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.labProcessingMessage.AutoSize = true;
            this.labProcessingMessage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labProcessingMessage.ForeColor = System.Drawing.Color.DimGray;
            this.labProcessingMessage.Location = new System.Drawing.Point(8, 15);
            this.labProcessingMessage.Name = "labProcessingMessage";
            this.labProcessingMessage.Padding = new System.Windows.Forms.Padding(45, 0, 5, 0);
            this.labProcessingMessage.Size = new System.Drawing.Size(343, 24);
            this.labProcessingMessage.TabIndex = 2;
            this.labProcessingMessage.Text = "Connecting to Microsoft CRM Service, please wait...";
            this.labProcessingMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labProcessingMessage.UseWaitCursor = true;
            // 
            // lblServerHeaderInfo
            // 
            this.lblServerHeaderInfo.AutoSize = true;
            this.lblServerHeaderInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblServerHeaderInfo.ForeColor = System.Drawing.Color.Black;
            this.lblServerHeaderInfo.Location = new System.Drawing.Point(0, 5);
            this.lblServerHeaderInfo.Margin = new System.Windows.Forms.Padding(0, 5, 3, 3);
            this.lblServerHeaderInfo.Name = "lblServerHeaderInfo";
            this.lblServerHeaderInfo.Size = new System.Drawing.Size(133, 13);
            this.lblServerHeaderInfo.TabIndex = 32;
            this.lblServerHeaderInfo.Text = "Microsoft CRM Service";
            // 
            // labSubHeader
            // 
            this.labSubHeader.AutoSize = true;
            this.labSubHeader.ForeColor = System.Drawing.Color.Black;
            this.labSubHeader.Location = new System.Drawing.Point(0, 21);
            this.labSubHeader.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labSubHeader.Name = "labSubHeader";
            this.labSubHeader.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.labSubHeader.Size = new System.Drawing.Size(267, 15);
            this.labSubHeader.TabIndex = 34;
            this.labSubHeader.Text = "Specify your Microsoft Dynamics CRM login credentials";
            // 
            // PictureBox2
            // 
            this.PictureBox2.Dock = System.Windows.Forms.DockStyle.Left;
            this.PictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox2.Image")));
            this.PictureBox2.Location = new System.Drawing.Point(0, 10);
            this.PictureBox2.Name = "PictureBox2";
            this.PictureBox2.Padding = new System.Windows.Forms.Padding(15, 5, 15, 5);
            this.PictureBox2.Size = new System.Drawing.Size(78, 339);
            this.PictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PictureBox2.TabIndex = 33;
            this.PictureBox2.TabStop = false;
            // 
            // thread_Logon
            // 
            this.thread_Logon.WorkerSupportsCancellation = true;
            this.thread_Logon.DoWork += new System.ComponentModel.DoWorkEventHandler(this.thread_Logon_DoWork);
            this.thread_Logon.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.thread_Logon_ProgressChanged);
            this.thread_Logon.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.thread_Logon_RunWorkerCompleted);
            // 
            // flowMain
            // 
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
            this.flowMain.Size = new System.Drawing.Size(302, 339);
            this.flowMain.TabIndex = 36;
            this.flowMain.WrapContents = false;
            // 
            // tblServerInfo
            // 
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
            this.tblServerInfo.Size = new System.Drawing.Size(176, 39);
            this.tblServerInfo.TabIndex = 40;
            // 
            // lblServerTerm
            // 
            this.lblServerTerm.AutoSize = true;
            this.lblServerTerm.ForeColor = System.Drawing.Color.DimGray;
            this.lblServerTerm.Location = new System.Drawing.Point(0, 5);
            this.lblServerTerm.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblServerTerm.Name = "lblServerTerm";
            this.lblServerTerm.Size = new System.Drawing.Size(43, 13);
            this.lblServerTerm.TabIndex = 37;
            this.lblServerTerm.Text = "Server:";
            // 
            // lblOrganisation
            // 
            this.lblOrganisation.AutoEllipsis = true;
            this.lblOrganisation.AutoSize = true;
            this.lblOrganisation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.lblOrganisation.Location = new System.Drawing.Point(78, 18);
            this.lblOrganisation.Name = "lblOrganisation";
            this.lblOrganisation.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblOrganisation.Size = new System.Drawing.Size(90, 16);
            this.lblOrganisation.TabIndex = 39;
            this.lblOrganisation.Text = "< Organization >";
            // 
            // lblOrgTerm
            // 
            this.lblOrgTerm.AutoSize = true;
            this.lblOrgTerm.ForeColor = System.Drawing.Color.DimGray;
            this.lblOrgTerm.Location = new System.Drawing.Point(0, 18);
            this.lblOrgTerm.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblOrgTerm.Name = "lblOrgTerm";
            this.lblOrgTerm.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblOrgTerm.Size = new System.Drawing.Size(72, 16);
            this.lblOrgTerm.TabIndex = 38;
            this.lblOrgTerm.Text = "Organization:";
            // 
            // lblServerName
            // 
            this.lblServerName.AutoEllipsis = true;
            this.lblServerName.AutoSize = true;
            this.lblServerName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.lblServerName.Location = new System.Drawing.Point(78, 5);
            this.lblServerName.Name = "lblServerName";
            this.lblServerName.Size = new System.Drawing.Size(61, 13);
            this.lblServerName.TabIndex = 36;
            this.lblServerName.Text = "< Server >";
            // 
            // pnlConnectInfo
            // 
            this.pnlConnectInfo.AutoSize = true;
            this.pnlConnectInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlConnectInfo.ColumnCount = 2;
            this.pnlConnectInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlConnectInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlConnectInfo.Controls.Add(this.picSpinner, 1, 0);
            this.pnlConnectInfo.Controls.Add(this.labProcessingMessage, 0, 0);
            this.pnlConnectInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlConnectInfo.Location = new System.Drawing.Point(3, 358);
            this.pnlConnectInfo.Name = "pnlConnectInfo";
            this.pnlConnectInfo.Padding = new System.Windows.Forms.Padding(5, 15, 5, 15);
            this.pnlConnectInfo.RowCount = 1;
            this.pnlConnectInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.pnlConnectInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.pnlConnectInfo.Size = new System.Drawing.Size(390, 54);
            this.pnlConnectInfo.TabIndex = 37;
            this.pnlConnectInfo.Visible = false;
            // 
            // pnlMain
            // 
            this.pnlMain.AutoSize = true;
            this.pnlMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlMain.Controls.Add(this.flowMain);
            this.pnlMain.Controls.Add(this.PictureBox2);
            this.pnlMain.Location = new System.Drawing.Point(3, 3);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.pnlMain.Size = new System.Drawing.Size(390, 349);
            this.pnlMain.TabIndex = 37;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.pnlMain);
            this.flowLayoutPanel1.Controls.Add(this.pnlConnectInfo);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(25, 46);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(459, 377);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(80)))));
            this.pnlTop.Controls.Add(this.pictureBox3);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(484, 46);
            this.pnlTop.TabIndex = 38;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox3.Image = global::BrideVan.Components.Dynamics.Properties.Resources.Dynamics_CRM_text;
            this.pictureBox3.Location = new System.Drawing.Point(0, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Padding = new System.Windows.Forms.Padding(15);
            this.pictureBox3.Size = new System.Drawing.Size(221, 46);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;
            // 
            // frmLogin
            // 
            this.AcceptButton = this.btnAction;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 458);
            this.ControlBox = false;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.PictureBox4);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlButtons);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 0);
            this.Name = "frmLogin";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Microsoft Dynamics CRM - Login";
            this.Load += new System.EventHandler(this.frmLogin_Load);
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.gbxLoginCredentials.ResumeLayout(false);
            this.gbxLoginCredentials.PerformLayout();
            this.FlowPanelCredentials.ResumeLayout(false);
            this.FlowPanelCredentials.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSpinner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).EndInit();
            this.flowMain.ResumeLayout(false);
            this.flowMain.PerformLayout();
            this.tblServerInfo.ResumeLayout(false);
            this.tblServerInfo.PerformLayout();
            this.pnlConnectInfo.ResumeLayout(false);
            this.pnlConnectInfo.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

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
        internal System.ComponentModel.BackgroundWorker thread_Logon;
        private System.Windows.Forms.FlowLayoutPanel flowMain;
        internal System.Windows.Forms.Label lblOrgTerm;
        internal System.Windows.Forms.Label lblOrganisation;
        internal System.Windows.Forms.Label lblServerName;
        internal System.Windows.Forms.Label lblServerTerm;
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
