/*
 * Models one field of a search form: its label, ids, host-field mapping, push and pull settings,
 * error suppression, enabled state and grid position. Content setters raise ContentChanged only
 * when the value actually changes, and the layout setters also drop values outside their ranges.
 * ToString gives an indented list label that marks disabled fields. Equals compares content,
 * including fieldID but not id. DeepClone copies through a JSON round trip with a chosen label.
 */
using System;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    [Serializable]
    public class SearchField
    {
        private bool _suppressFieldErrors;
        private PushHostFieldType _pushHostFieldValue;
        private PullHostFieldType _pullHostFieldValue;

        /// <summary>
        /// Raised with the field as sender; a clone starts with no subscribers.
        /// </summary>
        internal event EventHandler<EventArgs> ContentChanged;

        // main properties
        private Guid _id = Guid.NewGuid();
        private string _label = string.Empty;
        /// <summary>
        /// Each new field gets a unique fieldID string. An exact clone keeps it; a non-exact clone
        /// gets a new one.
        /// </summary>
        private string _fieldID = Guid.NewGuid().ToString();
        private bool _enabled = true;
        private string _description = string.Empty;
        private string _hostFieldID = string.Empty;
        /// <summary>
        /// Grid positions are 1-based, and a new field sits at column 1, row 1.
        /// </summary>
        private int _layoutColumnIndex = 1;
        private int _layoutRowIndex = 1;

        public SearchField() { }

        public SearchField(SearchProfileType parentProfileType)
        {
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

        public Guid id
        {
            get { return this._id; }
            // Setting id raises no ContentChanged, and Equals ignores it.
            set { this._id = value; }
        }

        public string label
        {
            get { return this._label; }
            set { if (this._label != value) { this._label = value; RaiseContentChanged(); } }
        }

        public string description
        {
            get { return this._description; }
            set { if (this._description != value) { this._description = value; RaiseContentChanged(); } }
        }

        public string hostFieldID
        {
            get { return this._hostFieldID; }
            set { if (this._hostFieldID != value) { this._hostFieldID = value; RaiseContentChanged(); } }
        }

        public PushHostFieldType pushHostFieldValue
        {
            get { return this._pushHostFieldValue; }
            set { if (this._pushHostFieldValue != value) { this._pushHostFieldValue = value; RaiseContentChanged(); } }
        }

        public PullHostFieldType pullHostFieldValue
        {
            get { return this._pullHostFieldValue; }
            set { if (this._pullHostFieldValue != value) { this._pullHostFieldValue = value; RaiseContentChanged(); } }
        }
        
        public bool suppressFieldErrors
        {
            get { return this._suppressFieldErrors; }
            set { if (this._suppressFieldErrors != value) { this._suppressFieldErrors = value; RaiseContentChanged(); } }
        }

        public int layoutColumnIndex
        {
            get { return this._layoutColumnIndex; }
            set
            {
                // Only 1 to 3 is accepted; 0 or 4 is ignored, leaving the old column and raising
                // nothing.
                if (this._layoutColumnIndex != value && value <= 3 && value >= 1)
                {
                    this._layoutColumnIndex = value;
                    RaiseContentChanged();
                }
            }
        }

        public int layoutRowIndex
        {
            get { return this._layoutRowIndex; }
            set
            {
                // Only rows 1 to 15 are accepted; for example, 16 leaves the row as it was and
                // raises no event.
                if (this._layoutRowIndex != value && value <= 15 && value >= 1)
                {
                    this._layoutRowIndex = value;
                    RaiseContentChanged();
                }
            }
        }

        public string fieldID
        {
            get { return this._fieldID; }
            // Unlike id, fieldID is part of Equals, so a non-exact clone with a new fieldID
            // compares unequal to its source.
            set { if (this._fieldID != value) { this._fieldID = value; RaiseContentChanged(); } }
        }

        public bool enabled
        {
            get { return this._enabled; }
            set { if (this._enabled != value) { this._enabled = value; RaiseContentChanged(); } }
        }

        #endregion

        /// <summary>
        /// Four leading spaces indent the label; a disabled field labelled Name gives "    Name
        /// [disabled]".
        /// </summary>
        public override string ToString()
        {
            if (!this._enabled)
                return string.Format("    {0}  [disabled]", this._label);
            else
                return string.Format("    {0}", this._label);
        }

        public override bool Equals(object obj)
        {
            if (obj is SearchField)
            {
                SearchField field = (SearchField)obj;
                // id is the only property left out; every other content property must match.
                if (field.label != this._label
                    || field.fieldID != this._fieldID
                    || field.enabled != this._enabled
                    || field.description != this._description
                    || field.hostFieldID != this._hostFieldID
                    || field.suppressFieldErrors != this._suppressFieldErrors   
                    || field.layoutColumnIndex != this._layoutColumnIndex
                    || field.layoutRowIndex != this._layoutRowIndex
                    || field.pullHostFieldValue != this._pullHostFieldValue
                    || field.pushHostFieldValue != this._pushHostFieldValue)
                {
                    return false;
                }

                return true;
            }
            // Other types, and null, get reference equality, which is false here.
            return base.Equals(obj);
        }
        
        internal SearchField DeepClone()
        {
            return DeepClone(true);
        }

        internal SearchField DeepClone(bool exactCopy)
        {
            return DeepClone(this._label, exactCopy);
        }

        /// <summary>
        /// Copies the field as is, with the label given. An exact copy keeps id and fieldID; a
        /// non-exact copy gets new ones.
        /// </summary>
        internal SearchField DeepClone(string label, bool exactCopy)
        {
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string serializedData = serializer.Serialize(this);
            // The copy has no ContentChanged subscribers.
            SearchField newObj = (SearchField)serializer.Deserialize(serializedData, typeof(SearchField));
            if (!exactCopy)
            {
                newObj.id = Guid.NewGuid();
                newObj.fieldID = Guid.NewGuid().ToString();
            }
            // The label is set after the id change, so the label argument wins even for an exact
            // copy. The ContentChanged it may raise reaches no one, since the copy is unhooked.
            newObj.label = label;
            return newObj;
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
