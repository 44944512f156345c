/*
 * Sends messages and exception details to the Enterprise Library Logger under the "General"
 * category and echoes them to Trace. Information severity is dropped unless debug mode is on, or,
 * for messages, forceLog is set; every other severity is always written. Each entry is labelled
 * with a thread name from ThreadName, which needs SetStartupThread to be set from the main thread
 * first. If an IOException comes from Logger.Write, it is turned into an error trace line instead
 * of being raised.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Diagnostics;
using System.Threading;
using System.IO;


namespace Siemens.Energy.Siguard.UI.Common.Library
{
	public static class ErrorInfoLog
	{
		static Thread m_StartupThread = null;

		public static void LogException(String message, Exception ex, TraceEventType severity)
		{
			LogEntry le = new LogEntry();
			le.TimeStamp = DateTime.Now;

			// le.Message is only filled inside this branch. When the branch is skipped,
			// TraceMessage below applies the same filter, so the null message is never written.
			if (severity != TraceEventType.Information || CommandLineHelper.IsDebugMode)
			{

				String exceptionMsg = ConcatInnerExceptions(null, ex);

				if (String.IsNullOrEmpty(message))
				{
					le.Message = exceptionMsg;
				}
				else
				{
					le.Message = message + System.Environment.NewLine + exceptionMsg;
				}

				le.Categories.Add("General");
				le.Severity = severity;
				le.ManagedThreadName = ThreadName();
				try
				{
					Logger.Write(le);
				}
				catch (IOException)
				{
					TraceMessage("It is imposible to write to event log",
						          TraceEventType.Error,
						          false);
				}
			}
			TraceMessage(le.Message, severity, false);
		}

		/// <summary>
		/// The method recurses to the innermost exception first, so the output runs from innermost
		/// to outermost. For example, A wrapping B gives B's message and stack, then A's. ex must
		/// not be null.
		/// </summary>
		private static String ConcatInnerExceptions( String message, Exception ex)
		{
			if (ex.InnerException != null)
			{
				message = ConcatInnerExceptions(message, ex.InnerException);
				message = message + System.Environment.NewLine + ex.Message + 
							 System.Environment.NewLine + ex.StackTrace;
			}
			else if (!String.IsNullOrEmpty(message))
			{
					message = message + System.Environment.NewLine + ex.Message + 
							 System.Environment.NewLine + ex.StackTrace;
			}
			else
			{
				message = ex.Message + System.Environment.NewLine + ex.StackTrace;
			}

			return message;
		}

		public static void LogException(Exception ex, TraceEventType severity)
		{
			LogException(null, ex, severity);
		}

		public static void LogMessage(String message, TraceEventType severity)
		{
			LogMessage(message, severity, false);
		}

		public static void LogMessage(String message, TraceEventType severity, Boolean forceLog)
		{
			// Only log informational messages as true if in Debug mode
			if (severity != TraceEventType.Information || CommandLineHelper.IsDebugMode || forceLog)
			{
				LogEntry le = new LogEntry();
				le.TimeStamp = DateTime.Now;
				le.Message = message;
				le.Categories.Add("General");
				le.Severity = severity;
				le.ManagedThreadName = ThreadName();

				try
				{
					Logger.Write(le);
				}
				catch (IOException)
				{
					TraceMessage("It is imposible to write to event log", 
					             TraceEventType.Error, 
					             forceLog);
				}
			}
			TraceMessage(message, severity, forceLog);
		}

		private static void TraceMessage( String message, TraceEventType severity, Boolean forceLog)
		{
			// For informational messages in debug mode only
			if (severity != TraceEventType.Information || CommandLineHelper.IsDebugMode || forceLog)
			{
				Trace.WriteLine(message);
			}
		}

		public static Thread SetStartupThread
		{
			get { return m_StartupThread; }
			set { m_StartupThread = value; }
		}

		/// <summary>
		/// Returns "Unknown thread" until SetStartupThread is set. After that, it returns "Main
		/// thread" on that thread, or "Worker thread - Name" when another thread has a name.
		/// </summary>
		private static String ThreadName()
		{
			String tName = "Unknown thread";

			if (m_StartupThread != null)
			{
				if (Thread.CurrentThread == m_StartupThread)
				{
					tName = "Main thread";
				}
				else
				{
					tName = "Worker thread";

					if (Thread.CurrentThread.Name != null)
					{
						tName += " - " + Thread.CurrentThread.Name;
					}
				}
			}

			return tName;
		}
	}
}
