/*
 * Keeps the loader's options and the login window's choices in one property dictionary shared
 * through Unity.TNSProperties, read from and written to an XML file under the user's roaming
 * application data folder. LoadConfig replaces that dictionary from the file. Every property
 * getter and setter works on it in memory under a fixed key, with getters falling back to a
 * default. Only SaveConfig, also reached through CommitChanges, writes changes back to disk. The
 * static properties expect LoadConfig to have run already; the constructor runs it when the
 * dictionary is still null.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using BrideVan.Components.Dynamics;
using BrideVan.Components.Serialization;

namespace BrideVan.TNSDataLoader
{
    class AppSettings
    {
        /// <summary>
        /// Replaces the whole shared dictionary, so running it again discards any in-memory changes
        /// that were not yet saved.
        /// </summary>
        internal static void LoadConfig()
        {
            string configXml = string.Empty;
            string configFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Constants.ConfigurationDirectory,
                                                 Constants.ConfigurationFileName);
            // If config file doesn't exists, continue with an empty
            // string for config xml as SetProperty handles this and
            // initialises Entity with default settings.
            if (System.IO.File.Exists(configFile))
            {
                configXml = System.IO.File.ReadAllText(configFile);
            }

            Unity.TNSProperties = new PropertyDictionary(configXml);
        }

        internal static void SaveConfig()
        {
            string configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Constants.ConfigurationDirectory);
            string configFile = Path.Combine(configPath, Constants.ConfigurationFileName);

            // The configuration folder sits two levels below application data, so it may not exist
            // on the first save; the file itself is overwritten in full each time.
            if (!Directory.Exists(configPath)) Directory.CreateDirectory(configPath);

            System.IO.File.WriteAllText(configFile, Unity.TNSProperties.SerializeToXML());
        }

        public static Boolean EnableLogging
        {
            get { return Unity.TNSProperties.GetProperty<Boolean>("EnableLogging", false); }
            set { Unity.TNSProperties.SetProperty("EnableLogging", value); }
        }

        public static Boolean OnlyActiveRecords
        {
            get { return Unity.TNSProperties.GetProperty<Boolean>("OnlyActiveRecords", false); }
            set { Unity.TNSProperties.SetProperty("OnlyActiveRecords", value); }
        }

        public static int RecordPageSize
        {
            get { return Unity.TNSProperties.GetProperty<Int32>("RecordPageSize", 250); }
            set { Unity.TNSProperties.SetProperty("RecordPageSize", value); }
        }

        /// <summary>
        /// The login window's choices, kept in the same file as the loader options, which is
        /// loaded here if nothing has loaded it yet.
        /// </summary>
        internal AppSettings()
        {
            if (Unity.TNSProperties == null) LoadConfig();
        }

        internal Guid ConnectionId
        {
            get { return Unity.TNSProperties.GetProperty<Guid>("ConnectionId", Guid.Empty); }
            set { Unity.TNSProperties.SetProperty("ConnectionId", value); }
        }

        internal CRMUserAuthentication AuthenticationType
        {
            get { return Unity.TNSProperties.GetProperty<CRMUserAuthentication>("AuthenticationType", CRMUserAuthentication.ActiveDirectory); }
            set { Unity.TNSProperties.SetProperty("AuthenticationType", value); }
        }

        internal Boolean CacheCredentials
        {
            get { return Unity.TNSProperties.GetProperty<Boolean>("CacheCredentials", false); }
            set { Unity.TNSProperties.SetProperty("CacheCredentials", value); }
        }

        internal string Username
        {
            get { return Unity.TNSProperties.GetProperty<String>("Username", string.Empty); }
            set { Unity.TNSProperties.SetProperty("Username", value); }
        }

        /// <summary>
        /// Stored encrypted for the current user.
        /// </summary>
        internal string Password
        {
            get
            {
                // An empty stored value returns at once, so a file without a password never
                // reaches decryption. Any other value must be Base64 produced by the setter under
                // the same Windows user, or the conversion or unprotect call throws.
                string stored = Unity.TNSProperties.GetProperty<String>("Password", string.Empty);
                return stored.Length == 0 ? stored : Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser));
            }
            // The value is UTF-8 encoded, protected with DPAPI for the current user and stored as
            // Base64. An empty password therefore stores a non-empty string that reads back as
            // empty, and a null password throws inside GetBytes.
            set { Unity.TNSProperties.SetProperty("Password", Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser))); }
        }

        internal string Domain
        {
            get { return Unity.TNSProperties.GetProperty<String>("Domain", string.Empty); }
            set { Unity.TNSProperties.SetProperty("Domain", value); }
        }

        /// <summary>
        /// Setters only change memory; this call persists them, together with every other key in
        /// the shared dictionary, including the static loader options.
        /// </summary>
        internal void CommitChanges()
        {
            SaveConfig();
        }
    }
}
