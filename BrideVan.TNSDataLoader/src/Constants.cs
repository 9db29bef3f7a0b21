/*
 * Gathers the fixed values the loader shares: CRM entity and attribute logical names, user-facing
 * status and error texts, image keys, property-bag keys, logging limits, the settings location and
 * the default phone field setups per entity. Most members are compile-time constants. The date
 * floor, the two character and prefix lists and the three default configurations are static
 * fields, built once when the class is first used. Several texts are composite format strings, and
 * their placeholder counts must match the arguments callers pass. The static lists and
 * configurations are single shared mutable instances, so changing one affects every reader.
 */
using System;
using System.Collections.Generic;

namespace BrideVan.TNSDataLoader
{
    internal static class Constants
    {
        internal const Int32 InterfaceID = 1704;                    // Product Interface ID for verification.
        internal const string MinPluginVersion = "1.0.2.0";

        internal const String APPLICATION_NAME = "intelli-TNS - Data Load Utility";
        internal const String CRM_SYSTEM_ID = "Dynamics CRM";

        // CRM entity type display names.
        internal const String CRM_ACCOUNT_ENTITY_TYPE = "CRM Account";
        internal const String CRM_CONTACT_ENTITY_TYPE = "CRM Contact";
        internal const String CRM_LEAD_ENTITY_TYPE = "CRM Lead";

        // Delete Job Names
        internal const String CRM_ACCOUNTS = "CRM Accounts";
        internal const String CRM_CONNECTION = "CRM Connection";
        internal const String CRM_CONTACTS = "CRM Contacts";
        internal const String CRM_LEADS = "CRM Leads";

        /// <summary>
        /// Singular and plural labels that fit the single placeholder in texts such as CRM and
        /// PROCESSING_CRM; for example, PROCESSING_CRM with LEADS gives "Processing CRM Leads...".
        /// </summary>
        internal const String ACCOUNT = "Account";
        internal const String ACCOUNTS = "Accounts";
        internal const String CONTACT = "Contact";
        internal const String CONTACTS = "Contacts";
        internal const String LEAD = "Lead";
        internal const String LEADS = "Leads";

        // Entity Type Names
        internal const String EntityTypeName_Account = "account";
        internal const String EntityTypeName_Contact = "contact";
        internal const String EntityTypeName_Lead = "lead";

        /// <summary>
        /// These hold the same values as MODIFIED_ON and STATE_CODE below, so either name yields
        /// the identical attribute string.
        /// </summary>
        internal const String EntityField_modifiedon = "modifiedon";
        internal const String EntityField_statecode = "statecode";
        /// <summary>
        /// Takes two arguments; String.Format throws FormatException if a caller passes fewer.
        /// </summary>
        internal const String DELETE_INTELLI_TNS_RECORDS = "Delete intelli-TNS Records ({0} : {1})";

        // intelli-TNS Plug In constants.
        internal const String CTI_ENTITY_PREFIX = "qgcti_";

        /// <summary>
        /// Entity logical names for the plug-in's own records, kept apart from the built-in
        /// account, contact and lead names; CTI_ENTITY_PREFIX is not part of these values.
        /// </summary>
        internal const String EntityTypeName_intelliTNS = "intellitns";
        internal const String EntityTypeName_intelliTNSExtension = "intellitnsextensionbase";

        /// <summary>
        /// Attribute logical names kept next to the plug-in entity names, all in lower case like
        /// the other CRM logical names here.
        /// </summary>
        internal const String intelliTNS_cli = "cli";
        internal const String intelliTNS_entityid = "entityid";
        internal const String intelliTNS_entitytype = "entitytype";
        internal const String intelliTNS_numbertype = "numbertype";
        internal const String intelliTNS_restricted = "restricted";

