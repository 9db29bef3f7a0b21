using System.IO;
using System.Text;
using System.Xml;

namespace BrideVan.Components.Serialization
{
    /// <summary>
    /// One XML storage file and the serializers that read and write definitions in it. Each
    /// definition is the members of one root object, kept under its definition id; saving a
    /// definition leaves the others in the file as they are.
    /// </summary>
    public class Factory
    {
        #region Fields
        private string storagePath;
        private string description;
        private string owner;
        private XmlDocument document;
        private bool changesPending;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Name of the application that keeps this storage, written in the file.
        /// </summary>
        public string HostingApplicationName { get; set; }

        /// <summary>
        /// Character encoding of the storage file.
        /// </summary>
        public XMLEncodings XMLEncoding { get; set; } = XMLEncodings.UTF8;

        /// <summary>
        /// Definition id under which a new serializer saves until it loads another id.
        /// </summary>
        public int DefinitionIDOffset { get; set; }

        /// <summary>
        /// The storage document: the file as last read, with the definitions saved since.
        /// </summary>
        internal XmlDocument Document
        {
            get
            {
                if (this.document == null)
                    this.ReadStorage();

                return this.document;
            }
        }
        #endregion Properties

        #region Public Methods
        /// <summary>
        /// Sets the storage file, creating its folder and an empty file when there is none yet;
        /// nothing is read or written until a serializer loads or saves.
        /// </summary>
        /// <param name="path">Full path of the XML file</param>
        /// <param name="description">Description written in the file</param>
        /// <param name="owner">Owner written in the file</param>
        public void DefineStorage(string path, string description, string owner)
        {
            this.storagePath = path;
            this.description = description;
            this.owner = owner;
            this.document = null;
            this.changesPending = false;

            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            if (!File.Exists(path))
                File.WriteAllText(path, string.Empty);
        }

        /// <summary>
        /// A serializer for the given root object in this storage.
        /// </summary>
        public Serializer GetSerializer(IQGateSerializable root)
        {
            return new Serializer(this, root);
        }

        /// <summary>
        /// Writes the definitions saved since the last commit to the storage file. The file it
        /// replaces is kept beside it as "file.bak".
        /// </summary>
        public void XMLFileCommitChanges()
        {
            if (!this.changesPending)
                return;

            XmlElement root = this.document.DocumentElement;
            root.SetAttribute("Description", this.description ?? string.Empty);
            root.SetAttribute("Owner", this.owner ?? string.Empty);
            root.SetAttribute("HostingApplication", this.HostingApplicationName ?? string.Empty);

            if (File.Exists(this.storagePath))
                File.Copy(this.storagePath, this.storagePath + ".bak", true);

            // XMLEncodings.UTF8, the only encoding: UTF-8 without a byte order mark.
            XmlWriterSettings settings = new XmlWriterSettings() { Encoding = new UTF8Encoding(false), Indent = true };
            using (XmlWriter writer = XmlWriter.Create(this.storagePath, settings))
            {
                this.document.Save(writer);
            }

            this.changesPending = false;
        }
        #endregion Public Methods

        #region Internal Methods
        /// <summary>
        /// Reads the storage file again and returns the stored definition with this id, or null.
        /// </summary>
        internal XmlElement ReadDefinition(int definitionId)
        {
            this.ReadStorage();

            return this.FindDefinition(definitionId);
        }

        /// <summary>
        /// Puts a definition in the document in place of the one with the same id, to be written
        /// by the next commit.
        /// </summary>
        internal void WriteDefinition(int definitionId, XmlElement definition)
        {
            XmlElement stored = this.FindDefinition(definitionId);

            if (stored == null)
                this.Document.DocumentElement.AppendChild(definition);
            else
                this.Document.DocumentElement.ReplaceChild(definition, stored);

            this.changesPending = true;
        }
        #endregion Internal Methods

        #region Private Methods
        /// <summary>
        /// A missing or empty file gives an empty storage.
        /// </summary>
        private void ReadStorage()
        {
            XmlDocument storage = new XmlDocument();

            if (File.Exists(this.storagePath))
            {
                string xml = File.ReadAllText(this.storagePath);
                if (xml.Trim().Length > 0)
                    storage.LoadXml(xml);
            }

            // The writer writes its own declaration, with the encoding of this factory.
            if (storage.FirstChild is XmlDeclaration)
                storage.RemoveChild(storage.FirstChild);

            if (storage.DocumentElement == null)
                storage.AppendChild(storage.CreateElement("Storage"));

            this.document = storage;
            this.changesPending = false;
        }

        private XmlElement FindDefinition(int definitionId)
        {
            string id = definitionId.ToString();

            foreach (XmlNode node in this.Document.DocumentElement.ChildNodes)
            {
                if (node is XmlElement element && element.Name == "Definition" && element.GetAttribute("ID") == id)
                    return element;
            }

            return null;
        }
        #endregion Private Methods
    }
}
