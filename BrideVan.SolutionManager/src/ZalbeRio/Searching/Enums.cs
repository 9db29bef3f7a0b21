namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    /// <summary>
    /// Specifies the cleanse type
    /// </summary>
    internal enum CleanseType
    {
        /// <summary>Unknown</summary>
        Unknown,
        /// <summary>NumbersOnly</summary>
        NumbersOnly,
        /// <summary>AlphaNumericsOnly</summary>
        AlphaNumericsOnly,
        /// <summary>UpperCaseLettersOnly</summary>
        UpperCaseLettersOnly
    }

    /// <summary>
    /// Represents the XML schema version
    /// </summary>
    internal enum VersionPart
    {
        /// <summary>Unknown</summary>
        Unknown,
        /// <summary>Major</summary>
        Major,
        /// <summary>Minor</summary>
        Minor
    }

    /// <summary>
    /// Represents the entity edit type
    /// </summary>
    internal enum EntityEditType
    {
        /// <summary>EntityLink</summary>
        EntityLink,
        /// <summary>Entity</summary>
        Entity
    }

    /// <summary>
    /// Represents the movement
    /// </summary>
    internal enum Direction
    {
        /// <summary>Unknown</summary>
        Unknown,
        /// <summary>Up</summary>
        Up,
        /// <summary>Down</summary>
        Down
    }

    /// <summary>
    /// Relative or absolute path for icons
    /// </summary>
    public enum IconPathType
    {
        /// <summary>Relative</summary>
        relative,
        /// <summary>Absolute</summary>
        absolute
    }

    /// <summary>
    /// Specifies whether field in host entity is pushed
    /// </summary>
    public enum PushHostFieldType
    {
        /// <summary>Never</summary>
        Never,
        /// <summary>Always</summary>
        Always
    }

    /// <summary>
    /// Specifies whether field in host entity is pulled
    /// </summary>
    public enum PullHostFieldType
    {
        /// <summary>Never</summary>
        Never,
        /// <summary>Always</summary>
        Always
    }

    /// <summary>
    /// Specifies the action group type
    /// </summary>
    public enum ActionGroupType
    {
        /// <summary>Base</summary>
        Base,
        /// <summary>Custom</summary>
        Custom
    }

    /// <summary>
    /// Specifies the search operator role
    /// </summary>
    public enum SearchOperatorRole
    {
        /// <summary>GeneralSearch</summary>
        GeneralSearch,
        /// <summary>Lookup</summary>
        Lookup,
        /// <summary>DuplicatePrevention</summary>
        DuplicatePrevention,
        /// <summary>DuplicateDetection</summary>
        DuplicateDetection
    }

    /// <summary>
    /// Specifies the profiles identifier
    /// </summary>
    public enum ProfilesIdentifier
    {
        /// <summary>Unknown</summary>
        Unknown,
        /// <summary>EMEA</summary>
        EMEA,
        /// <summary>NorthAmerica</summary>
        NorthAmerica
    }

    /// <summary>
    /// Specifies the select action response
    /// </summary>
    public enum SelectActionResponse
    {
        /// <summary>NavigateToLookup</summary>
        NavigateToLookup,
        /// <summary>ShowAlert</summary>
        ShowAlert
    }

    /// <summary>
    /// Specifies the Matching rules grid button functions
    /// </summary>
    internal enum SelectionButtonFunction
    {
        /// <summary>Unknown</summary>
        Unknown,
        /// <summary>Select</summary>
        Select,
        /// <summary>Deselect</summary>
        Deselect
    }

    /// <summary>
    /// Specifies whether a search field map is required
    /// </summary>
    public enum SearchFieldMapRequiredType
    {
        /// <summary>NotRequired</summary>
        NotRequired,
        /// <summary>Mandatory</summary>
        Mandatory,
        /// <summary>MinimumRequired</summary>
        MinimumRequired
    }

    /// <summary>
    /// Specifies the UCI form content mode
    /// </summary>
    public enum UCIFormContentMode
    {
        /// <summary>Disabled</summary>
        Disabled = 0,
        /// <summary>DuplicatePrevention</summary>
        DuplicatePrevention = 1,
        /// <summary>DuplicateDetection</summary>
        DuplicateDetection = 2,
        /// <summary>LookupSupport</summary>
        LookupSupport = 3,
    }

    /// <summary>
    /// Specifies the UCI help display type
    /// </summary>
    public enum UCIHelpDisplayType
    {
        /// <summary>None</summary>
        None,
        /// <summary>Information</summary>
        Information,
        /// <summary>Warning</summary>
        Warning
    }

    /// <summary>
    /// Specifies the lookup navigation type
    /// </summary>
    public enum LookupNavigationType
    {
        /// <summary>Unknown</summary>
        Unknown,
        /// <summary>NewWindow</summary>
        NewWindow,
        /// <summary>SameWindow</summary>
        SameWindow
    }

    /// <summary>
    /// Specifies the type of action
    /// </summary>
    public enum ActionType
    {
        /// <summary>Unknown</summary>
        Unknown,
        /// <summary>Add</summary>
        Add,
        /// <summary>Edit</summary>
        Edit
    }

    /// <summary>
    /// Specifies where to position the icon
    /// </summary>
    public enum ActionLayout
    {
        /// <summary>Static</summary>
        Static,
        /// <summary>MoreMenu</summary>
        MoreMenu
    }

    /// <summary>
    /// OperatorEntityActionType actions
    /// </summary>
    public enum OperatorEntityActionType
    {
        /// <summary>Custom</summary>
        Custom = 0,
        /// <summary>GoTo</summary>
        GoTo = 1,
        /// <summary>Review</summary>
        Review = 2,
        /// <summary>Select</summary>
        Select = 3
    }

    /// <summary>
    /// Represents the import action
    /// </summary>
    public enum ImportAction
    {
        /// <summary>Unknown</summary>
        Unknown = 0,
        /// <summary>New</summary>
        New = 1,
        /// <summary>Replace</summary>
        Replace = 2,
        /// <summary>ReplaceWithUpdates</summary>
        ReplaceWithUpdates = 3
    }

    /// <summary>
    /// MatchDictionaryFieldRequiredType actions
    /// </summary>
    public enum MatchDictionaryFieldRequiredType
    {
        /// <summary>NotRequired</summary>
        NotRequired = 0,
        /// <summary>MinimumRequired</summary>
        MinimumRequired = 1,
        /// <summary>Mandatory</summary>
        Mandatory = 2
    }

    /// <summary>
    /// Specifies the matching rule type
    /// </summary>
    public enum FieldMatchOperationType
    {
        /// <summary>ServerDefault</summary>
        ServerDefault = 0,
        /// <summary>Custom</summary>
        Custom = 1
    }
}
