using System;
using System.Diagnostics;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    /// <summary>
    /// Klasse die vom Service aus die Exceptions in den Debugtrace geben soll
    /// </summary>
    public static class SiguardExceptionTraceHelper 
    {
        /// <summary>
        /// Schreibt eine Exception in den Trace
        /// </summary>
        /// <param name="Method">String Methodenname</param>
        /// <param name="ex">Exception die geworfen wurde</param>
        public static void TraceEx(string Method, Exception ex)
        {
            // Each value goes out as its own trace line, so a listener shows method, message and
            // stack as three separate entries. A null ex throws here, because Message is read
            // before anything else.
            Trace.WriteLine("Exception occoured in '" + Method + "'");
            Trace.WriteLine("Exception Message: '" + ex.Message + "'");
            Trace.WriteLine("Exception Stack; '" + ex.StackTrace + "'");
        }
    }
}
