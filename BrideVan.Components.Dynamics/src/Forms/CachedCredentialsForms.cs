/*
 * Two dialogs for the cached credentials. The list form shows each CRMCredentials object by
 * ItemName and keeps the object in the item's Tag. It sends add to ServiceManager.CRMUsers, edit
 * to the object's own Edit, and delete to RemoveCredentials after a yes/no prompt, rebuilding the
 * view from the shared list after each success. The edit form copies the object's fields into its
 * controls on Load, requires an alias and a user name, and writes the values back to that same
 * object only on OK. In both classes, InitializeComponent must run before the constructor sets the
 * captions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrideVan.Components.Dynamics.Forms
{
    #region CachedCredentialsListForm

    /// <summary>
    /// Lists the credentials in the list passed in and routes add, edit and delete through the
    /// credential objects and the service manager.
    /// </summary>
    public class CachedCredentialsListForm : Form
    {
        /// <summary>
        /// The form itself only reads this list; LoadCredentials walks it on every reload.
        /// </summary>
        private readonly List<CRMCredentials> credentials;
        private IContainer components;
        internal ListView   lvCredentials;
        internal ColumnHeader   colName;
        internal Button         btnAdd;
        private  Panel          pnlSeperator;
        internal Button         btnClose;
        internal PictureBox     PictureBox2;
        internal Panel          Panel5;
        internal Button         btnEdit;
        internal Button         btnDelete;
        internal Panel          Panel1;
        internal Label          Label2;
        internal Label          Label5;
        private  Panel          panel2;

        public CachedCredentialsListForm(List<CRMCredentials> Credentials)
        {
            // The list is kept by reference and read again on each reload, so the view shows
            // whatever the list holds at that moment.
            credentials = Credentials;
            InitializeComponent();
            LoadCredentials();

            // These captions must stay after InitializeComponent, or its placeholder text would
            // replace them.
            Label2.Text = "Define " + _Constants.IntegrationShortName + " user credentials for connecting to your " + _Constants.IntegrationLongName + " Server.";
            Label5.Text = _Constants.IntegrationLongName + " User Credentials\r\n";
            colName.Text = _Constants.IntegrationShortName + " User Credentials";
            Text = "Manage " + _Constants.IntegrationLongName + " User Credentials";
        }

        #region Events

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (PerformAdd() == DialogResult.OK)
                LoadCredentials();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // An empty list has no item to edit, so the click does nothing.
            if (lvCredentials.Items.Count > 0)
                if (PerformEdit() == DialogResult.OK)
                    LoadCredentials();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lvCredentials.Items.Count > 0)
                if (PerformDelete())
                    LoadCredentials();
        }

        /// <summary>
        /// A double-click takes the same path as the Edit button and acts on the selected row.
        /// </summary>
        private void lvCredentials_DoubleClick(object sender, EventArgs e)
        {
            if (lvCredentials.Items.Count > 0)
                if (PerformEdit() == DialogResult.OK)
                    LoadCredentials();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // When the form is shown with ShowDialog, the button's designer DialogResult of Cancel
            // already ends it. Hide and Close also end a modeless show.
            Hide();
            Close();
        }

        #endregion Events

        /// <summary>
        /// Rebuilds the view from scratch. Edit and Delete stay disabled unless at least one item
        /// exists, and the first item is then selected so both buttons have a target.
        /// </summary>
        private void LoadCredentials()
        {
            lvCredentials.Items.Clear();
            btnEdit.Enabled = false;
            btnDelete.Enabled = false;

            // Each item's Tag holds the object itself, so Edit and Delete reach it directly. Two
            // entries with the same name therefore stay distinct.
            foreach (CRMCredentials c in credentials)
                lvCredentials.Items.Add(c.ItemName, 0).Tag = c;

            if (lvCredentials.Items.Count > 0)
            {
                lvCredentials.Items[0].Selected = true;
                btnEdit.Enabled = true;
                btnDelete.Enabled = true;
            }
        }

        private DialogResult PerformAdd()
        {
            // The list is reloaded only when the add dialog returns OK.
            return ServiceManager.CRMUsers.AddEditNewCredentials(this);
        }

        /// <summary>
        /// Returns Cancel when nothing is selected or the tag is null, so the caller skips the
        /// reload.
        /// </summary>
        private DialogResult PerformEdit()
        {
            DialogResult result = DialogResult.Cancel;

            if (lvCredentials.SelectedItems.Count > 0)
            {
                // lvCredentials is single-select, so the first selected item is the only one.
                CRMCredentials xCredentials = (CRMCredentials)lvCredentials.SelectedItems[0].Tag;

                if (xCredentials != null)
                    result = xCredentials.Edit(this);
            }

            return result;
        }

        /// <summary>
        /// Returns true only after a removal. No selection, a null tag or a declined prompt all
        /// return false, and the list is not reloaded.
        /// </summary>
        private bool PerformDelete()
        {
            if (lvCredentials.SelectedItems.Count <= 0) return false;
            CRMCredentials xCredentials = (CRMCredentials)lvCredentials.SelectedItems[0].Tag;

            if (xCredentials == null) return false;

            // The prompt names the entry, and any answer but Yes stops before removal.
            if (MessageBox.Show("Are you sure you wish to delete these Credentials: " + xCredentials.ItemName, "Deletion Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;

            ServiceManager.CRMUsers.RemoveCredentials(xCredentials);
            return  true;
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
        /// Creates every control field, so no member may touch them before this runs. Layout is
        /// suspended while properties are set and resumed at the end. lvCredentials is
        /// single-select with HideSelection off, which lets PerformEdit and PerformDelete take
        /// SelectedItems[0] and keeps the selection visible while a dialog has focus.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(CachedCredentialsListForm));
            lvCredentials = new ListView();
            colName = new ColumnHeader();
            btnAdd = new Button();
            pnlSeperator = new Panel();
            btnClose = new Button();
            PictureBox2 = new PictureBox();
            Panel5 = new Panel();
            btnEdit = new Button();
            btnDelete = new Button();
            Panel1 = new Panel();
            Label2 = new Label();
            Label5 = new Label();
            panel2 = new Panel();
            ((ISupportInitialize)PictureBox2).BeginInit();
            Panel5.SuspendLayout();
            Panel1.SuspendLayout();
            SuspendLayout();
            // 
            // lvCredentials
            // 
            lvCredentials.BorderStyle = BorderStyle.None;
            lvCredentials.Columns.AddRange(new[]{colName});
            lvCredentials.Dock = DockStyle.Fill;
            lvCredentials.FullRowSelect = true;
            lvCredentials.HideSelection = false;
            lvCredentials.Location = new Point(0, 49);
            lvCredentials.MultiSelect = false;
            lvCredentials.Name = "lvCredentials";
            lvCredentials.Size = new Size(484, 360);
            lvCredentials.TabIndex = 1;
            lvCredentials.UseCompatibleStateImageBehavior = false;
            lvCredentials.View = View.Details;
            lvCredentials.DoubleClick += lvCredentials_DoubleClick;
            // 
            // colName
            // 
            colName.Text = "<shortname> User Credentials";
            colName.Width = 433;
            // 
            // btnAdd
            // 
            btnAdd.Location = new Point(5, 4);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(67, 24);
            btnAdd.TabIndex = 0;
            btnAdd.Text = "&Add";
            btnAdd.UseVisualStyleBackColor = true;
            btnAdd.Click += btnAdd_Click;
            // 
            // pnlSeperator
            // 
            pnlSeperator.BackgroundImage = (Image)resources.GetObject("pnlSeperator.BackgroundImage");
            pnlSeperator.Dock = DockStyle.Top;
            pnlSeperator.Location = new Point(0, 46);
            pnlSeperator.Name = "pnlSeperator";
            pnlSeperator.Size = new Size(484, 3);
            pnlSeperator.TabIndex = 40;
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(414, 4);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(67, 24);
            btnClose.TabIndex = 3;
            btnClose.Text = "&Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += btnClose_Click;
            // 
            // PictureBox2
            // 
            PictureBox2.Image = (Image)resources.GetObject("PictureBox2.Image");
            PictureBox2.Location = new Point(6, 4);
            PictureBox2.Name = "PictureBox2";
            PictureBox2.Size = new Size(35, 35);
            PictureBox2.TabIndex = 20;
            PictureBox2.TabStop = false;
            // 
            // Panel5
            // 
            Panel5.BackColor = SystemColors.Control;
            Panel5.Controls.Add(btnClose);
            Panel5.Controls.Add(btnAdd);
            Panel5.Controls.Add(btnEdit);
            Panel5.Controls.Add(btnDelete);
            Panel5.Dock = DockStyle.Bottom;
            Panel5.Location = new Point(0, 409);
            Panel5.Name = "Panel5";
            Panel5.Size = new Size(484, 33);
            Panel5.TabIndex = 2;
            // 
            // btnEdit
            // 
            btnEdit.Enabled = false;
            btnEdit.Location = new Point(74, 4);
            btnEdit.Name = "btnEdit";
            btnEdit.Size = new Size(67, 24);
            btnEdit.TabIndex = 1;
            btnEdit.Text = "&Edit";
            btnEdit.UseVisualStyleBackColor = true;
            btnEdit.Click += btnEdit_Click;
            // 
            // btnDelete
            // 
            btnDelete.Enabled = false;
            btnDelete.Location = new Point(143, 4);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(67, 24);
            btnDelete.TabIndex = 2;
            btnDelete.Text = "&Delete";
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += btnDelete_Click;
            // 
            // Panel1
            // 
            Panel1.BackColor = Color.White;
            Panel1.Controls.Add(PictureBox2);
            Panel1.Controls.Add(Label2);
            Panel1.Controls.Add(Label5);
            Panel1.Dock = DockStyle.Top;
            Panel1.Location = new Point(0, 0);
            Panel1.Name = "Panel1";
            Panel1.Size = new Size(484, 46);
            Panel1.TabIndex = 0;
            // 
            // Label2
            // 
            Label2.Location = new Point(42, 22);
            Label2.Name = "Label2";
            Label2.Size = new Size(433, 19);
            Label2.TabIndex = 0;
            Label2.Text = "Define <shortname> user credentials for connecting to your <companyname> Server.";
            // 
            // Label5
            // 
            Label5.AutoSize = true;
            Label5.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            Label5.ForeColor = Color.SlateGray;
            Label5.Location = new Point(42, 6);
            Label5.Name = "Label5";
            Label5.Size = new Size(205, 13);
            Label5.TabIndex = 19;
            Label5.Text = "<companyname> User Credentials\r\n";
            // 
            // panel2
            // 
            panel2.BackgroundImage = (Image)resources.GetObject("panel2.BackgroundImage");
            panel2.Dock = DockStyle.Bottom;
            panel2.Location = new Point(0, 408);
            panel2.Name = "panel2";
            panel2.Size = new Size(484, 1);
            panel2.TabIndex = 43;
            // 
            // frmCachedCredentialsList
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnClose;
            ClientSize = new Size(484, 442);
            Controls.Add(panel2);
            Controls.Add(lvCredentials);
            Controls.Add(pnlSeperator);
            Controls.Add(Panel5);
            Controls.Add(Panel1);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MinimumSize = new Size(500, 480);
            Name = "frmCachedCredentialsList";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Manage <companyname> User Credentials";
            ((ISupportInitialize)PictureBox2).EndInit();
            Panel5.ResumeLayout(false);
            Panel1.ResumeLayout(false);
            Panel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion InitializeComponent
    }

    #endregion CachedCredentialsListForm

    #region CachedCredentialsEditForm

    /// <summary>
    /// Edits one credentials object in place. The caller reads the changes from that same object
    /// once the dialog returns OK.
    /// </summary>
    public class CachedCredentialsEditForm : Form
    {
        /// <summary>
        /// The dialog uses the caller's own instance rather than a copy. It reads from it on Load
        /// and writes to it on OK, so the caller sees the changes without any transfer.
        /// </summary>
        private readonly CRMCredentials credentials;
        private IContainer components;
        internal Panel      Panel2;
        internal PictureBox PictureBox2;
        internal Label      Label2;
        internal Label      Label1;
        private  Panel      pnlSeperator;
        internal FlowLayoutPanel FlowPanelCredentials;
        internal Label      lblAuthTypeHeader;
        internal Panel      pnlDomain;
        internal Label      lblDomain;
        internal ComboBox   cmbDomain;
        internal Panel      pnlUserInfo;
        internal Label      lblUserName;
        internal Label      lblPassword;
        internal TextBox    txtUserName;
        internal TextBox    txtPassword;
        internal PictureBox pictureBox1;
        private  Panel      pnlFooter;
        internal Button     btnOK;
        internal Button     btnCancel;
        private  Panel      panel1;
        private  TextBox    txtAlias;
        internal Label      label3;

        /// <summary>
        /// The constructor sets the captions after InitializeComponent, which would otherwise
        /// overwrite them with its placeholder text.
        /// </summary>
        public CachedCredentialsEditForm(CRMCredentials Credentials)
        {
            credentials = Credentials;
            InitializeComponent();

            Label2.Text = "Define the " + _Constants.IntegrationShortName + " user credentials to connect to your " + _Constants.IntegrationShortName + " Service.";
            lblAuthTypeHeader.Text = _Constants.IntegrationShortName + " User Credentials";
            Label1.Text = _Constants.IntegrationLongName + " User Credentials";
            Text = _Constants.IntegrationShortName + " User Credentials";
        }

        private void frmCachedCredentialsEdit_Load(object sender, EventArgs e)
        {
            // The remembered domains are loaded before LoadContent sets the combo text. The saved
            // domain then still appears even when it is not among the sorted items.
            cmbDomain.Items.AddRange(Unity.CachedDomains.ToArray());
            LoadContent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal dialog. The button also carries Cancel from the
            // designer, so both paths return Cancel.
            DialogResult = DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (ValidateForm())
            {
                // The fields are written back only after validation passes, so Cancel or closing
                // the window leaves the credentials object unchanged.
                credentials.cacheItemName   = txtAlias.Text;
                // The combo's Text is taken rather than its selected item, so a typed domain that
                // is not in the remembered list is kept as well.
                credentials.domain          = cmbDomain.Text;
                credentials.username        = txtUserName.Text;
                credentials.password        = txtPassword.Text;
                DialogResult = DialogResult.OK;
            }
            else
            {
                // The OK button has no DialogResult of its own, so a failed validation keeps the
                // dialog open.
                DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Reads the same four fields that btnOK_Click writes. A field added to one method must be
        /// added to the other, or it would not round-trip.
        /// </summary>
        private void LoadContent()
        {
            txtAlias.Text      = credentials.cacheItemName;
            cmbDomain.Text     = credentials.domain;
            txtUserName.Text   = credentials.username;
            txtPassword.Text   = credentials.password;
        }

        /// <summary>
        /// Alias and user name are required, while domain and password may be empty. The first
        /// empty required field gets focus and a short 300 Hz, 50 ms beep.
        /// </summary>
        private bool ValidateForm()
        {
            // Only empty text is rejected, so a value made of spaces passes. Alias is checked
            // first, so when both fields are empty the focus goes to the alias box.
            if (txtAlias.Text.Length == 0)
            {
                txtAlias.Focus();
                Console.Beep(300, 50);
                return false;
            }

            if (txtUserName.Text.Length == 0)
            {
                txtUserName.Focus();
                Console.Beep(300, 50);
                return false;
            }

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK is the AcceptButton and has no DialogResult, so Enter runs btnOK_Click and its
        /// validation. Cancel is the CancelButton, so Escape returns Cancel. The Load handler wired
        /// here is what fills the fields, which means the controls stay empty if the form is used
        /// without being shown.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(CachedCredentialsEditForm));
            Panel2 = new Panel();
            PictureBox2 = new PictureBox();
            Label2 = new Label();
            Label1 = new Label();
            pnlSeperator = new Panel();
            FlowPanelCredentials = new FlowLayoutPanel();
            lblAuthTypeHeader = new Label();
            pnlDomain = new Panel();
            lblDomain = new Label();
            cmbDomain = new ComboBox();
            pnlUserInfo = new Panel();
            lblUserName = new Label();
            lblPassword = new Label();
            txtUserName = new TextBox();
            txtPassword = new TextBox();
            pictureBox1 = new PictureBox();
            pnlFooter = new Panel();
            btnOK = new Button();
            btnCancel = new Button();
            panel1 = new Panel();
            txtAlias = new TextBox();
            label3 = new Label();
            Panel2.SuspendLayout();
            ((ISupportInitialize)PictureBox2).BeginInit();
            FlowPanelCredentials.SuspendLayout();
            pnlDomain.SuspendLayout();
            pnlUserInfo.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            pnlFooter.SuspendLayout();
            SuspendLayout();
            // 
            // Panel2
            // 
            Panel2.BackColor = Color.White;
            Panel2.Controls.Add(PictureBox2);
            Panel2.Controls.Add(Label2);
            Panel2.Controls.Add(Label1);
            Panel2.Dock = DockStyle.Top;
            Panel2.Location = new Point(0, 0);
            Panel2.Name = "Panel2";
            Panel2.Size = new Size(357, 55);
            Panel2.TabIndex = 0;
            // 
            // PictureBox2
            // 
            PictureBox2.Image = (Image)resources.GetObject("PictureBox2.Image");
            PictureBox2.Location = new Point(6, 6);
            PictureBox2.Name = "PictureBox2";
            PictureBox2.Size = new Size(37, 34);
            PictureBox2.TabIndex = 17;
            PictureBox2.TabStop = false;
            // 
            // Label2
            // 
            Label2.ForeColor = Color.Black;
            Label2.Location = new Point(45, 22);
            Label2.Name = "Label2";
            Label2.Size = new Size(305, 30);
            Label2.TabIndex = 21;
            Label2.Text = "Define the <shortname> user credentials to connect to your <shortname> Service.";
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            Label1.ForeColor = Color.SlateGray;
            Label1.Location = new Point(45, 6);
            Label1.Name = "Label1";
            Label1.Size = new Size(242, 13);
            Label1.TabIndex = 20;
            Label1.Text = "<companyname> User Credentials";
            // 
            // pnlSeperator
            // 
            pnlSeperator.BackgroundImage = (Image)resources.GetObject("pnlSeperator.BackgroundImage");
            pnlSeperator.Dock = DockStyle.Top;
            pnlSeperator.Location = new Point(0, 55);
            pnlSeperator.Name = "pnlSeperator";
            pnlSeperator.Size = new Size(357, 2);
            pnlSeperator.TabIndex = 37;
            // 
            // FlowPanelCredentials
            // 
            FlowPanelCredentials.Controls.Add(lblAuthTypeHeader);
            FlowPanelCredentials.Controls.Add(pnlUserInfo);
            FlowPanelCredentials.Controls.Add(pnlDomain);
            FlowPanelCredentials.Location = new Point(75, 115);
            FlowPanelCredentials.Name = "FlowPanelCredentials";
            FlowPanelCredentials.Size = new Size(270, 113);
            FlowPanelCredentials.TabIndex = 3;
            // 
            // lblAuthTypeHeader
            // 
            lblAuthTypeHeader.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblAuthTypeHeader.ForeColor = Color.Black;
            lblAuthTypeHeader.Location = new Point(3, 0);
            lblAuthTypeHeader.Margin = new Padding(3, 0, 3, 1);
            lblAuthTypeHeader.Name = "lblAuthTypeHeader";
            lblAuthTypeHeader.Size = new Size(258, 14);
            lblAuthTypeHeader.TabIndex = 0;
            lblAuthTypeHeader.Text = "<shortname> User Credentials";
            // 
            // pnlDomain
            // 
            pnlDomain.Controls.Add(lblDomain);
            pnlDomain.Controls.Add(cmbDomain);
            pnlDomain.Location = new Point(3, 77);
            pnlDomain.Margin = new Padding(3, 1, 3, 0);
            pnlDomain.Name = "pnlDomain";
            pnlDomain.Size = new Size(242, 26);
            pnlDomain.TabIndex = 1;
            // 
            // lblDomain
            // 
            lblDomain.AutoSize = true;
            lblDomain.ForeColor = Color.Black;
            lblDomain.Location = new Point(9, 6);
            lblDomain.Name = "lblDomain";
            lblDomain.Size = new Size(46, 13);
            lblDomain.TabIndex = 0;
            lblDomain.Text = "&Domain:";
            // 
            // cmbDomain
            // 
            cmbDomain.FormattingEnabled = true;
            cmbDomain.Location = new Point(80, 3);
            cmbDomain.Name = "cmbDomain";
            cmbDomain.Size = new Size(159, 21);
            cmbDomain.Sorted = true;
            cmbDomain.TabIndex = 1;
            // 
            // pnlUserInfo
            // 
            pnlUserInfo.Controls.Add(lblUserName);
            pnlUserInfo.Controls.Add(lblPassword);
            pnlUserInfo.Controls.Add(txtUserName);
            pnlUserInfo.Controls.Add(txtPassword);
            pnlUserInfo.Location = new Point(3, 18);
            pnlUserInfo.Name = "pnlUserInfo";
            pnlUserInfo.Size = new Size(242, 55);
            pnlUserInfo.TabIndex = 0;
            // 
            // lblUserName
            // 
            lblUserName.AutoSize = true;
            lblUserName.ForeColor = Color.Black;
            lblUserName.Location = new Point(9, 6);
            lblUserName.Name = "lblUserName";
            lblUserName.Size = new Size(63, 13);
            lblUserName.TabIndex = 0;
            lblUserName.Text = "&User Name:";
            // 
            // lblPassword
            // 
            lblPassword.AutoSize = true;
            lblPassword.ForeColor = Color.Black;
            lblPassword.Location = new Point(9, 35);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(57, 13);
            lblPassword.TabIndex = 2;
            lblPassword.Text = "&Password:";
            // 
            // txtUserName
            // 
            txtUserName.Location = new Point(80, 3);
            txtUserName.Name = "txtUserName";
            txtUserName.Size = new Size(159, 21);
            txtUserName.TabIndex = 1;
            // 
            // txtPassword
            // 
            txtPassword.Location = new Point(80, 32);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new Size(159, 21);
            txtPassword.TabIndex = 3;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new Point(12, 115);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(50, 50);
            pictureBox1.TabIndex = 41;
            pictureBox1.TabStop = false;
            // 
            // pnlFooter
            // 
            pnlFooter.BackColor = Color.White;
            pnlFooter.Controls.Add(btnOK);
            pnlFooter.Controls.Add(btnCancel);
            pnlFooter.Dock = DockStyle.Bottom;
            pnlFooter.Location = new Point(0, 252);
            pnlFooter.Name = "pnlFooter";
            pnlFooter.Size = new Size(357, 33);
            pnlFooter.TabIndex = 4;
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new Point(198, 4);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 24);
            btnOK.TabIndex = 0;
            btnOK.Text = "&OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(277, 4);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 24);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "&Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // panel1
            // 
            panel1.BackgroundImage = (Image)resources.GetObject("panel1.BackgroundImage");
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 251);
            panel1.Name = "panel1";
            panel1.Size = new Size(357, 1);
            panel1.TabIndex = 42;
            // 
            // txtAlias
            // 
            txtAlias.Location = new Point(81, 72);
            txtAlias.Name = "txtAlias";
            txtAlias.Size = new Size(257, 21);
            txtAlias.TabIndex = 2;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.ForeColor = Color.Black;
            label3.Location = new Point(12, 75);
            label3.Name = "label3";
            label3.Size = new Size(63, 13);
            label3.TabIndex = 1;
            label3.Text = "Alias Name:";
            // 
            // frmCachedCredentialsEdit
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(357, 285);
            Controls.Add(label3);
            Controls.Add(txtAlias);
            Controls.Add(panel1);
            Controls.Add(pnlFooter);
            Controls.Add(pictureBox1);
            Controls.Add(FlowPanelCredentials);
            Controls.Add(pnlSeperator);
            Controls.Add(Panel2);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmCachedCredentialsEdit";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "<shortname> User Credentials";
            Load += frmCachedCredentialsEdit_Load;
            Panel2.ResumeLayout(false);
            Panel2.PerformLayout();
            ((ISupportInitialize)PictureBox2).EndInit();
            FlowPanelCredentials.ResumeLayout(false);
            pnlDomain.ResumeLayout(false);
            pnlDomain.PerformLayout();
            pnlUserInfo.ResumeLayout(false);
            pnlUserInfo.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            pnlFooter.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }

    #endregion CachedCredentialsEditForm
}
