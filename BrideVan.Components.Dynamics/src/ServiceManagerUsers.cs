using System.Collections.Generic;
using System.Windows.Forms;

namespace BrideVan.Components.Dynamics
{
    /// <summary>
    /// CRM users and the cached credentials of the store.
    /// </summary>
    public class ServiceManagerUsers
    {
        /// <summary>
        /// The cached credentials, as the credentials list form shows them.
        /// </summary>
        public List<CRMCredentials> CachedCredentials
        {
            get { return Unity.CachedCredentials; }
        }

        public CRMUser GetCRMUser(CRMUserAuthentication Authentication)
        {
            return new CRMUser(Authentication);
        }

        public CRMUser GetCRMUser(CRMUserAuthentication Authentication, string Username, string Password)
        {
            return new CRMUser(Authentication, Username, Password);
        }

        public CRMUser GetCRMUser(CRMUserAuthentication Authentication, string Username, string Password, string Domain)
        {
            return new CRMUser(Authentication, Username, Password, Domain);
        }

        /// <summary>
        /// Opens the credentials editor on new credentials; an OK result adds them to the store.
        /// </summary>
        /// <param name="owner">Window Owner</param>
        public DialogResult AddEditNewCredentials(IWin32Window owner)
        {
            // Listed before the edit, so the save that Edit makes on OK holds them; any other
            // answer takes them out again.
            var credentials = new CRMCredentials();
            Unity.CachedCredentials.Add(credentials);
            DialogResult result = credentials.Edit(owner);

            if (result != DialogResult.OK)
                Unity.CachedCredentials.Remove(credentials);

            return result;
        }

        /// <summary>
        /// Removes the credentials from the store.
        /// </summary>
        public void RemoveCredentials(CRMCredentials credentials)
        {
            Unity.CachedCredentials.Remove(credentials);
            Unity.ApplicationSettings.Settingschanged = true;
            Unity.ApplicationSettings.Save("Manual configuration change");
        }
    }
}
