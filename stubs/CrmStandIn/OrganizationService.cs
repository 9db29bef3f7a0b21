// Stand-in: the organisation service of an in-memory Dynamics CRM organisation; not the real server.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Crm.Sdk.Messages;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Metadata;
using Microsoft.Xrm.Sdk.Query;

namespace CrmStandIn
{
    /// <summary>
    /// The organisation service of a <see cref="StandInOrganization"/>, acting as one user. Every call takes the
    /// organisation's lock, so services may be used from several threads. Returned entities are copies.
    /// </summary>
    public class OrganizationService : IOrganizationService
    {
        private readonly StandInOrganization org;
        private readonly Guid callerId;

        /// <summary>
        /// The caller id is never checked against privileges or security roles on any call made
        /// through this stub, while the server applies the calling user's security roles to every
        /// message.
        /// </summary>
        internal OrganizationService(StandInOrganization org, Guid callerId)
        {
            this.org = org;
            this.callerId = callerId;
        }

        #region IOrganizationService

        public Guid Create(Entity entity)
        {
            lock (org.Sync) { return DoCreate(entity); }
        }

        public Entity Retrieve(string entityName, Guid id, ColumnSet columnSet)
        {
            lock (org.Sync)
            {
                EntityDef def = org.Def(entityName);
                return org.CopyOut(def, org.FindOrFault(def, id), columnSet);
            }
        }

        public void Update(Entity entity)
        {
            lock (org.Sync) { DoUpdate(entity); }
        }

        public void Delete(string entityName, Guid id)
        {
            lock (org.Sync) { DoDelete(entityName, id); }
        }

        public EntityCollection RetrieveMultiple(QueryBase query)
        {
            lock (org.Sync) { return new QueryEngine(org).RetrieveMultiple(query); }
        }

        public void Associate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities)
        {
            lock (org.Sync)
            {
                foreach (EntityReference related in relatedEntities)
                {
                    Entity link = Intersect(entityName, entityId, relationship, related, out EntityDef def, out string fromId, out string toId);
                    if (link != null)
                        throw Faults.Create(Faults.Duplicate, "Cannot insert duplicate key.");
                    DoCreate(new Entity(def.Name) { [fromId] = entityId, [toId] = related.Id });
                }
            }
        }

