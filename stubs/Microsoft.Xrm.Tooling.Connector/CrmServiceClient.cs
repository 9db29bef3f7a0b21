// Stand-in: replaces the Xrm Tooling connector (CrmServiceClient) with the members the code calls; it connects to the
// in-memory CRM organisation of CrmStandIn. Sign-in (passwords, tokens) is not rebuilt.
using System;
using System.Data.Common;
using System.ServiceModel.Description;
using CrmStandIn;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Discovery;

namespace Microsoft.Xrm.Tooling.Connector
{
    /// <summary>
    /// A connection to the stand-in organisation: the one whose web application URL is the connection string's
    /// <c>Url</c>, acting as the user whose domain name is its <c>Username</c>.
    /// </summary>
    public class CrmServiceClient
    {
        /// <summary>Reads a connection string of the form <c>key = value; key = value</c> (keys ignore case; a value may be quoted), as the connector does.</summary>
        public CrmServiceClient(string connectionString)
        {
            try
            {
                var settings = new DbConnectionStringBuilder { ConnectionString = connectionString };
                string url = settings.TryGetValue("Url", out object value) ? (string)value : null;
                string userName = settings.TryGetValue("Username", out value) ? (string)value : null;

                StandInOrganization organization = StandInOrganization.Current;
                if (!string.Equals(organization.WebApplicationUrl.TrimEnd('/'), (url ?? string.Empty).TrimEnd('/'), StringComparison.OrdinalIgnoreCase))
                {
                    this.LastCrmException = new InvalidOperationException($"Unable to connect to CRM: no organisation answers at '{url}'.");
                    return;
                }
                Guid? userId = organization.FindUser(userName);
                if (userId == null)
                {
                    this.LastCrmException = new InvalidOperationException($"Unable to connect to CRM: '{userName}' is not a user of the organisation at '{url}'.");
                    return;
                }

                this.OrganizationWebProxyClient = organization.CreateService(userId.Value);
                this.ConnectedOrgVersion = new Version(organization.Version);
                this.IsReady = true;
            }
            catch (Exception ex)
            {
                this.LastCrmException = ex;
            }
        }

        /// <summary>True when the connection succeeded.</summary>
        public bool IsReady { get; private set; }

        /// <summary>Why the connection failed; null when it succeeded.</summary>
        public Exception LastCrmException { get; private set; }

        /// <summary>The organisation service of the connection.</summary>
        public IOrganizationService OrganizationWebProxyClient { get; private set; }

        /// <summary>The SOAP proxy of older connections; always null here.</summary>
        public OrganizationServiceProxy OrganizationServiceProxy => null;

        /// <summary>The version of the connected organisation.</summary>
        public Version ConnectedOrgVersion { get; private set; }

        /// <summary>The organisations the user can reach: the stand-in organisation, whatever the discovery URI.</summary>
        public static OrganizationDetailCollection DiscoverGlobalOrganizations(Uri discoveryServiceUri, ClientCredentials clientCredentials,
            UserIdentifier user, string clientId, Uri redirectUri, string tokenCachePath, bool isOnPrem, string authority,
            PromptBehavior promptBehavior)
        {
            StandInOrganization organization = StandInOrganization.Current;
            var detail = new OrganizationDetail
            {
                OrganizationId = organization.Id,
                UniqueName = organization.UniqueName,
                FriendlyName = organization.FriendlyName,
                UrlName = organization.UniqueName,
                OrganizationVersion = organization.Version,
                State = OrganizationState.Enabled,
            };
            detail.Endpoints.Add(EndpointType.WebApplication, organization.WebApplicationUrl);
            detail.Endpoints.Add(EndpointType.OrganizationService, organization.OrganizationServiceUrl);
            detail.Endpoints.Add(EndpointType.OrganizationDataService, organization.WebApplicationUrl.TrimEnd('/') + "/XRMServices/2011/OrganizationData.svc");
            return new OrganizationDetailCollection { detail };
        }
    }
}
