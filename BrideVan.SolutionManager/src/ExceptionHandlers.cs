/*
 * Reports unexpected exceptions in three ways: an entry in the Windows Application event log, a
 * line through the OS debug output, and a modal error dialog. DisplayException can be called
 * directly, while UnhandledException and ApplicationThreadException have the signatures of the
 * AppDomain unhandled-exception and Windows Forms thread-exception handlers. All three follow the
 * same sequence, so a change to the logging step has to be made in each. Two exception types, for
 * missing CRM entities and for missing manifest solutions, are declared here too.
 */
using System;
using BrideVan.Components.Dynamics;


namespace BrideVan.SolutionManager
{
    static class ApplicationExceptionHandlers
    {
        /// <summary>
        /// Used as the event log source name; it is registered under the Application log the first
        /// time it is missing.
        /// </summary>
        private const string LoggingApplicationName = "BrideVan Solution Manager";

        /// <summary>
        /// P/Invoke into the Win32 OutputDebugString, which sends the text to an attached debugger
        /// or a debug-output viewer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern void OutputDebugString(string lpOutputString);

        internal static void DisplayException(Exception ex)
        {
            // The message carries the full ex.ToString(), with stack trace and inner exceptions,
            // after a blank line.
            string message = string.Format("Application Unhandled Exception - This application experienced the following unhandled exception:{0}{0}{1}", Environment.NewLine, ex.ToString());

            try
            {
                // Creating an event source needs administrative rights; without them a
                // SecurityException (UnauthorizedAccessException under Mono) is swallowed and the
                // user still gets the debug output and the dialog.
                if (!(System.Diagnostics.EventLog.SourceExists(ApplicationExceptionHandlers.LoggingApplicationName)))
                {
                    System.Diagnostics.EventLog.CreateEventSource(ApplicationExceptionHandlers.LoggingApplicationName, "Application");
                }

                System.Diagnostics.EventLog.WriteEntry(ApplicationExceptionHandlers.LoggingApplicationName, message, System.Diagnostics.EventLogEntryType.Error, 0, 4);
            }
            catch (System.Security.SecurityException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }

            // Runs whether or not the event log write succeeded.
            OutputDebugString(message);
            frmApplicationException frm = new frmApplicationException(ex);
            // ShowDialog blocks until the user closes the dialog, and a form shown this way is not
            // disposed on close, hence the Dispose that follows.
            frm.ShowDialog();
            frm.Dispose();
        }

        internal static void UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            // ExceptionObject is typed as object, and this cast assumes that an Exception was
            // thrown.
            Exception ex = (Exception)args.ExceptionObject;

            string message = string.Format("Application Unhandled Exception - This application experienced the following unhandled exception:{0}{0}{1}", Environment.NewLine, ex.ToString());

            // As in DisplayException, a missing log source without rights is passed over.
            try
            {
                if (!(System.Diagnostics.EventLog.SourceExists(ApplicationExceptionHandlers.LoggingApplicationName)))
                {
                    System.Diagnostics.EventLog.CreateEventSource(ApplicationExceptionHandlers.LoggingApplicationName, "Application");
                }

                System.Diagnostics.EventLog.WriteEntry(ApplicationExceptionHandlers.LoggingApplicationName, message, System.Diagnostics.EventLogEntryType.Error, 0, 4);
            }
            catch (System.Security.SecurityException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }

            OutputDebugString(message);
            // Both branches show the same dialog, so terminating and non-terminating exceptions
            // are presented alike; when terminating, the runtime ends the process after the
            // handler returns.
            if (args.IsTerminating == true)
            {
                frmApplicationException frm = new frmApplicationException(ex);
                frm.ShowDialog();
                frm.Dispose();
            }
            else
            {
                frmApplicationException frm = new frmApplicationException(ex);
                frm.ShowDialog();
                frm.Dispose();
            }
        }

        /// <summary>
        /// With this signature it can serve as an Application.ThreadException handler, and in that
        /// role the message loop goes on after the dialog closes.
        /// </summary>
        internal static void ApplicationThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Exception ex = e.Exception;

            // Same layout as in the other handlers, but the heading names a threading exception,
            // so the log entries can be told apart.
            string message = string.Format("Application Threading Exception - This application experienced the following threading exception:{0}{0}{1}", Environment.NewLine, ex.ToString());

            // As in DisplayException, a missing log source without rights is passed over.
            try
            {
                if (!(System.Diagnostics.EventLog.SourceExists(ApplicationExceptionHandlers.LoggingApplicationName)))
                {
                    System.Diagnostics.EventLog.CreateEventSource(ApplicationExceptionHandlers.LoggingApplicationName, "Application");
                }

                System.Diagnostics.EventLog.WriteEntry(ApplicationExceptionHandlers.LoggingApplicationName, message, System.Diagnostics.EventLogEntryType.Error, 0, 4);
            }
            catch (System.Security.SecurityException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }

            OutputDebugString(message);
            frmApplicationException frm = new frmApplicationException(ex);
            frm.ShowDialog();
            frm.Dispose();
        }
    }

    /// <summary>
    /// Offers the three standard Exception constructors, so an inner cause can be wrapped.
    /// </summary>
    public class CRMEntityNotFoundException : Exception
    {
        public CRMEntityNotFoundException() { }
        public CRMEntityNotFoundException(string message) : base(message) { }
        public CRMEntityNotFoundException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Has only the message constructor, so a message is required when it is thrown.
    /// </summary>
    public class ManifestSolutionNotFoundException : Exception
    {
        public ManifestSolutionNotFoundException(string message) : base(message) { }
    }
}
