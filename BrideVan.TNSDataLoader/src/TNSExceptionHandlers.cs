using System;
using System.Windows.Forms;
using BrideVan.Components.Dynamics;
using BrideVan.TNSDataLoader;

namespace BrideVan.SolutionManager.ExceptionHandling
{
    /// <summary>
    /// Shows an exception to the user and writes it to the program's log (Trace).
    /// </summary>
    internal static class TNSExceptionHandlers
    {
        /// <summary>
        /// Also called from worker threads: the dialog is then shown on the thread of the first
        /// open window.
        /// </summary>
        internal static void DisplayException(Exception ex)
        {
            Unity.Log(string.Format("Application Exception - This application experienced the following exception:{0}{0}{1}", Environment.NewLine, ex.ToStringWithFaultDetails()));

            MethodInvoker show = () =>
            {
                using (frmApplicationException frm = new frmApplicationException(ex))
                {
                    frm.ShowDialog();
                }
            };

            Form mainForm = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (mainForm != null && mainForm.InvokeRequired)
            {
                mainForm.Invoke(show);
            }
            else
            {
                show();
            }
        }
    }
}
