/*
 * Keeps an operator's ordered entity links and suppression items and forwards their ContentChanged
 * events through its own, which SearchOperator relays after its SubscribeEvents runs. Adding items
 * attaches a handler and raises ContentChanged. Removing, replacing and reordering move handlers
 * without raising it. Removing an entity link can also delete custom actions from the matching
 * OperatorEntity in a supplied SupportContent.
 */
namespace BrideVan.SolutionManager.ZalbeRio.Searching {

    using System;
    using System.Collections.Generic;

    [Serializable]
    public class SearchOperatorIdentity {
        
        private List<OperatorEntityLink> _entities = new List<OperatorEntityLink>();

        private List<SuppressionItem> _suppressionItems = new List<SuppressionItem>();

        internal event EventHandler<EventArgs> ContentChanged;

        public SearchOperatorIdentity() { }

        /// <summary>
        /// No branch changes anything, so both lists start empty, as with the parameterless
        /// constructor.
        /// </summary>
        public SearchOperatorIdentity(SearchProfileType parentProfileType) {
            switch (parentProfileType) {
                case SearchProfileType.Unknown:
                    break;
                case SearchProfileType.GeneralSearch:
                    break;
                case SearchProfileType.InlineSearch:
                    break;
                default:
                    break;
            }
        }

        public List<OperatorEntityLink> entities {
            set {
                _entities = value;
            }
            get {
                return this._entities;
            }
        }

        public List<SuppressionItem> suppressionItems {
            set {
                _suppressionItems = value;
            }
            get {
                return this._suppressionItems;
            }
        }

        /// <summary>
        /// Both counts are checked before either loop so the indexed loops stay within o's lists.
        /// Entries compare position by position, so reordering with ChangeEntityIndex makes
        /// otherwise identical identities unequal. A non-identity argument, including null, yields
        /// false through base.Equals.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj is SearchOperatorIdentity) {
                SearchOperatorIdentity o = (SearchOperatorIdentity)obj;

                if (o.entities.Count != _entities.Count) {
                    return false;
                }
                if (o.suppressionItems.Count != _suppressionItems.Count) {
                    return false;
                }

                for (int i = 0; i < _entities.Count; i++) {
                    if (!_entities[i].Equals(o.entities[i])) {
                        return false;
                    }
                }

                for (int i = 0; i < _suppressionItems.Count; i++) {
                    if (!_suppressionItems[i].Equals(o.suppressionItems[i])) {
                        return false;
                    }
                }

                return true;
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Example: with [A, B, C], moving C Up finds index 2 and sets newIndex to 1. It removes C
        /// and reinserts it at 1, giving [A, C, B] and returning 1. Moving the first entry Up, the
        /// last Down, or anything in a one-item list returns the current index unchanged. A
        /// direction other than Up or Down returns -1.
        /// </summary>
        internal int ChangeEntityIndex(OperatorEntityLink entity, Direction direction) {
            int newIndex = -1;

            int originalIndex =  this._entities.IndexOf(entity);

            if ((originalIndex == 0 && direction == Direction.Up)
                || (originalIndex == _entities.Count - 1 && direction == Direction.Down)) {

                return originalIndex;
            } else if (_entities.Count == 1) {

                return originalIndex;
            }

            if (direction == Direction.Up) {
                newIndex = originalIndex - 1;
            } else if (direction == Direction.Down) {
                newIndex = originalIndex + 1;
            }

            if (newIndex == -1) {
                return newIndex;
            }

            this._entities.RemoveAt(originalIndex);
            this._entities.Insert(newIndex, entity);

            // The handler is detached before it is attached, so a moved entity raises its changes
            // once. No ContentChanged is raised for the move itself.
            entity.ContentChanged -= entity_ContentChanged;
            entity.ContentChanged += entity_ContentChanged;

            return newIndex;
        }

        /// <summary>
        /// Returns the first suppression item with this id, or null.
        /// </summary>
        internal SuppressionItem GetSuppressionItemByID(Guid id) {
            foreach (SuppressionItem si in this._suppressionItems) {
                if (si.id == id) {
                    return si;
                }
            }

            return null;
        }

        /// <summary>
        /// There is no duplicate check, so the same link added twice is stored and subscribed
        /// twice.
        /// </summary>
        internal void AddEntityLink(OperatorEntityLink entityLink) {
            this._entities.Add(entityLink);
            entityLink.ContentChanged += entity_ContentChanged;
            this.RaiseContentChanged();
        }

        internal void AddSuppressionItem(SuppressionItem item) {
            this._suppressionItems.Add(item);
            item.ContentChanged += item_ContentChanged;
            this.RaiseContentChanged();
        }

        internal SearchOperatorIdentity DeepClone() {
            return DeepClone(true, null);
        }

