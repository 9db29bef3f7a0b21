using System;
using BrideVan.SolutionManager.Forms.ZalbeRio;
using BrideVan.SolutionManager.Types;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    /// <summary>
    /// Provides event data for colour list changed events. This class is not intended to be used directly
    /// from your code.
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    internal class ColourListUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// The constructor always replaces this initial instance, so UpdatedSupportContent returns
        /// exactly the argument given, null included.
        /// </summary>
        private SupportContent updatedSupportContent = new SupportContent();

        /// <summary>
        /// Initializes a new instance of <see cref="ColourListUpdatedEventArgs"/>.
        /// </summary>
        /// <param name="updatedSupportContent">Support content.</param>
        internal ColourListUpdatedEventArgs(SupportContent updatedSupportContent)
        {
            this.updatedSupportContent = updatedSupportContent;
        }

        /// <summary>
        /// Gets the updated support content associated with the updated colour list.
        /// </summary>
        /// <value>The updated support content.</value>
        internal SupportContent UpdatedSupportContent
        {
            get { return updatedSupportContent; }
        }
    }
}
