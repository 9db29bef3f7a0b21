/*
 * Holds process-wide static state shared across the loader: the loaded property set, a backed-up
 * file stream, a last entity sync reference time, the active CRM connection, per-entity data keyed
 * by string, and flags and a page size taken from settings. Nothing here assigns these values, so
 * they keep their defaults until other code sets them.
 */
using BrideVan.Components.Dynamics;
using BrideVan.Components.Serialization;
using BrideVan.TNSDataLoader.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BrideVan.TNSDataLoader
{
    internal static class Unity
    {
        #region Properties
        internal static PropertyDictionary TNSProperties;
        internal static FileStreamWithBackup fs;
        internal static DateTime LastEntitySyncRef;

        private static CRMServiceHost activeConnection = null;
        public static CRMServiceHost ActiveConnection
        {
            get { return activeConnection; }
            set { activeConnection = value; }
        }

        public static Dictionary<string, EntityData> CRMEntityData { get; set; }
        #endregion Properties

        #region Settings Fields
        internal static bool LoggingEnabled;
        internal static bool OnlyActiveRecords;
        internal static int RecordPageSize;
        internal static bool TNSEnabled;
        #endregion Settings Fields

        #region Local Methods
        internal static void Log(string message)
        {
            // Every call writes one line to the Trace listeners, prefixed with the current local
            // time.
            Trace.WriteLine(String.Format("{0}: {1}", DateTime.Now, message));
        }
        #endregion Local Methods
    }
}
