using System;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    /// <summary>
    /// This Interfcae is used to define all possible DataProvider States
    /// </summary>
    [Flags]
    public enum DataProviderState
    {
        None = 0,
        ClientBusy = 1,
        Online = 2,
        /// <summary>
        /// Only Valid for the instant Chart Provider
        /// </summary>
        WaitingForRequestFinished = 4,
        /// <summary>
        /// This is 2 + 4 = 6, so it equals Online | WaitingForRequestFinished and is not a separate
        /// bit. HasFlag(Online) is therefore also true in simulation mode.
        /// </summary>
        SimulationMode = Online + WaitingForRequestFinished,
        Disconnected = 8,
        Ready = 16,
        // The names the data providers and the status bar (UI.Domain.Services.DataProvider) use.
        Busy = ClientBusy,
        ViewBusy = ClientBusy,
        ReadingData = WaitingForRequestFinished,
        ReqBusy = WaitingForRequestFinished,
        Simulation = SimulationMode,
        ReqDisconnected = Disconnected,
        ReqFinished = Ready,
        undefined = None,
        // The names the power system status view (UI.Domain.PSSModule) uses.
        OpenSimulation = SimulationMode,
        Close = Disconnected,
        Open = WaitingForRequestFinished,
        OpenLive = Ready,

    }

    
}
