/*
 * Builds the main window: it applies the App.config Solution Center settings, checks web access,
 * creates the Controller and the Site Map section button, and lists the stored connections.
 * Connect and disconnect run through the controller, whose ConnectivityUpdate handler hides the
 * pages on disconnect and refreshes the toolbar and status bar. State shared with the sections
 * lives in Unity: the active connection, the web access state and the help links. Construction
 * order matters: settings come before the web access check, and ServiceManager.Initialize comes
 * before the connection list is filled.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using BrideVan.Components.Dynamics;
using BrideVan.SolutionCenter.Client.WebServices;

namespace BrideVan.SolutionManager
{
    /// <summary>
    /// The main window: the section buttons, the pick of a stored CRM connection, the section pages
    /// as MDI children, and the info panel with the current page's help link.
    /// </summary>
    internal class MDIMain : Form
    {
        #region Private Fields

        /// <summary>
        /// Created with this window as its parent; the section button and the site map page share
        /// this one instance.
        /// </summary>
        private readonly Controller controller;
        private readonly AppSection siteMapSection;

        #endregion

        #region Designer Fields

        private ToolStrip tsConnection;
        private ToolStripLabel lblConnection;
        private ToolStripComboBox cmbConnections;
        private ToolStripButton btnConnect;
        private ToolStripButton btnDisconnect;
        private ToolStripButton btnManageConnections;
        private ToolStrip tsSections;
        private Panel pnlInfo;
        private Label lblInfoTitle;
        private LinkLabel lnkInfoURL;
        private StatusStrip ssStatus;
        private ToolStripStatusLabel lblWebAccessState;
        private ToolStripStatusLabel lblConnectionState;
        private ToolStripStatusLabel lblSolutionInstallationState;

        #endregion

        #region Initialization

        /// <summary>
        /// The Solution Center is pointed at from App.config and checked before any section is
        /// built, so the sections find its state and help links in Unity.
        /// </summary>
        public MDIMain()
        {
            // Must run first, because tsSections and cmbConnections are filled further down.
            InitializeComponent();

            // The stored connections are the user's own, as in the data loader.
            ServiceManager.Initialize(StorageModeType.CurrentUser);
            // Applied before the check below, so the check uses the configured location, port and
            // scheme.
            ApplySolutionCenterSettings();
            Unity.WebAccessState = CDNClient.CheckWebAccessState();
            if (Unity.WebAccessState == WebAccessState.Online)
            {
                // Read only when online; otherwise Unity.WebResources keeps its empty XDocument.
                Unity.WebResources = SolutionManagerHelpers.RetrieveWebResourcesFromCDN();
            }

            // Created after Unity is filled, so the pages it serves can read the web state and
            // help links.
            this.controller = new Controller(this);
            this.controller.ConnectivityUpdate += controller_ConnectivityUpdate;

            // The site map page reads and writes the sitemap record, so it needs a connection;
            // it is locked while a modeless editor is open.
            this.siteMapSection = new AppSection
            {
                ContentForm = new SiteMapManagerForm(this.controller),
                Icon = Properties.Resources.sitemap_64,
                Label = "Site Map",
                ToolTip = "Add, rename, move or remove the Paribus item of the CRM site map",
                AppConnectivityDependent = true,
                ModalLockDependent = true
            };
            this.tsSections.Items.Add(new CustomToolStripButton(this.siteMapSection, this.controller));

            // Depends on ServiceManager.Initialize above to have loaded the user's stored
            // connections.
            PopulateConnections();
            UpdateStatus();
        }

        /// <summary>
        /// Settings missing from App.config keep the library's defaults.
        /// </summary>
        private static void ApplySolutionCenterSettings()
        {
            string location = ConfigurationManager.AppSettings["SolutionCenterLocation"];
            string port = ConfigurationManager.AppSettings["SolutionCenterPort"];
            string scheme = ConfigurationManager.AppSettings["SolutionCenterScheme"];

            if (!string.IsNullOrEmpty(location))
                CDNClient.CDNLocation = location;
            if (!string.IsNullOrEmpty(port))
                CDNClient.CDNHttpPort = int.Parse(port);
            if (!string.IsNullOrEmpty(scheme))
                WebConstants.CDNHttpProtocol = scheme;
        }

        #endregion

        #region Controller

        /// <summary>
        /// Called by the controller when a section's content form is to be shown.
        /// </summary>
        internal void ShowSubForm(Form form)
        {
            // A page hidden by a disconnect is attached anew: only then is it activated again when
            // shown, so that its Activated handler reloads it for the new connection.
            if (form.MdiParent != this || !form.Visible)
            {
                // Clearing the parent first forces a real re-parent even when MdiParent is already
                // this window.
                form.MdiParent = null;
                form.MdiParent = this;
                // The page fills the MDI client area left between the toolbars, the info panel and
                // the status bar.
                form.Dock = DockStyle.Fill;
            }

            form.Show();
            form.Activate();
        }

        /// <summary>
        /// There is no browser in the info panel: it shows the link, which opens in the user's own
        /// browser when clicked, so newWindow changes nothing. A null URL clears the panel.
        /// </summary>
        internal void DisplayURLInBrowser(string url, bool newWindow)
        {
            // A null URL becomes empty text, and both null and empty hide the link.
            this.lnkInfoURL.Text = url ?? string.Empty;
            this.lnkInfoURL.Visible = !string.IsNullOrEmpty(url);
        }

        private void controller_ConnectivityUpdate(object sender, ConnectivityUpdateEventArgs e)
        {
            // A page left open would act on a connection that is gone; its button is disabled
            // until the next connect.
            if (e.ConnectivityState == AppConnectivity.Disconnected)
            {
                // Pages are hidden, not closed, so ShowSubForm later finds them not Visible and
                // attaches them again.
                foreach (Form child in this.MdiChildren)
                {
                    child.Hide();
                }

                // Clears the help link of the page that was just hidden.
                DisplayURLInBrowser(null, false);
            }

            // Runs for every connectivity state, so the buttons and labels follow each connect and
            // disconnect.
            UpdateStatus();
        }

        #endregion

        #region Connection

        private void PopulateConnections()
        {
            // Cleared before the refill, so connections removed in the manage dialog drop out of
            // the list.
            this.cmbConnections.Items.Clear();
            foreach (CRMServiceOutline service in ServiceManager.CRMServices.GetCRMServiceList())
            {
                this.cmbConnections.Items.Add(service);
            }

            // The first stored connection is preselected; with none stored, nothing is selected
            // and Connect only focuses the list.
            if (this.cmbConnections.Items.Count > 0)
            {
                this.cmbConnections.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The login dialog connects the stored service; only an OK with the service connected
        /// makes it the active connection.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (!(this.cmbConnections.SelectedItem is CRMServiceOutline))
            {
                this.cmbConnections.Focus();
                return;
            }

            CRMServiceHost host = ServiceManager.CRMServices.GetCRMServiceHost(((CRMServiceOutline)this.cmbConnections.SelectedItem).ID);
            // An OK from the login dialog is not enough on its own: the host must also report
            // Connected before it becomes active.
            if (host.ConnectLogin(this) == DialogResult.OK && host.State == CRMServiceConnectionState.Connected)
            {
                Connect(host);
            }
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            Disconnect();
        }

        private void btnManageConnections_Click(object sender, EventArgs e)
        {
            // The dialog result is ignored; the list is refilled in every case because the dialog
            // can add, edit or delete connections.
            ServiceManager.CRMServices.ManageServices(this);
            PopulateConnections();
        }

        /// <summary>
        /// Makes a connected service the active connection and tells every section.
        /// </summary>
        internal void Connect(CRMServiceHost host)
        {
            // Set before the connectivity change, so anything that reacts to it reads the new host
            // from Unity.
            Unity.ActiveConnection = host;
            this.controller.SetConnectivity(AppConnectivity.Connected);
        }

        internal void Disconnect()
        {
            // With no active connection, only the Disconnected state is sent.
            if (Unity.ActiveConnection != null)
            {
                Unity.ActiveConnection.Disconnect();
                Unity.ActiveConnection = null;
            }

            this.controller.SetConnectivity(AppConnectivity.Disconnected);
        }

        private void UpdateStatus()
        {
            bool connected = Unity.ActiveConnection != null;

            // While connected, the connection choice is locked and only Disconnect is enabled;
            // disconnected, the reverse applies.
            this.cmbConnections.Enabled = !connected;
            this.btnConnect.Enabled = !connected;
            this.btnManageConnections.Enabled = !connected;
            this.btnDisconnect.Enabled = connected;

            this.lblWebAccessState.Text = string.Format("Solution Center: {0}", Unity.WebAccessState);
            if (connected)
            {
                // ActiveConnection is read only inside this branch, where connected guarantees it
                // is not null.
                this.lblConnectionState.Text = string.Format("Connected to {0} (CRM {1})", Unity.ActiveConnection.Name, Unity.ActiveConnection.CRMVersion);
                // Any status other than Installed is shown as "Not Installed".
                this.lblSolutionInstallationState.Text = string.Format("Solution Manager solution: {0}",
                    this.controller.SolutionInstallationStatus == SolutionManagerSolutionInstallationStatus.Installed ? "Installed" : "Not Installed");
            }
            else
            {
                this.lblConnectionState.Text = "Not connected";
                this.lblSolutionInstallationState.Text = string.Empty;
            }
        }

        #endregion

        #region Info Panel

        private void lnkInfoURL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The link text is started as a process, which opens it in the user's default
                // browser; a failure is shown through the exception handler and does not end the
                // program.
                Process.Start(this.lnkInfoURL.Text);
            }
            catch (Exception ex)
            {
                ApplicationExceptionHandlers.DisplayException(ex);
            }
        }

        #endregion

        #region Designer

        private void InitializeComponent()
        {
            this.tsConnection = new ToolStrip();
            this.lblConnection = new ToolStripLabel();
            this.cmbConnections = new ToolStripComboBox();
            this.btnConnect = new ToolStripButton();
            this.btnDisconnect = new ToolStripButton();
            this.btnManageConnections = new ToolStripButton();
            this.tsSections = new ToolStrip();
            this.pnlInfo = new Panel();
            this.lblInfoTitle = new Label();
            this.lnkInfoURL = new LinkLabel();
            this.ssStatus = new StatusStrip();
            this.lblWebAccessState = new ToolStripStatusLabel();
            this.lblConnectionState = new ToolStripStatusLabel();
            this.lblSolutionInstallationState = new ToolStripStatusLabel();
            this.tsConnection.SuspendLayout();
            this.pnlInfo.SuspendLayout();
            this.ssStatus.SuspendLayout();
            this.SuspendLayout();

            //tsConnection
            this.tsConnection.GripStyle = ToolStripGripStyle.Hidden;
            this.tsConnection.Items.AddRange(new ToolStripItem[] { this.lblConnection, this.cmbConnections, this.btnConnect, this.btnDisconnect, this.btnManageConnections });
            this.tsConnection.Name = "tsConnection";

            //lblConnection
            this.lblConnection.Name = "lblConnection";
            this.lblConnection.Text = "CRM Connection:";

            //cmbConnections
            this.cmbConnections.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbConnections.Name = "cmbConnections";
            this.cmbConnections.Size = new Size(240, 23);

            //btnConnect
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Text = "Connect...";
            this.btnConnect.Click += btnConnect_Click;

            //btnDisconnect
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Text = "Disconnect";
            this.btnDisconnect.Click += btnDisconnect_Click;

            //btnManageConnections
            this.btnManageConnections.Name = "btnManageConnections";
            this.btnManageConnections.Text = "Connections...";
            this.btnManageConnections.Click += btnManageConnections_Click;

            //tsSections
            this.tsSections.GripStyle = ToolStripGripStyle.Hidden;
            this.tsSections.ImageScalingSize = new Size(64, 64);
            this.tsSections.Name = "tsSections";

            //pnlInfo
            this.pnlInfo.BackColor = Color.White;
            this.pnlInfo.Controls.Add(this.lnkInfoURL);
            this.pnlInfo.Controls.Add(this.lblInfoTitle);
            this.pnlInfo.Dock = DockStyle.Right;
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Padding = new Padding(8);
            this.pnlInfo.Size = new Size(220, 500);

            //lblInfoTitle
            this.lblInfoTitle.Dock = DockStyle.Top;
            this.lblInfoTitle.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblInfoTitle.ForeColor = Color.FromArgb(0, 94, 184);
            this.lblInfoTitle.Name = "lblInfoTitle";
            this.lblInfoTitle.Size = new Size(204, 24);
            this.lblInfoTitle.Text = "Help";

            //lnkInfoURL
            this.lnkInfoURL.Dock = DockStyle.Fill;
            this.lnkInfoURL.Name = "lnkInfoURL";
            this.lnkInfoURL.Visible = false;
            this.lnkInfoURL.LinkClicked += lnkInfoURL_LinkClicked;

            //ssStatus
            this.ssStatus.Items.AddRange(new ToolStripItem[] { this.lblWebAccessState, this.lblConnectionState, this.lblSolutionInstallationState });
            this.ssStatus.Name = "ssStatus";

            //lblWebAccessState
            this.lblWebAccessState.Name = "lblWebAccessState";

            //lblConnectionState
            this.lblConnectionState.Name = "lblConnectionState";

            //lblSolutionInstallationState
            this.lblSolutionInstallationState.Name = "lblSolutionInstallationState";

            //MDIMain
            this.ClientSize = new Size(960, 760);
            this.Controls.Add(this.pnlInfo);
            this.Controls.Add(this.tsSections);
            this.Controls.Add(this.tsConnection);
            this.Controls.Add(this.ssStatus);
            this.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.IsMdiContainer = true;
            this.Name = "MDIMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Paribus Interactive™ Solution Manager";
            this.tsConnection.ResumeLayout(false);
            this.tsConnection.PerformLayout();
            this.pnlInfo.ResumeLayout(false);
            this.ssStatus.ResumeLayout(false);
            this.ssStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
