using System;
using System.Windows.Forms;

namespace BrideVan.TNSDataLoader
{
    static class Program
    {
        /// <summary>
        /// The login window connects and then opens the main window, TNSDataLoader.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LoginForm());
        }
    }
}
