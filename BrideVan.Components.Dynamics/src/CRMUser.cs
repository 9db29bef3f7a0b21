using System;
using SecureString = System.Security.SecureString;
using BrideVan.Components.Serialization;
using System.Windows.Forms;

namespace BrideVan.Components.Dynamics
{
    /// <summary>
    /// Dynamics CRM User
    /// </summary>
    public class CRMUser
    {
        /// <summary>
        /// Type of Authentication to use
        /// </summary>
        public CRMUserAuthentication Authentication { get; internal set; }

        /// <summary>
        /// User Domain
        /// </summary>
        public string Domain { get; internal set; }

        /// <summary>
        /// The Username for this User
        /// </summary>
        public string Username { get; internal set; }

        internal string password;

        /// <summary>
        /// Keeps the password as a plain string field; every other constructor chains to this one.
        /// </summary>
        internal CRMUser(CRMUserAuthentication authentication, string username, string password, string domain)
        {
            Authentication = authentication;
            Username = username;
            this.password = password;
            Domain = domain;
        }

        internal CRMUser(CRMUserAuthentication authentication, string username, string password)
            : this(authentication, username, password, string.Empty)
        {
        }

        internal CRMUser(CRMUserAuthentication authentication)
            : this(authentication, string.Empty, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Takes the authentication, user name, password and domain of the credentials.
        /// </summary>
        internal CRMUser(CRMCredentials credentials) : this(credentials.authentication, credentials.username, credentials.password, credentials.domain)
        {
        }

        /// <summary>
        /// Uses the authentication and values of a default CRMCredentials, which is what the login
        /// dialog gets when no user is passed in.
        /// </summary>
        internal CRMUser() : this(new CRMCredentials())
        {
        }
    }
}
