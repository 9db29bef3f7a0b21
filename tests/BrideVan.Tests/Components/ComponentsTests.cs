using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using System.Xml;
using BrideVan.Components.Dynamics;
using BrideVan.Components.Dynamics.Forms;
using BrideVan.Components.Serialization;
using CrmStandIn;
using Microsoft.Crm.Sdk.Messages;
using Xunit;
using static BrideVan.Tests.TNS.TnsTest;

namespace BrideVan.Tests.Components
{
    /// <summary>
    /// The Components.Dynamics library's jobs on the CRM stand-in, through the OAuth path.
    /// </summary>
    public class ComponentsTests
    {
        public ComponentsTests()
        {
            StandInOrganization.Reset();
            ServiceManager.Initialize("");
        }

        /// <summary>
        /// A stored connection with OAuth ticked, pointing at the stand-in organisation.
        /// </summary>
        internal static CRMServiceHost StandInHost(CRMServiceConnectionType type = CRMServiceConnectionType.Federated)
        {
            var server = new CRMServer(type, "localhost", 5555, "bridevan", false) { OAuth = true };
            server.organization.webApplicationUrl = StandInOrganization.Current.WebApplicationUrl;
            // A new Guid on each call, so two hosts from this helper never share an ID.
            return new CRMServiceHost(Guid.NewGuid(), "Stand-in", type, server);
        }

        [Fact]
        public void Store_SavesAndExportsConnectionsAndCredentials_AndLoadsThemBack()
        {
            // Pointing XDG_CONFIG_HOME at a fresh temp folder gives CurrentUser storage an empty
            // location for this run on Unix, which the empty GetXml check that follows depends on.
            string user = Path.Combine(Path.GetTempPath(), "store-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", user);
            ServiceManager.Initialize(StorageModeType.CurrentUser);
            Assert.Equal(string.Empty, ServiceManager.GetXml());

            var host = StandInHost();
            // The host and credentials go into Unity's lists, and Save writes them, so the GetXml
            // that follows reflects the saved settings.
            Unity.ServiceHosts.Add(host);
            Unity.CachedCredentials.Add(new CRMCredentials { cacheItemName = "Admin", username = StandInUser, password = "S3cret!" });
            Unity.ApplicationSettings.Save();

            string xml = ServiceManager.GetXml();
            Assert.Contains("Stand-in", xml);
            // The password is absent from the export, yet it comes back as "S3cret!" after
            // reloading below, so the store holds it in a form that Initialize can reverse.
            Assert.DoesNotContain("S3cret!", xml);

            // Initialize with a string loads the exported XML; it is the same call the constructor
            // makes with an empty string.
            ServiceManager.Initialize(xml);
            // No client ID was ever set, so it reads back as an empty string rather than null.
            Assert.Equal(string.Empty, ServiceManager.ApplicationClientId);
            var outline = Assert.Single(ServiceManager.CRMServices.GetCRMServiceList());
            Assert.Equal(host.ID, outline.ID);
            var loaded = ServiceManager.CRMServices.GetCRMServiceHost(host.ID);
            Assert.True(loaded.Server.OAuth);
            Assert.Equal(StandInOrganization.Current.WebApplicationUrl, loaded.Server.Organization.WebApplicationUrl);
            var credentials = Assert.Single(ServiceManager.CRMUsers.CachedCredentials);
            Assert.Equal("S3cret!", credentials.password);
            Directory.Delete(user, true);
        }

