/*
 * Shows every host in Unity.ServiceHosts as one ListView row, keeping the host itself in the row's
 * Tag so that later actions work on the selected object. Add, Edit and Delete each go through a
 * Perform method that reports whether anything changed, and the view is rebuilt from the store
 * only when something did. Add places a new host in the store before editing it, then takes it out
 * again unless the edit returns OK. Delete asks for confirmation, then removes the host and saves
 * the settings itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrideVan.Components.Dynamics.Forms
{
    /// <summary>
    /// Lists the stored service connections and routes add, edit and delete through the hosts
    /// and the settings store.
    /// </summary>
    internal class ServiceListForm : Form
    {
        private IContainer components;
        internal ListView       lvServices;
        internal ColumnHeader   colName;
        internal ColumnHeader   colType;
        internal ColumnHeader   colServer;
        internal ColumnHeader   colOrganization;
        internal Button         btnAdd;
        private  Panel          pnlSeperator;
        internal Button         btnClose;
        internal Panel          Panel5;
        internal Button         btnEdit;
        internal Button         btnDelete;
        internal Panel          Panel1;
        internal Label          Label2;
        internal Label          Label5;
        private  Panel          panel2;

        public ServiceListForm()
        {
            // LoadServices needs the controls that InitializeComponent creates, so it must run
            // after it.
            InitializeComponent();
            LoadServices();

            // These captions must stay after InitializeComponent, or its placeholder text would
            // replace them.
            Label2.Text = "Define the " + _Constants.IntegrationShortName + " service connections to your " + _Constants.IntegrationLongName + " Servers.";
            Label5.Text = _Constants.IntegrationLongName + " Service Connections";
            Text = "Manage " + _Constants.IntegrationLongName + " Service Connections";
        }

        #region Events

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // An Add that is not confirmed leaves the store as it was, so the view is not rebuilt.
            if (PerformAdd() == DialogResult.OK)
                LoadServices();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // An empty list has no item to edit, so the click does nothing.
            if (lvServices.Items.Count > 0)
                if (PerformEdit() == DialogResult.OK)
                    LoadServices();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lvServices.Items.Count > 0)
                if (PerformDelete())
                    LoadServices();
        }

        private void lvServices_DoubleClick(object sender, EventArgs e)
        {
            // A double-click does the same as Edit, using the row that the click selected.
            if (lvServices.Items.Count > 0)
                if (PerformEdit() == DialogResult.OK)
                    LoadServices();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Hide();
            Close();
        }

        #endregion Events

        /// <summary>
        /// Rebuilds the view from the stored hosts. Edit and Delete stay disabled unless at least
        /// one item exists, and the first item is then selected so both buttons have a target.
        /// </summary>
        private void LoadServices()
        {
            // The view is cleared and both buttons are disabled first, so an empty store leaves no
            // stale rows and no enabled buttons.
            lvServices.Items.Clear();
            btnEdit.Enabled = false;
            btnDelete.Enabled = false;

            foreach (CRMServiceHost host in Unity.ServiceHosts)
            {
                // A connection that only has an override URL shows that URL as its server.
                string server = host.Server.UrlOverride ? host.Server.Url : host.Server.ServerAddress;
                // Items.Add returns the new item, so Tag is set on that item. The Perform methods
                // later read the host back from it. When no organisation is set, the ?. operator
                // gives null for the last column.
                lvServices.Items.Add(new ListViewItem(new[] { host.Name, host.ConnectionType.ToString(), server, host.Server.Organization?.FriendlyName })).Tag = host;
            }

            if (lvServices.Items.Count > 0)
            {
                // Because HideSelection is false, this selection stays visible even while another
                // control has focus.
                lvServices.Items[0].Selected = true;
                btnEdit.Enabled = true;
                btnDelete.Enabled = true;
            }
        }

        /// <summary>
        /// The new host joins the store only when its edit dialog returns OK.
        /// </summary>
        private DialogResult PerformAdd()
        {
            // Listed before the edit, so the save that Edit makes on OK holds it; any other
            // answer takes it out again.
            var host = new CRMServiceHost(Guid.NewGuid(), "", CRMServiceConnectionType.AD, new CRMServer());
            // The new host must be in the store before Edit runs; after the edit the result
            // decides whether it stays.
            Unity.ServiceHosts.Add(host);
            DialogResult result = host.Edit(this);

            // Any answer other than OK, including closing the dialog, takes the host out again,
            // leaving the store unchanged.
            if (result != DialogResult.OK)
                Unity.ServiceHosts.Remove(host);

            return result;
        }

        /// <summary>
        /// Returns Cancel when nothing is selected; the host's Edit saves the store on OK.
        /// </summary>
        private DialogResult PerformEdit()
        {
            // Cancel is the default, so a missing selection or a missing Tag tells the caller not
            // to reload.
            DialogResult result = DialogResult.Cancel;

            if (lvServices.SelectedItems.Count > 0)
            {
                // The Tag holds the host that LoadServices stored when it built this row.
                CRMServiceHost host = (CRMServiceHost)lvServices.SelectedItems[0].Tag;

                if (host != null)
                    result = host.Edit(this);
            }

            return result;
        }

        /// <summary>
        /// Returns true only after a removal. No selection or a declined prompt return false, and
        /// the list is not reloaded.
        /// </summary>
        private bool PerformDelete()
        {
            // MultiSelect is off, so SelectedItems[0] is the only possible selection.
            if (lvServices.SelectedItems.Count <= 0) return false;
            CRMServiceHost host = (CRMServiceHost)lvServices.SelectedItems[0].Tag;

            if (host == null) return false;

            // Only an explicit Yes goes ahead; No or closing the message box leaves everything
            // untouched.
            if (MessageBox.Show("Are you sure you wish to delete this Service Connection: " + host.Name, "Deletion Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;

            Unity.ServiceHosts.Remove(host);
            // Deleting has no edit dialog, so the store is marked as changed and saved here, right
            // after the removal.
            Unity.ApplicationSettings.Settingschanged = true;
            Unity.ApplicationSettings.Save("Manual configuration change");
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
        /// CancelButton is btnClose, so Escape closes the list as well. MinimumSize stops the
        /// window from shrinking below 500 by 480.
        /// </summary>
        private void InitializeComponent()
        {
            lvServices = new ListView();
            colName = new ColumnHeader();
            colType = new ColumnHeader();
            colServer = new ColumnHeader();
            colOrganization = new ColumnHeader();
            btnAdd = new Button();
            pnlSeperator = new Panel();
            btnClose = new Button();
            Panel5 = new Panel();
            btnEdit = new Button();
            btnDelete = new Button();
            Panel1 = new Panel();
            Label2 = new Label();
            Label5 = new Label();
            panel2 = new Panel();
            Panel5.SuspendLayout();
            Panel1.SuspendLayout();
            SuspendLayout();
            // 
            // lvServices
            // 
            lvServices.BorderStyle = BorderStyle.None;
            lvServices.Columns.AddRange(new[] { colName, colType, colServer, colOrganization });
            lvServices.Dock = DockStyle.Fill;
            lvServices.FullRowSelect = true;
            lvServices.HideSelection = false;
            lvServices.Location = new Point(0, 49);
            lvServices.MultiSelect = false;
            lvServices.Name = "lvServices";
            lvServices.Size = new Size(584, 360);
            lvServices.TabIndex = 1;
            lvServices.UseCompatibleStateImageBehavior = false;
            lvServices.View = View.Details;
            lvServices.DoubleClick += lvServices_DoubleClick;
            // 
            // colName
            // 
            colName.Text = "Name";
            colName.Width = 160;
            // 
            // colType
            // 
            colType.Text = "Type";
            colType.Width = 80;
            // 
            // colServer
            // 
            colServer.Text = "Server";
            colServer.Width = 180;
            // 
            // colOrganization
            // 
            colOrganization.Text = "Organization";
            colOrganization.Width = 140;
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
            pnlSeperator.BackColor = SystemColors.ControlDark;
            pnlSeperator.Dock = DockStyle.Top;
            pnlSeperator.Location = new Point(0, 46);
            pnlSeperator.Name = "pnlSeperator";
            pnlSeperator.Size = new Size(584, 1);
            pnlSeperator.TabIndex = 40;
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(514, 4);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(67, 24);
            btnClose.TabIndex = 3;
            btnClose.Text = "&Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += btnClose_Click;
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
            Panel5.Size = new Size(584, 33);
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
            Panel1.Controls.Add(Label2);
            Panel1.Controls.Add(Label5);
            Panel1.Dock = DockStyle.Top;
            Panel1.Location = new Point(0, 0);
            Panel1.Name = "Panel1";
            Panel1.Size = new Size(584, 46);
            Panel1.TabIndex = 0;
            // 
            // Label2
            // 
            Label2.Location = new Point(9, 22);
            Label2.Name = "Label2";
            Label2.Size = new Size(566, 19);
            Label2.TabIndex = 0;
            Label2.Text = "Define the <shortname> service connections to your <companyname> Servers.";
            // 
            // Label5
            // 
            Label5.AutoSize = true;
            Label5.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            Label5.ForeColor = Color.SlateGray;
            Label5.Location = new Point(9, 6);
            Label5.Name = "Label5";
            Label5.Size = new Size(205, 13);
            Label5.TabIndex = 19;
            Label5.Text = "<companyname> Service Connections";
            // 
            // panel2
            // 
            panel2.BackColor = SystemColors.ControlDark;
            panel2.Dock = DockStyle.Bottom;
            panel2.Location = new Point(0, 408);
            panel2.Name = "panel2";
            panel2.Size = new Size(584, 1);
            panel2.TabIndex = 43;
            // 
            // ServiceListForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnClose;
            ClientSize = new Size(584, 442);
            Controls.Add(panel2);
            Controls.Add(lvServices);
            Controls.Add(pnlSeperator);
            Controls.Add(Panel5);
            Controls.Add(Panel1);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            MinimumSize = new Size(500, 480);
            Name = "ServiceListForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Manage <companyname> Service Connections";
            Panel5.ResumeLayout(false);
            Panel1.ResumeLayout(false);
            Panel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion InitializeComponent
    }
}
