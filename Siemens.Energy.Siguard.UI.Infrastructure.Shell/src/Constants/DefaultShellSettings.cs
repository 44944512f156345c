/*
 * Holds shared constants for the shell: split container distances, with 0 as the minimal vertical
 * distance, and the status texts for ready, disconnected, online, reading, simulation and busy
 * list states. The private constructor keeps the class from being instantiated.
 */
namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell.Constants
{
    public class DefaultShellSettings
    {
        public const int minimalVerticalSplitContainerDistance = 0;
        public const int defaultVerticalSplitContainerDistance = 200;
        public const int defaultHorizontalSplitContainerDistance = 300;
        public const string StatusReady = "Ready";
        public const string StatusDisconnected = "Disconnected";
        public const string StatusOnline = "Online";
        public const string StatusWaitingForRequestFinished = "Reading data";
        public const string StatusSimulationMode = "Running simulation";
        public const string StatusAlarmEventListBusy = "List busy";

        private DefaultShellSettings()
        {
        }
    }
}
