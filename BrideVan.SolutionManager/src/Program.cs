/*
 * Starts the Windows Forms application. Both exception handlers are registered before
 * Application.Run, so errors on the UI thread and on other threads reach them. It then runs
 * MDIMain until that window closes.
 */
using System;
using System.Windows.Forms;

namespace BrideVan.SolutionManager
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += ApplicationExceptionHandlers.ApplicationThreadException;
            AppDomain.CurrentDomain.UnhandledException += ApplicationExceptionHandlers.UnhandledException;
            Application.Run(new MDIMain());
        }
    }
}
