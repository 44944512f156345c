using System;
using System.IO;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Energy.Siguard.Engineer.Common.Library
{
    /// <summary>
    /// Writes through the Enterprise Library Logger under category "General" and also sends every
    /// message to Trace. Information entries are dropped unless debug mode is on; all other
    /// severities always pass.
    /// </summary>
    public static class ErrorInfoLog
    {
        /// <summary>
        /// Uses the same filter as the log writers, so Information messages reach trace listeners
        /// only in debug mode.
        /// </summary>
        private static void TraceMessage(string message, TraceEventType severity)
        {
            // write to System Debug Console only if Debug Mode is engaged or it is not just information
            if (severity != TraceEventType.Information || CommandLineHelper.IsDebugMode)
            {
                Trace.WriteLine(message);
            }
        }
        public static void LogException(string message, Exception ex, TraceEventType severity)
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry logEntry = new Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry();
            // don't write to log if it is just info information
            // but we may write to log in case of debug mode
            if (severity != TraceEventType.Information || CommandLineHelper.IsDebugMode)
            {
                // ex must not be null, because ConcatInnerExceptions reads ex.InnerException
                // directly.
                string logMessage = ConcatInnerExceptions(null, ex);
                if (String.IsNullOrEmpty(message))
                {
                    logEntry.Message = logMessage;
                }
                else
                {
                    logEntry.Message = message + Environment.NewLine + logMessage;
                }
                logEntry.Categories.Add("General");
                logEntry.Severity = severity;
                // Only IOException is caught here, so any other failure from Logger.Write reaches
                // the caller. LogMessage catches every exception instead.
                try
                {
                    // unexpected excepetion should be logged to the Event Viewer
                    Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(logEntry);
                }
                catch (IOException)
                {
                    // do not log second time if we have pb with write to event log
                    TraceMessage("It is imposible to write to event log", TraceEventType.Error);
                }
            }
            // The message is still traced after a failed log write.
            TraceMessage(logEntry.Message, severity);
        }

        /// <summary>
        /// Recurses to the innermost exception first, so the text runs from innermost to outermost,
        /// each as message then stack trace. For A wrapping B the result is B message, B stack, A
        /// message, A stack. The recursion depth equals the length of the chain.
        /// </summary>
        private static string ConcatInnerExceptions(string message, Exception ex)
        {
            // find last inner exception
            if (ex.InnerException != null)
            {
                message = ConcatInnerExceptions(message, ex.InnerException);
                message += Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace;
            }
            else
            {
                if (!string.IsNullOrEmpty(message))
                {
                    message += Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace;
                }
                else
                {
                    message = ex.Message + Environment.NewLine + ex.StackTrace;
                }
            }
            return message;
        }

        public static void LogException(Exception ex, TraceEventType severity)
        {
            LogException(null, ex, severity);
        }

        /// <summary>
        /// Catches every exception so that logging a message never throws out of the caller's error
        /// path.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
           Justification = "Exception can be any kind. Error traced.")]
        public static void LogMessage(string message, TraceEventType severity)
        {
            // don't write to log if it is just info information but we may write to log in case of debug mode
            if (severity != TraceEventType.Information || CommandLineHelper.IsDebugMode)
            {
                Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry logEntry = new Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry();
                logEntry.Message = message;
                logEntry.Categories.Add("General");
                logEntry.Severity = severity;
                try
                {
                    // unexpected excepetion should be logged to the Event Viewer
                    Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(logEntry);
                }
                catch (Exception)
                {
                    // do not log second time if we have pb with write to event log
                    TraceMessage("It is imposible to write to event log", TraceEventType.Error);
                }
            }
            TraceMessage(message, severity);
        }
    }
}
