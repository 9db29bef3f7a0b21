namespace BrideVan.Components.Serialization
{
    /// <summary>
    /// How a member is stored.
    /// </summary>
    public enum MemberType
    {
        /// <summary>A single value, stored as its text</summary>
        Normal,
        /// <summary>An IQGateSerializable object whose members are stored inside this member</summary>
        Child,
        /// <summary>An IQGateSerializable object whose members are stored inside this member</summary>
        Object,
        /// <summary>A single value of a serialized object, stored as its text</summary>
        SerializedMember,
        /// <summary>A list of IQGateSerializable objects, one Item element each</summary>
        NormalCollection,
        /// <summary>A list of values, one Value element each</summary>
        ValuesList
    }

    /// <summary>
    /// How the text of a stored value is protected.
    /// </summary>
    public enum MemberValueProtection
    {
        /// <summary>Plain text</summary>
        None,
        /// <summary>Base64 of the UTF-8 text: not readable at a glance, not secret</summary>
        Encoded,
        /// <summary>Encrypted for the current user (Data Protection API), stored as Base64</summary>
        Encrypted
    }

    /// <summary>
    /// Character encoding of the storage file.
    /// </summary>
    public enum XMLEncodings
    {
        /// <summary>UTF-8, without a byte order mark</summary>
        UTF8
    }
}
