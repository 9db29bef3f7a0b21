using System;
using System.Linq;
using View = System.Windows.Forms;
using BrideVan.Components.Dynamics.Forms;

namespace BrideVan.Components.Dynamics
{
    /// <summary>
    /// Container for Dynamics CRM Server url and other server specific parameters
    /// </summary>
    public class CRMServiceHost
    {
        /// <summary>
        /// Every public property of the host reads through this definition, so replacing it
        /// replaces the whole stored connection; it is never null because it is initialised here
        /// and the definition constructor assigns a given one.
        /// </summary>
        internal CRMServiceDefinition Definition { get; } = new CRMServiceDefinition();

        internal bool adhocConnection = false;

        /// <summary>
        /// Unique identifier for this Service
        /// </summary>
        public Guid ID
        {
            get { return this.Definition.id; }
        }

        /// <summary>
        /// Default Name for this CRM Service connection
        /// </summary>
        public string Name
        {
            get { return Definition.name; }
            /// <summary>
            /// Friendly name is only used for adhoc connections where the name is not known until runtime.
            /// </summary>
            internal set { Definition.name = value; }
        }

        /// <summary>
        /// Connection Type - Required for Select Case functions and output logic
        /// </summary>
        public CRMServiceConnectionType ConnectionType
        {
            get { return Definition.serviceType; }
        }

        /// <summary>
        /// Instance of CRM Server
        /// </summary>
        public CRMServer Server
        {
            get { return Definition.crmServer; }
        }

        /// <summary>
        /// State of the current Connection
        /// </summary>
        public CRMServiceConnectionState State { get; private set; }

        /// <summary>
        /// Dynamics CRM Web Service
        /// </summary>
        public Microsoft.Xrm.Sdk.IOrganizationService CRMService { get; private set; }

        /// <summary>
        /// Is Service connection adhoc
        /// </summary>
        public bool AdhocConnection
        {
            get
            {
                return adhocConnection;
            }
        }

        /// <summary>
        /// CRM Version
        /// </summary>
        public CRMVersion ServiceVersion
        {
            get
            {
                return this.Definition.crmServer.version;
            }
        }

        /// <summary>
        /// CRM Version
        /// </summary>
        public Version CRMVersion { get; internal set; }

        internal CRMServiceConnectionType ServiceType
        {
            get
            {
                return Definition.serviceType;
            }
            set
            {
                Definition.serviceType = value;
            }
        }

        /// <summary>
        /// Wraps an existing definition as is, so its id, name, type and server come from it; State
        /// stays at its default value.
        /// </summary>
        internal CRMServiceHost(CRMServiceDefinition Definition)
        {
            this.Definition = Definition;
        }

        /// <summary>
        /// Gives a fresh identifier to the built-in empty definition; name, type and server are
        /// left at their defaults, so Server may be null until set.
        /// </summary>
        internal CRMServiceHost()
        {
            this.Definition.id = Guid.NewGuid();
        }

        /// <summary>
        /// Builds a host that starts in the Disconnected state with the given id, name, type and
        /// server.
        /// </summary>
        internal CRMServiceHost(Guid ID, string Name, CRMServiceConnectionType ServiceType, CRMServer Server)
        {
            Definition.id = ID;

            Definition.name = Name;
            Definition.serviceType = ServiceType;
            this.State = CRMServiceConnectionState.Disconnected;
            Definition.crmServer = Server;
        }

        public override string ToString()
        {
            return Definition.name;
        }

        /// <summary>
        /// Federated and Passport services reject AD users before any network call is made. On
        /// success the service reference and State are set together; if ConnectToService throws,
        /// both keep their earlier values.
        /// </summary>
        internal CRMServiceConnectionState Connect(CRMUser crmUser, ConnectMode connectMode)
        {
            if ((this.Definition.serviceType == CRMServiceConnectionType.Federated || this.Definition.serviceType == CRMServiceConnectionType.Passport)
                && crmUser.Authentication == CRMUserAuthentication.ActiveDirectory)
            {
                throw new Exception(string.Format("Active Directory authentication is not supported for this CRM Service type (Type: {0})", Definition.serviceType));
            }
            else
            {
                // A test or an organisation-list request hands back no service, so it leaves a
                // live connection and State as they were.
                ServiceConnectRequest ConnectionRequest = CrmServiceManager.ConnectToService(this, crmUser, connectMode);
                if (connectMode == ConnectMode.TestOnly || connectMode == ConnectMode.RetrieveOrganizationList)
                    return CRMServiceConnectionState.Connected;

                this.CRMService = ConnectionRequest.Service;

                this.State = CRMServiceConnectionState.Connected;

                return CRMServiceConnectionState.Connected;
            }
        }

        /// <summary>
        /// This returns a reference to the connection object, it will be throw an exception if it is not connected.
        /// </summary>
        /// <param name="User">CRMUser Credentials Object</param>
        public CRMServiceConnectionState Connect(CRMUser User)
        {
            return this.Connect(User, ConnectMode.FullConnect);
        }

        /// <summary>
        /// This returns a reference to the connection object, it will be throw an exception if it is not connected.
        /// </summary>
        /// <param name="credentials">CRMCredentials Credentials Object</param>
        public CRMServiceConnectionState Connect(CRMCredentials credentials)
        {
            // The credentials are wrapped in a CRMUser, so their authentication, username and
            // password carry over and the domain is empty.
            return this.Connect(new CRMUser(credentials), ConnectMode.FullConnect);
        }

