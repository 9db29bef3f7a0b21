/*
 * Reports application exceptions, and turns one kind of WCF security fault into a clearer
 * exception. Each of the three reporting methods formats a message, writes it as an error to the
 * Windows Application event log under one fixed source, and creates that source first if it is
 * missing. It then echoes the message to an attached debugger and blocks on a modal
 * frmApplicationException dialog until the user closes it. TranslateUsernamePasswordException only
 * inspects and rewraps an exception and shows nothing.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Threading;
using System.Security.Authentication;

namespace BrideVan.Components.Dynamics
{
    internal static class ApplicationExceptionHandlers
    {
        /// <summary>
        /// Win32 call that sends the message to any attached debugger or debug-output viewer, so
        /// the text is visible even when event logging was skipped.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "OutputDebugString")]
        private static extern void OutputDebugString(string lpOutputString);

        private const string LoggingApplicationName = "BrideVan Dynamics CRM Service Manager";

        /// <summary>
        /// For exceptions the caller has already caught; ex is formatted through its ToString
        /// output, so the message carries type, text and stack trace.
        /// </summary>
        internal static void DisplayException(System.Exception ex)
        {
            string msg = string.Format("Application Unhandled Exception - This application experienced the following unhandled exception:{0}{0}{1}",
                       Environment.NewLine, ex);
            try
            {
                // Checking and creating an event source needs rights the process may lack; a
                // SecurityException here or from the write skips logging only, and the debug
                // output and dialog still happen.
                if (!EventLog.SourceExists(LoggingApplicationName))
                {
                    EventLog.CreateEventSource(LoggingApplicationName, "Application");
                }
                EventLog.WriteEntry(LoggingApplicationName, msg, EventLogEntryType.Error, 0, (short)4);
            }
            catch (SecurityException)
            {
            }
            OutputDebugString(msg);

            var form = new frmApplicationException(ex);
            form.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // once the user dismisses it.
            form.Dispose();
        }

        /// <summary>
        /// Signature fits AppDomain.UnhandledException; the event carries the exception as object,
        /// so it is cast to Exception before formatting.
        /// </summary>
        internal static void UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            System.Exception ex = (System.Exception)args.ExceptionObject;
            string msg = String.Format("Application Unhandled Exception - This application experienced the following unhandled exception:{0}{0}{1}",
                       Environment.NewLine, ex);

            try
            {
                if (!EventLog.SourceExists(LoggingApplicationName))
                {
                    EventLog.CreateEventSource(LoggingApplicationName, "Application");
                }
                EventLog.WriteEntry(LoggingApplicationName, msg, EventLogEntryType.Error, 0, (short)4);
            }
            catch (SecurityException)
            {
                //   Might Happen if not executed with administrator privileges
            }
            OutputDebugString(msg);

            if (args.IsTerminating)
            {
                var form = new frmApplicationException(ex);
                form.ShowDialog();
                form.Dispose();
            }
            else
            {
                var form = new frmApplicationException(ex);
                form.ShowDialog();
                form.Dispose();
            }
        }

        /// <summary>
        /// Signature fits Application.ThreadException; apart from the wording of the message it
        /// reports exactly like DisplayException.
        /// </summary>
        internal static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            System.Exception ex = e.Exception;
            string msg = string.Format("Application Threading Exception - This application experienced the following threading exception:{0}{0}{1}",
                       Environment.NewLine, ex);

            try
            {
                if (!EventLog.SourceExists(LoggingApplicationName))
                {
                    EventLog.CreateEventSource(LoggingApplicationName, "Application");
                }
                EventLog.WriteEntry(LoggingApplicationName, msg, EventLogEntryType.Error, 0, (short)4);
            }
            catch (SecurityException)
            {
                //   Might Happen if not executed with administrator privileges
            }
            OutputDebugString(msg);

            var form = new frmApplicationException(ex);
            form.ShowDialog();
            form.Dispose();
        }


        // If the threading exception was due to an incorrect username and password then translate the exception to something more understandable
        internal static System.Exception TranslateUsernamePasswordException(System.Exception exceptionToTranslate)
        {
            // Returns an AuthenticationException wrapping the original only for a
            // MessageSecurityException whose inner exception is a FaultException whose fault code
            // has a subcode named FailedAuthentication; every other input, including null, comes
            // back unchanged.
            if (exceptionToTranslate is MessageSecurityException)
            {
                var ier = (MessageSecurityException)exceptionToTranslate;

                if (ier.InnerException != null)
                {
                    if (ier.InnerException is FaultException)
                    {
                        var fe = (FaultException)ier.InnerException;

                        if (fe.Code != null && fe.Code.SubCode != null)
                        {
                            if (fe.Code.SubCode.Name == ("FailedAuthentication"))
                            {
                                return new AuthenticationException("Authentication failed", exceptionToTranslate);
                            }
                        }
                    }
                }
            }

            return exceptionToTranslate;
        }
    }
}
