namespace BrideVan.TNSDataLoader
{
    /// <summary>
    /// Whether an entity's configuration takes part in TNS. The member names are the values of the
    /// configuration XML's State element.
    /// </summary>
    public enum ConfigState
    {
        /// <summary>Enabled</summary>
        Enabled = 0,
        /// <summary>Disabled</summary>
        Disabled = 1
    }

    /// <summary>
    /// Progress of one entity in a sync. The member names are the image keys of the sync
    /// control's image list.
    /// </summary>
    public enum ProgressState
    {
        /// <summary>Ready</summary>
        Ready,
        /// <summary>Processing</summary>
        Processing,
        /// <summary>Completed</summary>
        Completed,
        /// <summary>Error</summary>
        Error
    }

    /// <summary>
    /// Outcome of a data load.
    /// </summary>
    internal enum ProcessReturn
    {
        /// <summary>CompletedOK</summary>
        CompletedOK,
        /// <summary>Cancelled</summary>
        Cancelled,
        /// <summary>ErrorFailure</summary>
        ErrorFailure
    }

    /// <summary>
    /// What the edit window edits: an entity's state and sync date, or one field's flags.
    /// </summary>
    internal enum EditMode
    {
        /// <summary>Entity</summary>
        Entity,
        /// <summary>Field</summary>
        Field
    }

    /// <summary>
    /// The SDK messages the TNS plugin steps are registered for. The member names are the
    /// sdkmessage names.
    /// </summary>
    internal enum SdkMessageName
    {
        /// <summary>Create</summary>
        Create,
        /// <summary>Update</summary>
        Update,
        /// <summary>Delete</summary>
        Delete
    }
}
