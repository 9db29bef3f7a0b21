/*
 * Holds the compile-time names, captions and service addresses shared across the component, plus
 * one path worked out when the type is first used. The discovery host names are bare regional and
 * global hosts, and only GlobalDiscoveryUrl wraps one of them in a full HTTPS URL.
 */
using System;
using System.IO;

namespace BrideVan.Components.Dynamics
{
    /// <summary>
    /// Fixed names, captions and addresses used across the component.
    /// </summary>
    internal static class _Constants
    {
        #region Captions
        internal const string ComponentName = "BrideVan Dynamics CRM Service Manager";
        internal const string IntegrationShortName = "CRM";
        internal const string IntegrationLongName = "Microsoft Dynamics CRM";
        internal const string IntegrationOnlineLongName = "Microsoft Dynamics 365";
        internal const string BuildNumber = "1";
        internal const string KBArticleURL = "https://support.bridevan.example/kb/dynamics-connections";
        #endregion Captions

        #region Discovery
        internal const int CRMServerDefaultPortAD = 443;
        /// <summary>
        /// Path only, starting with a slash, so it joins to a scheme-and-host string with no
        /// separator added.
        /// </summary>
        internal const string DiscoveryUrlSuffix = "/XRMServices/2011/Discovery.svc";
        internal const string CRMOffice365DiscoveryURL_NA = "disco.crm.dynamics.com";
        internal const string CRMOffice365DiscoveryURL_EMEA = "disco.crm4.dynamics.com";
        internal const string CRMOffice365DiscoveryURL_APAC = "disco.crm5.dynamics.com";
        internal const string CRMOffice365DiscoveryURL_GLOBAL = "globaldisco.crm.dynamics.com";
        internal const string GlobalDiscoveryUrl = "https://" + CRMOffice365DiscoveryURL_GLOBAL + "/";
        #endregion Discovery

        /// <summary>
        /// OAuth token cache, under the user's application data.
        /// </summary>
        internal static readonly string TokenCacheLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BrideVan Software", "Microsoft Dynamics", "TokenCache");
    }
}
