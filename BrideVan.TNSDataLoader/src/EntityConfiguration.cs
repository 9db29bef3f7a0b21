/*
 * Represents the stored setup for one entity (an interface ID, an enabled flag, a sync state, a
 * last sync date and a list of per-field flags) and moves it to and from XML. The string
 * constructor reads the XML element by element into the properties, and ToString writes the object
 * back out with XmlSerializer. Setting Name on either type also fills in display names and, for
 * the entity, its primary ID through CRMHelper lookups. Properties marked XmlIgnore are in-memory
 * only and do not survive a round trip.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.IO;

namespace BrideVan.TNSDataLoader
{
    public class EntityConfiguration
    {
        private int interfaceID;
        private bool tnsEnabled = true;
        private string name;
        private string primaryIDAttribute;
        private string displayName;
        /// <summary>
        /// Starts true and is XmlIgnore, so every newly built or parsed configuration counts as
        /// edited.
        /// </summary>
        private bool edited = true;
        private ConfigState state;
        /// <summary>
        /// This default is used only when no LastSyncDate element is parsed; a date that fails to
        /// parse becomes DateTime.MinValue instead.
        /// </summary>
        private DateTime lastSyncDate = Constants.CrmDateTimeMinValue;
        private List<EntityField> fields;
        private XDocument xmlContent;

        public int InterfaceID
        {
            get { return interfaceID; }
            set { interfaceID = value; }
        }
        public bool TNSEnabled
        {
            get { return tnsEnabled; }
            set { tnsEnabled = value; }
        }
        public string Name
        {
            get { return name; }
            // Each assignment runs both CRMHelper lookups, so the display name and primary ID
            // always follow the current Name.
            set
            {
                name = value;
                displayName = CRMHelper.GetEntityDisplayName(name);
                primaryIDAttribute = CRMHelper.GetEntityPrimaryID(name);
            }
        }
        [XmlIgnore]
        public string PrimaryIDAttribute
        {
            get { return primaryIDAttribute; }
        }
        [XmlIgnore]
        public string DisplayName
        {
            get { return displayName; }
        }
        [XmlIgnore]
        public bool Edited
        {
            get { return edited; }
            set { edited = value; }
        }
        public ConfigState State
        {
            get { return state; }
            set { state = value; }
        }
        public DateTime LastSyncDate
        {
            get { return lastSyncDate; }
            set { lastSyncDate = value; }
        }
        public List<EntityField> Fields
        {
            get { return fields; }
            set { fields = value; }
        }
        [XmlIgnore]
        public XDocument XMLContent
        {
            get { return xmlContent; }
            set { xmlContent = value; }
        }
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor when it reads an object back;
        /// it runs the string constructor with an empty string, leaving Fields empty and XMLContent
        /// null.
        /// </summary>
        public EntityConfiguration()
            : this(string.Empty) { }
        public EntityConfiguration(string xmlstring)
        {
            // An empty or malformed string makes XDocument.Parse throw XmlException, which is
            // swallowed here, so XMLContent stays null in that case.
            try
            {
                XMLContent = XDocument.Parse(xmlstring);
            }
            catch (XmlException)
            { }

            List<EntityField> fields = new List<EntityField>(); ;
            if (!string.IsNullOrEmpty(xmlstring))
            {
                // Unlike the parse above, a malformed string throws here and leaves the
                // constructor.
                XElement selection = XElement.Parse(xmlstring);
                // Each element is optional, but a present element must be well formed: a
                // non-numeric InterfaceID or a TNSEnabled that is not true or false throws.
                if (selection.Element("InterfaceID") != null) { InterfaceID = int.Parse(selection.Element("InterfaceID").Value); }
                if (selection.Element("Name") != null)
                {
                    Name = selection.Element("Name").Value;
                    displayName = CRMHelper.GetEntityDisplayName(Name);
                    primaryIDAttribute = CRMHelper.GetEntityPrimaryID(Name);
                }
                if (selection.Element("TNSEnabled") != null) { TNSEnabled = bool.Parse(selection.Element("TNSEnabled").Value); }
                // The text must match a ConfigState member name, for example the value ToString
                // writes, or Enum.Parse throws.
                if (selection.Element("State") != null) { State = (ConfigState)Enum.Parse(typeof(ConfigState), selection.Element("State").Value); }
                if (selection.Element("LastSyncDate") != null)
                {
                    DateTime parse;
                    parse = DateTime.MinValue;
                    DateTime.TryParse(selection.Element("LastSyncDate").Value, out parse);
                    LastSyncDate = parse;
                }
                // A non-empty string must contain a Fields element, and each child needs Name,
                // Recognition and Dialling elements.
                foreach (XElement element in selection.Element("Fields").Elements())
                {
                    // The entity name is passed first because the Name setter on the next line
                    // uses it to look up the field's display name.
                    EntityField f = new EntityField(Name);
                    f.Name = element.Element("Name").Value;
                    f.Recognition = bool.Parse(element.Element("Recognition").Value);
                    f.Dialling = bool.Parse(element.Element("Dialling").Value);
                    fields.Add(f);
                }
            }
            Fields = fields;
        }
        /// <summary>
        /// Writes the public, non-ignored properties under element names that match those the
        /// string constructor reads, so the output can be passed back into it.
        /// </summary>
        public override string ToString()
        {
            System.IO.StringWriter writer = new System.IO.StringWriter();
            XmlSerializer serializer = new XmlSerializer(this.GetType());
            serializer.Serialize(writer, this);
            return writer.ToString();
        }
    }
    public class EntityField
    {
        private string parentEntityLogicalName;
        private string name;
        private string displayName;
        /// <summary>
        /// New fields start unedited, while a new EntityConfiguration starts edited.
        /// </summary>
        private bool edited = false;
        private bool recognition = true;
        private bool dialling = true;

        public EntityField()
        {
            ParentEntityLogicalName = string.Empty;
        }
        /// <summary>
        /// The parent entity must be set before Name, because the Name setter uses it for the
        /// display name lookup.
        /// </summary>
        public EntityField(string ParentEntityLogicalName)
        {
            this.ParentEntityLogicalName = ParentEntityLogicalName;
        }
        [XmlIgnore]
        public string ParentEntityLogicalName
        {
            get { return parentEntityLogicalName; }
            set { parentEntityLogicalName = value; }
        }
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                displayName = CRMHelper.GetFieldDisplayName(parentEntityLogicalName, name);
            }
        }
        [XmlIgnore]
        public string DisplayName
        {
            get { return displayName; }
        }
        [XmlIgnore]
        public bool Edited
        {
            get { return edited; }
            set { edited = value; }
        }
        public bool Recognition
        {
            get { return recognition; }
            set { recognition = value; }
        }
        public bool Dialling
        {
            get { return dialling; }
            set { dialling = value; }
        }
    }
}
