/*
 * Describes one Dynamics CRM organization by id, unique and friendly names and its service
 * endpoint URLs, and stores itself through the IQGateSerializable members. An instance comes
 * either from a discovery OrganizationDetail, which fills the id, names and three endpoint URLs,
 * or from a bare name for an adhoc connection, which fills only the names and the adhoc flag.
 * ToOrganizationDetail turns an instance back into a detail holding only id, names and an Enabled
 * state. SerializeObject and RestoreObject must use the same member keys for a stored instance to
 * come back with its values.
 */
using Microsoft.Win32;
using Microsoft.Xrm.Sdk.Query;
using Microsoft.Xrm.Sdk.Discovery;
using System;
using OrganizationDetail = Microsoft.Xrm.Sdk.Discovery.OrganizationDetail;
using OrganizationDetailCollection = Microsoft.Xrm.Sdk.Discovery.OrganizationDetailCollection;
using OrganizationRequest = Microsoft.Xrm.Sdk.OrganizationRequest;
using OrganizationResponse = Microsoft.Xrm.Sdk.OrganizationResponse;
using RetrieveAllEntitiesRequest = Microsoft.Xrm.Sdk.Messages.RetrieveAllEntitiesRequest;
using RetrieveAllEntitiesResponse = Microsoft.Xrm.Sdk.Messages.RetrieveAllEntitiesResponse;
using BrideVan.Components.Serialization;
using System.Xml;

namespace BrideVan.Components.Dynamics
{
    /// <summary>
    /// Dynamics CRM Organization
    /// </summary>
    public class CRMOrganization : IQGateSerializable
    {
        internal Guid organizationID;
        internal string organizationName;
        internal string friendlyName;

        /// <summary>
        /// Filled only by RestoreObject; neither internal constructor sets it, so a discovered or
        /// adhoc organization keeps null here unless it is restored.
        /// </summary>
        internal string crmMetadataServiceUrl;

        internal string crmServiceUrl;
        internal string webApplicationUrl;
        /// <summary>
        /// Set true only by the name-only constructor; the discovery constructor and RestoreObject
        /// leave it false.
        /// </summary>
        internal bool adhocConnection = false;
        /// <summary>
        /// Filled only by the discovery constructor from the OrganizationDataService endpoint;
        /// SerializeObject does not write it, so a restored instance holds null here.
        /// </summary>
        internal string crmOdataServiceUrl;

        /// <summary>
        /// Organization Unique Identifier
        /// </summary>
        public Guid OrganizationID
        {
            get { return organizationID; }
        }

        /// <summary>
        /// Organization Unique Name
        /// </summary>
        public string OrganizationName
        {
            get { return organizationName; }
        }

        /// <summary>
        /// Organization Friendly Name - Default Friendly Name for this Organization
        /// </summary>
        public string FriendlyName
        {
            get { return friendlyName; }
        }

        /// <summary>
        /// Organization Metadata Service Url
        /// </summary>
        [Obsolete("The metadata service is now included within the Organization Service")]
        public string CrmMetadataServiceUrl
        {
            get { return crmMetadataServiceUrl; }
        }

        /// <summary>
        /// Organization Service Url
        /// </summary>
        public string CrmServiceUrl
        {
            get { return crmServiceUrl; }
        }

        /// <summary>
        /// Organization Web Application Url
        /// </summary>
        public string WebApplicationUrl
        {
            get { return webApplicationUrl; }
        }

        /// <summary>
        /// Is Organization connection adhoc
        /// </summary>
        public bool AdhocConnection
        {
            get
            {
                return adhocConnection;
            }
        }

        /// <summary>
        /// CRM Odata Service Url (WebApi)
        /// </summary>
        public string CrmOdataServiceUrl
        {
            get
            {
                return crmOdataServiceUrl;
            }
        }

        public CRMOrganization()
        {

        }

        /// <summary>
        /// Reads three URLs from the detail's Endpoints by endpoint type; no metadata URL is taken,
        /// so crmMetadataServiceUrl stays null.
        /// </summary>
        internal CRMOrganization(OrganizationDetail organization)
        {
            organizationID = organization.OrganizationId;
            organizationName = organization.UniqueName;
            friendlyName = organization.FriendlyName;
            crmServiceUrl = organization.Endpoints[EndpointType.OrganizationService];
            webApplicationUrl = organization.Endpoints[EndpointType.WebApplication];
            crmOdataServiceUrl = organization.Endpoints[EndpointType.OrganizationDataService];
        }

        /// <summary>
        /// For an adhoc connection only the name is known, so it serves as both unique and friendly
        /// name, while the id stays Guid.Empty and every URL stays null.
        /// </summary>
        internal CRMOrganization(string OrganizationName)
        {
            this.organizationName = OrganizationName;
            this.friendlyName = OrganizationName;
            this.adhocConnection = true;
        }

        /// <summary>
        /// Endpoint URLs are not copied, so the returned detail carries identity and an Enabled
        /// state only; an adhoc instance yields Guid.Empty as its id.
        /// </summary>
        internal OrganizationDetail ToOrganizationDetail()
        {
            return new OrganizationDetail()
            {
                OrganizationId = this.OrganizationID,
                UniqueName = organizationName,
                FriendlyName = friendlyName,
                State = OrganizationState.Enabled
            };
        }

        /// <summary>
        /// Return the friendly name as the string output
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return FriendlyName;
        }

        public void RestoreObject(ref Serializer Serializer, ref XmlDocument xmlObjectDefinition)
        {
            //Restore Members
            string StringGUID = Serializer.GetMember<string>("OrganizationID", "");
            // An absent member comes back as the empty default and leaves the id unchanged, which
            // is Guid.Empty on a new instance; a present value goes to the Guid constructor, which
            // throws FormatException on a malformed string.
            if (StringGUID.Length > 0)
                this.organizationID = new Guid(StringGUID);

            organizationName = Serializer.GetMember<string>("OrganizationName", "");
            friendlyName = Serializer.GetMember<string>("FriendlyName", "");
            crmMetadataServiceUrl = Serializer.GetMember<string>("CRMMetadataServiceUrl", "");
            crmServiceUrl = Serializer.GetMember<string>("CRMServiceUrl", "");
            webApplicationUrl = Serializer.GetMember<string>("WebApplicationUrl", "");
        }

        public void SerializeObject(ref Serializer Serializer)
        {
            // Id and unique name are stored encrypted and the remaining members only encoded.
            // Guid.ToString gives the hyphenated form that the Guid constructor in RestoreObject
            // parses back, and even Guid.Empty writes a non-empty string, so it is parsed rather
            // than skipped on restore.
            Serializer.PutMember("OrganizationID", organizationID.ToString(), MemberType.SerializedMember, MemberValueProtection.Encrypted);
            Serializer.PutMember("OrganizationName", organizationName, MemberType.SerializedMember, MemberValueProtection.Encrypted);

            //Store Members
            Serializer.PutMember("FriendlyName", friendlyName, MemberType.SerializedMember, MemberValueProtection.Encoded);
            Serializer.PutMember("CRMMetadataServiceUrl", crmMetadataServiceUrl, MemberType.SerializedMember, MemberValueProtection.Encoded);
            Serializer.PutMember("CRMServiceUrl", crmServiceUrl, MemberType.SerializedMember, MemberValueProtection.Encoded);
            Serializer.PutMember("WebApplicationUrl", webApplicationUrl, MemberType.SerializedMember, MemberValueProtection.Encoded);
        }

    }
}
