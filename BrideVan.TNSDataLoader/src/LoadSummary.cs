namespace BrideVan.TNSDataLoader
{
    /// <summary>
    /// Running totals of one entity's load: the records read and the TNS numbers queued.
    /// </summary>
    internal class LoadSummary
    {
        internal int EntityCount;
        internal int TNSNumberCount;
    }

    /// <summary>
    /// CRM values the loader compares against.
    /// </summary>
    internal static class Utility
    {
        /// <summary>
        /// statecode of a bulk delete job (an asynchronous operation).
        /// </summary>
        internal enum BulkDeleteJobState
        {
            /// <summary>Completed</summary>
            Completed = 3
        }

        /// <summary>
        /// statuscode of a bulk delete job (an asynchronous operation).
        /// </summary>
        internal enum BulkDeleteStatusCode
        {
            /// <summary>In Progress</summary>
            InProgress = 20,
            /// <summary>Succeeded</summary>
            Succeeded = 30
        }
    }
}