        // Crm attributes.
        internal const String ACCOUNT_ID = "accountid";
        /// <summary>
        /// Logical names as the CRM SDK uses them, all in lower case and sorted alphabetically by
        /// constant name.
        /// </summary>
        internal const String ASYNC_AUTO_DELETE = "asyncautodelete";
        internal const String ASYNC_OPERATION_ID = "asyncoperationid";
        internal const String BULK_DELETE_OPERATION = "bulkdeleteoperation";
        internal const String CONFIGURATION = "configuration";
        internal const String CONTACT_ID = "contactid";
        internal const String CUSTOMER_ID = "customerid";
        internal const String FAX = "fax";
        internal const String FILTERINGATTRIBUTES = "filteringattributes";
        internal const String FIRST_NAME = "firstname";
        internal const String FULL_NAME = "fullname";
        internal const String LEAD_ID = "leadid";
        internal const String LAST_NAME = "lastname";
        internal const String MOBILE_PHONE = "mobilephone";
        internal const String MODE = "mode";
        internal const String MODIFIED_ON = "modifiedon";
        internal const String ENTITY_NAME = "name";
        internal const String PARENT_CUSTOMER_ID = "parentcustomerid";
        internal const String PLUG_IN_TYPE = "plugintype";
        internal const String PLUG_IN_TYPE_ID = "plugintypeid";
        internal const String PLUG_IN_TYPE_VERSION = "version";
        internal const String PRIMARY_OBJECT_TYPE_CODE = "primaryobjecttypecode";
        internal const String RANK = "rank";
        internal const String SDK_MESSAGE = "sdkmessage";
        internal const String SDK_MESSAGE_FILTER = "sdkmessagefilter";
        internal const String SDK_MESSAGE_FILTER_ID = "sdkmessagefilterid";
        internal const String SDK_MESSAGE_ID = "sdkmessageid";
        internal const String SDK_MESSAGE_PROCESSING_STEP = "sdkmessageprocessingstep";
        internal const String SDK_MESSAGE_PROCESSING_STEP_ID = "sdkmessageprocessingstepid";
        internal const String STAGE = "stage";
        internal const String STATE_CODE = "statecode";
        internal const String STATUS_CODE = "statuscode";
        internal const String SUCCESS_COUNT = "successcount";
        internal const String SUPPORTED_DEPLOYMENT = "supporteddeployment";
        internal const String TELEPHONE_1 = "telephone1";
        internal const String TELEPHONE_2 = "telephone2";
        internal const String TELEPHONE_3 = "telephone3";

        // Date Format
        internal const String DateFormat = "yyyy/MM/dd HH:mm:ss";

        // Standard logging constants.
        internal const String LOGFILE_NAME = "BrideVan Data Load.log";
        /// <summary>
        /// The limit is counted in bytes, so these are decimal megabytes: 100,000,000 bytes is
        /// about 95.4 MiB.
        /// </summary>
        internal const Int64 MAX_LOGFILE_SIZE = 100000000; // 100MB size.
        internal const Int32 MAX_LOGFILE_BACKUPS = 2;

