/*
 * Holds one named credentials entry and moves its fields to and from the store through Serializer
 * members. The member names used in RestoreObject and SerializeObject must match. Edit hands this
 * same object to the edit dialog, which writes the fields back in place, and only an OK result
 * marks the settings changed and saves them.
 */
using System.Windows.Forms;
using System.Xml;
using BrideVan.Components.Serialization;
using BrideVan.Components.Dynamics.Forms;

namespace BrideVan.Components.Dynamics
{
    /// <summary>
    /// A named set of user credentials kept in the connection store; the password is stored
    /// encrypted.
    /// </summary>
    public class CRMCredentials : IQGateSerializable
    {
        /// <summary>
        /// These fields are internal so the edit form can write them directly. Each starts empty,
        /// and authentication starts as Specific.
        /// </summary>
        internal string cacheItemName = string.Empty;
        internal CRMUserAuthentication authentication = CRMUserAuthentication.Specific;
        internal string domain = string.Empty;
        internal string username = string.Empty;
        internal string password = string.Empty;

        /// <summary>
        /// The name the credentials are listed under
        /// </summary>
        public string ItemName
        {
            get { return this.cacheItemName; }
        }

        /// <summary>
        /// Opens the credentials editor; an OK result saves the store.
        /// </summary>
        /// <param name="owner">Window Owner</param>
        public DialogResult Edit(IWin32Window owner)
        {
            using (var editForm = new CachedCredentialsEditForm(this))
            {
                DialogResult result = editForm.ShowDialog(owner);

                if (result == DialogResult.OK)
                {
                    Unity.ApplicationSettings.Settingschanged = true;
                    Unity.ApplicationSettings.Save("Manual configuration change");
                }
                return result;
            }
        }

        public void RestoreObject(ref Serializer Serializer, ref XmlDocument xmlObjectDefinition)
        {
            // Each missing member falls back to the default given here, an empty string or
            // Specific, so an entry stored without some member still loads.
            this.cacheItemName = Serializer.GetMember<string>("ItemName", "");
            this.authentication = Serializer.GetMember<CRMUserAuthentication>("Authentication", CRMUserAuthentication.Specific);
            this.domain = Serializer.GetMember<string>("Domain", "");
            this.username = Serializer.GetMember<string>("Username", "");
            this.password = Serializer.GetMember<string>("Password", "");
        }

        public void SerializeObject(ref Serializer Serializer)
        {
            // Renaming a member here without renaming it in RestoreObject would leave the stored
            // value unread. Username is written Encoded and Password Encrypted, while the other
            // three members carry no protection.
            Serializer.PutMember("ItemName", this.cacheItemName, MemberType.Normal, MemberValueProtection.None);
            Serializer.PutMember("Authentication", this.authentication, MemberType.Normal, MemberValueProtection.None);
            Serializer.PutMember("Domain", this.domain, MemberType.Normal, MemberValueProtection.None);
            Serializer.PutMember("Username", this.username, MemberType.Normal, MemberValueProtection.Encoded);
            Serializer.PutMember("Password", this.password, MemberType.Normal, MemberValueProtection.Encrypted);
        }
    }
}
