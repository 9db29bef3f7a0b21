// Stand-in: an in-memory Dynamics CRM organisation for running and testing the programs here; not the real server.
// The organisation, its entity metadata and its records are loaded from organization.xml beside this assembly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Metadata;
using Microsoft.Xrm.Sdk.Query;

namespace CrmStandIn
{
    /// <summary>
    /// One in-memory organisation. All services created from it share its records, guarded by one lock.
    /// </summary>
    public sealed class StandInOrganization
    {
        private static readonly object CurrentLock = new object();
        private static StandInOrganization current;

        internal readonly object Sync = new object();
        internal readonly Dictionary<string, EntityDef> Metadata = new Dictionary<string, EntityDef>(StringComparer.OrdinalIgnoreCase);
        internal readonly Dictionary<string, List<Entity>> Records = new Dictionary<string, List<Entity>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The organisation loaded from organization.xml beside this assembly, loaded on first use.</summary>
        public static StandInOrganization Current
        {
            get
            {
                lock (CurrentLock)
                {
                    if (current == null)
                    {
                        string folder = Path.GetDirectoryName(new Uri(typeof(StandInOrganization).Assembly.CodeBase).LocalPath);
                        current = new StandInOrganization(XDocument.Load(Path.Combine(folder, "organization.xml")));
                    }
                    return current;
                }
            }
        }

        /// <summary>Drops the loaded organisation, so the next <see cref="Current"/> reloads the seed.</summary>
        public static void Reset()
        {
            lock (CurrentLock) { current = null; }
        }

        public Guid Id { get; }
        public string UniqueName { get; }
        public string FriendlyName { get; }
        public string WebApplicationUrl { get; }
        public string OrganizationServiceUrl => WebApplicationUrl.TrimEnd('/') + "/XRMServices/2011/Organization.svc";
        public string Version { get; }

        /// <summary>The systemuser whose domainname is the given sign-in name (ignoring case), or null.</summary>
        public Guid? FindUser(string domainName)
        {
            lock (Sync)
            {
                Entity user = Rows("systemuser").FirstOrDefault(u => string.Equals(u.GetAttributeValue<string>("domainname"), domainName, StringComparison.OrdinalIgnoreCase));
                return user?.Id;
            }
        }

        /// <summary>A service of this organisation acting as the given user.</summary>
        public IOrganizationService CreateService(Guid callerId) => new OrganizationService(this, callerId);

        private StandInOrganization(XDocument seed)
        {
            XElement root = seed.Root;
            Id = Guid.Parse((string)root.Attribute("id"));
            UniqueName = (string)root.Attribute("uniqueName");
            FriendlyName = (string)root.Attribute("friendlyName");
            WebApplicationUrl = (string)root.Attribute("webApplicationUrl");
            Version = (string)root.Attribute("version");

            foreach (XElement e in root.Element("metadata").Elements("entity"))
            {
                var def = new EntityDef
                {
                    Name = (string)e.Attribute("name"),
                    DisplayName = (string)e.Attribute("displayName"),
                    PrimaryId = (string)e.Attribute("primaryId"),
                    PrimaryName = (string)e.Attribute("primaryName"),
                    ObjectTypeCode = (int?)e.Attribute("objectTypeCode") ?? 0,
                    Relationship = (string)e.Attribute("relationship"),
                };
                def.PluralName = (string)e.Attribute("pluralName") ?? def.DisplayName + "s";
                foreach (XElement a in e.Elements("attribute"))
                {
                    def.Attributes.Add(new AttrDef
                    {
                        Name = (string)a.Attribute("name"),
                        DisplayName = (string)a.Attribute("displayName"),
                        Type = (string)a.Attribute("type"),
                        Target = (string)a.Attribute("target"),
                        Options = a.Elements("option").Select(o => new OptionDef { Value = (int)o.Attribute("value"), Label = (string)o.Attribute("label"), State = (int?)o.Attribute("state") }).ToList(),
                    });
                }
                // Nearly every CRM entity carries these two; the seed need not list them.
                foreach (string stamp in new[] { "createdon", "modifiedon" })
                {
                    if (def.Attr(stamp) == null)
                        def.Attributes.Add(new AttrDef { Name = stamp, DisplayName = stamp == "createdon" ? "Created On" : "Modified On", Type = "datetime" });
                }
                Metadata[def.Name] = def;
            }

            foreach (XElement r in root.Element("records").Elements("record"))
            {
                EntityDef def = Def((string)r.Attribute("entity"));
                var entity = new Entity(def.Name, Guid.Parse((string)r.Attribute("id")));
                entity[def.PrimaryId] = entity.Id;
                // Seeded records carry only the fields the seed lists. Nothing here fills
                // createdon or modifiedon, even though the metadata declares them. The real
                // service stamps both on every record.
                foreach (XElement f in r.Elements("field"))
                {
                    AttrDef attr = def.Attr((string)f.Attribute("name")) ?? throw new InvalidDataException($"organization.xml: {def.Name} has no attribute {(string)f.Attribute("name")}");
                    entity[attr.Name] = ParseSeedValue(attr, f.Value);
                }
                Rows(def.Name).Add(entity);
            }
        }

