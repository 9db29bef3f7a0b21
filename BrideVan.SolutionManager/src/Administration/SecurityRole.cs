using System;

namespace BrideVan.SolutionManager.Administration
{
    /// <summary>
    /// Helper class to track a CRM security role; roles of one name can exist in several business
    /// units.
    /// </summary>
    internal class SecurityRole
    {
        private Guid roleID;
        private string fullName;
        private Guid businessUnitID;
        private string businessUnitName;

        internal Guid RoleID
        {
            get { return this.roleID; }
            set { this.roleID = value; }
        }

        internal string FullName
        {
            get { return this.fullName; }
            set { this.fullName = value; }
        }

        internal Guid BusinessUnitID
        {
            get { return this.businessUnitID; }
            set { this.businessUnitID = value; }
        }

        internal string BusinessUnitName
        {
            get { return this.businessUnitName; }
            set { this.businessUnitName = value; }
        }
    }
}
