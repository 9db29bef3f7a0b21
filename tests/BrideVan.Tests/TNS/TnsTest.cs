using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BrideVan.Components.Dynamics;
using CrmStandIn;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;
using Xunit;
using Dynamics = BrideVan.Components.Dynamics;
using Loader = BrideVan.TNSDataLoader;

namespace BrideVan.Tests.TNS
{
    /// <summary>The TNS tests share the program's static state, so they run alone, one after another.</summary>
    [CollectionDefinition("TNS", DisableParallelization = true)]
    public class TnsCollection { }

    /// <summary>
    /// The stand-in organisation and the program's state for one TNS test, and the means to drive
    /// the program's windows without a test ever waiting on a dialog.
    /// </summary>
    internal static class TnsTest
    {
        internal const string StandInUser = "admin@bridevan.local";

        /// <summary>
        /// A fresh organisation (with no TNS steps, as on a first start), settings in a new
        /// folder, and a stored OAuth connection to the stand-in; connected as the login window
        /// connects unless told not to.
        /// </summary>
        internal static CRMServiceHost Start(bool connect = true)
        {
            StandInOrganization.Reset();
            string tests = Path.Combine(Path.GetTempPath(), "tns-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);
            if (Directory.Exists(tests)) Directory.Delete(tests, true);
            string folder = Directory.CreateDirectory(Path.Combine(tests, Guid.NewGuid().ToString("N"), "config")).FullName;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);

            Loader.Unity.ActiveConnection = null;
            Loader.Unity.CRMEntityData = null;
            Loader.Unity.TNSProperties = null;
            Loader.Unity.TNSEnabled = false;

            ServiceManager.Initialize(StorageModeType.CurrentUser);
            var server = new CRMServer(CRMServiceConnectionType.Passport, null, 0, StandInOrganization.Current.UniqueName) { OAuth = true };
            var host = new CRMServiceHost(Guid.NewGuid(), "Stand-in", CRMServiceConnectionType.Passport, server);
            Dynamics.Unity.ServiceHosts.Add(host);
            Dynamics.Unity.ApplicationSettings.Save();

            if (connect)
            {
                host.Connect(ServiceManager.CRMUsers.GetCRMUser(CRMUserAuthentication.Passport, StandInUser, "secret"));
                Loader.Unity.ActiveConnection = host;
            }
            return host;
        }

        /// <summary>The stand-in organisation, acting as the administrator.</summary>
        internal static IOrganizationService Service =>
            StandInOrganization.Current.CreateService(StandInOrganization.Current.FindUser(StandInUser).Value);

        internal static List<Entity> Rows(string entityName, params ConditionExpression[] conditions)
        {
            var query = new QueryExpression(entityName) { ColumnSet = new ColumnSet(true) };
            foreach (ConditionExpression condition in conditions)
                query.Criteria.AddCondition(condition);
            return Service.RetrieveMultiple(query).Entities.ToList();
        }

        /// <summary>The stored configuration of each entity, read from its TNS plugin steps.</summary>
        internal static Dictionary<string, Loader.EntityConfiguration> StoredConfigurations() =>
            Rows("sdkmessageprocessingstep").Select(s => new Loader.EntityConfiguration(s.GetAttributeValue<string>("configuration")))
                .GroupBy(c => c.Name).ToDictionary(g => g.Key, g => g.First());

        /// <summary>Shows the main window and waits until it shows the configuration.</summary>
        internal static Loader.TNSDataLoader ShowMainWindow()
        {
            var main = new Loader.TNSDataLoader();
            Assert.Empty(Drive(() =>
            {
                main.Show();
                PumpUntil(() => Get<List<Loader.EntityConfiguration>>(main, "ConfigurationList") != null || Get<Panel>(main, "pnlLockScreen").Visible);
            }));
            return main;
        }

        /// <summary>The entity groups the main window lists (the empty groups of earlier fills are not shown).</summary>
        internal static List<ListViewGroup> ListedGroups(Loader.TNSDataLoader main) =>
            Get<ListView>(main, "listEntities").Groups.Cast<ListViewGroup>().Where(g => g.Items.Count > 0).ToList();