        [Fact]
        public void ConnectionEditor_FindsTheOrganisationByDiscovery_AndKeepsItOnOK()
        {
            // Starts with an empty AD host; the form's fields, not this constructor, decide what
            // ends up on it.
            var host = new CRMServiceHost(Guid.NewGuid(), "", CRMServiceConnectionType.AD, new CRMServer());
            using (var form = new ConnectionEditForm(host))
            {
                // Click runs the named handler; Load is driven before any field is set.
                Click(form, "ConnectionEditForm_Load");
                form.txtName.Text = "Stand-in";
                form.cmbConnectionType.SelectedItem = CRMServiceConnectionType.Passport;
                form.txtServerAddress.Text = "localhost";
                form.chkOAuth.Checked = true;
                // Retrieve runs discovery on the typed address. The combo then shows "BrideVan"
                // while the host keeps "bridevan" after OK, so the two values are held separately.
                Click(form, "btnRetrieve_Click");
                Assert.Equal("BrideVan", form.cmbOrganization.Text);
                Click(form, "btnOK_Click");
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal("bridevan", host.Server.Organization.OrganizationName);
            Assert.Equal(StandInOrganization.Current.WebApplicationUrl, host.Server.Organization.WebApplicationUrl);
            // OK only stores the settings and does not connect.
            Assert.Equal(CRMServiceConnectionState.Disconnected, host.State);
        }

        [Fact]
        public void Connect_WithUserOrCredentials_ReachesTheOrganisation_AndDisconnect_ReleasesIt()
        {
            var host = StandInHost();
            // GetCRMUser with Specific authentication yields a user with a name and password, and
            // Connect returns the resulting state.
            Assert.Equal(CRMServiceConnectionState.Connected, host.Connect(ServiceManager.CRMUsers.GetCRMUser(CRMUserAuthentication.Specific, StandInUser, "pw")));
            var who = (WhoAmIResponse)host.CRMService.Execute(new WhoAmIRequest());
            Assert.Equal(StandInOrganization.Current.FindUser(StandInUser), who.UserId);
            // CRMVersion is compared as a Version parsed from the organisation's version string.
            Assert.Equal(new Version(StandInOrganization.Current.Version), host.CRMVersion);
            Assert.Equal("bridevan", host.Server.Organization.OrganizationName);

            // Disconnect returns the new state and drops the service object.
            Assert.Equal(CRMServiceConnectionState.Disconnected, host.Disconnect());
            Assert.Null(host.CRMService);

            // CRMCredentials carrying a domain work as a connection source as well as CRMUser
            // does.
            host.Connect(new CRMCredentials { username = StandInUser, password = "pw", domain = "BV" });
            Assert.Equal(CRMServiceConnectionState.Connected, host.State);
            Assert.NotNull(host.CRMService);

            // A ';' in a password stays within its value of the connection string.
            Assert.Equal(CRMServiceConnectionState.Connected, host.Connect(new CRMUser(CRMUserAuthentication.Specific, StandInUser, "pa;ss")));
        }

        [Fact]
        public void Connect_AnUnknownUser_Fails_AndLeavesTheHostDisconnected()
        {
            var host = StandInHost();
            // ThrowsAny accepts any derived exception type. The checks after it show that a failed
            // connect leaves no half-open service behind.
            Assert.ThrowsAny<Exception>(() => host.Connect(ServiceManager.CRMUsers.GetCRMUser(CRMUserAuthentication.Specific, "nobody@bridevan.local", "pw")));
            Assert.Equal(CRMServiceConnectionState.Disconnected, host.State);
            Assert.Null(host.CRMService);
        }

        [Fact]
        public void TestAndOrganisationListModes_KeepALiveConnection()
        {
            var host = StandInHost();
            var user = ServiceManager.CRMUsers.GetCRMUser(CRMUserAuthentication.Specific, StandInUser, "pw");
            host.Connect(user);
            var service = host.CRMService;

            // A test connect on a host that is already connected must report Connected. Like the
            // organisation-list mode on the next line, it must not replace host.CRMService, and
            // Assert.Same checks that it is the same instance.
            Assert.Equal(CRMServiceConnectionState.Connected, host.PerformTestConnect(user));
            host.Connect(user, ConnectMode.RetrieveOrganizationList);

            Assert.Same(service, host.CRMService);
            Assert.Equal(CRMServiceConnectionState.Connected, host.State);
            Assert.Equal("bridevan", Assert.Single(host.Server.OrganizationList).OrganizationName);
        }

        [Fact]
        public void UrlOverride_WithNoServerAddress_Connects()
        {
            var host = StandInHost();
            // With urlOverride set, the full Discovery URL is used, and a null serverAddress must
            // not stop the connect.
            host.Server.serverAddress = null;
            host.Server.urlOverride = true;
            host.Server.url = "http://localhost:5555/XRMServices/2011/Discovery.svc";
            Assert.Equal(CRMServiceConnectionState.Connected, host.Connect(new CRMUser(CRMUserAuthentication.Specific, StandInUser, "pw")));
        }

        [Fact]
        public void ActiveDirectoryUser_IsRefused_OnFederatedAndOnlineServices()
        {
            var host = StandInHost(CRMServiceConnectionType.Passport);
            // Assert.Throws matches the exact type, so this needs a plain Exception and not a
            // subclass.
            Assert.Throws<Exception>(() => host.Connect(new CRMUser(CRMUserAuthentication.ActiveDirectory)));
        }

        [Fact]
        public void LoginDialog_RefusesAnEmptyEntry_AndConnectsARightOne()
        {
            var host = StandInHost();
            // The user passed in has an empty name, and LoadUserDefaults puts that empty name on
            // the form.
            using (var form = new LoginForm(host, new CRMUser(CRMUserAuthentication.Specific, "", "pw"), ConnectMode.FullConnect))
            {
                Call(form, "LoadUserDefaults", new CRMUser(CRMUserAuthentication.Specific, "", "pw"));
                // With no user name, ActionLogin must not start thread_Logon.
                Call(form, "ActionLogin");
                Assert.False(form.thread_Logon.IsBusy);
                form.txtUserName.Text = StandInUser;
                form.txtPassword.Text = "";
                // A user name with an empty password is refused the same way, and the host stays
                // disconnected.
                Call(form, "ActionLogin");
                Assert.False(form.thread_Logon.IsBusy);
            }
            Assert.Equal(CRMServiceConnectionState.Disconnected, host.State);

            // ConnectLogin with a null first argument and a complete user returns OK and leaves
            // the host connected.
            Assert.Equal(DialogResult.OK, host.ConnectLogin(null, new CRMUser(CRMUserAuthentication.Specific, StandInUser, "pw")));
            Assert.Equal(CRMServiceConnectionState.Connected, host.State);
        }

        [Fact]
        public void LoginDialogs_MadeWithTheConnectionAlone_Connect()
        {
            var host = StandInHost();
            using (var form = new LoginForm(host))
            {
                form.txtUserName.Text = StandInUser;
                form.txtPassword.Text = "pw";
                // PumpUntil waits until thread_Logon is no longer busy, so the host state below is
                // read after the logon has finished; the collection Drive returns must be empty.
                Assert.Empty(Drive(() => { Call(form, "ActionLogin"); PumpUntil(() => !form.thread_Logon.IsBusy); }));
            }
            Assert.Equal(CRMServiceConnectionState.Connected, host.State);
            host.Disconnect();

            // frmLogin is the second dialog built from the host alone, and it must connect the
            // same way.
            using (var form = new frmLogin(host))
            {
                form.txtUserName.Text = StandInUser;
                form.txtPassword.Text = "pw";
                Assert.Empty(Drive(() => { Call(form, "ActionLogin"); PumpUntil(() => !form.thread_Logon.IsBusy); }));
            }
            Assert.Equal(CRMServiceConnectionState.Connected, host.State);
        }

        [Fact]
        public void CachedCredentialsEditor_RequiresAliasAndUser_AndWritesBackOnOK()
        {
            var credentials = new CRMCredentials();
            using (var form = new CachedCredentialsEditForm(credentials))
            {
                form.txtUserName.Text = "someone";
                // The alias is still empty, so OK is refused: DialogResult stays None and the
                // credentials keep their empty username.
                Click(form, "btnOK_Click");
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Equal("", credentials.username);

                // txtAlias is reached by name through Get, unlike the other controls.
                Get<TextBox>(form, "txtAlias").Text = "Someone";
                form.cmbDomain.Text = "BV";
                form.txtPassword.Text = "pw";
                Click(form, "btnOK_Click");
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // The alias becomes ItemName, and the other values land on the fields of the same
            // name.
            Assert.Equal(new[] { "Someone", "BV", "someone", "pw" }, new[] { credentials.ItemName, credentials.domain, credentials.username, credentials.password });

            var user = new CRMUser(credentials);
            // A CRMUser built from credentials takes their domain.
            Assert.Equal("BV", user.Domain);

            // Adding, removing and then reloading from the exported XML shows that the removal
            // reaches the saved settings.
            Unity.CachedCredentials.Add(credentials);
            ServiceManager.CRMUsers.RemoveCredentials(credentials);
            ServiceManager.Initialize(ServiceManager.GetXml());
            Assert.Empty(ServiceManager.CRMUsers.CachedCredentials);
        }

        [Fact]
        public void SolutionManager_ImportsQueriesAndDeletesASolution()
        {
            var host = StandInHost();
            host.Connect(new CRMUser(CRMUserAuthentication.Specific, StandInUser, "pw"));

            // Import takes raw package bytes; SolutionZip makes a package with this name and
            // version.
            var import = CRMSolutionManager.Import(host.CRMService, SolutionZip("BrideVanTest", "1.2.0.0"));
            Assert.Equal(SolutionActionResponse.SUCCESS, import.Response);
            var query = CRMSolutionManager.Query(host.CRMService, "BrideVanTest", "1.2.0.0");
            Assert.Equal(SolutionActionResponse.SUCCESS, query.Response);
            // Querying by name and version returns one result carrying that version.
            Assert.Equal("1.2.0.0", Assert.Single(query.Results).Version);

            Assert.Equal(SolutionActionResponse.SUCCESS, CRMSolutionManager.Delete(host.CRMService, "BrideVanTest").Response);
            // After Delete, a query by name alone and a second delete both report SOLUTIONNOTFOUND
            // rather than FAILURE.
            Assert.Equal(SolutionActionResponse.SOLUTIONNOTFOUND, CRMSolutionManager.Query(host.CRMService, "BrideVanTest").Response);
            Assert.Equal(SolutionActionResponse.SOLUTIONNOTFOUND, CRMSolutionManager.Delete(host.CRMService, "BrideVanTest").Response);
        }

        [Fact]
        public void SolutionManager_ReportsFailures()
        {
            var host = StandInHost();
            host.Connect(new CRMUser(CRMUserAuthentication.Specific, StandInUser, "pw"));

            // Three bytes are not a zip, so Import returns FAILURE with error text instead of
            // throwing.
            var import = CRMSolutionManager.Import(host.CRMService, new byte[] { 1, 2, 3 });
            Assert.Equal(SolutionActionResponse.FAILURE, import.Response);
            Assert.NotEmpty(import.Error.ErrorText);
            // A null service also gives FAILURE.
            Assert.Equal(SolutionActionResponse.FAILURE, CRMSolutionManager.Query(null, "BrideVanTest").Response);
        }

        [Fact]
        public void ExceptionHandler_ShowsTheErrorDialog()
        {
            string shown = null;
            // The WinForms timer ticks from this thread's message loop every 200 ms, so it can act
            // only while DisplayException is pumping messages. The assertions below read what the
            // tick captured.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Finds the error dialog among the open forms, records its message and details,
                // stops the timer and closes the dialog, which lets DisplayException return.
                foreach (Form open in Application.OpenForms)
                    if (open is frmApplicationException dialog)
                    {
                        shown = dialog.lblMessage.Text + dialog.txtDetails.Text;
                        timer.Stop();
                        dialog.Close();
                        return;
                    }
            };
            timer.Start();
            ApplicationExceptionHandlers.DisplayException(new InvalidOperationException("Something broke."));
            Assert.Contains("Something broke.", shown);
            // The shown text must contain the exception's full type name as well as its message.
            Assert.Contains(typeof(InvalidOperationException).FullName, shown);
        }

        static byte[] SolutionZip(string uniqueName, string version)
        {
            using (var stream = new MemoryStream())
            {
                // Both usings end before ToArray. Disposing the writer flushes the entry, and
                // disposing the archive writes the zip's central directory and closes the
                // MemoryStream, whose ToArray still works after it is closed.
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
                using (var writer = new StreamWriter(zip.CreateEntry("solution.xml").Open()))
                    writer.Write($"<ImportExportXml><SolutionManifest><UniqueName>{uniqueName}</UniqueName><Version>{version}</Version><Managed>0</Managed></SolutionManifest></ImportExportXml>");
                return stream.ToArray();
            }
        }
    }
}
