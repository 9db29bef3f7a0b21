using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace BrideVan.SolutionManager.ZalbeRio.Searching.ManageSearchEntities
{
    /// <summary>
    /// The searchable entity definitions, stored as JSON in the "ZalbeRio Search Entities"
    /// setting; entity links find their entity here by id.
    /// </summary>
    [Serializable]
    public class OperatorEntities
    {
        private List<OperatorEntity> _entities = new List<OperatorEntity>();

        public List<OperatorEntity> entities
        {
            get { return this._entities; }
            set { this._entities = value; }
        }

        /// <summary>
        /// Returns the first entity with the id, or null.
        /// </summary>
        internal OperatorEntity GetEntityByID(Guid id)
        {
            foreach (OperatorEntity entity in this._entities)
            {
                if (entity.id == id)
                    return entity;
            }

            return null;
        }

        internal string SerialiseToJson()
        {
            return new JavaScriptSerializer().Serialize(this);
        }
    }
}