        internal static Dictionary<string, string[]> ListedFields(Loader.TNSDataLoader main) =>
            ListedGroups(main).ToDictionary(g => g.Name,
                g => g.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text))).OrderBy(t => t).ToArray());

        /// <summary>
        /// Opens the sync window from the main window, runs a sync (or, with purge, a purge) with
        /// its button and closes it when done.
        /// </summary>
        internal static List<string> Sync(Loader.TNSDataLoader main, bool purge = false)
        {
            bool started = false;
            return Drive(() => Click(main, "btnSync_Click"), form =>
            {
                if (!(form is Loader.SyncScreen sync)) return;
                if (!started)
                {
                    started = true;
                    sync.BeginInvoke(new MethodInvoker(() => Click(sync, purge ? "btnPurgeTNSData_Click" : "btnStart_Click")));
                }
                else if (!Get<bool>(sync, "LoadingTNSData") && !Get<bool>(sync, "PurgingTNSData")
                    && Get<FlowLayoutPanel>(sync, "flowTNSEntity").Controls.Cast<Loader.TNSSyncEntityControl>().Any(c => c.Processed))
                {
                    sync.Close();
                }
            }, DialogResult.Yes);
        }

        /// <summary>
        /// Runs the action while a timer calls handle for every open window (every 100 ms), closes
        /// every error window and answers every message box with answer, and after two minutes
        /// cancels every window. Returns the texts of the error windows and message boxes.
        /// </summary>
        internal static List<string> Drive(Action action, Action<Form> handle = null, DialogResult answer = DialogResult.No)
        {
            var shown = new List<string>();
            DateTime end = DateTime.Now.AddMinutes(2);
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Visible || form.IsDisposed) continue;
                    if (DateTime.Now > end)
                    {
                        shown.Add("Timed out in " + form.Text);
                        form.DialogResult = DialogResult.Cancel;
                    }
                    else if (form is frmApplicationException error)
                    {
                        shown.Add(error.txtDetails.Text);
                        error.Close();
                    }
                    else if (form.GetType().Name == "MessageBoxForm")
                    {
                        shown.Add(form.Text);
                        form.DialogResult = answer;
                    }
                    else
                    {
                        handle?.Invoke(form);
                    }
                }
            };
            // The program's workers report back through the window messages of this thread, as
            // in the program, not through the test framework's context.
            SynchronizationContext testContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
                SynchronizationContext.SetSynchronizationContext(testContext);
            }
            return shown;
        }

        /// <summary>Processes window messages for a while, in the program's own wait box.</summary>
        internal static void Wait(TimeSpan time)
        {
            using (var wait = new Loader.Progress())
            using (var timer = new System.Windows.Forms.Timer { Interval = (int)time.TotalMilliseconds })
            {
                timer.Tick += (s, e) => wait.Hide();
                timer.Start();
                wait.ShowDialog();
            }
        }

        /// <summary>Processes window messages until done is true; fails after a minute.</summary>
        internal static void PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddMinutes(1);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "The program did not finish in time.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Calls a private method of the program, as its window would.</summary>
        internal static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);

        /// <summary>Calls a private event handler of the program with empty event arguments.</summary>
        internal static void Click(object target, string handler) => Call(target, handler, null, EventArgs.Empty);

        /// <summary>A private field of the program, such as a window's control.</summary>
        internal static T Get<T>(object target, string field) =>
            (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

        /// <summary>
        /// Becomes the connection's organisation service and hands every call on. Answer sees each request, query and
        /// deleted record (its reference), and may give an exception to throw or the answer to give instead.
        /// </summary>
        internal class Faulty : IOrganizationService
        {
            readonly IOrganizationService service;
            internal Func<object, object> Answer = c => null;

            internal Faulty(CRMServiceHost host)
            {
                service = host.CRMService;
                typeof(CRMServiceHost).GetProperty("CRMService").SetValue(host, this);
            }

            T Run<T>(object call, Func<T> handOn)
            {
                object answer = Answer(call);
                if (answer is Exception exception) throw exception;
                return answer is T found ? found : handOn();
            }

            public OrganizationResponse Execute(OrganizationRequest request) => Run(request, () => service.Execute(request));
            public EntityCollection RetrieveMultiple(QueryBase query) => Run(query, () => service.RetrieveMultiple(query));
            public void Delete(string entityName, Guid id) => Run<object>(new EntityReference(entityName, id), () => { service.Delete(entityName, id); return null; });
            public Guid Create(Entity entity) => service.Create(entity);
            public Entity Retrieve(string entityName, Guid id, ColumnSet columnSet) => service.Retrieve(entityName, id, columnSet);
            public void Update(Entity entity) => service.Update(entity);
            public void Associate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities) => service.Associate(entityName, entityId, relationship, relatedEntities);
            public void Disassociate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities) => service.Disassociate(entityName, entityId, relationship, relatedEntities);
        }
    }
}
