using System;
using System.IO;
using Microsoft.Xrm.Sdk.Query;
using System.Xml.Linq;

namespace BrideVan.SolutionManager.Types
{
    /// <summary>
    /// Contains a CRM Solution
    /// </summary>
    public class CRMSolution
    {
        private System.Version version;
        /// <summary>
        /// Gets or sets the version of the solution
        /// </summary>
        /// <value>Version of the solution</value>
        public System.Version Version
        {
            get { return version; }
            set { version = value; }
        }

        private string uniqueName;
        /// <summary>
        /// Gets or sets the Microsoft Dynamics CRM solution unique name
        /// </summary>
        /// <value>Unique name of the solution</value>
        public string UniqueName
        {
            get { return uniqueName; }
            set { uniqueName = value; }
        }

        private string name;
        /// <summary>
        /// Gets or sets the Microsoft Dynamics CRM solution name
        /// </summary>
        /// <value>Name of the solution</value>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string file;
        /// <summary>
        /// Gets or sets the CRM solution file name
        /// </summary>
        /// <value>File name</value>
        public string File
        {
            get { return file; }
            set { file = value; }
        }

        private CRMSolutionType solutionType;
        /// <summary>
        /// Gets or sets the <see cref="CRMSolutionType"/>
        /// </summary>
        /// <value><see cref="CRMSolutionType"/></value>
        public CRMSolutionType SolutionType
        {
            get { return solutionType; }
            set { solutionType = value; }
        }

        private CRMSolutionInstall install;
        /// <summary>
        /// Gets or sets the <see cref="CRMSolutionInstall"/>
        /// </summary>
        /// <value><see cref="CRMSolutionInstall"/></value>
        public CRMSolutionInstall Install
        {
            get { return install; }
            set { install = value; }
        }

        private string description;
        /// <summary>
        /// Gets or sets a description of the solution
        /// </summary>
        /// <value>Description of the solution</value>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        private string comment;
        /// <summary>
        /// Gets or sets a comment for the solution
        /// </summary>
        /// <value>Comment of the solution</value>
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CRMSolution"/> with CRM solution unique name
        /// </summary>
        /// <param name="UniqueName">unique name</param>
        public CRMSolution(string UniqueName)
        {
            this.UniqueName = UniqueName;
            this.Version = new System.Version("0.0.0");
            this.Name = "CRM Solution";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CRMSolution"/> with an
        /// element containing the solution definition.
        /// </summary>
        /// <param name="SolutionElement">An element containing the solution definition</param>
        public CRMSolution(XElement SolutionElement)
        {
            // Every attribute read here is required, even Description and Comment; an empty value
            // is accepted, but a missing attribute throws NullReferenceException.
            UniqueName = SolutionElement.Attribute("UniqueName").Value;
            Name = SolutionElement.Attribute("Name").Value;
            // Enum.Parse is case-sensitive; an unknown name throws ArgumentException.
            Install = (CRMSolutionInstall)Enum.Parse(typeof(CRMSolutionInstall), SolutionElement.Attribute("Install").Value);
            Version = new System.Version(SolutionElement.Attribute("Version").Value);
            // CRMPackage uses this value to decide whether the solution becomes its single base
            // solution or joins the optional list.
            SolutionType = (CRMSolutionType)Enum.Parse(typeof(CRMSolutionType), SolutionElement.Attribute("Type").Value);
            Description = SolutionElement.Attribute("Description").Value;
            Comment = SolutionElement.Attribute("Comment").Value;
            // The file name is the element's text content, not an attribute.
            File = SolutionElement.Value;
        }
    }
}
