using System;
using System.Collections.Generic;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    /// <summary>
    /// An operator's use of an operator entity: the id is the entity's id, and each action link
    /// points at one of that entity's actions by the action's id.
    /// </summary>
    [Serializable]
    public class OperatorEntityLink
    {
        internal event EventHandler<EventArgs> ContentChanged;

        private Guid _id = Guid.Empty;
        private List<OperatorEntityActionLink> _actions = new List<OperatorEntityActionLink>();

        public Guid id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public List<OperatorEntityActionLink> actions
        {
            get { return this._actions; }
            set { this._actions = value; }
        }

        /// <summary>
        /// The entity id and the action links, pairwise in order.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is OperatorEntityLink)
            {
                OperatorEntityLink link = (OperatorEntityLink)obj;
                if (link.id != this._id || link.actions.Count != this._actions.Count)
                    return false;

                for (int i = 0; i < this._actions.Count; i++)
                {
                    if (!this._actions[i].Equals(link.actions[i]))
                        return false;
                }

                return true;
            }

            return base.Equals(obj);
        }

        /// <summary>
        /// Copies by JSON round-trip. A non-exact copy with support content gets its own copy of
        /// each Custom action it links, added to the shared entity under a new id, so removing one
        /// link's custom actions leaves the other's in place.
        /// </summary>
        internal OperatorEntityLink DeepClone(bool exactCopy, SupportContent supportContent)
        {
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            OperatorEntityLink newObj = (OperatorEntityLink)serializer.Deserialize(serializer.Serialize(this), typeof(OperatorEntityLink));

            OperatorEntity entity = (exactCopy || supportContent == null) ? null : supportContent.zalberioOperatorEntities.GetEntityByID(this._id);
            if (entity != null)
            {
                foreach (OperatorEntityActionLink actionLink in newObj.actions)
                {
                    OperatorEntityAction action = entity.GetAction(actionLink.id);
                    if (action != null && action.groupType == ActionGroupType.Custom)
                    {
                        OperatorEntityAction newAction = action.DeepClone(false);
                        entity.AddOperatorEntityAction(newAction);
                        actionLink.id = newAction.id;
                    }
                }
            }

            return newObj;
        }

        /// <summary>
        /// Brings the links in step with the updated entity: links to actions the entity no
        /// longer has are dropped, and each Base action not yet linked gets a link, included only
        /// when its id is in actionLinkIDsToInclude.
        /// </summary>
        internal void UpdateEntityBaseActionLinks(OperatorEntity updatedEntity, List<Guid> actionLinkIDsToInclude)
        {
            int count = this._actions.Count;
            this._actions.RemoveAll(link => !updatedEntity.ActionExists(link.id));
            bool changed = count != this._actions.Count;

            foreach (OperatorEntityAction action in updatedEntity.actions)
            {
                if (action.groupType == ActionGroupType.Base && !this._actions.Exists(link => link.id == action.id))
                {
                    this._actions.Add(new OperatorEntityActionLink { id = action.id, include = actionLinkIDsToInclude != null && actionLinkIDsToInclude.Contains(action.id) });
                    changed = true;
                }
            }

            if (changed && this.ContentChanged != null)
                this.ContentChanged(this, new EventArgs());
        }
    }

    /// <summary>
    /// A link to one entity action: whether it is shown for this operator, and where.
    /// </summary>
    [Serializable]
    public class OperatorEntityActionLink
    {
        private Guid _id = Guid.Empty;
        private bool _include;
        private ActionLayout _layout = ActionLayout.Static;

        public Guid id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public bool include
        {
            get { return this._include; }
            set { this._include = value; }
        }

        public ActionLayout layout
        {
            get { return this._layout; }
            set { this._layout = value; }
        }

        public override bool Equals(object obj)
        {
            if (obj is OperatorEntityActionLink)
            {
                OperatorEntityActionLink link = (OperatorEntityActionLink)obj;
                return link.id == this._id && link.include == this._include && link.layout == this._layout;
            }

            return base.Equals(obj);
        }

        internal OperatorEntityActionLink DeepClone()
        {
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            return (OperatorEntityActionLink)serializer.Deserialize(serializer.Serialize(this), typeof(OperatorEntityActionLink));
        }
    }
}
