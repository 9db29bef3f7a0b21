/*
 * Wraps three Dynamics CRM solution operations over an IOrganizationService: finding a solution by
 * unique name and optional version, importing a solution file and reading back its import job
 * outcome, and deleting a solution by unique name. Each operation returns its own response object
 * instead of throwing. Response holds the outcome, and on failure Error carries a code, a text
 * and, when an exception was caught, the exception itself. A null service makes every operation
 * return without contacting the server, with Response left at the enum's default value.
 */
using System;
using System.Linq;
using System.Xml;
using System.ServiceModel;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;
using Microsoft.Crm.Sdk.Messages;

namespace BrideVan.Components.Dynamics
{
    public static class CRMSolutionManager
    {
        /// <summary>
        /// Result of Query; Results is filled only when Response is SUCCESS, with one entry per
        /// matching solution row.
        /// </summary>
        public class QueryResponse
        {
            private SolutionActionResponse response;
            public SolutionResult[] Results;
            public SolutionActionResponse Response
            {
                get { return response; }
                set { response = value; }
            }
            /// <summary>
            /// Created up front so callers can read Error fields without a null check, even on
            /// success.
            /// </summary>
            public SolutionError Error = new SolutionError();
        }

        /// <summary>
        /// Result of Import; XMLDoc holds the import job's data XML whenever that XML was loaded,
        /// including when the import itself reported failure.
        /// </summary>
        public class ImportResponse
        {
            private System.Xml.XmlDocument xmlDoc;
            private SolutionActionResponse response;
            public System.Xml.XmlDocument XMLDoc
            {
                get { return xmlDoc; }
                set { xmlDoc = value; }
            }
            public SolutionActionResponse Response
            {
                get { return response; }
                set { response = value; }
            }
            public SolutionError Error = new SolutionError();
        }

        public class DeleteResponse
        {
            private SolutionActionResponse response;
            public SolutionActionResponse Response
            {
                get { return response; }
                set { response = value; }
            }
            public SolutionError Error = new SolutionError();
        }

        /// <summary>
        /// ErrorCode is empty when the failure came from a caught exception, and carries the import
        /// job's own error code when the server reported a failed import.
        /// </summary>
        public class SolutionError
        {
            private string errorCode;
            private string errorText;
            public string ErrorCode
            {
                get { return errorCode; }
                set { errorCode = value; }
            }
            public string ErrorText
            {
                get { return errorText; }
                set { errorText = value; }
            }
            public Exception Exception { get; set; }
        }

        /// <summary>
        /// One row of the solution entity; a field whose attribute is absent keeps the default
        /// GetAttributeValue returns, such as null for strings or DateTime.MinValue for
        /// InstalledOn.
        /// </summary>
        public class SolutionResult
        {
            private EntityReference publisherID;
            private DateTime installedOn;
            private string version;
            private long versionNumber;
            private string friendlyName;
            private string uniqueName;

            public EntityReference PublisherID
            {
                get { return publisherID; }
                set { publisherID = value; }
            }
            public DateTime InstalledOn
            {
                get { return installedOn; }
                set { installedOn = value; }
            }
            public string Version
            {
                get { return version; }
                set { version = value; }
            }
            public long VersionNumber
            {
                get { return versionNumber; }
                set { versionNumber = value; }
            }
            public string FriendlyName
            {
                get { return friendlyName; }
                set { friendlyName = value; }
            }
            public string UniqueName
            {
                get { return uniqueName; }
                set { uniqueName = value; }
            }
        }


        // Queries a solution
        public static QueryResponse Query(IOrganizationService OrganizationProxy, string SolutionUniqueName)
        {
            // An empty version skips the version filter, so any version matches.
            return Query(OrganizationProxy, SolutionUniqueName, string.Empty);
        }

