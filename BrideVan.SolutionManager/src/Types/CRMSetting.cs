using System;
using System.Xml.Linq;

namespace BrideVan.SolutionManager.Types
{
    /// <summary>
    /// Contains a setting that needs to be added to a package
    /// </summary>
    public class CRMSetting
    {
        private string name;
        /// <summary>
        /// Gets or sets the setting name
        /// </summary>
        /// <value>Setting name</value>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string data;
        /// <summary>
        /// Gets or sets the setting data
        /// </summary>
        /// <value>Setting data</value>
        public string Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CRMSetting"/> 
        /// </summary>
        public CRMSetting()
        {
            // Empty strings rather than null so a new setting can be serialised without null
            // checks.
            Name = String.Empty;
            Data = String.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CRMSetting"/> with an
        /// element containing the <see cref="CRMSetting">CRM setting</see> definition.
        /// </summary>
        /// <param name="SettingElement">An element containing the setting definition</param>
        public CRMSetting(XElement SettingElement)
        {
            // The Name attribute is required; without it this throws NullReferenceException.
            Name = SettingElement.Attribute("Name").Value.ToString();
            // Data is the element's concatenated text, including descendants; an empty element
            // gives an empty string.
            Data = SettingElement.Value.ToString();
        }
    }
}