        /// <summary>Turns the text of a seed field into the value type CRM returns for the attribute type.</summary>
        private static object ParseSeedValue(AttrDef attr, string text)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            switch (attr.Type)
            {
                case "int": return int.Parse(text, inv);
                case "bigint": return long.Parse(text, inv);
                case "double": return double.Parse(text, inv);
                case "decimal": return decimal.Parse(text, inv);
                case "money": return new Money(decimal.Parse(text, inv));
                case "bool": return text.Trim() == "1" || bool.Parse(text.Trim() == "0" ? "false" : text.Trim());
                case "datetime": return DateTime.Parse(text, inv, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
                case "lookup": return new EntityReference(attr.Target, Guid.Parse(text));
                case "picklist":
                case "state":
                case "status": return new OptionSetValue(int.Parse(text, inv));
                case "uniqueidentifier": return Guid.Parse(text);
                default: return text;
            }
        }

        internal List<Entity> Rows(string entityName)
        {
            if (!Records.TryGetValue(entityName, out List<Entity> rows))
                Records[entityName] = rows = new List<Entity>();
            return rows;
        }

        /// <summary>The metadata of an entity, or the fault CRM gives for an unknown entity name.</summary>
        internal EntityDef Def(string entityName)
        {
            if (entityName != null && Metadata.TryGetValue(entityName, out EntityDef def))
                return def;
            throw Faults.Create(Faults.EntityNotFound, $"The entity with a name = '{entityName}' with namemapping = 'Logical' was not found in the MetadataCache.");
        }

        #region Records

        internal Entity Find(string entityName, Guid id) => Rows(entityName).FirstOrDefault(e => e.Id == id);

        internal Entity FindOrFault(EntityDef def, Guid id) =>
            Find(def.Name, id) ?? throw Faults.Create(Faults.DoesNotExist, $"{def.Name} With Id = {id:D} Does Not Exist");

        /// <summary>The attribute's logical name, or the fault CRM gives for an attribute the entity lacks.</summary>
        internal string Column(EntityDef def, string name) =>
            (def.Attr(name) ?? throw Faults.Create(Faults.NoAttribute, $"'{def.Name}' entity doesn't contain attribute with Name = '{name}'.")).Name;

