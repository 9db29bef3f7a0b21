namespace BrideVan.SolutionManager
{

    /// <summary>
    /// Specifies the solution package type; release or beta.
    /// </summary>
    public enum CRMPackageType
    {
        /// <summary>Release</summary>
        Release = 0,
        /// <summary>Beta</summary>
        Beta = 1
    }

    /// <summary>
    /// Specifies when a particular solution should be installed.
    /// </summary>
    public enum CRMSolutionInstall
    {
        /// <summary>Always</summary>
        Always = 0,
        /// <summary>Required</summary>
        Required = 1,
        /// <summary>Optional</summary>
        Optional = 2
    }

    /// <summary>
    /// Specifies the type of solution; base or related.
    /// </summary>
    public enum CRMSolutionType
    {
        /// <summary>Base</summary>
        Base = 0,
        /// <summary>Related</summary>
        Related = 1
    }

    /// <summary>
    /// Specifies the possibles states of a dependency publish duplicate detection rule.
    /// </summary>
    internal enum CRMDuplicateDetectionRuleStatus
    {
        /// <summary>Unpublish</summary>
        Unpublish = 0,
        /// <summary>Publishing</summary>
        Publishing = 1,
        /// <summary>Publish</summary>
        Publish = 2
    }

    /// <summary>
    /// Dynamics form format
    /// </summary>
    internal enum CRMFormPlumbingState
    {
        /// <summary>Unknown</summary>
        Unknown = -1,
        /// <summary>No content</summary>
        NoContent = 0,
        /// <summary>Partial content</summary>
        PartialContent = 1,
        /// <summary>Legacy content</summary>
        LegacyContent = 2,
        /// <summary>UCI (Unified Client Interface) content</summary>
        UCIContent = 4
    }

    /// <summary>
    /// SuppressionItemEntityIDType actions
    /// </summary>
    public enum SuppressionItemEntityIDType
    {
        /// <summary>Literal</summary>
        Literal = 0,
        /// <summary>CurrentEntityID</summary>
        CurrentEntityID = 1,
        /// <summary>RelatedCRMField</summary>
        RelatedCRMField = 2
    }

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

    /// <summary>
    /// Dynamics connectivity settings protocol
    /// </summary>
    public enum Protocol
    {
        /// <summary>HTTP</summary>
        Http,
        /// <summary>HTTPS</summary>
        Https,
        /// <summary>TCP</summary>
        TCP
    }

    /// <summary>
    /// Generic definition to understand app connectivity status
    /// </summary>
    internal enum AppConnectivity
    {
        /// <summary>
        /// Disconnected is 0, so an uninitialised AppConnectivity value reads as Disconnected.
        /// </summary>
        Disconnected,
        Connected,
    }

    /// <summary>
    /// Generic Audit event type
    /// </summary>
    public enum AuditType
    {
        /// <summary>
        /// Without explicit values these number 0, 1 and 2 in declared order, so inserting a member
        /// shifts the values after it.
        /// </summary>
        Information,
        Warning,
        Exception
    }

    /// <summary>
    /// Specifies the search profile type
    /// </summary>
    public enum SearchProfileType
    {
        /// <summary>Unknown</summary>
        Unknown = -1,
        /// <summary>GeneralSearch</summary>
        GeneralSearch = 0,
        /// <summary>InlineSearch</summary>
        InlineSearch
    }

    /// <summary>
    /// This enumerator will allow flexibility as to the type of result.
    /// Now, this is primarily to support four return states from solution
    /// installation/upgrade messages.
    /// </summary>
    public enum InstallResult
    {
        /// <summary>
        /// Without explicit values the members number from 0, so Success is 0 and the default value
        /// of an unset InstallResult. Reordering them changes any stored or compared number.
        /// </summary>
        Success,
        Failure,
        Error,
        Unknown
    }

    /// <summary>
    /// Solution package json version
    /// </summary>
    public enum JsonVersion
    {
        /// <summary>
        /// Unknown is 0 and so is the default for an unset JsonVersion; the later members follow in
        /// declared order.
        /// </summary>
        Unknown,
        Old,
        Current,
        New
    }

    /// <summary>
    /// Represents solution manager solution installation status
    /// </summary>
    internal enum SolutionManagerSolutionInstallationStatus
    {
        /// <summary>Not Installed</summary>
        NotInstalled,
        /// <summary>Installed</summary>
        Installed
    }
}
