/*
 * Sends a text as a log entry in the "Revision" category through the Enterprise Library static
 * Logger, setting no severity; where it ends up depends on the logging configuration.
 */
namespace Siemens.Energy.Siguard.Engineer.Common.Library
{
    public static class RevisionTrace
    {
        public static void Write(string text)
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry logEntry = new Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry();
            logEntry.Categories.Add("Revision");
            logEntry.Message = text;

            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(logEntry);
        }
    }

}
