using System;
using Microsoft.Xrm.Sdk;

namespace BrideVan.SolutionManager.Support
{
    /// <summary>
    /// A CRM form record as an item of a form picker: it shows the form's name and keeps the
    /// record.
    /// </summary>
    internal class CRMFormInfo
    {
        private readonly Entity entity;

        internal CRMFormInfo(Entity entity)
        {
            this.entity = entity;
        }

        internal Entity Entity
        {
            get { return this.entity; }
        }

        internal Guid Id
        {
            get { return this.entity.Id; }
        }

        public override string ToString()
        {
            return this.entity.Attributes["name"].ToString();
        }
    }
}
