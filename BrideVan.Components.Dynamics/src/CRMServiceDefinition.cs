/*
 * Describes one saved CRM connection, with a Guid identity, display name, connection type and
 * server settings, written to and read back from the serializer under fixed member names.
 */
using BrideVan.Components.Serialization;
using System;
using System.Xml;

namespace BrideVan.Components.Dynamics
{
    public class CRMServiceDefinition : IQGateSerializable
    {
        internal Guid id;
        internal string name;
        internal CRMServiceConnectionType serviceType = CRMServiceConnectionType.Passport;

        internal CRMServer crmServer = new CRMServer();

        /// <summary>
        /// Every new definition gets a fresh Guid; RestoreObject replaces it only when a non-empty
        /// ID was stored.
        /// </summary>
        public CRMServiceDefinition()
        {
            id = System.Guid.NewGuid();
        }

        public void RestoreObject(ref Serializer Serializer, ref XmlDocument xmlObjectDefinition)
        {
            var str = Serializer.GetMember<string>("ID", "");
            if (str.Length > 0)
            {
                id = new System.Guid(str);
            }
            // A missing name becomes "(unnamed connection)". A missing ServiceType becomes AD,
            // unlike the Passport default of a new instance, and CRMServer is read as a nested
            // object.
            name = Serializer.GetMember<string>("Name", "(unnamed connection)");


            serviceType = Serializer.GetMember<CRMServiceConnectionType>("ServiceType", CRMServiceConnectionType.AD);
            crmServer = Serializer.GetMember<CRMServer>("CRMServer", new CRMServer());
        }

        public void SerializeObject(ref BrideVan.Components.Serialization.Serializer Serializer)
        {
            Serializer.PutMember("ID", id.ToString(), MemberType.Normal, MemberValueProtection.None);
            Serializer.PutMember("Name", name, MemberType.Normal, MemberValueProtection.None);
            Serializer.PutMember("ServiceType", serviceType, MemberType.Normal, MemberValueProtection.None);
            Serializer.PutMember("CRMServer", crmServer, MemberType.Object);
        }
    }
}
