namespace BrideVan.SolutionManager.DynamicsManager
{
    /// <summary>
    /// Control information type
    /// </summary>
    public enum ControlInfoType
    {
        /// <summary>Information</summary>
        Information,
        /// <summary>Warning</summary>
        Warning,
        /// <summary>Error</summary>
        Error
    }
}
