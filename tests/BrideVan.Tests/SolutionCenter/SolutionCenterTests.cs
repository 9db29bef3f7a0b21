/*
 * Checks the Solution Center client against local servers run by the SolutionCenterStandIns
 * fixture. The constructor points the static CDN settings at the fixture's CDN port over plain
 * HTTP before every test, so a test that moves the port leaves the next one unaffected.
 * GetSolution reads a solution from the CDN, CheckWebAccessState probes the CDN, and Guardian
 * connects to the fixture's Guardian service. The remaining tests build Solution,
 * SolutionReleases, QSDDependencies and the solutions index straight from XML strings, and check
 * which documents are read and which are refused with a fixed message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using BrideVan.SolutionCenter.Client.Solutions;
using BrideVan.SolutionCenter.Client.WebServices;
using Xunit;

namespace BrideVan.Tests.SolutionCenter
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel with each other, which matters here
    /// because the CDN and Guardian settings changed below are static.
    /// </summary>
    [Collection("SolutionCenter")]
    public class SolutionCenterTests
    {
        /// <summary>
        /// The one solution ID the tests read from the CDN; any other ID, such as an empty GUID, is
        /// unknown to the factory.
        /// </summary>
        const string SolutionManagerID = "b848ca50-9d00-4964-b184-078fca76f2b4";
        readonly SolutionCenterStandIns standIns;

        /// <summary>
        /// xUnit passes in the shared fixture, whose CdnPort, GuardianPort and PlainGuardianPort
        /// the tests connect to.
        /// </summary>
        public SolutionCenterTests(SolutionCenterStandIns standIns)
        {
            this.standIns = standIns;
            // These settings are static, so they are set again before each test rather than once;
            // the web access test moves CDNHttpPort and relies on this reset for the tests after
            // it.
            WebConstants.CDNHttpProtocol = "http";
            CDNClient.CDNLocation = "127.0.0.1";
            CDNClient.CDNHttpPort = standIns.CdnPort;
        }

        [Fact]
        public void GetSolution_ReadsTheSolutionFromTheCdn_AndKeepsIt()
        {
            // A new factory per test, since GetSolution keeps what it builds on the factory
            // instance, as the Assert.Same below relies on.
            var factory = new SolutionsFactory();
            var solution = factory.GetSolution(SolutionManagerID);

            Assert.Equal(SolutionState.Valid, solution.State);
            Assert.Equal("Solution Manager", solution.Name);
            Assert.StartsWith("Manages the BrideVan solutions", solution.Description);
            var group = Assert.Single(solution.ResourceGroups);
            // Resources keep the order of the manifest, and the second of them is a Web resource.
            Assert.Equal(new[] { "User Guide", "Release Notes" }, group.Resources.Select(R => R.Name));
            Assert.Equal(SolutionResouceType.Web, group.Resources[1].ResourceType);
            Assert.Equal(new[] { "4.2.0.0", "4.1.0.0" }, solution.Releases.Select(R => R.Version));
            var component = solution.Releases.First().ReleaseComponents[0];
            Assert.Equal("Site Map", component.Name);
            Assert.Equal(SolutionReleaseSectionCategory.Fixes, component.Sections[1].SectionType);
            // The release notes link is built on the CDN address and ends in the help page's
            // ReleaseNotes anchor.
            Assert.EndsWith("/solutions/SolutionManager/Help.html#ReleaseNotes", solution.ReleaseNotesURL);
            // XContainer.Element returns null for a missing child and the next call then throws,
            // so this checks that the whole path of elements exists.
            Assert.NotNull(solution.ApplicationSupportContent.Element("ApplicationSupport").Element("DynamicsCRM").Element("DynamicsCRMPackages"));
            Assert.Equal(32, solution.Icon.Width);
            // A second call with the same ID returns the very object from the first call, not a
            // new copy.
            Assert.Same(solution, factory.GetSolution(SolutionManagerID));
            // An ID the index does not list raises KeyNotFoundException rather than returning
            // null.
            Assert.Throws<KeyNotFoundException>(() => factory.GetSolution(Guid.Empty.ToString()));
        }

        [Fact]
        public void CheckWebAccessState_IsOnlineWithTheCdn_AndOfflineWithout()
        {
            Assert.Equal(WebAccessState.Online, CDNClient.CheckWebAccessState());
            // FreePort gives a port where nothing listens, so the probe fails and the state turns
            // Offline.
            CDNClient.CDNHttpPort = SolutionCenterStandIns.FreePort();
            Assert.Equal(WebAccessState.Offline, CDNClient.CheckWebAccessState());
        }

        [Fact]
        public void Guardian_ConnectsThroughTheSecondaryAddress_ReadsAStatus_AndDisconnects()
        {
            // The primary address points at a free port where nothing answers, so Connect can only
            // return true by falling back to the secondary address at the fixture's Guardian port.
            Guardian.ServicePrimaryAddress = SolutionCenterStandIns.GuardianAddress(SolutionCenterStandIns.FreePort());
            Guardian.ServiceSecondaryAddress = SolutionCenterStandIns.GuardianAddress(standIns.GuardianPort);
            var guardian = new Guardian();

            Assert.True(guardian.Connect());
            // Only that the call completes without throwing is checked; its result is not looked
            // at.
            guardian.GetWebServiceStatus("SolutionCenter");
            Assert.True(guardian.Disconnect());
        }

        [Fact]
        public void Guardian_DoesNotConnectOverPlainHttp()
        {
            Guardian.ServicePrimaryAddress = Guardian.ServiceSecondaryAddress = "http://127.0.0.1:" + standIns.PlainGuardianPort + "/BrideVanSolutionCenter/Guardian";
            var guardian = new Guardian();

            Assert.False(guardian.Connect());
        }

        [Fact]
        public void Guardian_Connect_FailsCleanlyWithNoServer()
        {
            // Both addresses point at a port with nothing listening.
            Guardian.ServicePrimaryAddress = Guardian.ServiceSecondaryAddress = SolutionCenterStandIns.GuardianAddress(SolutionCenterStandIns.FreePort());
            var guardian = new Guardian();

            Assert.False(guardian.Connect());
            // The failure is kept in LastException instead of being thrown out of Connect.
            Assert.NotNull(guardian.LastException);
        }

        /// <summary>
        /// Builds a minimal index entry holding every element an index entry needs, leaving only
        /// the Releases location to the caller; Manifest is just 'm', since the tests hand the
        /// manifest XML to Solution directly.
        /// </summary>
        static SolutionIndex Index(string releases)
        {
            return new SolutionIndex(XElement.Parse("<Solution><ID>1</ID><Name>N</Name><Description>D</Description><Manifest>m</Manifest><Releases>" + releases + "</Releases><AppSupport/><Icon/><Logo/></Solution>"));
        }

        [Fact]
        public void Manifest_WithoutResources_IsRead_AndAnUnreachableReleasesFileIsAWebFault()
        {
            // The releases location points at a free port, so reading the releases fails, while
            // the manifest itself is given inline and reads fine.
            var solution = new Solution(Index("127.0.0.1:" + SolutionCenterStandIns.FreePort() + "/Releases.xml"),
                "<BrideVanSolutionManifest><Solution><ID>1</ID><Name>N</Name><Description>D</Description></Solution></BrideVanSolutionManifest>");

            Assert.Equal("N", solution.Name);
            // A manifest without a Resources element gives an empty ResourceGroups list, not null.
            Assert.Empty(solution.ResourceGroups);
            // An empty AppSupport entry still yields a root element for ApplicationSupportContent,
            // so the property is not null.
            Assert.Equal("BrideVanSolutionAppSupport", solution.ApplicationSupportContent.Name.LocalName);
            // The failed releases read sets the state to WebFault, leaves Releases empty and
            // records the error in LastException, all without throwing out of the constructor.
            Assert.Equal(SolutionState.WebFault, solution.State);
            Assert.Equal(0, solution.Releases.Count);
            Assert.NotNull(solution.LastException);
        }

        /// <summary>
        /// Four refused manifests: a wrong root element, a Solution without Name, a Resource whose
        /// Type is Video, and XML cut off before its end.
        /// </summary>
        [Theory]
        [InlineData("<Manifest/>")]
        [InlineData("<BrideVanSolutionManifest><Solution><ID>1</ID><Description>D</Description></Solution></BrideVanSolutionManifest>")]
        [InlineData("<BrideVanSolutionManifest><Solution><ID>1</ID><Name>N</Name><Description>D</Description></Solution><Resources><ResourceGroup GroupName='G'><Resource Name='R' Type='Video'>x</Resource></ResourceGroup></Resources></BrideVanSolutionManifest>")]
        [InlineData("<BrideVanSolutionManifest><Solution>")]
        public void Manifest_Broken_IsRefused(string xml)
        {
            // Assert.Throws<Exception> matches only the exact type, so every refusal, the parse
            // error of the cut-off XML included, must come out as a plain Exception carrying this
            // message.
            var ex = Assert.Throws<Exception>(() => new Solution(Index(""), xml));
            Assert.Equal("Invalid XML Document provided for Solution", ex.Message);
        }

        [Fact]
        public void Releases_WithoutNotesOrComponents_AreRead_AndTheVersionAttributesAreOptional()
        {
            // The first release has all three Version attributes and the second has none; neither
            // has notes or components.
            var releases = new SolutionReleases("<BrideVanSolutionReleases><Releases><Release><Version BuildNumber='1' BetaTag='Beta' Language='en'>1.0</Version><ReleaseDate>2016-03-14</ReleaseDate><Outline>O</Outline><Advisory/></Release>"
                + "<Release><Version>1.1</Version><ReleaseDate>2016-04-01</ReleaseDate><Outline/><Advisory/></Release></Releases></BrideVanSolutionReleases>");

            // With no release notes in the document, ReleaseNotesURL is an empty string rather
            // than null.
            Assert.Equal(string.Empty, releases.ReleaseNotesURL);
            var release = releases.First();
            Assert.Equal("Beta", release.BetaTag);
            // The ReleaseDate text is parsed into a DateTime with no time part.
            Assert.Equal(new DateTime(2016, 3, 14), release.ReleaseDate);
            Assert.Empty(release.ReleaseComponents);
            var plain = releases.Last();
            Assert.Equal("1.1", plain.Version);
            // Missing Version attributes read as empty strings, not null.
            Assert.Equal(string.Empty, plain.BetaTag);
            Assert.Equal(string.Empty, plain.BuildNumber);
        }

        /// <summary>
        /// Unlike the releases read above, this one has a Components block, whose section has the
        /// Category 'Trivia'.
        /// </summary>
        [Theory]
        [InlineData("<Version BuildNumber='1' BetaTag='' Language='en'>1.0</Version><ReleaseDate>2016-03-14</ReleaseDate><Outline/><Advisory/><Components><Component><Name>C</Name><Comment/><InfoSections><Section Label='L' Category='Trivia'>t</Section></InfoSections></Component></Components>")]
        public void Releases_Broken_AreRefused(string release)
        {
            var ex = Assert.Throws<Exception>(() => new SolutionReleases("<BrideVanSolutionReleases><Releases><Release>" + release + "</Release></Releases></BrideVanSolutionReleases>"));
            Assert.Equal("Invalid XML Document provided for Solution Releases", ex.Message);
        }

        [Theory]
        [InlineData("9.0.0.0", "", "10.0.0.0", QSDDependencyState.Valid)]
        [InlineData("1.0.0.0", "9.0.0.0", "10.0.0.0", QSDDependencyState.Incompatible)]
        public void Dependency_ComparesVersionsByNumber(string minimum, string maximum, string installed, QSDDependencyState expected)
        {
            var dependencies = new QSDDependencies();
            dependencies.Add(new QSDDependency(XElement.Parse("<Dependency ID='1' MinCompatibleVersion='" + minimum + "' MaxCompatibleVersion='" + maximum + "'>N</Dependency>")));
            var solution = new QSDSolution();
            // Nothing in this code base fills an installed solution: set its ID and version as its loader would.
            typeof(QSDSolution).GetField("id", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(solution, "1");
            typeof(QSDSolution).GetField("version", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(solution, installed);

            // The installed solution is matched to the dependency by the ID '1', and the
            // dependency's State is set from its version.
            dependencies.AssignDependencySolution(solution);

            // The collection is indexed by the dependency's ID.
            Assert.Equal(expected, dependencies["1"].State);
        }

        /// <summary>
        /// Refused indexes: a wrong root element, a Solution without Logo, and two Solution entries
        /// with the same ID.
        /// </summary>
        [Theory]
        [InlineData("<SolutionsIndex/>")]
        [InlineData("<BrideVanSolutionsIndex><Solution><ID>1</ID><Name>N</Name><Description>D</Description><Manifest>m</Manifest><Releases/><AppSupport/><Icon/></Solution></BrideVanSolutionsIndex>")]
        [InlineData("<BrideVanSolutionsIndex><Solution><ID>1</ID><Name>N</Name><Description>D</Description><Manifest>m</Manifest><Releases/><AppSupport/><Icon/><Logo/></Solution><Solution><ID>1</ID><Name>N</Name><Description>D</Description><Manifest>m</Manifest><Releases/><AppSupport/><Icon/><Logo/></Solution></BrideVanSolutionsIndex>")]
        public void Index_Broken_IsRefused(string xml)
        {
            // Every failure, whatever its cause, surfaces as a plain Exception with this one
            // message.
            var ex = Assert.Throws<Exception>(() => new SolutionsFactory().LoadIndex(xml));
            Assert.Equal("Invalid XML Document provided for Solutions Index", ex.Message);
        }
    }
}
