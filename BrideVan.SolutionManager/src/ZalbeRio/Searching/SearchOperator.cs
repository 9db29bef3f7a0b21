/*
 * Keeps a search operator's settings, identity and ordered field map, and reports edits through
 * the internal ContentChanged event. The change-tracked property setters raise the event only when
 * the value really changes. Edits inside field items or the identity reach the operator through
 * SubObject_ContentChanged, but only after AddField, UpdateFieldMapItem or SubscribeEvents has
 * attached the handler. Equals compares the settings, the identity and the field map in order.
 * DeepClone copies by a JavaScriptSerializer round trip and can give the copy a new id and freshly
 * cloned sub-objects.
 */
namespace BrideVan.SolutionManager.ZalbeRio.Searching
{

    using System;
    using System.Collections.Generic;

    [Serializable]
    public class SearchOperator
    {

        /// <summary>
        /// Each new instance gets a fresh Guid. The DeepClone round trip overwrites it through the
        /// id setter, so exact copies share the source's id. Equals never compares it.
        /// </summary>
        private Guid _id = Guid.NewGuid();

        /// <summary>
        /// This is not part of Equals, and its setter raises no ContentChanged, so toggling it
        /// neither reports a change nor makes two operators unequal.
        /// </summary>
        private bool _vanillaDefinition = true;

        private bool _enabled = true;
        private string _name = string.Empty;
        private string _description = string.Empty;
        private SearchOperatorRole _role;
        private string _zalberioMatchDictionary = string.Empty;
        private bool _disabledOperatorOnPrePop = false;

        private string _resultSingleDisplayName = "match result";
        private string _resultPluralDisplayName = "match results";
        private UCIHelpDisplayType _resultsHelpDisplayType;
        private string _resultsHelpTitle = string.Empty;
        private string _resultsHelpMessage = string.Empty;

        private string _searchTerm = "Searching";
        private string _renderFunctionName = string.Empty;
        private string _resultsHeader = "Paribus Interactive™ Search Results";

        private bool _applyMatchScore = true;
        /// <summary>
        /// The setter accepts any short value. The default is 80.
        /// </summary>
        private short _overallMatchScore = 80;

        /// <summary>
        /// A new operator starts with an empty identity rather than null. Equals still handles a
        /// null identity on either side, which can be assigned through the setter.
        /// </summary>
        private SearchOperatorIdentity _identity = new SearchOperatorIdentity();

        /// <summary>
        /// Order matters here: Equals compares items position by position, so the same items in
        /// another order make two operators unequal.
        /// </summary>
        private List<FieldMapItem> _fieldMap = new List<FieldMapItem>();

        private string _color = "#005EB8";
        /// <summary>
        /// This is Guid.Empty on a new operator and is compared in Equals alongside the colour
        /// string.
        /// </summary>
        private Guid _colorID = Guid.Empty;

        private bool _securityEnabled = true;
        private bool _securityShowRestrictedContent = false;

        /// <summary>
        /// Raised with this operator as sender when a tracked setting changes and when a field is
        /// added, deleted or replaced. Once handlers are attached, it is also raised for changes
        /// forwarded from field items and the identity. Subscribers do not carry over through the
        /// JavaScriptSerializer round trip in DeepClone.
        /// </summary>
        internal event EventHandler<EventArgs> ContentChanged;

        public SearchOperator() { }

        /// <summary>
        /// Every profile type ends with the same values as the parameterless constructor. Only
        /// GeneralSearch assigns anything, and it assigns the header text the field already holds.
        /// </summary>
        public SearchOperator(SearchProfileType parentProfileType)
        {
            switch (parentProfileType)
            {
                case SearchProfileType.Unknown:
                    break;
                case SearchProfileType.GeneralSearch:
                    _resultsHeader = "Paribus Interactive™ Search Results";
                    break;
                case SearchProfileType.InlineSearch:
                    break;
                default:
                    break;
            }
        }

