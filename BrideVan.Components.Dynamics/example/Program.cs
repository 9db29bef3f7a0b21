/*
 * Builds one WinForms window whose buttons each run a single library call against the connection
 * picked in the left list, then print the result or the exception text in the right text box.
 * ServiceManager is initialized with per-user storage before any other library call. The
 * connection list is filled from its service list at startup and again after connections are
 * managed. Selected turns the highlighted outline into a host by its ID, and State reads that host
 * after a connect call returns. The Solutions button builds a one-file solution archive in memory,
 * then runs import, query, delete and a second query in that order.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BrideVan.Components.Dynamics;
using BrideVan.Components.Dynamics.Forms;

namespace BrideVan.Components.Dynamics.Example
{
    /// <summary>
    /// Example caller of the library: one button per job, the outcome in the text box.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Shared by Main and the helpers. Main sets them once before Application.Run, so every
        /// button handler finds them set.
        /// </summary>
        static TextBox output;
        static ListBox connections;
        static TextBox userName, password;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before the first ServiceManager member is used, including the GetXml and
            // service-list calls made by the buttons and by Reload.
            ServiceManager.Initialize(StorageModeType.CurrentUser);

            var form = new Form { Text = "BrideVan.Components.Dynamics example", Width = 760, Height = 520 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 96 };
            connections = new ListBox { Dock = DockStyle.Left, Width = 220 };
            output = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, ReadOnly = true };
            // WinForms docks controls starting from the last one added. The buttons take the top
            // strip, the list takes the left of what remains, and output fills the rest, which is
            // why output is added first.
            form.Controls.Add(output);
            form.Controls.Add(connections);
            form.Controls.Add(buttons);

            Add(buttons, "Store XML", () => Show(ServiceManager.GetXml()));
            Add(buttons, "Manage connections", () => { ServiceManager.CRMServices.ManageServices(form); Reload(); });
            buttons.Controls.Add(userName = new TextBox { Width = 160 });
            buttons.Controls.Add(password = new TextBox { Width = 80, UseSystemPasswordChar = true });
            // Both text boxes are read at click time, so the current entries are used. The state
            // is read only after ConnectLogin has returned.
            Add(buttons, "Login dialog", () => Show(Selected().ConnectLogin(form, ServiceManager.CRMUsers.GetCRMUser(CRMUserAuthentication.Specific, userName.Text, password.Text)) + ": " + State()));
            Add(buttons, "Connect with cached credentials", () =>
            {
                // Only the first cached entry is tried. An empty list gives null, which shows the
                // message instead of making a call.
                var credentials = ServiceManager.CRMUsers.CachedCredentials.FirstOrDefault();
                Show(credentials == null ? "No cached credentials." : Selected().Connect(credentials) + ": " + State());
            });
            Add(buttons, "Disconnect", () => Show(Selected().Disconnect().ToString()));
            Add(buttons, "Cached credentials", () => new CachedCredentialsListForm(ServiceManager.CRMUsers.CachedCredentials).ShowDialog(form));
            Add(buttons, "Solutions", () => Solutions(Selected().CRMService));
            Add(buttons, "Error dialog", () => new frmApplicationException(new InvalidOperationException("An example error.")).ShowDialog(form));

            Reload();
            Application.Run(form);
        }

        /// <summary>
        /// Every action runs inside try/catch. A failing call, including the no-selection error
        /// from Selected, shows its exception text instead of ending the program.
        /// </summary>
        static void Add(Control parent, string text, Action action)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) =>
            {
                try { action(); }
                catch (Exception ex) { Show(ex.ToString()); }
            };
            parent.Controls.Add(button);
        }

        static void Reload()
        {
            connections.Items.Clear();
            foreach (var outline in ServiceManager.CRMServices.GetCRMServiceList())
                connections.Items.Add(outline);
            // Selecting the first item gives Selected a target right after a reload. An empty
            // store leaves nothing selected.
            if (connections.Items.Count > 0) connections.SelectedIndex = 0;
        }

        static CRMServiceHost Selected()
        {
            if (connections.SelectedItem == null) throw new InvalidOperationException("Add and select a connection first.");
            // The host is looked up by the outline's ID on every call instead of being held, so a
            // list item only needs to carry the ID.
            return ServiceManager.CRMServices.GetCRMServiceHost(((CRMServiceOutline)connections.SelectedItem).ID);
        }

        static string State()
        {
            var host = Selected();
            // A connected host gives text such as "Connected to <organization> (CRM <version>)".
            // Any other state prints only the state name.
            return host.State == CRMServiceConnectionState.Connected ? $"{host.State} to {host.Server.Organization} (CRM {host.CRMVersion})" : host.State.ToString();
        }

        /// <summary>
        /// Imports a small solution, queries it and deletes it again.
        /// </summary>
        static void Solutions(Microsoft.Xrm.Sdk.IOrganizationService service)
        {
            var text = new StringBuilder();
            var import = CRMSolutionManager.Import(service, SolutionZip("BrideVanExample", "1.0.0.0"));
            text.AppendLine("Import: " + import.Response + " " + import.Error.ErrorText);
            var query = CRMSolutionManager.Query(service, "BrideVanExample");
            // A null Results is replaced by an empty array, so Join prints nothing after the
            // response instead of failing.
            text.AppendLine("Query: " + query.Response + " " + string.Join(", ", (query.Results ?? new CRMSolutionManager.SolutionResult[0]).Select(r => r.UniqueName + " " + r.Version)));
            text.AppendLine("Delete: " + CRMSolutionManager.Delete(service, "BrideVanExample").Response);
            text.AppendLine("Query again: " + CRMSolutionManager.Query(service, "BrideVanExample").Response);
            Show(text.ToString());
        }

        static byte[] SolutionZip(string uniqueName, string version)
        {
            using (var stream = new MemoryStream())
            {
                // The archive must be disposed before ToArray reads the stream, because disposing
                // writes the zip's central directory. Reading earlier would return an incomplete
                // archive.
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
                using (var writer = new StreamWriter(zip.CreateEntry("solution.xml").Open()))
                    writer.Write($"<ImportExportXml><SolutionManifest><UniqueName>{uniqueName}</UniqueName><Version>{version}</Version><Managed>0</Managed></SolutionManifest></ImportExportXml>");
                return stream.ToArray();
            }
        }

        static void Show(string text)
        {
            // Replaces the text rather than appending, so each button shows only its own result.
            output.Text = text;
        }
    }
}
