/*
 * Holds the connection manager's persisted settings: two flags plus the CRM service hosts, cached
 * domains and cached credentials kept on Unity. The constructor picks a settings file from the
 * storage mode, configures a serializer factory around that file and loads it at once.
 * RestoreObject and SerializeObject move values between the serializer, this object and Unity.
 * Save writes through the serializer and commits the XML file, and GetXml returns that file's
 * text. The finalizer saves pending changes and, in injected mode, removes the temporary files.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BrideVan.Components.Serialization;
using System.IO;
using System.Xml.Linq;
using System.Xml;
using System.Text;

namespace BrideVan.Components.Dynamics
{
    internal class ApplicationSettings : IQGateSerializable
    {
        private Serializer serializer;
        /// <summary>
        /// Dirty flag; the finalizer saves when it is set.
        /// </summary>
        private bool settingschanged;

        private string hostApplicationName = _Constants.ComponentName;

        private bool lockOrganizationSelection = true;
        private bool allowUserCaching = true;

        private Factory SerializerFactory = new Factory();

        /// <summary>
        /// Fixed at construction; decides the settings folder and whether the file is a temporary
        /// copy removed on finalization.
        /// </summary>
        private readonly StorageModeType storageMode;
        private readonly string settingsFilePath = string.Empty;

        internal ApplicationSettings()
            : this(_Constants.ComponentName, ServiceManager.StorageMode, string.Empty) { }

        internal ApplicationSettings(string HostApplicationName, StorageModeType storageMode, string serializedXml)
        {
            string sPath;
            string sName = "BrideVan Dynamics CRM Connections";

            this.storageMode = storageMode;

            // Example: CurrentUser gives <ApplicationData>\BrideVan Software\Microsoft
            // Dynamics\BrideVan Dynamics CRM Connections.xml. Injected puts the same base name
            // plus an underscore and a 32-character dashless Guid in the temp folder, so each
            // instance gets its own file. Any other mode throws before anything is written.
            switch (this.storageMode)
            {
                case StorageModeType.CurrentUser:
                    sPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\BrideVan Software\\Microsoft Dynamics\\";
                    sName += ".xml";
                    break;

                case StorageModeType.AllUsers:
                    sPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\BrideVan Software\\Microsoft Dynamics\\";
                    sName += ".xml";
                    break;

                case StorageModeType.Injected:
                    sPath = Path.GetTempPath();
                    sName = string.Format("{0}_{1}.xml", sName, Guid.NewGuid().ToString().Replace("-", ""));
                    break;

                default:
                    throw new InvalidOperationException(string.Format("Unexpected storageMode: {0}", storageMode));
            }

            settingsFilePath = sPath + sName;

            // Only injected mode writes the caller's XML to disk first, so the load below reads it
            // like any stored settings file.
            if (this.storageMode == StorageModeType.Injected)
                File.WriteAllText(settingsFilePath, serializedXml);

            // Add the new storage using the above path
            SerializerFactory.DefineStorage(settingsFilePath, "Dynamics CRM Connection Manager", "ADMIN");
            SerializerFactory.HostingApplicationName = "MSCRM Connection Manager";
            // Serialized as XML
            SerializerFactory.XMLEncoding = XMLEncodings.UTF8;
            SerializerFactory.DefinitionIDOffset = 100;

            // The factory is configured before GetSerializer and this instance is passed in, so
            // the serializer can call back into RestoreObject and SerializeObject.
            serializer = SerializerFactory.GetSerializer(this);
            lockOrganizationSelection = true;
            allowUserCaching = true;

            // Load runs last so it works against the fully configured factory, and values it
            // restores are not overwritten by the assignments above.
            this.HostApplicationName = HostApplicationName;
            serializer.Load(100);
        }

        /// <summary>
        /// A pending save is written first; injected mode then tries to remove its temporary file
        /// and a .bak file beside it, leaving any file that is still in use.
        /// </summary>
        ~ApplicationSettings()
        {
            if (settingschanged)
                Save();

            if (this.storageMode == StorageModeType.Injected)
            {
                TryToDelete(this.settingsFilePath);
                TryToDelete(this.settingsFilePath + ".bak");
            }

            serializer = null;
            SerializerFactory = null;
        }

        internal bool Settingschanged
        {
            get { return settingschanged; }
            set { settingschanged = value; }
        }

        internal string HostApplicationName
        {
            get { return hostApplicationName; }
            set { hostApplicationName = value; }
        }

        internal bool LockOrganizationSelection
        {
            get { return lockOrganizationSelection; }
        }

        internal bool AllowUserCaching
        {
            get { return allowUserCaching; }
        }

        internal void Save() { Save(string.Empty); }

        /// <summary>
        /// The parameterless overload passes an empty comment. The serializer saves before the XML
        /// file is committed, and then the changed flag on Unity.ApplicationSettings is cleared.
        /// </summary>
        internal void Save(string Comments)
        {
            serializer.Save(Comments);
            SerializerFactory.XMLFileCommitChanges();
            Unity.ApplicationSettings.Settingschanged = false;
        }

        /// <summary>
        /// Saves pending changes first so the file on disk is current, then returns its text with
        /// the XML declaration. A file without a root element yields an empty string; other XML or
        /// IO errors propagate.
        /// </summary>
        internal string GetXml()
        {
            if (Unity.ApplicationSettings.Settingschanged)
                Save();

            try
            {
                // Load the XML document setting file
                XDocument doc = XDocument.Load(settingsFilePath);

                return this.ToStringWithDeclaration(doc);
            }
            catch (XmlException ex) when (ex.Message.Equals("root element is missing.", StringComparison.OrdinalIgnoreCase))
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// XDocument.Save on a TextWriter writes the declaration with the writer's Encoding, and a
        /// plain StringWriter reports UTF-16. The writer therefore carries the document's declared
        /// encoding, or UTF-8 when there is no declaration.
        /// </summary>
        private string ToStringWithDeclaration(XDocument doc)
        {
            if (doc == null)
                throw new ArgumentNullException("doc");

            StringBuilder sb = new StringBuilder();
            using (TextWriter writer = new StringWriterWithEncoding(Encoding.GetEncoding(doc.Declaration?.Encoding ?? "utf-8"), sb))
            {
                doc.Save(writer);
            }

            return sb.ToString();
        }

        /// <summary>
        /// StringWriter whose Encoding property returns the encoding given to it instead of UTF-16.
        /// </summary>
        private class StringWriterWithEncoding : StringWriter
        {
            private readonly Encoding myEncoding;

            public override System.Text.Encoding Encoding => myEncoding;

            public StringWriterWithEncoding(Encoding enc)
            {
                this.myEncoding = enc;
            }

            public StringWriterWithEncoding(StringBuilder sb)
                : base(sb)
            {
            }

            public StringWriterWithEncoding(Encoding enc, StringBuilder sb)
                : base(sb)
            {
                myEncoding = enc;
            }
        }

        /// <summary>
        /// Only IOException is absorbed and reported as false; other exceptions, such as access
        /// denied, reach the caller.
        /// </summary>
        private bool TryToDelete(string f)
        {
            try
            {
                File.Delete(f);
                return true;
            }
            catch (IOException)
            {
                //IT'S BEING USED
                return false;
            }
        }

        /// <summary>
        /// Reads both flags with true as default, then rebuilds Unity.ServiceHosts: the list is
        /// cleared and each stored CRMServiceDefinition is wrapped in a new CRMServiceHost,
        /// discarding hosts already in memory. Cached domains and credentials are replaced
        /// wholesale. A failure part way keeps whatever was assigned before it and shows a warning
        /// box instead of throwing.
        /// </summary>
        public void RestoreObject(ref Serializer Serializer, ref XmlDocument xmlObjectDefinition)
        {
            try
            {
                lockOrganizationSelection = Serializer.GetMember<bool>("LockOrganizationSelection", true);
                allowUserCaching = Serializer.GetMember<bool>("AllowUserCaching", true);


                var serviceDefinitions = serializer.GetMemberCollectionReturned<CRMServiceDefinition>("ServiceDefinitions");
                Unity.ServiceHosts.Clear();

                foreach (var def in serviceDefinitions)
                {
                    var host = new CRMServiceHost(def);
                    Unity.ServiceHosts.Add(host);
                }

                if (Unity.ServiceHosts == null)
                {
                    Unity.ServiceHosts = new List<CRMServiceHost>();
                }

                Unity.CachedDomains = serializer.GetMemberValuesListReturned<string>("CachedDomains");
                Unity.CachedCredentials = serializer.GetMemberCollectionReturned<CRMCredentials>("CachedCredentials");
            }
            catch (Exception ex)
            {
                // In case of any errors it simply restores the defaults above, i.e. a deserialization error has occured.
                MessageBox.Show("A serialization (Restore) error occurred in component settings!" + Environment.NewLine + Environment.NewLine + ex.Message, _Constants.ComponentName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Uses the same member names as RestoreObject; hosts are stored only as their Definition
        /// objects, and restore rebuilds each CRMServiceHost from them. Errors show a warning and
        /// are not rethrown.
        /// </summary>
        public void SerializeObject(ref Serializer Serializer)
        {
            try
            {
                Serializer.PutMember("LockOrganizationSelection", lockOrganizationSelection, MemberType.Normal);
                Serializer.PutMember("AllowUserCaching", allowUserCaching, MemberType.Normal);

                var serviceDefinitions = new List<CRMServiceDefinition>();

                foreach (var host in Unity.ServiceHosts)
                {
                    serviceDefinitions.Add(host.Definition);
                }

                serializer.PutMember("ServiceDefinitions", serviceDefinitions, MemberType.NormalCollection);

                serializer.PutMember("CachedDomains", Unity.CachedDomains, MemberType.ValuesList, MemberValueProtection.None);
                serializer.PutMember("CachedCredentials", Unity.CachedCredentials, MemberType.NormalCollection, MemberValueProtection.None);

            }
            catch (Exception ex)
            {
                // In case of any errors it simply restores the defaults above, i.e. no special serialization.
                MessageBox.Show("A serialization (Serialize) error occurred in component settings!" + Environment.NewLine + Environment.NewLine + ex.Message, _Constants.ComponentName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