        /// <summary>A copy of a stored record holding the asked columns (the primary key always) that are not null.</summary>
        internal Entity CopyOut(EntityDef def, Entity stored, ColumnSet columns)
        {
            // The copy has no FormattedValues. The real service fills them for option sets, money,
            // dates and lookups.
            var copy = new Entity(def.Name, stored.Id);
            IEnumerable<string> names = columns == null || columns.AllColumns
                ? stored.Attributes.Keys.ToList()
                : columns.Columns.Select(c => Column(def, c)).Concat(new[] { def.PrimaryId });
            foreach (string name in names.Distinct())
            {
                if (stored.Attributes.TryGetValue(name, out object value) && value != null)
                    copy[name] = CopyOut(value);
            }
            return copy;
        }

        /// <summary>Copies a mutable SDK value; lookups get the name of the record they point at, as CRM fills it.</summary>
        internal object CopyOut(object value)
        {
            switch (value)
            {
                case EntityReference r:
                    Entity target = Metadata.TryGetValue(r.LogicalName ?? string.Empty, out EntityDef def) ? Find(def.Name, r.Id) : null;
                    return new EntityReference(r.LogicalName, r.Id) { Name = def?.PrimaryName != null ? target?.GetAttributeValue<string>(def.PrimaryName) : null };
                case OptionSetValue o: return new OptionSetValue(o.Value);
                case Money m: return new Money(m.Value);
                default: return value;
            }
        }

        #endregion

        #region Metadata as the SDK types

        internal EntityMetadata ToMetadata(EntityDef def, EntityFilters filters)
        {
            var meta = new EntityMetadata
            {
                LogicalName = def.Name,
                SchemaName = def.Name,
                DisplayName = MakeLabel(def.DisplayName),
                DisplayCollectionName = MakeLabel(def.PluralName),
                IsCustomizable = new BooleanManagedProperty(true),
            };
            Reflect.Set(meta, nameof(EntityMetadata.PrimaryIdAttribute), def.PrimaryId);
            Reflect.Set(meta, nameof(EntityMetadata.PrimaryNameAttribute), def.PrimaryName);
            Reflect.Set(meta, nameof(EntityMetadata.ObjectTypeCode), (int?)def.ObjectTypeCode);
            Reflect.Set(meta, nameof(EntityMetadata.IsCustomEntity), (bool?)def.Name.Contains("_"));
            Reflect.Set(meta, nameof(EntityMetadata.IsIntersect), (bool?)(def.Relationship != null));
            Reflect.Set(meta, nameof(EntityMetadata.IsValidForAdvancedFind), (bool?)(def.Relationship == null));
            // EntityFilters.Relationships and Privileges are ignored, so no relationship metadata
            // is ever returned. The real service fills those arrays when asked.
            if ((filters & EntityFilters.Attributes) != 0)
                Reflect.Set(meta, nameof(EntityMetadata.Attributes), def.Attributes.Select(a => ToMetadata(def, a)).ToArray());
            return meta;
        }