        /// <summary>
        /// Status and message texts. Entries containing {0} or {1} are format strings that need one
        /// or two arguments; for example, CRM_TELEPHONE_NUMBERS_CAPTURED with LEADS and 42 gives
        /// "CRM Leads Telephone Numbers Captured: 42".
        /// </summary>
        internal const String CANCEL_REQUEST = "Cancel Request";
        internal const String CHECK_TNS_SUPPORT = "CheckTnsSupport";
        internal const String CONNECTION_FAILURE = "Dynamics CRM Server Connection failure: Connection no longer exists";
        internal const String CONNECTION_TO_SERVER_VERIFIED = "Connection to Dynamics CRM Server verified.";
        internal const String CRM = "CRM {0}";
        internal const String CRM_ACCOUNTS_TO_BE_PROCESSED = "CRM Accounts to be Processed: {0}";
        internal const String CRM_CONNECTION_REQUIRED_TNS_DATA_LOADER = "CRM connection required to access TNS Data Loader Utility";
        internal const String CRM_CONTACTS_TO_BE_PROCESSED = "CRM Contacts to be Processed: {0}";
        internal const String CRM_LEADS_TO_BE_PROCESSED = "CRM Leads to be Processed: {0}";
        internal const String CRM_TELEPHONE_NUMBERS_CAPTURED = "CRM {0} Telephone Numbers Captured: {1}";
        internal const String DATA_LOAD_STOPPED_DUE_TO_FAILURE = "Data load stopped due to failure.";
        internal const String DATA_LOAD_PROCESS_STOPPED_DUE_TO_FAILURE = "Data load process stopped due to failure.";
        internal const String DATA_LOAD_PROCESS_CANCELLED = "Data load process was cancelled.";
        internal const String DELETE_ALL_INTELLI_TNS_RECORDS = "Delete All intelli-TNS Records";
        internal const String DETERMINING_NUMBER_OF_CRM_ACCOUNTS_TO_PROCESS = "Determining number of CRM Accounts to process...";
        internal const String DETERMINING_NUMBER_OF_CRM_CONTACTS_TO_PROCESS = "Determining number of CRM Contacts to process...";
        internal const String DETERMINING_NUMBER_OF_CRM_LEADS_TO_PROCESS = "Determining number of CRM Leads to process...";
        internal const String ERROR_CHECKING_FOR_TNS_SUPPORT_FAILED = "ERROR! - Checking for TNS Support failed: {0}";
        internal const String ERROR_LOADING_OF_CRM_FAILED = "ERROR! - Loading of CRM {0} failed: {1}";
        /// <summary>
        /// Has only one placeholder, unlike ERROR_LOADING_OF_CRM_FAILED, which also takes the error
        /// text.
        /// </summary>
        internal const String ERROR_PAGING_OF_CRM_FAILED = "ERROR! - Paging of CRM {0} failed";
        internal const String ERROR_RETRIEVING_OPTION_SET_VALUE_LABEL = "Error retrieving OptionSetValueLabel: {0}";
        internal const String ERROR_TNS_UPDATE_FAILURE = "ERROR! - TNS Number Update failure: {0}";
        internal const String LOAD_FAILURE = "Load Failure";
        internal const String LOADING_DATA = "Loading Data...";
        internal const String PROCESSING_CRM = "Processing CRM {0}...";
        internal const String TNS_SUPPORT_NOT_FOUND = "intelli-TNS Support was not found in Dynamics, please install before trying again.";
        internal const String TNS_SUPPORT_VERIFIED = "intelli-TNS Support verified.";
        internal const String TNS_UPDATE = "intelli-TNS Update";
        internal const String VERIFYING_CONNECTION_TO_SERVER = "Verifying connection to Dynamics CRM Server...";

        internal const String ICON_BLUE_C = "BlueC";
        internal const String ICON_BLUE_S = "BlueS";
        internal const String ICON_BLUE_T = "BlueT";
        internal const String ICON_GREEN_C = "GreenC";
        internal const String ICON_GREEN_S = "GreenS";
        internal const String ICON_RED_T = "RedT";

        internal const String STATUS_UNAVAILABLE = "Unavailable";

        // Property bag items
        internal const String DIALLING = "Dialling";
        /// <summary>
        /// Each of these except InterfaceID matches an element name in the default configuration
        /// XML below (TNSEnabled, Name, State, LastSyncDate, Fields, Recognition, Dialling).
        /// </summary>
        internal const String FIELDS = "Fields";
        internal const String INTERFACE_ID = "InterfaceID";
        internal const String LAST_SYNC_DATE = "LastSyncDate";
        internal const String NAME = "Name";
        internal const String RECOGNITION = "Recognition";
        internal const String STATE = "State";
        internal const String TNS_ENABLED = "TNSEnabled";

        // Configuration directory information.
        internal const String ConfigurationDirectory = @"BrideVan Software\TNS Data Loader";
        /// <summary>
        /// AppSettings combines these with the roaming application data folder. The directory value
        /// contains a backslash, which makes it two nested folders.
        /// </summary>
        internal const String ConfigurationFileName = "TNS Data Loader.config.xml";

