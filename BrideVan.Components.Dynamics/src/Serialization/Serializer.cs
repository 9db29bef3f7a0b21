using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace BrideVan.Components.Serialization
{
    /// <summary>
    /// Stores and restores the members of one root object, and of the objects it holds, as one
    /// definition of its Factory's storage. Get it from <see cref="Factory.GetSerializer"/>.
    /// </summary>
    /// <remarks>
    /// Each member is a Member element named by its Name attribute, with its MemberType in Type and
    /// its protection, when it has one, in Protection. A null value is not stored, so reading it
    /// back gives the default.
    /// </remarks>
    public class Serializer
    {
        #region Fields
        private static readonly byte[] entropy = Encoding.UTF8.GetBytes("BrideVan.Components.Serialization");

        private readonly Factory factory;
        private readonly IQGateSerializable root;
        private int definitionID;

        /// <summary>
        /// The element whose members are being read or written, null when nothing is stored.
        /// </summary>
        private XmlElement current;
        #endregion Fields

        internal Serializer(Factory factory, IQGateSerializable root)
        {
            this.factory = factory;
            this.root = root;
            this.definitionID = factory.DefinitionIDOffset;
        }

        #region Load and Save
        /// <summary>
        /// Reads the storage file and restores the root object from the definition with this id.
        /// With no file or no such definition, the root object still restores, to its defaults.
        /// Later saves go to this id.
        /// </summary>
        public void Load(int definitionId)
        {
            this.definitionID = definitionId;
            this.Restore(this.root, this.factory.ReadDefinition(definitionId));
        }

        /// <summary>
        /// Serializes the root object into its definition; <see cref="Factory.XMLFileCommitChanges"/>
        /// writes it to the file.
        /// </summary>
        /// <param name="comments">Kept with the definition when not empty</param>
        public void Save(string comments)
        {
            XmlElement definition = this.factory.Document.CreateElement("Definition");
            definition.SetAttribute("ID", this.definitionID.ToString());

            if (!string.IsNullOrEmpty(comments))
                definition.SetAttribute("Comments", comments);

            this.Serialize(this.root, definition);
            this.factory.WriteDefinition(this.definitionID, definition);
        }
        #endregion Load and Save

        #region Get Members
        /// <summary>
        /// The stored value of a member, or defaultValue when it is not stored. An
        /// IQGateSerializable type is created with its parameterless constructor and restored.
        /// </summary>
        public T GetMember<T>(string name, T defaultValue)
        {
            XmlElement member = this.FindMember(name);

            if (member == null)
                return defaultValue;

            if (typeof(IQGateSerializable).IsAssignableFrom(typeof(T)))
                return (T)this.Restore((IQGateSerializable)Activator.CreateInstance(typeof(T), true), member);

            return (T)FromText(Unprotect(member.InnerText, member), typeof(T));
        }

        /// <summary>
        /// The objects of a NormalCollection member; an empty list when it is not stored.
        /// </summary>
        public List<T> GetMemberCollectionReturned<T>(string name) where T : IQGateSerializable
        {
            List<T> items = new List<T>();
            XmlElement member = this.FindMember(name);

            if (member != null)
            {
                foreach (XmlElement item in member.SelectNodes("Item"))
                    items.Add((T)this.Restore((IQGateSerializable)Activator.CreateInstance(typeof(T), true), item));
            }

            return items;
        }

        /// <summary>
        /// The values of a ValuesList member; an empty list when it is not stored.
        /// </summary>
        public List<T> GetMemberValuesListReturned<T>(string name)
        {
            List<T> values = new List<T>();
            XmlElement member = this.FindMember(name);

            if (member != null)
            {
                foreach (XmlElement value in member.SelectNodes("Value"))
                    values.Add((T)FromText(Unprotect(value.InnerText, member), typeof(T)));
            }

            return values;
        }
        #endregion Get Members

        #region Put Members
        /// <summary>
        /// Stores a member: a value (Normal, SerializedMember), an IQGateSerializable object
        /// (Child, Object), a list of them (NormalCollection) or a list of values (ValuesList).
        /// The protection applies to values; objects protect their own members.
        /// </summary>
        public void PutMember(string name, object value, MemberType memberType = MemberType.Normal, MemberValueProtection protection = MemberValueProtection.None)
        {
            if (value == null)
                return;

            XmlDocument document = this.current.OwnerDocument;
            XmlElement member = document.CreateElement("Member");
            member.SetAttribute("Name", name);
            member.SetAttribute("Type", memberType.ToString());

            switch (memberType)
            {
                case MemberType.Child:
                case MemberType.Object:
                    this.Serialize((IQGateSerializable)value, member);
                    break;

                case MemberType.NormalCollection:
                    foreach (IQGateSerializable item in (IEnumerable)value)
                    {
                        if (item != null)
                            this.Serialize(item, (XmlElement)member.AppendChild(document.CreateElement("Item")));
                    }
                    break;

                case MemberType.ValuesList:
                    SetProtection(member, protection);
                    foreach (object item in (IEnumerable)value)
                        member.AppendChild(document.CreateElement("Value")).InnerText = Protect(ToText(item), protection);
                    break;

                default:
                    SetProtection(member, protection);
                    member.InnerText = Protect(ToText(value), protection);
                    break;
            }

            XmlElement stored = this.FindMember(name);

            if (stored == null)
                this.current.AppendChild(member);
            else
                this.current.ReplaceChild(member, stored);
        }
        #endregion Put Members

        #region Private Methods
        private XmlElement FindMember(string name)
        {
            if (this.current != null)
            {
                foreach (XmlNode node in this.current.ChildNodes)
                {
                    if (node is XmlElement element && element.Name == "Member" && element.GetAttribute("Name") == name)
                        return element;
                }
            }

            return null;
        }

        /// <summary>
        /// Restores an object from the members inside the element (none when it is null).
        /// </summary>
        private IQGateSerializable Restore(IQGateSerializable item, XmlElement element)
        {
            XmlElement outer = this.current;
            XmlDocument definition = new XmlDocument();

            if (element != null)
                definition.AppendChild(definition.ImportNode(element, true));

            this.current = element;
            try
            {
                Serializer serializer = this;
                item.RestoreObject(ref serializer, ref definition);
            }
            finally
            {
                this.current = outer;
            }

            return item;
        }

        /// <summary>
        /// Serializes an object's members into the element.
        /// </summary>
        private void Serialize(IQGateSerializable item, XmlElement element)
        {
            XmlElement outer = this.current;

            this.current = element;
            try
            {
                Serializer serializer = this;
                item.SerializeObject(ref serializer);
            }
            finally
            {
                this.current = outer;
            }
        }

        private static void SetProtection(XmlElement member, MemberValueProtection protection)
        {
            if (protection != MemberValueProtection.None)
                member.SetAttribute("Protection", protection.ToString());
        }

        private static string Protect(string text, MemberValueProtection protection)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);

            switch (protection)
            {
                case MemberValueProtection.Encoded:
                    return Convert.ToBase64String(bytes);

                case MemberValueProtection.Encrypted:
                    return Convert.ToBase64String(ProtectedData.Protect(bytes, entropy, DataProtectionScope.CurrentUser));

                default:
                    return text;
            }
        }

        /// <summary>
        /// Reverses the protection named on the member element.
        /// </summary>
        private static string Unprotect(string text, XmlElement member)
        {
            string protection = member.GetAttribute("Protection");

            if (protection == MemberValueProtection.Encoded.ToString())
                return Encoding.UTF8.GetString(Convert.FromBase64String(text));

            if (protection == MemberValueProtection.Encrypted.ToString())
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(text), entropy, DataProtectionScope.CurrentUser));

            return text;
        }
        #endregion Private Methods

        #region Value Text
        /// <summary>
        /// The stored text of a value: culture-invariant, enums by name, null as empty.
        /// </summary>
        internal static string ToText(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
        }

        /// <summary>
        /// A value of the given type from its stored text.
        /// </summary>
        internal static object FromText(string text, Type type)
        {
            if (type == typeof(string))
                return text;

            if (type.IsEnum)
                return Enum.Parse(type, text, true);

            if (type == typeof(Guid))
                return new Guid(text);

            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
        #endregion Value Text
    }
}
