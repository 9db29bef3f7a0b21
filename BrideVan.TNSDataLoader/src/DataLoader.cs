/*
 * Loads phone numbers from Dynamics CRM records into rows of the qgcti_intellitns entity, one
 * configured entity at a time, and reports progress on a SyncScreen. Initialise stores the service
 * host. StartLoad then checks the host and the TNS entity, and calls LoadEntity for each
 * configuration. LoadEntity first bulk-deletes the TNS rows whose parent record changed since
 * LastSyncDate, then pages through those changed records and batches one create for each non-blank
 * recognised phone field. The static ProcessRC is shared by these methods: several of them set it
 * to ErrorFailure, and StartLoad and the paging loop read it to stop. After each entity, StartLoad
 * moves LastSyncDate forward and saves the configuration.
 */
namespace BrideVan.TNSDataLoader
{
    using System;
    using System.Collections.Generic;
    using System.Web.Services.Protocols;
    using System.Linq;
    using System.Text;

    using Microsoft.Crm.Sdk.Messages;
    using Microsoft.Xrm.Sdk;
    using Microsoft.Xrm.Sdk.Messages;
    using Microsoft.Xrm.Sdk.Query;
    using Microsoft.Xrm.Sdk.Metadata;

    using BrideVan.intelliCTi.NumberSupport;
    using System.Windows.Forms;
    using System.ServiceModel;
    using Components.Dynamics;

    /// <summary>
    /// Loads TNS data into Microsoft Dynamics CRM.
    /// </summary>
    internal static class DataLoader
    {
        /// <summary>
        /// Set only by Initialise, and every CRM call in this class goes through its CRMService.
        /// StartLoad refuses to run while it is null, but the other methods use it without that
        /// check.
        /// </summary>
        private static CRMServiceHost myCRMServiceHost;

        /// <summary>
        /// Run status shared by every loading method here. StartLoad resets it to CompletedOK
        /// before the entity loop. Failures set it to ErrorFailure, and nothing in this class sets
        /// it back during a run. The paging loop and the sync-date logic read it, and StartLoad
        /// stops with Cancelled whenever it holds that value after an entity.
        /// </summary>
        internal static ProcessReturn ProcessRC;

        /// <summary>
        /// Class constructor
        /// </summary>
        static DataLoader()
        {
        }

        /// <summary>
        /// Must be called before StartLoad or any member that talks to CRM. It only stores the host
        /// and sends nothing to the server.
        /// </summary>
        internal static void Initialise(CRMServiceHost CRMServiceHost)
        {
            myCRMServiceHost = CRMServiceHost;
        }

        /// <summary>
        /// Loads TNS List Records into Dynamics
        /// </summary>
        internal static ProcessReturn StartLoad(SyncScreen RelatedForm, Dictionary<Guid, TNSSyncEntityControl> ProcessControls)
        {
            ListViewItem lvRowItem = null;

            // Output rows from any previous run are cleared before this run adds its own.
            RelatedForm.ClearOuput();

            // The row is shown as in progress and later updated in place through the returned
            // item, which is why lvRowItem is kept.
            lvRowItem = RelatedForm.ShowOutput("CRM Connection", "Verifying connection to Dynamics CRM Server...", "GreenC");

            // Only checks that Initialise stored a host; no request reaches the server at this
            // point.
            if (myCRMServiceHost != null)
            {
                RelatedForm.UpdateOutput(lvRowItem, "CRM Connection", "Connection to Dynamics CRM Server verified.", "GreenS");
            }
            else
            {
                RelatedForm.ShowOutput("CRM Connection", "Dynamics CRM Server Connection failure: Connection no longer exists", "RedT");
                // Returns before ProcessRC is reset to CompletedOK, so the field keeps whatever
                // value it held.
                return ProcessReturn.ErrorFailure;
            }

            // Check for intelli-TNS Support Entity
            //
            lvRowItem = RelatedForm.ShowOutput("CRM Connection", "Verifying connection to Dynamics CRM Server...", "GreenC");

            // CheckTnsSupport asks CRM for the metadata of the qgcti_intellitns entity. False
            // means that request failed, and for non-SOAP errors it has already shown a message
            // and set ProcessRC.
            if (CheckTnsSupport(RelatedForm))
            {
                RelatedForm.UpdateOutput(lvRowItem, "CRM Connection", "intelli-TNS Support verified.", "GreenS");
            }
            else
            {
                RelatedForm.ShowOutput("Load Failure", "intelli-TNS Support was not found in Dynamics, please install before trying again.", "RedT");

                RelatedForm.SetStatusText("Data load stopped due to failure.");

                return ProcessReturn.ErrorFailure;
            }

            RelatedForm.SetStatusText("Loading Data...");

            // Load TNS List Data
            //
            ProcessRC = ProcessReturn.CompletedOK;

            // Entities load one after another, and each one's LastSyncDate is set and saved before
            // the next starts. A later failure or cancel therefore leaves progress already saved
            // for earlier entities in place.
            foreach (Guid configKey in ProcessControls.Keys)
            {
                // Do the Data Load
                RelatedForm.ReportDataLoaderProgress(50, ProcessControls[configKey]);
                // LoadEntity sets ProcessRC itself on failure, so ProcessRC is read only after the
                // call. Records processed without failure (Cancelled included) take the last
                // processed modifiedon. No records with CompletedOK take the current UTC time.
                // Every other case leaves LastSyncDate unchanged.
                if (LoadEntity(ProcessControls[configKey].Config, RelatedForm).EntityCount > 0 && ProcessRC != ProcessReturn.ErrorFailure)
                {
                    // Records are paged in ascending modifiedon order, so LastEntitySyncRef holds
                    // the modifiedon of the last record processed. The next run's "modifiedon gt"
                    // filters then start after it. The value is static and shared by all entities,
                    // but it is only read here when this entity processed at least one record and
                    // its load did not fail.
                    ProcessControls[configKey].Config.LastSyncDate = Unity.LastEntitySyncRef;
                }
                else if (ProcessRC == ProcessReturn.CompletedOK)
                {
                    // Nothing new since the last sync: set date to right now (in UTC, as modifiedon)!
                    ProcessControls[configKey].Config.LastSyncDate = DateTime.UtcNow;
                }
                // Progress is reported at 50 before the entity's load and at 100 after it.
                RelatedForm.ReportDataLoaderProgress(100, ProcessControls[configKey]);
                // The configuration is saved before ProcessRC is checked below. A failed load, or a
                // cancelled one that processed no record, keeps the LastSyncDate it had, so the
                // next run loads those records again.
                CRMHelper.SaveConfiguration(ProcessControls[configKey].Config);

                // CompletedOK matches no case, so the loop moves on to the next entity. The other
                // two values end the run after this entity's configuration has been saved.
                switch (ProcessRC)
                {
                    case ProcessReturn.Cancelled:   // PROCESS CANCELLED
                        RelatedForm.ShowOutput("Cancel Request", "Data load process was cancelled.", "RedT");
                        RelatedForm.SetStatusText("Data load process was cancelled.");
                        return ProcessReturn.Cancelled;
                    case ProcessReturn.ErrorFailure:
                        RelatedForm.ShowOutput("Load Failure", "Data load process stopped due to failure.", "RedT");
                        RelatedForm.SetStatusText("Data load stopped due to failure.");
                        return ProcessReturn.ErrorFailure;
                }
            }

            // Reached only when every entity finished with ProcessRC still CompletedOK. An empty
            // ProcessControls reaches it at once.
            RelatedForm.ShowOutput("Data Load", "Data load completed successfully.", "GreenS");

            RelatedForm.SetStatusText("Data load completed successfully.");

            return ProcessReturn.CompletedOK;
        }

