using System;

namespace BrideVan.SolutionManager.Administration
{
    /// <summary>
    /// Helper class to track system users.
    /// </summary>
    internal class SystemUser
    {
        private Guid systemUserID;
        private string fullName;
        private Guid businessUnitID;
        private string businessUnitName;
        private bool isInRole;
        /// <summary>
        /// Kept apart from isInRole so that a pending role change can be compared against the
        /// membership that was queried.
        /// </summary>
        private bool isInRoleOnQuery;

        /// <summary>
        /// Gets or sets the SystemUserID.
        /// </summary>
        internal Guid SystemUserID
        {
            get
            {
                return this.systemUserID;
            }
            set
            {
                this.systemUserID = value;
            }
        }

        /// <summary>
        /// Gets or sets the FullName.
        /// </summary>
        internal string FullName
        {
            get
            {
                return this.fullName;
            }
            set
            {
                this.fullName = value;
            }
        }

        /// <summary>
        /// Gets or sets the BusinessUnitID.
        /// </summary>
        internal Guid BusinessUnitID
        {
            get
            {
                return this.businessUnitID;
            }
            set
            {
                this.businessUnitID = value;
            }
        }

        /// <summary>
        /// Gets or sets the BusinessUnitName.
        /// </summary>
        internal string BusinessUnitName
        {
            get
            {
                return this.businessUnitName;
            }
            set
            {
                this.businessUnitName = value;
            }
        }

        /// <summary>
        /// Gets or sets the IsInRole.
        /// </summary>
        internal bool IsInRole
        {
            get
            {
                return this.isInRole;
            }
            set
            {
                this.isInRole = value;
            }
        }

        /// <summary>
        /// Gets or sets the IsInRoleOnQuery.
        /// </summary>
        internal bool IsInRoleOnQuery
        {
            get
            {
                return this.isInRoleOnQuery;
            }
            set
            {
                this.isInRoleOnQuery = value;
            }
        }

        #region Overriden Methods

        /// <summary>
        /// Checks whether the passed in object is equal to this instance.
        /// </summary>
        /// <param name="obj">Object to compare with this instance.</param>
        /// <returns>True if objects are equal, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // GetHashCode is not overridden, so equal users may still hash differently and can be
            // missed as keys in hash-based collections.
            SystemUser systemUser;

            if (obj is SystemUser)
            {
                systemUser = (SystemUser)obj;
                // Equality looks only at FullName, both role flags and SystemUserID; the business
                // unit fields play no part, so users differing only there compare equal.
                if (systemUser.FullName != this.fullName
                    || systemUser.IsInRole != this.isInRole
                    || systemUser.IsInRoleOnQuery != this.isInRoleOnQuery
                    || systemUser.SystemUserID != this.systemUserID)
                {
                    return false;
                }
                return true;
            }
            // A non-SystemUser argument falls back to reference equality, which is always false
            // here.
            return base.Equals(obj);
        }

        #endregion Overriden Methods

        #region Declared Methods

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        internal SystemUser DeepClone()
        {
            // BusinessUnitID and BusinessUnitName are not copied, so the clone has an empty Guid
            // and a null name for them; it still equals the source because Equals ignores those
            // fields.
            return new SystemUser()
            {
                SystemUserID = this.systemUserID,
                FullName = this.fullName,
                IsInRole = this.isInRole,
                IsInRoleOnQuery = this.isInRoleOnQuery
            };
        }

        #endregion Declared Methods
    }
}
