using System;
using System.Web.Script.Serialization;
using BrideVan.SolutionManager.ZalbeRio.Searching.ManageSearchEntities;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    /// <summary>
    /// The content shared by all search profiles: the operator entities that entity links point
    /// at. It is stored as JSON in the "ZalbeRio Support Content" setting.
    /// </summary>
    [Serializable]
    public class SupportContent
    {
        /// <summary>
        /// Read from the project resources, with no setter, as in SearchProfiles, so the JSON
        /// version check can compare a stored document with this build.
        /// </summary>
        private string _schemaID = BrideVan.SolutionManager.Properties.Resources.SchemaID;
        private OperatorEntities _zalberioOperatorEntities = new OperatorEntities();

        public string schemaID { get { return this._schemaID; } }

        public OperatorEntities zalberioOperatorEntities
        {
            get { return this._zalberioOperatorEntities; }
            set { this._zalberioOperatorEntities = value; }
        }

        internal string SerialiseToJson()
        {
            return new JavaScriptSerializer().Serialize(this);
        }
    }
}
