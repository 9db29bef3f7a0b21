/*
 * Pairs a service region value with a display label so the pair can sit in a list.
 */
namespace BrideVan.Components.Dynamics
{
    internal class ServiceRegionItem
    {
        public ServiceRegion ServiceRegion { get; set; }
        public string DisplayName { get; set; }

        public ServiceRegionItem(ServiceRegion serviceRegion, string displayName)
        {
            ServiceRegion = serviceRegion;
            DisplayName = displayName;
        }

        /// <summary>
        /// A list shows the label rather than the region value.
        /// </summary>
        public override string ToString() => DisplayName;
    }
}