        internal AttributeMetadata ToMetadata(EntityDef def, AttrDef attr)
        {
            AttributeMetadata meta;
            switch (attr.Type)
            {
                case "memo": meta = new MemoAttributeMetadata(); break;
                case "int": meta = new IntegerAttributeMetadata(); break;
                case "bigint": meta = new BigIntAttributeMetadata(); break;
                case "double": meta = new DoubleAttributeMetadata(); break;
                case "decimal": meta = new DecimalAttributeMetadata(); break;
                case "money": meta = new MoneyAttributeMetadata(); break;
                // Every boolean attribute reports the fixed labels Yes and No. The real service
                // returns the labels defined on that attribute.
                case "bool": meta = new BooleanAttributeMetadata { OptionSet = new BooleanOptionSetMetadata(new OptionMetadata(MakeLabel("Yes"), 1), new OptionMetadata(MakeLabel("No"), 0)) }; break;
                // Every datetime attribute reports DateAndTime. The real service reports DateOnly
                // for date-only attributes.
                case "datetime": meta = new DateTimeAttributeMetadata { Format = DateTimeFormat.DateAndTime }; break;
                case "lookup": meta = new LookupAttributeMetadata { Targets = new[] { attr.Target } }; break;
                case "uniqueidentifier": meta = new UniqueIdentifierAttributeMetadata(); break;
                case "entityname": meta = new EntityNameAttributeMetadata(); break;
                case "picklist": meta = new PicklistAttributeMetadata { OptionSet = Options(attr, o => new OptionMetadata(MakeLabel(o.Label), o.Value)) }; break;
                case "state": meta = new StateAttributeMetadata { OptionSet = Options(attr, o => new StateOptionMetadata { Value = o.Value, Label = MakeLabel(o.Label) }) }; break;
                case "status": meta = new StatusAttributeMetadata { OptionSet = Options(attr, o => new StatusOptionMetadata { Value = o.Value, State = o.State, Label = MakeLabel(o.Label) }) }; break;
                // Every text attribute reports a fixed MaxLength of 100. The real service reports
                // the length defined on the attribute.
                default: meta = new StringAttributeMetadata { MaxLength = 100 }; break;
            }
            meta.LogicalName = attr.Name;
            meta.SchemaName = attr.Name;
            meta.DisplayName = MakeLabel(attr.DisplayName ?? attr.Name);
            // Create is reported valid for every attribute, and update for every one but the
            // primary key, createdon and modifiedon included. The real service marks those two
            // system stamps as not valid for create or update.
            meta.IsValidForCreate = true;
            meta.IsValidForUpdate = attr.Name != def.PrimaryId;
            meta.IsValidForAdvancedFind = new BooleanManagedProperty(true);
            Reflect.Set(meta, nameof(AttributeMetadata.EntityLogicalName), def.Name);
            Reflect.Set(meta, nameof(AttributeMetadata.IsPrimaryId), (bool?)(attr.Name == def.PrimaryId));
            Reflect.Set(meta, nameof(AttributeMetadata.IsPrimaryName), (bool?)(attr.Name == def.PrimaryName));
            Reflect.Set(meta, nameof(AttributeMetadata.IsValidForRead), (bool?)true);
            Reflect.Set(meta, nameof(AttributeMetadata.IsCustomAttribute), (bool?)attr.Name.Contains("_"));
            return meta;
        }

        private static OptionSetMetadata Options(AttrDef attr, Func<OptionDef, OptionMetadata> make)
        {
            var options = new OptionMetadataCollection();
            foreach (OptionDef o in attr.Options)
                options.Add(make(o));
            return new OptionSetMetadata(options) { Name = attr.Name, IsGlobal = false };
        }

        internal static Label MakeLabel(string text)
        {
            // Labels come only in language 1033. The real service returns one localized label per
            // installed language.
            var label = new LocalizedLabel(text ?? string.Empty, 1033);
            return new Label(label, new[] { label });
        }

        #endregion
    }

    /// <summary>An entity as the seed describes it.</summary>
    internal sealed class EntityDef
    {
        public string Name, DisplayName, PluralName, PrimaryId, PrimaryName;
        /// <summary>For an intersect entity: the many-to-many relationship name Associate uses.</summary>
        public string Relationship;
        public int ObjectTypeCode;
        public readonly List<AttrDef> Attributes = new List<AttrDef>();

        public AttrDef Attr(string name) => Attributes.FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>An attribute as the seed describes it. Type is one of string, memo, int, bigint, double, decimal,
    /// money, bool, datetime, lookup, picklist, state, status, uniqueidentifier, entityname.</summary>
    internal sealed class AttrDef
    {
        public string Name, DisplayName, Type, Target;
        public List<OptionDef> Options = new List<OptionDef>();
    }

    internal sealed class OptionDef
    {
        public int Value;
        public string Label;
        public int? State;
    }

    internal static class Reflect
    {
        /// <summary>Sets a property whose setter the SDK keeps internal.</summary>
        public static void Set(object target, string property, object value) =>
            target.GetType().GetProperty(property).GetSetMethod(true).Invoke(target, new[] { value });
    }
}
