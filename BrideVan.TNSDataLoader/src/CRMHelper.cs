/*
 * Reads and rewrites the registration of one CRM plugin type and a few cached metadata lookups for
 * the loader. Saving an entity's configuration deletes that entity's existing steps for the plugin
 * type, then registers new Create, Update and Delete steps that carry the serialized
 * configuration. Activation and deactivation resolve the same entity's step IDs and change their
 * state one request at a time. The shared flag Unity.TNSEnabled decides whether newly created
 * steps are switched off right after creation. Unity.CRMEntityData supplies the metadata behind
 * the display-name and primary-key helpers. Bulk delete jobs clear stored records for an entity or
 * one field.
 */
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Metadata;
using Microsoft.Xrm.Sdk.Query;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Crm.Sdk.Messages;

namespace BrideVan.TNSDataLoader
{
    /// <summary>
    /// Static helpers that all go through Unity.ActiveConnection.CRMService, so a connection must
    /// be active before any call. Steps are recognised by joining to the plugin type named
    /// BrideVan.intelliCTi.ManageTnsEntries.
    /// </summary>
    static class CRMHelper
    {

        /// <summary>
        /// Checks if the intelli-TNS CRM Support Plugin is present in the attached CRM Instance with the minimal required version.
        /// </summary>
        /// <returns></returns>
        internal static bool IsTnsSupportPresent()
        {
            const string csMinimumRequiredVersion = "1.0.2.0";

            try
            {
                // Returns null when no plugin type with the expected name exists, which falls
                // through to the final return false below.
                Version vCurrentVersion = GetPluginTypeVersion();
                if (vCurrentVersion != null)
                {
                    Version vReqVersion = new Version(csMinimumRequiredVersion);
                    if (vCurrentVersion.CompareTo(vReqVersion) >= 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing or malformed version string on the plugin type,
                // is logged and reported as "not present" rather than thrown.
                Unity.Log(DataLoader.ToStringWithFaultDetails(ex));

                return false;
            }
            return false;
        }

        /// <summary>
        /// Retrieves all plugin steps for the intelli-TNS plugin registered for the attached CRM instance.
        /// </summary>
        /// <returns></returns>
        internal static EntityCollection GetPluginStepConfigs()
        {
            // On success the caller gets the service's collection, which may be empty; null is
            // returned only when the query threw.
            EntityCollection result = new EntityCollection();
            try
            {
                IOrganizationService service = Unity.ActiveConnection.CRMService;

                // The inner join to plugintype keeps only steps registered for the named plugin
                // type; the step ID comes back on each entity's Id even though only configuration
                // is requested.
                QueryExpression query = new QueryExpression
                {
                    EntityName = "sdkmessageprocessingstep",
                    // Retrieve the plugins configuration parameters.
                    ColumnSet = new ColumnSet(new string[] { "configuration" }),

                    LinkEntities =
                   {  //sdkmessageprocessingstep { plugintypeid } --> plugintype { plugintypeid }
                        new LinkEntity(  // Link sdkmessageprocessingstep to plugintype
                            "sdkmessageprocessingstep", // FromEntity
                            "plugintype", // ToEntity
                            "plugintypeid", // LinkFromAttribute
                            "plugintypeid", // LinkToAttribute
                            JoinOperator.Inner) // LinkType
                        {
                            LinkCriteria = new FilterExpression
                            {
                                FilterOperator = LogicalOperator.And,
                                Conditions = 
                                {
                                    new ConditionExpression(
                                        "name", //attributeName
                                        ConditionOperator.Equal, // operator="eq" 
                                        "BrideVan.intelliCTi.ManageTnsEntries") // value = "..."
                                }
                            }
                        }//end link to plugintype
                    }
                };

                result = service.RetrieveMultiple(query);
            }
            catch (Exception ex)
            {
                Unity.Log(DataLoader.ToStringWithFaultDetails(ex));

                // Null tells the caller the query failed, unlike an empty collection, which means
                // no steps are registered.
                result = null;
            }


            return result;
        }

        /// <summary>
        /// Retrieves all plugin steps for the intelli-TNS plugin for the given entity
        /// </summary>
        /// <param name="EntityName">indicated the entity (logical name) for which the plugin step IDs are retrieved</param>
        /// <returns></returns>
        internal static List<Guid> GetPluginStepIDs(string EntityName)
        {
            // An empty list means the plugin has no steps for this entity; null means the query
            // failed.
            List<Guid> result = new List<Guid>();

            EntityCollection collection = new EntityCollection();
            try
            {
                IOrganizationService service = Unity.ActiveConnection.CRMService;

                // Both joins are inner, so a step must belong to the named plugin type and to a
                // message filter whose primary entity equals EntityName; steps without a filter
                // are left out.
                QueryExpression query = new QueryExpression
                {
                    EntityName = "sdkmessageprocessingstep",
                    // Retrieve the plugins configuration parameters.
                    ColumnSet = new ColumnSet(new string[] { "sdkmessageprocessingstepid", "configuration" }),

                    LinkEntities =
                   {  //sdkmessageprocessingstep { plugintypeid } --> plugintype { plugintypeid }
                        new LinkEntity(  // Link sdkmessageprocessingstep to plugintype
                            "sdkmessageprocessingstep", // FromEntity
                            "plugintype", // ToEntity
                            "plugintypeid", // LinkFromAttribute
                            "plugintypeid", // LinkToAttribute
                            JoinOperator.Inner) // LinkType
                        {
                            LinkCriteria = new FilterExpression
                            {
                                FilterOperator = LogicalOperator.And,
                                Conditions = 
                                {
                                    new ConditionExpression(
                                        "name", //attributeName
                                        ConditionOperator.Equal, // operator="eq" 
                                        "BrideVan.intelliCTi.ManageTnsEntries") // value = "..."
                                }
                            }
                        }, //end link to plugintype

                        //sdkmessageprocessingstep { sdkmessagefilterid } --> sdkmessagefilter { sdkmessagefilterid }
                        new LinkEntity (
                            "sdkmessageprocessingstep", // FromEntity
                            "sdkmessagefilter", // ToEntity
                            "sdkmessagefilterid", // LinkFromAttribute
                            "sdkmessagefilterid", // LinkToAttribute
                            JoinOperator.Inner)
                        {
                            LinkCriteria = new FilterExpression
                            {
                                FilterOperator = LogicalOperator.And,
                                Conditions = 
                                {
                                    //Only plugins for the given entity
                                    new ConditionExpression(
                                        "primaryobjecttypecode", //attributeName
                                        ConditionOperator.Equal, // operator="eq" 
                                        EntityName) // value = EntityName
                                }
                            }
                        }//End Link to sdkmessagefilter                       
                    }
                };

                collection = service.RetrieveMultiple(query);

                foreach (Entity entity in collection.Entities)
                {
                    // Each step's primary key is copied out; the configuration column is retrieved
                    // but not used here.
                    result.Add(entity.GetAttributeValue<Guid>("sdkmessageprocessingstepid"));
                }
            }
            catch (Exception ex)
            {
                Unity.Log(DataLoader.ToStringWithFaultDetails(ex));

                // Callers such as ToggleProcessState receive this null directly, so the failure is
                // only visible in the log.
                result = null;
            }


            return result;
        }

        /// <summary>
        /// Retrieves all plugin steps for the intelli-TNS plugin for the given entity
        /// </summary>
        /// <param name="EntityName">indicated the entity (logical name) for which the plugin step IDs are retrieved</param>
        /// <returns></returns>
        internal static List<Entity> GetEntityPluginSteps(string EntityName)
        {
            // Same query as GetPluginStepIDs, but the whole step entities, with their
            // configuration, are handed back.
            List<Entity> result = new List<Entity>();

            EntityCollection collection = new EntityCollection();
            try
            {
                IOrganizationService service = Unity.ActiveConnection.CRMService;

                QueryExpression query = new QueryExpression
                {
                    EntityName = "sdkmessageprocessingstep",
                    // Retrieve the plugins configuration parameters.
                    ColumnSet = new ColumnSet(new string[] { "sdkmessageprocessingstepid", "configuration" }),

                    LinkEntities =
                   {  //sdkmessageprocessingstep { plugintypeid } --> plugintype { plugintypeid }
                        new LinkEntity(  // Link sdkmessageprocessingstep to plugintype
                            "sdkmessageprocessingstep", // FromEntity
                            "plugintype", // ToEntity
                            "plugintypeid", // LinkFromAttribute
                            "plugintypeid", // LinkToAttribute
                            JoinOperator.Inner) // LinkType
                        {
                            LinkCriteria = new FilterExpression
                            {
                                FilterOperator = LogicalOperator.And,
                                Conditions = 
                                {
                                    new ConditionExpression(
                                        "name", //attributeName
                                        ConditionOperator.Equal, // operator="eq" 
                                        "BrideVan.intelliCTi.ManageTnsEntries") // value = "..."
                                }
                            }
                        }, //end link to plugintype

                        //sdkmessageprocessingstep { sdkmessagefilterid } --> sdkmessagefilter { sdkmessagefilterid }
                        new LinkEntity (
                            "sdkmessageprocessingstep", // FromEntity
                            "sdkmessagefilter", // ToEntity
                            "sdkmessagefilterid", // LinkFromAttribute
                            "sdkmessagefilterid", // LinkToAttribute
                            JoinOperator.Inner)
                        {
                            LinkCriteria = new FilterExpression
                            {
                                FilterOperator = LogicalOperator.And,
                                Conditions = 
                                {
                                    //Only plugins for the given entity
                                    new ConditionExpression(
                                        "primaryobjecttypecode", //attributeName
                                        ConditionOperator.Equal, // operator="eq" 
                                        EntityName) // value = EntityName
                                }
                            }
                        }//End Link to sdkmessagefilter                       
                    }
                };

                collection = service.RetrieveMultiple(query);

                foreach (Entity entity in collection.Entities)
                {
                    result.Add(entity);
                }
            }
            catch (Exception ex)
            {
                Unity.Log(DataLoader.ToStringWithFaultDetails(ex));

                // As with the other lookups, null signals a failed query and an empty list signals
                // no matching steps.
                result = null;
            }


            return result;
        }

        /// <summary>
        /// Registers the built-in configurations for account, contact and lead from scratch.
        /// </summary>
        internal static void SetDefaultConfigurations()
        {
            // Must be set before saving: CreatePluginStepsForEntity deactivates the steps it has
            // just created whenever this flag is false.
            Unity.TNSEnabled = true;

            SaveConfiguration(Constants.DefaultAccountConfiguration);
            SaveConfiguration(Constants.DefaultContactConfiguration);
            SaveConfiguration(Constants.DefaultLeadConfiguration);
        }

        /// <summary>
        /// Replaces every step of the plugin type for Config.Name with freshly built ones.
        /// </summary>
        internal static void SaveConfiguration(EntityConfiguration Config)
        {
            string EntityType = Config.Name;
            // Set before the steps are built so that the InterfaceID is part of the serialized
            // configuration stored on each step.
            Config.InterfaceID = Constants.InterfaceID;

            //Step 1: Delete all steps for the entity
            DeletePluginStepsForEntity(EntityType);
            //Step 2: Create new steps for the new configuration
            CreatePluginStepsForEntity(EntityType, Config);
        }


        /// <summary>
        /// Each configuration is handled independently; an exception from one entity stops the
        /// loop, leaving later entities unchanged.
        /// </summary>
        internal static void ActivatePluginStepsForAllEntities(List<EntityConfiguration> ConfigList)
        {
            foreach (EntityConfiguration Config in ConfigList)
            {
                ActivatePluginStepsForEntity(Config);
            }
        }

        internal static void ActivatePluginStepsForEntity(EntityConfiguration Config)
        {
            // Passing false to Disable sets the steps to state 0 with status 1.
            ToggleProcessState(false, GetPluginStepIDs(Config.Name));
        }

        internal static void DeactivatePluginStepsForAllEntities(List<EntityConfiguration> ConfigList)
        {
            foreach (EntityConfiguration Config in ConfigList)
            {
                DeactivatePluginStepsForEntity(Config);
            }
        }

        internal static void DeactivatePluginStepsForEntity(EntityConfiguration Config)
        {
            // Passing true to Disable sets the steps to state 1 with status 2.
            ToggleProcessState(true, GetPluginStepIDs(Config.Name));
        }

        /// <summary>
        /// Issues one SetStateRequest per step ID; an empty list does nothing, and a failing
        /// request throws and leaves the remaining steps untouched.
        /// </summary>
        private static void ToggleProcessState(bool Disable, List<Guid> PluginIDs)
        {
            // Default pair for enabling a step; both values are overwritten together below so
            // state and status always match.
            int StateCode = 0;
            int StatusCode = 1;

            if (Disable == true)
            {
                StateCode = 1;
                StatusCode = 2;
            }

            foreach (Guid PluginID in PluginIDs)
            {
                Unity.ActiveConnection.CRMService.Execute(new SetStateRequest
                {
                    EntityMoniker = new EntityReference("sdkmessageprocessingstep", PluginID),
                    State = new OptionSetValue(StateCode),
                    Status = new OptionSetValue(StatusCode)
                });
            }
        }

        /// <summary>
        /// Removes every step of the plugin type whose message filter targets EntityType, whatever
        /// its message.
        /// </summary>
        internal static void DeletePluginStepsForEntity(string EntityType)
        {
            IOrganizationService service = Unity.ActiveConnection.CRMService;

            QueryExpression query = new QueryExpression
            {
                EntityName = "sdkmessageprocessingstep",
                // Retrieve the plugins configuration parameters.
                ColumnSet = new ColumnSet(true),

                LinkEntities =
                {  //sdkmessageprocessingstep { plugintypeid } --> plugintype { plugintypeid }
                    new LinkEntity(  // Link sdkmessageprocessingstep to plugintype
                        "sdkmessageprocessingstep", // FromEntity
                        "plugintype", // ToEntity
                        "plugintypeid", // LinkFromAttribute
                        "plugintypeid", // LinkToAttribute
                        JoinOperator.Inner) // LinkType
                    {
                        LinkCriteria = new FilterExpression
                        {
                            FilterOperator = LogicalOperator.And,
                            Conditions = 
                            {
                                new ConditionExpression(
                                    "name", //attributeName
                                    ConditionOperator.Equal, // operator="eq" 
                                    "BrideVan.intelliCTi.ManageTnsEntries") // value = "..."
                            }
                        }
                    }, //end link to plugintype

                    //sdkmessageprocessingstep { sdkmessagefilterid } --> sdkmessagefilter { sdkmessagefilterid }
                    new LinkEntity (
                        "sdkmessageprocessingstep", // FromEntity
                        "sdkmessagefilter", // ToEntity
                        "sdkmessagefilterid", // LinkFromAttribute
                        "sdkmessagefilterid", // LinkToAttribute
                        JoinOperator.Inner)
                    {
                        LinkCriteria = new FilterExpression
                        {
                            FilterOperator = LogicalOperator.And,
                            Conditions = 
                            {
                                //Only plugins for the given entity
                                new ConditionExpression(
                                    "primaryobjecttypecode", //attributeName
                                    ConditionOperator.Equal, // operator="eq" 
                                    EntityType) // value = "..."                                    
                            }
                        }
                    }//End Link to sdkmessagefilter                       
                }
            };

            // Only the query is guarded; a failed query is logged and nothing is deleted.
            EntityCollection result = new EntityCollection();
            try
            {
                result = service.RetrieveMultiple(query);
            }
            catch (Exception ex)
            {
                Unity.Log(DataLoader.ToStringWithFaultDetails(ex));

                result = null;
            }

            if (result != null)
            {
                for (int i = 0; i < result.Entities.Count; i++)
                {
                    // Delete calls are not guarded, so a failure here propagates to the caller
                    // after the earlier steps are already gone.
                    service.Delete("sdkmessageprocessingstep", result.Entities[i].Id);
                }
            }
        }

        /// <summary>
        /// Registers one step each for Create, Update and Delete; a message that cannot be resolved
        /// is skipped without error.
        /// </summary>
        internal static void CreatePluginStepsForEntity(string EntityType, EntityConfiguration Config)
        {
            CreatePluginStepForEntity(EntityType, Config, SdkMessageName.Create);
            CreatePluginStepForEntity(EntityType, Config, SdkMessageName.Update);
            CreatePluginStepForEntity(EntityType, Config, SdkMessageName.Delete);

            // Steps are always created enabled and then switched off here, because the create
            // request sets no state of its own.
            if (Unity.TNSEnabled == false)
            {
                //Deactivate all plugin steps, if TNS is disabled
                DeactivatePluginStepsForEntity(Config);
            }
        }

        /// <summary>
        /// Builds and creates one step; if the plugin type, message or message filter cannot be
        /// found, it returns without creating anything.
        /// </summary>
        internal static void CreatePluginStepForEntity(string EntityType, EntityConfiguration Config, SdkMessageName MessageType)
        {
            Entity step = new Entity("sdkmessageprocessingstep");

            Guid PluginTypyId = GetPluginTypeId();
            if (PluginTypyId != Guid.Empty)
            { step["plugintypeid"] = new EntityReference("plugintype", PluginTypyId); }
            else { return; }

            // Stage 40 is the post-operation stage, so the plugin runs after the core operation on
            // the record.
            step["stage"] = new OptionSetValue(40);

            Guid MessageID = GetMessageId(MessageType);
            if (MessageID != Guid.Empty)
            { step["sdkmessageid"] = new EntityReference("sdkmessage", MessageID); }
            else { return; }

            // Resolves the message ID again internally and looks for the filter pairing it with
            // EntityType.
            Guid MessageFilterID = GetSdkMessageFilterId(EntityType, MessageType);
            if (MessageFilterID != Guid.Empty)
            { step["sdkmessagefilterid"] = new EntityReference("sdkmessagefilter", MessageFilterID); }
            else { return; }

            // The plugin reads its settings from this configuration string, produced by the
            // EntityConfiguration's ToString.
            step["configuration"] = Config.ToString();
            step["rank"] = 1;
            // The Update step for contact, for example, is named
            // "BrideVan.intelliCTi.ManageTnsEntries: Update of contact".
            step["name"] = string.Format("{0}: {1} of {2}",
                "BrideVan.intelliCTi.ManageTnsEntries",
                MessageType.ToString(),
                EntityType);
            // Deployment 0 registers the step for the server only, and mode 0 makes it
            // synchronous; asyncautodelete is therefore set to false.
            step["supporteddeployment"] = new OptionSetValue(0);
            step["mode"] = new OptionSetValue(0);
            step["asyncautodelete"] = false;

            // Only fields with Recognition set are listed; for example fields telephone1 and
            // mobilephone yield "telephone1,mobilephone".
            IEnumerable<string> FAs = from f in Config.Fields where f.Recognition select f.Name;
            // With no recognised fields the attribute stays unset, so an Update step fires on a
            // change to any attribute.
            if (FAs.Count() > 0)
            {
                string InterestedFieldAttributes = string.Join(",", FAs);
                step["filteringattributes"] = InterestedFieldAttributes;
            }

            Unity.ActiveConnection.CRMService.Create(step);
        }

        /// <summary>
        /// Returns the first filter that pairs the entity with the message, or Guid.Empty when
        /// there is none.
        /// </summary>
        private static Guid GetSdkMessageFilterId(string EntityName, SdkMessageName MessageName)
        {
            IOrganizationService service = Unity.ActiveConnection.CRMService;

            QueryExpression query = new QueryExpression
            {
                EntityName = "sdkmessagefilter",
                ColumnSet = new ColumnSet(new string[] { "sdkmessagefilterid" }),
                Criteria = new FilterExpression
                {
                    Conditions =
                    {
                        new ConditionExpression("primaryobjecttypecode", ConditionOperator.Equal, EntityName),
                        new ConditionExpression("sdkmessageid", ConditionOperator.Equal, GetMessageId(MessageName))
                    }
                }
            };
            // Errors from the service are not caught here and reach the caller of
            // CreatePluginStepForEntity.
            EntityCollection ec = service.RetrieveMultiple(query);

            if (ec.Entities.Count <= 0) { return Guid.Empty; }
            return ec.Entities[0].Id;
        }

        /// <summary>
        /// Matches the message by name using the enum member's text, for example "Update".
        /// </summary>
        private static Guid GetMessageId(SdkMessageName MessageName)
        {
            IOrganizationService service = Unity.ActiveConnection.CRMService;

            QueryExpression query = new QueryExpression
            {
                EntityName = "sdkmessage",
                ColumnSet = new ColumnSet(new string[] { "sdkmessageid" }),
                Criteria = new FilterExpression
                {
                    Conditions =
                    {
                        new ConditionExpression("name", ConditionOperator.Equal, MessageName.ToString())
                    }
                }
            };
            EntityCollection ec = service.RetrieveMultiple(query);

            // Guid.Empty stands for "not found" and makes CreatePluginStepForEntity skip the step.
            if (ec.Entities.Count <= 0) { return Guid.Empty; }
            return ec.Entities[0].Id;

        }

        /// <summary>
        /// Takes the first plugin type with this name; Guid.Empty means the plugin is not
        /// registered.
        /// </summary>
        private static Guid GetPluginTypeId()
        {
            IOrganizationService service = Unity.ActiveConnection.CRMService;

            QueryExpression query = new QueryExpression
            {
                EntityName = "plugintype",
                ColumnSet = new ColumnSet(new string[] { "plugintypeid" }),
                Criteria = new FilterExpression
                {
                    Conditions =
                    {
                        new ConditionExpression("name", ConditionOperator.Equal, "BrideVan.intelliCTi.ManageTnsEntries")
                    }
                }
            };
            EntityCollection ec = service.RetrieveMultiple(query);

            if (ec.Entities.Count <= 0) { return Guid.Empty; }
            return ec.Entities[0].Id;
        }


        /// <summary>
        /// Returns null when the plugin type is absent; otherwise parses its version text, which
        /// throws if the text is missing or not a valid version.
        /// </summary>
        private static Version GetPluginTypeVersion()
        {
            IOrganizationService service = Unity.ActiveConnection.CRMService;

            QueryExpression query = new QueryExpression
            {
                EntityName = "plugintype",
                ColumnSet = new ColumnSet(new string[] { "version" }),
                Criteria = new FilterExpression
                {
                    Conditions =
                    {
                        new ConditionExpression("name", ConditionOperator.Equal, "BrideVan.intelliCTi.ManageTnsEntries")
                    }
                }
            };
            EntityCollection ec = service.RetrieveMultiple(query);

            if (ec.Entities.Count <= 0) { return null; }
            return new Version((string)ec.Entities[0]["version"]);
        }

        /// <summary>
        /// Looks up the user-localized label in the cached metadata, falling back to the logical
        /// name when the cache, the entry or the label is missing.
        /// </summary>
        internal static string GetEntityDisplayName(string EntityLogicalName)
        {
            string DisplayName = EntityLogicalName;

            if (Unity.CRMEntityData == null) { return EntityLogicalName; }

            if (Unity.CRMEntityData.ContainsKey(EntityLogicalName))
            {
                EntityData CRMEntity = new EntityData();
                // The placeholder instance is replaced by the dictionary's value; the null check
                // below guards an entry stored as null.
                Unity.CRMEntityData.TryGetValue(EntityLogicalName, out CRMEntity);
                if (CRMEntity != null)
                {
                    DisplayName = CRMEntity.Entity.DisplayName.UserLocalizedLabel != null ?
                        CRMEntity.Entity.DisplayName.UserLocalizedLabel.Label.ToString() : CRMEntity.Entity.LogicalName.ToString();
                }
            }

            // Capitalised in every path except the early return above; for example "account" with
            // no label becomes "Account".
            return UppercaseFirst(DisplayName);
        }

        /// <summary>
        /// Reads the primary key attribute from cached metadata when it is there.
        /// </summary>
        internal static string GetEntityPrimaryID(string EntityLogicalName)
        {
            // Without cached metadata for the entity, the usual "<entity>id" is assumed.
            string EntityIdField = string.Format("{0}id", EntityLogicalName);

            // Without a cache, "contact" yields "contactid".
            if (Unity.CRMEntityData == null) { return EntityIdField; }

            if (Unity.CRMEntityData.ContainsKey(EntityLogicalName))
            {
                EntityData CRMEntity = new EntityData();
                Unity.CRMEntityData.TryGetValue(EntityLogicalName, out CRMEntity);
                if (CRMEntity != null)
                {
                    // Falls back to the same "<entity>id" form when the metadata has no primary
                    // key attribute.
                    EntityIdField = CRMEntity.Entity.PrimaryIdAttribute != null ?
                        CRMEntity.Entity.PrimaryIdAttribute : string.Format("{0}id", EntityLogicalName);
                }
            }

            return EntityIdField;
        }

        /// <summary>
        /// Searches the cached attribute metadata of the entity for the field and returns its
        /// label, or the field's logical name if either is missing.
        /// </summary>
        internal static string GetFieldDisplayName(string EntityLogicalName, string FieldLogicalName)
        {
            string DisplayName = FieldLogicalName;

            if (Unity.CRMEntityData == null) { return FieldLogicalName; }

            if (Unity.CRMEntityData.ContainsKey(EntityLogicalName))
            {
                EntityData CRMEntity = new EntityData();
                Unity.CRMEntityData.TryGetValue(EntityLogicalName, out CRMEntity);
                if (CRMEntity != null)
                {
                    // A linear scan that stops at the first attribute with the same logical name;
                    // no match keeps FieldLogicalName.
                    foreach (AttributeMetadata AM in CRMEntity.AvailableAttributes)
                    {
                        if (AM.LogicalName.ToString() == FieldLogicalName)
                        {
                            DisplayName = AM.DisplayName.UserLocalizedLabel != null ?
                                AM.DisplayName.UserLocalizedLabel.Label.ToString() : AM.LogicalName.ToString();

                            break;
                        }
                    }
                }
            }

            // For example an unlabelled field "telephone1" becomes "Telephone1".
            return UppercaseFirst(DisplayName);
        }

        /// <summary>
        /// Uppercases only the first character with the current culture and leaves the rest as it
        /// is.
        /// </summary>
        internal static string UppercaseFirst(string s)
        {
            // Check for empty string.
            if (string.IsNullOrEmpty(s))
            {
                // Null and empty input both return an empty string, never null.
                return string.Empty;
            }
            // Return char and concat substring.
            return char.ToUpper(s[0]) + s.Substring(1);
        }

        /// <summary>
        /// An empty field name selects the branch that matches records by entity type alone.
        /// </summary>
        internal static Guid DeleteRecordsFromTNSForEntity(string EntityName)
        {
            return DeleteRecordsFromTNSForField(EntityName, string.Empty);
        }

        /// <summary>
        /// Submits a server-side bulk delete job and returns its ID; the records are removed later,
        /// when the job runs, not before this method returns.
        /// </summary>
        internal static Guid DeleteRecordsFromTNSForField(string EntityName, string FieldName)
        {
            BulkDeleteRequest BDRequest = new BulkDeleteRequest();
            // For example EntityName "contact" with FieldName "mobilephone" names the job "Delete
            // intelli-TNS Records (contact : mobilephone)", while an empty FieldName gives
            // "(contact : )".
            if (string.IsNullOrEmpty(FieldName))
            {
                // Empty recipient lists and an empty recurrence pattern make this a single run
                // with no notifications.
                BDRequest = new BulkDeleteRequest
                {
                    JobName = string.Format("Delete intelli-TNS Records ({0} : {1})", EntityName, FieldName),
                    ToRecipients = new Guid[] { },
                    CCRecipients = new Guid[] { },
                    RecurrencePattern = string.Empty,
                    QuerySet = new QueryExpression[]
                    {
                        new QueryExpression
                        {
                            // Matches every record for the entity type, regardless of its number
                            // type.
                            EntityName = "qgcti_intellitns",
                            Criteria = new FilterExpression
                            {
                                Conditions =
                                {
                                    new ConditionExpression
                                    {
                                        AttributeName = "qgcti_entitytype",
                                        Operator = ConditionOperator.Equal,
                                        Values = { EntityName }
                                    }
                                }
                            }
                        }
                    }
                };
            }
            else
            {
                BDRequest = new BulkDeleteRequest
                {
                    JobName = string.Format("Delete intelli-TNS Records ({0} : {1})", EntityName, FieldName),
                    ToRecipients = new Guid[] { },
                    CCRecipients = new Guid[] { },
                    RecurrencePattern = string.Empty,
                    QuerySet = new QueryExpression[]
                    {
                        new QueryExpression
                        {
                            // Both conditions must match: records of this entity type whose number
                            // type equals FieldName.
                            EntityName = "qgcti_intellitns",
                            Criteria = new FilterExpression
                            {
                                Conditions =
                                {
                                    new ConditionExpression
                                    {
                                        AttributeName = "qgcti_entitytype",
                                        Operator = ConditionOperator.Equal,
                                        Values = { EntityName }
                                    },
                                    new ConditionExpression
                                    {
                                        AttributeName = "qgcti_numbertype",
                                        Operator = ConditionOperator.Equal,
                                        Values = { FieldName }
                                    }
                                }
                            }
                        }
                    }
                };
            }

            // The request is not guarded, so a rejected job throws to the caller instead of
            // returning an empty ID.
            BulkDeleteResponse response = (BulkDeleteResponse)Unity.ActiveConnection.CRMService.Execute(BDRequest);

            //You can use response.JobId to monitor the job's progress
            return response.JobId;
        }
    }
}
