/*
 * Models one searchable entity type in a search profile: its display settings and an ordered list
 * of actions, with change tracking. The content setters and each hooked child action feed one
 * ContentChanged event. A listener on the entity therefore hears edits to the entity and to
 * actions added through AddOperatorEntityAction, InsertOperatorEntityAction, AddDefaultActions or
 * SubscribeEvents. The action list can be searched by id or label, reordered, replaced in place
 * and pruned by id. Equals compares content rather than identity. DeepClone copies through a JSON
 * round trip, either exactly or as a fresh entity that keeps only Base-group actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    [Serializable]
    public class OperatorEntity
    {
        private IconPathType _iconPathType;

        /// <summary>
        /// Raised with the entity as sender, both for its own property edits and, through
        /// action_ContentChanged, for edits to hooked actions.
        /// </summary>
        internal event EventHandler<EventArgs> ContentChanged;

        // main properties
        private Guid _id = Guid.NewGuid();
        private string _friendlyName = string.Empty;
        private string _description = string.Empty;
        private string _systemID = string.Empty;
        private string _zalberioEntityType = string.Empty;
        private string _hostEntityType = string.Empty;
        private List<OperatorEntityAction> _actions = new List<OperatorEntityAction>();
        private string _displayName = string.Empty;
        private string _color = "#005EB8";
        private Guid _colorID = Guid.Empty;
        private string _icon = string.Empty;
        private bool _showMatchScore = true;
        private bool _vanillaDefinition = true;

        // constructors
        public OperatorEntity() { }

        /// <summary>
        /// When includeDefaults is true, the entity starts with Go To, Review and Select actions
        /// already hooked for change events; otherwise the list starts empty.
        /// </summary>
        public OperatorEntity(bool includeDefaults, SearchProfileType parentProfileType)
        {
            if (includeDefaults)
                AddDefaultActions();

            switch (parentProfileType)
            {
                case SearchProfileType.Unknown:
                    break;
                case SearchProfileType.GeneralSearch:
                    break;
                case SearchProfileType.InlineSearch:
                    break;
            }
        }

        #region Properties

        /// <summary>
        /// Setting id raises no ContentChanged, and Equals ignores it, so two entities with
        /// different ids can still compare equal.
        /// </summary>
        public Guid id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Like id, changes here raise nothing and are left out of Equals.
        /// </summary>
        public bool vanillaDefinition { get { return this._vanillaDefinition; } set { this._vanillaDefinition = value; } }

        public string friendlyName
        {
            get { return this._friendlyName; }
            // This setter and the ones after it raise ContentChanged only when the value actually
            // differs, so assigning the same value again is silent.
            set { if (this._friendlyName != value) { this._friendlyName = value; RaiseContentChanged(); } }
        }

        public string description
        {
            get { return this._description; }
            set { if (this._description != value) { this._description = value; RaiseContentChanged(); } }
        }

        public string systemID
        {
            get { return this._systemID; }
            set { if (this._systemID != value) { this._systemID = value; RaiseContentChanged(); } }
        }

        public string hostEntityType
        {
            get { return this._hostEntityType; }
            set { if (this._hostEntityType != value) { this._hostEntityType = value; RaiseContentChanged(); } }
        }

        public string zalberioEntityType
        {
            get { return this._zalberioEntityType; }
            set { if (this._zalberioEntityType != value) { this._zalberioEntityType = value; RaiseContentChanged(); } }
        }

        public string displayName
        {
            get { return this._displayName; }
            set { if (this._displayName != value) { this._displayName = value; RaiseContentChanged(); } }
        }

        public string icon
        {
            get { return this._icon; }
            set { if (this._icon != value) { this._icon = value; RaiseContentChanged(); } }
        }

        public IconPathType iconPathType
        {
            get { return this._iconPathType; }
            set { if (this._iconPathType != value) { this._iconPathType = value; RaiseContentChanged(); } }
        }

        public string color
        {
            get { return this._color; }
            set { if (this._color != value) { this._color = value; RaiseContentChanged(); } }
        }

        public Guid colorID
        {
            get { return this._colorID; }
            set { if (this._colorID != value) { this._colorID = value; RaiseContentChanged(); } }
        }

        public bool showMatchScore
        {
            get { return this._showMatchScore; }
            set { if (this._showMatchScore != value) { this._showMatchScore = value; RaiseContentChanged(); } }
        }

        public List<OperatorEntityAction> actions
        {
            get { return this._actions; }
            // Replacing the list neither hooks its actions nor raises ContentChanged; edits to the
            // new actions go unheard until SubscribeEvents hooks them.
            set { this._actions = value; }
        }

        #endregion

        /// <summary>
        /// Two entities match when every content property agrees and their action lists hold equal
        /// actions in the same order, so the same actions in a different order compare unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is OperatorEntity)
            {
                OperatorEntity oe = (OperatorEntity)obj;
                if (oe.zalberioEntityType == this._zalberioEntityType
                    && oe.hostEntityType == this._hostEntityType
                    && oe.displayName == this._displayName
                    && oe.color == this._color
                    && oe.colorID == this._colorID
                    && oe.icon == this._icon
                    && oe.iconPathType == this._iconPathType
                    && oe.showMatchScore == this._showMatchScore
                    && oe.friendlyName == this._friendlyName
                    && oe.description == this._description
                    && oe.systemID == this._systemID
                    && oe.actions.Count == this._actions.Count)
                {
                    for (int i = 0; i < this._actions.Count; i++)
                    {
                        if (!this._actions[i].Equals(oe.actions[i]))
                            return false;
                    }

                    return true;
                }
                else
                    return false;
            }

            // Any other object, including null, falls back to reference equality, which yields
            // false here.
            return base.Equals(obj);
        }

        internal void AddOperatorEntityAction(OperatorEntityAction action)
        {
            // Appends without raising ContentChanged itself; only later edits to the action bubble
            // up.
            this._actions.Add(action);
            action.ContentChanged += new EventHandler<EventArgs>(action_ContentChanged);
        }

        /// <summary>
        /// Returns the first action with the given id, or null when none has it.
        /// </summary>
        internal OperatorEntityAction GetAction(Guid id)
        {
            foreach (OperatorEntityAction oea in this._actions)
            {
                if (oea.id == id)
                    return oea;
            }

            return null;
        }

        /// <summary>
        /// The label match is exact and case-sensitive; the first action carrying it is returned,
        /// else null.
        /// </summary>
        internal OperatorEntityAction GetAction(string label)
        {
            foreach (OperatorEntityAction oea in this._actions)
            {
                if (oea.label == label)
                    return oea;
            }

            return null;
        }

        /// <summary>
        /// Moves an action one place up or down and returns its new index. For [A, B, C], moving B
        /// Down removes it to give [A, C], reinserts it at 2 for [A, C, B], and returns 2. For an
        /// action already at that edge, or one not in the list, it returns the current index (0,
        /// the last index or -1) and changes nothing.
        /// </summary>
        internal int ChangeActionListPosition(OperatorEntityAction operatorEntityAction, Direction direction)
        {
            // IndexOf relies on the overridden Equals, so it finds the first action whose content
            // matches, even a different instance with another id.
            int thisActionIndex = this._actions.IndexOf(operatorEntityAction);
            int updatedIndex = -1;

            // make sure up direction is not being called on item that is at the top
            // make sure down direction is not being called on item that is the last item
            if ((direction == Direction.Up && thisActionIndex == 0) || (direction == Direction.Down && thisActionIndex == this._actions.Count - 1) || thisActionIndex == -1)
                return thisActionIndex;

            OperatorEntityAction oea = this._actions[thisActionIndex];
            // Removing first shrinks the list by one, so thisActionIndex + 1 is still a valid
            // Insert position when moving the last-but-one item to the end.
            this._actions.RemoveAt(thisActionIndex);

            if (direction == Direction.Up)
            {
                updatedIndex = thisActionIndex - 1;
                this._actions.Insert(updatedIndex, oea);
                // Only an actual move raises ContentChanged.
                RaiseContentChanged();
            }
            else if (direction == Direction.Down)
            {
                updatedIndex = thisActionIndex + 1;
                this._actions.Insert(updatedIndex, oea);
                RaiseContentChanged();
            }

            return updatedIndex;
        }

        internal void RemoveOperatorEntityAction(OperatorEntityAction operatorEntityAction)
        {
            // Contains uses the content Equals, but the removal below goes by id, so every action
            // sharing that id is dropped.
            if (!this._actions.Contains(operatorEntityAction))
                return;

            RemoveSpecifiedAction(operatorEntityAction);
           

            // A delegate built from the same method and target compares equal, so this new handler
            // object still detaches the one added earlier to this instance.
            operatorEntityAction.ContentChanged -= new EventHandler<EventArgs>(action_ContentChanged);
            // Unlike adding, removal raises ContentChanged on the entity.
            RaiseContentChanged();
        }

        private void RemoveSpecifiedAction(OperatorEntityAction action)
        {
            // Walking backwards keeps RemoveAt from shifting entries not yet visited, so adjacent
            // duplicates are all caught.
            for(int i = this._actions.Count - 1; i >= 0; i--)
            {
                // per release 1.2.0.0: remove ALL instanes of the action ID
                if (this._actions[i].id == action.id)
                {
                    this._actions.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Swaps an action in place. For [A, B, C], replacing B with B2 finds index 1 by id,
        /// removes B to give [A, C], and inserts B2 at 1 for [A, B2, C]. When originalAction is
        /// null or its id is absent, newAction is appended instead.
        /// </summary>
        internal void ReplaceOperatorEntityAction(OperatorEntityAction originalAction, OperatorEntityAction newAction)
        {
            // Content-equal actions count as no change even if their ids differ, so nothing is
            // swapped or raised.
            if (originalAction != null && originalAction.Equals(newAction))
                return;

            int actionIndex = GetIndexOfAction(originalAction);
            if (actionIndex > -1)
            {
                RemoveOperatorEntityAction(originalAction);
                InsertOperatorEntityAction(newAction, actionIndex);
            }
            else
                AddOperatorEntityAction(newAction);
        }

        /// <summary>
        /// Matches by id rather than content and returns the first position; a null action or a
        /// missing id gives -1.
        /// </summary>
        private int GetIndexOfAction(OperatorEntityAction action)
        {
            if (action == null)
                return -1;

            for (int index = 0; index < this._actions.Count; index++)
            {
                if (this._actions[index].id == action.id)
                    return index;
            }
            return -1;
        }

        private void InsertOperatorEntityAction(OperatorEntityAction action, int index)
        {
            // Insert shifts later actions down one place; an index equal to Count appends.
            this._actions.Insert(index, action);
            action.ContentChanged += new EventHandler<EventArgs>(action_ContentChanged);
        }

        /// <summary>
        /// The label comparison is exact and case-sensitive.
        /// </summary>
        internal bool ActionExists(string label)
        {
            foreach (OperatorEntityAction oea in this._actions)
            {
                if (oea.label == label)
                    return true;
            }

            return false;
        }

        internal bool ActionExists(Guid id)
        {
            foreach (OperatorEntityAction oea in this._actions)
            {
                if (oea.id == id)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Labels come out in list order, with duplicates and empty labels kept.
        /// </summary>
        internal List<string> GetListOfActionLabels()
        {
            List<string> labels = new List<string>();
            foreach (OperatorEntityAction oea in this._actions)
            {
                labels.Add(oea.label);
            }

            return labels;
        }

        /// <summary>
        /// All three go straight into the list without raising ContentChanged, and each is then
        /// hooked so its later edits raise this entity's event.
        /// </summary>
        private void AddDefaultActions()
        {
            OperatorEntityAction newAction = new OperatorEntityAction();
            newAction.actionTypeCode = OperatorEntityActionType.GoTo;
            newAction.label = "Go To";
            newAction.toolTip = "Navigate to this entity";

            OperatorEntityAction newAction2 = new OperatorEntityAction();
            newAction2.actionTypeCode = OperatorEntityActionType.Review;
            newAction2.label = "Review";
            newAction2.toolTip = "Open this entity in a new window";

            OperatorEntityAction newAction3 = new OperatorEntityAction();
            newAction3.actionTypeCode = OperatorEntityActionType.Select;
            newAction3.label = "Select";
            newAction3.toolTip = "Select this entity for lookup";

            this._actions.Add(newAction);
            this._actions.Add(newAction2);
            this._actions.Add(newAction3);

            newAction.ContentChanged += new EventHandler<EventArgs>(action_ContentChanged);
            newAction2.ContentChanged += new EventHandler<EventArgs>(action_ContentChanged);
            newAction3.ContentChanged += new EventHandler<EventArgs>(action_ContentChanged);
        }
        
        private void PopulateListOfActionTypesInUse()
        {

        }

        /// <summary>
        /// Hooks every action currently in the list. Running it twice over the same actions hooks
        /// them twice, so each edit is then reported twice.
        /// </summary>
        internal void SubscribeEvents()
        {
            foreach (OperatorEntityAction oea in this._actions)
            {
                oea.ContentChanged += new EventHandler<EventArgs>(action_ContentChanged);
            }
        }

        /// <summary>
        /// An exact copy keeps the entity id and the action ids.
        /// </summary>
        internal OperatorEntity DeepClone()
        {
            return DeepClone(true);
        }

        /// <summary>
        /// Copies by JSON round-trip, so only public read/write properties survive and event
        /// subscriptions are dropped. When exactCopy is false, the copy gets a new id and keeps
        /// only Base-group actions, each re-cloned with a new id.
        /// </summary>
        internal OperatorEntity DeepClone(bool exactCopy)
        {
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string serializedData = serializer.Serialize(this);
            // The copy has no ContentChanged subscribers, and its actions are not hooked to it.
            OperatorEntity newObj = (OperatorEntity)serializer.Deserialize(serializedData, typeof(OperatorEntity));

            if (!exactCopy)
            {
                newObj.id = Guid.NewGuid();

                // clear out the data
                newObj._actions.Clear();

                // we only need client side actions in the same page
                foreach(OperatorEntityAction oea in _actions)
                {
                    // Iterates this entity's actions, not the copy's, since the copy's list was
                    // just cleared. Each kept action is cloned from the original with a fresh id
                    // and is not hooked to the copy.
                    if (oea.groupType == ActionGroupType.Base)
                        newObj._actions.Add(oea.DeepClone(false));
                }

                
            }

            return newObj;
        }

        /// <summary>
        /// Re-raises a child action's change as the entity's own, so listeners see the entity as
        /// sender.
        /// </summary>
        private void action_ContentChanged(object sender, EventArgs e)
        {
            RaiseContentChanged();
        }

        private void RaiseContentChanged()
        {
            EventArgs eventArgs = new EventArgs();
            OnContentChanged(eventArgs);
        }

        private void OnContentChanged(EventArgs args)
        {
            // The null check makes raising with no subscribers a no-op.
            if (ContentChanged != null)
                ContentChanged(this, args);
        }
    }
}
