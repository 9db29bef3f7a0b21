/*
 * Static helpers for a Windows Forms tool that manages a component solution in a connected
 * Dynamics 365/CRM organisation. Nearly all of them work through the shared Unity.ActiveConnection
 * service and the solution's support manifest. The CRMSolutions methods detect, import and record
 * the component solution with its package, settings and audit rows, and almost every record write
 * first checks through ComponentSolutionInstalled that the custom entities exist. CRMForms loads
 * form XML into an XDocument, adds or removes tabs, sections, libraries and handlers in memory,
 * and leaves saving (UpdateForm) and then publishing (PublishCRMForms) to the caller. Other
 * regions download manifest files, read and write JSON settings records on background tasks, check
 * security roles, keep the connection alive with a timer and filter text box input.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using BrideVan.Components.Dynamics;
using BrideVan.SolutionManager.Administration;
using BrideVan.SolutionManager.Types;
using System.Drawing;
using System.Net;
using BrideVan.SolutionManager.ZalbeRio.Searching;
using Microsoft.Xrm.Sdk.Query;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Metadata;
using Microsoft.Crm.Sdk.Messages;
using BrideVan.SolutionManager.ZalbeRio.Searching.ManageSearchEntities;
using Type = System.Type;
using System.Web.Script.Serialization;
using System.Windows;
using Environment = System.Environment;

#endregion

namespace BrideVan.SolutionManager
{
    public static class SolutionManagerHelpers
    {
        #region CRM Solutions

        /// <summary>
        /// Detection, import and record keeping for the component solution in the connected
        /// organisation: its package record, setting records and audit trail. Most reads return a
        /// default (false, empty string, 0.0.0, null or an empty list) and display their own
        /// errors, while InstallComponentSolution lets errors reach its caller.
        /// </summary>
        internal static class CRMSolutions
        {
            #region Methods

            /// <summary>
            /// Returns true only when the solution query reports SUCCESS for the unique name
            /// checked here; with no connection the query is skipped and false comes back. It
            /// queries the server on every call, and many methods below call it before reading or
            /// writing, so one operation may send several such queries.
            /// </summary>
            internal static bool ComponentSolutionInstalled()
            {
                bool retVal = false;
                try
                {
                    if (SolutionInstalled("QGSolutionManager"))
                    {
                        retVal = true;
                    }
                }
                catch (Exception exc)
                {
                    ApplicationExceptionHandlers.DisplayException(exc);
                }

                // return our value
                return retVal;
            }

            /// <summary>
            /// Matches the package ID stored in the organisation against the DynamicsCRMPackage
            /// entries of the solution's support content. There are three outcomes: null when web
            /// access is not Online or there is no connection; a fresh package whose InstallStatus
            /// is "Not Installed" when no entry has the stored ID; or the matching manifest entry
            /// with InstallStatus such as "Installed (2.1.0)" for version 2.1.0. On an exception
            /// the error is displayed and the value held at that moment is returned.
            /// </summary>
            internal static CRMPackage GetInstalledPackage()
            {
                CRMPackage retVal = new CRMPackage { InstallStatus = "Not Installed" };
                try
                {
                    // Offline and disconnected states both return null, which callers must tell
                    // apart from the "Not Installed" package returned when connected.
                    if (Unity.WebAccessState == BrideVan.SolutionCenter.Client.WebServices.WebAccessState.Online)
                    {
                        if (Unity.ActiveConnection != null)
                        {
                            // The stored ID is read once before the loop; the first manifest entry
                            // with an equal ID wins and ends the search.
                            string pkgID = GetInstalledPackageID();

                            XElement solSupportContent = Unity.SolutionsFactory.GetSolution(Properties.Resources.SolutionID).ApplicationSupportContent;
                            // The chain assumes ApplicationSupport/DynamicsCRM/DynamicsCRMPackages
                            // exists; a missing level throws, and the catch below displays it.
                            List<XElement> packageList = solSupportContent.Element("ApplicationSupport").Element("DynamicsCRM").Element("DynamicsCRMPackages").Elements("DynamicsCRMPackage").ToList();
                            foreach (XElement packageElement in packageList)
                            {
                                CRMPackage packageItem = new CRMPackage(packageElement);
                                if (packageItem.ID == pkgID)
                                {
                                    retVal = packageItem;
                                    retVal.InstallStatus = string.Format("{0} ({1})", "Installed", packageItem.Version);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            retVal = null;
                        }
                    }
                    else
                    {
                        retVal = null;
                    }
                }
                catch (Exception exc)
                {
                    ApplicationExceptionHandlers.DisplayException(exc);
                }

                return retVal;
            }
            /// <summary>
            /// Reads the package ID column from the first package record whose solution ID equals
            /// the SolutionID resource. Returns an empty string when there is no connection or
            /// service, the component solution is not installed, no record exists or the record
            /// lacks the column; other failures are displayed and also give an empty string.
            /// </summary>
            internal static string GetInstalledPackageID()
            {
                string retVal = string.Empty;

                try
                {
                    // The connection checks come before ComponentSolutionInstalled, so no solution
                    // query is sent without a service.
                    if (Unity.ActiveConnection != null && Unity.ActiveConnection.CRMService != null
                        && ComponentSolutionInstalled())
                    {
                        QueryExpression qExpr = new QueryExpression
                        {
                            EntityName = "qgcomp_solution",
                            ColumnSet = new ColumnSet("qgcomp_packageid"),
                            Criteria = new FilterExpression()
                        };
                        qExpr.Criteria.AddCondition("qgcomp_solutionid", ConditionOperator.Equal, Properties.Resources.SolutionID);
                        EntityCollection entityCollection = Unity.ActiveConnection.CRMService.RetrieveMultiple(qExpr);
                        if (entityCollection.Entities.Count > 0)
                        {
                            // Paribus package entity record found.
                            try
                            {
                                // The indexer throws KeyNotFoundException when the column is
                                // absent from the returned attributes, as it is when the record
                                // holds no value; that case leaves the result empty with no
                                // message.
                                retVal = (string)entityCollection.Entities[0].Attributes["qgcomp_packageid"];
                            }
                            catch (System.Collections.Generic.KeyNotFoundException)
                            {
                                // Supress if the target attribute is not found within the EntityReference node.
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    ApplicationExceptionHandlers.DisplayException(exc);
                }

                return retVal;
            }
            /// <summary>
            /// Returns the version stored on the package record, or 0.0.0 when the component
            /// solution is not installed (which includes having no connection), no record exists or
            /// any step fails. Because 0.0.0 compares lower than a version such as 1.0.0, callers
            /// can compare the result with a manifest version directly.
            /// </summary>
            internal static Version GetInstalledPackageVersion()
            {
                Version currentVersion = new Version("0.0.0");

                try
                {
                    if (ComponentSolutionInstalled())
                    {
                        QueryExpression qExpr = new QueryExpression
                        {
                            EntityName = "qgcomp_solution",
                            ColumnSet = new ColumnSet("qgcomp_packageversion"),
                            Criteria = new FilterExpression()
                        };
                        qExpr.Criteria.AddCondition("qgcomp_solutionid", ConditionOperator.Equal, Properties.Resources.SolutionID);
                        EntityCollection entityCollection = Unity.ActiveConnection.CRMService.RetrieveMultiple(qExpr);
                        if (entityCollection.Entities.Count > 0)
                        {
                            // Paribus package entity record found.
                            currentVersion = new Version(entityCollection.Entities[0].Attributes["qgcomp_packageversion"].ToString());
                        }
                    }
                }
                catch (Exception exc)
                {
                    ApplicationExceptionHandlers.DisplayException(exc);
                }

                return currentVersion;
            }

            /// <summary>
            /// Wraps CRMSolutionManager.Query for one unique name. Returns null when there is no
            /// connection or service, or when the query throws (the error is displayed);
            /// SolutionInstalled treats null the same as a non-SUCCESS response.
            /// </summary>
            internal static CRMSolutionManager.QueryResponse GetInstalledSolution(string solutionUniqueName)
            {
                CRMSolutionManager.QueryResponse retVal = null;

                try
                {
                    if (Unity.ActiveConnection != null && Unity.ActiveConnection.CRMService != null)
                    {
                        retVal = CRMSolutionManager.Query(Unity.ActiveConnection.CRMService, solutionUniqueName);
                    }
                }
                catch (Exception exc)
                {
                    ApplicationExceptionHandlers.DisplayException(exc);
                }

                return retVal;
            }
            private static string GetSolutionFileForCRMVersion(Version targetVersion, XElement solutionManagerSupportElement)
            {
                string solutionFileURI = string.Empty;

                foreach (XElement versionElement in solutionManagerSupportElement.Element("Solutions").Elements())
                {
                    if (SolutionManagerSolutionIsCompatible(targetVersion, versionElement.Attribute("TargetCRMVersion").Value))
                    {
                        solutionFileURI = versionElement.Value;
                        break;
                    }
                }

                if (string.IsNullOrEmpty(solutionFileURI))
                {
                    throw new ManifestSolutionNotFoundException(string.Format("Unable to locate a Solution Manager solution that is compatible with version {0} of Microsoft Dynamics 365/CRM.", targetVersion.ToString()));
                }
                else
                {
                    return solutionFileURI;
                }
            }
            /// <summary>
            /// Creates the package record keyed by the SolutionID resource, which must parse as a
            /// GUID, and copies the package's ID, name, version and interface ID as strings. Unlike
            /// the update path, errors are rethrown to the caller.
            /// </summary>
            private static void InsertPackageInfo(CRMPackage package)
            {
                try
                {
                    Entity packageEntity = new Entity("qgcomp_solution");
                    packageEntity["qgcomp_solutionid"] = Guid.Parse(Properties.Resources.SolutionID);
                    packageEntity["qgcomp_solutionname"] = Properties.Resources.SolutionName;
                    packageEntity["qgcomp_packageid"] = package.ID;
                    packageEntity["qgcomp_packagename"] = package.Name;
                    packageEntity["qgcomp_packageversion"] = package.Version.ToString();
                    packageEntity["qgcomp_packageinterfaceid"] = package.InterfaceID.ToString();

                    Unity.ActiveConnection.CRMService.Create(packageEntity);
                }
                catch (Exception)
                {
                    // The callers show the error, or retry the insert.
                    throw;
                }
            }

            /// <summary>
            /// Picks the solution file for the connected CRM version from the support manifest,
            /// downloads it and imports it. On a SUCCESS response it writes a package record and an
            /// audit entry. With no Solutions element, or when the download produced no data, it
            /// returns without doing anything. Errors are not displayed here and reach the caller,
            /// including ManifestSolutionNotFoundException when no file matches the version.
            /// </summary>
            internal static void InstallComponentSolution()
            {
                try
                {
                    string zalberioSolutionID = BrideVan.SolutionManager.Properties.Resources.SolutionID;
                    XElement solManagerSupportElement = Unity.SolutionsFactory.GetSolution(zalberioSolutionID).ApplicationSupportContent
                        .Element("ApplicationSupport")
                        .Element("DynamicsCRM")
                        .Element("BrideVanSolutionManagerSupport");

                    // CRMVersion is read straight from the connection, so a connection must
                    // already exist when this is called.
                    Version version = Unity.ActiveConnection.CRMVersion;

                    // Without a Solutions element there is nothing to choose from, and the method
                    // returns without installing.
                    if (solManagerSupportElement.Element("Solutions") != null)
                    {
                        string solutionFileURI = GetSolutionFileForCRMVersion(version, solManagerSupportElement);

                        CRMSolutionFile solutionFile = DownloadFile(solutionFileURI);

                        // Null Data means the download failed and GetFileViaWeb has already
                        // displayed the error, so the import is skipped.
                        if (solutionFile.Data != null)
                        {
                            CRMSolutionManager.ImportResponse response = InstallFile(solutionFile);

                            // A fixed 10 second pause separates the import from the first write to
                            // the entities the import has just created.
                            System.Threading.Thread.Sleep(10000);
                            int count = 0;
                            Exception exc = null;
                            // Up to four attempts at the record writes: each exception waits 20
                            // seconds and counts one try, so the worst case adds 4 × 20 = 80
                            // seconds before the last exception is rethrown. Only the writes are
                            // retried; the import runs once.
                            while (count < 4)
                            {
                                try
                                {
                                    if (response != null && response.Response == SolutionActionResponse.SUCCESS)
                                    {
                                        InsertPackageInfo(new CRMPackage());
                                        RecordAudit(AuditType.Information,
                                                    string.Format("The BrideVan Solution Support Library has been installed"),
                                                    string.Format("Installation Log: {0}{1}", Environment.NewLine, response.XMLDoc.InnerXml.ToString())
                                                    );
                                        // Clearing exc matters because a failed earlier attempt
                                        // left it set; without this, a later success would still
                                        // rethrow the old exception.
                                        exc = null;
                                        break;
                                    }
                                    else
                                    {
                                        // A null or non-SUCCESS import response leaves the loop
                                        // with no exception held, so the method returns quietly
                                        // without recording anything.
                                        break;
                                    }
                                }
                                catch (Exception ex2)
                                {
                                    System.Threading.Thread.Sleep(20000);
                                    count++;
                                    exc = ex2;
                                }
                            }

                            if (exc != null)
                            {
                                // Passes the last write failure to the caller once all four
                                // attempts have failed.
                                throw exc;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }

            /// <summary>
            /// Imports the file's bytes through CRMSolutionManager.Import on the active service.
            /// Returns null without contacting the server when Data is null, as it is after a
            /// failed download; import errors reach the caller.
            /// </summary>
            internal static CRMSolutionManager.ImportResponse InstallFile(CRMSolutionFile file)
            {
                CRMSolutionManager.ImportResponse retVal = null;

                try
                {
                    if (file.Data != null)
                    {
                        retVal = CRMSolutionManager.Import(Unity.ActiveConnection.CRMService, file.Data);
                    }
                }
                catch (Exception exc)
                {
                    throw exc;
                }

                return retVal;
            }
            internal static bool IsUpdateAvailable()
            {
                bool retVal = false;

                try
                {
                    XElement dynamicsCRMSupportElement = Unity.SolutionsFactory.GetSolution(Properties.Resources.SolutionID).ApplicationSupportContent
                        .Element("ApplicationSupport")
                        .Element("DynamicsCRM");
                    if (dynamicsCRMSupportElement.Element("LatestSolutionManagerSetup") != null
                        && dynamicsCRMSupportElement.Element("LatestSolutionManagerSetup").Attribute("Version") != null
                        && new Version(Application.ProductVersion) < new Version(dynamicsCRMSupportElement.Element("LatestSolutionManagerSetup").Attribute("Version").Value.ToString()))
                    {
                        retVal = true;
                    }
                }
                catch (Exception exc)
                {
                    ApplicationExceptionHandlers.DisplayException(exc);
                }

                return retVal;
            }

            /// <summary>
            /// Sends the publish or unpublish request for the rule ID; any other status value sends
            /// nothing. Errors are not caught here and reach the caller.
            /// </summary>
            internal static void PublishOrUnpublishCRMDuplicateDetectionRule(Guid ruleID, CRMDuplicateDetectionRuleStatus updateType)
            {
                if (updateType == CRMDuplicateDetectionRuleStatus.Publish)
                {
                    PublishDuplicateRuleRequest publDupReq = new PublishDuplicateRuleRequest { DuplicateRuleId = ruleID };
                    Unity.ActiveConnection.CRMService.Execute(publDupReq);
                }
                else if (updateType == CRMDuplicateDetectionRuleStatus.Unpublish)
                {
                    UnpublishDuplicateRuleRequest updateDupReq = new UnpublishDuplicateRuleRequest { DuplicateRuleId = ruleID };
                    Unity.ActiveConnection.CRMService.Execute(updateDupReq);
                }
            }
            /// <summary>
            /// Upserts the package record: the first record for the SolutionID resource is updated
            /// in place, otherwise a new one is created. All columns are retrieved, so the entity
            /// passed to UpdatePackageInfo already carries its ID. Failures, including those
            /// rethrown by InsertPackageInfo, are displayed here.
            /// </summary>
            private static void RecordPackageInfo(CRMPackage package)
            {
                try
                {
                    if (Unity.ActiveConnection.CRMService != null)
                    {
                        QueryExpression qExpr = new QueryExpression
                        {
                            EntityName = "qgcomp_solution",
                            ColumnSet = new ColumnSet(true),
                            Criteria = new FilterExpression()
                        };
                        qExpr.Criteria.AddCondition("qgcomp_solutionid", ConditionOperator.Equal, Properties.Resources.SolutionID);
                        EntityCollection entityCollection = Unity.ActiveConnection.CRMService.RetrieveMultiple(qExpr);
                        if (entityCollection.Entities.Count > 0)
                        {
                            UpdatePackageInfo(package, entityCollection.Entities[0]);
                        }
                        else
                        {
                            InsertPackageInfo(package);
                        }
                    }
                }
                catch (Exception exc)
                {
                    ApplicationExceptionHandlers.DisplayException(exc);
                }
            }
            /// <summary>
            /// Does nothing unless the component solution is installed. The steps run in a fixed
            /// order: package record, audit entry, then each CRM setting. Each step displays its
            /// own errors, so a failure in one does not stop the next.
            /// </summary>
            internal static void RecordQGInfo(CRMPackage package)
            {
                // The installation is checked once here, and RecordAudit checks it again before
                // writing.
                if (ComponentSolutionInstalled())
                {
                    // Record the package info in the solution support table.
                    RecordPackageInfo(package);

                    // Create the log string.
                    string logString = string.Format("Package Name: {1}{0}Package Release Date: {2}{0}Package Version: {3}{0}Package ID: {4}",
                                                     Environment.NewLine, package.Name, package.ReleaseDate, package.Version, package.ID);

                    // Record the audit entry.
                    RecordAudit(AuditType.Information,
                                string.Format("Package (version {0}) has been installed successfully.",
                                              package.Version),
                                logString);

                    // Record install settings.
                    RecordSettingInfo(package.CRMSettings);
                }
            }
            /// <summary>
            /// True only when GetInstalledSolution returns a response whose status is SUCCESS; a
            /// null response (no connection or a failed query) and any other status give false.
            /// </summary>
            internal static bool SolutionInstalled(string uniqueName)
            {
                bool retVal = false;
                try
                {
                    CRMSolutionManager.QueryResponse queryResponse = GetInstalledSolution(uniqueName);

                    if (queryResponse != null && queryResponse.Response == SolutionActionResponse.SUCCESS)
                    {
                        retVal = true;
                    }
                }
                catch (Exception exc)
                {
                    ApplicationExceptionHandlers.DisplayException(exc);
                }

                return retVal;
            }
            private static bool SolutionManagerSolutionIsCompatible(Version connectedCRMVersion, string solutionManagerManifestVersion)
            {
                if (connectedCRMVersion.ToString(2) == solutionManagerManifestVersion)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            /// <summary>
            /// Overwrites the package columns on the retrieved record and sends it back, leaving
            /// the solution ID and name as retrieved. Errors are displayed rather than thrown,
            /// unlike InsertPackageInfo.
            /// </summary>
            private static void UpdatePackageInfo(CRMPackage package, Entity entity)
            {
                try
                {
                    entity.Attributes["qgcomp_packageid"] = package.ID;
                    entity.Attributes["qgcomp_packagename"] = package.Name;
                    entity.Attributes["qgcomp_packageversion"] = package.Version.ToString();
                    entity.Attributes["qgcomp_packageinterfaceid"] = package.InterfaceID.ToString();

                    Unity.ActiveConnection.CRMService.Update(entity);
                }
                catch (Exception exc)
                {
                    ApplicationExceptionHandlers.DisplayException(exc);
                }
            }
            /// <summary>
            /// Upserts each setting in list order through InsertSettingInfo, which displays its own
            /// errors, so one failing setting does not stop the rest. The catch here covers
            /// failures of the enumeration itself, such as a null list.
            /// </summary>
            internal static void RecordSettingInfo(List<CRMSetting> settings)
            {
                try
                {
                    foreach (CRMSetting setting in settings)
                    {
                        InsertSettingInfo(setting);
                    }
                }
                catch (Exception exc)
                {
                    ApplicationExceptionHandlers.DisplayException(exc);
                }
            }
            #endregion

            #region Auditing

            /// <summary>
            /// Returns audit entries for every solution, not only this one.
            /// </summary>
            internal static List<CRMAudit> GetAuditHistory()
            {
                return GetAuditHistory(false);
            }

            /// <summary>
            /// Reads audit records and maps each one to a CRMAudit. An empty list is returned when
            /// there is no service or the component solution is not installed, and
            /// restrictToSolution limits the rows to the SolutionID resource. Any exception,
            /// including one while mapping a record whose user or solution reference is missing, is
            /// displayed and stops the reading, returning the entries mapped so far.
            /// </summary>
            internal static List<CRMAudit> GetAuditHistory(bool restrictToSolution)
            {
                List<CRMAudit> auditList = new List<CRMAudit>();

                try
                {
                    if (Unity.ActiveConnection.CRMService != null && ComponentSolutionInstalled())
                    {
                        QueryExpression qExpr = new QueryExpression
                        {
                            EntityName = "qgcomp_solutionaudit",
                            ColumnSet = new ColumnSet(true),
                            Criteria = new FilterExpression()
                        };

                        if (restrictToSolution)
                        {
                            qExpr.Criteria.AddCondition("qgcomp_solutionid", ConditionOperator.Equal, Properties.Resources.SolutionID);
                        }

                        EntityCollection entities = Unity.ActiveConnection.CRMService.RetrieveMultiple(qExpr);
                        foreach (Entity entity in entities.Entities)
                        {
                            // The Type cast relies on the option set values being the AuditType
                            // integers, which RecordAudit writes with (int)type, so entries read
                            // back as the enum value they were written with.
                            CRMAudit audit = new CRMAudit
                            {
                                SolutionID = entity.GetAttributeValue<EntityReference>("qgcomp_solutionid").Id.ToString(),
                                Action = entity.GetAttributeValue<string>("qgcomp_action"),
                                AuditDate = entity.GetAttributeValue<DateTime>("qgcomp_auditdate"),
                                AuditUser = entity.GetAttributeValue<EntityReference>("qgcomp_user").Name.ToString(),
                                Type = (AuditType)entity.GetAttributeValue<OptionSetValue>("qgcomp_type").Value,
                                Data = entity.GetAttributeValue<string>("qgcomp_data")
                            };

                            auditList.Add(audit);
                        }
                    }
                }
                catch (Exception exc)
                {
                    ApplicationExceptionHandlers.DisplayException(exc);
                }

                return auditList;
            }
            /// <summary>
            /// Records an entry with empty data; this installation check repeats the one in the
            /// three-argument overload.
            /// </summary>
            internal static void RecordAudit(AuditType type, string action)
            {
                if (ComponentSolutionInstalled())
                {
                    RecordAudit(type, action, string.Empty);
                }
            }

            /// <summary>
            /// Creates one audit record for the current user, stamped with local DateTime.Now,
            /// linked to the SolutionID resource and typed by the AuditType integer. Nothing is
            /// written when the component solution is not installed. Failures are displayed rather
            /// than thrown, so callers never see an audit error. data must not be null, because its
            /// Length is read.
            /// </summary>
            internal static void RecordAudit(AuditType type, string action, string data)
            {
                try
                {
                    // A 2,000,000 character log is stored as its first 1,048,576 characters; data
                    // at or below the limit is stored whole.
                    const int CHAR_LIMIT = 1048576;

                    if (ComponentSolutionInstalled())
                    {
                        Entity auditEntity = new Entity("qgcomp_solutionaudit");
                        // GetCurrentUserID sends a WhoAmI request, so every audit entry costs an
                        // extra round trip.
                        auditEntity["qgcomp_user"] = new EntityReference("systemuser", GetCurrentUserID());
                        auditEntity["qgcomp_auditdate"] = DateTime.Now;
                        auditEntity["qgcomp_solutionid"] = new EntityReference("qgcomp_solution", Guid.Parse(Properties.Resources.SolutionID));
                        auditEntity["qgcomp_type"] = new OptionSetValue((int)type);
                        auditEntity["qgcomp_action"] = action;
                        auditEntity["qgcomp_data"] = (data.Length <= CHAR_LIMIT ? data : data.Substring(0, CHAR_LIMIT));
                        Unity.ActiveConnection.CRMService.Create(auditEntity);
                    }
                }
                catch (Exception exc)
                {
                    ApplicationExceptionHandlers.DisplayException(exc);
                }
            }
            #endregion

        }

        #endregion

        #region CRM Apps

        /// <summary>
        /// Reads app modules and their sitemaps, and saves and publishes a changed sitemap.
        /// </summary>
        internal static class CRMApps
        {
            /// <summary>
            /// Reads app module records with the listed columns and copies them into a new list,
            /// which is empty when none are returned. Service errors are not caught here.
            /// </summary>
            internal static List<Entity> GetAppsList()
            {
                RetrieveEntityRequest request = new RetrieveEntityRequest { EntityFilters = EntityFilters.All };
                QueryExpression qExpr = new QueryExpression
                {
                    EntityName = "appmodule",
                    ColumnSet = new ColumnSet(new string[] {
                        "appmoduleidunique",
                        "solutionid",
                        "organizationid",
                        "uniquename",
                        "name",
                        "description",
                        "configxml"
                    })
                };

                EntityCollection appsCollection = Unity.ActiveConnection.CRMService.RetrieveMultiple(qExpr);
                List<Entity> appsList = new List<Entity>();
                if (appsCollection != null)
                {
                    if (appsCollection.Entities.Count > 0)
                    {
                        appsList.AddRange(appsCollection.Entities);
                    }
                }

                return appsList;
            }
            /// <summary>
            /// Returns the schemaName of the first AppModuleComponents child whose type attribute
            /// is the string "62". Returns an empty string when the root is not AppModule, there
            /// are no components, or none match. Every component visited must have a type
            /// attribute, and the match must have schemaName.
            /// </summary>
            internal static string GetSiteMapNameFromAppConfigXML(XDocument appConfigXML)
            {
                XElement appModuleElement = appConfigXML.Element("AppModule");
                if (appModuleElement != null)
                {
                    if (appModuleElement.Element("AppModuleComponents") != null)
                    {
                        foreach (XElement component in appModuleElement.Element("AppModuleComponents").Elements())
                        {
                            if (component.Attribute("type").Value.Equals("62"))
                            {
                                return component.Attribute("schemaName").Value;
                            }
                        }
                    }
                }

                return string.Empty;
            }

            /// <summary>
            /// Without a name no filter is applied, so this returns whichever sitemap the service
            /// lists first.
            /// </summary>
            internal static Entity GetAppSiteMap()
            {
                return GetAppSiteMap(string.Empty);
            }
            /// <summary>
            /// Retrieves all columns of the sitemaps whose unique name equals siteMapName and
            /// returns the first one, or null when none is found. An empty name skips the filter.
            /// </summary>
            internal static Entity GetAppSiteMap(string siteMapName)
            {
                RetrieveEntityRequest request = new RetrieveEntityRequest { EntityFilters = EntityFilters.All };
                QueryExpression qExpr = new QueryExpression("sitemap") { ColumnSet = new ColumnSet(true) };

                if (!string.IsNullOrEmpty(siteMapName))
                {
                    FilterExpression filter = new FilterExpression();
                    filter.AddCondition("sitemapnameunique", ConditionOperator.Equal, siteMapName);
                    qExpr.Criteria = filter;
                }

                EntityCollection siteMapCollection = Unity.ActiveConnection.CRMService.RetrieveMultiple(qExpr);
                Entity siteMap = null;
                if (siteMapCollection != null)
                {
                    if (siteMapCollection.Entities.Count > 0)
                    {
                        siteMap = siteMapCollection.Entities[0];
                    }
                }

                return siteMap;
            }

            /// <summary>
            /// Saves the sitemap and then publishes it by ID; the update comes first so the publish
            /// picks up the saved definition. The entity's Id must be set, since it is written into
            /// the publish XML.
            /// </summary>
            internal static void UpdateAppSiteMap(Entity siteMap)
            {
                Unity.ActiveConnection.CRMService.Update(siteMap);

                PublishXmlRequest publishReq = new PublishXmlRequest
                {
                    ParameterXml = string.Format("<importexportxml><sitemaps><sitemap>{0}</sitemap></sitemaps></importexportxml>",
                                                 siteMap.Id)
                };
                Unity.ActiveConnection.CRMService.Execute(publishReq);
            }

        }

        #endregion

        #region CRM Duplicate Detection

        /// <summary>
        /// Returns every duplicate detection rule with its name, status, state and description, in
        /// service order, as an empty list when there are none. Service errors reach the caller.
        /// </summary>
        internal static List<Entity> GetCRMDuplicateDetectionRules()
        {
            RetrieveEntityRequest attDefinitionRequest = new RetrieveEntityRequest { EntityFilters = EntityFilters.All };
            QueryExpression qryEx = new QueryExpression("duplicaterule");
            qryEx.ColumnSet = new ColumnSet("name", "statuscode", "statecode", "description");
            EntityCollection eCollection = Unity.ActiveConnection.CRMService.RetrieveMultiple(qryEx);
            List<Entity> retVal = new List<Entity>();
            if (eCollection != null)
            {
                if (eCollection.Entities.Count > 0)
                {
                    for (int i = 0; i < eCollection.Entities.Count; i++)
                    {
                        Entity rule = eCollection.Entities[i];
                        retVal.Add(rule);
                    }
                }
            }

            return retVal;
        }
        /// <summary>
        /// Saves the rule entity as given; publishing or unpublishing is done separately through
        /// PublishOrUnpublishCRMDuplicateDetectionRule.
        /// </summary>
        internal static void UpdateCRMDuplicateDetectionRule(Entity dupDetectionRule)
        {
            Unity.ActiveConnection.CRMService.Update(dupDetectionRule);
        }

        #endregion

        #region CRM Forms
        /// <summary>
        /// Form XML helpers. The methods read a form's formxml into an XDocument, detect or change
        /// the added content in memory and write the string back. Nothing is saved until UpdateForm
        /// runs, and users see changes only after PublishCRMForms.
        /// </summary>
        internal static class CRMForms
        {
            #region ZalbeRio Form Plumbing

            /// <summary>
            /// Parses the form's XML and classifies it; a null formxml value yields NoContent.
            /// </summary>
            internal static CRMFormPlumbingState CheckForFormPlumbing(Entity form)
            {
                return CheckForFormPlumbing(GetFormXML(form));
            }

            /// <summary>
            /// Classifies the form by marker elements. All four legacy markers (detail tab, toolbar
            /// tab, inline library, onload handler) give LegacyContent, while any one alone gives
            /// PartialContent before UCI content is even checked. Otherwise the duplicate detail
            /// tab together with the form agent section gives UCIContent, only one of them gives
            /// PartialContent, and neither gives NoContent. A form with both UCI markers plus a
            /// leftover toolbar tab therefore reports PartialContent.
            /// </summary>
            internal static CRMFormPlumbingState CheckForFormPlumbing(XDocument xml)
            {
                if (xml == null)
                {
                    return CRMFormPlumbingState.NoContent;
                }

                bool toolbarTabExists = Tabs.TabExists(xml, "tab_zalberio_toolbar");
                bool detailTabExists = Tabs.TabExists(xml, "tab_zalberio_detail");
                bool hasInlineFormLibrary = ZalbeRioLegacyContent.CheckForInlineFormLibrary(xml);
                bool hasOnLoadEvent = ZalbeRioLegacyContent.CheckForOnLoadEvent(xml);

                if (detailTabExists && toolbarTabExists && hasInlineFormLibrary && hasOnLoadEvent)
                {
                    return CRMFormPlumbingState.LegacyContent;
                }

                if (toolbarTabExists || detailTabExists || hasInlineFormLibrary || hasOnLoadEvent)
                {
                    return CRMFormPlumbingState.PartialContent;
                }

                bool dupDetailTabExists = Tabs.TabExists(xml, "tab_zalberio_duplicatedetail");
                bool hasZalbeRioFormAgentSection = (ZalbeRioFormAgent.GetZalbeRioTabIndex(xml) > -1);

                if (dupDetailTabExists && hasZalbeRioFormAgentSection)
                {
                    return CRMFormPlumbingState.UCIContent;
                }

                if (dupDetailTabExists || hasZalbeRioFormAgentSection)
                {
                    return CRMFormPlumbingState.PartialContent;
                }

                return CRMFormPlumbingState.NoContent;
            }
            /// <summary>
            /// Loads the formxml string through an XmlTextReader whose XmlResolver is null, so
            /// external references in the XML are not fetched while loading. Returns null when the
            /// attribute value is null; a missing attribute key throws.
            /// </summary>
            internal static XDocument GetFormXML(Entity form)
            {
                if (form.Attributes["formxml"] != null)
                {
                    XmlTextReader txtReader = new XmlTextReader(new StringReader(form.Attributes["formxml"].ToString()));
                    txtReader.XmlResolver = null;
                    return XDocument.Load(txtReader);
                }
                else
                {
                    return null;
                }
            }
            /// <summary>
            /// Finds the Data parameter of a web resource control, searching three places in order
            /// and returning the first hit. It looks at the inline form control in the UCI detail
            /// tab's section, then the form agent control in its section on any tab, then the
            /// toolbar control of the legacy toolbar tab. Rows are checked top to bottom and only
            /// the first cell of each row is examined. Returns an empty string when nothing is
            /// found.
            /// </summary>
            internal static string GetZalbeRioFormParameters(XDocument xml)
            {
                // If new UCI Detail Content exists then return the parameter from there first.
                XElement detailTabElement = Tabs.GetTabElement(xml, "tab_zalberio_duplicatedetail");

                // GetTabElement returns null for a tab without a label description, so such a tab
                // is skipped here.
                if (detailTabElement != null && detailTabElement.Element("columns") != null)
                {
                    foreach (XElement columnElement in detailTabElement.Element("columns").Elements("column"))
                    {
                        if (columnElement.Element("sections") != null)
                        {
                            foreach (XElement sectionElement in columnElement.Element("sections").Elements("section"))
                            {
                                if (sectionElement.Attribute("name") != null && sectionElement.Attribute("name").Value == "section_paribusinteractive"
                                    && sectionElement.Element("rows") != null)
                                {
                                    foreach (XElement rowElement in sectionElement.Element("rows").Elements("row"))
                                    {
                                        if (rowElement.Element("cell") != null && rowElement.Element("cell").Element("control") != null
                                            && rowElement.Element("cell").Element("control").Attribute("id") != null
                                            && rowElement.Element("cell").Element("control").Attribute("id").Value == "WebResource_ParibusInteractiveInlineForm"
                                            && rowElement.Element("cell").Element("control").Element("parameters") != null
                                            && rowElement.Element("cell").Element("control").Element("parameters").Element("Data") != null)
                                        {
                                            return rowElement.Element("cell").Element("control").Element("parameters").Element("Data").Value;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // If the Summary tab exists then check there next.
                XElement tabsElement = xml.Element("form").Element("tabs");

                // The form agent section may sit on any tab, so every tab is walked rather than
                // one being looked up by name.
                foreach (XElement tabElement in tabsElement.Elements())
                {
                    foreach (XElement columnElement in tabElement.Element("columns").Elements("column"))
                    {
                        if (columnElement.Element("sections") != null)
                        {
                            foreach (XElement sectionElement in columnElement.Element("sections").Elements("section"))
                            {
                                if (sectionElement.Attribute("name") != null && sectionElement.Attribute("name").Value == "section_zalberio_formagent"
                                    && sectionElement.Element("rows") != null)
                                {
                                    foreach (XElement rowElement in sectionElement.Element("rows").Elements("row"))
                                    {
                                        if (rowElement.Element("cell") != null && rowElement.Element("cell").Element("control") != null
                                            && rowElement.Element("cell").Element("control").Attribute("id") != null
                                            && rowElement.Element("cell").Element("control").Attribute("id").Value == "WebResource_ParibusInteractiveFormAgent"
                                            && rowElement.Element("cell").Element("control").Element("parameters") != null
                                            && rowElement.Element("cell").Element("control").Element("parameters").Element("Data") != null)
                                        {
                                            return rowElement.Element("cell").Element("control").Element("parameters").Element("Data").Value;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // If we didn't find anything by this point then check the toolbar tab of the legacy pibi container.
                XElement toolbarElement = Tabs.GetTabElement(xml, "tab_zalberio_toolbar");

                if (toolbarElement != null && toolbarElement.Element("columns") != null)
                {
                    foreach (XElement columnElement in toolbarElement.Element("columns").Elements("column"))
                    {
                        if (columnElement.Element("sections") != null)
                        {
                            foreach (XElement sectionElement in columnElement.Element("sections").Elements("section"))
                            {
                                if (sectionElement.Attribute("name") != null && sectionElement.Attribute("name").Value == "section_zalberio_toolbar"
                                    && sectionElement.Element("rows") != null)
                                {
                                    foreach (XElement rowElement in sectionElement.Element("rows").Elements("row"))
                                    {
                                        if (rowElement.Element("cell") != null && rowElement.Element("cell").Element("control") != null
                                            && rowElement.Element("cell").Element("control").Attribute("id") != null
                                            && rowElement.Element("cell").Element("control").Attribute("id").Value == "WebResource_ZalbeRioEntityToolbar"
                                            && rowElement.Element("cell").Element("control").Element("parameters") != null
                                            && rowElement.Element("cell").Element("control").Element("parameters").Element("Data") != null)
                                        {
                                            return rowElement.Element("cell").Element("control").Element("parameters").Element("Data").Value;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return string.Empty;
            }
            /// <summary>
            /// Retrieves the name and ID of every web resource and returns the first whose name
            /// matches exactly, with case counting, or null. The element builders below read
            /// webresourceid from the result without a null check, so the named resource must exist
            /// in the organisation before they run.
            /// </summary>
            internal static Entity GetWebResource(string name)
            {
                RetrieveEntityRequest request = new RetrieveEntityRequest { EntityFilters = EntityFilters.All };
                QueryExpression qExpr = new QueryExpression("webresource") { ColumnSet = new ColumnSet(new string[] {
                    "name",
                    "webresourceid"
                }) };

                EntityCollection webResourceCollection = Unity.ActiveConnection.CRMService.RetrieveMultiple(qExpr);
                foreach (Entity webResource in webResourceCollection.Entities)
                {
                    if (webResource.Attributes["name"].ToString() == name)
                    {
                        return webResource;
                    }
                }

                return null;
            }
            /// <summary>
            /// Strips the added content from the form's XML and writes the serialized document back
            /// to formxml in memory only; the caller must still call UpdateForm and then publish. A
            /// form whose formxml value is null is left unchanged.
            /// </summary>
            internal static void RemoveZalbeRio(Entity entity)
            {
                XDocument doc = GetFormXML(entity);
                if (doc != null)
                {
                    RemoveZalbeRio(doc);
                    entity.Attributes["formxml"] = doc.ToString();
                }
            }
            /// <summary>
            /// Adds the UCI content: the form agent section on the default tab and the detail tab
            /// after the last tab, both visible.
            /// </summary>
            internal static void AddZalbeRio(XDocument xml)
            {
                // If the form has no tab with the default name, no section is added, and the
                // detail tab below is still added.
                ZalbeRioFormAgent.AddZalbeRioFormAgentSection(xml, string.Empty, true);
                // TabCount counts every child of tabs, and AddZalbeRioUCIDetailTab appends once
                // the index reaches the end, so passing the count always takes the append path.
                ZalbeRioDetail.AddZalbeRioUCIDetailTab(xml, Tabs.TabCount(xml), true);
            }
            /// <summary>
            /// Removes every kind of added content in one pass: the legacy library and handler, the
            /// legacy detail and toolbar tabs, the UCI detail tab, and the first form agent section
            /// found. A step whose content is absent leaves the XML as it was.
            /// </summary>
            internal static void RemoveZalbeRio(XDocument xml)
            {
                ZalbeRioLegacyContent.RemoveLegacyFormLibrarySupport(xml);
                Tabs.RemoveTab(xml, "tab_zalberio_detail");
                Tabs.RemoveTab(xml, "tab_zalberio_toolbar");
                Tabs.RemoveTab(xml, "tab_zalberio_duplicatedetail");
                ZalbeRioFormAgent.RemoveZalbeRioFormAgentSection(xml);
            }

            /// <summary>
            /// Writes the parameter string into the Data element of the first row that has
            /// cell/control/parameters, inside the first section named formSectionName that has
            /// rows. The method returns after that single write. If no such section or row exists,
            /// the XML is left unchanged and nothing signals it.
            /// </summary>
            private static void UpdateSearchRulesParameters(XDocument xml, string formSectionName, string updatedSearchRulesParameters)
            {
                // Check for Updated UCI Content first
                if (xml.Element("form") != null && xml.Element("form").Element("tabs") != null)
                {
                    // First find the desired tab amongst all of the tabs
                    foreach (XElement tabElement in xml.Element("form").Element("tabs").Elements("tab"))
                    {
                        if (tabElement.Element("columns") != null)
                        {
                            // Next find the desired colum amongst all of the tab's columns.
                            foreach (XElement columnElement in tabElement.Element("columns").Elements("column"))
                            {
                                if (columnElement.Element("sections") != null)
                                {
                                    // Next find the desired section amongst all of the column's sections
                                    foreach (XElement sectionElement in columnElement.Element("sections").Elements("section"))
                                    {
                                        // Matching is by section name alone, so every tab and
                                        // column is searched, not only the tab that was first
                                        // given the section.
                                        if (sectionElement.Attribute("name") != null && sectionElement.Attribute("name").Value == formSectionName
                                            && sectionElement.Element("rows") != null)
                                        {
                                            // Next find the desired row among all of the section's rows
                                            foreach (XElement rowElement in sectionElement.Element("rows").Elements("row"))
                                            {
                                                if (rowElement.Element("cell") != null && rowElement.Element("cell").Element("control") != null
                                                    && rowElement.Element("cell").Element("control").Element("parameters") != null)
                                                {
                                                    // The Data element may or may not have been created in the past.
                                                    if (rowElement.Element("cell").Element("control").Element("parameters").Element("Data") == null)
                                                    {
                                                        // Dynamically add it here
                                                        rowElement.Element("cell").Element("control").Element("parameters").Add(new XElement("Data"));
                                                    }

                                                    // Set the Data element with our serialized JSON object at this point
                                                    rowElement.Element("cell").Element("control").Element("parameters").Element("Data").Value = updatedSearchRulesParameters;

                                                    // Returning here means a second section with the
                                                    // same name on a later tab keeps its old Data.
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Saves the entity as it stands, typically after formxml has been rewritten; the
            /// change stays unpublished until PublishCRMForm or PublishCRMForms runs.
            /// </summary>
            internal static void UpdateForm(Entity form)
            {
                Unity.ActiveConnection.CRMService.Update(form);
            }

            /// <summary>
            /// Publishes a single form by wrapping it in a one-item list.
            /// </summary>
            internal static void PublishCRMForm(Entity form)
            {
                List<Entity> forms = new List<Entity> { form };
                PublishCRMForms(forms);
            }

            /// <summary>
            /// Builds one PublishXml request that names each distinct entity once, since publishing
            /// is requested per entity rather than per form. For forms whose objecttypecode values
            /// are account, account and contact, the XML holds entity elements account and contact.
            /// Each form must carry objecttypecode.
            /// </summary>
            internal static void PublishCRMForms(List<Entity> forms)
            {
                XDocument xDoc = new XDocument(
                    new XElement("importexportxml",
                                 new XElement("entities")
                    )
                );

                /* Put all of our entities for the forms into an easily searchable list.
                 * We then use this list to see if we have added an element for an entity that already exists,
                 * thereby removing duplicates. The intent is to avoid unnecessary entity nodes within our
                 * publish XML definition.
                 */
                List<string> entityNames = new List<string>();
                foreach (Entity entity in forms)
                {
                    string entityName = entity.Attributes["objecttypecode"].ToString();
                    if (!entityNames.Contains(entityName))
                    {
                        entityNames.Add(entityName);
                    }
                }

                // Add entity nodes for all corresponding forms to our XML definition.
                foreach (string entityName in entityNames)
                {
                    xDoc.Element("importexportxml").Element("entities").Add(new XElement("entity", entityName));
                }

                // Issue the XMLPublishRequest.
                PublishXmlRequest pXmlReq = new PublishXmlRequest { ParameterXml = xDoc.ToString() };
                Unity.ActiveConnection.CRMService.Execute(pXmlReq);
            }

            /// <summary>
            /// Returns every main form with the listed columns, sorted by objecttypecode and then
            /// by name using the default culture-aware string comparison. An empty result gives an
            /// empty list.
            /// </summary>
            internal static List<Entity> GetAllMainForms()
            {
                RetrieveEntityRequest request = new RetrieveEntityRequest { EntityFilters = EntityFilters.All };
                QueryExpression qExpr = new QueryExpression("systemform") { ColumnSet = new ColumnSet(new string[] { "formxml", "name", "formid", "description", "formactivationstate", "objecttypecode", "type" }) };
                qExpr.Criteria.AddCondition(new ConditionExpression("type", ConditionOperator.Equal, 2)); // only return "main" forms.

                EntityCollection entityFormsCollection = Unity.ActiveConnection.CRMService.RetrieveMultiple(qExpr);
                List<Entity> formList = new List<Entity>();

                for (int i = 0; i < entityFormsCollection.Entities.Count; i++)
                {
                    formList.Add(entityFormsCollection.Entities[i]);
                }

                // Order by object type code then by form name - dunno why this isn't
                // possible using a standard SDK sort.
                return formList.OrderBy(o => o.Attributes["objecttypecode"].ToString()).
                                ThenBy(o => o.Attributes["name"].ToString()).ToList();
            }

            /// <summary>
            /// Display text for each state. Unknown maps to an empty string, which the reverse
            /// method's default maps back to Unknown, so the pair round-trips.
            /// </summary>
            internal static string GetFormPlumbingStateStringFromEnum(CRMFormPlumbingState state)
            {
                switch (state)
                {
                    case CRMFormPlumbingState.Unknown:
                        return string.Empty;
                    case CRMFormPlumbingState.NoContent:
                        return "No Content";
                    case CRMFormPlumbingState.PartialContent:
                        return "Partial Content";
                    case CRMFormPlumbingState.LegacyContent:
                        return "Legacy Content";
                    case CRMFormPlumbingState.UCIContent:
                        return "Paribus UCI";
                    default:
                        return string.Empty;
                }
            }
            /// <summary>
            /// Reverse of GetFormPlumbingStateStringFromEnum. One extra label also maps to
            /// PartialContent, and any unrecognised text, including a different capitalisation,
            /// gives Unknown.
            /// </summary>
            internal static CRMFormPlumbingState GetFormPlumbingStateEnumFromString(string state)
            {
                switch (state)
                {
                    case "No Content":
                        return CRMFormPlumbingState.NoContent;
                    case "Partial Content":
                        return CRMFormPlumbingState.PartialContent;
                    case "Paribus Added":
                        return CRMFormPlumbingState.PartialContent;
                    case "Legacy Content":
                        return CRMFormPlumbingState.LegacyContent;
                    case "Paribus UCI":
                        return CRMFormPlumbingState.UCIContent;
                    default:
                        return CRMFormPlumbingState.Unknown;
                }
            }
            #endregion


            #region Tabs

            /// <summary>
            /// Tab lookups on form XML. All expect a root form element with a tabs child and treat
            /// its direct tab children as the form's tabs.
            /// </summary>
            internal static class Tabs
            {
                /// <summary>
                /// True when a direct tab child of form/tabs has exactly this name; false when form
                /// or tabs is missing.
                /// </summary>
                internal static bool TabExists(XDocument xml, string tabName)
                {
                    if (xml.Element("form") != null && xml.Element("form").Element("tabs") != null)
                    {
                        foreach (XElement tabElement in xml.Element("form").Element("tabs").Elements("tab"))
                        {
                            if (tabElement.Attribute("name") != null && tabElement.Attribute("name").Value == tabName)
                            {
                                return true;
                            }
                        }
                    }

                    return false;
                }
                /// <summary>
                /// Counts every direct child of form/tabs whatever its element name, and returns 0
                /// when either element is missing.
                /// </summary>
                internal static int TabCount(XDocument xml)
                {
                    if (xml.Element("form") != null && xml.Element("form").Element("tabs") != null)
                    {
                        return (from x in xml.Element("form").Element("tabs").Elements() select x).Count();
                    }

                    return 0;
                }
                /// <summary>
                /// Returns the first tab with this name that also has labels/label with a
                /// description attribute. Unlike TabExists, a tab without that label is treated as
                /// not found.
                /// </summary>
                internal static XElement GetTabElement(XDocument xml, string tabName)
                {
                    if (xml.Element("form") != null && xml.Element("form").Element("tabs") != null)
                    {
                        foreach (XElement tabElement in xml.Element("form").Element("tabs").Elements("tab"))
                        {
                            if (tabElement.Attribute("name") != null
                                && tabElement.Element("labels") != null
                                && tabElement.Element("labels").Element("label") != null
                                && tabElement.Element("labels").Element("label").Attribute("description") != null
                                && tabElement.Attribute("name").Value == tabName)
                            {
                                return tabElement;
                            }
                        }
                    }

                    return null;
                }
                /// <summary>
                /// Returns tab names in document order; each tab must have a name attribute.
                /// </summary>
                internal static List<string> GetFormTabList(XDocument xml)
                {
                    List<string> tabList = new List<string>();

                    if (xml.Element("form") != null && xml.Element("form").Element("tabs") != null)
                    {
                        foreach (XElement tabElement in xml.Element("form").Element("tabs").Elements("tab"))
                        {
                            tabList.Add(tabElement.Attribute("name").Value);
                        }
                    }

                    return tabList;
                }
                /// <summary>
                /// Removes every tab element with this name anywhere below form/tabs, since
                /// Descendants also reaches nested tabs, and returns true when something was
                /// removed. TabExists runs first, so a form with no direct tab of that name returns
                /// false.
                /// </summary>
                internal static bool RemoveTab(XDocument xml, string tabName)
                {
                    if (TabExists(xml, tabName) && xml.Element("form").Element("tabs").Descendants("tab").Count(x => x.Attribute("name").Value == tabName) > 0)
                    {
                        xml.Element("form").Element("tabs").Descendants("tab").Where(x => x.Attribute("name").Value == tabName).Remove();

                        return true;
                    }

                    return false;
                }

            }

            #endregion

            #region ZalbeRio Legacy Support

            /// <summary>
            /// Handles the older form content: a script library, an onload handler that calls into
            /// it, and the detail and toolbar tabs. It offers builders for these elements, the
            /// presence checks used by CheckForFormPlumbing, and removal.
            /// </summary>
            internal static class ZalbeRioLegacyContent
            {
                /// <summary>
                /// Removes only the legacy parts (library, handler and both legacy tabs) and leaves
                /// the UCI detail tab and the form agent section in place.
                /// </summary>
                internal static void RemoveAllLegacyFormContent(XDocument xml)
                {
                    RemoveLegacyFormLibrarySupport(xml);

                    Tabs.RemoveTab(xml, "tab_zalberio_detail");
                    Tabs.RemoveTab(xml, "tab_zalberio_toolbar");
                }

                /// <summary>
                /// Builds the legacy toolbar tab with one section holding the toolbar web resource
                /// control. Every id and labelid is a new GUID in braced "B" format, so each call
                /// yields distinct identifiers and the element must not be reused across forms. The
                /// cell's rowspan of 2 matches the two row elements in the section.
                /// </summary>
                private static XElement CreateZalbeRioLegacyToolbarTabElement()
                {
                    Entity webResource = GetWebResource("qgpbi_html_pbientitytoolbar.html");
                    // The doubled braces are literal braces, so the web resource ID is written as
                    // {id}, the same braced form the "B" format gives the new GUIDs.
                    string webResourceIDAsString = string.Format("{{{0}}}", webResource.Attributes["webresourceid"]);

                    return new XElement(
                            "tab",
                            new XAttribute("name", "tab_zalberio_toolbar"),
                            new XAttribute("id", Guid.NewGuid().ToString("B")),
                            new XAttribute("IsUserDefined", "0"),
                            new XAttribute("locklevel", "0"),
                            new XAttribute("showlabel", "false"),
                            new XAttribute("expanded", "true"),
                            new XAttribute("labelid", Guid.NewGuid().ToString("B")),
                            new XElement("labels",
                                new XElement("label",
                                    new XAttribute("description", "Paribus Interactive"),
                                    new XAttribute("languagecode", "1033")
                                )
                            ),
                            new XElement("columns",
                                new XElement("column",
                                    new XAttribute("width", "100%"),
                                    new XElement("sections",
                                        new XElement("section",
                                            new XAttribute("name", "section_zalberio_toolbar"),
                                            new XAttribute("showlabel", "false"),
                                            new XAttribute("showbar", "false"),
                                            new XAttribute("locklevel", "0"),
                                            new XAttribute("id", Guid.NewGuid().ToString("B")),
                                            new XAttribute("IsUserDefined", "0"),
                                            new XAttribute("layout", "varwidth"),
                                            new XAttribute("columns", "1"),
                                            new XAttribute("labelwidth", "115"),
                                            new XAttribute("celllabelalignment", "Left"),
                                            new XAttribute("celllabelposition", "Left"),
                                            new XAttribute("height", "auto"),
                                            new XAttribute("labelid", Guid.NewGuid().ToString("B")),
                                            new XElement("labels",
                                                new XElement("label",
                                                    new XAttribute("description", "Section"),
                                                    new XAttribute("languagecode", "1033")
                                                )
                                            ),
                                            new XElement("rows",
                                                new XElement("row",
                                                    new XElement("cell",
                                                        new XAttribute("id", Guid.NewGuid().ToString("B")),
                                                        new XAttribute("showlabel", "false"),
                                                        new XAttribute("colspan", "1"),
                                                        new XAttribute("auto", "true"),
                                                        new XAttribute("rowspan", "2"),
                                                        new XAttribute("labelid", Guid.NewGuid().ToString("B")),
                                                        new XElement("labels",
                                                            new XElement("label",
                                                                new XAttribute("description", "Entity Toolbar"),
                                                                new XAttribute("languagecode", "1033")
                                                             )
                                                        ),
                                                        new XElement("control",
                                                            new XAttribute("id", "WebResource_ZalbeRioEntityToolbar"),
                                                            new XAttribute("classid", "{9FDF5F91-88B1-47f4-AD53-C11EFC01A01D}"),
                                                            new XElement("parameters",
                                                                new XElement("Url", @"qgpbi_html_pbientitytoolbar.html"),
                                                                new XElement("PassParameters", "false"),
                                                                new XElement("Security", "false"),
                                                                new XElement("Scrolling", "no"),
                                                                new XElement("Border", "false"),
                                                                new XElement("ShowOnMobileClient", "true"),
                                                                new XElement("WebResourceId", webResourceIDAsString)
                                                            )
                                                        ),
                                                        new XElement("events",
                                                            new XElement("event",
                                                                new XAttribute("name", "onload"),
                                                                new XAttribute("application", "0"),
                                                                    new XElement("dependencies")
                                                            )
                                                        )
                                                    )
                                                ),
                                                new XElement("row",
                                                    new XAttribute("height", "auto")
                                                )
                                            )
                                        )
                                    )
                                )
                            )
                        );
                }

                /// <summary>
                /// Builds the legacy detail tab, collapsed by default, with one control cell whose
                /// rowspan of 15 is matched by the cell's own row plus 14 empty rows. It needs the
                /// same existing web resource and fresh braced GUIDs as the toolbar builder.
                /// </summary>
                private static XElement CreateZalbeRioLegacyDetailTabElement()
                {
                    Entity webResource = GetWebResource("qgpbi_html_pbientityinlinedetail.html");
                    string webResourceIDAsString = string.Format("{{{0}}}", webResource.Attributes["webresourceid"]);

                    return new XElement(
                            "tab",
                            new XAttribute("name", "tab_zalberio_detail"),
                            new XAttribute("id", Guid.NewGuid().ToString("B")),
                            new XAttribute("IsUserDefined", "0"),
                            new XAttribute("locklevel", "0"),
                            new XAttribute("showlabel", "false"),
                            new XAttribute("expanded", "false"),
                            new XAttribute("labelid", Guid.NewGuid().ToString("B")),
                            new XElement("labels",
                                new XElement("label",
                                    new XAttribute("description", "Paribus Detail"),
                                    new XAttribute("languagecode", "1033")
                                )
                            ),
                            new XElement("columns",
                                new XElement("column",
                                    new XAttribute("width", "100%"),
                                    new XElement("sections",
                                        new XElement("section",
                                            new XAttribute("name", "section_zalberio_detail"),
                                            new XAttribute("showlabel", "false"),
                                            new XAttribute("showbar", "false"),
                                            new XAttribute("locklevel", "0"),
                                            new XAttribute("id", Guid.NewGuid().ToString("B")),
                                            new XAttribute("IsUserDefined", "0"),
                                            new XAttribute("layout", "varwidth"),
                                            new XAttribute("columns", "1"),
                                            new XAttribute("labelwidth", "115"),
                                            new XAttribute("celllabelalignment", "Left"),
                                            new XAttribute("celllabelposition", "Left"),
                                            new XAttribute("labelid", Guid.NewGuid().ToString("B")),
                                            new XElement("labels",
                                                new XElement("label",
                                                    new XAttribute("description", "Section"),
                                                    new XAttribute("languagecode", "1033")
                                                )
                                            ),
                                            new XElement("rows",
                                                new XElement("row",
                                                    new XElement("cell",
                                                        new XAttribute("id", Guid.NewGuid().ToString("B")),
                                                        new XAttribute("showlabel", "false"),
                                                        new XAttribute("colspan", "1"),
                                                        new XAttribute("auto", "false"),
                                                        new XAttribute("rowspan", "15"),
                                                        new XAttribute("labelid", Guid.NewGuid().ToString("B")),
                                                        new XElement("labels",
                                                            new XElement("label",
                                                                new XAttribute("description", "Inline Detail"),
                                                                new XAttribute("languagecode", "1033")
                                                            )
                                                        ),
                                                        new XElement("control",
                                                            new XAttribute("id", "WebResource_ZalbeRioEntityInlineDetail"),
                                                            new XAttribute("classid", "{9FDF5F91-88B1-47f4-AD53-C11EFC01A01D}"),
                                                            new XElement("parameters",
                                                                new XElement("Url", @"qgpbi_html_pbientityinlinedetail.html"),
                                                                new XElement("PassParameters", "false"),
                                                                new XElement("Security", "false"),
                                                                new XElement("Scrolling", "no"),
                                                                new XElement("Border", "false"),
                                                                new XElement("ShowOnMobileClient", "true"),
                                                                new XElement("WebResourceId", webResourceIDAsString)
                                                          )
                                                      ),
                                                        new XElement("events",
                                                            new XElement("event",
                                                                new XAttribute("name", "onload"),
                                                                new XAttribute("application", "0"),
                                                                    new XElement("dependencies")
                                                            )
                                                        )
                                                    )
                                                ),
                                                new XElement("row"),
                                                new XElement("row"),
                                                new XElement("row"),
                                                new XElement("row"),
                                                new XElement("row"),
                                                new XElement("row"),
                                                new XElement("row"),
                                                new XElement("row"),
                                                new XElement("row"),
                                                new XElement("row"),
                                                new XElement("row"),
                                                new XElement("row"),
                                                new XElement("row"),
                                                new XElement("row")
                                            )
                                        )
                                    )
                                )
                            )
                        );
                }

                /// <summary>
                /// Adds the script library and the onload handler only when each is missing, so
                /// calling it twice leaves one of each. The two checks are independent, so a form
                /// that has only one of them gets just the other.
                /// </summary>
                internal static void AddZalbeRioBaseFormSupport(XDocument xml)
                {
                    if (!CheckForInlineFormLibrary(xml))
                    {
                        AddZalbeRioInlineFormLibrary(xml);
                    }

                    if (!CheckForOnLoadEvent(xml))
                    {
                        AddZalbeRioOnLoadEvent(xml);
                    }
                }


                /// <summary>
                /// Creates the formLibraries container when needed, then adds one Library element
                /// for the script unless a Library with that name already exists. The root form
                /// element must exist.
                /// </summary>
                private static void AddZalbeRioInlineFormLibrary(XDocument xml)
                {
                    if (xml.Element("form").Element("formLibraries") == null)
                    {
                        xml.Element("form").Add(new XElement("formLibraries"));
                    }

                    if (!CheckForInlineFormLibrary(xml))
                    {
                        xml.Element("form").Element("formLibraries").Add(CreateZalbeRioInlineFormLibraryElement());
                    }
                }

                /// <summary>
                /// Makes sure the form has an events container, an onload event and, inside every
                /// onload event, a Handlers element holding the load handler. A matching handler
                /// that is disabled is switched back on, and a form with several onload events gets
                /// the handler in each of them.
                /// </summary>
                private static void AddZalbeRioOnLoadEvent(XDocument xml)
                {
                    if (xml.Element("form").Element("events") == null)
                    {
                        xml.Element("form").Add(new XElement("events"));
                    }

                    bool onLoadEventExists = false;
                    if (xml.Element("form").Element("events").Elements("event").Count() > 0)
                    {
                        foreach (XElement eventElement in xml.Element("form").Element("events").Elements("event"))
                        {
                            if (eventElement.Attribute("name") != null && eventElement.Attribute("name").Value == "onload")
                            {
                                onLoadEventExists = true;
                                break;
                            }
                        }
                    }

                    if (!onLoadEventExists)
                    {
                        xml.Element("form").Element("events").Add(CreateZalbeRioOnLoadEventElement());
                    }

                    // This second pass covers the event found or just added above, so a newly
                    // created onload event also receives its Handlers element and handler here.
                    foreach (XElement eventElement in xml.Element("form").Element("events").Elements("event"))
                    {
                        if (eventElement.Attribute("name") != null && eventElement.Attribute("name").Value == "onload")
                        {
                            if (eventElement.Element("Handlers") == null)
                            {
                                eventElement.Add(new XElement("Handlers"));
                            }

                            if (eventElement.Element("Handlers").Elements("Handler").Count() == 0)
                            {
                                eventElement.Element("Handlers").Add(CreateZalbeRioEventHandlerElement());
                            }
                            else
                            {
                                bool zalberioEventHandlerExists = false;
                                foreach (XElement handlerEvent in eventElement.Element("Handlers").Elements("Handler"))
                                {
                                    // A handler counts as the load handler only when both the
                                    // function name and the library name match. A handler calling
                                    // another function from the same library is left alone, and
                                    // the load handler is added beside it.
                                    if (handlerEvent.Attribute("functionName") != null
                                        && handlerEvent.Attribute("functionName").Value == "ZalbeRioInlineForm.FormEvents.Load"
                                        && handlerEvent.Attribute("libraryName") != null
                                        && handlerEvent.Attribute("libraryName").Value == "qgpbi_js_pbiinlineform.js"
                                        )
                                    {
                                        zalberioEventHandlerExists = true;
                                        if (handlerEvent.Attribute("enabled") != null && handlerEvent.Attribute("enabled").Value == "false")
                                        {
                                            handlerEvent.Attribute("enabled").Value = "true";
                                        }
                                    }
                                }
                                if (!zalberioEventHandlerExists)
                                {
                                    eventElement.Element("Handlers").Add(CreateZalbeRioEventHandlerElement());
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// Builds the handler that calls the load function from the inline script library:
                /// enabled, without passing the execution context, with an empty parameters
                /// attribute and a new braced GUID as its unique ID.
                /// </summary>
                internal static XElement CreateZalbeRioEventHandlerElement()
                {
                    return new XElement("Handler",
                        new XAttribute("handlerUniqueId", Guid.NewGuid().ToString("B")),
                        new XAttribute("functionName", "ZalbeRioInlineForm.FormEvents.Load"),
                        new XAttribute("libraryName", "qgpbi_js_pbiinlineform.js"),
                        new XAttribute("enabled", "true"),
                        new XAttribute("passExecutionContext", "false"),
                        new XAttribute("parameters", string.Empty)
                    );
                }
                /// <summary>
                /// Builds the Library reference for the inline script with a new braced GUID.
                /// </summary>
                private static XElement CreateZalbeRioInlineFormLibraryElement()
                {
                    return new XElement("Library",
                        new XAttribute("name", "qgpbi_js_pbiinlineform.js"),
                        new XAttribute("libraryUniqueId", Guid.NewGuid().ToString("B"))
                    );
                }
                /// <summary>
                /// Builds an empty onload event with application and active set to false;
                /// AddZalbeRioOnLoadEvent adds its handlers afterwards.
                /// </summary>
                private static XElement CreateZalbeRioOnLoadEventElement()
                {
                    return new XElement("event",
                        new XAttribute("name", "onload"),
                        new XAttribute("application", "false"),
                        new XAttribute("active", "false")
                    );
                }

                /// <summary>
                /// True when form/formLibraries has a Library named after the inline script;
                /// missing containers give false.
                /// </summary>
                internal static bool CheckForInlineFormLibrary(XDocument xml)
                {
                    if (xml.Element("form") != null && xml.Element("form").Element("formLibraries") != null)
                    {
                        foreach (XElement libraryElement in xml.Element("form").Element("formLibraries").Elements("Library"))
                        {
                            if (libraryElement.Attribute("name") != null && libraryElement.Attribute("name").Value == "qgpbi_js_pbiinlineform.js")
                            {
                                return true;
                            }
                        }
                    }

                    return false;
                }
                /// <summary>
                /// True only when an onload event's Handlers contain a handler with both the
                /// expected function name and the expected library name; an onload event without
                /// that handler gives false.
                /// </summary>
                internal static bool CheckForOnLoadEvent(XDocument xml)
                {
                    if (xml.Element("form") != null && xml.Element("form").Element("events") != null)
                    {
                        foreach (XElement eventElement in xml.Element("form").Element("events").Elements("event"))
                        {
                            if (eventElement.Attribute("name") != null && eventElement.Attribute("name").Value == "onload" && eventElement.Element("Handlers") != null)
                            {
                                foreach (XElement handlerElement in eventElement.Element("Handlers").Elements("Handler"))
                                {
                                    if (handlerElement.Attribute("functionName") != null
                                        && handlerElement.Attribute("functionName").Value == "ZalbeRioInlineForm.FormEvents.Load"
                                        && handlerElement.Attribute("libraryName") != null
                                        && handlerElement.Attribute("libraryName").Value == "qgpbi_js_pbiinlineform.js"
                                        )
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }

                    return false;
                }
                /// <summary>
                /// Does nothing unless the library reference is present. It then removes the onload
                /// handlers that name the library, whatever function they call, followed by the
                /// Library element itself. Handlers are examined only when CheckForOnLoadEvent
                /// finds the full handler.
                /// </summary>
                internal static void RemoveLegacyFormLibrarySupport(XDocument xml)
                {
                    // Check to make sure that we have a reference in the form.
                    if (CheckForInlineFormLibrary(xml))
                    {
                        // Remove event handler for event onload
                        if (CheckForOnLoadEvent(xml))
                        {
                            if (xml.Element("form") != null && xml.Element("form").Element("events") != null)
                            {
                                foreach (XElement eventElement in xml.Element("form").Element("events").Elements("event"))
                                {
                                    if (eventElement.Attribute("name") != null && eventElement.Attribute("name").Value == "onload" && eventElement.Element("Handlers") != null)
                                    {
                                        foreach (XElement handlerElement in eventElement.Element("Handlers").Elements("Handler"))
                                        {
                                            if (handlerElement.Attribute("libraryName") != null && handlerElement.Attribute("libraryName").Value == "qgpbi_js_pbiinlineform.js")
                                            {
                                                handlerElement.Remove();
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Remove reference to form library
                        if (xml.Element("form").Element("formLibraries") != null)
                        {
                            foreach (XElement libraryElement in xml.Element("form").Element("formLibraries").Elements("Library"))
                            {
                                if (libraryElement.Attribute("name").Value == "qgpbi_js_pbiinlineform.js")
                                {
                                    libraryElement.Remove();
                                }
                            }

                            // Removing the emptied container returns the form to the shape it had
                            // when no library was listed at all.
                            if (xml.Element("form").Element("formLibraries").Elements("Library").Count() == 0)
                            {
                                xml.Element("form").Element("formLibraries").Remove();
                            }
                        }
                    }
                }
            }
            #endregion

            #region ZalbeRio Detail

            /// <summary>
            /// Manages the UCI detail tab: inserting it at a position, removing it, finding its
            /// index and setting the parameters of its control.
            /// </summary>
            internal static class ZalbeRioDetail
            {
                /// <summary>
                /// Inserts a new detail tab so that it lands at position tabIndex among the
                /// children of form/tabs. With four tabs and tabIndex 2, two tabs are counted and
                /// the new tab goes before the third, becoming index 2. A tabIndex of 4 or more
                /// finds no tab to precede and appends. A negative tabIndex inserts before the
                /// first tab, since the count 0 is already at least the index.
                /// </summary>
                internal static void AddZalbeRioUCIDetailTab(XDocument xml, int tabIndex, bool visible)
                {
                    if (tabIndex == 0)
                    {
                        // force ZalbeRio to the front
                        xml.Element("form").Element("tabs").AddFirst(CreateZalbeRioUCIFormDetailTabElement(visible));
                    }
                    else
                    {
                        int tabCount = 0;
                        bool zalberioTabAdded = false;

                        foreach (XElement tabElement in xml.Element("form").Element("tabs").Elements())
                        {
                            // tabCount is the number of tabs passed so far; inserting before the
                            // tab at position tabIndex moves it and every later tab one place
                            // back.
                            if (tabCount >= tabIndex)
                            {
                                tabElement.AddBeforeSelf(CreateZalbeRioUCIFormDetailTabElement(visible));
                                zalberioTabAdded = true;

                                break;
                            }
                            else
                            {
                                tabCount++;
                            }

                        }

                        if (!zalberioTabAdded)
                        {
                            xml.Element("form").Element("tabs").Add(CreateZalbeRioUCIFormDetailTabElement(visible));
                        }
                    }
                }
                /// <summary>
                /// Removes every tab with the detail tab's name through Tabs.RemoveTab and reports
                /// whether any was removed.
                /// </summary>
                internal static bool RemoveZalbeRioUCIDetailTab(XDocument xml)
                {
                    return Tabs.RemoveTab(xml, "tab_zalberio_duplicatedetail");
                }

                /// <summary>
                /// Returns the zero-based position of the detail tab among the tab children, or -1
                /// when it is absent or the form has no tabs. Every tab visited before the match
                /// must have a name attribute. This index counts only tab elements, while
                /// AddZalbeRioUCIDetailTab counts all children, so the two agree only when tabs
                /// holds nothing but tab elements.
                /// </summary>
                internal static int GetZalbeRioUCIDetailTabIndex(XDocument xml)
                {
                    int tabCount = 0;

                    if (xml.Element("form") != null && xml.Element("form").Element("tabs") != null)
                    {
                        foreach (XElement tabElement in xml.Element("form").Element("tabs").Elements("tab"))
                        {
                            if (tabElement.Attribute("name").Value.Equals("tab_zalberio_duplicatedetail"))
                            {
                                return tabCount;
                            }
                            else
                            {
                                tabCount++;
                            }
                        }
                    }

                    return -1;
                }
                /// <summary>
                /// Sets the Data parameter of the control in the detail tab's section.
                /// </summary>
                internal static void SetSearchRulesParameters(XDocument xml, string searchRulesParameters)
                {
                    UpdateSearchRulesParameters(xml, "section_paribusinteractive", searchRulesParameters);
                }

                /// <summary>
                /// Builds the UCI detail tab, labelled and expanded, with visibility taken from the
                /// argument. It holds one section whose single control cell spans 10 rows, matched
                /// by the cell's row, eight empty rows and a final auto-height row. The web
                /// resource must exist, since its ID is read without a check, and every id and
                /// labelid is a fresh braced GUID.
                /// </summary>
                private static XElement CreateZalbeRioUCIFormDetailTabElement(bool visible)
                {
                    Entity webResource = GetWebResource("qgpbi_html_pbiinlineform.html");
                    string webResourceIDAsString = string.Format("{{{0}}}", webResource.Attributes["webresourceid"]);

                    return new XElement(
                                "tab",
                                new XAttribute("name", "tab_zalberio_duplicatedetail"),
                                new XAttribute("id", Guid.NewGuid().ToString("B")),
                                new XAttribute("IsUserDefined", "0"),
                                new XAttribute("locklevel", "0"),
                                new XAttribute("showlabel", "true"),
                                new XAttribute("expanded", "true"),
                                new XAttribute("visible", (visible ? "true" : "false")),
                                new XElement("labels",
                                    new XElement("label",
                                        new XAttribute("description", "Paribus Interactive"),
                                        new XAttribute("languagecode", "1033")
                                    )
                                ),
                                new XElement("columns",
                                    new XElement("column",
                                        new XAttribute("width", "100%"),
                                        new XElement("sections",
                                            new XElement("section",
                                                new XAttribute("name", "section_paribusinteractive"),
                                                new XAttribute("showlabel", "false"),
                                                new XAttribute("showbar", "false"),
                                                new XAttribute("locklevel", "0"),
                                                new XAttribute("id", Guid.NewGuid().ToString("B")),
                                                new XAttribute("IsUserDefined", "0"),
                                                new XAttribute("layout", "varwidth"),
                                                new XAttribute("columns", "1"),
                                                new XAttribute("labelwidth", "115"),
                                                new XAttribute("celllabelalignment", "Left"),
                                                new XAttribute("celllabelposition", "Left"),
                                                new XAttribute("height", "auto"),
                                                new XAttribute("labelid", Guid.NewGuid().ToString("B")),
                                                new XElement("labels",
                                                    new XElement("label",
                                                        new XAttribute("description", "Paribus Interactive"),
                                                        new XAttribute("languagecode", "1033")
                                                    )
                                                ),
                                                new XElement("rows",
                                                    new XElement("row",
                                                        new XElement("cell",
                                                            new XAttribute("id", Guid.NewGuid().ToString("B")),
                                                            new XAttribute("showlabel", "false"),
                                                            new XAttribute("colspan", "1"),
                                                            new XAttribute("auto", "true"),
                                                            new XAttribute("rowspan", "10"),
                                                            new XAttribute("labelid", Guid.NewGuid().ToString("B")),
                                                            new XElement("labels",
                                                                new XElement("label",
                                                                    new XAttribute("description", "Paribus Interactive"),
                                                                    new XAttribute("languagecode", "1033")
                                                                )
                                                            ),
                                                            new XElement("control",
                                                                new XAttribute("id", "WebResource_ParibusInteractiveInlineForm"),
                                                                new XAttribute("classid", "{9FDF5F91-88B1-47f4-AD53-C11EFC01A01D}"),
                                                                new XElement("parameters",
                                                                    new XElement("Url", @"qgpbi_html_pbiinlineform.html"),
                                                                    new XElement("PassParameters", "false"),
                                                                    new XElement("Security", "false"),
                                                                    new XElement("Scrolling", "no"),
                                                                    new XElement("Border", "false"),
                                                                    new XElement("ShowOnMobileClient", "true"),
                                                                    new XElement("WebResourceId", webResourceIDAsString)
                                                                )
                                                            ),
                                                            new XElement("events",
                                                                new XElement("event",
                                                                    new XAttribute("name", "onload"),
                                                                    new XAttribute("application", "false"),
                                                                        new XElement("dependencies")
                                                               )
                                                            )
                                                        )
                                                    ),
                                                    new XElement("row"),
                                                    new XElement("row"),
                                                    new XElement("row"),
                                                    new XElement("row"),
                                                    new XElement("row"),
                                                    new XElement("row"),
                                                    new XElement("row"),
                                                    new XElement("row"),
                                                    new XElement("row",
                                                        new XAttribute("height", "auto")
                                                    )
                                                )
                                            )
                                        )
                                    )
                                )
                            );

                }
            }
            #endregion

            #region ZalbeRio Form Agent

            /// <summary>
            /// Manages the form agent section, which is placed as the first section of a tab's
            /// first column, along with its control parameters.
            /// </summary>
            internal static class ZalbeRioFormAgent
            {
                /// <summary>
                /// Returns the zero-based index of the first tab containing a section with the form
                /// agent name and a rows child, or -1. Tabs without columns still advance the
                /// count, so the result is a position among tab elements.
                /// </summary>
                internal static int GetZalbeRioTabIndex(XDocument xml)
                {
                    int tabCount = 0;

                    if (xml.Element("form") != null && xml.Element("form").Element("tabs") != null)
                    {
                        // Find our tab first and work from there.
                        foreach (XElement tabElement in xml.Element("form").Element("tabs").Elements("tab"))
                        {
                            if (tabElement.Element("columns") != null)
                            {
                                // Loop through all the columns of the tab.
                                foreach (XElement columnElement in tabElement.Element("columns").Elements("column"))
                                {
                                    if (columnElement.Element("sections") != null)
                                    {
                                        // Loop through all of the sections of the column.
                                        foreach (XElement sectionElement in columnElement.Element("sections").Elements("section"))
                                        {
                                            if (sectionElement.Attribute("name") != null && sectionElement.Attribute("name").Value == "section_zalberio_formagent"
                                                && sectionElement.Element("rows") != null)
                                            {
                                                // The ZalbeRio form agent section has been found so return the index of its tab.
                                                return tabCount;
                                            }
                                        }
                                    }
                                }
                            }

                            // Move on to the next tab.
                            tabCount += 1;
                        }
                    }

                    return -1;
                }
                /// <summary>
                /// Adds the section as the first section of the first column of the tab at
                /// tabIndex, counting every child of tabs. Returns false when the index is negative
                /// or past the last child. The target tab must have columns/column/sections.
                /// </summary>
                internal static bool AddZalbeRioFormAgentSection(XDocument xml, int tabIndex, bool visible)
                {
                    int tabCount = 0;
                    bool zalberioAdded = false;

                    // Work through each tab until the index is hit.
                    foreach (XElement tabElement in xml.Element("form").Element("tabs").Elements())
                    {
                        if (tabIndex == tabCount)
                        {
                            // Add the control to the appropriate location.
                            tabElement.Element("columns").Element("column").Element("sections").AddFirst(DefineZalbeRioFormAgentSectionElement(visible));
                            zalberioAdded = true;
                            break;
                        }

                        tabCount += 1;
                    }

                    return zalberioAdded;
                }
                /// <summary>
                /// Matches the tab name exactly and adds the section to the first matching tab
                /// only, returning false when none matches. Each child of tabs compared before the
                /// match must have a name attribute.
                /// </summary>
                internal static bool AddZalbeRioFormAgentSection(XDocument xml, string tabName, bool visible)
                {
                    // The default tab needs to be identified in the web app as it is optional here.
                    // We will use what the Solution Center uses as our default which is the "SUMMARY_TAB" as at CRM 7.0
                    if (string.IsNullOrEmpty(tabName))
                    {
                        tabName = "SUMMARY_TAB";
                    }

                    bool zalberioAdded = false;

                    // Work through each tab until the name matches.
                    foreach (XElement tabElement in xml.Element("form").Element("tabs").Elements())
                    {
                        if (tabElement.Attribute("name").Value.Equals(tabName))
                        {
                            // Add the control to the appropriate location.
                            tabElement.Element("columns").Element("column").Element("sections").AddFirst(DefineZalbeRioFormAgentSectionElement(visible));

                            zalberioAdded = true;
                            break;
                        }
                    }

                    return zalberioAdded;
                }
                /// <summary>
                /// Removes the first section with the form agent name found in the first column of
                /// any tab and returns true. Sections in second or later columns are not examined,
                /// later duplicates remain, and false is returned when none is found.
                /// </summary>
                internal static bool RemoveZalbeRioFormAgentSection(XDocument xml)
                {
                    foreach (XElement tabElement in xml.Element("form").Element("tabs").Elements())
                    {
                        foreach (XElement sectionElement in tabElement.Element("columns").Element("column").Elements("sections").Elements())
                        {
                            if (sectionElement.Attribute("name") != null && sectionElement.Attribute("name").Value.Equals("section_zalberio_formagent"))
                            {
                                sectionElement.Remove();
                                return true;
                            }
                        }
                    }

                    return false;
                }
                /// <summary>
                /// Sets the Data parameter of the control in the form agent section, wherever on
                /// the form the section sits.
                /// </summary>
                internal static void SetSearchRulesParameters(XDocument xml, string searchRulesParameters)
                {
                    UpdateSearchRulesParameters(xml, "section_zalberio_formagent", searchRulesParameters);
                }

                /// <summary>
                /// Builds the form agent section: a single one-row control cell, visibility from
                /// the argument, and fresh braced GUIDs for its ids. The web resource must exist,
                /// since its ID is read without a check.
                /// </summary>
                private static XElement DefineZalbeRioFormAgentSectionElement(bool visible)
                {

                    Entity webResource = GetWebResource("qgpbi_html_pbiformagent.html");
                    string webResourceIDAsString = string.Format("{{{0}}}", webResource.Attributes["webresourceid"]);

                    return new XElement(
                        "section",
                        new XAttribute("name", "section_zalberio_formagent"),
                        new XAttribute("showlabel", "false"),
                        new XAttribute("showbar", "false"),
                        new XAttribute("locklevel", "0"),
                        new XAttribute("id", Guid.NewGuid().ToString("B")),
                        new XAttribute("IsUserDefined", "0"),
                        new XAttribute("layout", "varwidth"),
                        new XAttribute("columns", "1"),
                        new XAttribute("labelwidth", "115"),
                        new XAttribute("celllabelalignment", "Left"),
                        new XAttribute("celllabelposition", "Left"),
                        new XAttribute("labelid", Guid.NewGuid().ToString("B")),
                        new XAttribute("visible", (visible ? "true" : "false")),
                        new XElement("labels",
                                     new XElement("label",
                                                  new XAttribute("description", "Paribus Interacitve"),
                                                  new XAttribute("languagecode", "1033")
                                     )
                        ),
                                 new XElement("rows",
                                              new XElement("row",
                                                           new XElement("cell",
                                                                        new XAttribute("id", Guid.NewGuid().ToString("B")),
                                                                        new XAttribute("showlabel", "false"),
                                                                        new XAttribute("colspan", "1"),
                                                                        new XAttribute("auto", "false"),
                                                                        new XAttribute("rowspan", "1"),
                                                                        new XAttribute("labelid", Guid.NewGuid().ToString("B")),
                                                                        new XElement("labels",
                                                                                     new XElement("label",
                                                                                                  new XAttribute("description", "Paribus Interacitve"),
                                                                                                  new XAttribute("languagecode", "1033")
                                                                                   )
                                                                        ),
                                                                        new XElement("control",
                                                                                     new XAttribute("id", "WebResource_ParibusInteractiveFormAgent"),
                                                                                     new XAttribute("classid", "{9FDF5F91-88B1-47f4-AD53-C11EFC01A01D}"),
                                                                                     new XElement("parameters",
                                                                                                  new XElement("Url", @"qgpbi_html_pbiformagent.html"),
                                                                                                  new XElement("PassParameters", "false"),
                                                                                                  new XElement("Security", "false"),
                                                                                                  new XElement("Scrolling", "no"),
                                                                                                  new XElement("Border", "false"),
                                                                                                  new XElement("ShowOnMobileClient", "true"),
                                                                                                  new XElement("WebResourceId", webResourceIDAsString)
                                                                                   )
                                                                        ),
                                                                        new XElement("events",
                                                                                     new XElement("event",
                                                                                                  new XAttribute("name", "onload"),
                                                                                                  new XAttribute("application", "false"),
                                                                                                      new XElement("dependencies")
                                                                                     )
                                                                        )
                                                           )
                                              )

                                 )
                    );
                }
            }
            #endregion

        }

        #endregion

        #region CRM Security

        /// <summary>
        /// Role and privilege checks against the active connection, plus adding and removing a
        /// user's roles through the system user to role association.
        /// </summary>
        internal static class CRMSecurity
        {
            /// <summary>
            /// Adds the role to the user through the many-to-many relationship; errors reach the
            /// caller.
            /// </summary>
            internal static void AssignRoleToUser(Guid roleID, Guid userID)
            {
                // Associate the user with the required role
                Unity.ActiveConnection.CRMService.Associate("systemuser", userID, new Relationship("systemuserroles_association"), new EntityReferenceCollection { new EntityReference("role", roleID) });
            }
            /// <summary>
            /// True when the current user's role privileges include the write privilege for
            /// duplicate rules. The privilege is first looked up by name, and the check goes on
            /// only when exactly one record matches, so zero or several matches give false.
            /// Exceptions are not caught here.
            /// </summary>
            internal static bool CheckForDuplicateDetectionRulePrivileges()
            {
                Guid currentUserID = GetCurrentUserID();

                bool retVal = false;

                if (Unity.ActiveConnection != null)
                {
                    #region Retrieve privileges to check.

                    var conditionExpression = new ConditionExpression("name", ConditionOperator.Equal, "prvWriteDuplicateRule");
                    var filterExpression = new FilterExpression(LogicalOperator.And);
                    filterExpression.Conditions.Add(conditionExpression);

                    var queryExpression = new QueryExpression()
                    {
                        EntityName = "privilege",
                        ColumnSet = new ColumnSet(true),
                        Criteria = filterExpression
                    };

                    // Retrieve record
                    EntityCollection records = Unity.ActiveConnection.CRMService.RetrieveMultiple(queryExpression);
                    #endregion

                    if (records.Entities.Count == 1)
                    {
                        #region User prvileges

                        RetrieveUserPrivilegesRequest userPriv = new RetrieveUserPrivilegesRequest
                        {
                            UserId = currentUserID
                        };
                        RetrieveUserPrivilegesResponse userPrivResp = (RetrieveUserPrivilegesResponse)Unity.ActiveConnection.CRMService.Execute(userPriv);

                        foreach (RolePrivilege priv in userPrivResp.RolePrivileges)
                        {
                            // Only the privilege ID is compared; the depth at which a role grants
                            // it is not considered, so any level counts.
                            if (priv.PrivilegeId == records.Entities[0].Id)
                            {
                                retVal = true;
                                break;
                            }
                        }
                        #endregion
                    }
                }

                return retVal;
            }
            /// <summary>
            /// Lists the names of the roles linked to the user and returns true if any name,
            /// lower-cased, equals roleName. roleName itself is not lower-cased, so callers must
            /// pass it in lower case, as IsCurrentUserAdmin does. Any exception yields false
            /// without a message.
            /// </summary>
            private static bool CheckUserRole(IOrganizationService service, Guid userID, string roleName)
            {
                bool hasRole = false;

                try
                {
                    var query = new QueryExpression();

                    query.EntityName = "role";

                    var column = new ColumnSet();
                    column.AddColumn("name");

                    query.ColumnSet = column;

                    var filterByValue = new ConditionExpression();

                    filterByValue.AttributeName = "systemuserid";

                    filterByValue.Operator = ConditionOperator.Equal;

                    filterByValue.Values.Add(userID);

                    var userRolesLink = new LinkEntity();
                    userRolesLink.LinkFromAttributeName = "roleid";
                    userRolesLink.LinkFromEntityName = "role";
                    userRolesLink.LinkToEntityName = "systemuserroles";
                    userRolesLink.LinkToAttributeName = "roleid";

                    var userLink = new LinkEntity();
                    userLink.LinkFromEntityName = "systemuserroles";
                    userLink.LinkFromAttributeName = "systemuserid";
                    userLink.LinkToEntityName = "systemuser";
                    userLink.LinkToAttributeName = "systemuserid";

                    userLink.LinkCriteria = new FilterExpression();

                    userLink.LinkCriteria.Conditions.Add(filterByValue);

                    userRolesLink.LinkEntities.Add(userLink);

                    query.LinkEntities.Add(userRolesLink);

                    // The query follows role, then systemuserroles, then systemuser, and the user
                    // ID filter sits on the innermost link.
                    EntityCollection roleCollection = service.RetrieveMultiple(query);

                    if (roleCollection != null && roleCollection.Entities.Count > 0)
                    {
                        foreach (Entity ent in roleCollection.Entities)
                        {
                            if (ent.Attributes["name"].ToString().ToLower() == roleName)
                            {
                                hasRole = true;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                return hasRole;
            }

            /// <summary>
            /// Asks the server who the current user is and checks that user for the system
            /// administrator role by name. False when there is no connection; errors from the
            /// WhoAmI call are displayed and also give false.
            /// </summary>
            internal static bool IsCurrentUserAdmin()
            {
                bool retVal = false;

                try
                {
                    if (Unity.ActiveConnection != null)
                    {
                        WhoAmIRequest whoAmIReq = new WhoAmIRequest();
                        WhoAmIResponse whoAmIResp = (WhoAmIResponse)Unity.ActiveConnection.CRMService.Execute(whoAmIReq);

                        retVal = CheckUserRole(Unity.ActiveConnection.CRMService, whoAmIResp.UserId, "system administrator");
                    }
                }
                catch (Exception exc)
                {
                    ApplicationExceptionHandlers.DisplayException(exc);
                }

                return retVal;
            }

            /// <summary>
            /// Removes the role from the user through the same relationship AssignRoleToUser uses.
            /// Returns false on any exception without displaying it, leaving the caller to decide
            /// what to show.
            /// </summary>
            internal static bool RemoveRoleFromUser(Guid roleID, Guid userID)
            {
                bool retVal = false;
                try
                {
                    // Disassociate the user from the required role
                    Unity.ActiveConnection.CRMService.Disassociate("systemuser", userID, new Relationship("systemuserroles_association"), new EntityReferenceCollection { new EntityReference("role", roleID) });
                    retVal = true;
                }
                catch (Exception)
                {
                    retVal = false;
                }

                return retVal;
            }
            /// <summary>
            /// Also lists users outside the role, as entries with IsInRole false.
            /// </summary>
            internal static List<SystemUser> RetrieveUsersForRole(string roleName)
            {
                return RetrieveUsersForRole(roleName, true);
            }
            /// <summary>
            /// Finds every role with this exact name and reads the enabled users linked to any of
            /// them, marked IsInRole and IsInRoleOnQuery true. With includeAllUsers it then reads
            /// all enabled users and appends those not already listed, marked false, so members
            /// come first. No matching role gives an empty list; an exception is displayed and
            /// returns what was gathered.
            /// </summary>
            internal static List<SystemUser> RetrieveUsersForRole(string roleName, bool includeAllUsers)
            {
                List<SystemUser> results = new List<SystemUser>();
                try
                {
                    List<SecurityRole> roles = GetSecurityRoles(roleName);

                    if (roles.Count == 0)
                    {
                        return results;
                    }

                    // Construct query expression.
                    var queryUsers = new QueryExpression
                    {
                        EntityName = "systemuser",
                        ColumnSet = new ColumnSet("systemuserid", "fullname", "businessunitid"),
                        LinkEntities =
                        {
                            new LinkEntity
                            {
                                LinkFromEntityName = "systemuser",
                                LinkFromAttributeName = "systemuserid",
                                LinkToEntityName = "systemuserroles",
                                LinkToAttributeName = "systemuserid",
                                LinkCriteria =
								{
									Conditions = { new ConditionExpression("roleid", ConditionOperator.In,
                                                                           (from x in roles select x.RoleID).ToArray())
									},
								},
                            }
                        },
                        Criteria =
						{
							Conditions = { new ConditionExpression("isdisabled", ConditionOperator.Equal, false), }
						},
                    };

                    // Retrieve users with role
                    EntityCollection usersCollection = Unity.ActiveConnection.CRMService.RetrieveMultiple(queryUsers);
                    // Each user needs a business unit reference, since its Id and Name are read
                    // directly.
                    for (int i = 0; i < usersCollection.Entities.Count; i++)
                    {
                        Entity user = usersCollection.Entities[i];

                        SystemUser item = new SystemUser
                        {
                            SystemUserID = user.GetAttributeValue<Guid>("systemuserid"),
                            FullName = user.GetAttributeValue<string>("fullname").ToString(),
                            BusinessUnitID = ((EntityReference)user.Attributes["businessunitid"]).Id,
                            BusinessUnitName = ((EntityReference)user.Attributes["businessunitid"]).Name,
                            IsInRole = true,
                            IsInRoleOnQuery = true
                        };
                        results.Add(item);
                    }

                    // Construct query expression.
                    if (includeAllUsers)
                    {
                        // The second query has no link, so it lists every enabled user, members
                        // included; members are skipped below.
                        queryUsers = new QueryExpression
                        {
                            EntityName = "systemuser",
                            ColumnSet = new ColumnSet("systemuserid", "fullname", "businessunitid"),
                            Criteria =
						{
							Conditions = { new ConditionExpression("isdisabled", ConditionOperator.Equal, false), }
						},
                        };

                        // Retrieve all enabled users
                        usersCollection = Unity.ActiveConnection.CRMService.RetrieveMultiple(queryUsers);
                        for (int i = 0; i < usersCollection.Entities.Count; i++)
                        {
                            bool found = false;
                            Entity user = usersCollection.Entities[i];
                            Guid userID = user.GetAttributeValue<Guid>("systemuserid");

                            // Check to see if the user was already added to the results stream
                            foreach (SystemUser x in results)
                            {
                                // Users are matched on SystemUserID, so a member found by the
                                // first query is never added a second time.
                                if (x.SystemUserID == userID)
                                {
                                    found = true;
                                    break;
                                }
                            }

                            if (!found)
                            {
                                // It does not exist so we can add the user.
                                SystemUser item = new SystemUser
                                {
                                    SystemUserID = userID,
                                    FullName = user.GetAttributeValue<string>("fullname"),
                                    BusinessUnitID = ((EntityReference)user.Attributes["businessunitid"]).Id,
                                    BusinessUnitName = ((EntityReference)user.Attributes["businessunitid"]).Name,
                                    IsInRole = false,
                                    IsInRoleOnQuery = false
                                };
                                results.Add(item);
                            }
                        }
                    }

                }
                catch (Exception exc)
                {
                    ApplicationExceptionHandlers.DisplayException(exc);
                }

                return results;
            }

            /// <summary>
            /// Returns every role whose name equals roleName exactly, with its ID and business
            /// unit. An empty list comes back when none match, and errors are displayed rather than
            /// thrown.
            /// </summary>
            internal static List<SecurityRole> GetSecurityRoles(string roleName)
            {
                List<SecurityRole> results = new List<SecurityRole>();

                try
                {
                    // Construct query expression.
                    var queryRoles = new QueryExpression
                    {
                        EntityName = "role",
                        ColumnSet = new ColumnSet("roleid", "name", "businessunitid"),
                        Criteria =
						{
							Conditions = { new ConditionExpression("name", ConditionOperator.Equal, roleName), }
						},
                    };

                    // Retrieve specified role from CRM - possibly multiple roles with the same name.
                    EntityCollection rolesCollection = Unity.ActiveConnection.CRMService.RetrieveMultiple(queryRoles);

                    if (rolesCollection != null && rolesCollection.Entities.Count > 0)
                    {
                        foreach (Entity role in rolesCollection.Entities)
                        {
                            SecurityRole cRole = new SecurityRole
                            {
                                RoleID = (Guid)role.Attributes["roleid"],
                                FullName = (string)role.Attributes["name"],
                                BusinessUnitID = ((EntityReference)role.Attributes["businessunitid"]).Id,
                                BusinessUnitName = ((EntityReference)role.Attributes["businessunitid"]).Name
                            };

                            results.Add(cRole);
                        }
                    }

                }
                catch (Exception exc)
                {
                    ApplicationExceptionHandlers.DisplayException(exc);
                }

                return results;
            }

            /// <summary>
            /// True when at least one role has this exact name. GetSecurityRoles displays its own
            /// errors, so a failed lookup shows a message and returns false.
            /// </summary>
            internal static bool RoleExists(string roleName)
            {
                bool retVal = false;
                try
                {
                    if (GetSecurityRoles(roleName).Count > 0)
                    {
                        retVal = true;
                    }
                    else
                    {
                        retVal = false;
                    }
                }
                catch (Exception exc)
                {
                    ApplicationExceptionHandlers.DisplayException(exc);
                }

                return retVal;
            }
        }
        #endregion

        #region JSON

        /// <summary>
        /// Parses and stores the JSON settings blobs: a schema version check, typed deserialisation
        /// with JavaScriptSerializer, and writing named setting records through RecordSettingInfo.
        /// </summary>
        internal static class JSON
        {
            /// <summary>
            /// Classifies a JSON document by its top-level schemaID against the SchemaID resource.
            /// An empty string gives Unknown and a missing or empty schemaID gives Old; otherwise
            /// an ordinal comparison gives Old, Current or New. The comparison is character by
            /// character, not numeric, so "10" orders before "9". The JSON must be an object, since
            /// the result is cast to a dictionary.
            /// </summary>
            internal static JsonVersion CheckJsonVersion(string json)
            {
                if (json == string.Empty)
                {
                    return JsonVersion.Unknown;
                }

                JavaScriptSerializer ser = new JavaScriptSerializer();
                dynamic r = ser.Deserialize<dynamic>(json);
                string schemaID = string.Empty;

                if (((IDictionary<string, object>)r).ContainsKey("schemaID"))
                {
                    schemaID = r["schemaID"];
                }

                if (schemaID == string.Empty)
                {
                    return JsonVersion.Old;
                }

                int check = string.Compare(schemaID, Properties.Resources.SchemaID, StringComparison.Ordinal);

                if (check < 0)
                {
                    return JsonVersion.Old;
                }

                if (check == 0)
                {
                    return JsonVersion.Current;
                }

                return JsonVersion.New;
            }
            /// <summary>
            /// JavaScriptSerializer maps the JSON onto a new OperatorEntities; the first instance
            /// only supplies the target type. Malformed JSON throws to the caller.
            /// </summary>
            internal static OperatorEntities DeserialiseJSONOperatorEntities(string json)
            {
                OperatorEntities entities = new OperatorEntities();

                JavaScriptSerializer ser = new JavaScriptSerializer();

                entities = (OperatorEntities)ser.Deserialize(json, entities.GetType());

                return entities;
            }
            /// <summary>
            /// Same pattern for search profiles: the JSON is mapped onto SearchProfiles, and parse
            /// errors reach the caller.
            /// </summary>
            internal static SearchProfiles DeserialiseJSONProfiles(string json)
            {
                SearchProfiles profiles = new SearchProfiles();

                JavaScriptSerializer ser = new JavaScriptSerializer();

                profiles = (SearchProfiles)ser.Deserialize(json, profiles.GetType());

                return profiles;
            }
            /// <summary>
            /// Same pattern for support content: the JSON is mapped onto SupportContent, and parse
            /// errors reach the caller.
            /// </summary>
            internal static SupportContent DeserialiseJSONSupportContent(string json)
            {
                SupportContent content = new SupportContent();

                JavaScriptSerializer ser = new JavaScriptSerializer();

                content = (SupportContent)ser.Deserialize(json, content.GetType());

                return content;
            }

            /// <summary>
            /// Stores the JSON under the search entities setting name, replacing any earlier value
            /// for this solution through the upsert in InsertSettingInfo.
            /// </summary>
            internal static void WriteEntitiesJSONToCRM(string json)
            {
                CRMSetting entityJSONSettingInfo = new CRMSetting
                {
                    Name = "ZalbeRio Search Entities",
                    Data = json
                };

                CRMSolutions.RecordSettingInfo(new List<CRMSetting> { entityJSONSettingInfo });
            }

            /// <summary>
            /// Picks the setting name from the profile type and stores the JSON under it; Unknown
            /// and any other value return without writing.
            /// </summary>
            internal static void WriteJsonToCRM(string json, SearchProfileType type)
            {
                CRMSetting jsonSettingInfo = new CRMSetting();
                switch (type)
                {
                    case SearchProfileType.InlineSearch:
                        jsonSettingInfo.Name = "ZalbeRio Inline Searches";
                        break;
                    case SearchProfileType.GeneralSearch:
                        jsonSettingInfo.Name = "ZalbeRio General Searches";
                        break;
                    case SearchProfileType.Unknown:
                        return;
                    default:
                        return;
                }

                jsonSettingInfo.Data = json;

                CRMSolutions.RecordSettingInfo(new List<CRMSetting> { jsonSettingInfo });
            }
        }

        #endregion

        #region Access to CRM SDK

        /// <summary>
        /// Gets the calling user's ID with a WhoAmI request. Returns Guid.Empty when there is no
        /// active connection; errors from the request reach the caller.
        /// </summary>
        private static Guid GetCurrentUserID()
        {
            if (Unity.ActiveConnection != null)
            {
                WhoAmIRequest whoAmIReq = new WhoAmIRequest();
                WhoAmIResponse whoAmIResp = (WhoAmIResponse)Unity.ActiveConnection.CRMService.Execute(whoAmIReq);

                return whoAmIResp.UserId;
            }
            else
            {
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Returns the sorted logical names of all the entity's attributes from a metadata request.
        /// An entity without attribute metadata gives an empty list; an unknown entity name makes
        /// the request throw to the caller.
        /// </summary>
        internal static List<string> GetListOfCRMEntityFields(string entityName)
        {
            List<string> fieldList = new List<string>();

            RetrieveEntityRequest request = new RetrieveEntityRequest
            {
                LogicalName = entityName,
                EntityFilters = EntityFilters.Attributes
            };
            RetrieveEntityResponse response = (RetrieveEntityResponse)Unity.ActiveConnection.CRMService.Execute(request);

            if (response.EntityMetadata.Attributes != null)
            {
                foreach (AttributeMetadata attribute in response.EntityMetadata.Attributes)
                {
                    fieldList.Add(attribute.LogicalName);
                }

                fieldList.Sort();
            }

            return fieldList;
        }

        /// <summary>
        /// Upserts one setting record keyed by the SolutionID resource plus the setting name: the
        /// first match is updated, otherwise a new record linked to the solution is created. Both
        /// paths clear the related entity ID and write the data. Errors are displayed, not thrown,
        /// so callers such as the background writers never receive them.
        /// </summary>
        private static void InsertSettingInfo(CRMSetting setting)
        {
            try
            {
                QueryExpression qExpr = new QueryExpression
                {
                    EntityName = "qgcomp_solutionsetting",
                    ColumnSet = new ColumnSet(true),
                    Criteria = new FilterExpression()
                };
                qExpr.Criteria.AddCondition("qgcomp_solutionid", ConditionOperator.Equal, Properties.Resources.SolutionID);
                qExpr.Criteria.AddCondition("qgcomp_settingname", ConditionOperator.Equal, setting.Name);
                EntityCollection entityCollection = Unity.ActiveConnection.CRMService.RetrieveMultiple(qExpr);

                if (entityCollection.Entities.Count > 0)
                {
                    // Update the existing setting record.
                    Entity settingEntity = entityCollection.Entities[0];
                    settingEntity.Attributes["qgcomp_relatedentityid"] = string.Empty;
                    settingEntity.Attributes["qgcomp_settingname"] = setting.Name;
                    settingEntity.Attributes["qgcomp_data"] = setting.Data;

                    Unity.ActiveConnection.CRMService.Update(settingEntity);
                }
                else
                {
                    // Create a new setting record.
                    Entity settingEntity = new Entity("qgcomp_solutionsetting");
                    settingEntity["qgcomp_solutionid"] = new EntityReference("qgcomp_solution", Guid.Parse(Properties.Resources.SolutionID));
                    settingEntity["qgcomp_relatedentityid"] = string.Empty;
                    settingEntity["qgcomp_settingname"] = setting.Name;
                    settingEntity["qgcomp_data"] = setting.Data;

                    Unity.ActiveConnection.CRMService.Create(settingEntity);
                }
            }
            catch (Exception exc)
            {
                ApplicationExceptionHandlers.DisplayException(exc);
            }
        }
        #endregion

        #region Solution Center
        private static string RetrieveXMLAtUrl(string url)
        {
            string retVal = string.Empty;
            byte[] webBuffer = GetFileViaWeb(BrideVan.SolutionCenter.Client.WebServices.WebConstants.CDNHttpProtocol + Uri.SchemeDelimiter + url);
            if (webBuffer != null)
            {
                retVal = System.Text.Encoding.UTF8.GetString(webBuffer);
                retVal = RemoveUtf8ByteOrderMark(retVal);
            }

            return retVal;
        }
        private static string RemoveUtf8ByteOrderMark(string xml)
        {
            string utf8Bom = null;

            // It looks like the File System adds the UTF8 BOM into the byte stream when you download the
            // contents of a file using the system.net.webclient via a "file://..." URL string pattern.
            // If this is a working HTTP site then this issue does not seem to appear at all, just over files.

            // Addition to check for UTF-8 / Byte Order Mark being at start of file and remove from XML.
            utf8Bom = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetPreamble());
            if (xml.StartsWith(utf8Bom))
            {
                // This test keeps the text intact whenever it already starts with "<", so only a
                // string whose first character is something else loses the mark's length from its
                // start.
                if (!string.Equals(xml[0].ToString(), "<", StringComparison.InvariantCultureIgnoreCase))
                {
                    xml = xml.Remove(0, utf8Bom.Length);
                }
            }

            return xml;
        }

        /// <summary>
        /// Downloads and parses the manifest named in the solution definition. A failed download
        /// yields an empty string, which XDocument.Parse rejects with an exception; both callers
        /// catch and display it.
        /// </summary>
        private static XDocument GetManifestXML()
        {
            // URL for the XML
            string fileURI = Unity.SolutionsFactory.GetSolution(Properties.Resources.SolutionID).Manifest;

            string xmlString = RetrieveXMLAtUrl(fileURI);

            XmlTextReader textReader = new XmlTextReader(new StringReader(xmlString));

            return XDocument.Parse(xmlString);
        }

        /// <summary>
        /// Downloads the whole resource into memory with WebClient. Any failure, including an
        /// invalid URL, is displayed and returns null, which callers treat as a failed download.
        /// </summary>
        internal static byte[] GetFileViaWeb(string url)
        {
            byte[] buffer = null;
            try
            {
                using (WebClient webClient = new WebClient())
                {
                    Uri url2Try = new Uri(url.ToString());
                    buffer = webClient.DownloadData(url2Try);
                }
            }
            catch (Exception exc)
            {
                ApplicationExceptionHandlers.DisplayException(exc);
            }

            return buffer;
        }

        #endregion

        #region WebResources

        /// <summary>
        /// Returns a new document whose root is the manifest's WebResources element. When that
        /// element is missing nothing is added and the document is empty; errors such as an
        /// unreachable manifest are displayed and also leave it empty.
        /// </summary>
        internal static XDocument RetrieveWebResourcesFromCDN()
        {
            XDocument retVal = new XDocument();

            try
            {
                XElement webResources = GetManifestXML().Element("BrideVanSolutionManifest").Element("WebResources");
                retVal.Add(webResources);
            }
            catch (Exception exc)
            {
                ApplicationExceptionHandlers.DisplayException(exc);
            }

            return retVal;
        }
        /// <summary>
        /// Looks up WebResources/path in the loaded web resource document and returns its Link
        /// attribute; "Scripts/Main" selects WebResources/Scripts/Main. A missing node gives null.
        /// An ArgumentNullException becomes null with no message, and other errors are displayed
        /// and give null.
        /// </summary>
        internal static string GetWebResourcesURL(string path)
        {
            string retVal = null;
            try
            {
                var node = Unity.WebResources.XPathSelectElement(string.Format("{0}/{1}", "WebResources", path));
                retVal = node?.Attribute("Link").Value;
            }
            catch (ArgumentNullException)
            {
                return retVal;
            }
            catch (Exception exc)
            {
                ApplicationExceptionHandlers.DisplayException(exc);
            }

            return retVal;
        }
        #endregion

        #region Manifest

        /// <summary>
        /// Builds one CRMPackage per DynamicsCRMPackage element of the support content, in document
        /// order. A failure is displayed and the packages built so far are returned.
        /// </summary>
        internal static List<CRMPackage> GetAllManifestPackages(XElement applicationSupportContent)
        {
            List<CRMPackage> retVal = new List<CRMPackage>();

            try
            {
                List<XElement> items = applicationSupportContent.Element("ApplicationSupport").Element("DynamicsCRM").Element("DynamicsCRMPackages").Elements("DynamicsCRMPackage").ToList();
                foreach (XElement item in items)
                {
                    CRMPackage package = new CRMPackage(item);
                    retVal.Add(package);
                }
            }
            catch (Exception exc)
            {
                ApplicationExceptionHandlers.DisplayException(exc);
            }

            return retVal;
        }

        /// <summary>
        /// Returns a copy of the role list of the package found by GetInstalledPackage. When the
        /// package or its roles cannot be read, the error is displayed and the list is returned
        /// empty.
        /// </summary>
        internal static List<CRMRole> GetManifestRoles(XElement applicationSupportElement)
        {
            List<CRMRole> retVal = new List<CRMRole>();

            try
            {
                List<CRMRole> packageRoles = CRMSolutions.GetInstalledPackage().CRMRoles;

                foreach (CRMRole role in packageRoles)
                {
                    retVal.Add(role);
                }
            }
            catch (Exception exc)
            {
                ApplicationExceptionHandlers.DisplayException(exc);
            }

            return retVal;
        }

        #endregion

        #region File Handling

        /// <summary>
        /// Downloads each path in order into its own CRMSolutionFile. GetFileViaWeb returns null
        /// instead of throwing, so a failed download still adds an entry with null Data; check the
        /// result with FileListContainsNulls before importing.
        /// </summary>
        internal static List<CRMSolutionFile> DownloadFiles(List<string> fileList)
        {
            List<CRMSolutionFile> retVal = new List<CRMSolutionFile>();

            try
            {
                foreach (string file in fileList)
                {
                    CRMSolutionFile item = new CRMSolutionFile { Data = GetFileViaWeb(BrideVan.SolutionCenter.Client.WebServices.WebConstants.CDNHttpProtocol + Uri.SchemeDelimiter + file) };
                    retVal.Add(item);
                }
            }
            catch (Exception exc)
            {
                ApplicationExceptionHandlers.DisplayException(exc);
            }

            return retVal;
        }
        /// <summary>
        /// Single-file form: a failed download returns a file whose Data is null, which
        /// InstallComponentSolution checks before importing.
        /// </summary>
        internal static CRMSolutionFile DownloadFile(string file)
        {
            CRMSolutionFile retVal = new CRMSolutionFile();

            try
            {
                retVal = new CRMSolutionFile { Data = GetFileViaWeb(BrideVan.SolutionCenter.Client.WebServices.WebConstants.CDNHttpProtocol + Uri.SchemeDelimiter + file) };
            }
            catch (Exception exc)
            {
                ApplicationExceptionHandlers.DisplayException(exc);
            }

            return retVal;
        }
        /// <summary>
        /// True as soon as one file has null Data; an empty list gives false.
        /// </summary>
        internal static bool FileListContainsNulls(List<CRMSolutionFile> files)
        {
            bool retVal = false;

            try
            {
                foreach (CRMSolutionFile file in files)
                {
                    if (file.Data == null)
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                ApplicationExceptionHandlers.DisplayException(exc);
            }

            return retVal;
        }

        #endregion

        #region CRM "ZalbeRio Search Entities" - Solution Setting Information Entity

        /// <summary>
        /// Reads the setting records with the search entities name, filtered by setting name only.
        /// Any retrieval failure is wrapped in CRMEntityNotFoundException, keeping the original as
        /// the inner exception.
        /// </summary>
        internal static EntityCollection GetOperatorEntities()
        {
            QueryExpression qExpr = new QueryExpression
            {
                EntityName = "qgcomp_solutionsetting",
                ColumnSet = new ColumnSet(true),
                Criteria = new FilterExpression()
            };
            qExpr.Criteria.AddCondition("qgcomp_settingname", ConditionOperator.Equal, "ZalbeRio Search Entities");

            EntityCollection entities = new EntityCollection();

            try
            {
                entities = Unity.ActiveConnection.CRMService.RetrieveMultiple(qExpr);
            }
            catch (Exception exc)
            {
                throw new CRMEntityNotFoundException("An error was encountered when attempting to access the Solution Manager solution in Microsoft Dynamics 365/CRM." + Environment.NewLine +
                "Please check that the Solution Manager solution has been installed.", exc);
            }

            return entities;
        }

        /// <summary>
        /// Returns the data column of the first matching setting record, or an empty string when
        /// there is no connection, no record or no data value. Exceptions from GetOperatorEntities
        /// reach the caller.
        /// </summary>
        internal static string RetrieveOperatorEntitiesJson()
        {
            string json = string.Empty;
            if (Unity.ActiveConnection != null)
            {
                EntityCollection entityCollection = GetOperatorEntities();
                if (entityCollection.Entities.Count > 0 && entityCollection.Entities[0].Contains("qgcomp_data"))
                {
                    json = entityCollection.Entities[0].Attributes["qgcomp_data"].ToString();
                }
            }

            return json;
        }

        /// <summary>
        /// Serialises and stores the entities on a thread-pool task and returns at once without
        /// waiting, so a read straight after the call may still see the previous value. Write
        /// errors are displayed by InsertSettingInfo on that task's thread.
        /// </summary>
        internal static void WriteOperatorEntitiesToCRM(OperatorEntities entities)
        {
            System.Threading.Tasks.Task.Factory.StartNew(() => { JSON.WriteEntitiesJSONToCRM(entities.SerialiseToJson()); });
        }

        #endregion

        #region CRM "ZalbeRio Inline Searches" & General Searches - Solution Setting Information Entity

        /// <summary>
        /// Maps the profile type to its setting name and reads the matching setting records,
        /// wrapping failures in CRMEntityNotFoundException as GetOperatorEntities does.
        /// </summary>
        private static EntityCollection GetSearchProfilesEntities(SearchProfileType type)
        {
            string profileType = string.Empty;
            if (type == SearchProfileType.InlineSearch)
            {
                profileType = "ZalbeRio Inline Searches";
            }
            else if (type == SearchProfileType.GeneralSearch)
            {
                profileType = "ZalbeRio General Searches";
            }

            QueryExpression qExpr = new QueryExpression
            {
                EntityName = "qgcomp_solutionsetting",
                ColumnSet = new ColumnSet(true),
                Criteria = new FilterExpression()
            };
            qExpr.Criteria.AddCondition("qgcomp_settingname", ConditionOperator.Equal, profileType);

            EntityCollection entities = new EntityCollection();

            try
            {
                entities = Unity.ActiveConnection.CRMService.RetrieveMultiple(qExpr);
            }
            catch (Exception exc)
            {
                throw new CRMEntityNotFoundException("An error was encountered when attempting to access the Solution Manager solution in Microsoft Dynamics 365/CRM." + Environment.NewLine +
                "Please check that the Solution Manager solution has been installed.", exc);
            }

            return entities;
        }

        /// <summary>
        /// Returns the data of the first setting record for this profile type, or an empty string
        /// when there is no connection, no record or no data value.
        /// </summary>
        internal static string RetrieveSearchProfilesJson(SearchProfileType type)
        {
            string json = string.Empty;
            if (Unity.ActiveConnection != null)
            {
                EntityCollection entityCollection = GetSearchProfilesEntities(type);
                if (entityCollection.Entities.Count > 0 && entityCollection.Entities[0].Contains("qgcomp_data"))
                {
                    json = entityCollection.Entities[0].Attributes["qgcomp_data"].ToString();
                }
            }

            return json;
        }

        /// <summary>
        /// Same background pattern as WriteOperatorEntitiesToCRM; an Unknown type makes the task
        /// end without writing.
        /// </summary>
        internal static void WriteSearchProfilesToCRM(SearchProfiles profiles, SearchProfileType type)
        {
            System.Threading.Tasks.Task.Factory.StartNew(() => { JSON.WriteJsonToCRM(profiles.SerialiseToJson(), type); });
        }

        #endregion

        #region CRM "ZalbeRio Support Content" - Solution Setting Information Entity
        /// <summary>
        /// Returns the data of the first support content setting record, or an empty string when
        /// there is no connection, no record or no data value; retrieval errors reach the caller.
        /// </summary>
        internal static string RetrieveSupportContentJson()
        {
            string json = string.Empty;
            if (Unity.ActiveConnection != null)
            {
                EntityCollection entityCollection = GetSupportContentEntities();
                if (entityCollection.Entities.Count > 0 && entityCollection.Entities[0].Contains("qgcomp_data"))
                {
                    json = entityCollection.Entities[0].Attributes["qgcomp_data"].ToString();
                }
            }

            return json;
        }

        /// <summary>
        /// Reads the setting records with the support content name, wrapping any retrieval failure
        /// in CRMEntityNotFoundException.
        /// </summary>
        internal static EntityCollection GetSupportContentEntities()
        {
            QueryExpression qExpr = new QueryExpression
            {
                EntityName = "qgcomp_solutionsetting",
                ColumnSet = new ColumnSet(true),
                Criteria = new FilterExpression()
            };
            qExpr.Criteria.AddCondition("qgcomp_settingname", ConditionOperator.Equal, "ZalbeRio Support Content");

            EntityCollection entities = new EntityCollection();

            try
            {
                entities = Unity.ActiveConnection.CRMService.RetrieveMultiple(qExpr);
            }
            catch (Exception exc)
            {
                throw new CRMEntityNotFoundException("An error was encountered when attempting to access the Solution Manager solution in Microsoft Dynamics 365/CRM." + Environment.NewLine +
                "Please check that the Solution Manager solution has been installed.", exc);
            }

            return entities;
        }

        /// <summary>
        /// Stores the JSON under the support content setting name through the upsert in
        /// InsertSettingInfo.
        /// </summary>
        internal static void WriteSupportContentJSONToCRM(string json)
        {
            CRMSetting supportContentJSONSettingInfo = new CRMSetting
            {
                Name = "ZalbeRio Support Content",
                Data = json
            };

            CRMSolutions.RecordSettingInfo(new List<CRMSetting> { supportContentJSONSettingInfo });
        }

        /// <summary>
        /// Serialises and stores the content on a thread-pool task without waiting for it to
        /// finish.
        /// </summary>
        internal static void WriteSupportContentToCRM(SupportContent content)
        {
            System.Threading.Tasks.Task.Factory.StartNew(() => { WriteSupportContentJSONToCRM(content.SerialiseToJson()); });
        }

        #endregion

        #region Diagnostics

        /// <summary>
        /// Returns the web application URL of the connected organisation; an active connection is
        /// required.
        /// </summary>
        internal static string GetCRMApplicationPath()
        {
            return Unity.ActiveConnection.Server.Organization.WebApplicationUrl;
        }

        #endregion

        #region General

        /// <summary>
        /// Finds the SearchProfiles entries with the given ID and downloads the address each holds,
        /// returning the first successful download as text without a byte order mark. A failed
        /// download moves on to the next entry with the same ID. No match, no profiles element, or
        /// every download failing gives an empty string. Every entry checked must have an ID
        /// attribute.
        /// </summary>
        internal static string RetrieveXMLForSearchProfiles(string id)
        {
            string retVal = string.Empty;

            XElement profileElement = Unity.SolutionsFactory.GetSolution(Properties.Resources.SolutionID).ApplicationSupportContent
                        .Element("ApplicationSupport")
                        .Element("DynamicsCRM")
                        .Element("DynamicsCRMSearchProfiles");
            if (profileElement!=null)
            {
                foreach (XElement searchProfile in profileElement.Elements("SearchProfiles"))
                {
                    if (searchProfile.Attribute("ID").Value == id)
                    {
                        byte[] webBuffer = GetFileViaWeb(BrideVan.SolutionCenter.Client.WebServices.WebConstants.CDNHttpProtocol + Uri.SchemeDelimiter + searchProfile.Value.ToString());
                        if (webBuffer != null)
                        {
                            retVal = System.Text.Encoding.UTF8.GetString(webBuffer);
                            retVal = RemoveUtf8ByteOrderMark(retVal);
                            break;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Builds one information item per SearchProfiles entry from its ID, Name, Description,
        /// BuildDate and SolutionManagerInterfaceID attributes. All five are required; an entry
        /// missing one stops the loop, displays the error and returns the items built so far.
        /// </summary>
        internal static List<SearchProfilesInformation> RetrieveSearchProfilesInformationFromSolutionCenter()
        {
            List<SearchProfilesInformation> retVal = new List<SearchProfilesInformation>();

            try
            {
                XElement profileListElement = Unity.SolutionsFactory.GetSolution(Properties.Resources.SolutionID).ApplicationSupportContent
                        .Element("ApplicationSupport")
                        .Element("DynamicsCRM")
                        .Element("DynamicsCRMSearchProfiles");
                if (profileListElement != null)
                {
                    foreach (XElement searchProfile in profileListElement.Elements("SearchProfiles"))
                    {
                        SearchProfilesInformation profile = new SearchProfilesInformation(searchProfile.Attribute("ID").Value.ToString(),
                                                                  searchProfile.Attribute("Name").Value.ToString(),
                                                                  searchProfile.Attribute("Description").Value.ToString(),
                                                                  searchProfile.Attribute("BuildDate").Value.ToString(),
                                                                  searchProfile.Attribute("SolutionManagerInterfaceID").Value.ToString());
                        retVal.Add(profile);
                    }
                }
            }
            catch (Exception exc)
            {
                ApplicationExceptionHandlers.DisplayException(exc);
            }

            return retVal;
        }

        /// <summary>
        /// Reads the CompatibilityVersions/Version entries of the downloaded manifest; each needs
        /// integer MajorVersion and MinorVersion plus a Name. A missing section gives an empty
        /// list, and a download or parse failure is displayed and returns what was read.
        /// </summary>
        internal static List<CompatibilityVersion> RetrieveCompatibleVersionsListFromCDN()
        {
            List<CompatibilityVersion> retVal = new List<CompatibilityVersion>();

            try
            {
                XElement possibleVersions = GetManifestXML().Element("BrideVanSolutionManifest").Element("CompatibilityVersions");
                if (possibleVersions != null)
                {
                    foreach (XElement item in possibleVersions.Elements("Version"))
                    {
                        CompatibilityVersion version = new CompatibilityVersion(int.Parse(item.Attribute("MajorVersion").Value),
                                                                                int.Parse(item.Attribute("MinorVersion").Value),
                                                                                item.Attribute("Name").Value);
                        retVal.Add(version);
                    }
                }
            }
            catch (Exception exc)
            {
                ApplicationExceptionHandlers.DisplayException(exc);
            }

            return retVal;
        }

        /// <summary>
        /// Selects the first item whose Tag is the same object as tag. The == on object compares
        /// references, so a boxed number or an equal but separate string does not match. Items
        /// already selected stay selected.
        /// </summary>
        internal static void SelectListViewItemByTag(ListView listView, object tag)
        {
            if (listView.Items.Count > 0)
            {
                for (int i = 0; i < listView.Items.Count; i++)
                {
                    if (listView.Items[i].Tag == tag)
                    {
                        listView.Items[i].Selected = true;

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the Tag of the first selected item, or null when nothing is selected.
        /// </summary>
        internal static object GetSelectedItemTagFromListView(ListView listView)
        {
            if (listView.SelectedItems.Count > 0)
            {
                return listView.SelectedItems[0].Tag;
            }

            return null;
        }

        /// <summary>
        /// Accepts a # followed by exactly three or six hexadecimal digits in either case: "#abc"
        /// and "#A1B2C3" pass, while "#abcd", "abc" and "#ggg" fail.
        /// </summary>
        internal static bool CheckValidFormatHTMLColour(string hex)
        {
            // http://stackoverflow.com/questions/8577446/regex-for-valid-six-character-hexadecimal-color-string/8577904#8577904
            Match match = Regex.Match(hex, "^#(?:[0-9a-fA-F]{3}){1,2}$");

            if (match.Success)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes red, green and blue as two upper-case hex digits each and drops alpha, so
        /// Color.FromArgb(128, 255, 128, 0) becomes "#FF8000".
        /// </summary>
        internal static string GetHexFromColor(Color colour)
        {
            return string.Format("#{0}{1}{2}", colour.R.ToString("X2"), colour.G.ToString("X2"), colour.B.ToString("X2"));
        }
        #endregion

        #region Maintaining CRM connection between usage
        /// <summary>
        /// User the timer reconnects with; set when a connection is reported and cleared on any
        /// other state.
        /// </summary>
        private static BrideVan.Components.Dynamics.CRMUser currentUser = null;
        /// <summary>
        /// Single timer shared by all connections; a new connection replaces it rather than adding
        /// a second one.
        /// </summary>
        private static System.Timers.Timer connectionMaintenanceTimer = null;
        /// <summary>
        /// On Connected, stores the user and starts a fresh 59 minute timer after stopping and
        /// disposing any previous one; any other state stops the timer and forgets the user.
        /// System.Timers.Timer repeats by default, so the reconnect recurs every 59 minutes while
        /// connected.
        /// </summary>
        internal static void UpdateCRMConnectionMaintenanceTimer(CRMServiceConnectionState state, CRMUser user)
        {
            if (state == CRMServiceConnectionState.Connected)
            {
                TimeSpan interval = TimeSpan.FromMinutes(59);
                currentUser = user;
                if (connectionMaintenanceTimer != null)
                {
                    connectionMaintenanceTimer.Stop();
                    connectionMaintenanceTimer.Dispose();
                }
                connectionMaintenanceTimer = new System.Timers.Timer(interval.TotalMilliseconds);
                connectionMaintenanceTimer.Elapsed += connectionMaintenance_Elapsed;
                connectionMaintenanceTimer.Start();
            }
            else
            {
                if (connectionMaintenanceTimer != null)
                {
                    connectionMaintenanceTimer.Stop();
                    connectionMaintenanceTimer.Dispose();
                }

                connectionMaintenanceTimer = null;
                currentUser = null;
            }
        }
        /// <summary>
        /// Reconnects on a thread-pool task. The user is copied to a local first, so a concurrent
        /// call that clears currentUser cannot change the user midway, and Disconnect runs before
        /// Connect so the new session replaces the old one.
        /// </summary>
        private static void connectionMaintenance_Elapsed(object sender, ElapsedEventArgs e)
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                CRMUser user = currentUser;
                if (user != null)
                {
                    Unity.ActiveConnection.Disconnect();
                    Unity.ActiveConnection.Connect(user);
                }
            });
        }
        #endregion

        #region Runtime Text Formatting/Cleansing
        /// <summary>
        /// Filters the text through CleanseText and, when that changes it, writes it back and
        /// restores the caret, saving SelectionStart first because setting Text moves it. In
        /// upper-case mode a change of letter case alone keeps the caret in place. Otherwise it
        /// moves one place left, as when a single typed character is dropped: "ab!" with the caret
        /// at 3 under AlphaNumericsOnly becomes "ab" with the caret at 2.
        /// </summary>
        internal static void CleanTextBoxText(System.Windows.Forms.TextBox textBox, CleanseType cleanseType)
        {
            int textIndex = textBox.SelectionStart;
            string originalText = textBox.Text;

            string cleanedText = CleanseText(textBox.Text, cleanseType);

            if (originalText != cleanedText)
            {
                textBox.Text = cleanedText;
                if (cleanseType == CleanseType.UpperCaseLettersOnly)
                {
                    if (originalText.ToUpper() == cleanedText.ToUpper())
                    {
                        textBox.SelectionStart = textIndex;
                        return;
                    }
                }

                textBox.SelectionStart = Math.Max(textIndex - 1, 0);
            }
        }

        /// <summary>
        /// Same filtering and caret handling as CleanTextBoxText, applied to the combo box's
        /// editable text.
        /// </summary>
        internal static void CleanComboBoxText(System.Windows.Forms.ComboBox comboBox, CleanseType cleanseType)
        {
            int textIndex = comboBox.SelectionStart;
            string originalText = comboBox.Text;

            string cleanedText = CleanseText(comboBox.Text, cleanseType);

            if (originalText != cleanedText)
            {
                comboBox.Text = cleanedText;
                if (cleanseType == CleanseType.UpperCaseLettersOnly)
                {
                    if (originalText.ToUpper() == cleanedText.ToUpper())
                    {
                        comboBox.SelectionStart = textIndex;
                        return;
                    }
                }

                comboBox.SelectionStart = Math.Max(textIndex - 1, 0);
            }
        }

        /// <summary>
        /// Keeps only the characters CheckChar accepts for the mode, upper-casing them in
        /// UpperCaseLettersOnly mode, then trims the ends. NumbersOnly turns "1 2a3" into "123". A
        /// mode CheckChar does not recognise removes every character.
        /// </summary>
        private static string CleanseText(string inputText, CleanseType type)
        {
            StringBuilder buffer = new StringBuilder();
            char[] testArray = inputText.ToCharArray();
            for (int i = 0; i < testArray.Length; i++)
            {
                char testChar = testArray[i];
                if (CheckChar(testChar, type))
                {
                    if (type == CleanseType.UpperCaseLettersOnly)
                    {
                        buffer.Append(testChar.ToString().ToUpper());
                    }
                    else
                    {
                        buffer.Append(testChar);
                    }
                }
            }

            return buffer.ToString().Trim();
        }

        /// <summary>
        /// NumbersOnly uses char.IsDigit, AlphaNumericsOnly char.IsLetterOrDigit and
        /// UpperCaseLettersOnly char.IsLetter; these accept Unicode digits and letters, not only
        /// ASCII. Any other mode gives false.
        /// </summary>
        private static bool CheckChar(char item, CleanseType type)
        {
            bool retVal = false;
            if (type == CleanseType.NumbersOnly)
            {
                retVal = char.IsDigit(item);
            }
            else if (type == CleanseType.AlphaNumericsOnly)
            {
                retVal = char.IsLetterOrDigit(item);
            }
            else if (type == CleanseType.UpperCaseLettersOnly)
            {
                retVal = char.IsLetter(item);
            }

            return retVal;
        }
        #endregion

        #region Friendly Name Conversions

        /// <summary>
        /// Display text for each action type. An undefined value gives "Unknown", which
        /// GetActionTypeCodeFromFriendlyName turns into Custom rather than the original value.
        /// </summary>
        internal static string GetActionTypeFriendlyName(OperatorEntityActionType type)
        {
            switch (type)
            {
                case OperatorEntityActionType.Custom:
                    return "Custom";
                case OperatorEntityActionType.Review:
                    return "Review Entity";
                case OperatorEntityActionType.Select:
                    return "Select Entity";
                case OperatorEntityActionType.GoTo:
                    return "Go To Entity";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Unrecognised text, including "Unknown", falls back to Custom.
        /// </summary>
        internal static OperatorEntityActionType GetActionTypeCodeFromFriendlyName(string friendlyName)
        {
            switch (friendlyName)
            {
                case "Custom":
                    return OperatorEntityActionType.Custom;
                case "Review Entity":
                    return OperatorEntityActionType.Review;
                case "Select Entity":
                    return OperatorEntityActionType.Select;
                case "Go To Entity":
                    return OperatorEntityActionType.GoTo;
                default:
                    return OperatorEntityActionType.Custom;
            }
        }

        /// <summary>
        /// Any layout other than MoreMenu is shown as Static.
        /// </summary>
        internal static string GetActionLayoutFriendlyName(ActionLayout layout)
        {
            switch (layout)
            {
                case ActionLayout.Static:
                    return "Static";
                case ActionLayout.MoreMenu:
                    return "More Menu";
                default:
                    return "Static";
            }
        }

        /// <summary>
        /// Unrecognised text falls back to Static.
        /// </summary>
        internal static ActionLayout GetActionLayoutCodeFromFriendlyName(string friendlyName)
        {
            switch (friendlyName)
            {
                case "Static":
                    return ActionLayout.Static;
                case "More Menu":
                    return ActionLayout.MoreMenu;
                default:
                    return ActionLayout.Static;
            }
        }

        #endregion

        #region Version Handling
        /// <summary>
        /// Splits on dots and builds a Version from one to four integer parts: "7" gives 7.0 and
        /// "7.1.2" gives 7.1.2, while an empty string or five or more parts give 0.0. Unlike new
        /// Version(string), a single part is accepted. A non-numeric part makes Int32.Parse throw a
        /// FormatException to the caller.
        /// </summary>
        internal static Version GetVersionFromString(string stringVersion)
        {
            Version retVal = new Version();

            if (!string.IsNullOrEmpty(stringVersion))
            {
                string[] stringParts = stringVersion.Split('.');

                switch (stringParts.Length)
                {
                    case 1:
                        retVal = new Version(Int32.Parse(stringParts[0]), 0);
                        break;
                    case 2:
                        retVal = new Version(Int32.Parse(stringParts[0]), Int32.Parse(stringParts[1]));
                        break;
                    case 3:
                        retVal = new Version(Int32.Parse(stringParts[0]), Int32.Parse(stringParts[1]), Int32.Parse(stringParts[2]));
                        break;
                    case 4:
                        retVal = new Version(Int32.Parse(stringParts[0]), Int32.Parse(stringParts[1]), Int32.Parse(stringParts[2]), Int32.Parse(stringParts[3]));
                        break;
                    default:
                        retVal = new Version();
                        break;
                }
            }

            return retVal;
        }

        #endregion
    }
}
