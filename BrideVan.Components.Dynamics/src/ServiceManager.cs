using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using View = System.Windows.Forms;

namespace BrideVan.Components.Dynamics
{
    /// <summary>
    /// Dynamics CRM Connection Manager
    /// </summary>
    public class ServiceManager
    {
        /// <summary>
        /// List of defined Services
        /// </summary>
        public static ServiceManagerServices CRMServices { get; private set; } = new ServiceManagerServices();

        /// <summary>
        /// Host Application Name used for storage folder and config entry
        /// </summary>
        public static string HostApplicationName
        {
            get { return Unity.ApplicationSettings.HostApplicationName; }
            set { Unity.ApplicationSettings.HostApplicationName = value; }
        }

        /// <summary>
        /// List of defined Users
        /// </summary>
        public static ServiceManagerUsers CRMUsers { get; private set; } = new ServiceManagerUsers();

        /// <summary>
        /// KB Article Link to Documentation
        /// </summary>
        public static string KBArticalLink { get; set; } = _Constants.KBArticleURL;

        /// <summary>
        /// The Settings Storage Mode
        /// </summary>
        public static StorageModeType StorageMode { get; private set; } = StorageModeType.AllUsers;

        /// <summary>
        /// Storage Mode Locked
        /// </summary>
        public static bool StorageModeLocked { get; internal set; } = false;
        
        /// <summary>
        /// ApplicationClientId
        /// </summary>
        public static string ApplicationClientId { get; private set; }

        /// <summary>
        /// RedirectionUrl
        /// </summary>
        public static string RedirectionUrl { get; private set; }

        /// <summary>
        /// Runs once, before the first use of any static member, so visual styles are turned on
        /// before any dialog from this component is created.
        /// </summary>
        static ServiceManager()
        {
            Application.EnableVisualStyles();
            Application.VisualStyleState = View.VisualStyles.VisualStyleState.ClientAndNonClientAreasEnabled;
        }

        /// <summary>
        /// ServiceManager has only static members and shares its services and host list with the
        /// whole process, so no instance is made whose collection could close them.
        /// </summary>
        private ServiceManager()
        {
        }

        /// <summary>
        /// Runs only if an instance was created, which the private constructor prevents. It
        /// closes all services and then sets the shared host list to null.
        /// </summary>
        ~ServiceManager()
        {
            ServiceManager.CRMServices.CloseAllServices();

            Unity.ServiceHosts.Clear();
            Unity.ServiceHosts = null;
        }

        /// <summary>
        /// Initialize Settings
        /// </summary>
        /// <param name="storageModeType"></param>
        /// <param name="applicationClientId">Client Id from Azure Application Management with non-interactive client and correct permissions</param>
        /// <param name="redirectionUrl">Redirection URL You applications OAuth2 service</param>
        public static void Initialize(StorageModeType storageModeType, string applicationClientId = "", string redirectionUrl = "http://localhost")
        {
            // StorageMode, client id and redirect URL are set before ApplicationSettings is built,
            // so that constructor can read them.
            StorageMode = storageModeType;
            ApplicationClientId = applicationClientId;
            RedirectionUrl = redirectionUrl;

            Unity.ApplicationSettings = new ApplicationSettings();
        }

        /// <summary>
        /// Injects a serialized settings XML with the default client id
        /// </summary>
        /// <param name="serializedXml"></param>
        public static void Initialize(string serializedXml)
        {
            // Uses the same empty default client id as the other overloads; pass a real client id
            // through the three-argument overload.
            Initialize(serializedXml, "", "http://localhost");
        }

        /// <summary>
        /// Initialize Settings with the default redirection URL
        /// </summary>
        /// <param name="storageModeType"></param>
        /// <param name="applicationClientId">Client Id from Azure Application Management with non-interactive client and correct permissions</param>
        public static void Initialize(StorageModeType storageModeType, string applicationClientId)
        {
            Initialize(storageModeType, applicationClientId, "http://localhost");
        }

        /// <summary>
        /// Injects a serialized settings XML
        /// </summary>
        /// <param name="serializedXml"></param>
        /// <param name="applicationClientId">Client Id from Azure Application Management with non-interactive client and correct permissions</param>
        /// <param name="redirectionUrl">Redirection URL You applications OAuth2 service</param>
        public static void Initialize(string serializedXml, string applicationClientId = "", string redirectionUrl = "http://localhost")
        {
            // Injected XML always forces the Injected storage mode, whatever mode was set before.
            StorageMode = StorageModeType.Injected;
            ApplicationClientId = applicationClientId;
            RedirectionUrl = redirectionUrl;

            // Loads the settings from the given XML string rather than from storage.
            Unity.ApplicationSettings = new ApplicationSettings(_Constants.ComponentName, StorageMode, serializedXml);
        }

        /// <summary>
        /// Return the current settings as XML string
        /// </summary>
        /// <returns></returns>
        public static string GetXml()
        {
            return Unity.ApplicationSettings.GetXml();
        }
    }
}
