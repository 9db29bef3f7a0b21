/*
 * Runs the TNS Data Loader's login, main, configuration and sync windows against the CRM
 * organisation, using helpers from TnsTest. Start returns the connection, ShowMainWindow opens the
 * main window, Sync runs a sync and returns the dialogs it showed, and Rows and
 * StoredConfigurations read back what was saved. Where a test wraps the connection in Faulty, its
 * Answer callback decides each call: null lets it through, Timeout makes it fail, and any other
 * object answers in its place. Each test checks both what the windows show and what the
 * organisation holds afterwards, such as plugin step states, TNS rows and sync dates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrideVan.Components.Dynamics;
using BrideVan.intelliCTi.NumberSupport;
using BrideVan.TNSDataLoader;
using Microsoft.Crm.Sdk.Messages;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Query;
using Xunit;
using static BrideVan.Tests.TNS.TnsTest;
using Label = System.Windows.Forms.Label;
using Unity = BrideVan.TNSDataLoader.Unity;

namespace BrideVan.Tests.TNS
{
    /// <summary>The TNS Data Loader's jobs, each from the program's own windows on the CRM stand-in.</summary>
    [Collection("TNS")]
    public class TnsJobTests
    {
        [Fact]
        public void Login_RefusesAMissingUserNameOrPassword_ConnectsWithTheSavedConnection_AndOpensTheMainWindow()
        {
            // connect: false leaves the program unsigned, so the login window has to connect; the
            // returned host is the saved connection.
            CRMServiceHost stored = Start(connect: false);
            // A connection kept with no organisation picked reads back with an empty one, which can be chosen.
            BrideVan.Components.Dynamics.Unity.ServiceHosts.Add(new CRMServiceHost(Guid.NewGuid(), "Zeta", CRMServiceConnectionType.Passport, new CRMServer(CRMServiceConnectionType.Passport, "localhost", 0, null) { organization = null }));
            // Saved so that the login window lists this connection second, after the saved one.
            BrideVan.Components.Dynamics.Unity.ApplicationSettings.Save();
            using (var login = new LoginForm())
            {
                // The main window is closed once it shows the configuration.
                List<string> shown = Drive(() =>
                {
                    login.Show();
                    Application.DoEvents();
                    // The saved connection is the one picked when the window opens.
                    Assert.Equal(stored.ID, ((CRMServiceOutline)login.cmbServices.SelectedItem).ID);
                    // Picking the second connection and going back to the first must not fail,
                    // even though the second has no organisation.
                    login.cmbServices.SelectedIndex = 1;
                    login.cmbServices.SelectedIndex = 0;

                    // Without token authentication a password is needed, and one made only of a
                    // space counts as missing: nothing starts and only the password box is marked.
                    Get<CheckBox>(login, "chkTokenAuthentication").Checked = false;
                    login.txtUsername.Text = StandInUser;
                    login.txtPassword.Text = " ";
                    Call(login, "ActionLogin");
                    // thread_Logon not being busy shows that the sign-in never started.
                    Assert.False(login.thread_Logon.IsBusy);
                    Assert.Equal(Color.White, login.txtUsername.BackColor);
                    Assert.NotEqual(Color.White, login.txtPassword.BackColor);

                    // With token authentication the password is not needed but the user name is,
                    // so an empty name is marked.
                    Get<CheckBox>(login, "chkTokenAuthentication").Checked = true;
                    login.txtUsername.Text = string.Empty;
                    Call(login, "ActionLogin");
                    Assert.False(login.thread_Logon.IsBusy);
                    Assert.NotEqual(Color.White, login.txtUsername.BackColor);

                    // With OAuth the password may stay empty. A user the organisation does not know
                    // is refused, and the form is back to entry for the right one.
                    login.txtUsername.Text = "nobody@bridevan.local";
                    Call(login, "ActionLogin");
                    // The refused sign-in runs on thread_Logon, and the form is ready for entry
                    // again once that is done.
                    PumpUntil(() => !login.thread_Logon.IsBusy);
                    Assert.True(login.btnAction.Enabled);
                    login.txtUsername.Text = StandInUser;
                    // chkCacheUser makes the user name part of the saved settings checked at the
                    // end.
                    Get<CheckBox>(login, "chkCacheUser").Checked = true;
                    Call(login, "ActionLogin");
                    // DialogResult OK means the sign-in succeeded, and the login window then opens
                    // the main window.
                    PumpUntil(() => login.DialogResult == DialogResult.OK);
                }, form =>
                {
                    // The main window is closed with Cancel once its entity list is filled and no
                    // progress window is still showing.
                    if (form is BrideVan.TNSDataLoader.TNSDataLoader main && Get<ListView>(main, "listEntities").Items.Count > 0
                        && !Application.OpenForms.OfType<Progress>().Any(p => p.Visible))
                    main.DialogResult = DialogResult.Cancel;
                });
                // Only the unknown user's refusal shows a dialog; the missing fields were marked
                // on the form, not reported.
                Assert.Equal(new[] { "Microsoft Dynamics 365 Connection" }, shown);
            }
            Assert.Equal(CRMServiceConnectionState.Connected, Unity.ActiveConnection.State);
            // The properties held in memory are cleared, so the new AppSettings shows the values
            // that were saved.
            Unity.TNSProperties = null;
            var saved = new AppSettings();
            Assert.Equal(stored.ID, saved.ConnectionId);
            Assert.Equal(StandInUser, saved.Username);
        }

        [Fact]
        public void MainWindow_OnFirstStart_SavesAndShowsTheDefaultConfigurations_AndThatTnsIsEnabled()
        {
            // Start with no configuration saved, so the main window writes the defaults.
            Start();
            using (var main = ShowMainWindow())
            {
                Dictionary<string, string[]> listed = ListedFields(main);
                Assert.Equal(new[] { "account", "contact", "lead" }, listed.Keys.OrderBy(k => k));
                // Each entry ends in the dialling flag, as the Configure test's edit of
                // mobilephone shows; fax is the only default contact field that is not dialled.
                Assert.Equal(new[] { "fax|Yes|No", "mobilephone|Yes|Yes", "telephone1|Yes|Yes", "telephone2|Yes|Yes" }, listed["contact"]);
                Assert.Equal("TNS is Enabled", Get<Label>(main, "lblTNSEnabled").Text);
                Assert.True(Get<Label>(main, "lblSyncRequired").Visible);
                // The defaults come with nine plugin steps registered in the organisation.
                Assert.Equal(9, Rows("sdkmessageprocessingstep").Count);

                // The list is painted again only when it changes, not without end.
                int paints = 0;
                // Counts DrawSubItem events after a single Invalidate; a list that kept
                // invalidating itself would go on counting through the second's wait.
                Get<ListView>(main, "listEntities").DrawSubItem += (s, e) => paints++;
                Get<ListView>(main, "listEntities").Invalidate();
                Wait(TimeSpan.FromSeconds(1));
                Assert.InRange(paints, 1, 1000);
            }
        }

        [Fact]
        public void EnableTns_RecreatesThePluginSteps_DisabledWhenOff_AndEnabledWhenOn_AndStaysWhenTheSaveFails()
        {
            // The connection is wrapped so that later steps can make chosen calls fail.
            var service = new Faulty(Start());
            using (var main = ShowMainWindow())
            {
                // The first click turns TNS off: all nine steps are recreated in statecode 1, the
                // disabled state, and every stored configuration says so.
                Assert.Empty(Drive(() => Click(main, "btnTNSEnabled_Click")));
                Assert.Equal("TNS is Disabled", Get<Label>(main, "lblTNSEnabled").Text);
                List<Entity> steps = Rows("sdkmessageprocessingstep");
                Assert.Equal(9, steps.Count);
                Assert.All(steps, s => Assert.Equal(1, s.GetAttributeValue<OptionSetValue>("statecode").Value));
                Assert.All(StoredConfigurations().Values, c => Assert.False(c.TNSEnabled));

                Assert.Empty(Drive(() => Click(main, "btnTNSEnabled_Click")));
                Assert.Equal("TNS is Enabled", Get<Label>(main, "lblTNSEnabled").Text);
                // The window is enabled again once the save is done.
                Assert.True(main.Enabled);
                Assert.All(Rows("sdkmessageprocessingstep"), s => Assert.Equal(0, s.GetAttributeValue<OptionSetValue>("statecode").Value));
                Assert.All(StoredConfigurations().Values, c => Assert.True(c.TNSEnabled));

                // A step that cannot be deleted stops the save, and TNS is shown as it still is.
                service.Answer = c => c is EntityReference ? Timeout : null;
                // One error dialog reports the failed toggle, and Unity.TNSEnabled keeps its value
                // too.
                Assert.Single(Drive(() => Click(main, "btnTNSEnabled_Click")));
                Assert.Equal("TNS is Enabled", Get<Label>(main, "lblTNSEnabled").Text);
                Assert.True(Unity.TNSEnabled);

                // The next Sync saves the configurations as they are shown, not the toggle that failed.
                service.Answer = c => null;
                // With every call let through again, Sync saves the configurations as enabled, the
                // way they are shown.
                Assert.Empty(Sync(main));
                Assert.All(StoredConfigurations().Values, c => Assert.True(c.TNSEnabled));
            }
        }

        [Fact]
        public void Configure_AddsEditsAndRemoves_AndOkSavesAndTheMainWindowShowsIt()
        {
            Start();
            using (var main = ShowMainWindow())
            {
                // The Configure window is driven through its buttons: add contact.telephone3, turn
                // off dialling for contact.mobilephone, disable lead, remove account.fax.
                List<string> shown = Drive(() => Click(main, "btnConfigSync_Click"), form =>
                {
                    // Tag marks a form already driven, so a window the handler sees again is not
                    // driven twice.
                    if (form.Tag != null) return;
                    form.Tag = "driven";
                    if (form is TNSConfiguration config)
                    {
                        // The steps are queued with BeginInvoke, so they run from the window's
                        // message loop after the handler returns.
                        form.BeginInvoke(new MethodInvoker(() =>
                        {
                            TreeView tree = Get<TreeView>(config, "treeConfiguration");
                            // Add on an entity node opens TNSEntity_Add for that entity.
                            tree.SelectedNode = tree.Nodes["contact"];
                            Get<Button>(config, "btnAdd").PerformClick();
                            // Edit on a field node opens TNSEntity_Edit with that field's name; on
                            // the lead entity node the name box is empty.
                            tree.SelectedNode = tree.Nodes["contact"].Nodes["mobilephone"];
                            Get<Button>(config, "btnEdit").PerformClick();
                            tree.SelectedNode = tree.Nodes["lead"];
                            Get<Button>(config, "btnEdit").PerformClick();
                            tree.SelectedNode = tree.Nodes["account"].Nodes["fax"];
                            Get<Button>(config, "btnRemove").PerformClick();
                            Get<Button>(config, "btnOK").PerformClick();
                        }));
                    }
                    else if (form is TNSEntity_Add add)
                    {
                        form.BeginInvoke(new MethodInvoker(() =>
                        {
                            // Only text attributes are offered, not the status or the company lookup.
                            Assert.Null(Get<ListView>(add, "listCRMFields").Items["statecode"]);
                            Assert.Null(Get<ListView>(add, "listCRMFields").Items["parentcustomerid"]);
                            // telephone3 is picked and then added with button1.
                            Get<ListView>(add, "listCRMFields").Items["telephone3"].Selected = true;
                            Get<Button>(add, "button1").PerformClick();
                        }));
                    }
                    else if (form is TNSEntity_Edit edit)
                    {
                        form.BeginInvoke(new MethodInvoker(() =>
                        {
                            // The field name tells the two edits apart: mobilephone loses
                            // dialling, and an empty name is the lead entity, which is set to
                            // Disabled.
                            if (Get<TextBox>(edit, "txtFieldName").Text == "mobilephone")
                                Get<CheckBox>(edit, "chkEnableDialling").Checked = false;
                            else if (Get<TextBox>(edit, "txtFieldName").Text == string.Empty)
                                Get<ComboBox>(edit, "cmbFieldState").SelectedItem = ConfigState.Disabled;
                            Get<Button>(edit, "btnOK").PerformClick();
                        }));
                    }
                });
                // No dialog appears in the whole configuration.
                Assert.Empty(shown);

                Dictionary<string, string[]> listed = ListedFields(main);
                // The disabled lead is no longer listed, while account keeps its other fields.
                Assert.Equal(new[] { "account", "contact" }, listed.Keys.OrderBy(k => k));
                Assert.DoesNotContain(listed["account"], f => f.StartsWith("fax|"));
                Assert.Contains("mobilephone|Yes|No", listed["contact"]);
                Assert.Contains("telephone3|Yes|Yes", listed["contact"]);
                Dictionary<string, EntityConfiguration> stored = StoredConfigurations();
                Assert.Equal(ConfigState.Disabled, stored["lead"].State);
                // Disabling an entity resets its sync date to the never-synced value.
                Assert.Equal(new DateTime(1900, 1, 1), stored["lead"].LastSyncDate);
                // Contact had four default fields, and with telephone3 it has five.
                Assert.Equal(5, stored["contact"].Fields.Count);
                // The account update step is filtered on account's remaining fields: its defaults
                // telephone1, telephone2 and telephone3, with fax removed.
                Assert.Equal("telephone1,telephone2,telephone3", Rows("sdkmessageprocessingstep", new ConditionExpression("name", ConditionOperator.Equal,
                    "BrideVan.intelliCTi.ManageTnsEntries: Update of account"))[0].GetAttributeValue<string>("filteringattributes"));
            }
        }

        [Fact]
        public void Sync_CreatesTheTnsRowsFromThePhoneNumbers_MovesTheSyncDates_AndRedoesOnlyAChangedRecord()
        {
            Start();
            using (var main = ShowMainWindow())
            {
                // First sync of the default configurations, with no dialog.
                Assert.Empty(Sync(main));

                var expected = new List<string>();
                foreach (string entity in new[] { "account", "contact", "lead" })
                {
                    foreach (Entity record in Rows(entity))
                    {
                        foreach (string field in new[] { "telephone1", "telephone2", "telephone3", "mobilephone", "fax" })
                        {
                            // Account is configured for every phone field but mobilephone, and
                            // contact and lead for every one but telephone3.
                            bool configured = field != (entity == "account" ? "mobilephone" : "telephone3");
                            // A row is expected for each configured field the record holds,
                            // carrying its number first cleaned and then made an international
                            // CLI.
                            if (configured && record.Contains(field))
                                expected.Add(string.Join("|", entity, record.Id, field, NumberUtils.CreateInternationalCLI(NumberUtils.CleanNumber(record.GetAttributeValue<string>(field)))));
                        }
                    }
                }
                List<Entity> rows = Rows("qgcti_intellitns");
                // The sync creates exactly these rows, none missing and none extra, in any order.
                Assert.Equal(expected.OrderBy(r => r), rows.Select(Describe).OrderBy(r => r));

                Dictionary<string, EntityConfiguration> stored = StoredConfigurations();
                Assert.Equal(new DateTime(2024, 6, 3, 16, 0, 0), stored["account"].LastSyncDate.ToUniversalTime());
                Assert.Equal(new DateTime(2024, 6, 11, 17, 40, 0), stored["contact"].LastSyncDate.ToUniversalTime());
                // No group header says Never any more.
                Assert.All(ListedGroups(main), g => Assert.DoesNotContain("Never", g.Header));

                // A second sync after one contact changes redoes only that contact's rows.
                Guid changed = new Guid("21000000-0000-4000-8000-000000000001");
                // Changing one number of one contact is the only change before the next sync.
                Service.Update(new Entity("contact", changed) { ["telephone1"] = "+61 2 9876 5432" });
                Assert.Empty(Sync(main));

                List<Entity> after = Rows("qgcti_intellitns");
                // Rows of unchanged records keep their IDs, so they were neither deleted nor
                // created again.
                Assert.Equal(rows.Where(r => r.GetAttributeValue<string>("qgcti_entityid") != changed.ToString()).Select(r => r.Id).OrderBy(i => i),
                    after.Where(r => r.GetAttributeValue<string>("qgcti_entityid") != changed.ToString()).Select(r => r.Id).OrderBy(i => i));
                // The changed contact's rows are replaced by one for the new telephone1 and one
                // for the unchanged mobilephone.
                Assert.Equal(new[] { "contact|" + changed + "|mobilephone|07700900123", "contact|" + changed + "|telephone1|0298765432" },
                    after.Where(r => r.GetAttributeValue<string>("qgcti_entityid") == changed.ToString()).Select(Describe).OrderBy(r => r));
                // The contact's sync date now lies within the last few minutes.
                Assert.True(StoredConfigurations()["contact"].LastSyncDate > DateTime.Now.AddMinutes(-5));
            }
        }

        /// <summary>
        /// Entity type, record ID, field and CLI of a TNS row, joined by |, for comparing rows with
        /// an expected list.
        /// </summary>
        private static string Describe(Entity row) => string.Join("|", row.GetAttributeValue<string>("qgcti_entitytype"),
            row.GetAttributeValue<string>("qgcti_entityid"), row.GetAttributeValue<string>("qgcti_numbertype"), row.GetAttributeValue<string>("qgcti_cli"));

        [Fact]
        public void Sync_WhenTheTnsRowsCannotBeCreatedOrDeleted_StopsThere_AndTheNextSyncLoadsThem()
        {
            var service = new Faulty(Start());
            // Sorted IDs of all TNS rows, to tell whether any were created or deleted.
            Func<Guid[]> rows = () => Rows("qgcti_intellitns").Select(r => r.Id).OrderBy(i => i).ToArray();
            using (var main = ShowMainWindow())
            {
                // The contacts' batch fails: they stay never synced, and the next sync creates their rows.
                service.Answer = c => c is ExecuteMultipleRequest m && ((CreateRequest)m.Requests[0]).Target["qgcti_entitytype"].Equals("contact") ? Timeout : null;
                // The callback above fails only the ExecuteMultipleRequest whose first
                // CreateRequest is a contact row, and the sync shows no dialog for it.
                Assert.Empty(Sync(main));
                Assert.Equal(new DateTime(1900, 1, 1), StoredConfigurations()["contact"].LastSyncDate);
                service.Answer = c => null;
                Assert.Empty(Sync(main));
                // The next sync creates seven contact rows, one for each configured number the
                // contacts hold.
                Assert.Equal(7, Rows("qgcti_intellitns", new ConditionExpression("qgcti_entitytype", ConditionOperator.Equal, "contact")).Count);

                // A changed contact whose rows cannot be deleted is not loaded twice, and its date stays.
                Guid changed = new Guid("21000000-0000-4000-8000-000000000001");
                Service.Update(new Entity("contact", changed) { ["telephone1"] = "+61 2 9876 5432" });
                Guid[] before = rows();
                DateTime synced = StoredConfigurations()["contact"].LastSyncDate;
                // Every BulkDeleteRequest, the removal of the changed contact's old rows, times
                // out.
                service.Answer = c => c is BulkDeleteRequest ? Timeout : null;
                Assert.Empty(Sync(main));
                // No row changed: the new rows are not created while the old ones remain.
                Assert.Equal(before, rows());
                Assert.Equal(synced, StoredConfigurations()["contact"].LastSyncDate);

                // So is one whose delete job ends as failed.
                Entity failed = new Entity("bulkdeleteoperation") { ["statecode"] = new OptionSetValue(3), ["statuscode"] = new OptionSetValue(31) };
                // The delete job starts with a new JobId, but every poll of bulkdeleteoperation
                // finds it with statecode 3 and statuscode 31.
                service.Answer = c => c is BulkDeleteRequest ? new BulkDeleteResponse { Results = { ["JobId"] = Guid.NewGuid() } }
                    : IsJobPoll(c) ? new EntityCollection { Entities = { failed } } : (object)null;
                Assert.Empty(Sync(main));
                Assert.Equal(before, rows());
                Assert.Equal(synced, StoredConfigurations()["contact"].LastSyncDate);

                // A delete job that the first poll does not find yet is waited for.
                int polls = 0;
                // polls++ == 0 holds only once, so only the first poll finds no job; later polls
                // and all other calls go to the organisation.
                service.Answer = c => IsJobPoll(c) && polls++ == 0 ? new EntityCollection() : null;
                Assert.Empty(Sync(main));
                // After the wait, the old rows are gone and the changed contact's two rows have
                // been created.
                Assert.Equal(new[] { "contact|" + changed + "|mobilephone|07700900123", "contact|" + changed + "|telephone1|0298765432" },
                    Rows("qgcti_intellitns", new ConditionExpression("qgcti_entityid", ConditionOperator.Equal, changed.ToString())).Select(Describe).OrderBy(r => r));
            }
        }

        [Fact]
        public void Purge_DeletesAllTnsRows_AndTheSyncDatesResetAndStayReset()
        {
            Start();
            using (var main = ShowMainWindow())
            {
                // A sync first, so there are rows to purge.
                Assert.Empty(Sync(main));
                Assert.NotEmpty(Rows("qgcti_intellitns"));

                // Purging shows one dialog, the purge question.
                Assert.Single(Sync(main, purge: true));
                Assert.Empty(Rows("qgcti_intellitns"));
                Assert.All(StoredConfigurations().Values, c => Assert.Equal(new DateTime(1900, 1, 1), c.LastSyncDate));
            }
            // With Unity.CRMEntityData cleared, a new main window still shows every group as never
            // synced.
            Unity.CRMEntityData = null;
            using (var main = ShowMainWindow())
            {
                Assert.All(ListedGroups(main), g => Assert.EndsWith("[Last Sync Date: Never]", g.Header));
            }
        }

        [Fact]
        public void Purge_PollsOn_WhenTheJobIsNotListedYetOrAPollFails()
        {
            var service = new Faulty(Start());
            using (var main = ShowMainWindow())
            {
                Assert.Empty(Sync(main));
                // A sync screen of its own, over the main window's configurations, so Purge can be
                // clicked directly.
                using (var sync = new SyncScreen(Get<List<EntityConfiguration>>(main, "ConfigurationList")))
                {
                    int polls = 0;
                    // Polls are counted: the first finds no job, the second times out, and from
                    // the third on they reach the organisation.
                    service.Answer = c => !IsJobPoll(c) ? null : ++polls == 1 ? new EntityCollection() : polls == 2 ? (object)Timeout : null;
                    List<string> shown = Drive(() =>
                    {
                        sync.Show();
                        Click(sync, "btnPurgeTNSData_Click");
                        // PurgingTNSData goes back to false when the purge has ended.
                        PumpUntil(() => !Get<bool>(sync, "PurgingTNSData"));
                    }, answer: DialogResult.Yes);
                    // The purge question and the failed poll's error.
                    Assert.Equal(2, shown.Count);
                    // Despite the failed poll, the purge finishes: no rows remain and every sync
                    // date is reset.
                    Assert.Empty(Rows("qgcti_intellitns"));
                    Assert.All(StoredConfigurations().Values, c => Assert.Equal(new DateTime(1900, 1, 1), c.LastSyncDate));
                }
            }
        }

        [Fact]
        public void LoaderOptions_AreSaved_AndReadBackOnTheNextStart()
        {
            Start();
            // LoadConfig reads the saved loader options before the sync screen shows them.
            AppSettings.LoadConfig();
            var configurations = new List<EntityConfiguration>();
            // An empty configuration list is enough, since only the options are used.
            using (var sync = new SyncScreen(configurations))
            {
                Assert.Empty(Drive(() =>
                {
                    sync.Show();
                    Get<NumericUpDown>(sync, "numPageSize").Value = 100;
                    Get<CheckBox>(sync, "chkOnlyActiveRecords").Checked = true;
                    Get<CheckBox>(sync, "chkEnableLogging").Checked = true;
                    // Closing the sync screen saves the options.
                    sync.Close();
                }));
            }

            // The options held in memory are dropped, so LoadConfig has to read them from the
            // saved settings.
            Unity.TNSProperties = null;
            AppSettings.LoadConfig();
            using (var sync = new SyncScreen(configurations))
            {
                Assert.Empty(Drive(() => sync.Show()));
                Assert.Equal(100, Get<NumericUpDown>(sync, "numPageSize").Value);
                Assert.True(Get<CheckBox>(sync, "chkOnlyActiveRecords").Checked);
                Assert.True(Get<CheckBox>(sync, "chkEnableLogging").Checked);
                // The page size read back also becomes Unity.RecordPageSize.
                Assert.Equal(100, Unity.RecordPageSize);
                sync.Close();
            }
        }

        /// <summary>
        /// One shared exception that Answer callbacks return to make a call fail.
        /// </summary>
        private static readonly TimeoutException Timeout = new TimeoutException("The service did not answer in time.");

        /// <summary>
        /// True for a query on bulkdeleteoperation rows, the form in which a bulk delete job is
        /// polled.
        /// </summary>
        private static bool IsJobPoll(object call) => call is QueryExpression query && query.EntityName == "bulkdeleteoperation";
    }
}
