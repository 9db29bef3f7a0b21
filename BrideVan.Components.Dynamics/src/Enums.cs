namespace BrideVan.Components.Dynamics
{
    /// <summary>
    /// The kind of CRM deployment a stored connection reaches.
    /// </summary>
    public enum CRMServiceConnectionType
    {
        /// <summary>On-premise, Active Directory</summary>
        AD = 0,
        /// <summary>On-premise, claims-based (federated)</summary>
        Federated = 1,
        /// <summary>Online</summary>
        Passport = 2,
        /// <summary>Hosted by a service provider</summary>
        Spla = 3
    }

    /// <summary>
    /// How a CRM user signs in.
    /// </summary>
    public enum CRMUserAuthentication
    {
        /// <summary>The Windows-integrated user of this process</summary>
        ActiveDirectory = 0,
        /// <summary>An explicit user name, password and domain</summary>
        Specific = 1,
        /// <summary>An online user</summary>
        Passport = 2
    }

    /// <summary>
    /// State of a service host's connection.
    /// </summary>
    public enum CRMServiceConnectionState
    {
        Disconnected = 0,
        Connected = 1
    }

    /// <summary>
    /// What a connect request is for.
    /// </summary>
    public enum ConnectMode
    {
        /// <summary>Connect and keep the service</summary>
        FullConnect = 0,
        /// <summary>Prove the connection works, keep nothing</summary>
        TestOnly = 1,
        /// <summary>Only fill the server's organisation list</summary>
        RetrieveOrganizationList = 2,
        /// <summary>Connect straight to the selected organisation</summary>
        AutoConnect = 3
    }

    /// <summary>
    /// Stored CRM server version.
    /// </summary>
    public enum CRMVersion
    {
        CRM2015 = 0
    }

    /// <summary>
    /// Online service region, which picks the discovery address.
    /// </summary>
    public enum ServiceRegion
    {
        NorthAmerica = 0,
        EMEA = 1,
        APAC = 2
    }

    /// <summary>
    /// Where the connection store is kept.
    /// </summary>
    public enum StorageModeType
    {
        /// <summary>A file in the user's application data</summary>
        CurrentUser = 0,
        /// <summary>A file in the common application data</summary>
        AllUsers = 1,
        /// <summary>A temporary file filled from injected XML</summary>
        Injected = 2
    }

    /// <summary>
    /// Outcome of a solution query, import or delete; a request that never ran (no service)
    /// stays at FAILURE.
    /// </summary>
    public enum SolutionActionResponse
    {
        FAILURE = 0,
        SUCCESS = 1,
        SOLUTIONNOTFOUND = 2
    }

    /// <summary>
    /// Outcome of a connect request.
    /// </summary>
    internal enum ConnectReturn
    {
        ConnectOK = 0
    }

    /// <summary>
    /// Result of a connect request: its outcome and the service, where one is kept.
    /// </summary>
    internal class ServiceConnectRequest
    {
        internal ConnectReturn Return;
        internal Microsoft.Xrm.Sdk.IOrganizationService Service;
    }
}
