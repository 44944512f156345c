/*
 * Combines the states of all data providers into one status bar message. Busy flags are collected
 * separately, the remaining states are ranked by priority, and the resulting text, with a busy
 * suffix when any provider is busy, is passed back through the DP service.
 */
using System.Linq;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class StatusBar : IStatusBar
    {
        private IDPService m_DpService;

        public StatusBar(IDPService dpService)
        {
            // initialize member fields from parameters
            m_DpService = dpService;
        }

        public void ProcessStateChange()
        {
            ChangeStatusBar();
        }

        /// <summary>
        /// Only the first channel data provider gets the state. First throws if the service returns
        /// no channel providers.
        /// </summary>
        public void SetChannelProviderState(DataProviderState status)
        {
            (m_DpService.GetChannelDataProviders().First()).State = status;
        }

        private void ChangeStatusBar()
        {
            DataProviderState highestState = 0; //Value without any flag, because lowest priority are flags
            bool busy = false;
            foreach (var provider in m_DpService.GetAllDataProviders())
            {
                DataProviderState status = provider.State;
                // Clearing the Busy bit leaves the plain state, so it can be compared with the
                // single values below.
                if ((status & DataProviderState.Busy) == DataProviderState.Busy)
                {
                    status ^= DataProviderState.Busy;
                    busy = true;
                }

                // Priority runs Disconnected, Simulation, ReadingData, Online, Ready, and once a
                // higher state is reached it is kept. For example, Disconnected followed by Online
                // still yields Disconnected. A state that carries other combined flags matches no
                // branch and leaves the result unchanged.
                if (status == DataProviderState.Disconnected || highestState == DataProviderState.Disconnected) // if one is disconnected, the statusbar shows disconnect
                    highestState = DataProviderState.Disconnected;
                else if (status == DataProviderState.Simulation || highestState == DataProviderState.Simulation)
                    highestState = DataProviderState.Simulation;
                else if (status == DataProviderState.ReadingData || highestState == DataProviderState.ReadingData)
                    highestState = DataProviderState.ReadingData;
                else if (status == DataProviderState.Online || highestState == DataProviderState.Online) // if one is online show online
                    highestState = DataProviderState.Online;
                else if (status == DataProviderState.Ready || highestState == DataProviderState.Ready) // if one is ready show ready
                    highestState = DataProviderState.Ready;
            }

            // If no provider matched a known state, the message stays empty or holds only the busy
            // suffix.
            string message = "";
            switch (highestState)
            {
                case DataProviderState.Ready:
                    message = "Ready";
                    break;
                case DataProviderState.Disconnected:
                    message = "Disconnected";
                    break;
                case DataProviderState.Online:
                    message = "Online";
                    break;
                case DataProviderState.ReadingData:
                    message = "Reading data";
                    break;
                case DataProviderState.Simulation:
                    message = "Running simulation";
                    break;
            }
            if (busy)
            {
                message += " - List busy";
            }
            m_DpService.ChangeStatusBar(message);
        }
    }
}