        /// <summary>
        /// Count all records that match criteria so that we know a total for progress tracking purposes
        /// </summary>
        internal static int GetEntityRecordCount(string entityTypeName, string countAttributeName)
        {
            try
            {
                int repCount = -1;

                // Counts every record of the entity with no filter. The count is taken on the
                // given attribute through a fetch aggregate.
                string countFetchXML = string.Format(@"<fetch distinct='false' mapping='logical' aggregate='true' version='1.0'>
								    <entity name='{0}'>
								    <attribute name='{1}' aggregate='count' alias='rec_count' />
							  </entity>
						  </fetch>", entityTypeName, countAttributeName);

                EntityCollection ec = myCRMServiceHost.CRMService.RetrieveMultiple(new FetchExpression(countFetchXML));

                if ((ec != null) && (ec.Entities.Count > 0))
                {
                    // An aggregate count comes back as one entity whose rec_count alias holds an
                    // AliasedValue wrapping the integer count.
                    repCount = (int)((AliasedValue)ec.Entities[0]["rec_count"]).Value;
                }

                // Stays -1 when the aggregate query returns no row, so callers can't tell that
                // case from a failure.
                return repCount;
            }
            catch (Exception exc)
            {
                Unity.Log(exc.ToStringWithFaultDetails());
                // Any failure, including a host that was never set, is logged and returned as -1
                // rather than thrown.
                return -1;
            }
        }

        /// <summary>
        /// Counts records modified after modifiedOn, and only active ones (statecode 0) when
        /// onlyActive is set. It uses the same criteria as the paged query in LoadEntity, so the
        /// total matches the records to be processed. Returns -1 on no result or any failure.
        /// </summary>
        private static int GetEntityRecordCount(string entityTypeName, string countAttributeName, DateTime modifiedOn, bool onlyActive)
        {
            try
            {
                int repCount = -1;

                // The template keeps its {0} to {2} placeholders until the optional statecode
                // condition has been appended inside the same filter. One string.Format then fills
                // them all.
                string countFetchXML = @"<fetch distinct='false' mapping='logical' aggregate='true' version='1.0'>
								    <entity name='{0}'>
								    <attribute name='{1}' aggregate='count' alias='rec_count' />
                                    <filter>
                                        <condition attribute='modifiedon' operator='gt' value='{2}' />";
                // A fetch filter without a type attribute combines its conditions with and. The
                // active-only count is therefore records that meet both conditions.
                if (onlyActive)
                {
                    countFetchXML += @"            <condition attribute='statecode' operator='eq' value='0' />";
                }
                countFetchXML += @"        </filter>
								    </entity>
							    </fetch>";

                // The fetch condition takes modifiedOn in UTC, in the culture-free "u" format,
                // with seconds as the finest precision. Sub-second parts of modifiedOn are dropped
                // from the fetch condition.
                string fetchXMLFormatted = string.Format(countFetchXML, entityTypeName, countAttributeName, modifiedOn.ToUniversalTime().ToString("u"));

                EntityCollection ec = myCRMServiceHost.CRMService.RetrieveMultiple(new FetchExpression(fetchXMLFormatted));

                if ((ec != null) && (ec.Entities.Count > 0))
                {
                    repCount = (int)((AliasedValue)ec.Entities[0]["rec_count"]).Value;
                }

                return repCount;
            }
            catch (Exception exc)
            {
                Unity.Log(exc.ToStringWithFaultDetails());
                return -1;
            }
        }

        /// <summary>
        /// Loads TNS Records for the specified entity 
        /// </summary>
        /// <returns>Summary object</returns>
        private static LoadSummary LoadEntity(EntityConfiguration Configuration, SyncScreen RelatedForm)
        {
            // Holds this entity's counts. LoadTNSForCRMEntityList adds to it page by page, and
            // StartLoad reads its EntityCount to pick the new sync date.
            LoadSummary TNSLoadResult = new LoadSummary();

            ListViewItem lvRowItem = null;

            string CRMEntityName = Configuration.Name;
            string IDFieldProperty = Configuration.PrimaryIDAttribute;
            string CRMEntityDisplay = Configuration.DisplayName;
            // The plural is the display name with an s appended, for example Contact gives
            // Contacts. It is used only in messages.
            string CRMEntityPluralDisplay = string.Format("{0}s", Configuration.DisplayName);
            // Captured once here. StartLoad changes LastSyncDate only after this method returns,
            // so the delete, the count and the query all share this cut-off.
            DateTime modifiedOn = Configuration.LastSyncDate;

            //Delete TNS for entity
            DeleteTNSForEntity(RelatedForm, Configuration.LastSyncDate, Configuration.Name, Configuration.PrimaryIDAttribute);

            // Count all records
            lvRowItem = RelatedForm.ShowOutput(string.Format("CRM {0}", CRMEntityDisplay), string.Format("Determining number of CRM {0} to process...", CRMEntityPluralDisplay), "BlueT");

            // The count never throws, because failures come back as -1. That -1 is then shown as
            // the total in the progress messages.
            int totalRecords = 0;

            try
            {
                totalRecords = GetEntityRecordCount(CRMEntityName, IDFieldProperty, modifiedOn, Unity.OnlyActiveRecords);
                RelatedForm.UpdateOutput(lvRowItem, string.Format("CRM {0}", CRMEntityDisplay), string.Format("CRM {0} to be Processed: {1}", CRMEntityDisplay, totalRecords), "BlueC");

                // Create a List of the fields we are dealing with
                List<string> entityAttributes = new List<string>();
                // The primary ID supplies the parent id for each TNS row and modifiedon supplies
                // the sync reference, so both are fetched besides the configured fields.
                entityAttributes.Add(IDFieldProperty);
                entityAttributes.Add("modifiedon");
                foreach (EntityField ef in Configuration.Fields)
                {
                    entityAttributes.Add(ef.Name);
                }

                // Create Query for all records
                var query = new QueryExpression
                {
                    EntityName = CRMEntityName,
                    ColumnSet = new ColumnSet(entityAttributes.ToArray()),
                    Criteria =
                    {
                        Conditions =
                        {
                            new ConditionExpression("modifiedon",ConditionOperator.GreaterThan, modifiedOn),
                        },
                    },
                    PageInfo = new PagingInfo
                    {
                        Count = Unity.RecordPageSize,
                        PageNumber = 1,
                        PagingCookie = null,
                    },
                };
                // Ascending modifiedon order makes the last record processed carry the latest
                // modifiedon seen so far.
                query.AddOrder("modifiedon", OrderType.Ascending);

                //Only process Active Records if User has requested
                if (Unity.OnlyActiveRecords)
                {
                    Unity.Log(@"NOTE: Only processing ACTIVE records");
                    // Mirrors the onlyActive condition of the count query, so totalRecords and the
                    // pages cover the same records.
                    query.Criteria.AddCondition(new ConditionExpression("statecode", ConditionOperator.Equal, 0));
                }

                // This row is passed down and updated after every page, then removed once paging
                // ends.
                lvRowItem = RelatedForm.ShowOutput("intelli-TNS Update", string.Format("Processing CRM {0}...", CRMEntityPluralDisplay), "BlueT");

                // Cancellation and failure (of the delete above or of a page's batch) are only seen
                // between pages. A page that has already been retrieved is fully processed first.
                while (ProcessRC == ProcessReturn.CompletedOK)
                {
                    // Returns up to Unity.RecordPageSize records for the current PageNumber and
                    // PagingCookie.
                    EntityCollection entityPage = myCRMServiceHost.CRMService.RetrieveMultiple(query);

                    // An empty page adds nothing to the summary, but MoreRecords is still checked
                    // below.
                    if ((entityPage != null) && (entityPage.Entities.Count > 0))
                    {
                        // The summary is passed by ref and also returned and stored back, so its
                        // counts build up across pages.
                        TNSLoadResult = LoadTNSForCRMEntityList(Configuration, entityPage.Entities, CRMEntityPluralDisplay, IDFieldProperty, 
                            ref TNSLoadResult, RelatedForm, totalRecords, lvRowItem);
                    }

                    if (Unity.LoggingEnabled)
                    {
                        Unity.Log(string.Format(@"entityPage.MoreRecords = {0}", entityPage.MoreRecords));
                        Unity.Log(string.Format(@"query.PageInfo.PageNumber = {0}", query.PageInfo.PageNumber));
                        Unity.Log(string.Format(@"entityPage.PagingCookie = {0}", entityPage.PagingCookie));
                    }

                    // The page number and cookie move forward only when more records exist. The
                    // next RetrieveMultiple uses the cookie to continue after this page.
                    if (!entityPage.MoreRecords)
                    {
                        break;
                    }
                    else
                    {
                        query.PageInfo.PageNumber++;
                        query.PageInfo.PagingCookie = entityPage.PagingCookie;
                    }

                    // A missing cookie with records still left stops paging with a message.
                    // ProcessRC is not changed here, so StartLoad treats the entity as loaded up
                    // to its last processed record.
                    if (entityPage.PagingCookie == null)
                    {
                        RelatedForm.ShowOutput(string.Format("CRM {0}", CRMEntityPluralDisplay), string.Format("ERROR! - Paging of CRM {0} failed", CRMEntityPluralDisplay), "RedT");
                        break;
                    }
                }

                // The per-page progress row gives way to the summary row shown next.
                RelatedForm.RemoveOutputItem(lvRowItem);

                // Show Summary
                RelatedForm.ShowOutput("intelli-TNS Update", string.Format("CRM {0} Telephone Numbers Captured: {1}", CRMEntityDisplay, TNSLoadResult.TNSNumberCount), "BlueS");

                return TNSLoadResult;
            }
            catch (SoapException ex)
            {
                Unity.Log(ex.ToStringWithFaultDetails());

                // The SOAP fault detail text is shown when it is present; otherwise the exception
                // message is shown.
                if ((ex.Detail != null) && (!(string.IsNullOrEmpty(ex.Detail.InnerText))))
                {
                    RelatedForm.ShowOutput(string.Format("CRM {0}", CRMEntityPluralDisplay), string.Format("ERROR! - Loading of CRM {0} failed: {1}", CRMEntityPluralDisplay, ex.Detail.InnerText), "RedT");
                }
                else
                {
                    RelatedForm.ShowOutput(string.Format("CRM {0}", CRMEntityPluralDisplay), string.Format("ERROR! - Loading of CRM {0} failed: {1}", CRMEntityPluralDisplay, ex.Message), "RedT");
                }

                // ErrorFailure makes StartLoad keep the old LastSyncDate and end the run after
                // saving this configuration.
                ProcessRC = ProcessReturn.ErrorFailure;

                // Counts gathered before the failure are still returned.
                return TNSLoadResult;
            }
            catch (Exception exc)
            {
                Unity.Log(exc.ToStringWithFaultDetails());

                RelatedForm.ShowOutput(string.Format("CRM {0}", CRMEntityPluralDisplay), string.Format("ERROR! - Loading of CRM {0} failed: {1}", CRMEntityPluralDisplay, exc.Message), "RedT");

                ProcessRC = ProcessReturn.ErrorFailure;

                return TNSLoadResult;
            }
        }

        /// <summary>
        /// Check to see if TNS Support exists in Dynamics
        /// </summary>
        /// <param name="RelatedForm"></param>
        private static bool CheckTnsSupport(SyncScreen RelatedForm)
        {
            try
            {
                // A successful Execute is taken to mean the entity is defined. The response itself
                // is not inspected.
                RetrieveEntityRequest retrieveEntityRequest = new RetrieveEntityRequest
                {
                    EntityFilters = Microsoft.Xrm.Sdk.Metadata.EntityFilters.All,
                    RetrieveAsIfPublished = false,
                    LogicalName = "qgcti_intellitns"
                }; 
                
                myCRMServiceHost.CRMService.Execute(retrieveEntityRequest);

                return true;
            }
            catch (SoapException ex)
            {
                // A SOAP fault is treated as "not installed". It is only logged: nothing is shown
                // and ProcessRC is left alone, so StartLoad reports the missing support.
                Unity.Log(ex.ToStringWithFaultDetails());

                return false;
            }
            catch (Exception exc)
            {
                Unity.Log(exc.ToStringWithFaultDetails());

                // Any other failure is shown here and marks the run failed before false is
                // returned.
                RelatedForm.ShowOutput("CheckTnsSupport", string.Format("ERROR! - Checking for TNS Support failed: {0}", exc.Message), "RedT");

                ProcessRC = ProcessReturn.ErrorFailure;
            }

            return false;

        }


        /// <summary>
        /// Load TNS records for each Scope item
        /// </summary>
        private static LoadSummary LoadTNSForCRMEntityList(EntityConfiguration Configuration, DataCollection<Entity> Entities, string CRMEntityPluralDisplay, string IDFieldProperty, 
            ref LoadSummary Summary, SyncScreen RelatedForm, int totalRecords, ListViewItem lvRowItem)
        {
            // Names of the configured fields flagged for recognition. The LINQ query is deferred,
            // so it is evaluated again for every record below.
            IEnumerable<string> PhoneFields = Configuration.Fields.Where(f => f.Recognition).Select(f => f.Name);

            // A null or empty page returns the summary unchanged and sends no batch.
            if ((Entities != null) && (Entities.Count > 0))
            {
                try
                {
                    // Create an ExecuteMultipleRequest object.
                    ExecuteMultipleRequest requestWithResults = new ExecuteMultipleRequest()
                    {
                        // Assign settings that define execution behavior: stop on error, return responses. 
                        Settings = new ExecuteMultipleSettings()
                        {
                            ContinueOnError = false,
                            ReturnResponses = true
                        },
                        // Create an empty organization request collection.
                        Requests = new OrganizationRequestCollection()
                    };

                    // Add a CreateRequest for each phone number to the request collection.
                    foreach (Entity de in Entities)
                    {
                        // The primary ID is in the column set that LoadEntity builds. Its Guid
                        // becomes qgcti_entityid on every TNS row for this record.
                        Guid _parentId = ((Guid)de.Attributes[IDFieldProperty]);

                        // With logging on, each record is written out with every returned
                        // attribute as a [name]=value pair.
                        if (Unity.LoggingEnabled)
                        {
                            string logBuffer = "Processing >> [Type]=" + de.LogicalName;
                            foreach (string aKey in de.Attributes.Keys)
                            {
                                logBuffer += " [" + aKey + "]=" + de.Attributes[aKey].ToString();
                            }
                            Unity.Log(logBuffer);
                        }

                        // Iterate over all configured phone fields
                        foreach (string pf in PhoneFields)
                        {
                            // Dynamics leaves attributes that have no value out of the returned
                            // collection, so absent fields are skipped rather than read.
                            if (de.Attributes.Contains(pf))
                            {
                                // Recognised fields are cast to string, so each must be a text
                                // attribute. Any other type throws and fails the whole page
                                // through the catch below.
                                string attributeVal = (string)de.Attributes[pf];

                                // The first test stops Trim from running on null. A
                                // whitespace-only value such as three spaces trims to empty and is
                                // skipped.
                                if ((!(string.IsNullOrEmpty(attributeVal))) && (!(string.IsNullOrEmpty(attributeVal.Trim()))))
                                {
                                    // Only queues a CreateRequest in the batch; nothing is written
                                    // to CRM until the Execute below.
                                    CreateTnsEntry(myCRMServiceHost.CRMService, requestWithResults, de, pf, _parentId);

                                    // Counted when queued, so the count includes numbers whose
                                    // create later returns a fault.
                                    Summary.TNSNumberCount++;
                                }
                            }
                        }
                        // This is set per record before the batch below executes. If
                        // ExecuteMultiple then throws, the sync reference already points past
                        // records whose TNS rows were not created, so StartLoad does not read it
                        // after a failure.
                        Unity.LastEntitySyncRef = (DateTime)de["modifiedon"];

                        // Counts every record on the page, whether or not it had a phone number.
                        Summary.EntityCount++;
                    }

                    // Execute all the requests in the request collection using a single web method call.
                    ExecuteMultipleResponse responseWithResults = (ExecuteMultipleResponse)myCRMServiceHost.CRMService.Execute(requestWithResults);

                    // Report any faults returned in the responses.
                    foreach (var responseItem in responseWithResults.Responses)
                    {
                        // An error has occurred.
                        if (responseItem.Response == null && responseItem.Fault != null)
                        {
                            // With ContinueOnError false the server stops at the first failed
                            // request. Its fault and any inner fault are logged and shown, but
                            // ProcessRC is left as it is and loading goes on.
                            Unity.Log(responseItem.Fault.Message);

                            if (responseItem.Fault.InnerFault != null)
                            {
                                Unity.Log(responseItem.Fault.InnerFault.Message);
                            }

                            RelatedForm.ShowOutput("intelli-TNS Update", "ERROR! - TNS Number Update failure: " + responseItem.Fault.Message, "RedT");
                        }
                    }

                    // Example: after two full pages of 250 with totalRecords 600, the row shows
                    // 500 of 600 with the running TNS number count.
                    RelatedForm.UpdateOutput(lvRowItem, "intelli-TNS Update", string.Format(@"Processing CRM {0} ({1} of {2}):  TNS Numbers Captured: {3}", CRMEntityPluralDisplay,
                        Summary.EntityCount, totalRecords, Summary.TNSNumberCount), "BlueT");
                }
                catch (Exception exc)
                {
                    Unity.Log(exc.ToStringWithFaultDetails());

                    RelatedForm.ShowOutput("intelli-TNS Update", string.Format("ERROR! - TNS Number Update failure: {0}", exc.Message), "RedT");

                    // Any exception here, including a failed batch Execute or a bad cast above,
                    // marks the run failed. LoadEntity then sees it and stops paging.
                    ProcessRC = ProcessReturn.ErrorFailure;

                    return Summary;
                }
            }

            return Summary;
        }

        /// <summary>
        /// Create CustomEntity_TNS - but batch
        /// </summary>
        /// <param name="crmServiceProxy"></param>
        /// <param name="batchRequest"></param>
        /// <param name="parentEntity"></param>
        /// <param name="phoneAttribute"></param>
        /// <param name="_parentId"></param>
        private static void CreateTnsEntry(IOrganizationService crmServiceProxy, ExecuteMultipleRequest batchRequest, Entity parentEntity,
            string phoneAttribute, Guid _parentId)
        {
            // Create the TNS record
            Entity tnsEntity = new Entity("qgcti_intellitns");

            // The phone value goes through the NumberUtils conversion before it is stored as the
            // CLI.
            tnsEntity["qgcti_cli"] = ConvertAttributeValueToCli(parentEntity, phoneAttribute);
            // The row records its source field by attribute name, and its parent by id string and
            // logical name below.
            tnsEntity["qgcti_numbertype"] = phoneAttribute;
            tnsEntity["qgcti_restricted"] = false;
            // Stored as the Guid's string form. PurgeTNSData and GetTNSRecordCountForEntity link
            // on this field to the parent's id.
            tnsEntity["qgcti_entityid"] = _parentId.ToString();
            tnsEntity["qgcti_entitytype"] = parentEntity.LogicalName;

            CreateRequest createRequest = new CreateRequest
            {
                Target = tnsEntity,
            };

            // Add the work to the batch
            batchRequest.Requests.Add(createRequest);
        }

        /// <summary>
        /// Count of all the TNS records that relate to the specified entity and date 
        /// </summary>
        private static int GetTNSRecordCountForEntity(string entityTypeName, string entityIdFieldname, DateTime modifiedOn)
        {
            try
            {
                // Stays -1 when the aggregate returns no row. Other failures also give -1, and an
                // over-limit count gives -2.
                int repCount = -1;

                // The link joins qgcti_entityid to a key named from the entity name followed by
                // id, for example contact gives contactid. The filter applies to the parent's
                // modifiedon, not the TNS row's.
                string countFetchXML = string.Format(@"<fetch distinct='false' mapping='logical' aggregate='true' version='1.0'>
								    <entity name='qgcti_intellitns'>
								    <attribute name='qgcti_entityid' aggregate='count' alias='rec_count' />
                                    <link-entity name='{0}' from='{0}id' to='qgcti_entityid' >
                                        <filter>
                                            <condition attribute='modifiedon' operator='gt' value='{2}' />
                                        </filter>
                                    </link-entity>
							  </entity>
						  </fetch>", entityTypeName, entityIdFieldname, modifiedOn.ToUniversalTime().ToString("u"));

                EntityCollection ec = myCRMServiceHost.CRMService.RetrieveMultiple(new FetchExpression(countFetchXML));

                if ((ec != null) && (ec.Entities.Count > 0))
                {
                    repCount = (int)((AliasedValue)ec.Entities[0]["rec_count"]).Value;
                }

                return repCount;
            }
            catch (FaultException faultException)
            {
                Unity.Log(faultException.ToStringWithFaultDetails());

                // Dynamics rejects aggregate counts above its limit with a fault naming
                // AggregateQueryRecordLimit. That case returns -2 so it can be told apart from
                // other failures.
                if (faultException.ToString().Contains("AggregateQueryRecordLimit"))
                {
                    Unity.Log(">>>> Count of records exceeds 50,000 - so unable to determine actual count");
                    return -2;
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception exc)
            {
                Unity.Log(exc.ToStringWithFaultDetails());

                return -1;
            }
        }


        /// <summary>
        /// Handles the TNS Deletion for an entity
        /// </summary>
        /// <param name="RelatedForm"></param>
        /// <param name="lastEntitySyncDateTime"></param>
        private static void DeleteTNSForEntity(SyncScreen RelatedForm, DateTime lastEntitySyncDateTime, string entityTypeName, string entityIdFieldname)
        {
            // Delete any TNS records relating to entity
            //
            try
            {
                string statusUpdate = string.Format("Checking for existing {0} TNS records...", entityTypeName);

                // Show and Track status
                var lvRowItem = RelatedForm.ShowOutput("intelli-TNS Update", statusUpdate, "BlueT");

                // Count all records
                int entityRecordCount = GetEntityRecordCount(entityTypeName, entityIdFieldname, lastEntitySyncDateTime, Unity.OnlyActiveRecords);

                // Get a count of current TNS records
                int tnsRecordCount = GetTNSRecordCountForEntity(entityTypeName, entityIdFieldname, lastEntitySyncDateTime);
                // Only an exact 0 skips the delete. Both -1 from a failed count and -2 from an
                // over-limit count go on to the bulk delete.
                if (tnsRecordCount == 0)
                {
                    RelatedForm.UpdateOutput(lvRowItem, "intelli-TNS Update", statusUpdate + " none found.", "BlueS");
                    // Nothing more to do
                    return;
                }

                statusUpdate = string.Format("Deleting existing {0} TNS records...", entityTypeName);

                // Update Progress
                lvRowItem = RelatedForm.ShowOutput("intelli-TNS Update", statusUpdate, "BlueT");


                // Starts an asynchronous bulk delete of the TNS rows whose parent changed after
                // the last sync. LoadEntity recreates them when it reloads those records, and the
                // returned job id is polled below.
                Guid bkJobGUID = PurgeTNSData(lastEntitySyncDateTime, entityTypeName, entityIdFieldname);

                Entity bkJobStatus;
                do
                {
                    // Polls once a second with no upper bound. The loop ends only when the job's
                    // statecode reaches Completed or a call throws.
                    System.Threading.Thread.Sleep(1000);
                    bkJobStatus = GetBulkDeleteStatus(bkJobGUID);
                    // The job's row may not be listed yet, so the next poll asks again.
                    if (bkJobStatus == null) { continue; }
                    // Each poll also fetches attribute metadata to turn the status code into its
                    // label.
                    string statusLabel = GetOptionSetValueLabel(bkJobStatus, "statuscode", (OptionSetValue)bkJobStatus["statuscode"]);
                    RelatedForm.UpdateOutput(lvRowItem, "intelli-TNS Update", statusLabel, "BlueT");
                    // Check Status
                    if (((OptionSetValue)bkJobStatus["statuscode"]).Value == (int)Utility.BulkDeleteStatusCode.InProgress)
                    {
                        // Example: successcount 1200 against a TNS count of 5000 appends
                        // (1200/5000). With a count of -2, the total shows as -2.
                        statusLabel += string.Format(" ({0}/{1})", (int)(bkJobStatus["successcount"]), tnsRecordCount);
                        RelatedForm.UpdateOutput(lvRowItem, "intelli-TNS Update", statusUpdate + statusLabel, "BlueT");
                    }

                } while (bkJobStatus == null || ((OptionSetValue)bkJobStatus["statecode"]).Value != (int)Utility.BulkDeleteJobState.Completed);

                // A job that completed as Failed or Canceled left TNS rows behind, which loading the
                // records again would duplicate, so it fails the delete.
                if (((OptionSetValue)bkJobStatus["statuscode"]).Value != (int)Utility.BulkDeleteStatusCode.Succeeded)
                {
                    RelatedForm.ShowOutput("intelli-TNS Update", "ERROR! - Deleting existing TNS records failed: " + GetOptionSetValueLabel(bkJobStatus, "statuscode", (OptionSetValue)bkJobStatus["statuscode"]), "RedT");
                    // LoadEntity still runs its count after this, but its paging loop checks
                    // ProcessRC first and retrieves no page.
                    ProcessRC = ProcessReturn.ErrorFailure;
                    return;
                }

                RelatedForm.UpdateOutput(lvRowItem, "intelli-TNS Update", statusUpdate + " Complete.", "BlueT");
            }
            catch (SoapException ex)
            {
                Unity.Log(ex.ToStringWithFaultDetails());

                if ((ex.Detail != null) && !(string.IsNullOrEmpty(ex.Detail.InnerText)))
                {
                    RelatedForm.ShowOutput("intelli-TNS Update", "ERROR! - Deleting existing TNS records failed: " + ex.Detail.InnerText, "RedT");
                }
                else
                {
                    RelatedForm.ShowOutput("intelli-TNS Update", "ERROR! - Deleting existing TNS records failed: " + ex.Message, "RedT");
                }

                // SOAP and other failures both mark the run failed, and nothing is thrown back to
                // LoadEntity.
                ProcessRC = ProcessReturn.ErrorFailure;
            }
            catch (Exception exc)
            {
                Unity.Log(exc.ToStringWithFaultDetails());

                RelatedForm.ShowOutput("intelli-TNS Update", "ERROR! - Deleting existing TNS records failed: " + exc.Message, "RedT");

                ProcessRC = ProcessReturn.ErrorFailure;
            }
        }


        /// <summary>
        /// Deletes all TNS data
        /// </summary>
        public static Guid PurgeTNSData()
        {
            // Queues a bulk delete job over every qgcti_intellitns row, with no recipients and no
            // recurrence. It returns the job id for GetBulkDeleteStatus and does not wait for the
            // job.
            BulkDeleteRequest bdr = new BulkDeleteRequest
            {
                JobName = "Delete All intelli-TNS Records",
                ToRecipients = new Guid[0],
                CCRecipients = new Guid[0],
                RecurrencePattern = String.Empty,
                QuerySet = new QueryExpression[]
                 {
                    new QueryExpression
                    {
                         EntityName = "qgcti_intellitns"
                    }
                 }
            };
            return ((BulkDeleteResponse)myCRMServiceHost.CRMService.Execute(bdr)).JobId;
        }

        public static Guid PurgeTNSData(DateTime lastEntitySyncDateTime, string entityTypeName, string entityFieldId)
        {
            // Purge all TNS for entity with modified dates greater than last sync date
            //
            LinkEntity TnsToEntity_Link;
            FilterExpression filter;

            // Same job as the parameterless overload, narrowed by the parent link added below.
            BulkDeleteRequest bdr = new BulkDeleteRequest
            {
                JobName = "Delete All intelli-TNS Records",
                ToRecipients = new Guid[0],
                CCRecipients = new Guid[0],
                RecurrencePattern = String.Empty,
                QuerySet = new QueryExpression[]
                {
                    new QueryExpression
                    {
                        EntityName = "qgcti_intellitns"
                    }
                }
            };

            // Joins each TNS row's qgcti_entityid to the parent's id attribute, so only rows whose
            // parent passes the link filter are deleted.
            TnsToEntity_Link = new LinkEntity()
            {
                LinkFromEntityName = "qgcti_intellitns",
                LinkFromAttributeName = "qgcti_entityid",
                LinkToEntityName = entityTypeName,
                LinkToAttributeName = entityFieldId
            };
            filter = new FilterExpression();
            // Uses the same strict greater-than cut-off on modifiedon as the query in LoadEntity.
            filter.AddCondition(new ConditionExpression("modifiedon", ConditionOperator.GreaterThan, lastEntitySyncDateTime));
            TnsToEntity_Link.LinkCriteria = filter;

            // The link goes on the single query in QuerySet, which is the query the job runs.
            bdr.QuerySet[0].LinkEntities.Add(TnsToEntity_Link);

            return ((BulkDeleteResponse)myCRMServiceHost.CRMService.Execute(bdr)).JobId;
        }        

        public static Entity GetBulkDeleteStatus(Guid bulkDeleteJobId)
        {
            // Looks the job up by asyncoperationid, the id that BulkDeleteResponse returns. Null
            // comes back when no row is listed yet, and DeleteTNSForEntity polls past that.
            QueryExpression bdJobQuery = new QueryExpression();
            bdJobQuery.EntityName = "bulkdeleteoperation";
            // Only the three columns that the poll loop reads are fetched.
            bdJobQuery.ColumnSet = new ColumnSet("statuscode", "statecode", "successcount");
            bdJobQuery.Criteria.AddCondition("asyncoperationid", ConditionOperator.Equal, bulkDeleteJobId);

            var bjos = myCRMServiceHost.CRMService.RetrieveMultiple(bdJobQuery);
            if (bjos.Entities.Count > 0)
            {
                return bjos[0];
            }
            return null;
        }

        /// <summary>
        /// Returns the exception text, followed by the details of the first inner fault exception if there is one
        /// </summary>
        /// <param name="exception"></param>
        public static string ToStringWithFaultDetails(this Exception exception)
        {
            // As an extension method it is called as exc.ToStringWithFaultDetails() throughout. A
            // null receiver gives an empty string instead of throwing.
            if (exception == null) return "";
            StringBuilder exceptionMessage = new StringBuilder();
            exceptionMessage.AppendLine(exception.ToString());
            // Walks the inner-exception chain and appends the first FaultException found,
            // recursing into it. For example, A wrapping B wrapping fault C yields A's text, then
            // Inner Fault Exception and C's text.
            for (var innerException = exception.InnerException; innerException != null; innerException = innerException.InnerException)
            {
                var innerFaultException = innerException as System.ServiceModel.FaultException;
                if (innerFaultException != null)
                {
                    exceptionMessage.AppendLine(string.Format("{0}Inner Fault Exception: {0}{1}",
                        Environment.NewLine,
                        ToStringWithFaultDetails(innerFaultException)));
                    // Faults deeper than the first are left to the recursive call.
                    break;
                }
            }
            return exceptionMessage.ToString();
        }

        /// <summary>
        /// Converts attribute value to a CLI value
        /// </summary>
        private static string ConvertAttributeValueToCli(Entity de, string phoneAttribute)
        {
            // LoadTNSForCRMEntityList has already checked that this value is a non-blank string
            // before calling here.
            string attributeVal = (string)de.Attributes[phoneAttribute];
            string tmpCLI = NumberUtils.CleanNumber(attributeVal);

            // CleanNumber's result feeds CreateInternationalCLI, and that output is what
            // CreateTnsEntry stores as qgcti_cli.
            return NumberUtils.CreateInternationalCLI(tmpCLI);
        }

        /// <summary>
        /// This utility function returns the label of an optionset type attribute
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="attribute"></param>
        /// <param name="option"></param>
        public static string GetOptionSetValueLabel(Entity entity, string attribute, OptionSetValue option)
        {
            // Stays empty when no option matches. The method also returns empty on any failure.
            string label = String.Empty;
            try
            {
                //create request
                RetrieveAttributeRequest attributeRequest = new RetrieveAttributeRequest
                {
                    EntityLogicalName = entity.LogicalName,
                    LogicalName = attribute,
                    RetrieveAsIfPublished = true
                };

                //send request
                RetrieveAttributeResponse attributeResponse =
                    (RetrieveAttributeResponse)myCRMServiceHost.CRMService.Execute(attributeRequest);

                //parse response for results, loop through OptionSet options until a matching value is found
                foreach (OptionMetadata oMD in ((EnumAttributeMetadata)attributeResponse.AttributeMetadata).OptionSet.Options)
                {
                    // Matching is on the numeric value, and the first match's label in the user's
                    // language is taken. Status metadata derives from EnumAttributeMetadata, so
                    // the cast above holds for statuscode.
                    if (oMD.Value == option.Value)
                    {
                        label = oMD.Label.UserLocalizedLabel.Label;
                        break;
                    }
                }
                return label;
            }
            catch (Exception ex)
            {
                // Errors are only logged, and DeleteTNSForEntity then shows an empty label.
                Unity.Log(ex.ToStringWithFaultDetails());

                string message = string.Format("Error retrieving OptionSetValueLabel: {0}", ex.Message);
                if (ex is System.Web.Services.Protocols.SoapException)
                {
                    message += ". " + (ex as SoapException).Detail.InnerText;
                }
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Provides arguments for the EventArgs class that handles the DataLoaders configuration update events.
    /// </summary>
    public class ConfigListUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are set only by the constructor and exposed read-only.
        /// </summary>
        private List<EntityConfiguration> newConfigList;
        private EntityConfiguration newFieldConfig;

        /// <summary>
        /// Initializes a new instance of the ConfigListUpdatedEventArgs class.
        /// </summary>
        /// <param name="NewConfigList">The value of the configuration list updated.</param>
        public ConfigListUpdatedEventArgs(List<EntityConfiguration> NewConfigList, EntityConfiguration NewFieldConfig)
        {
            newConfigList = NewConfigList;
            newFieldConfig = NewFieldConfig;
        }

        /// <summary>
        /// The value of the configuration list updated.
        /// </summary>
        public List<EntityConfiguration> NewConfigList
        {
            get { return newConfigList; }
        }

        /// <summary>
        /// The single configuration passed alongside the list.
        /// </summary>
        public EntityConfiguration NewFieldConfig
        {
            get { return newFieldConfig; }
        }
    }

    /// <summary>
    /// Provides arguments for the EventArgs class that handles the DataLoader configuration update events.
    /// </summary>
    public class ConfigUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor and exposed read-only through NewConfig.
        /// </summary>
        private EntityConfiguration newConfig;

        /// <summary>
        /// Initializes a new instance of the ConfigUpdatedEventArgs class.
        /// </summary>
        /// <param name="newConfig">The value of the configuration updated.</param>
        public ConfigUpdatedEventArgs(EntityConfiguration newConfig)
        {
            this.newConfig = newConfig;
        }

        /// <summary>
        /// The value of the configuration updated.
        /// </summary>
        public EntityConfiguration NewConfig
        {
            get { return newConfig; }
        }
    }
}
