/*
 * Holds the editable model of search profiles: a SearchProfile owns an ordered list of search
 * operators and an ordered list of field groups, the groups hold the search fields, and
 * SearchProfiles is the ordered collection that is compared, cloned and serialised to JSON with
 * JavaScriptSerializer. Most setters and internal mutators stamp a UTC modified date, but only
 * when a value really changes, and child objects report their own edits through ContentChanged
 * events once SubscribeEvents has attached handlers. Events are not serialised, so a cloned or
 * deserialised tree has no handlers until SubscribeEvents runs again. Equality is structural and
 * order-sensitive, and it ignores ids and dates. The remaining classes carry event payloads for
 * profile and suppression-item updates, a suppression item with its own change event, and a row,
 * column and label position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    /// <summary>
    /// One search profile with its display options, its operators and its field groups; every
    /// constructor adds one default group, so a new profile never starts with an empty group list.
    /// </summary>
    [Serializable]
    public class SearchProfile
    {
        /// <summary>
        /// A fresh id for each instance; DeepClone keeps the source id for exact copies and only
        /// replaces it on the non-exact path that has supportContent.
        /// </summary>
        private Guid _id = System.Guid.NewGuid();
        private string _name = string.Empty;
        private string _code = string.Empty;
        private string _description = string.Empty;
        /// <summary>
        /// Default search term for a new profile; like the other text properties it can be changed
        /// through its setter, which resets the modified date.
        /// </summary>
        private string _searchTerm = "Search";
        private UCIHelpDisplayType _searchHelpDisplayType;
        /// <summary>
        /// Stored in UTC, as is the modified date.
        /// </summary>
        private DateTime _createDate = DateTime.Now.ToUniversalTime();        
        private DateTime _modifiedDate;
        private UCIFormContentMode _uciFormContentMode;
        private bool _uciAutoHideFormAgent;
        private bool _uciDetailTabSetAsDefault;
        /// <summary>
        /// New profiles start active, and highlighting of managed fields starts on unless the typed
        /// constructor turns it off for GeneralSearch.
        /// </summary>
        private bool _active = true;
        private SearchProfileType _profileType = SearchProfileType.Unknown;
        private List<SearchOperator> _searchOperators = new List<SearchOperator>();
        private bool _highlightZalbeRioManagedFields = true;
        private List<SearchFieldGroup> _searchGroups = new List<SearchFieldGroup>();
        private string _searchHelpTitle = string.Empty;
        private string _searchHelpMessage = string.Empty;
        private string _version = "1.0";
        private bool _vanillaDefinition = true;
        /// <summary>
        /// The default and minimum match scores are plain shorts; the setters accept any short
        /// value and do not keep the minimum below the default.
        /// </summary>
        private short _generalSearch_DefaultMatchScore = 80;
        private bool _generalSearch_ShowMatchScoreSetting = true;
        private short _minimumMatchScore = 60;
        private string _uciDetailTabLabel = "Paribus Interactive";
        private bool _uciDetailTabShow = true;
        private bool _uciDetailShowCRMAlertDuplicateBanner = true;

        /// <summary>
        /// Parameterless constructor, which JavaScriptSerializer also needs to build instances; it
        /// leaves profileType as Unknown and adds the default group.
        /// </summary>
        public SearchProfile()
        {
            _modifiedDate = DateTime.Now.ToUniversalTime();
            AddDefaultGroup();
        }

        /// <summary>
        /// Stamps the modified date before AddDefaultGroup, which does not reset it, so creation
        /// time and modified time start almost equal.
        /// </summary>
        public SearchProfile(SearchProfileType profileType)
        {
            _profileType = profileType;
            _modifiedDate = DateTime.Now.ToUniversalTime();
            AddDefaultGroup();

            // Only GeneralSearch and InlineSearch change the highlight flag; Unknown and any other
            // type keep the field's default of true.
            switch (profileType)
            {
                case SearchProfileType.GeneralSearch:
                    _highlightZalbeRioManagedFields = false;
                    break;
                case SearchProfileType.InlineSearch:
                    _highlightZalbeRioManagedFields = true;
                    break;
            }
        }

        #region properties
        /// <summary>
        /// Setting the id does not reset the modified date, so re-keying a clone does not count as
        /// an edit.
        /// </summary>
        public Guid id { get { return _id; } set { _id = value; } }

        public bool vanillaDefinition { get { return _vanillaDefinition; } set { _vanillaDefinition = value; } }

        /// <summary>
        /// Pattern used by most setters below: compare with the current value and reset the
        /// modified date only on a real change, so assigning the same name twice leaves the date
        /// untouched.
        /// </summary>
        public string name { get { return _name; } set { if (_name != value) { _name = value; ResetModifiedDate(); } } }

        public string code { get { return _code; } set { if (_code != value) { _code = value; ResetModifiedDate(); } } }

        public string description { get { return _description; } set { if (_description != value) { _description = value; ResetModifiedDate(); } } }

        public string searchTerm { get { return _searchTerm; } set { if (_searchTerm != value) { _searchTerm = value; ResetModifiedDate(); } } }

        public UCIFormContentMode uciFormContentMode { get { return _uciFormContentMode;} set { if (_uciFormContentMode != value) { _uciFormContentMode = value; ResetModifiedDate(); } } }

        public string uciDetailTabLabel { get { return _uciDetailTabLabel; } set { if (_uciDetailTabLabel != value) { _uciDetailTabLabel = value; ResetModifiedDate(); } } }

        public bool uciDetailTabShow { get { return _uciDetailTabShow; } set { if (_uciDetailTabShow != value) { _uciDetailTabShow = value; ResetModifiedDate(); } } }

        public bool uciDetailShowCRMAlertDuplicateBanner { get { return _uciDetailShowCRMAlertDuplicateBanner; } set { if (_uciDetailShowCRMAlertDuplicateBanner != value) { _uciDetailShowCRMAlertDuplicateBanner = value; ResetModifiedDate(); } } }

        public bool uciDetailTabSetAsDefault { get { return _uciDetailTabSetAsDefault; } set { if (_uciDetailTabSetAsDefault != value) { _uciDetailTabSetAsDefault = value; ResetModifiedDate(); } } }

        public bool uciAutoHideFormAgent { get { return _uciAutoHideFormAgent; } set { if (_uciAutoHideFormAgent != value) { _uciAutoHideFormAgent = value; ResetModifiedDate(); } } }

        public bool active { get { return _active; } set { if (_active != value) { _active = value; ResetModifiedDate(); } } }

        /// <summary>
        /// The profile type setter neither resets the modified date nor adjusts the highlight flag
        /// the way the typed constructor does.
        /// </summary>
        public SearchProfileType profileType { get { return _profileType; } set { _profileType = value; } }

        public string version { get { return _version; } set { if (_version != value) { _version = value; ResetModifiedDate(); } } }

        public bool highlightZalbeRioManagedFields { get { return _highlightZalbeRioManagedFields; } set { if (_highlightZalbeRioManagedFields != value) { _highlightZalbeRioManagedFields = value; ResetModifiedDate(); } } }        

        public short minimumMatchScore { get { return _minimumMatchScore; } set { if (_minimumMatchScore != value) { _minimumMatchScore = value; ResetModifiedDate(); } } }

        public short generalSearch_DefaultMatchScore { get { return _generalSearch_DefaultMatchScore; } set { if (_generalSearch_DefaultMatchScore != value) { _generalSearch_DefaultMatchScore = value; ResetModifiedDate(); } } }

        public bool generalSearch_ShowMatchScoreSetting { get { return _generalSearch_ShowMatchScoreSetting; } set { if (_generalSearch_ShowMatchScoreSetting != value) { _generalSearch_ShowMatchScoreSetting = value; ResetModifiedDate(); } } }        

        /// <summary>
        /// Converts any incoming value to UTC, so a local time assigned here is stored shifted to
        /// UTC; a value already marked Utc stays as it is.
        /// </summary>
        public DateTime createDate { get { return _createDate; } set { _createDate = value.ToUniversalTime(); } }

        /// <summary>
        /// Assigned as given, without the UTC conversion that createDate's setter applies, and
        /// without any check against createDate.
        /// </summary>
        public DateTime modifiedDate { get { return _modifiedDate; } set { _modifiedDate = value; } }

        /// <summary>
        /// The list setters swap the whole list without resetting the modified date and without
        /// subscribing to the new items' events.
        /// </summary>
        public List<SearchOperator> searchOperators { get { return _searchOperators; } set { _searchOperators = value; } }
        
        public List<SearchFieldGroup> searchGroups { get { return _searchGroups; } set { _searchGroups = value; } }

        public UCIHelpDisplayType searchHelpDisplayType { get { return _searchHelpDisplayType; } set { if (_searchHelpDisplayType != value) { _searchHelpDisplayType = value; ResetModifiedDate(); } } }                 

        public string searchHelpTitle { get { return _searchHelpTitle; } set { if (_searchHelpTitle != value) { _searchHelpTitle = value; ResetModifiedDate(); } } }

        public string searchHelpMessage { get { return _searchHelpMessage; } set { if (_searchHelpMessage != value) { _searchHelpMessage = value; ResetModifiedDate(); } } }
        #endregion

        /// <summary>
        /// For InlineSearch the code is appended in brackets, for example name "Contacts" and code
        /// "CON" give "Contacts (CON)"; other types show the name alone.
        /// </summary>
        public override string ToString()
        {
            if (_profileType == SearchProfileType.InlineSearch)
            {
                return String.Format("{0} ({1})", _name, _code);
            }
            else
            {
                return _name;
            }
        }

        /// <summary>
        /// Structural comparison: scalar settings first, then list counts, then each operator and
        /// group by position, so the same items in a different order are not equal; id,
        /// vanillaDefinition and both dates are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SearchProfile)
            {
                SearchProfile searchProfile = (SearchProfile)obj;
                //first, check top-level profile specifics for mismatch
                if (searchProfile.active != _active ||
                    searchProfile.code != _code ||
                    searchProfile.description != _description ||
                    searchProfile.generalSearch_DefaultMatchScore != _generalSearch_DefaultMatchScore ||
                    searchProfile.generalSearch_ShowMatchScoreSetting != _generalSearch_ShowMatchScoreSetting ||
                    searchProfile.highlightZalbeRioManagedFields != _highlightZalbeRioManagedFields ||
                    searchProfile.minimumMatchScore != _minimumMatchScore ||
                    searchProfile.name != _name ||
                    searchProfile.profileType != _profileType ||
                    searchProfile.version != _version ||
                    searchProfile.searchTerm != _searchTerm ||                                        
                    searchProfile.uciFormContentMode != uciFormContentMode ||
                    searchProfile.uciAutoHideFormAgent != uciAutoHideFormAgent ||
                    searchProfile.uciDetailTabLabel != _uciDetailTabLabel ||
                    searchProfile.uciDetailTabShow != uciDetailTabShow ||
                    searchProfile.uciDetailShowCRMAlertDuplicateBanner != _uciDetailShowCRMAlertDuplicateBanner ||
                    searchProfile.uciDetailTabSetAsDefault != uciDetailTabSetAsDefault ||
                    searchProfile.searchHelpDisplayType != _searchHelpDisplayType ||
                    searchProfile.searchHelpTitle != _searchHelpTitle ||
                    searchProfile.searchHelpMessage != _searchHelpMessage)
                {
                    return false;
                }

                #region check search operator count for mismatch
                // Counts are checked before the element loops so those loops can index the other
                // profile's lists without running past their end.
                if (searchProfile.searchOperators.Count != _searchOperators.Count)
                {
                    return false;
                }
                #endregion

                #region check search group count for mismatch
                if (searchProfile.searchGroups.Count != _searchGroups.Count)
                {
                    return false;
                }
                #endregion

                #region check each search operator for mismatch
                // Element comparison relies on SearchOperator.Equals and SearchFieldGroup.Equals,
                // and it stops at the first mismatch.
                for (int i = 0; i < _searchOperators.Count; i++)
                {
                    if (!(_searchOperators[i].Equals(searchProfile.searchOperators[i])))
                    {
                        return false;
                    }
                }
                #endregion 

                #region check each search group for mismatch
                for (int i = 0; i < _searchGroups.Count; i++)
                {
                    if (!(_searchGroups[i].Equals(searchProfile.searchGroups[i])))
                    {
                        return false;
                    }
                }
                #endregion 

                return true;
            }

            // For anything that is not a SearchProfile, including null, this falls back to object
            // equality, which returns false for null.
            return base.Equals(obj);
        }

        #region internal methods
        /// <summary>
        /// Flattens every group's fields into one new list sorted by label; the list is new but the
        /// SearchField objects are the same instances that the groups hold.
        /// </summary>
        internal List<SearchField> GetAllSearchFields()
        {
            List<SearchField> results = new List<SearchField>();

            foreach (SearchFieldGroup group in _searchGroups)
            {
                results.AddRange(group.searchFields);
            }

            // OrderBy is a stable sort, so fields with equal labels keep the group order they were
            // collected in.
            return results.OrderBy(o => (o.label)).ToList();
        }

        /// <summary>
        /// Finds every operator whose field map has a mapping to the given field id and returns
        /// each operator name once, sorted; an unknown id gives an empty list.
        /// </summary>
        internal List<string> GetNamesOfSearchOperatorsUsingSearchField(Guid searchFieldID)
        {
            List<string> names = new List<string>();

            foreach (var op in searchOperators)
            {
                foreach (var item in op.fieldMap)
                {
                    if (item.searchFieldMappings.Count > 0)
                    {
                        foreach (var sfm in item.searchFieldMappings)
                        {
                            if (sfm.searchFieldID == searchFieldID)
                            {
                                // An operator that maps the same field through several items is
                                // still listed once.
                                if (!names.Contains(op.name))
                                {
                                    names.Add(op.name);
                                }
                            }
                        }
                    }
                }
            }

            // List.Sort on strings uses the default comparer, which follows the current culture
            // rather than ordinal order.
            names.Sort();

            return names;
        }

        /// <summary>
        /// Gathers the field ids of the given group, then merges the operator names found for each
        /// field into one list without duplicates, sorted the same way as for a single field.
        /// </summary>
        internal List<string> GetNamesOfSearchOperatorsUsingSearchFieldsInSearchFieldGroup(Guid searchFieldGroupID)
        {
            List<string> names = new List<string>();

            foreach (var item in GetListOfSearchFieldsInGroup(searchFieldGroupID))
            {
                foreach (var name in GetNamesOfSearchOperatorsUsingSearchField(item))
                {
                    if (!names.Contains(name))
                    {
                        names.Add(name);
                    }
                }
            }

            names.Sort();

            return names;
        }

        /// <summary>
        /// Returns the distinct field ids of the first group whose groupID matches; if no group
        /// matches the result is empty.
        /// </summary>
        private List<Guid> GetListOfSearchFieldsInGroup(Guid searchFieldGroupID)
        {
            List<Guid> searchFieldIDs = new List<Guid>();

            foreach (var group in _searchGroups)
            {
                if (group.groupID == searchFieldGroupID)
                {
                    List<Guid> searchFieldIDsFromGroup = group.GetListOfSearchFieldIDsOnGroup();

                    foreach (var item in searchFieldIDsFromGroup)
                    {
                        if (!searchFieldIDs.Contains(item))
                        {
                            searchFieldIDs.Add(item);
                        }
                    }
                    // Stops after the first matching group, so a second group with the same id is
                    // not read.
                    break;
                }
            }

            return searchFieldIDs;
        }

        /// <summary>
        /// Returns the first group that reports containing the field, or null when no group does.
        /// </summary>
        internal SearchFieldGroup GetGroupContainingSearchField(SearchField field)
        {
            foreach (var group in _searchGroups)
            {
                if (group.ContainsSearchField(field))
                {
                    return group;
                }
            }

            return null;
        }

        /// <summary>
        /// Nothing happens if either group is null or both have the same groupID; otherwise every
        /// group whose id matches the source loses the field and every group whose id matches the
        /// target gains it.
        /// </summary>
        internal void MoveSearchFieldBetweenGroups(SearchField field, SearchFieldGroup originalGroup, SearchFieldGroup updatedGroup)
        {
            if (originalGroup != null && updatedGroup != null)
            {
                // Without this check a move within one group would remove the field and then add
                // it back, which could change its position inside the group.
                if (originalGroup.groupID != updatedGroup.groupID)
                {
                    foreach (var group in _searchGroups)
                    {
                        if (group.groupID == originalGroup.groupID)
                        {
                            group.RemoveSearchField(field);
                        }

                        if (group.groupID == updatedGroup.groupID)
                        {
                            group.AddSearchField(field);
                        }
                    }
                }
            }
        }

        internal void AddSearchOperator(SearchOperator op)
        {
            _searchOperators.Add(op);
            ResetModifiedDate();
        }

        /// <summary>
        /// Adds the field to each group whose groupID matches the given group's id, resetting the
        /// date per match; if no group matches, nothing is added and the date is kept.
        /// </summary>
        internal void AddSearchField(SearchField field, SearchFieldGroup group)
        {
            foreach (var g in _searchGroups)
            {
                if (g.groupID == group.groupID)
                {
                    g.AddSearchField(field);
                    ResetModifiedDate();
                }
            }
        }

        /// <summary>
        /// Positional comparison, so the same groups in another order count as different and lead
        /// ReplaceSearchFieldGroupsList to replace the list.
        /// </summary>
        internal bool IsSearchFieldGroupsListEqual(List<SearchFieldGroup> groupsList)
        {
            if (_searchGroups.Count != groupsList.Count)
            {
                return false;
            }

            for (int i = 0; i < _searchGroups.Count; i++)
            {
                if (!_searchGroups[i].Equals(groupsList[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Replaces the groups only when the new list differs, so handing over an equal list leaves
        /// the modified date alone.
        /// </summary>
        internal void ReplaceSearchFieldGroupsList(List<SearchFieldGroup> groupsList)
        {
            if (!IsSearchFieldGroupsListEqual(groupsList))
            {
                // The caller's list instance becomes the profile's own list, so later changes the
                // caller makes to that list change the profile too.
                _searchGroups = groupsList;
                ResetModifiedDate();
            }
        }

        /// <summary>
        /// Appends without checking for an existing group with the same id.
        /// </summary>
        internal void AddSearchFieldGroup(SearchFieldGroup group)
        {
            _searchGroups.Add(group);
            ResetModifiedDate();
        }

        /// <summary>
        /// Ignores operators this profile doesn't hold; otherwise it first unlinks each of the
        /// operator's entities through its identity, passing supportContent along, and only then
        /// removes the operator.
        /// </summary>
        internal void DeleteSearchOperator(SearchOperator searchOperator, SupportContent supportContent)
        {
            if (!_searchOperators.Contains(searchOperator))
            {
                return;
            }

            // Iterating from the last entity to the first keeps the remaining indexes valid when
            // an entry is removed during the loop.
            for (int i = searchOperator.identity.entities.Count - 1; i >= 0; i--)
            {
                searchOperator.identity.RemoveEntityLinkAndCleanUpCustomActions(searchOperator.identity.entities[i], supportContent);
            }

            _searchOperators.Remove(searchOperator);
            ResetModifiedDate();
        }

        /// <summary>
        /// After the existence check by id, the field is removed from every group that contains it,
        /// with one date reset per group.
        /// </summary>
        internal void DeleteSearchField(SearchField field)
        {
            if (!SearchFieldExists(field.id))
            {
                return;
            }

            foreach (var group in _searchGroups)
            {
                if (group.ContainsSearchField(field))
                {
                    group.RemoveSearchField(field);
                    ResetModifiedDate();
                }
            }
        }

        /// <summary>
        /// A group is removed only if this profile holds it and at least two groups exist, so the
        /// last remaining group can never be deleted.
        /// </summary>
        internal void DeleteSearchFieldGroup(SearchFieldGroup group)
        {
            if (!_searchGroups.Contains(group))
            {
                return;
            }

            // With exactly one group this returns without any change or signal to the caller.
            if (_searchGroups.Count < 2)
            {
                return;
            }

            _searchGroups.Remove(group);
            ResetModifiedDate();
        }

        /// <summary>
        /// Linear search by id returning the first match, or null when no operator has that id.
        /// </summary>
        internal SearchOperator GetSearchOperatorById(Guid id)
        {
            foreach (var op in searchOperators)
            {
                if (op.id == id)
                {
                    return op;
                }
            }

            return null;
        }

        /// <summary>
        /// Searches every group's fields in group order and returns the first field with the id, or
        /// null.
        /// </summary>
        internal SearchField GetSearchFieldById(Guid id)
        {
            foreach (var group in _searchGroups)
            {
                foreach (var item in group.searchFields)
                {
                    if (item.id == id)
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        internal bool SearchOperatorExists(Guid id)
        {
            foreach (var op in searchOperators)
            {
                if (op.id == id)
                { return true; }
            }

            return false;
        }

        internal bool SearchFieldExists(Guid id)
        {
            foreach (var group in _searchGroups)
            {
                foreach (var item in group.searchFields)
                {
                    if (item.id == id)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the position of the first operator with the id, or -1; the existence check makes
        /// a second pass over the list before the indexed search.
        /// </summary>
        private int GetSearchOperatorIndexById(Guid id)
        {
            if (SearchOperatorExists(id))
            {
                for (int i = 0; i < searchOperators.Count; i++)
                {
                    if (searchOperators[i].id == id)
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Called only from the constructors; it does not reset the modified date, so a brand-new
        /// profile is not treated as edited.
        /// </summary>
        private void AddDefaultGroup()
        {
            var group = new SearchFieldGroup();
            group.groupName = "Paribus Interactive™ Search";
            _searchGroups.Add(group);
        }
        #endregion

        #region "subject" update methods   
        /// <summary>
        /// Each group that contains the original field looks it up by id and swaps in the
        /// replacement, but only when the replacement is non-null and differs from the current
        /// field.
        /// </summary>
        internal void UpdateSearchField(SearchField originalField, SearchField replacementField)
        {
            foreach (SearchFieldGroup group in _searchGroups)
            {
                if (group.ContainsSearchField(originalField))
                {
                    SearchField field = group.GetSearchFieldByID(originalField.id);

                    // Comparing with the replacement first avoids resetting the modified date when
                    // an unchanged field is saved back.
                    if (field != null && replacementField != null && !field.Equals(replacementField))
                    {
                        group.UpdateSearchField(field, replacementField);
                        ResetModifiedDate();
                    }
                }
            }
        }

        /// <summary>
        /// IndexOf finds the original through Equals, so the first group equal to it is the one
        /// replaced; if none is found the list stays as it is.
        /// </summary>
        internal void UpdateSearchFieldGroup(SearchFieldGroup originalGroup, SearchFieldGroup replacementGroup)
        {
            int index = _searchGroups.IndexOf(originalGroup);

            // A replacement equal to the current group is skipped, which keeps the modified date
            // unchanged.
            if (index > -1 && !_searchGroups[index].Equals(replacementGroup))
            {
                _searchGroups[index] = replacementGroup;
                ResetModifiedDate();
            }
        }

        /// <summary>
        /// Finds the operator by id rather than by equality, so an edited copy of the original
        /// still locates its slot.
        /// </summary>
        internal void UpdateSearchOperator(SearchOperator originalOperator, SearchOperator replacementOperator)
        {
            // FindIndex returns -1 when no operator has the id, and the next check then skips the
            // update.
            int index = _searchOperators.FindIndex(sop => sop.id == originalOperator.id);

            if (index > -1 && index < searchOperators.Count && !_searchOperators[index].Equals(replacementOperator))
            {
                _searchOperators[index] = replacementOperator;
                ResetModifiedDate();
            }
        }        

        /// <summary>
        /// Passes the id and status to every group, leaving each group to decide whether it holds
        /// that field.
        /// </summary>
        internal void EnableOrDisableSearchField(Guid id, bool enabledStatus)
        {
            foreach (var group in _searchGroups)
            {
                group.EnableOrDisableSearchField(id, enabledStatus);
            }
        }

        /// <summary>
        /// Passes the entity id and supportContent to each operator in turn, so the cleanup covers
        /// every operator of this profile.
        /// </summary>
        internal void RemoveEntityLinkReferences(Guid entityID, SupportContent supportContent)
        {
            foreach (var op in _searchOperators)
            {
                op.RemoveEntityLinkReferences(entityID, supportContent);
            }
        }

        /// <summary>
        /// Gives each operator the original and updated entity and the action link ids to keep;
        /// what each operator replaces is decided inside SearchOperator.
        /// </summary>
        internal void ReplaceEntityActionReferences(OperatorEntity originalEntity, OperatorEntity updatedEntity, List<Guid> actionLinkIDsToInclude)
        {
            foreach (var op in _searchOperators)
            {
                op.ReplaceEntityActionReferences(originalEntity, updatedEntity, actionLinkIDsToInclude);
            }
        }
        
        /// <summary>
        /// Wires each operator's own children first, then makes operator and field changes reset
        /// this profile's modified date; calling it twice attaches a second handler to each.
        /// </summary>
        internal void SubscribeEvents()
        {
            foreach (SearchOperator op in searchOperators)
            {
                op.SubscribeEvents();
                // Subscribing after op.SubscribeEvents means the operator is already wired when
                // this profile starts listening to it.
                op.ContentChanged += new EventHandler<EventArgs>(SubObject_ContentChanged);
            }

            foreach (var searchField in GetAllSearchFields())
            {
                searchField.ContentChanged += new EventHandler<EventArgs>(SubObject_ContentChanged);
            }
        }

        /// <summary>
        /// Moves an operator one place up or down and returns its new index; at an edge or in a
        /// one-item list it returns the unchanged index, and a direction other than Up or Down
        /// returns -1 without moving anything.
        /// </summary>
        internal int ChangeSearchOperatorIndex(SearchOperator op, Direction direction)
        {
            int newIndex = -1;
            int index = _searchOperators.IndexOf(op);

            // Example: with three operators the one at index 2 moving Down returns 2 unchanged,
            // while the one at index 1 moving Down is removed and reinserted at 2.
            if ((index == 0 && direction == Direction.Up) || (index == _searchOperators.Count - 1 && direction == Direction.Down))
            {
                return index;
            }

            if (_searchOperators.Count == 1)
            {
                //cannot adjust index
                return index;
            }

            if (direction == Direction.Up)
            {
                newIndex = index - 1;
            }
            else if (direction == Direction.Down)
            {
                newIndex = index + 1;
            }

            // newIndex is still -1 only if neither direction branch ran above.
            if (newIndex == -1)
            {
                return newIndex;
            }
            else
            {
                _searchOperators.RemoveAt(index);
                _searchOperators.Insert(newIndex, op);
                // Attaches the profile's handler once more after the move, alongside any handler
                // attached earlier by SubscribeEvents.
                op.ContentChanged += new EventHandler<EventArgs>(SubObject_ContentChanged);
            }

            return newIndex;
        }

        /// <summary>
        /// Handler for operator and field events; any child change only refreshes this profile's
        /// modified date.
        /// </summary>
        private void SubObject_ContentChanged(object sender, EventArgs e)
        {
            ResetModifiedDate();
        }

        private void ResetModifiedDate()
        {
            _modifiedDate = DateTime.Now.ToUniversalTime();
        }
        #endregion

        #region clone method
        /// <summary>
        /// Exact copy under the same name and code, with no supportContent.
        /// </summary>
        internal SearchProfile DeepClone()
        {
            return DeepClone(true);
        }

        /// <summary>
        /// Passes null supportContent, so even with exactCopy false the non-exact branch is skipped
        /// and the id stays the same.
        /// </summary>
        internal SearchProfile DeepClone(bool exactCopy)
        {
            return DeepClone(_name, _code, null, exactCopy);
        }

        /// <summary>
        /// Round-trips the profile through JSON to get independent copies of its public state, then
        /// applies the new name and, when given, the new code.
        /// </summary>
        internal SearchProfile DeepClone(string newName, string code, SupportContent supportContent, bool exactCopy)
        {
            var serializer = new JavaScriptSerializer();
            var serialisedObject = serializer.Serialize(this);
            var deserialisedObject = (SearchProfile)serializer.Deserialize(serialisedObject, typeof(SearchProfile));
            // The name is always replaced, and the setter resets the clone's modified date when
            // the new name differs from the old one.
            deserialisedObject.name = newName;

            if (!string.IsNullOrEmpty(code))
            {
                deserialisedObject.code = code;
            }

            // Only the non-exact path with supportContent gives the clone a new id and rebuilds
            // its groups and operators from each item's own non-exact DeepClone.
            if (!exactCopy && supportContent != null)
            {
                deserialisedObject.id = Guid.NewGuid();

                // Clearing first drops the serialised copies, so the clone holds only the freshly
                // cloned groups built from this profile's list.
                deserialisedObject.searchGroups.Clear();

                foreach (var item in _searchGroups)
                {
                    deserialisedObject.AddSearchFieldGroup(item.DeepClone(false));
                }

                deserialisedObject._searchOperators.Clear();

                foreach (var op in _searchOperators)
                {
                    deserialisedObject.AddSearchOperator(op.DeepClone(false, supportContent));
                }
            }

            return deserialisedObject;
        }
        #endregion
    }

    /// <summary>
    /// Ordered collection of profiles; its JSON form also carries schemaID, read from the project
    /// resources.
    /// </summary>
    [Serializable]
    public class SearchProfiles
    {
        /// <summary>
        /// This represents a unique number that allowing a ZalbeRio Connector package solution file to be identifiable
        /// If this number does not equal to that stored within a package solution file, it may not be imported
        /// via ZalbeRio CRM package manager.
        /// </summary>
        public string schemaID { get { return _schemaID; } }

        /// <summary>
        /// Profile order matters because Equals compares profiles by position.
        /// </summary>
        private List<SearchProfile> _searchProfiles = new List<SearchProfile>();

        /// <summary>
        /// Set by the field initializer; the property has no setter, so deserialisation cannot
        /// overwrite it.
        /// </summary>
        private string _schemaID = BrideVan.SolutionManager.Properties.Resources.SchemaID;

        public List<SearchProfile> searchProfiles { get { return _searchProfiles; } set { _searchProfiles = value; } }

        /// <summary>
        /// Compares the profile lists by count and then by position using SearchProfile.Equals;
        /// schemaID is not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SearchProfiles)
            {
                var stateSearchProfiles = (SearchProfiles)obj;

                if (_searchProfiles.Count != stateSearchProfiles.searchProfiles.Count)
                {
                    return false;
                }

                for (int i = 0; i < _searchProfiles.Count; i++)
                {
                    if (!_searchProfiles[i].Equals(stateSearchProfiles.searchProfiles[i]))
                    {
                        return false;
                    }
                }

                return true;
            }

            return base.Equals(obj);
        }

        #region internal methods
        /// <summary>
        /// Deep copy by JSON round trip; the copy has no event handlers until SubscribeEvents is
        /// called on it.
        /// </summary>
        internal SearchProfiles DeepClone()
        {
            var serializer = new JavaScriptSerializer();
            var serialisedObject = serializer.Serialize(this);
            return serializer.Deserialize<SearchProfiles>(serialisedObject);
        }

        internal void Add(SearchProfile profile)
        {
            _searchProfiles.Add(profile);
        }

        /// <summary>
        /// Deletes the profile's operators one at a time so each one gets its entity-link cleanup,
        /// then removes the profile; a null profile is ignored.
        /// </summary>
        internal void Delete(SearchProfile profile, SupportContent supportContent)
        {
            if (profile != null)
            {
                // Runs from the last operator to the first because DeleteSearchOperator removes
                // from the same list being indexed.
                for (int i = profile.searchOperators.Count - 1; i >= 0; i--)
                {
                    profile.DeleteSearchOperator(profile.searchOperators[i], supportContent);
                }

                _searchProfiles.Remove(profile);
            }
        }

        /// <summary>
        /// Serialises the whole collection, including schemaID and every nested public property.
        /// </summary>
        internal string SerialiseToJson()
        {
            var serializer = new JavaScriptSerializer();
            return serializer.Serialize(this);
        }

        /// <summary>
        /// The == comparison is ordinal and case-sensitive, and with duplicate codes the first
        /// profile wins; no match returns null.
        /// </summary>
        internal SearchProfile GetProfileByCode(string code)
        {
            foreach (SearchProfile profile in _searchProfiles)
            {
                if (profile.code == code)
                {
                    return profile;
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the same exact code match as GetProfileByCode and returns -1 when nothing matches.
        /// </summary>
        internal int GetIndexOfProfileByCode(string code)
        {
            for (int i = 0; i < _searchProfiles.Count; i++)
            {
                if (_searchProfiles[i].code == code)
                {
                    return i;
                }
            }

            return -1;
        }        

        internal SearchProfile GetProfileByID(Guid id)
        {
            foreach (SearchProfile profile in _searchProfiles)
            {                
                if (profile.id == id)
                {
                    return profile;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Must be called after loading or cloning the collection so that child edits reset each
        /// profile's modified date again.
        /// </summary>
        internal void SubscribeEvents()
        {
            foreach (SearchProfile profile in _searchProfiles)
            {
                profile.SubscribeEvents();
            }
        }

        internal void RemoveEntityLinkReferences(Guid entityID, SupportContent supportContent)
        {
            foreach (SearchProfile profile in _searchProfiles)
            {
                profile.RemoveEntityLinkReferences(entityID, supportContent);
            }
        }

        internal void ReplaceEntityActionReferences(OperatorEntity originalEntity, OperatorEntity updatedEntity, List<Guid> actionLinkIDsToInclude)
        {
            foreach (SearchProfile profile in _searchProfiles)
            {
                profile.ReplaceEntityActionReferences(originalEntity, updatedEntity, actionLinkIDsToInclude);
            }
        }

        internal bool Exists(string code)
        {
            foreach (SearchProfile item in _searchProfiles)
            {
                if (item.code == code)
                { return true; }
            }

            return false;
        }

        internal List<string> GetListOfSearchProfileCodes()
        {
            List<string> results = new List<string>();

            foreach (SearchProfile item in _searchProfiles)
            {
                results.Add(item.code);
            }

            return results;
        }

        /// <summary>
        /// Keeps the replacement at the original's position; if the original is not in the list the
        /// replacement is appended.
        /// </summary>
        internal void ReplaceProfile(SearchProfile originalProfile, SearchProfile replacementProfile)
        {
            int originalIndex = -1;

            if (_searchProfiles.Contains(originalProfile))
            {
                originalIndex = _searchProfiles.IndexOf(originalProfile);
            }

            // Example: replacing B in [A, B, C] gives index 1, removal gives [A, C], and the
            // insert gives [A, X, C].
            _searchProfiles.Remove(originalProfile);

            if (originalIndex > -1 && originalIndex <= _searchProfiles.Count)
            {
                _searchProfiles.Insert(originalIndex, replacementProfile);
            }
            else
            {
                _searchProfiles.Add(replacementProfile);
            }
        }

        /// <summary>
        /// Marks every profile and every operator as vanilla; the vanillaDefinition setters do not
        /// reset modified dates, so this is not recorded as an edit.
        /// </summary>
        internal void ResetVanillaFlags()
        {
            #region reset vanilla flags for profiles and operators
            foreach (SearchProfile profile in searchProfiles)
            {
                profile.vanillaDefinition = true;

                foreach (SearchOperator op in profile.searchOperators)
                {
                    op.vanillaDefinition = true;
                }
            }
            #endregion
        }
        #endregion
    }

    /// <summary>
    /// Wrapper class for passing the type of profile being added.
    /// This works with the subscription model where a user control subscribes to the
    /// update event, replies to the update event and cares of the update with an action of its own.
    /// </summary>
    class AddSearchProfileEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to Unknown until the constructor stores the requested type.
        /// </summary>
        private SearchProfileType type = SearchProfileType.Unknown;

        internal AddSearchProfileEventArgs(SearchProfileType type)
        {
            this.type = type;
        }

        internal SearchProfileType Type
        {
            get { return type; }
        }
    }

    /// <summary>
    /// Wrapper class for passing the profile being updated and the action taking place.
    /// This works with the subscription model where a user control subscribes to the
    /// update event, replies to the update event and cares of the update with an action of its own.
    /// </summary>
    class SearchProfileUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Read-only once built: the profile, the action taken on it and the supporting content are
        /// fixed by the constructor.
        /// </summary>
        private SearchProfile updatedProfile;
        private ActionType actionType;
        private SupportContent supportContent;

        internal SearchProfileUpdatedEventArgs(SearchProfile profile, ActionType actionType, SupportContent supportContent)
        {
            updatedProfile = profile;
            this.actionType = actionType;
            this.supportContent = supportContent;
        }

        internal SearchProfile UpdatedProfile
        {
            get { return updatedProfile; }
        }

        internal ActionType ActionType
        {
            get { return actionType; }
        }

        internal SupportContent SupportContent
        {
            get
            {
                return supportContent;
            }
        }
    }

    /// <summary>
    /// One suppression entry described by text ids, an id type and a description; its setters raise
    /// ContentChanged only on a real change.
    /// </summary>
    [Serializable]
    public class SuppressionItem
    {
        private Guid _id = System.Guid.NewGuid();
        private string _systemID = string.Empty;
        private string _entityType = string.Empty;
        private string _entityID = string.Empty;
        private string _relatedHostFieldID = string.Empty;
        private SuppressionItemEntityIDType _entityIDType;
        private string _description = string.Empty;

        public SuppressionItem()
        {
        }

        public SuppressionItem(SearchProfileType parentProfileType)
        {
            switch (parentProfileType)
            {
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

        #region properties            
        /// <summary>
        /// Setting the id raises no event, and Equals ignores the id.
        /// </summary>
        public Guid id { get { return _id; } set { _id = value; } }

        public string systemID { get { return _systemID; } set { if (_systemID != value) { _systemID = value; RaiseContentChanged(); } } }

        public string entityType { get { return _entityType; } set { if (_entityType != value) { _entityType = value; RaiseContentChanged(); } } }

        public string entityID { get { return _entityID; } set { if (_entityID != value) { _entityID = value; RaiseContentChanged(); } } }

        public string relatedHostFieldID { get { return _relatedHostFieldID; } set { if (_relatedHostFieldID != value) { _relatedHostFieldID = value; RaiseContentChanged(); } } }

        public SuppressionItemEntityIDType entityIDType { get { return _entityIDType; } set { if (_entityIDType != value) { _entityIDType = value; RaiseContentChanged(); } } }

        public string description { get { return _description; } set { if (_description != value) { _description = value; RaiseContentChanged(); } } }
        #endregion  

        /// <summary>
        /// Compares the six descriptive fields only, so two items with different ids but the same
        /// values are equal; non-items fall back to object equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SuppressionItem)
            {
                SuppressionItem item = (SuppressionItem)obj;
                if (item.systemID != _systemID ||                    
                    item.entityType != _entityType ||
                    item.entityID != _entityID ||
                    item.relatedHostFieldID != _relatedHostFieldID ||
                    item.entityIDType != _entityIDType ||
                    item.description != _description)
                {
                    return false;
                }                
                return true;
            }

            return base.Equals(obj);
        }

        #region internal methods
        /// <summary>
        /// Exact copy that keeps the same id.
        /// </summary>
        internal SuppressionItem DeepClone()
        {
            return DeepClone(true);
        }

        /// <summary>
        /// JSON round trip of the public properties; with exactCopy false the copy gets a new id,
        /// and the copy has no event handlers.
        /// </summary>
        internal SuppressionItem DeepClone(bool exactCopy)
        {
            var serializer = new JavaScriptSerializer();
            var serialisedObject = serializer.Serialize(this);
            var deserialisedObject = (SuppressionItem)serializer.Deserialize(serialisedObject, typeof(SuppressionItem));

            if (!exactCopy)
            {
                deserialisedObject.id = Guid.NewGuid();
            }

            return deserialisedObject;
        }

        #region subscription event methods
        /// <summary>
        /// Raised by the setters after a value changes; a parent has to subscribe to be told of
        /// edits.
        /// </summary>
        internal event EventHandler<EventArgs> ContentChanged;

        private void RaiseContentChanged()
        {
            EventArgs eventArgs = new EventArgs();
            this.OnContentChanged(eventArgs);
        }

        private void OnContentChanged(EventArgs args)
        {
            // Copying the delegate into a local first means a handler removed between the null
            // check and the call cannot make the call fail.
            EventHandler<EventArgs> contentChangedEvent = this.ContentChanged;
            if (contentChangedEvent != null)
            {
                contentChangedEvent(this, args);
            }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Payload for a suppression item event: the item and the action taken, both fixed by the
    /// constructor.
    /// </summary>
    class SuppressionItemUpdatedEventArgs : EventArgs
    {
        private SuppressionItem updatedSuppressionItem;
        private ActionType actionType;

        internal SuppressionItemUpdatedEventArgs(SuppressionItem updatedSuppressionItem, ActionType actionType)
        {
            this.updatedSuppressionItem = updatedSuppressionItem;
            this.actionType = actionType;
        }

        internal SuppressionItem UpdatedSuppressionItem
        {
            get { return updatedSuppressionItem; }
        }

        internal ActionType ActionType
        {
            get { return actionType; }
        }
    }

    /// <summary>
    /// Mutable row, column and optional label; the setters accept any integers.
    /// </summary>
    class LayoutPosition
    {
        /// <summary>
        /// Row and column both default to 1 and the label to empty when the parameterless or
        /// two-argument constructor is used.
        /// </summary>
        private int row = 1;
        private int column = 1;
        private string label = string.Empty;

        internal LayoutPosition()
        {

        }

        internal LayoutPosition(int row, int column)
        {
            this.row = row;
            this.column = column;
        }

        internal LayoutPosition(int row, int column, string label)
        {
            this.row = row;
            this.column = column;
            this.label = label;
        }

        internal int Row
        {
            get { return row; }
            set { row = value; }
        }

        internal int Column
        {
            get { return column; }
            set { column = value; }
        }

        internal string Label
        {
            get { return label; }
            set { label = value; }
        }
    }
}
