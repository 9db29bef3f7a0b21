using System.Windows.Forms;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    /// <summary>
    /// The search profiles section page. Its page is not in this code base; the type is what
    /// CustomToolStripButton tests a section's page against, to refresh the profiles' JSON on a
    /// connectivity change.
    /// </summary>
    public class ProfilesManagerForm : Form
    {
    }
}
