/*
 * Carries the data for three kinds of change notices in the search editor. The first is an entity
 * update with its before and after states. The second is a set of retrieved profile and
 * support-content strings for a region. The third is a changed match-dictionary field name. Each
 * class takes its values only through its constructor and exposes them through getters, so a
 * handler cannot reassign them. The entity-update class has two constructors: one records a list
 * of action link IDs and leaves both links null, the other records the original and updated links
 * and keeps the empty list default.
 */
using System;
using System.Collections.Generic;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    #region Classes: Searching Events

    // EntityUpdatedEventArgs
    internal class EntityUpdatedEventArgs : EventArgs
    {
        private ActionType actionType;
        private OperatorEntity updatedEntity;
        private OperatorEntity originalEntity;
        private OperatorEntityLink originalEntityLink;
        private OperatorEntityLink updatedEntityLink;
        private SupportContent updatedSupportContent;
        /// <summary>
        /// Starts empty, so args built by the link constructor still hand out a list rather than
        /// null.
        /// </summary>
        private List<Guid> actionLinkIDsToInclude = new List<Guid>();

        internal EntityUpdatedEventArgs(OperatorEntity originalEntity, OperatorEntity updatedEntity, SupportContent supportContent, ActionType actionType, List<Guid> actionLinkIDsToInclude)
        {
            this.actionType = actionType;
            this.updatedEntity = updatedEntity;
            this.originalEntity = originalEntity;
            // Keeps the caller's list reference itself rather than a copy, so later changes to
            // that list show through ActionLinkIDsToInclude.
            this.actionLinkIDsToInclude = actionLinkIDsToInclude;
            this.updatedSupportContent = supportContent;
        }

        /// <summary>
        /// Used when a link change accompanies the entity change; ActionLinkIDsToInclude stays the
        /// empty default list here.
        /// </summary>
        internal EntityUpdatedEventArgs(OperatorEntity originalEntity, OperatorEntity updatedEntity, SupportContent supportContent, ActionType actionType, OperatorEntityLink originalEntityLink, OperatorEntityLink updatedEntityLink)
        {
            this.actionType = actionType;
            this.updatedEntity = updatedEntity;
            this.originalEntity = originalEntity;
            this.originalEntityLink = originalEntityLink;
            this.updatedEntityLink = updatedEntityLink;
            this.updatedSupportContent = supportContent;
        }

        internal OperatorEntity OriginalEntity
        {
            get { return originalEntity; }
        }

        internal OperatorEntity UpdatedEntity
        {
            get { return updatedEntity; }
        }

        internal OperatorEntityLink OriginalEntityLink
        {
            get { return originalEntityLink; }
        }

        internal OperatorEntityLink UpdatedEntityLink
        {
            get { return updatedEntityLink; }
        }

        internal ActionType ActionType
        {
            get { return actionType; }
        }

        internal List<Guid> ActionLinkIDsToInclude
        {
            get { return this.actionLinkIDsToInclude; }
        }

        internal SupportContent UpdatedSupportContent
        {
            get { return updatedSupportContent; }
        }
    }

    // JSONRetrievedEventArgs
    internal class JSONRetrievedEventArgs : EventArgs
    {
        /// <summary>
        /// Region identifies which profile set the three strings belong to; nothing here checks or
        /// parses the strings.
        /// </summary>
        internal JSONRetrievedEventArgs(string inlineSearchProfiles, string generalSearchProfiles, string supportContent, ProfilesIdentifier region) 
        {
            this.InlineSearchProfiles = inlineSearchProfiles;
            this.GeneralSearchProfiles = generalSearchProfiles;
            this.SupportContent = supportContent;
            this.Region = region;
        }

        internal string InlineSearchProfiles { get; private set; }

        internal string GeneralSearchProfiles { get; private set; }

        internal string SupportContent { get; private set; }

        internal ProfilesIdentifier Region { get; private set; }
    }

    // MatchDictionaryFieldNameUpdatedEventArgs
    internal class MatchDictionaryFieldNameUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to empty, but the constructor overwrites it with whatever string is passed,
        /// including null.
        /// </summary>
        private string matchDictionaryFieldName = string.Empty;

        internal MatchDictionaryFieldNameUpdatedEventArgs(string matchDictionaryFieldName)
        {
            this.matchDictionaryFieldName = matchDictionaryFieldName;
        }

        internal string MatchDictionaryFieldName
        {
            get { return matchDictionaryFieldName; }
        }
    }

    #endregion
}
