using System;
using System.Xml.Linq;
using Microsoft.Xrm.Sdk;

namespace BrideVan.SolutionManager.Types
{
    /// <summary>
    /// Contains the security roles for the CRM
    /// </summary>
    public class CRMRole
    {
        private string roleName;
        /// <summary>
        /// Gets or sets the CRM security role name
        /// </summary>
        /// <value>Role name</value>
        /// <example>
        /// CRM Standard User
        /// </example>
        public string RoleName
        {
            get { return roleName; }
            set { roleName = value; }
        }

        private string description;
        /// <summary>
        /// Gets or sets the CRM security role description
        /// </summary>
        /// <value>Role Description</value>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CRMRole"/> 
        /// </summary>
        public CRMRole()
        {
            // Defaults are empty strings, not null, so Equals and ToString work on a new instance.
            RoleName = String.Empty;
            Description = String.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CRMRole"/> with an
        /// element containing the CRM security role definition.
        /// </summary>
        /// <param name="RoleElement">An element containing the security role definition</param>
        public CRMRole(XElement RoleElement)
        {
            // The role name is the element's text, and Description is a required attribute; a
            // missing attribute throws NullReferenceException.
            RoleName = RoleElement.Value;
            Description = RoleElement.Attribute("Description").Value;
        }

        /// <summary>
        /// Retrieves a string value representing the object
        /// </summary>
        /// <returns>Role name</returns>
        public override string ToString()
        {
            return RoleName;
        }
        
        /// <summary>
        /// Determines whether the specified <see cref="object"></see> is equal to this <see cref="CRMRole"></see> 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>true or false</returns>
        public override bool Equals(object obj)
        {
            // Roles are equal only when name and description both match exactly (ordinal,
            // case-sensitive). Any other object, including null, gives false through reference
            // equality.
            if (obj is CRMRole)
            {
                CRMRole crmRole = (CRMRole)obj;
                if (crmRole.Description != this.description ||
                    crmRole.RoleName != this.roleName)
                    return false;
                else
                    return true;
            }
            else
                return base.Equals(obj);
        }

        /// <summary>
        /// Creates a deep copy of the current <see cref="CRMRole"/> object
        /// </summary>
        /// <returns>A deep copy of the current <see cref="CRMRole"/> object</returns>
        internal CRMRole DeepClone()
        {
            // Strings are immutable, so copying the two references yields a fully independent
            // role.
            return new CRMRole() { RoleName = this.roleName, Description = this.description };
        }
    }
}
