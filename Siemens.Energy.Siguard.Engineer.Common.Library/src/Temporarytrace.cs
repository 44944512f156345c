/*
 * Writes a text to the Enterprise Library Logger under the "Revision" category, producing the same
 * entry as RevisionTrace.Write.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Siemens.Energy.Siguard.Engineer.Common.Library
{
    public static class TemporaryTrace
    {
        public static void Write(string text)
        {
            LogEntry logEntry = new LogEntry();
            logEntry.Categories.Add("Revision");
            logEntry.Message = text;

            Logger.Write(logEntry);
        }
    }

}
