using System.Windows.Forms;

namespace Siemens.Energy.Siguard.Engineer.Common.Library
{
    public static class ErrorInfoHandler
    {

        // Method using Fatal Icon (which is in C# not defined !!!)
        public static void Show(string message, string caption)
        {
            // Shows an OK/Cancel box with the stop icon, then logs message and caption at Error
            // after the user answers. Cancel ends the application.
            Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry logEntry = new Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry();
            // Configures the message box to exit if error
            DialogResult result;

            logEntry.Message = message + "(" + caption + ")";
            
            message = message + "\r\nClick OK to proceed and Cancel to stop application";
            result = MessageBox.Show(message, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Stop);

            logEntry.Severity = System.Diagnostics.TraceEventType.Error;
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(logEntry);

            // Exits the program when the user clicks Cancel.
            if (result == DialogResult.Cancel)
            {
                // Application.Exit closes the message loops; code after this call in the caller
                // still runs.
                Application.Exit();
            }
        }
    }
}
