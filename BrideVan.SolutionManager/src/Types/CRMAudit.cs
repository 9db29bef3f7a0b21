namespace BrideVan.SolutionManager.Types
{
    /// <summary>
    /// Contains audit log data
    /// </summary>
    public class CRMAudit
    {
        /// <summary>
        /// Gets or sets the string that holds the GUID for the solution
        /// </summary>
        /// <value>Solution ID</value>
        public string SolutionID { get; set; }

        /// <summary>
        /// Gets or sets the action for the audit
        /// <note type="important">
        /// Any string considered acceptable, where the maximum length is 256 characters.
        /// </note>
        /// </summary>
        /// <value>Action</value>
        /// <example>
        /// Install Solution
        /// </example>
        public string Action { get; set; }

        /// <summary>
        /// Gets or sets  the audit date
        /// </summary>
        /// <value>Audit date</value>
        public System.DateTime AuditDate { get; set; }

        /// <summary>
        /// Gets or sets the user who executed the action audited
        /// </summary>
        /// <value>Audit user</value>
        public string AuditUser { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="AuditType"/> for the audit
        /// </summary>
        /// <value>Audit type</value>
        public AuditType Type { get; set; }

        /// <summary>
        /// Get or sets the data already available from the action audited
        /// </summary>
        /// <value>Audit data</value>
        /// <example>
        /// <code>
        /// 1/0/2017 12:11:25: Info: Installation of BrideVanSolutionCenter version 4.2.0.0
        /// </code>
        /// where <c>1/0/2017 12:11:25</c> is the date and time of the action audited,
        /// <c>Info</c> is the type of the action audited and
        /// <c>Installation of BrideVanSolutionCenter version 4.2.0.0</c> is the information available for the action.
        /// </example>
        public string Data { get; set; }

    }
}
