/*
 * Carries an action change to handlers: the action before and after, and the kind of change. It
 * also holds either a flag about including the new action or the original and updated action
 * links. The values are fixed at construction and exposed read-only.
 */
using System;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    internal class OperatorEntityActionUpdatedEventArgs : EventArgs
    {
        private OperatorEntityAction originalAction;
        private OperatorEntityAction updatedAction;
        private ActionType actionType;
        private OperatorEntityActionLink originalActionLink;
        private OperatorEntityActionLink updatedActionLink;
        /// <summary>
        /// Set only by the first constructor; the link constructor leaves it false.
        /// </summary>
        private bool includeNewAction;

        /// <summary>
        /// Leaves both links null.
        /// </summary>
        internal OperatorEntityActionUpdatedEventArgs(OperatorEntityAction originalAction, OperatorEntityAction updatedAction, ActionType actionType, bool includeNewAction)
        {
            this.originalAction = originalAction;
            this.updatedAction = updatedAction;
            this.actionType = actionType;
            this.includeNewAction = includeNewAction;
        }

        /// <summary>
        /// Used when links change together with the action; IncludeNewAction then reads false.
        /// </summary>
        internal OperatorEntityActionUpdatedEventArgs(OperatorEntityAction originalAction, OperatorEntityAction updatedAction, ActionType actionType, OperatorEntityActionLink originalActionLink, OperatorEntityActionLink updatedActionLink)
        {
            this.originalAction = originalAction;
            this.updatedAction = updatedAction;
            this.actionType = actionType;
            this.originalActionLink = originalActionLink;
            this.updatedActionLink = updatedActionLink;
        }

        internal OperatorEntityAction OriginalAction
        {
            get { return originalAction; }
        }

        internal OperatorEntityAction UpdatedAction
        {
            get { return updatedAction; }
        }

        internal OperatorEntityActionLink OriginalActionLink
        {
            get { return originalActionLink; }
        }

        internal OperatorEntityActionLink UpdatedActionLink
        {
            get { return updatedActionLink; }
        }

        internal ActionType ActionType
        {
            get { return actionType; }
        }

        internal bool IncludeNewAction
        {
            get { return includeNewAction; }
        }
    }
}
