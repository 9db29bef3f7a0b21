/*
 * Models one action attached to an entity: its kind, label, tooltip, lookup field, response, alert
 * and verb settings, group and compatibility. Content setters raise ContentChanged only on a real
 * change, and an owning OperatorEntity can hook that event to re-raise it as its own. Equals
 * compares content and ignores id. DeepClone copies through a JSON round trip, keeping the id for
 * an exact copy or assigning a new one otherwise.
 */
using System;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    [Serializable]
    public class OperatorEntityAction
    {
        /// <summary>
        /// Has no subscribers until an owner hooks it; a fresh clone also starts with none.
        /// </summary>
        internal event EventHandler<EventArgs> ContentChanged;

        // main properties
        private Guid _id = Guid.NewGuid();
        private string _description = string.Empty;
        private ActionGroupType _groupType;
        /// <summary>
        /// New actions default to GoTo.
        /// </summary>
        private OperatorEntityActionType _actionTypeCode = OperatorEntityActionType.GoTo;
        private string _label = string.Empty;
        private string _toolTip = string.Empty;
        private string _relatedLookupFieldID = string.Empty;
        private SelectActionResponse _selectActionResponse;
        private string _alertMessage = string.Empty;
        private string _customVerb = string.Empty;
        private bool _vanillaDefinition = true;
        /// <summary>
        /// Each action gets its own Compatibility instance, which Equals compares through
        /// Compatibility's own Equals.
        /// </summary>
        private Compatibility _compatibility = new Compatibility();

        // constructors
        public OperatorEntityAction() { }

        public OperatorEntityAction(SearchProfileType parentProfileType)
        {
            
            switch(parentProfileType)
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

        public Guid id
        {
            get { return this._id; }
            // Setting id raises no ContentChanged and is ignored by Equals.
            set { this._id = value; }
        }

        /// <summary>
        /// Like id, changes here raise nothing and are left out of Equals.
        /// </summary>
        public bool vanillaDefinition { get { return this._vanillaDefinition; } set { this._vanillaDefinition = value; } }

        public string description
        {
            get { return this._description; }
            set { if (this._description != value) { this._description = value; RaiseContentChanged(); } }
        }

        public ActionGroupType groupType
        {
            get { return this._groupType; }
            set { if (this._groupType != value) { this._groupType = value; RaiseContentChanged(); } }
        }

        public OperatorEntityActionType actionTypeCode
        {
            get { return this._actionTypeCode; }
            set
            {
                if (this._actionTypeCode != value)
                {
                    this._actionTypeCode = value;
                    RaiseContentChanged();
                }
            }
        }

        /// <summary>
        /// A computed, read-only upper-case form of actionTypeCode: GoTo gives "GOTO" and Select
        /// gives "SELECT".
        /// </summary>
        public string actionType
        {
            get { return this._actionTypeCode.ToString().ToUpper(); }
        }

        public string label
        {
            get { return this._label; }
            set { if (this._label != value) { this._label = value; RaiseContentChanged(); } }
        }

        public string toolTip
        {
            get { return this._toolTip; }
            set { if (this._toolTip != value) { this._toolTip = value; RaiseContentChanged(); } }
        }

        public string relatedLookupFieldID
        {
            get { return this._relatedLookupFieldID; }
            set { if (this._relatedLookupFieldID != value) { this._relatedLookupFieldID = value; RaiseContentChanged(); } }
        }

        public SelectActionResponse selectActionResponse
        {
            get { return this._selectActionResponse; }
            set { if (this._selectActionResponse != value) { this._selectActionResponse = value; RaiseContentChanged(); } }
        }

        public string alertMessage
        {
            get { return this._alertMessage; }
            set { if (this._alertMessage != value) { this._alertMessage = value; RaiseContentChanged(); } }
        }

        public string customVerb
        {
            get { return this._customVerb; }
            set { if (this._customVerb != value) { this._customVerb = value; RaiseContentChanged(); } }
        }

        public Compatibility compatibility
        {
            get { return this._compatibility; }
            // Replacing the compatibility object raises no ContentChanged.
            set { this._compatibility = value; }
        }

        #endregion
        
        /// <summary>
        /// Any differing content property, including compatibility, makes the result false; id and
        /// vanillaDefinition are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is OperatorEntityAction)
            {
                OperatorEntityAction oea = (OperatorEntityAction)obj;
                if (oea.actionTypeCode != this._actionTypeCode
                    || oea.description != this._description
                    || oea.label != this._label
                    || oea.relatedLookupFieldID != this._relatedLookupFieldID
                    || oea.selectActionResponse != this._selectActionResponse
                    || oea.alertMessage != this._alertMessage
                    || oea.toolTip != this._toolTip
                    || oea.customVerb != this._customVerb
                    || oea.groupType != this._groupType
                    || !oea.compatibility.Equals(this._compatibility))
                {
                    return false;
                }

                return true;
            }
            // Objects of other types, and null, fall back to reference equality, which is false
            // here.
            return base.Equals(obj);
        }

        internal OperatorEntityAction DeepClone()
        {
            return DeepClone(true);
        }

        /// <summary>
        /// The copy carries no event subscribers. With exactCopy false only the id changes, so the
        /// copy still compares equal to its source.
        /// </summary>
        internal OperatorEntityAction DeepClone(bool exactCopy)
        {
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string serializedData = serializer.Serialize(this);
            OperatorEntityAction newObj = (OperatorEntityAction)serializer.Deserialize(serializedData, typeof(OperatorEntityAction));

            if (!exactCopy)
                newObj.id = Guid.NewGuid();

            return newObj;
        }

        internal void AddCompatibleVersion(CompatibilityVersion newVersion)
        {
        }

        private void RaiseContentChanged()
        {
            EventArgs eventArgs = new EventArgs();
            OnContentChanged(eventArgs);
        }

        private void OnContentChanged(EventArgs args)
        {
            if (ContentChanged != null)
                ContentChanged(this, args);
        }
    }
}
