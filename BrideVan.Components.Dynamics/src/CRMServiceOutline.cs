/*
 * Holds a read-only snapshot of one CRM service connection: its ID, display name, server,
 * organisation, connection type and OAuth flag. The internal constructor sets these once, and the
 * connection shows by name when listed.
 */
using System;

namespace BrideVan.Components.Dynamics
{
    public struct CRMServiceOutline
    {
        public readonly Guid ID;
        public readonly string Name;
        public readonly string ServerName;
        public readonly string Organisation;
        public readonly CRMServiceConnectionType ServiceType;
        public readonly bool OAuth;

        /// <summary>
        /// Arguments put the service type before the server name and organisation, unlike the field
        /// order, so positional calls must follow this order.
        /// </summary>
        internal CRMServiceOutline(Guid ID, string Name, CRMServiceConnectionType ServiceType, string ServerName, string Organisation, bool oAuth)
        {
            this.ID = ID;
            this.Name = Name;
            this.ServiceType = ServiceType;
            this.ServerName = ServerName;
            this.Organisation = Organisation;

            this.OAuth = oAuth;
        }

        public override string ToString() => Name;
    }
}
