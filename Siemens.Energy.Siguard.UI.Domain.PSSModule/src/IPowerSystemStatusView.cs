using System;
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.PSSModule
{
    /// <summary>
    /// This delegate represents a void return with no parameter
    /// </summary>
    public delegate void VoidHandler();

    /// <summary>
    /// As a part of MVP pattern, interface for the view.
    /// This interface defines what the view should have;
    /// It uses events/delegate to notify the controller e.g.
    /// </summary>
    public interface IPowerSystemStatusView
    {
        #region methods


        /// <summary>
        /// Sets the relevant calendar range (with the chart)
        /// </summary>
        /// <param name="moves"></param>
        void MoveCalendarRange(int moves);

        /// <summary>
        /// Sets the control selected for realtime/historical mode
        /// </summary>
        /// <param name="isRealTime"></param>
        void SetRealTime(bool isRealTime, string toggleButtonLabel);

        /// <summary>
        /// Sets the text for the Simulation Button for en/disablement of the Simulation
        /// </summary>
        /// <param name="toggleSimulationLabel"></param>
        void SetSimulationText(string toggleSimulationLabel);

        /// <summary>
        /// En/disables the viewing of the violations as the curve for each time-stamp
        /// </summary>
        /// <param name="enabled"></param>
        void SetLimitViolations(bool enabled);

        /// <summary>
        /// Reflects the play/pause state in the playback
        /// </summary>
        void SetPlaying(bool isPlaying);

        /// <summary>
        /// Colour the title when there are violations
        /// </summary>
        /// <param name="color"></param>
        void ColorTitleBar(System.Drawing.Color color);

        /// <summary>
        /// Clear the data in the chart
        /// </summary>
        void ClearCurveData();

        /// <summary>
        /// Updates the chart with real time data
        /// </summary>
        void UpdateCurveData(List<IxChannelData> ctsValues);

        /// <summary>
        /// Clear the simulation data in the chart
        /// </summary>
        void ClearSimCurveData();

        /// <summary>
        /// Updates the chart with simulation data
        /// </summary>
        void UpdateSimCurveData(List<IxChannelData> ctsValues);

        /// <summary>
        /// Disposes the chart
        /// </summary>
        void DeletePSSChart();

        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets the PSS Upper Limit
        /// </summary>
        double PSSLimit { get; set; }

        /// <summary>
        /// Gets and sets the name of the PSS
        /// </summary>
        string PSSName { get; set; }

        /// <summary>
        /// Gets the Resolution of the Chart in Minutes
        /// </summary>
        int Resolution { get; }

        /// <summary>
        /// Gets and sets the selected item's Day Selector's index (not the same as Unix Date)
        /// </summary>
        int SelectorIndex { get; set; }

        /// <summary>
        /// Gets and sets the left unix date of the Chart Range
        /// </summary>
        Double RangeLeft { get; set; }

        /// <summary>
        /// Gets and sets the right unix date of the Chart Range
        /// </summary>
        Double RangeRight { get; set; }

        /// <summary>
        /// Gets and sets the left unix date of the Day Selected (the day that's selected) 
        /// </summary>
        Double SelectionLeft { get; set; }

        /// <summary>
        /// Gets and sets the right unix date of the Day Selected (the day that's selected)
        /// </summary>
        Double SelectionRight { get; set; }

        /// <summary>
        /// Gets and sets the current date in time in historical mode
        /// </summary>
        Double SelectionCurrent { get; set; }

        /// <summary>
        /// Gets and sets the date on the DatePicker
        /// </summary>
        Double DateSelection { get; set; }

        /// <summary>
        /// Gets the amount of time to advance the Chart Range
        /// </summary>
        double DayShift { get; }

        /// <summary>
        /// Enables/Disables the DatePicker
        /// </summary>
        bool DatePickerEnabled { get; set; }

        /// <summary>
        /// Gets and sets the button that has the power to toggle the Simulation on/off
        /// </summary>
        bool SimulationEnabled { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// UI Event for when the resolution has changed
        /// </summary>
        event VoidHandler UI_OnResolutionChanged;

        /// <summary>
        /// UI Event for when the selection is about to change
        /// </summary>
        event VoidHandler UI_OnSelectionChanging;

        /// <summary>
        /// UI Event for when the range has changed
        /// </summary>
        event VoidHandler UI_OnRangeChanged;

        /// <summary>
        /// UI Event for when the day has changed
        /// </summary>
        event VoidHandler UI_OnDayChanged;

        /// <summary>
        /// UI Event for when the realtime toggle button has been pressed
        /// </summary>
        event VoidHandler UI_OnToogleRealTime;

        /// <summary>
        /// UI Event for when the play button has been pressed
        /// </summary>
        event VoidHandler UI_OnPlayPressed;

        /// <summary>
        /// UI Event for when the rewind button  has been pressed
        /// </summary>
        event VoidHandler UI_OnRewindPressed;

        /// <summary>
        /// UI Event for when the toggle simulation button has been pressed
        /// </summary>
        event VoidHandler UI_OnToggleSimulation;

        #endregion
    }
}
