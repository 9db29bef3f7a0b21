/*
 * Keeps assembly-wide shared state in static fields: the service hosts and the cached domains,
 * users and credentials, each starting as an empty list, plus one settings object.
 */
using System.Collections.Generic;

namespace BrideVan.Components.Dynamics
{
    internal static class Unity
    {
        /// <summary>
        /// All code in the assembly shares these same instances, so a change made anywhere is seen
        /// everywhere.
        /// </summary>
        internal static List<CRMServiceHost> ServiceHosts = new List<CRMServiceHost>();
        internal static List<string> CachedDomains = new List<string>();
        internal static List<CRMUser> CachedUsers = new List<CRMUser>();
        internal static List<CRMCredentials> CachedCredentials = new List<CRMCredentials>();

        internal static ApplicationSettings ApplicationSettings = new ApplicationSettings();

    }

}
