using System.Linq;
using System.Windows.Forms;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    /// <summary>
    /// Stops a double-click from toggling an item's checkbox, while single clicks and the space key
    /// still toggle it.
    /// </summary>
    internal class NoDoubleClickAutoCheckListView : ListView
    {
        #region Members - Checkbox double click clean up

        // override for OnMouseDown
        private bool checkFromDoubleClick = false;

        /// <summary>
        /// Clicks greater than 1 marks the second click of a double-click. The flag is set before
        /// base runs, because base raises ItemCheck.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // if double clicked, we need to prevent the auto checkbox from happening (via ItemCheck override)
            if (e.Button == MouseButtons.Left && e.Clicks > 1)
                this.checkFromDoubleClick = true;

            // call base
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Any key press clears a pending flag, so a space toggle after a double-click is not
        /// swallowed.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // reset for space key
            this.checkFromDoubleClick = false;

            // call base
            base.OnKeyDown(e);
        }

        protected override void OnItemCheck(ItemCheckEventArgs e)
        {
            // this is the clean up code
            if (this.checkFromDoubleClick)
            {
                // Keeping the current value cancels the toggle. The flag is then cleared so only
                // one check change is suppressed.
                e.NewValue = e.CurrentValue;
                this.checkFromDoubleClick = false;
            }
            else
            {
                // call base
                base.OnItemCheck(e);
            }
        } 
        #endregion
    }
}