        public Guid id
        {
            // As in every tracked setter, assigning the current value is silent. Only a different
            // Guid stores and raises ContentChanged.
            set
            {
                if (this._id != value)
                {
                    this._id = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._id;
            }
        }

        public bool vanillaDefinition
        {
            set
            {
                _vanillaDefinition = value;
            }
            get
            {
                return _vanillaDefinition;
            }
        }

        public bool enabled
        {
            set
            {
                if (this._enabled != value)
                {
                    this._enabled = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._enabled;
            }
        }

        public string name
        {
            // Strings compare by value with !=, so assigning an equal string built elsewhere
            // raises nothing.
            set
            {
                if (this._name != value)
                {
                    this._name = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._name;
            }
        }

        public string description
        {
            set
            {
                if (this._description != value)
                {
                    this._description = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._description;
            }
        }

        public SearchOperatorRole role
        {
            set
            {
                if (this._role != value)
                {
                    this._role = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._role;
            }
        }

        public string zalberioMatchDictionary
        {
            set
            {
                if (this._zalberioMatchDictionary != value)
                {
                    this._zalberioMatchDictionary = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._zalberioMatchDictionary;
            }
        }

        public bool disabledOperatorOnPrePop
        {
            set
            {
                if (this._disabledOperatorOnPrePop != value)
                {
                    this._disabledOperatorOnPrePop = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._disabledOperatorOnPrePop;
            }
        }

        public string resultSingleDisplayName
        {
            set
            {
                if (this._resultSingleDisplayName != value)
                {
                    this._resultSingleDisplayName = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._resultSingleDisplayName;
            }
        }

        public string resultPluralDisplayName
        {
            set
            {
                if (this._resultPluralDisplayName != value)
                {
                    this._resultPluralDisplayName = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._resultPluralDisplayName;
            }
        }

        public UCIHelpDisplayType resultsHelpDisplayType
        {
            set
            {
                if (this._resultsHelpDisplayType != value)
                {
                    this._resultsHelpDisplayType = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._resultsHelpDisplayType;
            }
        }

        public string resultsHelpTitle
        {
            set
            {
                if (this._resultsHelpTitle != value)
                {
                    this._resultsHelpTitle = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._resultsHelpTitle;
            }
        }

        public string resultsHelpMessage
        {
            set
            {
                if (this._resultsHelpMessage != value)
                {
                    this._resultsHelpMessage = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._resultsHelpMessage;
            }
        }

        public string searchTerm
        {
            set
            {
                if (this._searchTerm != value)
                {
                    this._searchTerm = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._searchTerm;
            }
        }

        public string renderFunctionName
        {
            set
            {
                if (this._renderFunctionName != value)
                {
                    this._renderFunctionName = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._renderFunctionName;
            }
        }

        public string resultsHeader
        {
            set
            {
                if (this._resultsHeader != value)
                {
                    this._resultsHeader = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._resultsHeader;
            }
        }

        public bool applyMatchScore
        {
            set
            {
                if (this._applyMatchScore != value)
                {
                    this._applyMatchScore = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._applyMatchScore;
            }
        }

        public short overallMatchScore
        {
            set
            {
                if (this._overallMatchScore != value)
                {
                    this._overallMatchScore = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._overallMatchScore;
            }
        }

        public string color
        {
            set
            {
                if (this._color != value)
                {
                    this._color = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._color;
            }
        }

        public Guid colorID
        {
            set
            {
                if (this._colorID != value)
                {
                    this._colorID = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._colorID;
            }
        }

        public bool securityEnabled
        {
            set
            {
                if (this._securityEnabled != value)
                {
                    this._securityEnabled = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return _securityEnabled;
            }
        }
        public bool securityShowRestrictedContent
        {
            set
            {
                if (this._securityShowRestrictedContent != value)
                {
                    this._securityShowRestrictedContent = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return _securityShowRestrictedContent;
            }
        }

        /// <summary>
        /// SearchOperatorIdentity overrides Equals but not the != operator, so this is a reference
        /// comparison. Assigning a different instance with equal contents therefore still raises
        /// ContentChanged.
        /// </summary>
        public SearchOperatorIdentity identity
        {
            set
            {
                if (this._identity != value)
                {
                    _identity = value;
                    this.RaiseContentChanged();
                }
            }
            get
            {
                return this._identity;
            }
        }

        /// <summary>
        /// Replaces the list as given, raising no ContentChanged and attaching no handlers.
        /// AddField and UpdateFieldMapItem are the paths that wire items to this operator.
        /// </summary>
        public List<FieldMapItem> fieldMap
        {
            set
            {
                _fieldMap = value;
            }
            get
            {
                return this._fieldMap;
            }
        }


        /// <summary>
        /// Compares twenty scalar settings, then the identity, then the field map. The id and
        /// vanillaDefinition are not compared, so two operators that differ only there are equal.
        /// Any argument that is not a SearchOperator, including null, falls through to base.Equals
        /// and so yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SearchOperator)
            {
                SearchOperator o = (SearchOperator)obj;

                if (o.color != _color
                    || o.colorID != _colorID
                    || o.description != _description
                    || o.role != _role
                    || o.disabledOperatorOnPrePop != _disabledOperatorOnPrePop
                    || o.name != _name
                    || o.applyMatchScore != _applyMatchScore
                    || o.overallMatchScore != _overallMatchScore
                    || o.zalberioMatchDictionary != _zalberioMatchDictionary
                    || o.renderFunctionName != _renderFunctionName
                    || o.resultPluralDisplayName != _resultPluralDisplayName
                    || o.resultsHelpDisplayType != _resultsHelpDisplayType
                    || o.resultsHelpTitle != _resultsHelpTitle
                    || o.resultsHelpMessage != _resultsHelpMessage
                    || o.resultsHeader != _resultsHeader
                    || o.resultSingleDisplayName != _resultSingleDisplayName
                    || o.searchTerm != _searchTerm
                    || o.securityEnabled != _securityEnabled
                    || o.securityShowRestrictedContent != _securityShowRestrictedContent
                    || o.enabled != _enabled)
                {
                    return false;
                }

                // One identity null and the other not means unequal. Both null skips the identity
                // comparison and moves on to the field map.
                if ((_identity == null && o.identity != null)
                    || (o.identity == null && _identity != null))
                {
                    return false;
                }

                if (_identity != null && o.identity != null)
                {
                    if (!_identity.Equals(o.identity))
                    {
                        return false;
                    }
                }

                // The count check keeps the indexed loop below within o.fieldMap's bounds.
                if (_fieldMap.Count != o.fieldMap.Count)
                {
                    return false;
                }

                for (int i = 0; i < _fieldMap.Count; i++)
                {
                    if (!_fieldMap[i].Equals(o.fieldMap[i]))
                    {
                        return false;
                    }
                }

                return true;
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Exact copy with the same id and name.
        /// </summary>
        internal SearchOperator DeepClone()
        {
            return DeepClone(true, null);
        }

        internal SearchOperator DeepClone(bool exactCopy, SupportContent supportContent)
        {
            return DeepClone(exactCopy, supportContent, this.name);
        }

        /// <summary>
        /// The JavaScriptSerializer round trip yields a copy that shares no list or object with the
        /// source. The copy has no ContentChanged subscribers, and its field items and identity
        /// forward nothing until handlers are attached. The name argument always overwrites the
        /// copied name. With exactCopy false and supportContent given, the copy also gets a new id,
        /// an identity cloned against that support content, and individually cloned field items.
        /// With supportContent null, the result equals an exact copy apart from the name.
        /// </summary>
        internal SearchOperator DeepClone(bool exactCopy, SupportContent supportContent, string name)
        {
            System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();

            string serResult = js.Serialize(this);
            SearchOperator deserResult = (SearchOperator)js.Deserialize(serResult, typeof(SearchOperator));


            // This raises ContentChanged on the copy, but no handler is attached yet, so nothing
            // observes it.
            deserResult.name = name;

            if (!exactCopy)
            {
                if (supportContent != null)
                {
                    deserResult.id = Guid.NewGuid();

                    deserResult.identity = this.identity.DeepClone(false, supportContent);

                    // The deserialized list is emptied and refilled so each entry is a
                    // DeepClone(false) copy whose handler AddField attaches.
                    deserResult.fieldMap.Clear();
                    foreach (FieldMapItem fmi in _fieldMap)
                    {
                        deserResult.AddField(fmi.DeepClone(false));
                    }
                }
            }

            return deserResult;
        }

        /// <summary>
        /// There is no duplicate check. Adding the same item twice stores it twice and attaches the
        /// handler twice, so each of its changes then raises ContentChanged twice.
        /// </summary>
        internal void AddField(FieldMapItem newField)
        {
            this._fieldMap.Add(newField);
            newField.ContentChanged += SubObject_ContentChanged;
            this.RaiseContentChanged();
        }

        /// <summary>
        /// An item that List.Contains does not find returns with no event. Otherwise the handler is
        /// detached before removal, so later edits to the removed item no longer reach this
        /// operator.
        /// </summary>
        internal void DeleteField(FieldMapItem field)
        {
            if (!this._fieldMap.Contains(field))
            {
                return;
            }

            field.ContentChanged -= SubObject_ContentChanged;
            this._fieldMap.Remove(field);
            this.RaiseContentChanged();
        }

        /// <summary>
        /// Delegates to the identity. It removes every entity link with this id and, when
        /// supportContent is given, deletes that entity's custom actions referenced by the link.
        /// </summary>
        internal void RemoveEntityLinkReferences(Guid entityID, SupportContent supportContent)
        {
            this._identity.RemoveEntityLinkByID(entityID, supportContent);
        }

        /// <summary>
        /// Only links whose id equals both originalEntity.id and updatedEntity.id are updated, so
        /// when the two entities carry different ids no link is touched. Each matching link
        /// receives updatedEntity and the ids of the action links to include.
        /// </summary>
        internal void ReplaceEntityActionReferences(OperatorEntity originalEntity, OperatorEntity updatedEntity, List<Guid> actionLinkIDsToInclude)
        {
            foreach (OperatorEntityLink el in this._identity.entities)
            {
                if (el.id == originalEntity.id
                    && el.id == updatedEntity.id)
                {
                    el.UpdateEntityBaseActionLinks(updatedEntity, actionLinkIDsToInclude);
                }
            }
        }

        /// <summary>
        /// Linear scan that returns the first item with this fieldID, or null when none matches. A
        /// later item sharing the id is never returned.
        /// </summary>
        internal FieldMapItem GetFieldMapItemByID(Guid fieldID)
        {
            foreach (FieldMapItem fmi in this._fieldMap)
            {
                if (fmi.fieldID == fieldID)
                {
                    return fmi;
                }
            }

            return null;
        }

        /// <summary>
        /// The replacement is stored with the handler moved from the old item to it, and raises
        /// ContentChanged. An unknown fieldID, or a replacement equal to the original, leaves the
        /// list unchanged.
        /// </summary>
        internal void UpdateFieldMapItem(FieldMapItem originalField, FieldMapItem replacementField)
        {
            // Items are located by fieldID, not by reference, so originalField may be a separate
            // copy of the stored item. Only the first matching position is replaced.
            int indexOfOriginal = -1;

            for (int i = 0; i < this._fieldMap.Count; i++)
            {
                if (this._fieldMap[i].fieldID == originalField.fieldID)
                {
                    indexOfOriginal = i;
                    break;
                }
            }

            if (indexOfOriginal > -1)
            {
                if (!this._fieldMap[indexOfOriginal].Equals(replacementField))
                {
                    // The old item's handler is detached before the swap so its later edits stop
                    // reaching this operator. The replacement then gets its own single handler.
                    this._fieldMap[indexOfOriginal].ContentChanged -= SubObject_ContentChanged;
                    this._fieldMap[indexOfOriginal] = replacementField;
                    replacementField.ContentChanged += SubObject_ContentChanged;
                    this.RaiseContentChanged();
                }
            }
        }

        /// <summary>
        /// Attaches forwarding handlers to every field item and to the identity, and has each wire
        /// up its own children. Copies from deserialization or exact DeepClone need this because
        /// they start with none. Each call adds another set, so calling it twice, or on items
        /// already added through AddField, makes each change raise ContentChanged more than once.
        /// </summary>
        internal void SubscribeEvents()
        {
            foreach (FieldMapItem item in _fieldMap)
            {
                item.SubscribeEvents();
                item.ContentChanged += SubObject_ContentChanged;
            }

            _identity.SubscribeEvents();
            _identity.ContentChanged += SubObject_ContentChanged;
        }

        /// <summary>
        /// Re-raises child changes with this operator as sender, so listeners see the operator
        /// rather than the field item or identity that changed.
        /// </summary>
        private void SubObject_ContentChanged(object sender, EventArgs e)
        {
            this.RaiseContentChanged();
        }

        private void RaiseContentChanged()
        {
            EventArgs ea = new EventArgs();
            this.OnContentChanged(ea);
        }

        private void OnContentChanged(EventArgs args)
        {
            // The delegate is copied to a local, so a handler removed between the null check and
            // the call cannot cause a NullReferenceException.
            EventHandler<EventArgs> handler = this.ContentChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
