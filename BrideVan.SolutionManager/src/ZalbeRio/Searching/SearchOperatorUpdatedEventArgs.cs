/*
 * Carries, fixed at construction, an updated search operator, the ActionType of the update and an
 * accompanying SupportContent.
 */
using System;

namespace BrideVan.SolutionManager.ZalbeRio.Searching {
    internal class SearchOperatorUpdatedEventArgs : EventArgs {

        private SearchOperator searchOperator;
        private ActionType actionType;
        private SupportContent supportContent;

        /// <summary>
        /// Stores the three arguments as given, with no null checks. The getters return them
        /// unchanged.
        /// </summary>
        internal SearchOperatorUpdatedEventArgs(SearchOperator searchOperator, ActionType actionType, SupportContent supportContent) {
            this.searchOperator = searchOperator;
            this.actionType = actionType;
            this.supportContent = supportContent;
        }

        internal SearchOperator UpdatedOperator {
            get { return searchOperator; }
        }

        internal ActionType ActionType {
            get { return actionType; }
        }

        internal SupportContent SupportContent {
            get { return supportContent; }
        }
    }
}
