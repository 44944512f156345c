/*
 * Keeps the curve-limit view in step with the limit service. The service hands over the configured
 * and edited limits for a measurement, and the presenter records them in the service's shared
 * CurveLimitList and colors edited controls orange. When the user toggles or edits a limit in the
 * view, the matching list entry is updated and the service is told to save. The change is then
 * pushed to the chart and DP services, and a global LimitChangedEvent reports whether the limit
 * table is VALID or INVALID. The service must be injected first, because its setter registers both
 * callbacks; view events are hooked only once OnViewReady runs.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using System.Drawing;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.MeasurementLimitModule
{

    /// <summary>
    /// Entries in the service's CurveLimitList are matched by MeasId, and within an entry
    /// configured and edited limits are paired by LimitData.Type.
    /// </summary>
    public class CurveLimitViewPresenter : Presenter<ICurveLimitView>
    {

        /// <summary>
        /// Set only through M_LimitService; every handler below dereferences it, so injection has
        /// to happen before the view raises events or the service invokes a callback.
        /// </summary>
        private ILimitService m_LimitService;

        /// <summary>
        /// Collects every LimitTable built by SetSingleLimitValues, including ones whose MeasId was
        /// already in the service list.
        /// </summary>
        private List<LimitTable> limList = new List<LimitTable>();

        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        [ServiceDependency]
        public ILimitService M_LimitService
        {
            // Called by the CompositeUI ObjectBuilder because of ServiceDependency; storing the
            // service and registering both callbacks happen together, so the service can only call
            // into this presenter after injection.
            set
            {
                m_LimitService = value;
                // Registers the callback that receives a measurement id with its configured and
                // edited limit lists.
                m_LimitService.SetCurveLimitCallback(SetSingleLimitValues);
                // Registers the callback that prunes CurveLimitList when its first entry no longer
                // differs from the configuration.
                m_LimitService.ChangeCurveLimitCallback(SetLimitTable);
            }
        }



        /// <summary>
        /// Notify all interested component that the limit has been changed.
        /// </summary>
        [EventPublication("LimitChangedEvent", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<eLimitStatus>> LimitChangedEvent;

        /// <summary>
        /// Called when the view is ready.
        /// </summary>
        public override void OnViewReady()
        {
            // Handlers are attached after the base presenter's readiness work; until then, edits
            // in the view reach no handler.
            base.OnViewReady();

            //register event handler
            View.OnLimitChanged += CurveLimitView_LimitChanged;
            View.OnCellEdit += CurveLimitView_CellEdit;

        }

        public override void OnCloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Records one measurement's limits, refreshes the view and marks differences. This method
        /// never appends a second entry for a MeasId already in CurveLimitList; it replaces that
        /// entry's NewLimits instead.
        /// </summary>
        private void SetSingleLimitValues(long measId, List<LimitData> configLimits, List<LimitData> newLimits)
        {
            // LimitView stores the view as a Control, so the View implementation must derive from
            // Control or this cast throws InvalidCastException.
            LimitTable lt = new LimitTable();
            lt.MeasId = measId;
            lt.LimitView = (Control)View;
            lt.ConfigLimits = configLimits;
            lt.NewLimits = newLimits;

            limList.Add(lt);
            bool foundLimit = false;
            // Linear search by MeasId where the first match wins; a matched entry keeps its own
            // ConfigLimits and LimitView.
            foreach (LimitTable tmpLt in m_LimitService.CurveLimitList)
            {
                if (tmpLt.MeasId == lt.MeasId)
                {
                    foundLimit = true;
                    tmpLt.NewLimits = newLimits;
                    break;
                }
            }
            if (!foundLimit)
            {
                m_LimitService.CurveLimitList.Add(lt);
            }

            
            
            
            
            
            // The view is loaded from the arguments passed in, not from the stored list entry.
            View.UpdateCurveLimit(measId, configLimits, newLimits);
            // Limits changed before this view opened keep saving on after a cell edit here.
            View.LimitChanged(m_LimitService.CheckTableLimitValues());


            // Limits are paired by Type, and a config limit with no same-typed new limit is
            // skipped; this method only ever sets orange, never resets a color. Example: config
            // MinLimit1 enabled with Value 10 and new MinLimit1 enabled with Value 12 turn only
            // the MinLimit1 text box orange.
            foreach (LimitData configLimit in configLimits)
            {
                //Find if the new limit is the same with origianl one.
                //If not, change the checkbox color to warning color.
                foreach (LimitData newLimit in newLimits)
                {
                    //Compare the limit by type.
                    if (configLimit.Type == newLimit.Type)
                    {
                        if (newLimit.Enabled != configLimit.Enabled)
                        {
                            View.SetCheckBoxColor(configLimit.Type, Color.Orange);
                        }
                        if (newLimit.Value != configLimit.Value)
                        {
                            View.SetTextBoxColor(configLimit.Type, Color.Orange);
                        }
                        // Stops at the first new limit of the same type, so later duplicates of
                        // that type in newLimits are not compared.
                        break;
                    }

                }
            }
        }

        /// <summary>
        /// Examines only the first entry of CurveLimitList. If any same-typed pair in it differs in
        /// Enabled or Value, the entry stays; otherwise it is removed. Example: config MaxLimit2
        /// Value 50 and new MaxLimit2 Value 50 with equal Enabled flags gives removal, while a new
        /// Value of 55 keeps it.
        /// </summary>
        private void SetLimitTable(Control smartPart)
        {
            foreach (LimitTable lt in m_LimitService.CurveLimitList)
            {
                bool changeNeeded = false;
                foreach (LimitData configLimit in lt.ConfigLimits)
                {
                    //Find if the new limit is the same with origianl one.
                    //If not, change the checkbox color to warning color.
                    foreach (LimitData newLimit in lt.NewLimits)
                    {
                        //Compare the limit by type.
                        if (configLimit.Type == newLimit.Type)
                        {
                            if (newLimit.Enabled != configLimit.Enabled)
                            {
                                changeNeeded = true;
                            }
                            if (newLimit.Value != configLimit.Value)
                            {
                                changeNeeded = true;
                            }
                            break;
                        }

                    }
                    // This break and the one below carry a detected difference out of the limit
                    // loops and then out of the entry loop, leaving the entry in place.
                    if (changeNeeded)
                        break;
                }
                if (changeNeeded)
                    break;
                // The break right after Remove ends the enumeration before the enumerator moves on
                // over the changed list.
                m_LimitService.CurveLimitList.Remove(lt);
                break;
            }
        }


        /// <summary>
        /// Limit changed callback
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="newLimit"></param>
        void CurveLimitView_LimitChanged(object sender, NewLimitData newLimit)
        {
            // Finds the entry for newLimit.MeasurementID; with no match the list is untouched, but
            // saving, service updates and the event below still run. The state branch takes
            // precedence: its break leaves this loop, so an event flagged both StateChanged and
            // ValueChanged only has its state applied.
            foreach (LimitTable lt in m_LimitService.CurveLimitList)
            {
                if (lt.MeasId == newLimit.MeasurementID)
                {
                    if (newLimit.StateChanged)
                    {
                        foreach (LimitData confLimit in lt.ConfigLimits)
                        {
                            // Only the config limit whose Type equals newLimit.LimitType is acted
                            // on; types other than the six listed fall through the switch with
                            // nothing changed.
                            switch (confLimit.Type)
                            {
                                case eLimitType.MinLimit3:
                                    if (eLimitType.MinLimit3 == newLimit.LimitType)
                                    {
                                        // Copies the new enabled flag into the first same-typed
                                        // edited limit, so the stored entry matches what the view
                                        // shows.
                                        foreach (LimitData newConfLimit in lt.NewLimits)
                                        {
                                            if (eLimitType.MinLimit3 == newConfLimit.Type)
                                            {
                                                newConfLimit.Enabled = newLimit.NewState;
                                                break;
                                            }
                                        }
                                        // OrigState on the event data records whether the flag is
                                        // back at its configured value, and it travels on to the
                                        // chart and DP services below. Example: config Enabled
                                        // true and NewState false give OrigState false and an
                                        // orange check box; toggling back to true gives OrigState
                                        // true and the AppWorkspace color.
                                        if (newLimit.NewState != confLimit.Enabled)
                                        {
                                            newLimit.OrigState = false;
                                            View.SetCheckBoxColor(confLimit.Type, Color.Orange);
                                        }
                                        else
                                        {
                                            newLimit.OrigState = true;
                                            View.SetCheckBoxColor(confLimit.Type, SystemColors.AppWorkspace);
                                        }
                                    }
                                    break;
                                // MaxLimit3 and the cases after it repeat the MinLimit3 handling,
                                // with only the limit type changed.
                                case eLimitType.MaxLimit3:
                                    if (eLimitType.MaxLimit3 == newLimit.LimitType)
                                    {
                                        foreach (LimitData newConfLimit in lt.NewLimits)
                                        {
                                            if (eLimitType.MaxLimit3 == newConfLimit.Type)
                                            {
                                                newConfLimit.Enabled = newLimit.NewState;
                                                break;
                                            }
                                        }
                                        if (newLimit.NewState != confLimit.Enabled)
                                        {
                                            newLimit.OrigState = false;
                                            View.SetCheckBoxColor(confLimit.Type, Color.Orange);
                                        }
                                        else
                                        {
                                            newLimit.OrigState = true;
                                            View.SetCheckBoxColor(confLimit.Type, SystemColors.AppWorkspace);
                                        }
                                    }
                                    break;
                                case eLimitType.MinLimit1:
                                    if (eLimitType.MinLimit1 == newLimit.LimitType)
                                    {
                                        foreach (LimitData newConfLimit in lt.NewLimits)
                                        {
                                            if (eLimitType.MinLimit1 == newConfLimit.Type)
                                            {
                                                newConfLimit.Enabled = newLimit.NewState;
                                                break;
                                            }
                                        }
                                        if (newLimit.NewState != confLimit.Enabled)
                                        {
                                            newLimit.OrigState = false;
                                            View.SetCheckBoxColor(confLimit.Type, Color.Orange);
                                        }
                                        else
                                        {
                                            newLimit.OrigState = true;
                                            View.SetCheckBoxColor(confLimit.Type, SystemColors.AppWorkspace);
                                        }
                                    }
                                    break;
                                case eLimitType.MaxLimit1:
                                    if (eLimitType.MaxLimit1 == newLimit.LimitType)
                                    {
                                        foreach (LimitData newConfLimit in lt.NewLimits)
                                        {
                                            if (eLimitType.MaxLimit1 == newConfLimit.Type)
                                            {
                                                newConfLimit.Enabled = newLimit.NewState;
                                                break;
                                            }
                                        }
                                        if (newLimit.NewState != confLimit.Enabled)
                                        {
                                            newLimit.OrigState = false;
                                            View.SetCheckBoxColor(confLimit.Type, Color.Orange);
                                        }
                                        else
                                        {
                                            newLimit.OrigState = true;
                                            View.SetCheckBoxColor(confLimit.Type, SystemColors.AppWorkspace);
                                        }
                                    }
                                    break;
                                case eLimitType.MaxLimit2:
                                    if (eLimitType.MaxLimit2 == newLimit.LimitType)
                                    {
                                        foreach (LimitData newConfLimit in lt.NewLimits)
                                        {
                                            if (eLimitType.MaxLimit2 == newConfLimit.Type)
                                            {
                                                newConfLimit.Enabled = newLimit.NewState;
                                                break;
                                            }
                                        }
                                        if (newLimit.NewState != confLimit.Enabled)
                                        {
                                            newLimit.OrigState = false;
                                            View.SetCheckBoxColor(confLimit.Type, Color.Orange);
                                        }
                                        else
                                        {
                                            newLimit.OrigState = true;
                                            View.SetCheckBoxColor(confLimit.Type, SystemColors.AppWorkspace);
                                        }
                                    }
                                    break;
                                case eLimitType.MinLimit2:
                                    if (eLimitType.MinLimit2 == newLimit.LimitType)
                                    {
                                        foreach (LimitData newConfLimit in lt.NewLimits)
                                        {
                                            if (eLimitType.MinLimit2 == newConfLimit.Type)
                                            {
                                                newConfLimit.Enabled = newLimit.NewState;
                                                break;
                                            }
                                        }
                                        if (newLimit.NewState != confLimit.Enabled)
                                        {
                                            newLimit.OrigState = false;
                                            View.SetCheckBoxColor(confLimit.Type, Color.Orange);
                                        }
                                        else
                                        {
                                            newLimit.OrigState = true;
                                            View.SetCheckBoxColor(confLimit.Type, SystemColors.AppWorkspace);
                                        }

                                    }
                                    break;
                            }
                        }
                        // Leaves the CurveLimitList loop, so the value branch below is never
                        // reached for this event.
                        break;
                    }

                    // Value edits follow the same pattern: NewValue is copied into the edited
                    // limit and compared with the configured Value, and OrigState then means the
                    // value matches the configuration. Example: config MinLimit2 Value 10 with
                    // NewValue 12 gives an orange text box and OrigState false, while NewValue 10
                    // restores AppWorkspace.
                    if (newLimit.ValueChanged)
                    {
                        foreach (LimitData confLimit in lt.ConfigLimits)
                        {
                            switch (confLimit.Type)
                            {
                                case eLimitType.MinLimit3:
                                    if (eLimitType.MinLimit3 == newLimit.LimitType)
                                    {
                                        foreach (LimitData newConfLimit in lt.NewLimits)
                                        {
                                            if (eLimitType.MinLimit3 == newConfLimit.Type)
                                            {
                                                newConfLimit.Value = newLimit.NewValue;
                                                break;
                                            }
                                        }
                                        if (newLimit.NewValue != confLimit.Value)
                                        {
                                            newLimit.OrigState = false;
                                            View.SetTextBoxColor(confLimit.Type, Color.Orange);
                                        }
                                        else
                                        {
                                            newLimit.OrigState = true;
                                            View.SetTextBoxColor(confLimit.Type, SystemColors.AppWorkspace);
                                        }
                                    }
                                    break;
                                // The remaining cases repeat this value handling, each for its own
                                // limit type.
                                case eLimitType.MaxLimit3:
                                    if (eLimitType.MaxLimit3 == newLimit.LimitType)
                                    {
                                        foreach (LimitData newConfLimit in lt.NewLimits)
                                        {
                                            if (eLimitType.MaxLimit3 == newConfLimit.Type)
                                            {
                                                newConfLimit.Value = newLimit.NewValue;
                                                break;
                                            }
                                        }
                                        if (newLimit.NewValue != confLimit.Value)
                                        {
                                            newLimit.OrigState = false;
                                            View.SetTextBoxColor(confLimit.Type, Color.Orange);
                                        }
                                        else
                                        {
                                            newLimit.OrigState = true;
                                            View.SetTextBoxColor(confLimit.Type, SystemColors.AppWorkspace);
                                        }
                                    }
                                    break;
                                case eLimitType.MinLimit1:
                                    if (eLimitType.MinLimit1 == newLimit.LimitType)
                                    {
                                        foreach (LimitData newConfLimit in lt.NewLimits)
                                        {
                                            if (eLimitType.MinLimit1 == newConfLimit.Type)
                                            {
                                                newConfLimit.Value = newLimit.NewValue;
                                                break;
                                            }
                                        }
                                        if (newLimit.NewValue != confLimit.Value)
                                        {
                                            newLimit.OrigState = false;
                                            View.SetTextBoxColor(confLimit.Type, Color.Orange);
                                        }
                                        else
                                        {
                                            newLimit.OrigState = true;
                                            View.SetTextBoxColor(confLimit.Type, SystemColors.AppWorkspace);
                                        }
                                    }
                                    break;
                                case eLimitType.MaxLimit1:
                                    if (eLimitType.MaxLimit1 == newLimit.LimitType)
                                    {
                                        foreach (LimitData newConfLimit in lt.NewLimits)
                                        {
                                            if (eLimitType.MaxLimit1 == newConfLimit.Type)
                                            {
                                                newConfLimit.Value = newLimit.NewValue;
                                                break;
                                            }
                                        }
                                        if (newLimit.NewValue != confLimit.Value)
                                        {
                                            newLimit.OrigState = false;
                                            View.SetTextBoxColor(confLimit.Type, Color.Orange);
                                        }
                                        else
                                        {
                                            newLimit.OrigState = true;
                                            View.SetTextBoxColor(confLimit.Type, SystemColors.AppWorkspace);
                                        }
                                    }
                                    break;
                                case eLimitType.MaxLimit2:
                                    if (eLimitType.MaxLimit2 == newLimit.LimitType)
                                    {
                                        foreach (LimitData newConfLimit in lt.NewLimits)
                                        {
                                            if (eLimitType.MaxLimit2 == newConfLimit.Type)
                                            {
                                                newConfLimit.Value = newLimit.NewValue;
                                                break;
                                            }
                                        }
                                        if (newLimit.NewValue != confLimit.Value)
                                        {
                                            newLimit.OrigState = false;
                                            View.SetTextBoxColor(confLimit.Type, Color.Orange);
                                        }
                                        else
                                        {
                                            newLimit.OrigState = true;
                                            View.SetTextBoxColor(confLimit.Type, SystemColors.AppWorkspace);
                                        }
                                    }
                                    break;
                                case eLimitType.MinLimit2:
                                    if (eLimitType.MinLimit2 == newLimit.LimitType)
                                    {
                                        foreach (LimitData newConfLimit in lt.NewLimits)
                                        {
                                            if (eLimitType.MinLimit2 == newConfLimit.Type)
                                            {
                                                newConfLimit.Value = newLimit.NewValue;
                                                break;
                                            }
                                        }
                                        if (newLimit.NewValue != confLimit.Value)
                                        {
                                            newLimit.OrigState = false;
                                            View.SetTextBoxColor(confLimit.Type, Color.Orange);
                                        }
                                        else
                                        {
                                            newLimit.OrigState = true;
                                            View.SetTextBoxColor(confLimit.Type, SystemColors.AppWorkspace);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    // Only the first entry with the matching MeasId is handled.
                    break;
                }
            }

            // Saving and forwarding run after the list is updated, so the service sees the
            // NewLimits just written.
            if (m_LimitService != null)
            {
                m_LimitService.SaveCurveLimitValues();

                //digital pen fix
                List<NewLimitData> list = new List<NewLimitData>();
                // The chart update takes a list, so the single change is wrapped in a one-element
                // list, while the DP service takes the item itself.
                list.Add(newLimit);
                //chart fix.
                m_LimitService.UpdateLimitValuesChartService(list);

                m_LimitService.UpdateLimitValuesDPService(newLimit);
            }

          
            // Without subscribers, no status is published and the view's LimitChanged is not
            // called either.
            if (LimitChangedEvent != null)
            {
                // A true result from CheckTableLimitValues is published as INVALID and passed to
                // the view as true; false maps to VALID and false.
                if (   m_LimitService.CheckTableLimitValues() )
                {

                    LimitChangedEvent(this, new DataEventArgs<eLimitStatus>(eLimitStatus.INVALID));

                    View.LimitChanged(true);
                }
                else
                {

                    LimitChangedEvent(this, new DataEventArgs<eLimitStatus>(eLimitStatus.VALID));

                    View.LimitChanged(false);
                }
            }
        }


        void CurveLimitView_CellEdit(object sender, CellEditEventArgs e)
        {
            // Forwards the edit state from the view straight to the service.
            m_LimitService.CellEdit(e.State);
        }
    }
}
