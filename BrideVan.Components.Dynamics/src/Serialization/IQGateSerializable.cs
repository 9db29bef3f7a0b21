using System.Xml;

namespace BrideVan.Components.Serialization
{
    /// <summary>
    /// An object that stores and restores its own members through a <see cref="Serializer"/>.
    /// </summary>
    public interface IQGateSerializable
    {
        /// <summary>
        /// Reads the members back with the Serializer's GetMember methods; a member that is not
        /// stored gives the default passed to GetMember.
        /// </summary>
        /// <param name="Serializer">Serializer positioned on this object's stored members</param>
        /// <param name="xmlObjectDefinition">This object's stored definition (empty when none is stored)</param>
        void RestoreObject(ref Serializer Serializer, ref XmlDocument xmlObjectDefinition);

        /// <summary>
        /// Writes the members with the Serializer's PutMember methods.
        /// </summary>
        /// <param name="Serializer">Serializer positioned on this object's definition</param>
        void SerializeObject(ref Serializer Serializer);
    }
}