        public void Disassociate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities)
        {
            lock (org.Sync)
            {
                foreach (EntityReference related in relatedEntities)
                {
                    Entity link = Intersect(entityName, entityId, relationship, related, out EntityDef def, out _, out _);
                    if (link != null)
                        org.Rows(def.Name).Remove(link);
                }
            }
        }

        public OrganizationResponse Execute(OrganizationRequest request)
        {
            lock (org.Sync) { return Run(request); }
        }

        #endregion

        #region Records

        private Guid DoCreate(Entity entity)
        {
            EntityDef def = org.Def(entity.LogicalName);
            Guid id = entity.Id != Guid.Empty ? entity.Id : entity.GetAttributeValue<object>(def.PrimaryId) as Guid? ?? Guid.NewGuid();
            if (org.Find(def.Name, id) != null)
                throw Faults.Create(Faults.Duplicate, "Cannot insert duplicate key.");

            var stored = new Entity(def.Name, id);
            foreach (var attribute in entity.Attributes)
                Set(def, stored, attribute.Key, attribute.Value);
            stored[def.PrimaryId] = id;
            // Only the timestamps are stamped here; createdby, modifiedby and ownerid are not set
            // to the caller, whereas the server fills them from the calling user on create.
            stored["createdon"] = stored["modifiedon"] = DateTime.UtcNow;
            if (def.Attr("statecode") != null && !stored.Contains("statecode"))
                stored["statecode"] = new OptionSetValue(0);
            if (def.Attr("statuscode") != null && !stored.Contains("statuscode"))
                stored["statuscode"] = new OptionSetValue(DefaultStatus(def, stored.GetAttributeValue<OptionSetValue>("statecode")?.Value ?? 0));
            org.Rows(def.Name).Add(stored);
            return id;
        }

        private void DoUpdate(Entity entity)
        {
            EntityDef def = org.Def(entity.LogicalName);
            Guid id = entity.Id != Guid.Empty ? entity.Id : entity.GetAttributeValue<object>(def.PrimaryId) as Guid? ?? Guid.Empty;
            if (id == Guid.Empty)
                throw Faults.Create(Faults.InvalidArgument, "Entity Id must be specified for Update");
            Entity stored = org.FindOrFault(def, id);
            foreach (var attribute in entity.Attributes)
            {
                if (!string.Equals(attribute.Key, def.PrimaryId, StringComparison.OrdinalIgnoreCase))
                    Set(def, stored, attribute.Key, attribute.Value);
            }
            stored["modifiedon"] = DateTime.UtcNow;
        }

        private void DoDelete(string entityName, Guid id)
        {
            EntityDef def = org.Def(entityName);
            org.Rows(def.Name).Remove(org.FindOrFault(def, id));
        }

        /// <summary>Stores one attribute value, typed as the metadata says; null (or empty text, as CRM does) clears it.</summary>
        private void Set(EntityDef def, Entity stored, string name, object value)
        {
            AttrDef attr = def.Attr(org.Column(def, name));
            if (value == null || (value is string text && text.Length == 0))
            {
                stored.Attributes.Remove(attr.Name);
                return;
            }
            object typed = null;
            switch (attr.Type)
            {
                case "int": typed = value as int?; break;
                case "bigint": typed = value is int || value is long ? Convert.ToInt64(value) : (object)null; break;
                case "double": typed = value is double || value is int || value is decimal ? Convert.ToDouble(value) : (object)null; break;
                case "decimal": typed = value is decimal || value is int || value is double ? Convert.ToDecimal(value) : (object)null; break;
                case "money": typed = value is Money m ? new Money(m.Value) : null; break;
                case "bool": typed = value as bool?; break;
                case "datetime": typed = value is DateTime d ? Values.ToUtc(d) : (object)null; break;
                case "lookup": typed = value is EntityReference r ? new EntityReference(r.LogicalName, r.Id) : null; break;
                case "picklist":
                case "state":
                case "status": typed = value is OptionSetValue o ? new OptionSetValue(o.Value) : null; break;
                case "uniqueidentifier": typed = value as Guid?; break;
                default: typed = value as string; break;
            }
            stored[attr.Name] = typed ?? throw Faults.Create(Faults.InvalidArgument,
                $"Incorrect type of attribute value {value.GetType().FullName} for attribute '{attr.Name}' of '{def.Name}'.");
        }

        /// <summary>The status the seed pairs with a state (its first status option of that state).</summary>
        private static int DefaultStatus(EntityDef def, int state)
        {
            AttrDef status = def.Attr("statuscode");
            OptionDef option = status.Options.FirstOrDefault(o => o.State == state) ?? status.Options.FirstOrDefault();
            return option?.Value ?? (state == 0 ? 1 : 2);
        }

        /// <summary>The intersect row of a many-to-many relationship between two records, or null.</summary>
        private Entity Intersect(string entityName, Guid entityId, Relationship relationship, EntityReference related,
            out EntityDef def, out string fromId, out string toId)
        {
            def = org.Metadata.Values.FirstOrDefault(d => string.Equals(d.Relationship, relationship?.SchemaName, StringComparison.OrdinalIgnoreCase))
                ?? throw Faults.Create(Faults.InvalidArgument, $"The relationship {relationship?.SchemaName} is not supported by the stand-in.");
            EntityDef from = org.Def(entityName), to = org.Def(related.LogicalName);
            org.FindOrFault(from, entityId);
            org.FindOrFault(to, related.Id);
            string a = fromId = from.PrimaryId, b = toId = to.PrimaryId;
            return org.Rows(def.Name).FirstOrDefault(row => Values.AreEqual(row.GetAttributeValue<object>(a), entityId)
                && Values.AreEqual(row.GetAttributeValue<object>(b), related.Id));
        }

        #endregion

        #region Messages

        private OrganizationResponse Run(OrganizationRequest request)
        {
            switch (request)
            {
                case CreateRequest create:
                    return Respond(new CreateResponse(), "id", DoCreate(create.Target));
                case UpdateRequest update:
                    DoUpdate(update.Target);
                    return new UpdateResponse();
                case DeleteRequest delete:
                    DoDelete(delete.Target.LogicalName, delete.Target.Id);
                    return new DeleteResponse();
                case RetrieveRequest retrieve:
                    EntityDef retrieved = org.Def(retrieve.Target.LogicalName);
                    return Respond(new RetrieveResponse(), "Entity", org.CopyOut(retrieved, org.FindOrFault(retrieved, retrieve.Target.Id), retrieve.ColumnSet));
                case RetrieveMultipleRequest retrieveMultiple:
                    return Respond(new RetrieveMultipleResponse(), "EntityCollection", new QueryEngine(org).RetrieveMultiple(retrieveMultiple.Query));
                case WhoAmIRequest _:
                    Entity user = org.Find("systemuser", callerId);
                    OrganizationResponse whoAmI = Respond(new WhoAmIResponse(), "UserId", callerId);
                    // A caller with no systemuser row gets an empty business unit id in this stub,
                    // while the server does not accept a call from a user it cannot find.
                    whoAmI.Results["BusinessUnitId"] = user?.GetAttributeValue<EntityReference>("businessunitid")?.Id ?? Guid.Empty;
                    whoAmI.Results["OrganizationId"] = org.Id;
                    return whoAmI;
                case RetrieveVersionRequest _:
                    return Respond(new RetrieveVersionResponse(), "Version", org.Version);
                case ExecuteMultipleRequest multiple:
                    return ExecuteMultiple(multiple);
                case SetStateRequest setState:
                    SetState(setState.EntityMoniker, setState.State.Value, setState.Status.Value);
                    return new SetStateResponse();
                case BulkDeleteRequest bulkDelete:
                    return Respond(new BulkDeleteResponse(), "JobId", BulkDelete(bulkDelete));
                case RetrieveEntityRequest retrieveEntity:
                    return Respond(new RetrieveEntityResponse(), "EntityMetadata", org.ToMetadata(org.Def(retrieveEntity.LogicalName), retrieveEntity.EntityFilters));
                case RetrieveAllEntitiesRequest allEntities:
                    return Respond(new RetrieveAllEntitiesResponse(), "EntityMetadata",
                        org.Metadata.Values.Select(d => org.ToMetadata(d, allEntities.EntityFilters)).ToArray());
                case RetrieveAttributeRequest retrieveAttribute:
                    EntityDef owner = org.Def(retrieveAttribute.EntityLogicalName);
                    return Respond(new RetrieveAttributeResponse(), "AttributeMetadata",
                        org.ToMetadata(owner, owner.Attr(org.Column(owner, retrieveAttribute.LogicalName))));
                case PublishXmlRequest publishXml:
                    // The parameter XML is only checked for being well-formed and nothing is
                    // published, unlike the server, which publishes the components the XML names.
                    ParseXml(publishXml.ParameterXml);
                    return new PublishXmlResponse();
                case PublishAllXmlRequest _:
                    // The stub returns without any effect, while the server publishes all
                    // unpublished customizations.
                    return new PublishAllXmlResponse();
                case ImportSolutionRequest import:
                    ImportSolution(import);
                    return new ImportSolutionResponse();
                case RetrieveUserPrivilegesRequest privileges:
                    return Respond(new RetrieveUserPrivilegesResponse(), "RolePrivileges", UserPrivileges(privileges.UserId));
                case PublishDuplicateRuleRequest publishRule:
                    SetState(new EntityReference("duplicaterule", publishRule.DuplicateRuleId), 1, 2);
                    // The rule's state and status are set at once, and the returned job id is new
                    // and matches no stored record; the server publishes the rule in a system job
                    // that this id identifies.
                    return Respond(new PublishDuplicateRuleResponse(), "JobId", Guid.NewGuid());
                case UnpublishDuplicateRuleRequest unpublishRule:
                    SetState(new EntityReference("duplicaterule", unpublishRule.DuplicateRuleId), 0, 0);
                    return new UnpublishDuplicateRuleResponse();
                default:
                    throw Faults.Create(Faults.InvalidArgument, $"The message {request?.RequestName ?? request?.GetType().Name} is not supported by the stand-in.");
            }
        }

        private static OrganizationResponse Respond(OrganizationResponse response, string key, object value)
        {
            response.Results[key] = value;
            return response;
        }

        private OrganizationResponse ExecuteMultiple(ExecuteMultipleRequest request)
        {
            if (request.Requests.Count > 1000)
                throw Faults.Create(Faults.InvalidArgument, "The number of requests exceeds the maximum of 1000 for ExecuteMultiple.");
            ExecuteMultipleSettings settings = request.Settings ?? new ExecuteMultipleSettings();
            var responses = new ExecuteMultipleResponseItemCollection();
            bool faulted = false;
            for (int i = 0; i < request.Requests.Count; i++)
            {
                try
                {
                    OrganizationResponse response = Run(request.Requests[i]);
                    if (settings.ReturnResponses)
                        responses.Add(new ExecuteMultipleResponseItem { RequestIndex = i, Response = response });
                }
                catch (FaultException<OrganizationServiceFault> fault)
                {
                    faulted = true;
                    responses.Add(new ExecuteMultipleResponseItem { RequestIndex = i, Fault = fault.Detail });
                    if (!settings.ContinueOnError)
                        break;
                }
            }
            OrganizationResponse result = Respond(new ExecuteMultipleResponse(), "Responses", responses);
            result.Results["IsFaulted"] = faulted;
            return result;
        }

        private void SetState(EntityReference target, int state, int status)
        {
            EntityDef def = org.Def(target.LogicalName);
            Entity stored = org.FindOrFault(def, target.Id);
            org.Column(def, "statecode");
            stored["statecode"] = new OptionSetValue(state);
            stored["statuscode"] = new OptionSetValue(status == -1 ? DefaultStatus(def, state) : status);
            stored["modifiedon"] = DateTime.UtcNow;
        }

        /// <summary>Deletes the matching records at once and records the job as a completed bulkdeleteoperation.</summary>
        private Guid BulkDelete(BulkDeleteRequest request)
        {
            int deleted = 0;
            foreach (QueryExpression query in request.QuerySet)
            {
                foreach (Entity record in new QueryEngine(org).MatchingRecords(query))
                {
                    org.Rows(record.LogicalName).Remove(record);
                    deleted++;
                }
            }
            // No asyncoperation row is created for this id, so retrieving it finds nothing, unlike
            // the server, where the returned id names a system job that can be retrieved and
            // watched.
            Guid jobId = Guid.NewGuid();
            DoCreate(new Entity("bulkdeleteoperation")
            {
                ["name"] = request.JobName,
                ["asyncoperationid"] = new EntityReference("asyncoperation", jobId),
                ["statecode"] = new OptionSetValue(3),
                ["statuscode"] = new OptionSetValue(30),
                ["successcount"] = deleted,
                ["failurecount"] = 0,
            });
            return jobId;
        }

        /// <summary>A System Administrator holds every privilege; other users hold none.</summary>
        private RolePrivilege[] UserPrivileges(Guid userId)
        {
            EntityDef user = org.Def("systemuser");
            Guid businessUnit = org.FindOrFault(user, userId).GetAttributeValue<EntityReference>("businessunitid")?.Id ?? Guid.Empty;
            bool admin = org.Rows("systemuserroles").Any(link => Values.AreEqual(link.GetAttributeValue<object>("systemuserid"), userId)
                && string.Equals(org.Find("role", link.GetAttributeValue<Guid>("roleid"))?.GetAttributeValue<string>("name"), "System Administrator", StringComparison.OrdinalIgnoreCase));
            return admin
                ? org.Rows("privilege").Select(p => new RolePrivilege(PrivilegeDepth.Global, p.Id, businessUnit, p.GetAttributeValue<string>("name"))).ToArray()
                : new RolePrivilege[0];
        }

        private static XDocument ParseXml(string xml)
        {
            try
            {
                return XDocument.Parse(xml);
            }
            catch (XmlException ex)
            {
                throw Faults.Create(Faults.InvalidArgument, "The XML is not valid: " + ex.Message);
            }
        }

        /// <summary>
        /// Records the solution described by the zip's solution.xml (and its publisher) and a finished importjob whose
        /// data is the import result XML. The components inside the zip are not applied.
        /// </summary>
        private void ImportSolution(ImportSolutionRequest request)
        {
            XDocument solutionXml;
            try
            {
                using (var zip = new ZipArchive(new MemoryStream(request.CustomizationFile ?? new byte[0]), ZipArchiveMode.Read))
                {
                    ZipArchiveEntry entry = zip.GetEntry("solution.xml")
                        ?? throw Faults.Create(Faults.ImportFileInvalid, "The import file is invalid: solution.xml is missing from the solution package.");
                    using (var reader = new StreamReader(entry.Open()))
                        solutionXml = ParseXml(reader.ReadToEnd());
                }
            }
            catch (InvalidDataException)
            {
                throw Faults.Create(Faults.ImportFileInvalid, "The import file is invalid: it is not a compressed solution package.");
            }

            XElement manifest = solutionXml.Root?.Element("SolutionManifest")
                ?? throw Faults.Create(Faults.ImportFileInvalid, "The import file is invalid: solution.xml has no SolutionManifest.");
            string uniqueName = manifest.Element("UniqueName")?.Value
                ?? throw Faults.Create(Faults.ImportFileInvalid, "The import file is invalid: the solution has no UniqueName.");
            string version = manifest.Element("Version")?.Value ?? "1.0.0.0";
            string friendlyName = LocalizedName(manifest) ?? uniqueName;
            XElement publisherXml = manifest.Element("Publisher");
            string publisherName = publisherXml?.Element("UniqueName")?.Value ?? "DefaultPublisher";
            DateTime now = DateTime.UtcNow;

            Entity publisher = org.Rows("publisher").FirstOrDefault(p => Values.AreEqual(p.GetAttributeValue<string>("uniquename"), publisherName));
            Guid publisherId = publisher?.Id ?? DoCreate(new Entity("publisher")
            {
                ["uniquename"] = publisherName,
                ["friendlyname"] = LocalizedName(publisherXml) ?? publisherName,
                ["customizationprefix"] = publisherXml?.Element("CustomizationPrefix")?.Value ?? "new",
            });

            var solution = new Entity("solution")
            {
                ["uniquename"] = uniqueName,
                ["friendlyname"] = friendlyName,
                ["version"] = version,
                ["versionnumber"] = now.Ticks,
                ["installedon"] = now,
                ["ismanaged"] = manifest.Element("Managed")?.Value == "1",
                ["publisherid"] = new EntityReference("publisher", publisherId),
            };
            Entity existing = org.Rows("solution").FirstOrDefault(s => Values.AreEqual(s.GetAttributeValue<string>("uniquename"), uniqueName));
            if (existing != null)
            {
                solution.Id = existing.Id;
                DoUpdate(solution);
            }
            else
            {
                DoCreate(solution);
            }

            string stamp = now.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
            var result = new XElement("importexportxml",
                new XAttribute("start", stamp), new XAttribute("stop", stamp), new XAttribute("progress", "100"), new XAttribute("processed", "true"),
                new XElement("solutionManifests",
                    new XElement("solutionManifest",
                        new XAttribute("languagecode", "1033"), new XAttribute("id", uniqueName), new XAttribute("LocalizedName", friendlyName), new XAttribute("processed", "true"),
                        new XElement("UniqueName", uniqueName),
                        new XElement("LocalizedName", friendlyName),
                        new XElement("Version", version),
                        new XElement("Publisher", new XElement("UniqueName", publisherName)),
                        new XElement("results"),
                        new XElement("result", new XAttribute("result", "success"), new XAttribute("errorcode", "0"), new XAttribute("errortext", ""),
                            new XAttribute("datetime", now.ToString("HH:mm:ss.ff")), new XAttribute("datetimeticks", now.Ticks)))),
                new XElement("upgradeSolutionPackageInformation"));

            // The import job is stored as already complete before the call returns, with progress
            // at 100; the server fills in the import job as the import runs.
            DoCreate(new Entity("importjob", request.ImportJobId == Guid.Empty ? Guid.NewGuid() : request.ImportJobId)
            {
                ["name"] = "Customizations",
                ["solutionname"] = uniqueName,
                ["progress"] = 100.0,
                ["startedon"] = now,
                ["completedon"] = now,
                ["data"] = result.ToString(SaveOptions.DisableFormatting),
            });
        }

        private static string LocalizedName(XElement element) =>
            element?.Element("LocalizedNames")?.Elements("LocalizedName").Select(n => (string)n.Attribute("description")).FirstOrDefault();

        #endregion
    }
}
