/*
 * Lets a user edit one service connection held by a CRMServiceHost, writing straight into that
 * host's Definition and Server objects rather than into a copy. The constructor records the host's
 * values before anything changes. Load fills the controls from the host. Retrieve, Test and OK
 * first copy the controls into the host through ApplyToHost, because ConnectLogin reads its
 * settings from there. When the form closes, FormClosed decides the outcome: an OK result keeps
 * the written values, and any other result replays the recorded ones through RestoreHost.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrideVan.Components.Dynamics.Forms
{
    /// <summary>
    /// Edits one service connection: its name, type, server, URL override, OAuth and
    /// organisation. Retrieve and Test need the typed values in the host, so they write them
    /// into it first; any other close than OK puts the values the host had back.
    /// </summary>
    internal class ConnectionEditForm : Form
    {
        /// <summary>
        /// This is the same host object the caller holds, so every write made here is visible to
        /// the caller at once, even before the dialog closes.
        /// </summary>
        private readonly CRMServiceHost host;

        // The host's values when the dialog opened, put back unless the dialog returns OK.
        private readonly string savedName;
        private readonly CRMServiceConnectionType savedServiceType;
        private readonly string savedServerAddress;
        private readonly int savedPortNumber;
        private readonly bool savedSecuredConnection;
        private readonly bool savedUrlOverride;
        private readonly string savedUrl;
        private readonly bool savedOAuth;
        private readonly CRMOrganization savedOrganization;

        private IContainer components;
        internal Panel          Panel2;
        internal Label          Label2;
        internal Label          Label1;
        private  Panel          pnlSeperator;
        internal Label          lblName;
        internal TextBox        txtName;
        internal Label          lblConnectionType;
        internal ComboBox       cmbConnectionType;
        internal Label          lblServerAddress;
        internal TextBox        txtServerAddress;
        internal Label          lblPort;
        internal NumericUpDown  numPort;
        internal CheckBox       chkSecuredConnection;
        internal CheckBox       chkUrlOverride;
        internal TextBox        txtUrl;
        internal CheckBox       chkOAuth;
        internal Label          lblOrganization;
        internal ComboBox       cmbOrganization;
        internal Button         btnRetrieve;
        private  Panel          panel1;
        private  Panel          pnlFooter;
        internal Button         btnTest;
        internal Button         btnOK;
        internal Button         btnCancel;

        /// <summary>
        /// The constructor sets the captions after InitializeComponent, which would otherwise
        /// overwrite them with its placeholder text.
        /// </summary>
        public ConnectionEditForm(CRMServiceHost host)
        {
            this.host = host;

            // These values are captured in the constructor, before Load fills the controls and
            // before any Retrieve or Test can write into the host, so they reflect the host
            // exactly as it was passed in.
            savedName = host.Definition.name;
            savedServiceType = host.Definition.serviceType;
            savedServerAddress = host.Server.serverAddress;
            savedPortNumber = host.Server.portNumber;
            savedSecuredConnection = host.Server.securedConnection;
            savedUrlOverride = host.Server.urlOverride;
            savedUrl = host.Server.url;
            savedOAuth = host.Server.OAuth;
            savedOrganization = host.Server.organization;

            InitializeComponent();

            Label2.Text = "Define the connection to your " + _Constants.IntegrationShortName + " Service and pick its organization.";
            Label1.Text = _Constants.IntegrationLongName + " Service Connection";
            Text = _Constants.IntegrationShortName + " Service Connection";
        }

        #region Events

        private void ConnectionEditForm_Load(object sender, EventArgs e)
        {
            // The enum values must be in the list before LoadContent runs, because the list is a
            // DropDownList and setting SelectedItem only selects a value already present in Items.
            cmbConnectionType.Items.AddRange(Enum.GetValues(typeof(CRMServiceConnectionType)).Cast<object>().ToArray());
            LoadContent();
        }

        private void ConnectionEditForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This handler runs however the form closes: Cancel, Escape through CancelButton, or
            // the title-bar close. Any of these undoes the writes that Retrieve or Test made into
            // the host.
            if (DialogResult != DialogResult.OK)
                RestoreHost();
        }

        private void chkUrlOverride_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the box keeps its text, so ticking the box again brings the same URL back.
            txtUrl.Enabled = chkUrlOverride.Checked;
        }

        private void btnRetrieve_Click(object sender, EventArgs e)
        {
            // The login dialog fills the server's organisation list; it shows its own failure
            // message, so only a list that comes back empty is reported here.
            ApplyToHost();
            if (host.ConnectLogin(this, new CRMUser(), null, ConnectMode.RetrieveOrganizationList) == DialogResult.OK)
            {
                // This reads host.Server.OrganizationList afresh, so the combo shows whatever the
                // login filled in.
                LoadOrganizations();
                if (cmbOrganization.Items.Count == 0)
                    MessageBox.Show("No organizations were found on this " + _Constants.IntegrationShortName + " Service.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            ApplyToHost();
            // The test runs against the values just applied, and those stay in the host until the
            // close decides whether to keep them.
            if (host.ConnectLogin(this, new CRMUser(), null, ConnectMode.TestOnly) == DialogResult.OK)
                MessageBox.Show("The connection test succeeded.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show("The connection test did not succeed.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting the result closes the modal form, and FormClosed then restores the host.
            DialogResult = DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // OK has no DialogResult of its own: Mono closes a modal form as soon as a button sets
            // one, so only a form that validates is closed, here.
            if (ValidateForm())
            {
                // The values must be applied before DialogResult is set, because setting it closes
                // the form and FormClosed checks for OK. With OK set, nothing is rolled back.
                ApplyToHost();
                DialogResult = DialogResult.OK;
            }
        }

        #endregion Events

        private void LoadContent()
        {
            txtName.Text                    = host.Definition.name;
            cmbConnectionType.SelectedItem  = host.Definition.serviceType;
            txtServerAddress.Text           = host.Server.serverAddress;
            // NumericUpDown throws if the value lies outside its Minimum of 0 and Maximum of
            // 65535, so the stored port must fall in that range.
            numPort.Value                   = host.Server.portNumber;
            chkSecuredConnection.Checked    = host.Server.securedConnection;
            chkUrlOverride.Checked          = host.Server.urlOverride;
            txtUrl.Text                     = host.Server.url;
            // This is set directly because CheckedChanged fires only when the checked state
            // actually changes, so the handler would not run when the box already matches the
            // stored flag.
            txtUrl.Enabled                  = host.Server.urlOverride;
            chkOAuth.Checked                = host.Server.OAuth;
            LoadOrganizations();
        }

        /// <summary>
        /// Lists the server's organisations and selects the host's own. Before any retrieve the
        /// list is empty, so the stored organisation is listed on its own.
        /// </summary>
        private void LoadOrganizations()
        {
            // The current organisation is read before Items is cleared, so it can be selected
            // again afterwards.
            CRMOrganization current = host.Server.organization;

            cmbOrganization.Items.Clear();
            cmbOrganization.Items.AddRange(host.Server.OrganizationList.ToArray());

            // An organisation with a null or empty FriendlyName is not added, which leaves the
            // combo empty with nothing selected.
            if (cmbOrganization.Items.Count == 0 && !string.IsNullOrEmpty(current?.FriendlyName))
                cmbOrganization.Items.Add(current);

            // If the stored organisation is missing from a retrieved list, the first entry is
            // selected instead. For example, with stored X and a list of A and B, A is selected,
            // and A is what ApplyToHost writes on Test or OK.
            if (current != null && cmbOrganization.Items.Contains(current))
                cmbOrganization.SelectedItem = current;
            else if (cmbOrganization.Items.Count > 0)
                cmbOrganization.SelectedIndex = 0;
        }

        /// <summary>
        /// Writes the typed values into the host. Without an override the discovery URL is built
        /// from the server values just written.
        /// </summary>
        private void ApplyToHost()
        {
            host.Definition.name            = txtName.Text.Trim();
            // The unboxing cast needs a selected item, which LoadContent supplies by selecting the
            // host's own type.
            host.Definition.serviceType     = (CRMServiceConnectionType)cmbConnectionType.SelectedItem;
            host.Server.serverAddress       = txtServerAddress.Text.Trim();
            // NumericUpDown holds a decimal, so it is converted to int here. The control's range
            // keeps the value within 0 to 65535.
            host.Server.portNumber          = (int)numPort.Value;
            host.Server.securedConnection   = chkSecuredConnection.Checked;
            host.Server.urlOverride         = chkUrlOverride.Checked;
            // With the override cleared, any text left in txtUrl is ignored and replaced by the
            // compiled URL.
            host.Server.url                 = chkUrlOverride.Checked ? txtUrl.Text.Trim() : CrmServiceManager.CompileDiscoveryUrl(host.Definition.serviceType, host.Server);
            host.Server.OAuth               = chkOAuth.Checked;

            // When the combo is empty, the host keeps whatever organisation it already had.
            if (cmbOrganization.SelectedItem is CRMOrganization organization)
                host.Server.organization = organization;
        }

        private void RestoreHost()
        {
            // Every field that ApplyToHost writes is put back here, including url, which
            // ApplyToHost may have overwritten with a compiled value.
            host.Definition.name            = savedName;
            host.Definition.serviceType     = savedServiceType;
            host.Server.serverAddress       = savedServerAddress;
            host.Server.portNumber          = savedPortNumber;
            host.Server.securedConnection   = savedSecuredConnection;
            host.Server.urlOverride         = savedUrlOverride;
            host.Server.url                 = savedUrl;
            host.Server.OAuth               = savedOAuth;
            host.Server.organization        = savedOrganization;
        }

        /// <summary>
        /// The name is required, and so is a server address or, with the override ticked, a URL.
        /// The first missing field gets focus and a short 300 Hz, 50 ms beep.
        /// </summary>
        private bool ValidateForm()
        {
            // Trim makes a name made only of spaces count as empty, matching the Trim that
            // ApplyToHost applies.
            if (txtName.Text.Trim().Length == 0)
            {
                txtName.Focus();
                Console.Beep(300, 50);
                return false;
            }

            // Only one of the two fields is checked, chosen by the override; port and organisation
            // are never checked. For example, with the override ticked, a blank URL and a filled
            // server address still fail, and focus moves to the URL.
            if (chkUrlOverride.Checked ? txtUrl.Text.Trim().Length == 0 : txtServerAddress.Text.Trim().Length == 0)
            {
                if (chkUrlOverride.Checked) txtUrl.Focus(); else txtServerAddress.Focus();
                Console.Beep(300, 50);
                return false;
            }

            return true;
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region InitializeComponent

        /// <summary>
        /// This also wires the handlers. AcceptButton makes Enter run btnOK_Click, so validation
        /// still applies. CancelButton makes Escape close the form with Cancel, which triggers
        /// RestoreHost.
        /// </summary>
        private void InitializeComponent()
        {
            Panel2 = new Panel();
            Label2 = new Label();
            Label1 = new Label();
            pnlSeperator = new Panel();
            lblName = new Label();
            txtName = new TextBox();
            lblConnectionType = new Label();
            cmbConnectionType = new ComboBox();
            lblServerAddress = new Label();
            txtServerAddress = new TextBox();
            lblPort = new Label();
            numPort = new NumericUpDown();
            chkSecuredConnection = new CheckBox();
            chkUrlOverride = new CheckBox();
            txtUrl = new TextBox();
            chkOAuth = new CheckBox();
            lblOrganization = new Label();
            cmbOrganization = new ComboBox();
            btnRetrieve = new Button();
            panel1 = new Panel();
            pnlFooter = new Panel();
            btnTest = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            Panel2.SuspendLayout();
            ((ISupportInitialize)numPort).BeginInit();
            pnlFooter.SuspendLayout();
            SuspendLayout();
            // 
            // Panel2
            // 
            Panel2.BackColor = Color.White;
            Panel2.Controls.Add(Label2);
            Panel2.Controls.Add(Label1);
            Panel2.Dock = DockStyle.Top;
            Panel2.Location = new Point(0, 0);
            Panel2.Name = "Panel2";
            Panel2.Size = new Size(397, 55);
            Panel2.TabIndex = 0;
            // 
            // Label2
            // 
            Label2.ForeColor = Color.Black;
            Label2.Location = new Point(9, 22);
            Label2.Name = "Label2";
            Label2.Size = new Size(380, 30);
            Label2.TabIndex = 1;
            Label2.Text = "Define the connection to your <shortname> Service and pick its organization.";
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            Label1.ForeColor = Color.SlateGray;
            Label1.Location = new Point(9, 6);
            Label1.Name = "Label1";
            Label1.Size = new Size(242, 13);
            Label1.TabIndex = 0;
            Label1.Text = "<companyname> Service Connection";
            // 
            // pnlSeperator
            // 
            pnlSeperator.BackColor = SystemColors.ControlDark;
            pnlSeperator.Dock = DockStyle.Top;
            pnlSeperator.Location = new Point(0, 55);
            pnlSeperator.Name = "pnlSeperator";
            pnlSeperator.Size = new Size(397, 1);
            pnlSeperator.TabIndex = 1;
            // 
            // lblName
            // 
            lblName.AutoSize = true;
            lblName.Location = new Point(12, 72);
            lblName.Name = "lblName";
            lblName.Size = new Size(38, 13);
            lblName.TabIndex = 2;
            lblName.Text = "&Name:";
            // 
            // txtName
            // 
            txtName.Location = new Point(130, 69);
            txtName.Name = "txtName";
            txtName.Size = new Size(255, 21);
            txtName.TabIndex = 3;
            // 
            // lblConnectionType
            // 
            lblConnectionType.AutoSize = true;
            lblConnectionType.Location = new Point(12, 99);
            lblConnectionType.Name = "lblConnectionType";
            lblConnectionType.Size = new Size(93, 13);
            lblConnectionType.TabIndex = 4;
            lblConnectionType.Text = "Connection &Type:";
            // 
            // cmbConnectionType
            // 
            cmbConnectionType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbConnectionType.Location = new Point(130, 96);
            cmbConnectionType.Name = "cmbConnectionType";
            cmbConnectionType.Size = new Size(150, 21);
            cmbConnectionType.TabIndex = 5;
            // 
            // lblServerAddress
            // 
            lblServerAddress.AutoSize = true;
            lblServerAddress.Location = new Point(12, 126);
            lblServerAddress.Name = "lblServerAddress";
            lblServerAddress.Size = new Size(82, 13);
            lblServerAddress.TabIndex = 6;
            lblServerAddress.Text = "&Server Address:";
            // 
            // txtServerAddress
            // 
            txtServerAddress.Location = new Point(130, 123);
            txtServerAddress.Name = "txtServerAddress";
            txtServerAddress.Size = new Size(255, 21);
            txtServerAddress.TabIndex = 7;
            // 
            // lblPort
            // 
            lblPort.AutoSize = true;
            lblPort.Location = new Point(12, 153);
            lblPort.Name = "lblPort";
            lblPort.Size = new Size(31, 13);
            lblPort.TabIndex = 8;
            lblPort.Text = "&Port:";
            // 
            // numPort
            // 
            numPort.Location = new Point(130, 150);
            numPort.Maximum = new decimal(new[] { 65535, 0, 0, 0 });
            numPort.Name = "numPort";
            numPort.Size = new Size(70, 21);
            numPort.TabIndex = 9;
            // 
            // chkSecuredConnection
            // 
            chkSecuredConnection.AutoSize = true;
            chkSecuredConnection.Location = new Point(215, 152);
            chkSecuredConnection.Name = "chkSecuredConnection";
            chkSecuredConnection.Size = new Size(150, 17);
            chkSecuredConnection.TabIndex = 10;
            chkSecuredConnection.Text = "Secured Connection (&TLS)";
            chkSecuredConnection.UseVisualStyleBackColor = true;
            // 
            // chkUrlOverride
            // 
            chkUrlOverride.AutoSize = true;
            chkUrlOverride.Location = new Point(12, 179);
            chkUrlOverride.Name = "chkUrlOverride";
            chkUrlOverride.Size = new Size(91, 17);
            chkUrlOverride.TabIndex = 11;
            chkUrlOverride.Text = "&URL Override:";
            chkUrlOverride.UseVisualStyleBackColor = true;
            chkUrlOverride.CheckedChanged += chkUrlOverride_CheckedChanged;
            // 
            // txtUrl
            // 
            txtUrl.Enabled = false;
            txtUrl.Location = new Point(130, 177);
            txtUrl.Name = "txtUrl";
            txtUrl.Size = new Size(255, 21);
            txtUrl.TabIndex = 12;
            // 
            // chkOAuth
            // 
            chkOAuth.AutoSize = true;
            chkOAuth.Location = new Point(130, 205);
            chkOAuth.Name = "chkOAuth";
            chkOAuth.Size = new Size(56, 17);
            chkOAuth.TabIndex = 13;
            chkOAuth.Text = "O&Auth";
            chkOAuth.UseVisualStyleBackColor = true;
            // 
            // lblOrganization
            // 
            lblOrganization.AutoSize = true;
            lblOrganization.Location = new Point(12, 234);
            lblOrganization.Name = "lblOrganization";
            lblOrganization.Size = new Size(70, 13);
            lblOrganization.TabIndex = 14;
            lblOrganization.Text = "&Organization:";
            // 
            // cmbOrganization
            // 
            cmbOrganization.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbOrganization.Location = new Point(130, 231);
            cmbOrganization.Name = "cmbOrganization";
            cmbOrganization.Size = new Size(174, 21);
            cmbOrganization.TabIndex = 15;
            // 
            // btnRetrieve
            // 
            btnRetrieve.Location = new Point(310, 229);
            btnRetrieve.Name = "btnRetrieve";
            btnRetrieve.Size = new Size(75, 24);
            btnRetrieve.TabIndex = 16;
            btnRetrieve.Text = "&Retrieve";
            btnRetrieve.UseVisualStyleBackColor = true;
            btnRetrieve.Click += btnRetrieve_Click;
            // 
            // panel1
            // 
            panel1.BackColor = SystemColors.ControlDark;
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 266);
            panel1.Name = "panel1";
            panel1.Size = new Size(397, 1);
            panel1.TabIndex = 17;
            // 
            // pnlFooter
            // 
            pnlFooter.BackColor = Color.White;
            pnlFooter.Controls.Add(btnTest);
            pnlFooter.Controls.Add(btnOK);
            pnlFooter.Controls.Add(btnCancel);
            pnlFooter.Dock = DockStyle.Bottom;
            pnlFooter.Location = new Point(0, 267);
            pnlFooter.Name = "pnlFooter";
            pnlFooter.Size = new Size(397, 33);
            pnlFooter.TabIndex = 18;
            // 
            // btnTest
            // 
            btnTest.Location = new Point(5, 4);
            btnTest.Name = "btnTest";
            btnTest.Size = new Size(75, 24);
            btnTest.TabIndex = 0;
            btnTest.Text = "T&est";
            btnTest.UseVisualStyleBackColor = true;
            btnTest.Click += btnTest_Click;
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new Point(238, 4);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 24);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(317, 4);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 24);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "&Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // ConnectionEditForm
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(397, 300);
            Controls.Add(btnRetrieve);
            Controls.Add(cmbOrganization);
            Controls.Add(lblOrganization);
            Controls.Add(chkOAuth);
            Controls.Add(txtUrl);
            Controls.Add(chkUrlOverride);
            Controls.Add(chkSecuredConnection);
            Controls.Add(numPort);
            Controls.Add(lblPort);
            Controls.Add(txtServerAddress);
            Controls.Add(lblServerAddress);
            Controls.Add(cmbConnectionType);
            Controls.Add(lblConnectionType);
            Controls.Add(txtName);
            Controls.Add(lblName);
            Controls.Add(panel1);
            Controls.Add(pnlFooter);
            Controls.Add(pnlSeperator);
            Controls.Add(Panel2);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConnectionEditForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "<shortname> Service Connection";
            Load += ConnectionEditForm_Load;
            FormClosed += ConnectionEditForm_FormClosed;
            Panel2.ResumeLayout(false);
            Panel2.PerformLayout();
            ((ISupportInitialize)numPort).EndInit();
            pnlFooter.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion InitializeComponent
    }
}
