using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Discovery;
using Microsoft.Xrm.Tooling.Connector;
using System;
using System.Data.Common;
using System.Net;
using System.ServiceModel.Description;

namespace BrideVan.Components.Dynamics
{
    public static class CrmServiceManager
    {
        /// <summary>
        /// Connects using a unique crm service for this connection or to use the
        /// stored proxy service with authentication cookies.
        /// </summary>
        /// <remarks>
        /// When true, the service is not serialised or stored in the cache.
        /// When false, the connect request will attempt to fetch a callable
        /// service from the cache and tries to serialise a recently used service
        /// to the disk.
        /// </remarks>
        public static bool UseUniqueInstance = false;


        /// <summary>
        /// Connects the system User to a specified CRM Server through OAuth/AD or Windows Authentication
        /// </summary>
        /// <param name="serviceHost">Specifies the CRM Server and the Organization that the user is connecting to</param>
        /// <param name="crmUser">Specifies the details of the user logging in</param>
        /// <returns></returns>
        internal static ServiceConnectRequest ConnectToService(CRMServiceHost serviceHost, CRMUser crmUser, ConnectMode mode)
        {
            Uri discoveryServiceRoot;

            AuthenticationCredentials credentials;
            DiscoveryServiceProxy discoveryProxy = null;
            OrganizationServiceProxy organizationProxy = null;
            OrganizationDetailCollection organizations;
            CRMOrganization selectedOrganisation;

            try
            {
                // Compile the discovery service url, unless the override replaces it
                discoveryServiceRoot = serviceHost.Server.UrlOverride ? new Uri(serviceHost.Server.url)
                    : new Uri(CompileDiscoveryUrl(serviceHost.ConnectionType, serviceHost.Server));


                // Check for OAuth in the CRM/Server - then use the OAuth method instead.
                if (serviceHost.Server.OAuth)
                {
                    // The OAuth path returns before the discovery proxy is created, so nothing has
                    // to be disposed on this branch.
                    var service = ConnectToServiceWithOAuth(serviceHost, crmUser, ServiceManager.ApplicationClientId, discoveryServiceRoot, new Uri(ServiceManager.RedirectionUrl), _Constants.TokenCacheLocation, mode, "");

                    // If user is to just retrieve the organization connect mode
                    // then service variable would be null.

                    if ((mode == ConnectMode.RetrieveOrganizationList) || (mode == ConnectMode.TestOnly))
                        return new ServiceConnectRequest { Return = ConnectReturn.ConnectOK, Service = null };
                    else
                        return new ServiceConnectRequest { Return = ConnectReturn.ConnectOK, Service = service };
                }

                // Handling the ADFS and AD connections    
                var discoveryConfig = ServiceConfigurationFactory.CreateManagement<IDiscoveryService>(discoveryServiceRoot);

                // Connecting to the Discovery service
                credentials = GetCredentials(discoveryConfig, serviceHost.ConnectionType, crmUser);
                discoveryProxy = GetProxy<IDiscoveryService, DiscoveryServiceProxy>(discoveryConfig, credentials);

                // Get a list of all the available organisations
                organizations = DiscoverOrganizations(discoveryProxy);
                // Must run before the RetrieveOrganizationList return, because filling the
                // server's organisation list is the whole output of that mode.
                selectedOrganisation = AddOrganizationsToServiceHost(serviceHost.Server, organizations);

                // If data is required to contain the list of organization, then the service would contain null only
                if (mode == ConnectMode.RetrieveOrganizationList)
                {
                    // The discovery proxy is disposed here and on the normal path; an exception
                    // thrown before that disposes it in the handler below.
                    discoveryProxy.Dispose();
                    return new ServiceConnectRequest { Return = ConnectReturn.ConnectOK, Service = null };
                }

                // This check sits after the organisation-list return, so a blank organisation name
                // is only rejected when a live connection is actually wanted.
                if (serviceHost.Server.Organization != null && serviceHost.Server.Organization.organizationName.Length == 0)
                    throw new Exception("No CRM Organization name specified in connection request.");

                if (selectedOrganisation == null)
                    throw new Exception("Specified CRM Organization was not found or invalid.");


                // Connecting to the Organization service.
                var serviceConfig = ServiceConfigurationFactory.CreateManagement<IOrganizationService>(new Uri(selectedOrganisation.CrmServiceUrl));

                credentials = GetCredentials(serviceConfig, serviceHost.ConnectionType, crmUser);
                organizationProxy = GetProxy<IOrganizationService, OrganizationServiceProxy>(serviceConfig, credentials);

                // A five minute timeout applies to every request made through the returned proxy,
                // including the WhoAmI and version calls below.
                organizationProxy.Timeout = TimeSpan.FromMinutes(5);
                discoveryProxy.Dispose();

                // Execute WhoAmI request, nothing to do at this stage.
                var whoAmIResponse = (Microsoft.Crm.Sdk.Messages.WhoAmIResponse)organizationProxy.Execute(new Microsoft.Crm.Sdk.Messages.WhoAmIRequest());

                // Get the version of CRM
                var versionResponse = (Microsoft.Crm.Sdk.Messages.RetrieveVersionResponse)
                    organizationProxy.Execute(new Microsoft.Crm.Sdk.Messages.RetrieveVersionRequest());

                // Parsing the server's version text here throws on an unparseable string, and that
                // exception falls through to the shared exception translation below.
                serviceHost.CRMVersion = new Version(versionResponse.Version);

                // TestOnly still makes a full round trip (WhoAmI and version) to prove the
                // credentials work, but hands back no service, so it closes the proxy.
                if ((mode == ConnectMode.RetrieveOrganizationList) || (mode == ConnectMode.TestOnly))
                {
                    organizationProxy.Dispose();
                    return new ServiceConnectRequest { Return = ConnectReturn.ConnectOK, Service = null };
                }
                else
                {
                    return new ServiceConnectRequest { Return = ConnectReturn.ConnectOK, Service = organizationProxy };
                }
            }
            catch (Exception Exc)
            {
                // Every failure, including the organisation-name checks above, closes the proxies
                // opened so far and passes through the username/password exception translator
                // before reaching the caller.
                discoveryProxy?.Dispose();
                organizationProxy?.Dispose();
                throw ApplicationExceptionHandlers.TranslateUsernamePasswordException(Exc);
            }
        }

