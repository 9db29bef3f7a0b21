/*
 * Checks the settings serializer with a Settings class that uses every member type and protection
 * level. Store builds a Factory over a temp file unique to the test instance and returns a
 * serializer bound to the given object. One test saves, commits, reads back and saves again to
 * check the backup; the other loads when no file was ever written. xUnit makes a new instance per
 * test, so each test gets its own folder, which Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using BrideVan.Components.Dynamics;
using BrideVan.Components.Serialization;
using Xunit;

namespace BrideVan.Tests.Components
{
    /// <summary>
    /// The settings serializer's rules: each member type and protection round trips, a missing
    /// member reads as its default, and a save keeps the previous file as .bak.
    /// </summary>
    public class SerializerTests : IDisposable
    {
        /// <summary>
        /// The folder name is unique to each instance, and Dispose deletes the whole folder,
        /// including the .bak file.
        /// </summary>
        readonly string path = Path.Combine(Path.GetTempPath(), "bv-serializer-" + Guid.NewGuid().ToString("N"), "settings.xml");

        class Settings : IQGateSerializable
        {
            public string Plain = "", Encoded = "", Encrypted = "";
            public int Number;
            public CRMServiceConnectionType Type;
            public CRMServer Server = new CRMServer();
            public CRMOrganization Organization = new CRMOrganization();
            public List<CRMCredentials> Credentials = new List<CRMCredentials>();
            public List<string> Domains = new List<string>();

            /// <summary>
            /// Every GetMember call passes the value to use when the member is absent; the
            /// missing-file test relies on "default" and -1.
            /// </summary>
            public void RestoreObject(ref Serializer serializer, ref XmlDocument xmlObjectDefinition)
            {
                Plain = serializer.GetMember("Plain", "default");
                Encoded = serializer.GetMember("Encoded", "");
                Encrypted = serializer.GetMember("Encrypted", "");
                Number = serializer.GetMember("Number", -1);
                Type = serializer.GetMember("Type", CRMServiceConnectionType.AD);
                Server = serializer.GetMember("Server", new CRMServer());
                Organization = serializer.GetMember("Organization", new CRMOrganization());
                // The collection readers return lists that are empty when nothing was stored.
                Credentials = serializer.GetMemberCollectionReturned<CRMCredentials>("Credentials");
                Domains = serializer.GetMemberValuesListReturned<string>("Domains");
            }

            public void SerializeObject(ref Serializer serializer)
            {
                serializer.PutMember("Plain", Plain);
                // Encoded and Encrypted differ only in protection, and the round trip checks that
                // both keep their plain text out of the file.
                serializer.PutMember("Encoded", Encoded, MemberType.SerializedMember, MemberValueProtection.Encoded);
                serializer.PutMember("Encrypted", Encrypted, MemberType.SerializedMember, MemberValueProtection.Encrypted);
                serializer.PutMember("Number", Number);
                serializer.PutMember("Type", Type, MemberType.Normal, MemberValueProtection.None);
                // Server is stored as an Object and Organization as a Child; the round trip checks
                // fields on both, including the organisation nested inside Server.
                serializer.PutMember("Server", Server, MemberType.Object);
                serializer.PutMember("Organization", Organization, MemberType.Child);
                serializer.PutMember("Credentials", Credentials, MemberType.NormalCollection);
                serializer.PutMember("Domains", Domains, MemberType.ValuesList);
            }
        }

        Serializer Store(Settings settings, out Factory factory)
        {
            factory = new Factory();
            // Load(100) later uses the same value as this DefinitionIDOffset.
            factory.DefineStorage(path, "Test", "ADMIN");
            factory.DefinitionIDOffset = 100;
            return factory.GetSerializer(settings);
        }

        [Fact]
        public void EachMemberTypeAndProtection_RoundTrips()
        {
            var written = new Settings
            {
                Plain = "plain", Encoded = "encoded text", Encrypted = "secret", Number = 42, Type = CRMServiceConnectionType.Passport,
                Server = new CRMServer(CRMServiceConnectionType.AD, "crm.local", 8443, "org"),
                Organization = new CRMOrganization("org") { webApplicationUrl = "http://crm.local/org" },
                Credentials = { new CRMCredentials { cacheItemName = "A", username = "a", password = "pa" } },
                Domains = { "BV", "CORP" }
            };
            var serializer = Store(written, out var factory);
            // The file is read only after XMLFileCommitChanges, which follows Save.
            serializer.Save("first");
            factory.XMLFileCommitChanges();

            string text = File.ReadAllText(path);
            Assert.DoesNotContain("secret", text);
            Assert.DoesNotContain("encoded text", text);
            // The credential password is checked as element text ">pa<", because "pa" alone could
            // match inside other words in the file.
            Assert.DoesNotContain(">pa<", text);

            var read = new Settings();
            // A second factory over the same path reads what the first one wrote.
            Store(read, out _).Load(100);
            Assert.Equal(new object[] { "plain", "encoded text", "secret", 42, CRMServiceConnectionType.Passport },
                         new object[] { read.Plain, read.Encoded, read.Encrypted, read.Number, read.Type });
            Assert.Equal(8443, read.Server.PortNumber);
            Assert.Equal("org", read.Server.Organization.OrganizationName);
            Assert.Equal("http://crm.local/org", read.Organization.WebApplicationUrl);
            Assert.Equal("pa", Assert.Single(read.Credentials).password);
            Assert.Equal(new[] { "BV", "CORP" }, read.Domains);

            // A second save through the same serializer must leave the first file as .bak
            // unchanged, so the backup equals the text read above.
            written.Plain = "second";
            serializer.Save("second");
            factory.XMLFileCommitChanges();
            Assert.Equal(text, File.ReadAllText(path + ".bak"));
        }

        [Fact]
        public void MissingMembersAndFile_ReadAsDefaults()
        {
            var read = new Settings();
            // No file exists here, so every member takes the default passed in RestoreObject, and
            // the collections come back empty.
            Store(read, out _).Load(100);
            Assert.Equal("default", read.Plain);
            Assert.Equal(-1, read.Number);
            Assert.Empty(read.Credentials);
            Assert.Empty(read.Domains);
        }

        public void Dispose()
        {
            // Checked first, since a test may never write the file.
            if (Directory.Exists(Path.GetDirectoryName(path)))
                Directory.Delete(Path.GetDirectoryName(path), true);
        }
    }
}
