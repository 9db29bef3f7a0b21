/*
 * Drives the Solution Manager's main window, MDIMain, against a fresh CRM organisation and the
 * Solution Center fixture's CDN, and checks some of its helpers directly. The constructor resets
 * the organisation, moves the program's settings into a folder of the test's own, stores one OAuth
 * connection and clears the active connection; Dispose closes the window and deletes that folder.
 * A test calls Start to open the window, Connect to sign in the stored connection while recording
 * every organisation request, and ShowSiteMap to open the site map page. The stored site map is
 * read back from the organisation after each change. The later tests call the site map, form
 * plumbing, JSON and text helpers without the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using BrideVan.Components.Dynamics;
using BrideVan.SolutionCenter.Client.WebServices;
using BrideVan.SolutionManager;
using BrideVan.SolutionManager.ZalbeRio.Searching;
using BrideVan.Tests.SolutionCenter;
using CrmStandIn;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;
using Xunit;
using static BrideVan.Tests.TNS.TnsTest;
using CRMForms = BrideVan.SolutionManager.SolutionManagerHelpers.CRMForms;
using Dynamics = BrideVan.Components.Dynamics;
using Label = System.Windows.Forms.Label;
using Unity = BrideVan.SolutionManager.Unity;

namespace BrideVan.Tests.SolutionManager
{
    /// <summary>The Solution Manager tests share the program's static state, so they run alone, one after another.</summary>
    [CollectionDefinition("SolutionManager", DisableParallelization = true)]
    public class SolutionManagerCollection : ICollectionFixture<SolutionCenterStandIns> { }

    /// <summary>The Solution Manager's jobs from its main window, on the CRM and Solution Center stand-ins, and their rules.</summary>
    [Collection("SolutionManager")]
    public class SolutionManagerTests : IDisposable
    {
        /// <summary>
        /// The user name Connect signs in with, and the name the login dialog test types last.
        /// </summary>
        const string Admin = "admin@bridevan.local";
        readonly SolutionCenterStandIns standIns;
        /// <summary>
        /// ID of the one connection stored by the constructor, used to fetch it back from
        /// ServiceManager and to check ActiveConnection.
        /// </summary>
        readonly Guid storedConnectionID;
        /// <summary>
        /// A new folder per test under the temp path, so saved settings never carry over between
        /// tests.
        /// </summary>
        readonly string settingsFolder = Path.Combine(Path.GetTempPath(), "sm-tests", Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every OrganizationRequest sent on the connection after Connect; the site map test counts
        /// the PublishXmlRequests among them.
        /// </summary>
        readonly List<OrganizationRequest> executed = new List<OrganizationRequest>();
        /// <summary>
        /// Set by Start and left null in tests that never open the window, which both Dispose and
        /// Connect allow for.
        /// </summary>
        MDIMain main;

        /// <summary>
        /// A fresh organisation, the CDN stand-in as the Solution Center, and a store holding one OAuth connection to
        /// the CRM stand-in.
        /// </summary>
        public SolutionManagerTests(SolutionCenterStandIns standIns)
        {
            this.standIns = standIns;
            WebConstants.CDNHttpProtocol = "http";
            CDNClient.CDNLocation = "127.0.0.1";
            // The CDN settings are static and another test may have changed them, so each test
            // sets them again.
            CDNClient.CDNHttpPort = standIns.CdnPort;

            // Each test starts from the organisation's initial rows, so changes such as the site
            // map edits do not reach the next test.
            StandInOrganization.Reset();
            // Set before ServiceManager.Initialize, so the current-user settings it works with
            // live under settingsFolder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(settingsFolder, "config")).FullName);
            ServiceManager.Initialize(StorageModeType.CurrentUser);
            // A Passport-type server with no address and port 0, naming the organisation by its
            // unique name and signing in by OAuth.
            var server = new CRMServer(CRMServiceConnectionType.Passport, null, 0, StandInOrganization.Current.UniqueName) { OAuth = true };
            storedConnectionID = Guid.NewGuid();
            Dynamics.Unity.ServiceHosts.Add(new CRMServiceHost(storedConnectionID, "Stand-in", CRMServiceConnectionType.Passport, server));
            // Saved so that the main window finds this connection when it reads the settings at
            // start.
            Dynamics.Unity.ApplicationSettings.Save();
            // No connection is active until a test connects one.
            Unity.ActiveConnection = null;
        }

        public void Dispose()
        {
            main?.Dispose();
            // Cleared so that a connection made in this test does not stay active for the next
            // one.
            Unity.ActiveConnection = null;
            Directory.Delete(settingsFolder, true);
        }

        /// <summary>Starts the program's main window.</summary>
        void Start()
        {
            // Opening the main window must show no dialog.
            Assert.Empty(Drive(() =>
            {
                main = new MDIMain();
                main.Show();
            }));
        }

        /// <summary>Connects the stored connection as the login dialog does, recording the requests the program sends.</summary>
        CRMServiceHost Connect()
        {
            CRMServiceHost host = ServiceManager.CRMServices.GetCRMServiceHost(storedConnectionID);
            // Signs in as the login dialog would, but without showing it.
            host.Connect(ServiceManager.CRMUsers.GetCRMUser(CRMUserAuthentication.Passport, Admin, "secret"));
            // The callback sees every call on the connection: requests are added to executed, and
            // the null answer lets each call go through.
            new Faulty(host).Answer = call => { if (call is OrganizationRequest request) executed.Add(request); return null; };
            // Only an open window is told of the connection; the tests that never call Start use
            // the returned host directly.
            if (main != null) main.Connect(host);
            return host;
        }

        /// <summary>
        /// Single fails unless the toolbar holds exactly one CustomToolStripButton, the site map's.
        /// </summary>
        CustomToolStripButton SiteMapButton => Get<ToolStrip>(main, "tsSections").Items.OfType<CustomToolStripButton>().Single();

        SiteMapManagerForm ShowSiteMap()
        {
            // The page exists before it is shown, and the same form is kept across a disconnect
            // and a new connect.
            var page = (SiteMapManagerForm)Get<AppSection>(main, "siteMapSection").ContentForm;
            Assert.Empty(Drive(() =>
            {
                SiteMapButton.PerformClick();
                // The click only starts the showing, so messages are pumped until the page is
                // visible.
                PumpUntil(() => page.Visible);
            }));
            return page;
        }

        /// <summary>
        /// The organisation holds exactly one sitemap row, and its XML is parsed anew on every
        /// read, so each read shows the latest save.
        /// </summary>
        static XElement StoredSiteMap => XElement.Parse(Rows("sitemap").Single().GetAttributeValue<string>("sitemapxml"));

        /// <summary>The stored ZalbeRio area, which must stand at the position given (from 1).</summary>
        static XElement StoredArea(int position)
        {
            List<XElement> areas = StoredSiteMap.Elements("Area").ToList();
            // FindIndex gives -1 when the area is missing, which never equals position - 1 for a
            // position counted from 1, so a missing area fails here just as a misplaced one does.
            // For position 3 the area must be the third Area, at index 2.
            Assert.Equal(position - 1, areas.FindIndex(a => a.Attribute("Id").Value == "ZalbeRio"));
            return areas[position - 1];
        }

        /// <summary>
        /// Titles of the area, its first Group and that group's first SubArea, in that order; a
        /// missing element or Title attribute throws.
        /// </summary>
        static string[] Titles(XElement area) => new[] { area, area.Element("Group"), area.Element("Group").Element("SubArea") }.Select(e => e.Attribute("Title").Value).ToArray();

        [Fact]
        public void Start_ShowsTheWebAccessState_AndTheSiteMapButtonDisabledUntilConnected()
        {
            Start();

            // The web access state found at start is both kept in Unity.WebAccessState and written
            // into the first status item.
            Assert.Equal(WebAccessState.Online, Unity.WebAccessState);
            Assert.Equal("Solution Center: Online", Get<StatusStrip>(main, "ssStatus").Items[0].Text);
            // The connection list shows the connection stored by the constructor, under its name.
            Assert.Equal("Stand-in", Get<ToolStripComboBox>(main, "cmbConnections").Text);
            // The site map needs a connection, so its button starts disabled.
            Assert.False(SiteMapButton.Enabled);
        }

        [Fact]
        public void Connect_ThroughTheLoginDialog_RefusesAnEmptyAndAWrongUser_EnablesTheSiteMap_AndDisconnects()
        {
            Start();
            // The wrong name is queued first, so the second typed name is the one that must
            // connect.
            var userNames = new Queue<string>(new[] { "nobody@bridevan.local", Admin });

            // The dialog first signs in by OAuth with no user name, then takes the names typed in.
            List<string> refusals = Drive(() => Click(main, "btnConnect_Click"), form =>
            {
                // The handler acts only while the dialog is ready for entry and a name is left, so
                // each name is typed once and any later form is left alone.
                if (form is Dynamics.Forms.LoginForm login && login.btnAction.Enabled && login.gbxLoginCredentials.Visible && userNames.Count > 0)
                {
                    login.txtUserName.Text = userNames.Dequeue();
                    Click(login, "btnAction_Click");
                }
            });

            // Two refusals: the sign-in with no user name and the one with the wrong name.
            Assert.Equal(2, refusals.Count);
            Assert.Equal(storedConnectionID, Unity.ActiveConnection.ID);
            Assert.True(SiteMapButton.Enabled);
            // On connecting, the controller finds the Solution Manager solution installed in the
            // organisation.
            Assert.Equal(SolutionManagerSolutionInstallationStatus.Installed, Get<Controller>(main, "controller").SolutionInstallationStatus);

            // Disconnecting clears the active connection and disables the site map button again.
            Click(main, "btnDisconnect_Click");

            Assert.Null(Unity.ActiveConnection);
            Assert.False(SiteMapButton.Enabled);
        }

        [Fact]
        public void SiteMap_ShowsTheStoredArea_RenamesMovesResetsRemovesAndAddsIt_SavingAndPublishingEachChange()
        {
            // Before the window opens, a ZalbeRio area is placed after the second Area of the
            // stored site map, so the page must find it at position 3.
            Entity record = Rows("sitemap").Single();
            XElement stored = StoredSiteMap;
            stored.Elements("Area").ElementAt(1).AddAfterSelf(XElement.Parse("<Area Id='ZalbeRio' Title='Search'><Group Id='SearchItems' Title='Tools'><SubArea Id='nav_paribussearch' Title='Find it' /></Group></Area>"));
            record["sitemapxml"] = stored.ToString();
            Service.Update(record);
            Start();
            Connect();

            SiteMapManagerForm page = ShowSiteMap();
            var position = Get<NumericUpDown>(page, "numZalbeRioPosition");
            var areaTitle = Get<ComboBox>(page, "cmbAreaTitle");
            // change applies one edit to the page and then saves it with Add/Update, which must
            // show no dialog.
            Action<Action> change = edit =>
            {
                edit();
                Assert.Empty(Drive(() => Click(page, "btnAddUpdate_Click")));
            };

            Assert.EndsWith("at position 3.", Get<Label>(page, "lblInfo").Text);
            Assert.Equal(3, position.Value);
            Assert.Equal("Search", areaTitle.Text);

            // Renaming the area keeps the titles of its group and subarea.
            change(() => areaTitle.Text = "Find");
            Assert.Equal(new[] { "Find", "Tools", "Find it" }, Titles(StoredArea(3)));

            // Moving the area to 1 stores it first; StoredArea checks that position.
            change(() => position.Value = 1);
            StoredArea(1);

            // After a disconnect and a new connect the page shows the stored area again.
            Click(main, "btnDisconnect_Click");
            // Disconnecting hides the open site map page.
            Assert.False(page.Visible);
            Connect();
            Assert.Same(page, ShowSiteMap());
            Assert.EndsWith("at position 1.", Get<Label>(page, "lblInfo").Text);
            Assert.Equal(1, position.Value);
            Assert.Equal("Find", areaTitle.Text);

            // Defaults gives the area, group and subarea their default titles and keeps position
            // 1.
            change(() => Click(page, "btnSitemapDefaults_Click"));
            Assert.Equal(new[] { "Paribus", "Paribus Interactive™", "Enhanced Search" }, Titles(StoredArea(1)));

            // Remove saves at once, without Add/Update.
            Assert.Empty(Drive(() => Click(page, "btnRemove_Click")));
            Assert.DoesNotContain(StoredSiteMap.Elements("Area"), a => a.Attribute("Id").Value == "ZalbeRio");
            Assert.StartsWith("Paribus menu item not found", Get<Label>(page, "lblInfo").Text);

            // With the area removed, Add/Update adds it anew, at the chosen position and with the
            // default titles.
            change(() => position.Value = 4);
            Assert.Equal(new[] { "Paribus", "Paribus Interactive™", "Enhanced Search" }, Titles(StoredArea(4)));

            // Five changes were saved (rename, move, defaults, remove and add), and each one
            // published this sitemap once.
            Assert.Equal(5, executed.OfType<Microsoft.Crm.Sdk.Messages.PublishXmlRequest>().Count(p => p.ParameterXml.Contains("<sitemap>" + record.Id + "</sitemap>")));
        }

        [Fact]
        public void InfoPanel_ShowsThePagesHelpLinkFromTheManifest()
        {
            Start();
            Connect();
            ShowSiteMap();
            var link = Get<LinkLabel>(main, "lnkInfoURL");
            // Help links point to the Solution Manager's help page on the CDN, with an anchor for
            // each page.
            string help = "http://127.0.0.1:" + standIns.CdnPort + "/solutions/SolutionManager/Help.html#";

            Assert.True(link.Visible);
            Assert.Equal(help + "SiteMap", link.Text);
            // Here the anchor is the last segment of the path given, PlumbCRMForm.
            Assert.Equal(help + "PlumbCRMForm", SolutionManagerHelpers.GetWebResourcesURL("SearchEngine/ConnectToCRM/PlumbCRMForm"));

            Get<Controller>(main, "controller").InfoPanelNavigate(SolutionManagerHelpers.GetWebResourcesURL("NoSuchPage"));
            Assert.False(link.Visible);
        }

        [Fact]
        public void AnError_IsShownInTheErrorDialog_AlsoWhereTheEventLogCannotBeWritten()
        {
            // Mono keeps its event log in the folder named here, one the user has no right to write in.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:/sys/bridevan-eventlog");
            List<string> shown;
            try
            {
                shown = Drive(() =>
                {
                    // The file URL points at a free port, so GetFileViaWeb fails, shows the
                    // WebException in a dialog and returns null.
                    Assert.Null(SolutionManagerHelpers.GetFileViaWeb("http://127.0.0.1:" + SolutionCenterStandIns.FreePort() + "/file"));
                    // Both exception handlers are called as the runtime would call them, and each
                    // must still show its error while the event log cannot be written.
                    BrideVan.SolutionManager.ApplicationExceptionHandlers.ApplicationThreadException(this, new ThreadExceptionEventArgs(new InvalidOperationException("UI thread failure")));
                    BrideVan.SolutionManager.ApplicationExceptionHandlers.UnhandledException(this, new UnhandledExceptionEventArgs(new InvalidOperationException("worker failure"), false));
                });
            }
            finally
            {
                // Cleared in finally, so later tests use the default event log even when the
                // driven code throws.
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            }

            // One dialog per failure, in the order the failures happen, each text starting with
            // the exception's type name and message.
            Assert.Equal(3, shown.Count);
            Assert.StartsWith("System.Net.WebException", shown[0]);
            Assert.StartsWith("System.InvalidOperationException: UI thread failure", shown[1]);
            Assert.StartsWith("System.InvalidOperationException: worker failure", shown[2]);
        }

        [Fact]
        public void SolutionCenterFiles_AreFetchedWithTheSolutionCentersScheme()
        {
            // The location carries no scheme; DownloadFile adds the one set in
            // WebConstants.CDNHttpProtocol.
            string location = "127.0.0.1:" + standIns.CdnPort + "/solutions/SolutionManager/Manifest.xml";
            Assert.NotNull(SolutionManagerHelpers.DownloadFile(location).Data);

            // The stand-in speaks plain HTTP only, so with HTTPS set it hands out nothing.
            WebConstants.CDNHttpProtocol = "https";
            byte[] data = null;
            // The failure is shown in a dialog and Data stays null; no exception reaches the
            // caller.
            List<string> shown = Drive(() => data = SolutionManagerHelpers.DownloadFile(location).Data);

            Assert.Null(data);
            Assert.StartsWith("System.Net.WebException", Assert.Single(shown));
        }

        [Fact]
        public void AModelessWindow_LocksTheSiteMapWhileOpen_AndFreesItWhenClosed()
        {
            Start();
            Connect();
            // The window is owned by the main window and shares its controller.
            var window = new BaseModelessForm(main, Get<Controller>(main, "controller"), null);

            Assert.Empty(Drive(() =>
            {
                window.Show();
                // While the window is open, the site map cannot be opened.
                Assert.False(SiteMapButton.Enabled);
                window.Close();
            }));

            // Closing the window enables the main window and the site map button again.
            Assert.True(main.Enabled);
            Assert.True(SiteMapButton.Enabled);
        }

        [Theory]
        [InlineData("9.0.2.3034", "true", null, "nav_paribussearch")]
        [InlineData("7.1.0.0", "true", null, "nav_paribussearch")]
        [InlineData("7.0.0.0", "false", "$webresource:qgpbi_html_pbisearch.html", "nav_search")]
        public void SiteMapArea_TakesTheLayoutOfTheCrmVersion(string version, string showGroups, string areaUrl, string subAreaID)
        {
            // Only CRMVersion is set on this connection, and there is no server behind it; it is
            // the version that picks the layout.
            Unity.ActiveConnection = new CRMServiceHost(Guid.NewGuid(), "CRM", CRMServiceConnectionType.Passport, null) { CRMVersion = new Version(version) };
            using (var page = new SiteMapManagerForm(new Controller(null)))
            {
                // The three arguments become the titles of the area, group and subarea, as the
                // Titles check below shows.
                Call(page, "AddNewZalbeRioElementToList", "Area", "Group", "SubArea");

                XElement area = Get<List<XElement>>(page, "areaElementsInSiteMap").Single();
                Assert.Equal(new[] { "Area", "Group", "SubArea" }, Titles(area));
                Assert.Equal(showGroups, area.Attribute("ShowGroups").Value);
                // The string cast gives null when the area has no Url attribute, which is what the
                // newer layouts expect.
                Assert.Equal(areaUrl, (string)area.Attribute("Url"));
                Assert.Equal(subAreaID, area.Element("Group").Element("SubArea").Attribute("Id").Value);
                // Whatever the version, the subarea opens the same search web resource.
                Assert.Equal("$webresource:qgpbi_html_pbisearch.html", area.Element("Group").Element("SubArea").Attribute("Url").Value);
            }
        }

        /// <summary>
        /// Parts combined into form XML below: the legacy script library, its onload handler, a
        /// summary tab with no ZalbeRio content, and a summary tab holding the ZalbeRio agent
        /// section.
        /// </summary>
        const string Library = "<formLibraries><Library name='qgpbi_js_pbiinlineform.js' /></formLibraries>";
        const string OnLoad = "<events><event name='onload'><Handlers><Handler functionName='ZalbeRioInlineForm.FormEvents.Load' libraryName='qgpbi_js_pbiinlineform.js' /></Handlers></event></events>";
        const string Summary = "<tab name='SUMMARY_TAB'><labels><label description='Summary' /></labels><columns><column><sections><section name='INFO'><rows /></section></sections></column></columns></tab>";
        const string Agent = "<tab name='SUMMARY_TAB'><columns><column><sections><section name='section_zalberio_formagent'><rows /></section></sections></column></columns></tab>";

        /// <summary>
        /// As the cases show, the agent section and the duplicatedetail tab together read as
        /// Paribus UCI and either one alone as Partial Content. The toolbar and detail tabs with
        /// the library and its handler read as Legacy Content, and the legacy library mixed into
        /// UCI content reads as Partial Content.
        /// </summary>
        [Theory]
        [InlineData("", Summary, "No Content")]
        [InlineData("", Agent + "<tab name='tab_zalberio_duplicatedetail' />", "Paribus UCI")]
        [InlineData("", Agent, "Partial Content")]
        [InlineData("", Summary + "<tab name='tab_zalberio_duplicatedetail' />", "Partial Content")]
        [InlineData(Library + OnLoad, "<tab name='tab_zalberio_toolbar' /><tab name='tab_zalberio_detail' />", "Legacy Content")]
        [InlineData(Library, Agent + "<tab name='tab_zalberio_duplicatedetail' />", "Partial Content")]
        public void FormPlumbingState_IsReadFromTheFormXml(string libraries, string tabs, string state)
        {
            XDocument form = XDocument.Parse("<form>" + libraries + "<tabs>" + tabs + "</tabs></form>");

            Assert.Equal(state, CRMForms.GetFormPlumbingStateStringFromEnum(CRMForms.CheckForFormPlumbing(form)));
            // The string and enum forms of each state map to each other in both directions.
            Assert.Equal(CRMForms.CheckForFormPlumbing(form), CRMForms.GetFormPlumbingStateEnumFromString(state));
        }

        [Fact]
        public void AddZalbeRio_GivesAFormUciContent_WithItsSearchRules_AndRemoveZalbeRio_NoContent()
        {
            // Connect is called without Start, so no window is open and the host is made active
            // here instead.
            Unity.ActiveConnection = Connect();
            XDocument form = XDocument.Parse("<form><tabs>" + Summary + "</tabs></form>");

            // AddZalbeRio gives a form that has only the summary tab the full UCI content.
            CRMForms.AddZalbeRio(form);
            // The search rules are comma-separated NAME=value pairs, and GetZalbeRioFormParameters
            // reads them back unchanged.
            CRMForms.ZalbeRioDetail.SetSearchRulesParameters(form, "ADD=A,EDIT=E");

            Assert.Equal("Paribus UCI", CRMForms.GetFormPlumbingStateStringFromEnum(CRMForms.CheckForFormPlumbing(form)));
            Assert.Equal("ADD=A,EDIT=E", CRMForms.GetZalbeRioFormParameters(form));
            // RemoveZalbeRio takes away everything AddZalbeRio put in, back to No Content.
            CRMForms.RemoveZalbeRio(form);
            Assert.Equal("No Content", CRMForms.GetFormPlumbingStateStringFromEnum(CRMForms.CheckForFormPlumbing(form)));
        }

        /// <summary>
        /// Empty text reads as Unknown, and JSON without a schemaID as Old. Otherwise the schemaID
        /// is set against this build's: 'a' falls on the Old side and 'zz' on the New side, in
        /// alphabetical order.
        /// </summary>
        [Theory]
        [InlineData("", JsonVersion.Unknown)]
        [InlineData("{\"searchProfiles\":[]}", JsonVersion.Old)]
        [InlineData("{\"schemaID\":\"<schema entity=\\\"a\\\" />\"}", JsonVersion.Old)]
        [InlineData("{\"schemaID\":\"<schema entity=\\\"zalberio_colourlist\\\" nameattribute=\\\"zalberio_name\\\" primarykeyattribute=\\\"zalberio_colourlistid\\\" />\"}", JsonVersion.Current)]
        [InlineData("{\"schemaID\":\"<schema entity=\\\"zz\\\" />\"}", JsonVersion.New)]
        public void JsonVersion_ComparesTheSchemaIDWithThisBuilds(string json, JsonVersion version)
        {
            Assert.Equal(version, SolutionManagerHelpers.JSON.CheckJsonVersion(json));
            // A fresh SupportContent serialises with this build's schemaID, so it always reads as
            // Current.
            Assert.Equal(JsonVersion.Current, SolutionManagerHelpers.JSON.CheckJsonVersion(new SupportContent().SerialiseToJson()));
        }

        [Fact]
        public void SearchFieldGroup_CopiedAsANewGroup_SharesNoFieldIDs()
        {
            // DeepClone(false) copies the group as a new one: field values such as the label are
            // kept, but id and fieldID are new, so the copy can sit beside the original.
            var group = new SearchFieldGroup();
            group.AddSearchField(new SearchField { label = "Name" });

            SearchField field = group.searchFields.Single();
            SearchField copy = group.DeepClone(false).searchFields.Single();

            Assert.Equal("Name", copy.label);
            Assert.NotEqual(field.id, copy.id);
            Assert.NotEqual(field.fieldID, copy.fieldID);
        }

        [Fact]
        public void TextCleansing_OfTextSetByTheProgram_KeepsTheCaretAtTheStart()
        {
            var textBox = new TextBox { Text = "a1" };
            var comboBox = new ComboBox { Text = "a1" };

            // NumbersOnly drops the letter, and since the program set the text itself, the caret
            // is left at the start rather than moved.
            SolutionManagerHelpers.CleanTextBoxText(textBox, CleanseType.NumbersOnly);
            SolutionManagerHelpers.CleanComboBoxText(comboBox, CleanseType.NumbersOnly);

            Assert.Equal("1", textBox.Text);
            Assert.Equal(0, textBox.SelectionStart);
            Assert.Equal("1", comboBox.Text);
            Assert.Equal(0, comboBox.SelectionStart);
        }
    }
}
