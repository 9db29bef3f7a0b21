using System.Collections.Generic;
using System.Linq;
using BrideVan.Components.Dynamics;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Metadata;

namespace BrideVan.TNSDataLoader
{
    /// <summary>
    /// One CRM entity a TNS field can belong to: its metadata, and the text attributes that can
    /// hold a telephone number.
    /// </summary>
    public class EntityData
    {
        public EntityMetadata Entity { get; set; }
        public List<AttributeMetadata> AvailableAttributes { get; set; } = new List<AttributeMetadata>();
    }

    /// <summary>
    /// Reads the entity metadata of the connected organisation.
    /// </summary>
    internal static class MetadataQueryHandler
    {
        /// <summary>
        /// Every entity that has at least one text attribute, keyed by its logical name, with its
        /// attributes loaded.
        /// </summary>
        internal static Dictionary<string, EntityData> GetAllSupportedTablesAndFields(CRMServiceHost Connection)
        {
            var response = (RetrieveAllEntitiesResponse)Connection.CRMService.Execute(new RetrieveAllEntitiesRequest
            {
                EntityFilters = EntityFilters.Entity | EntityFilters.Attributes,
                RetrieveAsIfPublished = true
            });

            var result = new Dictionary<string, EntityData>();
            foreach (EntityMetadata entity in response.EntityMetadata)
            {
                List<AttributeMetadata> textAttributes = (entity.Attributes ?? new AttributeMetadata[0])
                    .Where(a => a.AttributeType == AttributeTypeCode.String).ToList();
                if (textAttributes.Count > 0)
                {
                    result[entity.LogicalName] = new EntityData { Entity = entity, AvailableAttributes = textAttributes };
                }
            }
            return result;
        }
    }
}