        // Queries a solution
        public static QueryResponse Query(IOrganizationService OrganizationProxy, string SolutionUniqueName, string SolutionVersion)
        {
            QueryResponse response = new QueryResponse();
            try
            {
                if (OrganizationProxy != null)
                {
                    QueryExpression query = new QueryExpression
                    {
                        EntityName = "solution",
                        ColumnSet = new ColumnSet("publisherid", "installedon", "version", "versionnumber", "friendlyname", "uniquename"),
                        Criteria = new FilterExpression()
                    };

                    query.Criteria.AddCondition("uniquename", ConditionOperator.Equal, SolutionUniqueName);

                    if (!string.IsNullOrEmpty(SolutionVersion))
                    {
                        query.Criteria.AddCondition("version", ConditionOperator.Equal, SolutionVersion);
                    }
                    EntityCollection coll = OrganizationProxy.RetrieveMultiple(query);

                    // An empty result is reported as SOLUTIONNOTFOUND with Results left null, not
                    // as an empty array.
                    if (coll.Entities.Count > 0)
                    {
                        SolutionResult[] results = new SolutionResult[coll.Entities.Count];

                        for (int i = 0; i < coll.Entities.Count; i++)
                        {
                            Entity e = coll.Entities[i];
                            SolutionResult solution = new SolutionResult()
                            {
                                FriendlyName = e.GetAttributeValue<string>("friendlyname"),
                                PublisherID = e.GetAttributeValue<EntityReference>("publisherid"),
                                InstalledOn = e.GetAttributeValue<DateTime>("installedon"),
                                Version = e.GetAttributeValue<string>("version"),
                                VersionNumber = e.GetAttributeValue<long>("versionnumber"),
                                UniqueName = e.GetAttributeValue<string>("uniquename")
                            };

                            results[i] = solution;
                        }

                        response.Response = SolutionActionResponse.SUCCESS;
                        response.Results = results;
                    }
                    else
                    {
                        response.Response = SolutionActionResponse.SOLUTIONNOTFOUND;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from building or running the query becomes FAILURE, with an empty
                // ErrorCode and the exception message as text.
                response.Response = SolutionActionResponse.FAILURE;
                response.Error.ErrorCode = "";
                response.Error.ErrorText = ex.Message;
                response.Error.Exception = ex;
            }
            return response;
        }


        // Imports a solution file 
        public static ImportResponse Import(IOrganizationService OrganizationProxy, byte[] SolutionFile)
        {
            // Same as the full overload with OverwriteUnmanagedCustomizations and PublishWorkflows
            // both true.
            return Import(OrganizationProxy, SolutionFile, true);
        }

        // Imports a solution file and allows for customizations to be overwritten
        public static ImportResponse Import(IOrganizationService OrganizationProxy, byte[] SolutionFile, bool OverwriteUnmanagedCustomizations)
        {
            return Import(OrganizationProxy, SolutionFile, OverwriteUnmanagedCustomizations, true);
        }

        // Imports a solution file, allows for customizations to be overwrittern and allows workflows in the solution to be activated
        public static ImportResponse Import(IOrganizationService OrganizationProxy, byte[] SolutionFile, bool OverwriteUnmanagedCustomizations, bool PublishWorkflows)
        {
            ImportResponse response = new ImportResponse();
            try
            {
                if (OrganizationProxy != null)
                {
                    // A new ImportJobId is assigned here so the import job record can be fetched
                    // by that id once Execute returns.
                    ImportSolutionRequest importRequest = new ImportSolutionRequest
                    {
                        CustomizationFile = SolutionFile,
                        ImportJobId = Guid.NewGuid(),
                        OverwriteUnmanagedCustomizations = OverwriteUnmanagedCustomizations,
                        PublishWorkflows = PublishWorkflows
                    };

                    OrganizationProxy.Execute(importRequest);
                    // The job's data attribute holds the import log XML. The result attribute of
                    // its solutionManifest/result element decides the outcome, and only the exact
                    // string success counts as SUCCESS.
                    Entity e = OrganizationProxy.Retrieve("importjob", importRequest.ImportJobId, new ColumnSet("data", "solutionname"));
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(e.GetAttributeValue<string>("data"));
                    string importResult = xmlDoc.SelectSingleNode("//solutionManifest/result/@result").Value;

                    // XMLDoc is set before the outcome check, so callers get the log both on
                    // success and on a reported failure.
                    response.XMLDoc = xmlDoc;

                    if (importResult == "success")
                    {
                        response.Response = SolutionActionResponse.SUCCESS;
                    }
                    else
                    {
                        response.Response = SolutionActionResponse.FAILURE;
                        // The code and text come from the errorcode and errortext attributes of
                        // the same result element. If any of these nodes is missing,
                        // SelectSingleNode returns null and reading Value throws, which the catch
                        // below turns into FAILURE with that exception's message.
                        response.Error.ErrorCode = xmlDoc.SelectSingleNode("//solutionManifest/result/@errorcode").Value;
                        response.Error.ErrorText = xmlDoc.SelectSingleNode("//solutionManifest/result/@errortext").Value;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from Execute or Retrieve also end here as FAILURE; XMLDoc stays null
                // if the failure came before the log was loaded.
                response.Response = SolutionActionResponse.FAILURE;
                response.Error.ErrorCode = "";
                response.Error.ErrorText = ex.Message;
                response.Error.Exception = ex;
            }
            return response;
        }

        // Deletes a solution
        public static DeleteResponse Delete(IOrganizationService OrganizationProxy, string SolutionUniqueName)
        {
            DeleteResponse response = new DeleteResponse();
            try
            {
                if (OrganizationProxy != null)
                {
                    QueryExpression query = new QueryExpression
                    {
                        EntityName = "solution",
                        ColumnSet = new ColumnSet("solutionid", "friendlyname"),
                        Criteria = new FilterExpression()
                    };

                    query.Criteria.AddCondition("uniquename", ConditionOperator.Equal, SolutionUniqueName);

                    // Only the first matching row is used; none found gives SOLUTIONNOTFOUND
                    // without any delete call.
                    Entity solution =
                        OrganizationProxy.RetrieveMultiple(query).Entities.FirstOrDefault();

                    if (solution != null)
                    {
                        // SUCCESS is set only after Delete returns; a server error from Delete
                        // skips it and lands in the catch as FAILURE.
                        OrganizationProxy.Delete("solution", solution.GetAttributeValue<Guid>("solutionid"));
                        response.Response = SolutionActionResponse.SUCCESS;
                    }
                    else
                    {
                        response.Response = SolutionActionResponse.SOLUTIONNOTFOUND;
                    }
                }
            }
            catch (Exception ex)
            {
                response.Response = SolutionActionResponse.FAILURE;
                response.Error.ErrorCode = "";
                response.Error.ErrorText = ex.Message;
                response.Error.Exception = ex;
            }
            return response;
        }


    }
}
