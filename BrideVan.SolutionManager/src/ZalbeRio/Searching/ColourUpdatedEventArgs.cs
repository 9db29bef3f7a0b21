using System;
using BrideVan.SolutionManager.Forms.ZalbeRio;
using BrideVan.SolutionManager.Types;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    /// <summary>
    /// Provides event data for colour changed events. This class is not intended to be used directly
    /// from your code.
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    internal class ColourUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Both are assigned only in the constructor, so handlers can read them but not replace
        /// them.
        /// </summary>
        private ZalbeRioColour updatedColour;
        private ActionType actionType;

        /// <summary>
        /// Initializes a new instance of <see cref="ColourUpdatedEventArgs"/>.
        /// </summary>
        /// <param name="updatedColour">Colour that was updated.</param>
        /// <param name="actionType">Action Type that triggered the changed event.</param>
        internal ColourUpdatedEventArgs(ZalbeRioColour updatedColour, ActionType actionType)
        {
            // Stored as given with no null check; handlers receive exactly what the raiser passed.
            this.updatedColour = updatedColour;
            this.actionType = actionType;
        }

        /// <summary>
        /// Gets the colour that was updated.
        /// </summary>
        internal ZalbeRioColour UpdatedColour
        {
            get { return updatedColour; }
        }

        /// <summary>
        /// Gets the Action Type that triggered the changed event.
        /// </summary>
        internal ActionType ActionType
        {
            get { return actionType; }
        }
    }
}
