/*
 * Holds one Dynamics CRM host: its address, port, security flag, version, data-center region,
 * discovery URL and the organization to connect to, and stores these through IQGateSerializable.
 * The shorter internal constructors chain into the eight-argument one, which sets the host fields
 * by connection type, wraps the organization name in an adhoc CRMOrganization and then either
 * keeps an explicit service URL or asks CrmServiceManager.CompileDiscoveryUrl to build one from
 * this object. OrganizationList is filled elsewhere, is cleared by CRMServiceHost.Disconnect and
 * is not part of the serialized form.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Configuration;
using BrideVan.Components.Serialization;
using System.Xml;

namespace BrideVan.Components.Dynamics
{
    /// <summary>
    /// Dynamics CRM Service Host
    /// </summary>
    public class CRMServer : IQGateSerializable
    {

        internal string serverAddress;
        internal bool securedConnection;
        /// <summary>
        /// Stays in force when the constructor's connection type matches none of its cases; the AD,
        /// Federated and Passport branches overwrite it.
        /// </summary>
        internal int portNumber = _Constants.CRMServerDefaultPortAD;
        internal string url;
        /// <summary>
        /// Every internal constructor sets this to an adhoc CRMOrganization; RestoreObject may
        /// replace it with the stored child.
        /// </summary>
        internal CRMOrganization organization;
        internal string adhocOrganizationName;

        internal CRMVersion version = CRMVersion.CRM2015;
        internal ServiceRegion region;

        /// <summary>
        /// True only when a non-empty service URL was passed to the constructor or restored as
        /// true; url then holds that string instead of a compiled discovery URL.
        /// </summary>
        internal bool urlOverride = false;

        /// <summary>
        /// Collection of Organization names for this Dynamics CRM Host
        /// </summary>
        public List<CRMOrganization> OrganizationList { get; } = new List<CRMOrganization>();

        public CRMServer()
        {
            
        }

        /// <summary>
        /// The shorter overloads fill in a secured connection, CRM2015, NorthAmerica and an empty
        /// URL, and the empty URL makes the constructor compile a discovery URL.
        /// </summary>
        internal CRMServer(CRMServiceConnectionType ServiceType, string Address, int PortNumber, string OrganizationName)
            : this(ServiceType, Address, PortNumber, OrganizationName, true, CRMVersion.CRM2015, ServiceRegion.NorthAmerica, "")
        {
        }

        internal CRMServer(CRMServiceConnectionType ServiceType, string Address, int PortNumber, string OrganizationName, bool SecuredConnection)
            : this(ServiceType, Address, PortNumber, OrganizationName, SecuredConnection, CRMVersion.CRM2015, ServiceRegion.NorthAmerica, "")
        {
        }

        internal CRMServer(CRMServiceConnectionType ServiceType, string Address, int PortNumber, string OrganizationName, bool SecuredConnection, CRMVersion Version)
            : this(ServiceType, Address, PortNumber, OrganizationName, SecuredConnection, Version, ServiceRegion.NorthAmerica, "")
        {
        }

        internal CRMServer(CRMServiceConnectionType ServiceType, string Address, int PortNumber, string OrganizationName, bool SecuredConnection, CRMVersion Version, ServiceRegion Region, string serviceUrl)
        {
            // AD and Federated take address, port and security as given. Passport ignores all
            // three: port 80 and a secured connection are forced and the address comes from the
            // region, so EMEA selects CRMOffice365DiscoveryURL_EMEA and any unlisted region falls
            // back to the North America address. A type with no case keeps the field initializers
            // for version, port and security, and leaves the address null.
            switch (ServiceType)
            {
                case CRMServiceConnectionType.AD:
                    this.version = Version;
                    this.serverAddress = Address;
                    this.portNumber = PortNumber;
                    this.securedConnection = SecuredConnection;
                    this.region = Region;
                    break;
                case CRMServiceConnectionType.Federated:
                    this.version = Version;
                    this.serverAddress = Address;
                    this.portNumber = PortNumber;
                    this.securedConnection = SecuredConnection;
                    this.region = Region;
                    break;
                case CRMServiceConnectionType.Passport:
                    this.version = Version;
                    this.portNumber = 80;
                    this.securedConnection = true;
                    this.region = Region;
                    switch (this.region)
                    {
                        case ServiceRegion.NorthAmerica:
                            serverAddress = _Constants.CRMOffice365DiscoveryURL_NA;
                            break;
                        case ServiceRegion.EMEA:
                            serverAddress = _Constants.CRMOffice365DiscoveryURL_EMEA;
                            break;
                        case ServiceRegion.APAC:
                            serverAddress = _Constants.CRMOffice365DiscoveryURL_APAC;
                            break;
                        default:
                            serverAddress = _Constants.CRMOffice365DiscoveryURL_NA;
                            break;
                    }
                    break;
            }

            // A null name becomes an empty string so the adhoc organization gets a non-null unique
            // and friendly name.
            this.adhocOrganizationName = OrganizationName == null ? "" : OrganizationName;
            this.organization = new CRMOrganization(this.adhocOrganizationName);

            // CompileDiscoveryUrl is handed this object only after the fields above are set; a
            // non-empty serviceUrl skips that call, is kept as given and sets urlOverride.
            if (!string.IsNullOrEmpty(serviceUrl))
            {
                url = serviceUrl;
                urlOverride = true;
            }
            else
            {
                url = CrmServiceManager.CompileDiscoveryUrl(ServiceType, this);
            }
        }

        /// <summary>
        /// Service Host address
        /// </summary>
        public string ServerAddress
        {
            get
            {
                return serverAddress;
            }
        }

        /// <summary>
        /// Is connection to server secured
        /// </summary>
        public bool SecuredConnection
        {
            get
            {
                return securedConnection;
            }
        }

        /// <summary>
        /// Server Network Port Number
        /// </summary>
        public int PortNumber
        {
            get
            {
                return portNumber;
            }
        }

        /// <summary>
        /// Dynamics CRM Organization for this object
        /// </summary>
        public CRMOrganization Organization
        {
            get
            {
                return this.organization;
            }
        }

        /// <summary>
        /// Discovery Service Url
        /// </summary>
        public string Url
        {
            get
            {
                return this.url;
            }
        }

        /// <summary>
        /// CRM Version
        /// </summary>
        public CRMVersion Version
        {
            get
            {
                return this.version;
            }
        }

        /// <summary>
        /// Data Center Region
        /// </summary>
        public ServiceRegion Region
        {
            get
            {
                return this.region;
            }
        }

        /// <summary>
        /// URL has been overwritten
        /// </summary>
        public bool UrlOverride
        {
            get
            {
                return urlOverride;
            }
        }

        /// <summary>
        /// Is this connection OAuth
        /// </summary>
        public bool OAuth { get; internal set; }

        public void RestoreObject(ref Serializer Serializer, ref XmlDocument xmlObjectDefinition)
        {
            // Missing members fall back to the defaults passed here; the port default is 80 rather
            // than the field initializer, and a missing organization becomes a blank
            // CRMOrganization that is not adhoc. adhocOrganizationName and OrganizationList are
            // not restored.
            version = Serializer.GetMember<CRMVersion>("ServerVersion", CRMVersion.CRM2015);
            serverAddress = Serializer.GetMember<string>("ServerAddress", "");
            securedConnection = Serializer.GetMember<bool>("SecuredConnection", false);
            portNumber = Serializer.GetMember<int>("PortNumber", 80);
            url = Serializer.GetMember<string>("URL", "");
            region = Serializer.GetMember<ServiceRegion>("Region", ServiceRegion.NorthAmerica);
            organization = Serializer.GetMember<CRMOrganization>("Organization", new CRMOrganization());
            urlOverride = Serializer.GetMember<bool>("URLOverride", false);
            OAuth = Serializer.GetMember<bool>("OAuth", false);
        }

        public void SerializeObject(ref Serializer Serializer)
        {
            // Writes through the public properties with the organization as a child member;
            // OrganizationList and adhocOrganizationName are not written.
            Serializer.PutMember("ServerVersion", this.Version);
            Serializer.PutMember("ServerAddress", ServerAddress);
            Serializer.PutMember("SecuredConnection", SecuredConnection);
            Serializer.PutMember("PortNumber", this.PortNumber);
            Serializer.PutMember("URL", this.Url);
            Serializer.PutMember("Region", this.Region);
            Serializer.PutMember("Organization", this.Organization, MemberType.Child);
            Serializer.PutMember("URLOverride", this.UrlOverride);
            Serializer.PutMember("OAuth", this.OAuth);
        }
    }
}
