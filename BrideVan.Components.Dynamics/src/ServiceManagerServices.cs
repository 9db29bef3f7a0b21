using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrideVan.Components.Dynamics.Forms;

namespace BrideVan.Components.Dynamics
{
    /// <summary>
    /// The stored CRM service connections.
    /// </summary>
    public class ServiceManagerServices
    {
        /// <summary>
        /// An outline of each stored connection, in stored order.
        /// </summary>
        public List<CRMServiceOutline> GetCRMServiceList()
        {
            return Unity.ServiceHosts.Select(host => new CRMServiceOutline(host.ID, host.Name, host.ConnectionType,
                host.Server.ServerAddress, host.Server.Organization?.FriendlyName, host.Server.OAuth)).ToList();
        }

        /// <summary>
        /// The stored connection with this ID, or null.
        /// </summary>
        public CRMServiceHost GetCRMServiceHost(Guid ID)
        {
            return Unity.ServiceHosts.FirstOrDefault(host => host.ID == ID);
        }

        /// <summary>
        /// Opens the dialog that adds, edits and deletes the stored connections.
        /// </summary>
        /// <param name="owner">Window Owner</param>
        public DialogResult ManageServices(IWin32Window owner)
        {
            using (var listForm = new ServiceListForm())
            {
                return listForm.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Disconnects every stored connection.
        /// </summary>
        internal void CloseAllServices()
        {
            foreach (var host in Unity.ServiceHosts)
                host.Disconnect();
        }
    }
}