        /// <summary>
        /// This Launches the detailed login dialog to connect to the specified Dynamics CRM Service
        /// </summary>
        public View.DialogResult ConnectLogin()
        {
            // No owner and no title, so the dialog keeps its own caption and has no parent window.
            return this.ConnectLogin(null, new CRMUser(), null, ConnectMode.FullConnect);
        }

        /// <summary>
        /// This Launches the detailed login dialog to connect to the specified Dynamics CRM Service
        /// </summary>
        /// <param name="WindowOwner">Calling Windows.Form that owns or acts the the parent for this dialog.</param>
        public View.DialogResult ConnectLogin(View.IWin32Window WindowOwner)
        {
            return this.ConnectLogin(WindowOwner, new CRMUser(), null, ConnectMode.FullConnect);
        }

        /// <summary>
        /// This Launches the detailed login dialog to connect to the specified Dynamics CRM Service
        /// </summary>
        /// <param name="windowOwner">Windows.Form that owns this form.</param>
        /// <param name="defaultUser">Default CRM User Login Credentials</param>
        public View.DialogResult ConnectLogin(View.IWin32Window windowOwner, CRMUser defaultUser)
        {
            return ConnectLogin(windowOwner, defaultUser, null, ConnectMode.FullConnect);
        }

        /// <summary>
        /// This Launches the detailed login dialog to connect to the specified Dynamics CRM Service
        /// </summary>
        /// <param name="WindowOwner">Windows.Form that owns this form.</param>
        /// <param name="DefaultUser">Default CRM User Login Credentials</param>
        /// <param name="DialogTitle">Dialog Title Name to use</param>
        public View.DialogResult ConnectLogin(View.IWin32Window WindowOwner, CRMUser DefaultUser, string DialogTitle)
        {
            return this.ConnectLogin(WindowOwner, DefaultUser, DialogTitle, ConnectMode.FullConnect);
        }

        /// <summary>
        /// Any exception from building or showing the dialog is shown to the user and reported as
        /// Cancel, so callers never see it thrown. The dialog is disposed on either path.
        /// </summary>
        internal View.DialogResult ConnectLogin(View.IWin32Window windowOwner, CRMUser defaultUser, string dialogTitle, ConnectMode mode)
        {
            View.DialogResult Result;
            LoginForm LoginDialog = null;

            try
            {
                LoginDialog = new LoginForm(this, defaultUser, mode);
                // A null, empty or whitespace title keeps the form's own caption.
                if (!string.IsNullOrWhiteSpace(dialogTitle))
                {
                    LoginDialog.Text = dialogTitle;
                }
                Result = LoginDialog.ShowDialog(windowOwner);
                LoginDialog.Dispose();
                LoginDialog = null;

                return Result;
            }
            catch (Exception ex)
            {
                LoginDialog?.Dispose();
                ApplicationExceptionHandlers.DisplayException(ex);
            }

            return View.DialogResult.Cancel;
        }

        /// <summary>
        /// This attemps to connect to the CRM Server using the provided credentials, then releases the connection.
        /// </summary>
        /// <param name="User"></param>
        public CRMServiceConnectionState PerformTestConnect(CRMUser User)
        {
            // Runs Connect in TestOnly mode, which leaves State and CRMService as they were.
            return Connect(User, ConnectMode.TestOnly);
        }

        /// <summary>
        /// This disconnects this instance of the CRMServer
        /// </summary>
        public CRMServiceConnectionState Disconnect()
        {
            // Clears the service reference, the organization list and State together, so a later
            // connect starts from an empty list. The list clear needs the server to be set.
            this.CRMService = null;
            this.Definition.crmServer.OrganizationList.Clear();
            this.State = CRMServiceConnectionState.Disconnected;
            return CRMServiceConnectionState.Disconnected;
        }

        /// <summary>
        /// This disconnects from the server and releases memory
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Launches the CRM Connection Editing window with input controls.
        /// </summary>
        public View.DialogResult Edit()
        {
            return Edit(null);
        }

        /// <summary>
        /// Launches the CRM Connection Editing window with input controls.
        /// </summary>
        /// <param name="WindowOwner">Window Owner</param>
        public View.DialogResult Edit(View.IWin32Window WindowOwner)
        {
            View.DialogResult result;
            ConnectionEditForm EditForm = null;
            try
            {
                EditForm = new ConnectionEditForm(this);
                result = EditForm.ShowDialog(WindowOwner);

                // Inform Host App that settings have changed
                if (result == View.DialogResult.OK)
                {
                    // Only an OK result marks settings changed and saves them; Cancel leaves the
                    // stored settings alone.
                    Unity.ApplicationSettings.Settingschanged = true;
                    Unity.ApplicationSettings.Save("Manual configuration change");
                }

                // Not reached if ShowDialog or the save throws; that case goes to the handler, which
                // disposes the form, and returns Cancel.
                EditForm.Dispose();
                return result;
            }
            catch (Exception ex)
            {
                EditForm?.Dispose();
                ApplicationExceptionHandlers.DisplayException(ex);
            }

            return View.DialogResult.Cancel;
        }
    }
}
