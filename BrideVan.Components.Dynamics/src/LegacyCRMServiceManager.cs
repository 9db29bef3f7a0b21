/*
 * Connects to a Dynamics CRM organization service. It first uses a discovery service to list the
 * organizations the user belongs to, then opens an organization proxy to the requested one.
 * ConnectToService drives the whole sequence. CompileDiscoveryUrl picks the discovery endpoint,
 * GetCredentials fills in credentials for each connection type, and GetProxy either exchanges
 * those credentials for a security token or passes them straight into the proxy constructor. The
 * organization list, the matched organization and the CRM version are written back into the
 * caller's ServiceHost objects, so the caller sees them after the call returns.
 */
using Microsoft.Crm.Sdk.Messages;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Discovery;
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.ServiceModel.Description;

namespace BrideVan.Components.Dynamics
{
    public static class CRMServiceManager
    {
        /// <summary>
        /// Win32 call that sends a string to an attached debugger; the catch block of
        /// ConnectToService is its only caller.
        /// </summary>
        [DllImport("kernel32.dll")] static extern void OutputDebugString(string lpOutputString);

        /// <summary>
        /// Connects and returns CRM service.
        /// </summary>
        /// <param name="ServiceHost">Host and server settings of the connection.</param>
        /// <param name="User">User credentials.</param>
        /// <param name="Mode">Connection mode.</param>
        internal static ServiceConnectRequest ConnectToService(CRMServiceHost ServiceHost, CRMUser User, ConnectMode Mode)
        {
            // Declared outside the try so the catch block can dispose a proxy that was created
            // before a later step failed.
            OrganizationServiceProxy proxy = null;

            // Every failure inside this block, including a bad URL, rejected credentials or a
            // missing organization, reaches the single catch below and is rethrown in translated
            // form.
            try
            {
                // First, discover the organizations that the caller's user ID has
                // access to, and then connect to the service for a specific 
                // organization.
                string urlDiscovery = "";
                // With UrlOverride set, the server Url is used exactly as given. Otherwise it is
                // compiled, and an empty result makes new Uri throw, which the catch handles.
                if (ServiceHost.Server.UrlOverride)
                    urlDiscovery = ServiceHost.Server.Url;
                else
                    urlDiscovery = CompileDiscoveryUrl(ServiceHost.ConnectionType, ServiceHost.Server, ServiceHost.Server.Region, ServiceHost.Server.UseLegacyLiveId);

                // A service management object is bound to one endpoint, so the discovery service
                // and the organization service each get their own.
                IServiceManagement<IDiscoveryService> servMgmtDiscovery =
                    ServiceConfigurationFactory.CreateManagement<IDiscoveryService>(new Uri(urlDiscovery));
                // Credentials are built against the discovery management object because, for
                // Federated connections, GetCredentials queries that object's identity provider.
                AuthenticationCredentials credentials = GetCredentials<IDiscoveryService>(servMgmtDiscovery, ServiceHost.ConnectionType, User);

                // The using block disposes the discovery proxy even if discovery or a later step
                // throws.
                using (DiscoveryServiceProxy discoveryProxy =
                    GetProxy<IDiscoveryService, DiscoveryServiceProxy>(servMgmtDiscovery, credentials))
                {

                    // Obtain organization information from the Discovery service. 
                    OrganizationDetail orgDetailToConnect = null;
                    if (discoveryProxy != null)
                    {
                        // Obtain information about the organizations that the system user belongs to.
                        OrganizationDetailCollection orgs = DiscoverOrganizations(discoveryProxy);
                        if (orgs != null)
                        {
                            // The list is cleared first so that a repeated call replaces the
                            // organizations instead of appending duplicates.
                            ServiceHost.Server.OrganizationList.Clear();

                            foreach (OrganizationDetail org in orgs)
                            {
                                CRMOrganization organization = new CRMOrganization(org);
                                ServiceHost.Server.OrganizationList.Add(organization);

                                // Find user specified Organization and set after connecting.
                                if (ServiceHost.Server.Organization != null)
                                {
                                    // An organization matches when its UniqueName equals the
                                    // requested organizationName, or its FriendlyName equals the
                                    // requested FriendlyName, ignoring case under the current
                                    // culture. For example, a request for "sales" matches
                                    // UniqueName "Sales". The loop does not stop at a match, so if
                                    // several organizations match, the last one wins.
                                    if (org.UniqueName.Equals(
                                        ServiceHost.Server.Organization.organizationName,
                                        StringComparison.CurrentCultureIgnoreCase) || org.FriendlyName.Equals(
                                            ServiceHost.Server.Organization.FriendlyName,
                                            StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        // The raw discovery detail is kept because its Endpoints
                                        // supply the organization service address further down.
                                        orgDetailToConnect = org;
                                        // The wrapper built from discovery data replaces the
                                        // requested organization, so the caller later reads the
                                        // full details returned by the server.
                                        ServiceHost.Server.organization = organization;
                                    }
                                }
                            }
                        }
                    }

                    // Finished if only retrieving organization list.
                    if (Mode == ConnectMode.RetrieveOrganizationList)
                    {
                        // In this mode no organization needs to be named. The discovered list is
                        // already stored in OrganizationList, and no service is returned.
                        discoveryProxy.Dispose();
                        return new ServiceConnectRequest { Return = ConnectReturn.ConnectOK, Service = null };
                    }

                    // Test for valid CRM Organization in the request
                    if (ServiceHost.Server.Organization == null || ServiceHost.Server.Organization.organizationName.Length == 0)
                        throw new Exception("No CRM Organization name specified in connection request.");
                    // Reached when a name was supplied but no discovered organization matched it
                    // by unique or friendly name.
                    if (orgDetailToConnect == null)
                        throw new Exception("Specified CRM Organization was not found or invalid.");

                    // Obtain the Web address (Uri) of the organization hosting the service.
                    Uri serviceUri = new Uri(orgDetailToConnect.Endpoints[EndpointType.OrganizationService]);

                    // Create an instance of the OrganizationServiceProxy class by using 
                    // the Web address and user Authentication Credentials.
                    IServiceManagement<IOrganizationService> servMgmtOrganizations =
                        ServiceConfigurationFactory.CreateManagement<IOrganizationService>(serviceUri);
                    // The credentials are rebuilt against the organization service's own
                    // management object, because authentication and any identity-provider lookup
                    // are done per endpoint.
                    AuthenticationCredentials credentials2 = GetCredentials<IOrganizationService>(servMgmtOrganizations, ServiceHost.ConnectionType, User);

                    // GetProxy decides between token-based and Windows-credential construction
                    // based on the authentication type this endpoint reports.
                    proxy =
                        GetProxy<IOrganizationService, OrganizationServiceProxy>(servMgmtOrganizations, credentials2);

                    // TimeSpan(0, 0, 5, 0) is zero days, zero hours, five minutes and zero
                    // seconds, so each request on this proxy may take up to five minutes.
                    proxy.Timeout = new TimeSpan(0, 0, 5, 0);

                    // Cleanup Discovery Proxy.
                    discoveryProxy.Dispose();

                    // Initiate first CRM call to verify user settings.
                    WhoAmIRequest req = new WhoAmIRequest();
                    // This cheap request makes a wrong user name or password fail here, inside the
                    // try, so the catch can translate the error before any proxy is handed out.
                    WhoAmIResponse resp = (WhoAmIResponse)proxy.Execute(req);

                    // Get CRM version.
                    RetrieveVersionRequest vReq = new RetrieveVersionRequest();
                    // The version request is a second round trip on the same proxy, made after the
                    // identity check has passed.
                    RetrieveVersionResponse vResp = (RetrieveVersionResponse)proxy.Execute(vReq);
                    // new Version parses a dotted string, for example "9.1.0.1234" into major 9,
                    // minor 1, build 0 and revision 1234. A malformed string throws and is handled
                    // by the catch.
                    ServiceHost.CRMVersion = new Version(vResp.Version);

                    // TestOnly has connected and verified the user by this point but hands back no
                    // service, so it closes the proxy.
                    if (Mode == ConnectMode.RetrieveOrganizationList || Mode == ConnectMode.TestOnly)
                    {
                        proxy.Dispose();
                        return new ServiceConnectRequest {Return = ConnectReturn.ConnectOK, Service = null};
                    }

                    // The caller receives the open proxy and becomes responsible for disposing it.
                    return new ServiceConnectRequest { Return = ConnectReturn.ConnectOK, Service = proxy };
                }
            }
            catch (Exception ex)
            {
                // Writes the full exception to any attached debugger before it is translated,
                // because the translated exception may lose detail. A proxy opened before the
                // failure is closed.
                OutputDebugString(ex.ToString());
                // The null-conditional covers failures that happen before the organization proxy
                // is created.
                proxy?.Dispose();
                // The translated exception is thrown in place of the original, so callers never
                // see the raw SDK exception type.
                throw ApplicationExceptionHandlers.TranslateUsernamePasswordException(ex);
            }
        }

        #region -- Helper methods -- 

        #region ConnectionOptions

        /// <summary>
        /// Builds the discovery service URL. On-premises-style connections derive it from the
        /// server's address, port and security flag; Passport connections map the region to a fixed
        /// online host. Returns an empty string when serverAddress is null.
        /// </summary>
        internal static string CompileDiscoveryUrl(CRMServiceConnectionType ServiceType, CRMServer CRMServer,
            ServiceRegion Region, bool UseLegacyLiveId)
        {
            if (CRMServer.serverAddress == null)
                return "";

            string url = string.Empty;
            UriBuilder uBuilder = null;

            try
            {
                // AD, Spla and Federated fall through to one shared UriBuilder path. Passport
                // returns directly from its region switch.
                switch (ServiceType)
                {
                    case CRMServiceConnectionType.AD:
                    case CRMServiceConnectionType.Spla:
                    case CRMServiceConnectionType.Federated:
                        uBuilder = new UriBuilder(CRMServer.ServerAddress);
                        uBuilder.Path = _Constants.DiscoveryUrlSuffix;
                        uBuilder.Scheme = CRMServer.SecuredConnection ? "https" : "http";
                        uBuilder.Port = CRMServer.PortNumber;
                        break;
                    case CRMServiceConnectionType.Passport:
                        // The region is read from CRMServer.Region rather than the Region
                        // argument; ConnectToService passes the same value for both.
                        switch (CRMServer.Region)
                        {
                            // Only North America, EMEA and APAC consult UseLegacyLiveId. Every
                            // other named region always gets its Office 365 host.
                            case ServiceRegion.NorthAmerica:
                                {
                                    // check if it should use the legacy live ID
                                    if (UseLegacyLiveId)
                                    {
                                        return string.Format("https://{0}/{1}", _Constants.CRMLiveDiscoveryURL_NA,
                                            _Constants.DiscoveryUrlSuffix);
                                    }
                                    else
                                    {
                                        return string.Format("https://{0}/{1}",
                                            _Constants.CRMOffice365DiscoveryURL_NA, _Constants.DiscoveryUrlSuffix);
                                    }
                                }
                            case ServiceRegion.NorthAmerica2:
                                {
                                    return string.Format("https://{0}/{1}",
                                        _Constants.CRMOffice365DiscoveryURL_NA2, _Constants.DiscoveryUrlSuffix);
                                }
                            case ServiceRegion.EMEA:
                                {
                                    // check if it should use the legacy live ID
                                    if (UseLegacyLiveId)
                                    {
                                        return string.Format("https://{0}/{1}", _Constants.CRMLiveDiscoveryURL_EMEA,
                                            _Constants.DiscoveryUrlSuffix);
                                    }
                                    else
                                    {
                                        return string.Format("https://{0}/{1}",
                                            _Constants.CRMOffice365DiscoveryURL_EMEA, _Constants.DiscoveryUrlSuffix);
                                    }
                                }
                            case ServiceRegion.APAC:
                                {
                                    // check if it should use the legacy live ID
                                    if (UseLegacyLiveId)
                                    {
                                        return string.Format("https://{0}/{1}", _Constants.CRMLiveDiscoveryURL_APAC,
                                            _Constants.DiscoveryUrlSuffix);
                                    }
                                    else
                                    {
                                        return string.Format("https://{0}/{1}",
                                            _Constants.CRMOffice365DiscoveryURL_APAC, _Constants.DiscoveryUrlSuffix);
                                    }
                                }
                            case ServiceRegion.Oceania:
                                {
                                    return string.Format("https://{0}/{1}",
                                        _Constants.CRMOffice365DiscoveryURL_OCEANIA, _Constants.DiscoveryUrlSuffix);
                                }
                            case ServiceRegion.Japan:
                                {
                                    return string.Format("https://{0}/{1}",
                                        _Constants.CRMOffice365DiscoveryURL_JAPAN, _Constants.DiscoveryUrlSuffix);
                                }
                            case ServiceRegion.SouthAmerica:
                                {
                                    return string.Format("https://{0}/{1}",
                                        _Constants.CRMOffice365DiscoveryURL_SA, _Constants.DiscoveryUrlSuffix);
                                }
                            case ServiceRegion.Canada:
                                {
                                    return string.Format("https://{0}/{1}",
                                        _Constants.CRMOffice365DiscoveryURL_CAN, _Constants.DiscoveryUrlSuffix);
                                }
                            case ServiceRegion.India:
                                {
                                    return string.Format("https://{0}/{1}",
                                        _Constants.CRMOffice365DiscoveryURL_INDIA, _Constants.DiscoveryUrlSuffix);
                                }
                            case ServiceRegion.UK:
                                {
                                    return string.Format("https://{0}/{1}",
                                        _Constants.CRMOffice365DiscoveryURL_UK, _Constants.DiscoveryUrlSuffix);
                                }
                            case ServiceRegion.Germany:
                                {
                                    return string.Format("https://{0}/{1}",
                                        _Constants.CRMOffice365DiscoveryURL_DE, _Constants.DiscoveryUrlSuffix);
                                }
                            // Any region not listed above falls back to the North America Live
                            // host, whatever UseLegacyLiveId is.
                            default:
                                // use the legacy live ID if none is specified
                                {
                                    return string.Format("https://{0}/{1}", _Constants.CRMLiveDiscoveryURL_NA,
                                        _Constants.DiscoveryUrlSuffix);
                                }
                        }
                }
                // This line is reached only for AD, Spla and Federated. Any other connection type
                // leaves uBuilder null, and the resulting exception is caught, so an empty string
                // is returned.
                url = uBuilder.Uri.ToString();
            }
            catch (Exception)
            {
            }
            // Empty when the builder threw, for example on a malformed server address or port. The
            // caller's new Uri then fails with that empty value.
            return url;
        }

        #endregion

        /// <summary>
        /// Method to get the proxy for discovery or organization service.
        /// </summary>
        /// <param name="serviceManagement">Service Management object</param>
        /// <param name="authCredentials">Authentication Credentials</param>
        private static TProxy GetProxy<TService, TProxy>(
            IServiceManagement<TService> serviceManagement,
            AuthenticationCredentials authCredentials)
            where TService : class
            where TProxy : ServiceProxy<TService>
        {
            // The proxy is built by reflection because a generic type parameter cannot be called
            // with constructor arguments directly. Both shown proxy types expose the two
            // constructor shapes looked up below.
            Type proxyType = typeof(TProxy);

            // Any non-Active-Directory provider, such as Federated or online identity, first
            // exchanges the user credentials for a security token through the service management
            // object.
            if (AuthenticationProviderType.ActiveDirectory != serviceManagement.AuthenticationType)
            {
                // Authenticate performs the token request, so a rejected password can surface here
                // as an exception rather than later on the first service call.
                AuthenticationCredentials tokenCredentials = serviceManagement.Authenticate(authCredentials);
                return (TProxy)proxyType
                    .GetConstructor(new Type[] { typeof(IServiceManagement<TService>), typeof(SecurityTokenResponse) })
                    .Invoke(new object[] { serviceManagement, tokenCredentials.SecurityTokenResponse });
            }
            // With Active Directory, no token is requested; the Windows or user credentials go
            // straight to the proxy and are negotiated by the channel.
            return (TProxy)proxyType
                .GetConstructor(new Type[] { typeof(IServiceManagement<TService>), typeof(ClientCredentials) })
                .Invoke(new object[] { serviceManagement, authCredentials.ClientCredentials });
        }

        /// <summary>
        /// Generic method to obtain discovery/organization service proxy instance.
        /// </summary>
        /// <typeparam name="TService">Generic Service</typeparam>
        /// <param name="service">The service management object for the type of service.</param>
        /// <param name="connectionType">Connection to Federated CRM or Standard/OnPremise.</param>
        /// <param name="userDetails">The user/password or other sign in credentials to use when authenticating the user.</param>
        private static AuthenticationCredentials GetCredentials<TService>(IServiceManagement<TService> service,
            CRMServiceConnectionType connectionType, CRMUser userDetails)
        {
            // Only the properties relevant to the connection type are filled in; the rest of the
            // credentials object is left as constructed.
            var authCredentials = new AuthenticationCredentials();

            switch (connectionType)
            {
                case CRMServiceConnectionType.AD:
                    // Check whether integrated security or Windows authentication is requested.
                    if (userDetails.Authentication == ADAuthentication.Integrated)
                    {
                        // DefaultNetworkCredentials represents the current Windows logon, so no
                        // user name or password from userDetails is used in this case.
                        authCredentials.ClientCredentials.Windows.ClientCredential = System.Net.CredentialCache.DefaultNetworkCredentials;
                    }
                    else
                    {
                        // Explicit credentials take the user name, password and domain from
                        // userDetails.
                        authCredentials.ClientCredentials.Windows.ClientCredential = new NetworkCredential(userDetails.UserName, userDetails.password, userDetails.Domain);
                    }
                    break;

                // Passport always attaches device credentials as supporting credentials, in
                // addition to the user name and password.
                case CRMServiceConnectionType.Passport:
                    authCredentials.ClientCredentials.UserName.UserName = userDetails.UserName;
                    authCredentials.ClientCredentials.UserName.Password = userDetails.password;
                    authCredentials.SupportingCredentials = new AuthenticationCredentials();
                    // The device credentials come from DeviceIdManager.LoadOrRegisterDevice.
                    authCredentials.SupportingCredentials.ClientCredentials = DeviceIdManager.LoadOrRegisterDevice();
                    break;

                // Spla, Federated and any other type not handled above use plain user name and
                // password credentials.
                default:
                    authCredentials.ClientCredentials.UserName.UserName = userDetails.UserName;
                    authCredentials.ClientCredentials.UserName.Password = userDetails.password;

                    // For Federated security North America, EMEA and APAC 
                    // need to provide device credentials if the Identity Provider issues a device token challenge.
                    if (connectionType == CRMServiceConnectionType.Federated)
                    {
                        // The service is asked which identity provider handles this user name.
                        // Only a LiveId provider causes device credentials to be added, which is
                        // why this method takes the service object for each endpoint.
                        IdentityProvider identityProvider = service.GetIdentityProvider(authCredentials.ClientCredentials.UserName.UserName);
                        if (identityProvider != null && identityProvider.IdentityProviderType == IdentityProviderType.LiveId)
                        {
                            authCredentials.SupportingCredentials = new AuthenticationCredentials();
                            authCredentials.SupportingCredentials.ClientCredentials = DeviceIdManager.LoadOrRegisterDevice();
                        }
                    }
                    break;
            }

            return authCredentials;
        }

        /// <summary>
        /// Discover the organizations for which the calling user has membership.
        /// </summary>
        /// <returns>OrganizationDetailCollection</returns>
        /// <param name="service">
        /// An instance of <see cref="IDiscoveryService"/>
        /// </param>
        private static OrganizationDetailCollection DiscoverOrganizations(IDiscoveryService service)
        {
            // Guarded explicitly, although ConnectToService only calls this after its own null
            // check on the proxy.
            if (service == null) throw new ArgumentNullException("service");

            RetrieveOrganizationsRequest orgRequest = new RetrieveOrganizationsRequest();

            // Returns the Details collection from the response; ConnectToService tests it for null
            // before walking it.
            return ((RetrieveOrganizationsResponse)service.Execute(orgRequest)).Details;
        }

        /// <summary>
        /// Checks to see if the Microsoft.IdentityModel assembly is installed.
        /// </summary>
        private static bool CheckForIdentityFramework()
        {
            // Any failure to resolve the assembly, whether it is absent or has a mismatched
            // version or key, lands in the catch and yields false.
            try
            {
                // ReflectionOnlyLoad resolves the strong-named assembly for inspection only, so
                // none of its code runs; a true result only shows that it can be found.
                System.Reflection.Assembly identityModelAsm = System.Reflection.Assembly.ReflectionOnlyLoad(
                    @"Microsoft.IdentityModel, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35, processorArchitecture=MSIL");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion -- Helper methods --
    }
}