        /// <summary>
        /// The round trip yields lists and items separate from this identity, with no handlers
        /// attached. In the non-exact case, the per-item clones go straight into the lists, not
        /// through AddEntityLink or AddSuppressionItem. They therefore also start without handlers.
        /// </summary>
        internal SearchOperatorIdentity DeepClone(bool exactCopy, SupportContent supportContent) {
            System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();

            string serResult = js.Serialize(this);
            SearchOperatorIdentity deserResult = (SearchOperatorIdentity)js.Deserialize(serResult, typeof(SearchOperatorIdentity));

            if (!exactCopy) {
                if (supportContent != null) {

                    deserResult.entities.Clear();
                    foreach (OperatorEntityLink eL in _entities) {
                        deserResult.entities.Add(eL.DeepClone(false, supportContent));
                    }

                    deserResult.suppressionItems.Clear();
                    foreach (SuppressionItem sI in _suppressionItems) {
                        deserResult.suppressionItems.Add(sI.DeepClone(false));
                    }
                }
            }
                
            return deserResult;
        }

        /// <summary>
        /// Only when support content is given and holds an OperatorEntity with the link's id does
        /// this delete the actions the link references from that shared entity. It deletes only
        /// those whose groupType is Custom. Other action types and unknown action ids stay.
        /// </summary>
        internal void RemoveEntityLinkAndCleanUpCustomActions(OperatorEntityLink entityLink, SupportContent currentSupportContent) {
            entityLink.ContentChanged -= entity_ContentChanged;

            this._entities.Remove(entityLink);

            if (currentSupportContent != null) {
                OperatorEntity eR = currentSupportContent.zalberioOperatorEntities.GetEntityByID(entityLink.id);

                if (eR != null) {
                    foreach (OperatorEntityActionLink aL in entityLink.actions) {
                        OperatorEntityAction sA = eR.GetAction(aL.id);

                        if (sA != null) {
                            if (sA.groupType == ActionGroupType.Custom) {
                                eR.RemoveOperatorEntityAction(sA);
                            }
                        }
                    }
                }
            }
        }

        internal void RemoveEntityLinkByID(Guid entityLinkID, SupportContent supportContent) {
            // Walks backwards so each removal leaves the indices still to visit unchanged, and
            // every link with the id goes. Example: with ids [X, Y, X], i = 2 removes the last X,
            // then i = 0 removes the first, leaving [Y].
            for (int i = this._entities.Count - 1; i >= 0; i--) {
                if (this._entities[i].id == entityLinkID) {
                    RemoveEntityLinkAndCleanUpCustomActions(this._entities[i], supportContent);
                }
            }
        }

        internal void RemoveSuppressionItem(SuppressionItem item) {
            item.ContentChanged -= item_ContentChanged;
            this._suppressionItems.Remove(item);
        }

        /// <summary>
        /// An equal replacement is a no-op. Otherwise the index is taken before removal and reused,
        /// so replacing B in [A, B, C] gives [A, B', C]. Removal passes null support content, so no
        /// custom actions are deleted. oldEntityLink must be in the list: otherwise IndexOf gives
        /// -1 and Insert throws ArgumentOutOfRangeException.
        /// </summary>
        internal void ReplaceEntityLink(OperatorEntityLink oldEntityLink, OperatorEntityLink newEntityLink) {
            if (oldEntityLink != null && oldEntityLink.Equals(newEntityLink)) {
                return;
            }

            int oldIndex = _entities.IndexOf(oldEntityLink);
            RemoveEntityLinkAndCleanUpCustomActions(oldEntityLink, null);

            _entities.Insert(oldIndex, newEntityLink);
            newEntityLink.ContentChanged += entity_ContentChanged;
        }

        /// <summary>
        /// Performs the same slot-preserving swap for suppression items, under the same requirement
        /// that oldItem is in the list.
        /// </summary>
        internal void ReplaceSuppressionItem(SuppressionItem oldItem, SuppressionItem newItem) {
            if (oldItem != null && oldItem.Equals(newItem)) {
                return;
            }

            int oldIndex = _suppressionItems.IndexOf(oldItem);
            RemoveSuppressionItem(oldItem);

            _suppressionItems.Insert(oldIndex, newItem);
            newItem.ContentChanged += item_ContentChanged;
        }

        /// <summary>
        /// Skips null entries. Each call adds another handler, so items already added through
        /// AddEntityLink or AddSuppressionItem would then forward each change twice.
        /// </summary>
        internal void SubscribeEvents() {
            foreach (OperatorEntityLink item in _entities) {
                if (item != null) {
                    item.ContentChanged += entity_ContentChanged;
                }
            }

            foreach (SuppressionItem item in _suppressionItems) {
                if (item != null) {
                    item.ContentChanged += item_ContentChanged;
                }
            }
        }

        /// <summary>
        /// Both child handlers re-raise with this identity as sender, so SearchOperator sees the
        /// identity rather than the item that changed.
        /// </summary>
        private void item_ContentChanged(object sender, EventArgs e) {
            this.RaiseContentChanged();
        }

        private void entity_ContentChanged(object sender, EventArgs e) {
            this.RaiseContentChanged();
        }

        private void RaiseContentChanged() {
            EventArgs ea = new EventArgs();
            this.OnContentChanged(ea);
        }

        private void OnContentChanged(EventArgs args) {
            EventHandler<EventArgs> handler = this.ContentChanged;
            if (handler != null) {
                handler(this, args);
            }
        }
    }
}