        /// <summary>
        /// Adds a collection of OrganizationDetail objects to the service host
        /// </summary>
        /// <param name="organizationCollection"></param>
        private static CRMOrganization AddOrganizationsToServiceHost(CRMServer CrmServer, OrganizationDetailCollection organizationCollection)
        {
            if (organizationCollection == null)
                return null;

            CRMOrganization selected = null;
            // The list is rebuilt from scratch on each discovery, so organisations no longer
            // returned by the server disappear.
            CrmServer.OrganizationList.Clear();

            foreach (OrganizationDetail organization in organizationCollection)
            {
                var discovered = new CRMOrganization(organization);
                CrmServer.OrganizationList.Add(discovered);

                if (CrmServer.Organization != null)
                {
                    // A match on either the unique name or the friendly name selects the
                    // organisation; if several match, the last one wins.
                    if (organization.UniqueName.Equals(CrmServer.Organization.organizationName, StringComparison.CurrentCultureIgnoreCase) ||
                        organization.FriendlyName.Equals(CrmServer.Organization.FriendlyName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        selected = discovered;
                        // Replaces the configured organisation with the discovered one so later
                        // calls use its service and web URLs.
                        CrmServer.organization = discovered;
                    }
                }
            }
            return selected;
        }

        /// <summary>
        /// Takes a specified ServiceType and CRMServer and compiles a discovery url that may be called to fetch a valid discovery service.
        /// </summary>
        internal static string CompileDiscoveryUrl(CRMServiceConnectionType ServiceType, CRMServer crmServer)
        {
            // An empty string from here makes the caller's Uri constructor throw unless the URL
            // override replaces it first.
            if (crmServer.serverAddress == null)
                return string.Empty;

            string url = string.Empty;
            UriBuilder urlBuilder = null;

            try
            {
                switch (ServiceType)
                {
                    case CRMServiceConnectionType.AD:
                    case CRMServiceConnectionType.Federated:

                        urlBuilder = new UriBuilder(crmServer.ServerAddress)
                        {
                            Path = _Constants.DiscoveryUrlSuffix
                        };

                        urlBuilder.Scheme = (crmServer.SecuredConnection ? "https" : "http");
                        // The configured port always overrides any port implied by the server
                        // address or the scheme.
                        urlBuilder.Port = crmServer.PortNumber;

                        break;

                    case CRMServiceConnectionType.Passport:

                        // Online connections ignore the configured server address and always use
                        // the global discovery host.
                        return "https://" + _Constants.CRMOffice365DiscoveryURL_GLOBAL;
                }

                // If the urlBuilder has been set, assign the string result to the url.
                if (urlBuilder != null)
                    url = urlBuilder.Uri.ToString();
            }
            catch (Exception)
            {
            }
            return url;
        }

        /// <summary>
        /// Depending on the Service configuration an appropriate Service Proxy is fetched.
        /// </summary>
        /// <typeparam name="TService"></typeparam>
        /// <typeparam name="TProxy"></typeparam>
        /// <param name="serviceManagement"></param>
        /// <param name="authCredentials"></param>
        /// <returns></returns>
        private static TProxy GetProxy<TService, TProxy>(IServiceManagement<TService> serviceManagement, AuthenticationCredentials authCredentials)
            where TService : class
            where TProxy : ServiceProxy<TService>
        {
            var proxy = typeof(TProxy);

            // Claims-based (federated or online) endpoints need a security token obtained up
            // front; Active Directory endpoints take raw Windows client credentials instead.
            if (serviceManagement.AuthenticationType != AuthenticationProviderType.ActiveDirectory)
            {
                var token = serviceManagement.Authenticate(authCredentials);
                // The proxy constructor is found by reflection, so TProxy must expose a
                // constructor with exactly these parameter types or null is returned.
                return (TProxy)proxy.GetConstructor(new[] { typeof(IServiceManagement<TService>), typeof(SecurityTokenResponse) })?.Invoke(new object[] { serviceManagement, token.SecurityTokenResponse });
            }

            return (TProxy)proxy.GetConstructor(new[] { typeof(IServiceManagement<TService>), typeof(ClientCredentials) })?.Invoke(new object[] { serviceManagement, authCredentials.ClientCredentials });
        }

        /// <summary>
        /// Fetches a valid authentication credential for use in a CRM connection.
        /// </summary>
        /// <typeparam name="TService"></typeparam>
        /// <param name="service"></param>
        /// <param name="connectionType"></param>
        /// <param name="userDetails"></param>
        /// <returns></returns>
        private static AuthenticationCredentials GetCredentials<TService>(IServiceManagement<TService> service, CRMServiceConnectionType connectionType, CRMUser userDetails)
        {
            var authCredentials = new AuthenticationCredentials();

            switch (connectionType)
            {
                case CRMServiceConnectionType.AD:

                    // Without explicit user details the current process's Windows identity is
                    // used.
                    authCredentials.ClientCredentials.Windows.ClientCredential = (((userDetails.Authentication == CRMUserAuthentication.Specific) ? new
                                    NetworkCredential(userDetails.Username, userDetails.password, userDetails.Domain) : CredentialCache.DefaultNetworkCredentials));

                    break;

                case CRMServiceConnectionType.Passport:
                case CRMServiceConnectionType.Federated:

                    authCredentials.ClientCredentials.UserName.UserName = userDetails.Username;
                    authCredentials.ClientCredentials.UserName.Password = userDetails.password;

                    break;

                default:

                    authCredentials.ClientCredentials.UserName.UserName = userDetails.Username;
                    authCredentials.ClientCredentials.UserName.Password = userDetails.password;

                    break;
            }

            return authCredentials;
        }

        /// <summary>
        /// Fetches the Discovery Service from a specified CRM server.
        /// </summary>
        /// <param name="service"></param>
        private static OrganizationDetailCollection DiscoverOrganizations(IDiscoveryService service)
        {
            if (service == null)
            {
                throw new ArgumentNullException("service");
            }

            RetrieveOrganizationsResponse orgResponse = (RetrieveOrganizationsResponse)service.Execute(new RetrieveOrganizationsRequest());
            return orgResponse.Details;
        }

        /// <summary>
        /// Connects to an OAuth enabled CRM Service
        /// </summary>
        private static IOrganizationService ConnectToServiceWithOAuth(CRMServiceHost serviceHost, CRMUser crmUser, string clientId, Uri discoveryUri, Uri redirectionUri, string tokenCacheLocation, ConnectMode mode, string authority = "")
        {
            var creds = new ClientCredentials { UserName = { UserName = crmUser.Username, Password = crmUser.password } };

            // Online connections with no authority given default to the common multi-tenant
            // sign-in endpoint.
            if (serviceHost.ConnectionType == CRMServiceConnectionType.Passport && string.IsNullOrWhiteSpace(authority))
                authority = "https://login.microsoftonline.com/common";

            // If an organisation is selected, connect directly to it,
            // and specify the selected organisation in the user credentials
            // to use the suitable organization for access.
            if ((serviceHost.Server.organization != null) && (mode == ConnectMode.AutoConnect))
            {
                // The username and password may not have been specified in the CrmServiceHost object,
                // therefore the CrmServiceClient object must be allowed to prompt the user.
                return PerformOAuthAuthentication(serviceHost, crmUser, clientId, redirectionUri, tokenCacheLocation, authority);
            }
            else
            {
                // If username and password haven't been provided, cannot show a prompt
                // since interaction is not available to the user. Therefore it is necessary
                // to just retrieve the list of organizations and display them at a later stage
                // to a client.
                var organizations = PerformOAuthOrganizationDiscovery(clientId, tokenCacheLocation, discoveryUri, creds, null, redirectionUri, authority, serviceHost.ConnectionType != CRMServiceConnectionType.Passport, PromptBehavior.Always);
                // The return value is ignored; the call is made only to refresh the server's
                // organisation list.
                AddOrganizationsToServiceHost(serviceHost.Server, organizations);

                if (mode == ConnectMode.RetrieveOrganizationList)
                {
                    return null;
                }

                // The username and password may not have been specified in the CrmServiceHost object,
                // therefore the CrmServiceClient object must be allowed to prompt the user.
                return PerformOAuthAuthentication(serviceHost, crmUser, clientId, redirectionUri, tokenCacheLocation, authority);
            }
        }

        /// <summary>
        /// Whenever trying to connect to a registered organisation on a service host, connect using OAuth.
        /// </summary>
        private static IOrganizationService PerformOAuthAuthentication(CRMServiceHost serviceHost, CRMUser crmUser, string clientId, Uri redirectionUri, string tokenCacheLocation, string authority, PromptBehavior promptBehavior = PromptBehavior.Auto)
        {
            CRMOrganization organisation = serviceHost.Server.organization;

            // Stays true when either the username or the password is missing, which allows an
            // interactive retry below.
            bool lockedConnection = true;

            // Specify the password in the credentials.
            if ((!string.IsNullOrWhiteSpace(crmUser.Username)) && (!string.IsNullOrWhiteSpace(crmUser.password)))
            {
                lockedConnection = false;
                // Full credentials are supplied, so the client must never prompt the user.
                promptBehavior = PromptBehavior.Never;
            }

            // The builder quotes a value that holds a ';', '=', quote or edge space, so the user name
            // and password reach the client as typed and cannot add or replace other keys.
            var crmClientAuth = new DbConnectionStringBuilder { { "AuthType", "OAuth" }, { "ClientId", clientId }, { "Username", crmUser.Username }, { "Password", crmUser.password },
                { "Url", organisation.webApplicationUrl }, { "RedirectUri", redirectionUri?.ToString() }, { "TokenCacheStorePath", tokenCacheLocation },
                { "LoginPrompt", promptBehavior }, { "RequireNewInstance", UseUniqueInstance } };


            var crmServiceClient = new CrmServiceClient(crmClientAuth.ConnectionString);

            // With full credentials, a failure on the first attempt is raised straight away, as a
            // retry without the password and without a prompt could not do better.
            if (!lockedConnection && !crmServiceClient.IsReady)
                throw crmServiceClient.LastCrmException;

            if (!crmServiceClient.IsReady)
            {
                // Retry method just with user name provided. Requires further authentication from user.
                if (string.IsNullOrWhiteSpace(crmUser.Username))
                    promptBehavior = PromptBehavior.Always;

                // The retry leaves the password out so the client can gather it interactively.
                crmClientAuth.Remove("Password");
                crmClientAuth["LoginPrompt"] = promptBehavior;

                crmServiceClient = new CrmServiceClient(crmClientAuth.ConnectionString);

                if (!crmServiceClient.IsReady)
                    throw crmServiceClient.LastCrmException;
            }

            // Prefers the web API client and falls back to the older organisation service proxy.
            var service = crmServiceClient.OrganizationWebProxyClient ?? (IOrganizationService)crmServiceClient.OrganizationServiceProxy;
            serviceHost.CRMVersion = crmServiceClient.ConnectedOrgVersion;

            return service;
        }

        /// <summary>
        /// Uses the OAuth method to fetch a list of all the organizations registered with user credentials
        /// </summary>
        /// <returns></returns>
        private static OrganizationDetailCollection PerformOAuthOrganizationDiscovery(string clientId, string tokenCacheLocation,
            Uri discoveryUri, ClientCredentials clientCredential, UserIdentifier identifier, Uri redirectionUri, string authority, bool onPremises = false,
            PromptBehavior promptBehavior = PromptBehavior.Always)
        {
            if (identifier == null)
            {
                identifier = UserIdentifier.AnyUser;
            }

            if (redirectionUri == null)
            {
                redirectionUri = new Uri("http://localhost");
            }

            // Online discovery always uses the global discovery URL, whatever URI was passed in.
            if (!onPremises)
                discoveryUri = new Uri(_Constants.GlobalDiscoveryUrl);

            return Microsoft.Xrm.Tooling.Connector.CrmServiceClient.DiscoverGlobalOrganizations(discoveryUri, clientCredential, identifier, clientId, redirectionUri, tokenCacheLocation, onPremises, authority, promptBehavior);
        }
    }
}