        // intelliTNS plugin name
        internal const String CRMTNSPluginName = "BrideVan.intelliCTi.ManageTnsEntries";

        // CRM Min Date Value
        internal static readonly DateTime CrmDateTimeMinValue = new DateTime(1900, 1, 1);

        // Country Code Strip
        internal static List<string> CountryCodeStripList = new List<string> { "+61 ", "+64 " };
        /// <summary>
        /// Eighteen characters: the ten digits plus slash, both parentheses, space, hash, plus,
        /// hyphen and asterisk. Because this is a List&lt;char&gt;, a membership check scans it in
        /// order.
        /// </summary>
        internal static List<char> SafePhoneCharacters = new List<char> { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '/', '(', ')', ' ', '#', '+', '-', '*' };

        // Default configurations for default entities.
        internal static EntityConfiguration DefaultAccountConfiguration = new EntityConfiguration("<?xml version=\"1.0\" encoding=\"utf-16\"?><EntityConfiguration xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><TNSEnabled>true</TNSEnabled><Name>account</Name><State>Enabled</State><LastSyncDate>1900-01-01T00:00:00</LastSyncDate><Fields><EntityField><Name>telephone1</Name><Recognition>True</Recognition><Dialling>True</Dialling></EntityField><EntityField><Name>telephone2</Name><Recognition>True</Recognition><Dialling>True</Dialling></EntityField><EntityField><Name>telephone3</Name><Recognition>True</Recognition><Dialling>True</Dialling></EntityField><EntityField><Name>fax</Name><Recognition>True</Recognition><Dialling>False</Dialling></EntityField></Fields></EntityConfiguration>");
        /// <summary>
        /// Built from XML at type initialisation, like the account default. It is enabled, its
        /// LastSyncDate equals CrmDateTimeMinValue (the value TNSEntity_Add assigns to force a full
        /// reload), and its fields are telephone1, telephone2, fax and mobilephone, where only fax
        /// has Dialling false. The account default has telephone3 in place of mobilephone.
        /// </summary>
        internal static EntityConfiguration DefaultContactConfiguration = new EntityConfiguration("<?xml version=\"1.0\" encoding=\"utf-16\"?><EntityConfiguration xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><TNSEnabled>true</TNSEnabled><Name>contact</Name><State>Enabled</State><LastSyncDate>1900-01-01T00:00:00</LastSyncDate><Fields><EntityField><Name>telephone1</Name><Recognition>True</Recognition><Dialling>True</Dialling></EntityField><EntityField><Name>telephone2</Name><Recognition>True</Recognition><Dialling>True</Dialling></EntityField><EntityField><Name>fax</Name><Recognition>True</Recognition><Dialling>False</Dialling></EntityField><EntityField><Name>mobilephone</Name><Recognition>True</Recognition><Dialling>True</Dialling></EntityField></Fields></EntityConfiguration>");
        /// <summary>
        /// Has the same fields and flags as the contact default and differs only in Name.
        /// </summary>
        internal static EntityConfiguration DefaultLeadConfiguration = new EntityConfiguration("<?xml version=\"1.0\" encoding=\"utf-16\"?><EntityConfiguration xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><TNSEnabled>true</TNSEnabled><Name>lead</Name><State>Enabled</State><LastSyncDate>1900-01-01T00:00:00</LastSyncDate><Fields><EntityField><Name>telephone1</Name><Recognition>True</Recognition><Dialling>True</Dialling></EntityField><EntityField><Name>telephone2</Name><Recognition>True</Recognition><Dialling>True</Dialling></EntityField><EntityField><Name>fax</Name><Recognition>True</Recognition><Dialling>False</Dialling></EntityField><EntityField><Name>mobilephone</Name><Recognition>True</Recognition><Dialling>True</Dialling></EntityField></Fields></EntityConfiguration>");
    }
}
