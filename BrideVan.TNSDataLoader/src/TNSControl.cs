/*
 * Provides a hosted panel that opens the data loader dialog and shows a status line and a coloured
 * message strip. The constructor stores the CRM connection in Unity.ActiveConnection; when none is
 * given it sets the status to "Unavailable" and shows an information message. Clicking the button
 * opens the loader modally and sends any exception to the shared exception display.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BrideVan.SolutionManager.ExceptionHandling;
using BrideVan.SolutionManager.DynamicsManager;
using BrideVan.Components.Dynamics;

namespace BrideVan.TNSDataLoader
{
    public partial class TNSControl : System.Windows.Forms.UserControl
    {
        private Progress progressIndicator = new Progress();
        public bool AdminRequired = true;
        #region Public Properties

        public bool IsEnabled { get { return btnManage.Enabled; } set { btnManage.Enabled = value; } }
        /// <summary>
        /// An empty or null value hides the whole status area, including the "Status:" caption,
        /// rather than showing a blank value.
        /// </summary>
        public string Status { get { return lblStatus.Text; } set { lblStatus.Text = value; pnlStatusText.Visible = !string.IsNullOrEmpty(value); } }
        #endregion Public Properties

        public TNSControl(CRMServiceHost connection)
        {
            InitializeComponent();
            Status = string.Empty;
            // The connection is stored in shared state, so it applies beyond this control
            // instance.
            Unity.ActiveConnection = connection;
            if (Unity.ActiveConnection == null)
            {
                Status = "Unavailable";
                ShowInfoPanel(ControlInfoType.Information, "CRM connection required to access TNS Data Loader Utility");
            }
        }

        private void btnManage_Click(object sender, EventArgs e)
        {
            try
            {
                ShowTNSLoader();
            }
            catch (Exception exception)
            {
                TNSExceptionHandlers.DisplayException(exception);
            }
        }
        private void ShowTNSLoader()
        {
            try
            {
                // The using block disposes the dialog once ShowDialog returns.
                using (TNSDataLoader loader = new TNSDataLoader())
                {
                    loader.ShowDialog(this);
                }
            }
            catch (Exception exception)
            {
                TNSExceptionHandlers.DisplayException(exception);
            }
        }

        /// <summary>
        /// Only the three listed types set a colour and icon; for any other value the strip keeps
        /// its previous look and shows only the new message.
        /// </summary>
        public void ShowInfoPanel(ControlInfoType InfoType, String Message)
        {
            switch (InfoType)
            {
                case ControlInfoType.Information:
                    pnlInfo.BackColor = Color.LightYellow;
                    picInfoPanel.BackgroundImage = Properties.Resources.information;
                    break;
                case ControlInfoType.Warning:
                    pnlInfo.BackColor = Color.LightSteelBlue;
                    picInfoPanel.BackgroundImage = Properties.Resources.warning;
                    break;
                case ControlInfoType.Error:
                    pnlInfo.BackColor = Color.LightCoral;
                    picInfoPanel.BackgroundImage = Properties.Resources.error;
                    break;
            }
            lblInfoPanelMessage.Text = Message;
            pnlInfo.Visible = true;
        }
        private void HideInfoPanel() { pnlInfo.Visible = false; }
    }
}
