// Stand-in for Microsoft.Practices.EnterpriseLibrary.Logging (Enterprise Library logging block), written from the
// project's callers: LogEntry and Logger.Write, which appends each entry to "<program>.log" beside the program.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogEntry
    {
        public DateTime TimeStamp { get; set; } = DateTime.Now;
        public string Message { get; set; }
        public ICollection<string> Categories { get; } = new List<string>();
        public TraceEventType Severity { get; set; } = TraceEventType.Information;
        public string ManagedThreadName { get; set; }

        public override string ToString()
        {
            return string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} [{2}] {3}: {4}", TimeStamp, Severity,
                string.Join(",", Categories), ManagedThreadName, Message);
        }
    }

    public static class Logger
    {
        static readonly object _lock = new object();

        /// <summary>
        /// Every entry is appended as one ToString line to &lt;process name&gt;.log in the
        /// program's base directory, whereas Enterprise Library routes entries through its
        /// configured categories and listeners.
        /// </summary>
        public static void Write(LogEntry entry)
        {
            string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Process.GetCurrentProcess().ProcessName + ".log");
            lock (_lock)
                File.AppendAllText(logFile, entry + Environment.NewLine);
        }
    }
}
