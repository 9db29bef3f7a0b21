/*
 * Enumerations for solution state, QSD dependency checks, resource kinds and release-note
 * sections.
 */
namespace BrideVan.SolutionCenter.Client.Solutions
{
    /// <summary>
    /// Valid is the only zero value, and WebFault is the only negative one, which sets it apart
    /// from GeneralFault.
    /// </summary>
    public enum SolutionState
    {
        Valid       =  0,
        GeneralFault = 1,
        WebFault    = -1
    }

    /// <summary>
    /// Unknown is explicitly zero, so Valid is 1 and Warnings is 2, and an unset field reads as
    /// Unknown.
    /// </summary>
    public enum QSDSolutionState
    {
        Unknown = 0,
        Valid,
        Warnings
    }

    public enum QSDComponentType
    {
        Solution,
        Component
    }

    public enum QSDDependencyRequirement
    {
        Mandatory,
        Optional
    }

    /// <summary>
    /// Unknown comes first and so is zero, the default of an unset field.
    /// </summary>
    public enum QSDDependencyState
    {
        Unknown,
        Unqualified,
        Optional,
        Valid,
        Missing,
        Incompatible
    }

    public enum SolutionResouceType
    {
        Document,
        Web,
        Other
    }

    public enum SolutionReleaseSectionCategory
    {
        General,
        Features,
        Updates,
        Fixes,
        KnownIssues,
        Comments
    }
}
