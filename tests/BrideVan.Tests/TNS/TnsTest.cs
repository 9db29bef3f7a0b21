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
        /// A fresh organisation (without its seeded TNS steps, as on a first start, unless kept),
        /// settings in a new folder, and a stored OAuth connection to the stand-in; connected as
        /// the login window connects unless told not to.
        /// </summary>
        internal static CRMServiceHost Start(bool keepSeededSteps = false, bool connect = true)
        {
            StandInOrganization.Reset();
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tns-tests", Guid.NewGuid().ToString("N"), "config")).FullName;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            if (!keepSeededSteps)
            {
                foreach (Entity step in Rows("sdkmessageprocessingstep"))
                    Service.Delete(step.LogicalName, step.Id);
            }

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

        /// <summary>
        /// Runs the action while a timer calls handle for every open window (every 100 ms), closes
        /// every error window and answers every message box with answer. Returns the texts of the
        /// error windows and message boxes.
        /// </summary>
        internal static List<string> Drive(Action action, Action<Form> handle = null, DialogResult answer = DialogResult.No)
        {
            var shown = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    System.IO.File.AppendAllText("/tmp/drive.log", DateTime.Now.ToString("HH:mm:ss.fff") + " T" + Thread.CurrentThread.ManagedThreadId + " " + form.GetType().Name + " visible=" + form.Visible + " items=" + (form is Loader.TNSDataLoader m ? Get<ListView>(m, "listEntities").Items.Count : -1) + "\n");
                    if (!form.Visible || form.IsDisposed) continue;
                    if (form is frmApplicationException error)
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
            System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener("/tmp/trace.log")); System.Diagnostics.Trace.AutoFlush = true;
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
    }
}
