/*
 * Holds the settings of one section as plain properties that store and return values with no
 * checks: a content form, an icon, tool tip and label text, an info URL, and three dependency
 * flags.
 */
using System.Windows.Forms;
using System.Drawing;

namespace BrideVan.SolutionManager
{
    internal class AppSection
    {
        /// <summary>
        /// Setters store any value as given, including null; nothing in this class creates, shows
        /// or disposes the form.
        /// </summary>
        private System.Windows.Forms.Form contentForm;
        private System.Drawing.Image icon;
        private string toolTip;
        private string label;
        /// <summary>
        /// Both flags start false, and the uninitialized third flag also defaults to false, so a
        /// new section has no dependency set until a setter changes one.
        /// </summary>
        private bool appConnectivityDependent = false;
        private bool modalLockDependent = false;
        private string infoURL;
        private bool solutionManagerSolutionInstalledDependent;

        #region Properties
        internal System.Windows.Forms.Form ContentForm
        {
            get { return contentForm; }
            set { contentForm = value; }
        }

        internal System.Drawing.Image Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        internal string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; }
        }

        internal string Label
        {
            get { return label; }
            set { label = value; }
        }

        internal bool AppConnectivityDependent
        {
            get { return appConnectivityDependent; }
            set { appConnectivityDependent = value; }
        }

        internal bool ModalLockDependent
        {
            get { return modalLockDependent; }
            set { modalLockDependent = value; }
        }

        internal string InfoURL
        {
            get { return infoURL; }
            set { infoURL = value; }
        }

        internal bool SolutionManagerSolutionInstalledDependent
        {
            get { return solutionManagerSolutionInstalledDependent; }
            set { solutionManagerSolutionInstalledDependent = value; }
        }
        #endregion
    }
}
