/*
 * Carries a search field change to handlers: the field and group passed in and the kind of change,
 * all fixed at construction.
 */
using System;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    internal class SearchFieldUpdatedEventArgs : EventArgs
    {
        private SearchField updatedSearchField;
        private SearchFieldGroup updatedSearchFieldGroup;
        private ActionType actionType;

        /// <summary>
        /// No argument is checked, so a null field or group is stored and handed out as it is.
        /// </summary>
        internal SearchFieldUpdatedEventArgs(SearchField field, SearchFieldGroup group, ActionType actionType)
        {
            this.updatedSearchField = field;
            this.updatedSearchFieldGroup = group;
            this.actionType = actionType;
        }

        internal SearchField UpdatedSearchField
        {
            get { return updatedSearchField; }
        }

        internal SearchFieldGroup UpdatedSearchFieldGroup
        {
            get { return updatedSearchFieldGroup; }
        }

        internal ActionType ActionType
        {
            get { return actionType; }
        }
    }
}
