/*
 * Edits and displays the PSR part of the application configuration: PSRs, their jobs, input
 * groups, modes, outputs, spectral data sets and thresholds. UpdateAfterTVSelect reads a tree node
 * id and stores the chosen PSR and job ids in psrid and jobid. It also fills the view from the
 * matching job. Most update methods then search ApplicationConfigData for the PSR matching psrid
 * and the job matching jobid, change fields in place, call View.EggPtr and save through
 * SaveChanges. A selection must therefore come first; until then the ids are null, no ID string
 * equals them, and those searches change nothing. Create, delete and duplicate requests take tree
 * node ids, decoded with TreeNodeHelper, and are passed to iData.psr_helper.
 */
#region "usings"

using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using PDP_CONFIG;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;

#endregion

namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    /// <summary>
    /// Handles user interaction for each module view component.  Each module must create
    /// at least one presenter by subclassing this class and specifying the module view component 
    /// being used as a generic argument.
    /// Non-visual modules can also create and use presenters to capture business logic.
    /// </summary>
    public class ApplicationDetails4PSRsPresenter : Presenter<IApplicationDetails4PSRs>
    {
        /// <summary>
        /// Column positions in the mode grid as ModeUpdate reads them: 0 is the mode name, 1 the
        /// yes/no flag that switches both frequency limits together, 2 the minimum frequency and 3
        /// the maximum frequency.
        /// </summary>
        private const int COL4_MIN_F = 2;
        private const int COL4_MAX_F = 3;
        private const int COL4_MODE_NAME = 0;
        private const int COL4_YN = 1;

        /// <summary>
        /// Invariant culture for every ID-to-string conversion and for parsing numbers, so stored
        /// IDs and parsed frequencies do not depend on the user's locale; for example "49.5" parses
        /// to the same float on any machine.
        /// </summary>
        private static readonly System.Globalization.CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;
        /// <summary>
        /// String form of the selected job's psrID, compared with job.psrID.ToString(m_Ci). It is
        /// set by UpdateAfterTVSelect when a job node is chosen, or by the float overload of
        /// NewMODE.
        /// </summary>
        private string jobid;
        private IProjectService _projectService;
        /// <summary>
        /// String form of the selected PSR's psrID. It is set when a PSR node is selected, and also
        /// from the owning PSR when a job node is selected.
        /// </summary>
        private string psrid;

        /// <summary>
        /// public access to <code>ProjectService</code> src.
        /// </summary>
        [ServiceDependency]
        public IProjectService ProjectService
        {
            get { return _projectService; }
            set { _projectService = value; }
        }

        /// <summary>
        /// Implement this to execute actions after all module components have been loaded and are ready.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();           
        }

        /// <summary>
        /// Called when user chooses to close the module.
        /// </summary>
        public override void OnCloseView()
        {
            CloseView();
        }

        /// <summary>
        /// Called when the User clicks on a Tab Page
        /// </summary>
        /// <param name="sender">Corresponding TabControl</param>
        /// <param name="e">EventArgs</param>
        [EventSubscription("ApplicationDetailsTabPageSelected_DoCleanup")]
        public void OnTabPageSelected(object sender, EventArgs<TreeTypes> e)
        {
            // The event carries the tree type of the selected tab. The view gets it unchanged so
            // it can reset its display for that tree.
            View.ShowInit(e.Data);
        }

        /// <summary>
        /// Answer the Name of the measurement of this <code>MeasurementID</code>.
        /// Warning: Linear search.
        /// </summary>
        /// <param name="measurementid">ID of measurement</param>
        /// <returns>Name of Measurement or <code>null</code> for not found</returns>
        public string GetNameOfMeasurement(long measurementid)
        {
            // Searches measurements first and then calculations. If an ID occurs in both lists,
            // the measurement's name is the one returned.
            IConfigData iData = _projectService.ApplicationConfigData;
            int row = -1;
            foreach (Measurement m in iData.Measurements)
            {
                ++row;
                // The counter starts at -1 and is raised before this test, so positions 0 through
                // NoMeasurements are examined. With NoMeasurements at 2, the element at position 3
                // stops the scan, and later entries are never compared.
                if (row > iData.NoMeasurements) break;
                if (m.ID == measurementid)
                {
                    return m.Name;
                }
            }

            // The counter is reset so the calculation list gets the same cap, this time bounded by
            // NoCalculations.
            row = -1;
            foreach (Calculation calculation in iData.Calculations)
            {
                ++row;
                if (row > iData.NoCalculations) break;
                if (calculation.ID == measurementid)
                {
                    return calculation.Name;
                }
            }

            // Returned when neither list matches. UpdateAfterTVSelect passes this value on to the
            // view as the input's display name.
            return null;
        }

        ///  <summary>
        ///  Disgusting pointer handling to XML array(...)
        ///  It goes like following:
        ///  A JOB has input measurements:
        ///  ISD   3 X <code>PDP_CONFIGApplicationsPSRsPSRJobInputGroupInput</code>
        ///  nonISD 2 X <code>PDP_CONFIGApplicationsPSRsPSRJobInputGroupInput</code>
        ///  XML parsing will result in 3 field with 2 members.
        ///  But only the members which ar different from NULL are XML structured.
        /// </summary>
        /// <param name="current_col"></param>
        /// <param name="current_row"></param>
        /// <param name="MeasurementId"></param>
        public void UpdateInput(tSignalType signalType, int current_col, int current_row, long MeasurementId)
        {
            // Looks up the PSR by psrid and the job by jobid, then the input group by its
            // position. current_col is 1-based because col is raised before the comparison, so
            // current_col 1 is the first group.
            IConfigData iData = _projectService.ApplicationConfigData;
            foreach (PDP_CONFIGApplicationsPSRsPSR psr in iData.psrs.PSR)
            {
                if (psr.psrID.ToString(m_Ci) == psrid)
                {
                    foreach (PDP_CONFIGApplicationsPSRsPSRJob job in psr.Jobs)
                    {
                        if (job.psrID.ToString(m_Ci) == jobid)
                        {
                            int col = 0;
                            foreach (PDP_CONFIGApplicationsPSRsPSRJobInputGroup ig in job.InputGroups) /* only 3 ! */
                            {
                                ++col;
                                if (current_col == col)
                                {
                                    int row = -1;
                                    // A row one past the end grows the array by one slot, which
                                    // appends a new input. If current_row is two or more beyond
                                    // the length, the array still grows by only one. No element
                                    // then sits at current_row, and the loop below changes and
                                    // saves nothing.
                                    if (current_row >= ig.Input.Length)
                                    {
                                        int i = ig.Input.Length;
                                        ig.Input = HCloner.ResizeMe(ig.Input, i + 1);
                                        // The new slot gets a fresh input object; the loop below
                                        // then fills in its refID and phase.
                                        ig.Input[i] = new PDP_CONFIGApplicationsPSRsPSRJobInputGroupInput();
                                        ig.signalType = signalType;
                                    }

                                    foreach (PDP_CONFIGApplicationsPSRsPSRJobInputGroupInput input in ig.Input)
                                    {
                                        ++row;
                                        if (row == current_row)
                                        {
                                            // The measurement ID is stored as an invariant-culture
                                            // string. GetNameOfMeasurement turns it back into a
                                            // name when the job is displayed.
                                            input.refID = MeasurementId.ToString(m_Ci);
                                            ig.signalType = signalType;
                                            // The phase follows the row: 0 is L1, 1 is L2 and 2 is
                                            // L3. For any other row an error box appears, but the
                                            // refID set above stays in place and is still saved.
                                            switch (current_row)
                                            {
                                                case 0:
                                                    input.phase = tPhaseType.kPhase_L1;
                                                    break;
                                                case 1:
                                                    input.phase = tPhaseType.kPhase_L2;
                                                    break;
                                                case 2:
                                                    input.phase = tPhaseType.kPhase_L3;
                                                    break;
                                                default:
                                                    ErrorInfoHandler.Show("unknown current_row in inputs ", "Severe Error");
                                                    break;
                                            }

                                            // The view is refreshed and the data saved once for
                                            // each matching input, inside the loop.
                                            View.EggPtr();
                                            iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Column goes from 0-3
        /// </summary>
        /// <param name="id"></param>
        /// <param name="value"></param>
        /// <param name="column"></param>
        /// <param name="name"></param>
        public void ModeUpdate(string id, string value, int column, string name)
        {
            // The mode is chosen by comparing its psrID string with id. The column then selects
            // which field changes, following the COL4 constants.
            IConfigData iData = _projectService.ApplicationConfigData;
            foreach (PDP_CONFIGApplicationsPSRsPSR psr in iData.psrs.PSR)
            {
                if (psr.psrID.ToString(m_Ci) == psrid)
                {
                    foreach (PDP_CONFIGApplicationsPSRsPSRJob job in psr.Jobs)
                    {
                        if (job.psrID.ToString(m_Ci) == jobid)
                        {
                            foreach (PDP_CONFIGApplicationsPSRsPSRJobPSModesPSMode mode in job.PSModes.PSMode)
                            {
                                if (mode.psrID == id)
                                {
                                    if (column == COL4_MIN_F)
                                    {
                                        // float.Parse with the invariant culture throws
                                        // FormatException on text it cannot read, before this mode
                                        // is changed.
                                        float minF = float.Parse(value, m_Ci);
                                        mode.minFrequency = minF;
                                        // Setting the Specified flag is what makes
                                        // UpdateAfterTVSelect show this limit rather than
                                        // float.MinValue.
                                        mode.minFrequencySpecified = true;
                                    }
                                    else if (column == COL4_MAX_F)
                                    {
                                        float maxF = float.Parse(value, m_Ci);
                                        mode.maxFrequency = maxF;
                                        mode.maxFrequencySpecified = true;
                                    }
                                    else if (column == COL4_MODE_NAME)
                                    {
                                        // The name comes from the separate name argument; value is
                                        // not used for this column.
                                        mode.name = name;
                                    }
                                    else if (column == COL4_YN)
                                    {
                                        // bool.Parse accepts "True" or "False" in any letter case
                                        // and throws on anything else. The stored frequencies are
                                        // left as they are, so turning the flag back on shows the
                                        // earlier limits again.
                                        bool value2 = bool.Parse(value);
                                        mode.maxFrequencySpecified = value2;
                                        mode.minFrequencySpecified = value2;
                                    }

                                    // The refresh and save run for any column number, including
                                    // ones that match no constant, such as 4. In that case the
                                    // mode is saved unchanged.
                                    View.EggPtr();
                                    iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// A output has been modified.
        /// Check if we are concerned and take alln ec. actions
        /// </summary>
        public void OutputUpdate(string newName, bool isArchive, string id)
        {
            // The PSR and job match only decides whether to go on. The result that gets edited is
            // found by id among all ApplicationResults, not only among those of this job.
            IConfigData iData = _projectService.ApplicationConfigData;
            foreach (PDP_CONFIGApplicationsPSRsPSR psr in iData.psrs.PSR)
            {
                if (psr.psrID.ToString(m_Ci) == psrid)
                {
                    foreach (PDP_CONFIGApplicationsPSRsPSRJob job in psr.Jobs)
                    {
                        if (job.psrID.ToString(m_Ci) == jobid)
                        {
                            foreach (ApplicationResult applicationResult in iData.ApplicationResults)
                            {
                                // A null entry ends the scan, so results placed after a null slot
                                // are never compared.
                                if (applicationResult == null) break;
                                if (applicationResult.ID.ToString(m_Ci) == id)
                                {
                                    applicationResult.Name = newName;
                                    applicationResult.Archive = isArchive;
                                    // The consistency check runs after the name and archive flag
                                    // change and before saving.
                                    iData.Check_AR_Consistency();
                                    View.EggPtr();
                                    iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
                                    return;
                                }
                            }
                            // Returns after the first matching job, whether or not a result
                            // matched. If no id matched, nothing is saved.
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Call data model for removal of MODE and Output from XML.
        /// </summary>
        /// <param name="modeid"></param>
        /// <param name="delete_ar"></param>
        public void DeleteMODE(string modeid, bool delete_ar)
        {
            // The helper removes the mode that modeid names within the selected PSR and job.
            // delete_ar is passed through so the helper decides whether the mode's output goes
            // too.
            IConfigData iData = _projectService.ApplicationConfigData;
            iData.psr_helper.DeleteMODE(iData, modeid, psrid, jobid, delete_ar);
            iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
        }

        /// <summary>
        /// As a side effect, this overload changes the stored selection before it delegates. The
        /// float becomes an invariant string, for example 50.5f becomes "50.5".
        /// </summary>
        public void NewMODE(float value, int column, string _psrid, string _jobid)
        {
            jobid = _jobid;
            psrid = _psrid;
            NewMODE(value.ToString(m_Ci), column);
        }

        /// <summary>
        /// Create a new MODE. Call Model (Helper) for details
        /// </summary>
        /// <param name="value"></param>
        /// <param name="column"></param>
        public void NewMODE(string value, int column)
        {
            // Relies on psrid and jobid being set already. The helper uses value and column to
            // build the new mode, and the save follows whatever the helper did.
            IConfigData iData = _projectService.ApplicationConfigData;
            iData.psr_helper.NewMODE(value.ToString(), column, psrid, jobid);
            View.EggPtr();
            iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
        }

        /// <summary>
        /// Check if id belongs to a valid JOB and then set all fields or run through modes
        /// </summary>
        /// <param name="isActive"></param>
        /// <param name="isUsingISD"></param>
        /// <param name="jobmode"></param>
        /// <param name="fl"></param>
        /// <param name="jobname"></param>
        /// <param name="repRate"></param>
        /// <param name="noSamplesModes"></param>
        /// <param name="NameOfOutputSignal"></param>
        /// <param name="OutputArchive"></param>
        public void Update_JOB_related_Data(bool isActive, bool isUsingISD, tPSRJobMode jobmode,
            float fl, string jobname, int repRate, int noSamplesModes, string NameOfOutputSignal,
            bool OutputArchive)
        {
            // m records whether any compared field differs from the stored one. Each comparison is
            // ORed into m before the assignment, and the save at the end runs only when m is true.
            IConfigData iData = _projectService.ApplicationConfigData;
            bool m = false;
            foreach (PDP_CONFIGApplicationsPSRsPSR psr in iData.psrs.PSR)
            {
                if (psr.psrID.ToString(m_Ci) == psrid)
                {
                    foreach (PDP_CONFIGApplicationsPSRsPSRJob job in psr.Jobs)
                    {
                        if (job.psrID.ToString(m_Ci) == jobid)
                        {
                            m |= (job.isActive == isActive) ? false : true;
                            job.isActive = isActive;
                            m |= (job.isUsingISD == isUsingISD) ? false : true;
                            job.isUsingISD = isUsingISD;
                            m |= (job.jobMode == jobmode) ? false : true;
                            job.jobMode = jobmode;
                            // First pass over the results: the job's output result, found through
                            // job.Output.refID, gets its unit type set from the job mode. It stops
                            // at the first match.
                            foreach (ApplicationResult ar in iData.ApplicationResults)
                            {
                                if (ar.ID.ToString(m_Ci) == job.Output.refID)
                                {
                                    // The unit type follows the job mode: active power jobs use one
                                    // table entry, all other modes another.
                                    ar.RefUnitTypeId = ((jobmode == tPSRJobMode.ActivePower)
                                        ? UnitTypes.UnitTypeId[3]
                                        : UnitTypes.UnitTypeId[6]);
                                    break;
                                }
                            }
                            // A nominal magnitude of zero forces a save even when nothing else
                            // changed.
                            if (fl == 0) m = true;
                            m |= (job.PSMagnitude.nominal == fl) ? false : true;
                            job.PSMagnitude.nominal = fl;
                            m |= (job.name == jobname) ? false : true;
                            job.name = jobname;
                            // A negative repetition rate or sample count leaves the stored value
                            // alone, so callers can pass -1 to skip that field.
                            if (repRate >= 0)
                            {
                                // The comparison is between strings, so only the exact invariant
                                // text counts as unchanged.
                                m |= (job.PSModes.repRate == repRate.ToString(m_Ci)) ? false : true;
                                job.PSModes.repRate = repRate.ToString(m_Ci);
                            }
                            if (noSamplesModes >= 0)
                            {
                                m |= (job.PSModes.noOfSamples == noSamplesModes.ToString(m_Ci)) ? false : true;
                                job.PSModes.noOfSamples = noSamplesModes.ToString(m_Ci);
                            }

                            // Update the NameOfOutputSignal
                            foreach (ApplicationResult ar in this.ProjectService.ApplicationConfigData.ApplicationResults)
                            {
                                if (ar == null) break;
                                if (ar.ID.ToString(m_Ci) == job.Output.refID)
                                {
                                    ar.RefUnitTypeId = ((jobmode == tPSRJobMode.ActivePower)
                                        ? UnitTypes.UnitTypeId[3]
                                        : UnitTypes.UnitTypeId[9] /* PosSeqState */ );
                                    m |= (ar.Name == NameOfOutputSignal) ? false : true;
                                    // Name and archive flag follow the caller's values, and each
                                    // difference marks the job as changed.
                                    ar.Name = NameOfOutputSignal; /* it's INTERNAL_PSR_NAME or MODE_NAME */
                                    m |= (ar.Archive == OutputArchive) ? false : true;
                                    ar.Archive = OutputArchive;
                                }
                            }

                            // The consistency check runs even when nothing changed. The break that
                            // follows then leaves the job loop without refreshing or saving.
                            iData.Check_AR_Consistency();
                            if (!m) break;
                            View.EggPtr();
                            iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Update values of Spectral Data Set
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="value"></param>
        public void UpdateSpectralDataSets(int row, int col, float value)
        {
            // row is the zero-based position of the spectral data set in the job. col 1 sets the
            // lower cut-off and col 2 the upper cut-off. Any other col changes nothing but still
            // refreshes and saves.
            IConfigData iData = _projectService.ApplicationConfigData;
            foreach (PDP_CONFIGApplicationsPSRsPSR psr in iData.psrs.PSR)
            {
                if (psr.psrID.ToString(m_Ci) == psrid)
                {
                    foreach (PDP_CONFIGApplicationsPSRsPSRJob job in psr.Jobs)
                    {
                        if (job.psrID.ToString(m_Ci) == jobid)
                        {
                            int srow = -1;
                            foreach (
                                PDP_CONFIGApplicationsPSRsPSRJobSpectralDataSetsSpectralDataSet spectralDataSet in
                                    job.SpectralDataSets.SpectralDataSet)
                            {
                                ++srow;
                                if (row == srow)
                                {
                                    if (col == 2)
                                    {
                                        spectralDataSet.upperCutOffFrequency = value;
                                    }
                                    else if (col == 1)
                                    {
                                        spectralDataSet.lowerCutOffFrequency = value;
                                    }

                                    View.EggPtr();
                                    // This save uses MEASUREMENTS_UPDATE, while the other edits in
                                    // this presenter use GALVANIC_DATA_UPDATE.
                                    iData.SaveChanges(eProjectUpdateType.MEASUREMENTS_UPDATE);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Use up to three phases for inputs
        /// </summary>
        public void Enlarge_this_INPUT_2_3_Phases()
        {
            // Every input group of the selected job that has fewer than three inputs is brought to
            // exactly three. Groups that already hold three or more are left alone.
            IConfigData iData = _projectService.ApplicationConfigData;
            foreach (PDP_CONFIGApplicationsPSRsPSR psr in iData.psrs.PSR)
            {
                if (psr.psrID.ToString(m_Ci) == psrid)
                {
                    foreach (PDP_CONFIGApplicationsPSRsPSRJob job in psr.Jobs)
                    {
                        if (job.psrID.ToString(m_Ci) == jobid)
                        {
                            foreach (PDP_CONFIGApplicationsPSRsPSRJobInputGroup ig in job.InputGroups)
                            {
                                // Counts positions within one group; it is reset for each group,
                                // so the phase numbering starts again at L1.
                                int i = 0;
                                if (ig.Input.Length < 3)
                                {
                                    ig.Input = HCloner.ResizeMe(ig.Input, 3);
                                    // The first slot keeps its existing input and refID. Slots 1
                                    // and 2 always receive new objects, so a group that had two
                                    // inputs loses its second one.
                                    if (ig.Input[0] == null)
                                        ig.Input[0] = new PDP_CONFIGApplicationsPSRsPSRJobInputGroupInput();
                                    ig.Input[1] = new PDP_CONFIGApplicationsPSRsPSRJobInputGroupInput();
                                    ig.Input[2] = new PDP_CONFIGApplicationsPSRsPSRJobInputGroupInput();
                                    foreach (PDP_CONFIGApplicationsPSRsPSRJobInputGroupInput input in ig.Input)
                                    {
                                        ++i;
                                        // Phases are set by position, L1, L2 and L3 for positions
                                        // 1 to 3. The refIDs of the second and third inputs are
                                        // cleared so they show as empty until a measurement is
                                        // assigned.
                                        switch (i)
                                        {
                                            case 1:
                                                input.phase = tPhaseType.kPhase_L1;
                                                break;
                                            case 2:
                                                input.phase = tPhaseType.kPhase_L2;
                                                input.refID = null;
                                                break;
                                            case 3:
                                                input.phase = tPhaseType.kPhase_L3;
                                                input.refID = null;
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The refresh and save run even when no PSR or job matched, or when no group needed to
            // grow.
            View.EggPtr();
            iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
        }


        public void Limit_this_INPUT_2_1_Phase()
        {
            // Every input group of the selected job is cut to one slot, which keeps only its first
            // input. That input's phase and refID are not changed.
            IConfigData iData = _projectService.ApplicationConfigData;
            foreach (PDP_CONFIGApplicationsPSRsPSR psr in iData.psrs.PSR)
            {
                if (psr.psrID.ToString(m_Ci) == psrid)
                {
                    foreach (PDP_CONFIGApplicationsPSRsPSRJob job in psr.Jobs)
                    {
                        if (job.psrID.ToString(m_Ci) == jobid)
                        {
                            foreach (PDP_CONFIGApplicationsPSRsPSRJobInputGroup ig in job.InputGroups)
                            {
                                ig.Input = HCloner.ResizeMe(ig.Input, 1);
                            }
                        }
                    }
                }
            }

            // Like the enlarge case, this saves whether or not any job matched.
            View.EggPtr();
            iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
        }


        /// <summary>
        /// what picks the target by comparing with enum names. An event type name (Critical,
        /// Notified, Distinct) switches isActive on each PSEvent of that type and ignores value and
        /// Alarm. kDampingRatio sets the damping-ratio threshold, and kSpeed the magnitude
        /// threshold. Alarm chooses between the alarm and the warning entry.
        /// </summary>
        public void Update_JOB_related_Data_4_Threholds(string what, bool isActive, float value, bool Alarm)
        {
            IConfigData iData = _projectService.ApplicationConfigData;
            foreach (PDP_CONFIGApplicationsPSRsPSR psr in iData.psrs.PSR)
            {
                if (psr.psrID.ToString(m_Ci) == psrid)
                {
                    foreach (PDP_CONFIGApplicationsPSRsPSRJob job in psr.Jobs)
                    {
                        if (job.psrID.ToString(m_Ci) == jobid)
                        {
                            if (what == tPSEventType.Critical.ToString() ||
                                what == tPSEventType.Notified.ToString() ||
                                what == tPSEventType.Distinct.ToString())
                            {
                                foreach (PDP_CONFIGApplicationsPSRsPSRJobPSEvent psEvent in job.PSEvents)
                                {
                                    if (psEvent.type.ToString() == what)
                                    {
                                        psEvent.isActive = isActive;
                                    }
                                }
                            } /* 4 mode under PSEvent */
                            else if (what == tPSRPhysType.kDampingRatio.ToString()) /* 4 job */
                            {
                                if (Alarm)
                                {
                                    job.PSDampingRatio.PSDampingRatioAlarm.isActive = isActive;
                                    job.PSDampingRatio.PSDampingRatioAlarm.value = value;
                                }
                                else
                                {
                                    job.PSDampingRatio.PSDampingRatioWarning.isActive = isActive;
                                    job.PSDampingRatio.PSDampingRatioWarning.value = value;
                                }
                            }
                            else if (what == tPSRPhysType.kSpeed.ToString()) /* 4 job */
                            {
                                if (Alarm)
                                {
                                    job.PSMagnitude.PSMagnitudeAlarm.isActive = isActive;
                                    job.PSMagnitude.PSMagnitudeAlarm.value = value;
                                }
                                else
                                {
                                    job.PSMagnitude.PSMagnitudeWarning.isActive = isActive;
                                    job.PSMagnitude.PSMagnitudeWarning.value = value;
                                }
                            }

                            // The refresh and save happen even when what matches none of the
                            // names. The break ends the search at the first matching job.
                            View.EggPtr();
                            iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Interestingly: must be a none null string null does not do.
        /// </summary>
        /// <param name="name"></param>
        public void Update_PSRs_Name(string name)
        {
            IConfigData iData = _projectService.ApplicationConfigData;
            // Without a PSR collection there is nothing to name, and the method returns without
            // saving.
            if (iData.psrs == null)
            {
                return;
            }

            iData.psrs.name = name;
            iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
        }

        public void Update_PSR_related_Data(string name, bool isActive, bool usingISD)
        {
            // Changes only the first PSR whose id equals psrid, saves, and returns. If none
            // matches, nothing is saved.
            IConfigData iData = _projectService.ApplicationConfigData;
            foreach (PDP_CONFIGApplicationsPSRsPSR psr in iData.psrs.PSR)
            {
                if (psr.psrID.ToString(m_Ci) == psrid)
                {
                    psr.name = name;
                    psr.isEnabledISD = usingISD;
                    psr.isActive = isActive;
                    View.EggPtr();
                    iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
                    return;
                }
            }
        }

        /// <summary>
        /// Lists the outputs of one mode on consecutive rows, starting at firstrow, and returns the
        /// next free row. A caller can pass that back in to show several modes one after another.
        /// For example, firstrow 0 and a mode with two outputs fill rows 0 and 1 and return 2.
        /// </summary>
        public int UpdateAfterModeSelect(int firstrow, string mode)
        {
            IConfigData iData = _projectService.ApplicationConfigData;
            // A start at row 0 first clears the output view. Row 0 is then written again by the
            // first output found.
            if (firstrow == 0)
                View.ShowOutput(0, null, null, false, null, null); // Nothing

            foreach (PDP_CONFIGApplicationsPSRsPSR psr in iData.psrs.PSR)
            {
                foreach (PDP_CONFIGApplicationsPSRsPSRJob job in psr.Jobs)
                {
                    // Jobs are matched by jobid across every PSR; psrid is not checked here.
                    if (job.psrID.ToString(m_Ci) == jobid && job.PSModes.PSMode != null)
                    {
                        foreach (PDP_CONFIGApplicationsPSRsPSRJobPSModesPSMode PSMode in job.PSModes.PSMode)
                            {
                                foreach (PDP_CONFIGApplicationsPSRsPSRJobPSModesPSModeOutput output in PSMode.Outputs)
                                {
                                    if (PSMode.psrID == mode)
                                    {
                                        foreach (ApplicationResult ar in iData.ApplicationResults)
                                        {
                                            if (ar.ID.ToString(m_Ci) == output.refID)
                                            {
                                                View.ShowOutput(firstrow, output.physType.ToString(), ar.Name, ar.Archive,
                                                    ar.ID.ToString(m_Ci),
                                                    PSMode.name);
                                                break;
                                            }
                                        }


                                        // The row is raised for each output of the matching mode
                                        // even when no result matched its refID. An output without
                                        // a result leaves an empty row.
                                        firstrow++;
                                    }
                                }
                            }
                        }
                    }
                }
            

            return firstrow;
        }


        public bool UpdateAfterTVSelect(string id)
        {
            // Nodes outside the PSRs tree are ignored and report false.
            if (TreeNodeHelper.ExtractTreeType(id) != TreeTypes.PSRs)
            {
                return false;
            }

            IConfigData iData = _projectService.ApplicationConfigData;
            if (iData.psrs != null)
                View.ShowName_4_ALL_PSR(iData.psrs.name);
            // The node's own tag, taken with false as the second argument, is the PSR or job id. A
            // null tag stops the method and it returns false.
            string item = TreeNodeHelper.ExtractLastTag(id, false);
            if (item == null) return false;
            // A node directly under PSRs is a PSR; any deeper node is taken as a job.
            if (TreeNodeHelper.ExtractParent(id) == TreeTypes.PSRs.ToString())
            {
                // Stores the PSR selection and shows its attributes with the job area hidden. It
                // returns true even when no PSR has this id.
                psrid = item;
                foreach (PDP_CONFIGApplicationsPSRsPSR psr in iData.psrs.PSR)
                {
                    if (psr.psrID.ToString(m_Ci) == psrid)
                    {
                        View.ShowAttr4PSR(psr.name, psr.isActive, psr.isEnabledISD, psr.psrID.ToString(m_Ci));
                        View.ShowJobs(false, false);
                        break;
                    }
                }

                return true;
            }

            // The job id is stored first; psrid is taken from whichever PSR owns the matching job.
            jobid = item;

            string theInputvon, nameOfOutputSignal;
            bool outputArchive;
            int colJob;
            int intLast;
            bool grouped;
            int row;
            foreach (PDP_CONFIGApplicationsPSRsPSR psr in iData.psrs.PSR)
            {
                foreach (PDP_CONFIGApplicationsPSRsPSRJob job in psr.Jobs)
                {
                    if (job.psrID.ToString(m_Ci) == item)
                    {
                        // These defaults stay in place when no result matches the job's output
                        // refID.
                        nameOfOutputSignal = string.Empty;
                        outputArchive = false;
                        foreach (ApplicationResult ar in iData.ApplicationResults)
                        {
                            if (ar.ID.ToString(m_Ci) == job.Output.refID)
                            {
                                nameOfOutputSignal = ar.Name;
                                outputArchive = ar.Archive;
                                break;
                            }
                        }

                        psrid = psr.psrID.ToString(m_Ci);
                        View.ShowAttr4PSR(psr.name, psr.isActive, psr.isEnabledISD, psr.psrID.ToString(m_Ci));
                        View.ShowJobs(true, false);
                        // The sample counts and the repetition rate are kept as text and parsed
                        // here with the invariant culture. Non-numeric text throws
                        // FormatException.
                        View.ShowAttr4Job(job.name, job.isUsingISD, job.isActive,
                            job.psrID.ToString(m_Ci), job.jobMode,
                            int.Parse(job.SpectralDataSets.noOfSamples, m_Ci),
                            int.Parse(job.PSModes.noOfSamples, m_Ci),
                            int.Parse(job.PSModes.repRate, m_Ci),
                            job.PSMagnitude.nominal,
                            nameOfOutputSignal,
                            outputArchive);

                        // colJob counts input groups from 0, and the view gets it as column colJob
                        // + 1. intLast is the row taken from the phase: L1 is 0, L2 is 1, L3 is 2.
                        // grouped starts true for the job and becomes false at the first L2 or L3
                        // input. It is not reset between groups.
                        colJob = 0;
                        intLast = 0;
                        grouped = true;


                        foreach (PDP_CONFIGApplicationsPSRsPSRJobInputGroup ig in job.InputGroups)
                        {
                            foreach (PDP_CONFIGApplicationsPSRsPSRJobInputGroupInput input in ig.Input)
                            {
                                theInputvon = input.phase.ToString();
                                string theInput;
                                // An input with no refID shows as a single space. Otherwise the
                                // name is looked up and may be null when no measurement or
                                // calculation matches. long.Parse throws on a non-numeric refID.
                                if (input.refID == null)
                                    theInput = " ";
                                else
                                    theInput = GetNameOfMeasurement(long.Parse(input.refID, m_Ci));

                                switch (input.phase)
                                {
                                    case tPhaseType.kPhase_L1:
                                        intLast = 0;
                                        break;
                                    case tPhaseType.kPhase_L2:
                                        grouped = false;
                                        intLast = 1;
                                        break;
                                    case tPhaseType.kPhase_L3:
                                        grouped = false;
                                        intLast = 2;
                                        break;
                                }

                                // The first group's name goes to one view argument and every later
                                // group's name to the other, so the view can tell the first column
                                // from the rest.
                                View.ShowInputinRowColumn(intLast, colJob + 1, theInputvon,
                                    (colJob == 0) ? theInput : null, (colJob != 0) ? theInput : null, job.jobMode,
                                    input.refID, grouped);
                            }
                            colJob++;
                            intLast = 0;
                        }

                        // intLast is reused here as the mode row counter. row counts outputs
                        // across all modes, so outputs of later modes continue below those of
                        // earlier ones.
                        intLast = 0;
                        intLast = 0;
                        row = 0;
                        if (job.PSModes.PSMode != null)
                        {
                            foreach (PDP_CONFIGApplicationsPSRsPSRJobPSModesPSMode mode in job.PSModes.PSMode)
                            {
                                // A limit whose Specified flag is off is shown as float.MinValue
                                // or float.MaxValue, meaning no bound.
                                View.ShowMode(intLast,
                                    (mode.minFrequencySpecified) ? mode.minFrequency : float.MinValue,
                                    (mode.maxFrequencySpecified) ? mode.maxFrequency : float.MaxValue,
                                    mode.psrID,
                                    mode.name);
                                ++intLast;
                                foreach (PDP_CONFIGApplicationsPSRsPSRJobPSModesPSModeOutput output in mode.Outputs)
                                {
                                    foreach (ApplicationResult ar in iData.ApplicationResults)
                                    {
                                        // A null result ends the search for this output. An output
                                        // with no matching result is not shown and uses no row,
                                        // unlike in UpdateAfterModeSelect.
                                        if (ar == null) break;


                                        if (ar.ID.ToString(m_Ci) == output.refID)
                                        {
                                            View.ShowOutput(row, output.physType.ToString(), ar.Name,
                                                ar.Archive, ar.ID.ToString(m_Ci), mode.name);
                                            ++row;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // The four thresholds are shown in a fixed order, magnitude then damping
                        // ratio, alarm before warning, and the job's events follow.
                        View.ShowThreshold("Magnitude / Alarm",
                            job.PSMagnitude.PSMagnitudeAlarm.value,
                            job.PSMagnitude.PSMagnitudeAlarm.isActive);
                        View.ShowThreshold("Magnitude / Warning",
                            job.PSMagnitude.PSMagnitudeWarning.value,
                            job.PSMagnitude.PSMagnitudeWarning.isActive);
                        View.ShowThreshold("Damping Ratio / Alarm",
                            job.PSDampingRatio.PSDampingRatioAlarm.value,
                            job.PSDampingRatio.PSDampingRatioAlarm.isActive);
                        View.ShowThreshold("Damping Ratio / Warning",
                            job.PSDampingRatio.PSDampingRatioWarning.value,
                            job.PSDampingRatio.PSDampingRatioWarning.isActive);
                        foreach (PDP_CONFIGApplicationsPSRsPSRJobPSEvent psEvent in job.PSEvents)
                        {
                            View.ShowEvent(psEvent.type, psEvent.isActive);
                        }

                        // Stops at the first matching job. The final return also gives true when
                        // no job matched the id.
                        return true;
                    }
                }
            }

            return true;
        }

        public bool NewPSR(string what)
        {
            string pathToFile = _projectService.GetTemplateXmlFileName();
            IConfigData iData = _projectService.ApplicationConfigData;
            // The node id is split by TreeNodeHelper into its parent, full path, own tag, a second
            // tag read with true, and tree type.
            string parent = TreeNodeHelper.ExtractParent(what);
            string fullpath = TreeNodeHelper.ExtractFullPath(what);
            string item = TreeNodeHelper.ExtractLastTag(what, false);
            string item2 = TreeNodeHelper.ExtractLastTag(what, true); /* Name could be not unqiue */
            TreeTypes ttype = TreeNodeHelper.ExtractTreeType(what);
            // A full path equal to the tree type name means the tree root itself is selected, so a
            // new PSR is created. Any other node adds a job to a PSR.
            if (fullpath == ttype.ToString())
            {
                if (iData.psr_helper.NewPSR(iData))
                {
                    View.EggPtr();
                    iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
                    return true;
                }
            }
            else
            {
                // When the parent is the tree root, the selected node is the PSR itself, so its
                // own tag becomes the PSR id. Otherwise the tag read with true is used.
                if (parent == ttype.ToString())
                {
                    item2 = item;
                }

                // Convert.ToUInt32 throws on text that is not a number or does not fit in 32 bits.
                // false is returned when the helper does not report success.
                if (iData.psr_helper.NewJOB(iData, Convert.ToUInt32(item2, m_Ci)))
                {
                    View.EggPtr();
                    iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
                    return true;
                }
            }

            return false;
        }

        public bool DeletePSR(string what)
        {
            string parent = TreeNodeHelper.ExtractParent(what);
            string fullpath = TreeNodeHelper.ExtractFullPath(what);
            string item = TreeNodeHelper.ExtractLastTag(what, false);
            string item2 = TreeNodeHelper.ExtractLastTag(what, true); /* Name could be not unqiue */
            TreeTypes ttype = TreeNodeHelper.ExtractTreeType(what);
            IConfigData iData = this.ProjectService.ApplicationConfigData;

            // A parent equal to the tree type name means a node directly under the root. It is
            // deleted as a PSR only inside the PSRs tree.
            if (parent == ttype.ToString())
            {
                if (parent == TreeTypes.PSRs.ToString())
                {
                    if (iData.psr_helper.DeletePSR(iData, Convert.ToUInt32(item, m_Ci)))
                    {
                        View.EggPtr();
                        iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
                        return true;
                    }
                }
            }
            else
            {
                // Deeper nodes are deleted as jobs: the tag read with true gives the PSR id and
                // the node's own tag the job id.
                if (iData.psr_helper.DeleteJob(iData, Convert.ToUInt32(item2, m_Ci), Convert.ToUInt32(item, m_Ci),
                    true))
                {
                    View.EggPtr();
                    iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
                    return true;
                }
            }


            // Reached also when the helper returns false or the node sits directly under another
            // tree's root, so the result is true in those cases too.
            return true;
        }

        public bool DuplicatePSR(string what)
        {
            string parent = TreeNodeHelper.ExtractParent(what);
            string fullpath = TreeNodeHelper.ExtractFullPath(what);
            string item = TreeNodeHelper.ExtractLastTag(what, false);
            string item2 = TreeNodeHelper.ExtractLastTag(what, true); /* Name could be not unqiue */
            TreeTypes ttype = TreeNodeHelper.ExtractTreeType(what);
            IConfigData iData = this.ProjectService.ApplicationConfigData;

            // The same node split as DeletePSR: a node directly under the root is duplicated as a
            // PSR, and a deeper node as a job using the two tags.
            if (parent == ttype.ToString())
            {
                if (iData.psr_helper.DuplicatePSR(iData, Convert.ToUInt32(item, m_Ci)))
                {
                    View.EggPtr();
                    iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
                    return true;
                }
            }
            else
            {
                if (iData.psr_helper.DuplicateJOB(iData, Convert.ToUInt32(item2, m_Ci), Convert.ToUInt32(item, m_Ci)))
                {
                    View.EggPtr();
                    iData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
                    return true;
                }
            }


            // Reached also when the helper returns false, and then the result is true.
            return true;
        }

        /// <summary>
        /// Is this a valid current / voltage
        /// </summary>
        /// <param name="measurementname"></param>
        /// <returns></returns>
        public bool IsValidCurrent(string measurementname)
        {
            IConfigData iData = this.ProjectService.ApplicationConfigData;
            // Delegates the check to the configuration data, which decides from the measurement
            // name alone.
            return iData.IsValidCurrent(measurementname);
        }

        public bool IsValidVoltage(string measurementname)
        {
            IConfigData iData = this.ProjectService.ApplicationConfigData;
            return iData.IsValidVoltage(measurementname);
        }

        public static bool AllowDragAndDropCurrent(int type)
        {
            // Static, so it needs no selection state. It accepts only the unit type at table entry
            // 1, while the voltage check below uses entry 2.
            return type == UnitTypes.UnitTypeId[1];
        }

        public static bool AllowDragAndDropVoltage(int type)
        {
            return type == UnitTypes.UnitTypeId[2];
        }
    }
}
