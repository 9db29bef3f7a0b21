using System.Xml.Linq;
using BrideVan.Components.Dynamics;
using BrideVan.SolutionCenter.Client.Solutions;
using BrideVan.SolutionCenter.Client.WebServices;

namespace BrideVan.SolutionManager
{
    /// <summary>
    /// Program-wide state shared by the sections. The main window fills it at start and on every
    /// connect and disconnect.
    /// </summary>
    internal static class Unity
    {
        /// <summary>
        /// The connected CRM service, or null while disconnected.
        /// </summary>
        internal static CRMServiceHost ActiveConnection;

        /// <summary>
        /// Whether the Solution Center could be reached at start.
        /// </summary>
        internal static WebAccessState WebAccessState;

        /// <summary>
        /// The Solution Center catalogue; it keeps each solution it has read.
        /// </summary>
        internal static SolutionsFactory SolutionsFactory = new SolutionsFactory();

        /// <summary>
        /// The WebResources element of the Solution Manager's manifest: the help link of each page.
        /// </summary>
        internal static XDocument WebResources = new XDocument();
    }
}
