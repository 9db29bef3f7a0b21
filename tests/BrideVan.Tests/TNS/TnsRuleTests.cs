/*
 * Tests for the TNS loader's core rules: an EntityConfiguration must survive a round trip through
 * its XML string, phone numbers must be cleaned and turned into a CLI, a sync must read all pages
 * and honour the active-only setting, and the main window must lock when the stored interface or
 * plug-in version does not match. Each scenario calls Start before it adds data or opens the
 * window. Settings are saved before ShowMainWindow so they are in place when the window opens.
 * Tests in the xUnit "TNS" collection run one at a time, so they never share this state at once.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BrideVan.intelliCTi.NumberSupport;
using BrideVan.TNSDataLoader;
using Microsoft.Xrm.Sdk;
using Xunit;
using static BrideVan.Tests.TNS.TnsTest;

namespace BrideVan.Tests.TNS
{
    /// <summary>The rules the TNS Data Loader's jobs rest on.</summary>
    [Collection("TNS")]
    public class TnsRuleTests
    {
        /// <summary>
        /// Starts from the default lead configuration and changes every stored value plus one
        /// field's Dialling, so the round trip cannot pass on defaults alone.
        /// </summary>
        [Fact]
        public void EntityConfiguration_XmlRoundTrip_KeepsEveryStoredValue()
        {
            var config = new EntityConfiguration(Constants.DefaultLeadConfiguration.ToString())
            {
                InterfaceID = 1704,
                TNSEnabled = false,
                State = ConfigState.Disabled,
                LastSyncDate = new DateTime(2024, 5, 30, 15, 30, 0)
            };
            config.Fields[3].Dialling = false;

            var copy = new EntityConfiguration(config.ToString());
            // Equal strings prove that parsing rebuilds everything ToString writes.
            Assert.Equal(config.ToString(), copy.ToString());
            Assert.Equal(("lead", ConfigState.Disabled, false, 1704), (copy.Name, copy.State, copy.TNSEnabled, copy.InterfaceID));
            Assert.Equal(new DateTime(2024, 5, 30, 15, 30, 0), copy.LastSyncDate);
            Assert.Equal(new[] { "telephone1:True:True", "telephone2:True:True", "fax:True:False", "mobilephone:True:False" },
                copy.Fields.Select(f => f.Name + ":" + f.Recognition + ":" + f.Dialling));
        }

        /// <summary>
        /// For example, "+61 2 9876 5432" keeps its spaces when cleaned, and its CLI becomes
        /// "0298765432", with +61 turned into 0. "*21# 1800.123" loses the dot when cleaned, and
        /// its CLI also drops the *, # and space. Null gives "" for both.
        /// </summary>
        [Theory]
        [InlineData("Ph: (02) 9876-5432 ext.", "(02) 9876-5432", "0298765432")]
        [InlineData("+61 2 9876 5432", "+61 2 9876 5432", "0298765432")]
        [InlineData("+64 9 555 0123", "+64 9 555 0123", "095550123")]
        [InlineData("+44 20 7946 0958", "+44 20 7946 0958", "+442079460958")]
        [InlineData("+61298765432", "+61298765432", "+61298765432")]
        [InlineData("*21# 1800.123", "*21# 1800123", "211800123")]
        [InlineData(null, "", "")]
        public void NumberUtils_KeepsTheSafeCharacters_AndMakesTheCli(string number, string clean, string cli)
        {
            Assert.Equal(clean, NumberUtils.CleanNumber(number));
            // The CLI is built from the cleaned number, not from the raw input.
            Assert.Equal(cli, NumberUtils.CreateInternationalCLI(NumberUtils.CleanNumber(number)));
        }

        [Fact]
        public void Sync_ReadsEveryPage_TakesOnlyActiveRecordsWhenAsked_AndMovesTheDateOnWithNothingNew()
        {
            Start();
            AppSettings.LoadConfig();
            // A page size of 2 makes even a small data set take more than one page.
            AppSettings.RecordPageSize = 2;
            AppSettings.OnlyActiveRecords = true;
            AppSettings.SaveConfig();
            using (var main = ShowMainWindow())
            {
                // Sync's returned collection must be empty.
                Assert.Empty(Sync(main));
                var accounts = Rows("qgcti_intellitns").Where(r => r.GetAttributeValue<string>("qgcti_entitytype") == "account")
                    .Select(r => r.GetAttributeValue<string>("qgcti_entityid")).Distinct().OrderBy(i => i);
                // The expected account set skips the id ending in 3.
                Assert.Equal(new[] { "20000000-0000-4000-8000-000000000001", "20000000-0000-4000-8000-000000000002", "20000000-0000-4000-8000-000000000004" }, accounts);
                // The stored date is compared in UTC so the result does not depend on the
                // machine's time zone.
                Assert.Equal(new DateTime(2024, 6, 3, 16, 0, 0), StoredConfigurations()["account"].LastSyncDate.ToUniversalTime());

                // Nothing changed since: no row is redone, and the date becomes the sync's time.
                Guid[] rows = Rows("qgcti_intellitns").Select(r => r.Id).OrderBy(i => i).ToArray();
                // One second of slack allows for clock and storage precision.
                DateTime before = DateTime.Now.AddSeconds(-1);
                Assert.Empty(Sync(main));
                // The same ids mean no row was deleted and created again.
                Assert.Equal(rows, Rows("qgcti_intellitns").Select(r => r.Id).OrderBy(i => i));
                Assert.All(StoredConfigurations().Values, c => Assert.True(c.LastSyncDate > before));
            }
        }

        /// <summary>
        /// Registers a plug-in step for contact creation that carries the given configuration
        /// string, using fixed plug-in type and filter ids.
        /// </summary>
        private static void AddStep(string configuration) => Service.Create(new Entity("sdkmessageprocessingstep")
        {
            ["name"] = "BrideVan.intelliCTi.ManageTnsEntries: Create of contact",
            ["plugintypeid"] = new EntityReference("plugintype", new Guid("31000000-0000-4000-8000-000000000001")),
            ["sdkmessagefilterid"] = new EntityReference("sdkmessagefilter", new Guid("33000000-0000-4000-8000-000000000021")),
            ["configuration"] = configuration
        });

        [Fact]
        public void MainWindow_ShowsASingleStoredConfiguration_AndLocksOnANewerInterfaceOrAnOlderPlugin()
        {
            // {0} takes the interface id. The single field has recognition on and dialling off.
            const string contact = "<EntityConfiguration><InterfaceID>{0}</InterfaceID><TNSEnabled>true</TNSEnabled><Name>contact</Name><State>Enabled</State>"
                + "<Fields><EntityField><Name>telephone1</Name><Recognition>true</Recognition><Dialling>false</Dialling></EntityField></Fields></EntityConfiguration>";
            Start();
            AddStep(string.Format(contact, 1704));
            using (var main = ShowMainWindow())
            {
                Assert.Equal(new[] { "contact" }, ListedFields(main).Keys);
                // The booleans are listed as Yes and No.
                Assert.Equal(new[] { "telephone1|Yes|No" }, ListedFields(main)["contact"]);
                Assert.False(Get<Panel>(main, "pnlLockScreen").Visible);
            }

            Start();
            // Interface 1705 is newer than 1704, so the window must lock.
            AddStep(string.Format(contact, 1705));
            using (var main = ShowMainWindow())
            {
                Assert.True(Get<Panel>(main, "pnlLockScreen").Visible);
                Assert.Equal("1705", Get<System.Windows.Forms.Label>(main, "lblConfigInterfaceID").Text);
                Assert.False(Get<Button>(main, "btnConfigSync").Enabled || Get<Button>(main, "btnSync").Enabled || Get<Button>(main, "btnTNSEnabled").Enabled);
            }

            Start();
            // Lowers the plug-in type's version, with no step added, to cover the older-plugin
            // lock.
            Service.Update(new Entity("plugintype", new Guid("31000000-0000-4000-8000-000000000001")) { ["version"] = "1.0.1.9" });
            using (var main = ShowMainWindow())
            {
                Assert.True(Get<Panel>(main, "pnlLockScreen").Visible);
                Assert.Equal("N/A", Get<System.Windows.Forms.Label>(main, "lblConfigInterfaceID").Text);
                Assert.False(Get<Button>(main, "btnConfigSync").Enabled);
                // No step registration exists after the window opens against the older plug-in.
                Assert.Empty(Rows("sdkmessageprocessingstep"));
            }
        }
    }
}
