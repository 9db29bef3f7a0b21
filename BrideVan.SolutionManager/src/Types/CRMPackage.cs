using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace BrideVan.SolutionManager.Types
{
    /// <summary>
    /// Represents a CRM package containing <see cref="CRMRole"/>s, <see cref="CRMSolution"/>s and <see cref="CRMSetting"/>s
    /// </summary>
    public class CRMPackage
    {
        /// <summary>
        /// Plain backing fields with no validation; any value, including null, is stored as given.
        /// </summary>
        private String id;
        /// <summary>
        /// Gets or sets the Globally Unique Identifier for the package
        /// </summary>
        /// <value>ID</value>
        /// <example>
        /// D225C008-A50A-42B1-B216-204152E25686
        /// </example>
        public String ID
        {
            get { return id; }
            set { id = value; }
        }

        private int interfaceID;
        /// <summary>
        /// Gets or sets the user interface id for the package which is usually present in packages
        /// released by BrideVan
        /// </summary>
        /// <value>Interface id</value>
        /// <example>
        /// 100
        /// </example>
        public int InterfaceID
        {
            get { return interfaceID; }
            set { interfaceID = value; }
        }

        private string name;
        /// <summary>
        /// Gets or sets the package name that will be displayed to the administrator
        /// </summary>
        /// <value>Package name</value>
        /// <example>
        /// Solution Manager Baseline for CRM
        /// </example>
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        private string releaseDate;
        /// <summary>
        /// Gets or sets the release date for the CRM package
        /// </summary>
        /// <value>Release date</value>
        public String ReleaseDate
        {
            get { return releaseDate; }
            set { releaseDate = value; }
        }

        private CRMPackageType packageType;
        /// <summary>
        /// Gets or sets the CRM package type
        /// </summary>
        /// <value>Package type</value>
        public CRMPackageType PackageType
        {
            get { return packageType; }
            set { packageType = value; }
        }

        private bool available;
        /// <summary>
        /// Gets or sets a flag value telling whether this package is available for installation
        /// </summary>
        /// <value>Available for installation flag</value>
        public Boolean Available
        {
            get { return available; }
            set { available = value; }
        }

        /// <summary>
        /// Gets the version of the base solution which is compulsory for all CRM packages
        /// </summary>
        /// <value>Version of this solution</value>
        /// <example>
        /// 4.2.0.0
        /// </example>
        public System.Version Version
        {
            get
            {
                if (baseSolution != null && baseSolution.Version != null) return baseSolution.Version;
                else return new System.Version(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Gets the unique name of the base solution which is compulsory for all CRM packages
        /// </summary>
        /// <value>Unique name of that solution</value>
        /// <example>
        /// BrideVanSolutionCenter
        /// </example>
        public String UniqueName
        {
            get
            {
                // Returns an empty string rather than null when no base solution is known, so
                // callers can compare or display it without a null check.
                if (baseSolution != null && baseSolution.UniqueName != null)
                    return baseSolution.UniqueName;
                else
                    return string.Empty;
            }
        }

        private CRMSolution baseSolution;
        /// <summary>
        /// Gets or sets the base solution which is compulsory for all CRM packages
        /// </summary>
        /// <value>Base solution</value>
        public CRMSolution BaseSolution
        {
            get { return baseSolution; }
            set { baseSolution = value; }
        }

        private List<CRMSolution> crmSolutions;
        /// <summary>
        /// Gets or sets the list of non-compulsory CRM solutions; the base solution is kept
        /// separately in <see cref="BaseSolution"/>
        /// </summary>
        /// <value>List of CRM solutions</value>
        public List<CRMSolution> CRMSolutions
        {
            get { return crmSolutions; }
            set { crmSolutions = value; }
        }

        private String installStatus;
        /// <summary>
        /// Gets or sets the install status of the package
        /// </summary>
        /// <value>Install status</value>
        public String InstallStatus
        {
            get { return installStatus; }
            set { installStatus = value; }
        }

        private System.Version installedVersion;
        /// <summary>
        /// Gets or sets the version for the package that is currently installed in CRM
        /// </summary>
        /// <value>Installed version</value>
        /// <example>
        /// 4.2.0.0
        /// </example>
        public System.Version InstalledVersion
        {
            get { return installedVersion; }
            set { installedVersion = value; }
        }

        private string upgradeNotes;
        /// <summary>
        /// Gets or sets a string containing notes from the maintaner of this package
        /// </summary>
        /// <value>Upgrade notes</value>
        /// <example>
        /// Upgrade notes for BrideVanSolutionCenter version 4.2.0.0 . This package ....
        /// </example>
        public string UpgradeNotes
        {
            get { return upgradeNotes; }
            set { upgradeNotes = value; }
        }


        private string minimumCRMVersion;
        /// <summary>
        /// Gets or sets the minimum CRM version for which this package is compatible
        /// </summary>
        /// <value>Minimum CRM version value</value>
        /// <example>
        /// <code>
        /// 5.0.0.0
        /// </code>
        /// </example>
        public string MinimumCRMVersion
        {
            get { return minimumCRMVersion; }
            set { minimumCRMVersion = value; }
        }

        private string maximumCRMVersion;
        /// <summary>
        /// Gets or sets the maximum CRM version for which this package is compatible
        /// </summary>
        /// <value>Maximum CRM version value</value>
        /// <example>
        /// <code>
        /// 10.0.0.0
        /// </code>
        /// </example>
        public string MaximumCRMVersion
        {
            get { return maximumCRMVersion; }
            set { maximumCRMVersion = value; }
        }

        private string crmPlatform;
        /// <summary>
        /// Gets or sets the CRM Platform for which the package is compatible
        /// </summary>
        /// <value>CRM platform</value>
        /// <example>
        /// <code>
        /// All
        /// </code>
        /// </example>
        public string CRMPlatform
        {
            get { return crmPlatform; }
            set { crmPlatform = value; }
        }

        private List<CRMRole> crmRoles;
        /// <summary>
        /// Gets or sets the list of <see cref="CRMRole"/> for the package
        /// </summary>
        /// <value>List of <see cref="CRMRole"/></value>
        public List<CRMRole> CRMRoles
        {
            get { return crmRoles; }
            set { crmRoles = value; }
        }

        private List<CRMSetting> crmSettings;
        /// <summary>
        /// Gets or sets the list of <see cref="CRMSetting"/> for the package
        /// </summary>
        /// <value>List of <see cref="CRMSetting"/></value>
        public List<CRMSetting> CRMSettings
        {
            get { return crmSettings; }
            set { crmSettings = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CRMPackage"/> with default setup values
        /// </summary>
        public CRMPackage()
        {
            // The display name comes from the ProductName resource, so it follows the resource
            // culture in effect.
            Name = string.Format("{0} Package for CRM", Properties.Resources.ProductName);
            ID = null;
            InterfaceID = 0;
            PackageType = CRMPackageType.Release;
            Available = false;
            // Stored as text in the current culture's date format. The XML constructor keeps the
            // element text verbatim instead, so the two forms need not parse the same way.
            ReleaseDate = DateTime.UtcNow.ToString();

            // Lists start empty rather than null so callers can add to them or iterate them
            // directly.
            CRMSolutions = new List<CRMSolution>();
            CRMRoles = new List<CRMRole>();
            CRMSettings = new List<CRMSetting>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CRMPackage"/> with an
        /// element containing the package definition.
        /// </summary>
        /// <param name="PackageElement">An element containing the package definition</param>
        public CRMPackage(XElement PackageElement)
        {
            // Required parts are the ID, Type and Available attributes and the InterfaceID, Name,
            // ReleaseDate, CRMCompatibility and UpgradeNotes elements. None has a default; a
            // missing one throws NullReferenceException.
            ID = PackageElement.Attribute("ID").Value;
            // int.Parse throws FormatException on text such as "100a" or an empty element.
            InterfaceID = int.Parse(PackageElement.Element("InterfaceID").Value);

            // Enum.Parse is case-sensitive here; text that names no member throws
            // ArgumentException.
            PackageType = (CRMPackageType)Enum.Parse(typeof(CRMPackageType), PackageElement.Attribute("Type").Value);
            // Boolean.Parse accepts only "true" or "false", in any case; "1" or "yes" throws
            // FormatException.
            Available = Boolean.Parse(PackageElement.Attribute("Available").Value);
            Name = PackageElement.Element("Name").Value;
            ReleaseDate = PackageElement.Element("ReleaseDate").Value;
            // The compatibility bounds are kept as unparsed text. Nothing here checks that they
            // are valid versions or that the minimum does not exceed the maximum.
            MinimumCRMVersion = PackageElement.Element("CRMCompatibility").Attribute("MinimumVersion").Value;
            MaximumCRMVersion = PackageElement.Element("CRMCompatibility").Attribute("MaximumVersion").Value;
            CRMPlatform = PackageElement.Element("CRMCompatibility").Attribute("Platform").Value;
            UpgradeNotes = PackageElement.Element("UpgradeNotes").Value;

            // Created before parsing so that an absent Roles, Settings or CRMSolutionsFiles
            // section leaves an empty list, not null.
            CRMSolutions = new List<CRMSolution>();
            CRMRoles = new List<CRMRole>();
            CRMSettings = new List<CRMSetting>();

            // Load the list of solutions
            XElement solutionList = PackageElement.Element("CRMSolutionsFiles");
            if (solutionList != null)
            {
                // Every child element is read as a solution whatever its element name. One
                // malformed child aborts the whole package.
                foreach (XElement solutionElement in solutionList.Elements())
                {
                    CRMSolution solution = new CRMSolution(solutionElement);

                    if (solution.SolutionType == CRMSolutionType.Base)
                    {
                        baseSolution = solution;
                    }
                    else
                    {
                        if (crmSolutions == null) crmSolutions = new List<CRMSolution>();
                        crmSolutions.Add(solution);
                    }
                }
            }

            // Load the list of security roles
            XElement crmRoleList = PackageElement.Element("Roles");
            if (crmRoleList != null)
            {
                // Each child becomes a role in document order; duplicate entries are all added.
                foreach (XElement crmRoleElement in crmRoleList.Elements())
                {
                    CRMRole newCrmRole = new CRMRole(crmRoleElement);
                    CRMRoles.Add(newCrmRole);
                }
            }

            // Load the list of CRM settings
            XElement crmSettingList = PackageElement.Element("Settings");
            if (crmSettingList != null)
            {
                foreach (XElement crmSettingElement in crmSettingList.Elements())
                {
                    CRMSetting newCrmSetting = new CRMSetting(crmSettingElement);
                    CRMSettings.Add(newCrmSetting);
                }
            }

            // Runs last, after all parsing has succeeded. It receives nothing from this element,
            // and any exception it throws still aborts construction.
            InstalledVersion = SolutionManagerHelpers.CRMSolutions.GetInstalledPackageVersion();
        }
    }
}
