/*
 * Connects the nose-curve details view to the project's application configuration. It finds nose
 * curves by the invariant-culture text of their ID, shows one in the view, writes single edited
 * fields back, and creates, duplicates or deletes entries. Each operation reads IConfigData afresh
 * from the injected project service, and each save is preceded by a call to View.EggPtr and done
 * with SaveChanges(APPLICATION_CONFIG). Measurements and calculations are searched together,
 * measurements first, to turn reference IDs into names and to check a name's unit type id. A flag
 * raised while UpdateAfterTVSelect fills the view makes UpdateAfterTextChanged ignore calls until
 * filling ends.
 */
using System;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using System.Globalization;

namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    /// <summary>
    /// Presenter class for <see cref="ApplicationDetails4NoseCurvesView"/>
    /// </summary>
    public class ApplicationDetails4NoseCurvesPresenter : Presenter<IApplicationDetails4NoseCurves>
    {
        private IProjectService _projectService;
        private IApplicationService _ApplicationService;
        /// <summary>
        /// Set by UpdateAfterTVSelect while it fills the view; while true, UpdateAfterTextChanged
        /// returns false at once and changes nothing.
        /// </summary>
        private bool donotlistentotextchange;
        /// <summary>
        /// Overridden method of the presenter. Called when the view is being accessed for the first time.
        /// Use this to intialize the view for the first use.
        /// </summary>
        public override void OnViewReady()
        {
            // Only the base setup runs here; view content is filled by OnTabPageSelected and
            // UpdateAfterTVSelect.
            base.OnViewReady();
        }
        /// <summary>
        /// Overridden method of the presenter. Called when the view is closing.
        /// </summary>
        public override void OnCloseView()
        {
            // No save happens on close; field edits are saved as they arrive in
            // UpdateAfterTextChanged.
            CloseView();
        }
        /// <summary>
        /// Initializes the view when the application details tab page is selected.
        /// </summary>
        [EventSubscription("ApplicationDetailsTabPageSelected_DoCleanup")]
        public void OnTabPageSelected(object sender, EventArgs<TreeTypes> e)
        {
            // The tree type carried in the event data is handed to ShowInit unchanged.
            View.ShowInit(e.Data);
        }
        /// <summary>
        /// Returns true when a measurement, or failing that a calculation, has exactly this name
        /// and the unit type id stored at index 1 of UnitTypes.UnitTypeId. Both lists are walked
        /// with a counter that starts at -1, so at most NoMeasurements + 1 (or NoCalculations + 1)
        /// entries are compared; with NoMeasurements = 2 the items at positions 0 to 2 are checked
        /// and the loop breaks at position 3.
        /// </summary>
        public bool IsValidCurrent(string measurementname)
        {
            IConfigData configdata = _projectService.ApplicationConfigData;
            int count = -1;
            foreach (Measurement m in configdata.Measurements)
            {
                count++;
                if (count > configdata.NoMeasurements)
                {
                    break;
                }
                if ((m.Name == measurementname) && m.RefUnitTypeId == UnitTypes.UnitTypeId[1])
                {
                    return true;
                }
            }
            count = -1;
            foreach (Calculation c in configdata.Calculations)
            {
                count++;
                if (count > configdata.NoCalculations)
                {
                    break;
                }
                if ((c.Name == measurementname) && c.RefUnitTypeId == UnitTypes.UnitTypeId[1])
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Same search as IsValidCurrent but against the unit type id at index 2; a null or empty
        /// name is rejected before the configuration is read.
        /// </summary>
        public bool IsValidVoltage(string measurementname)
        {
            if (String.IsNullOrEmpty(measurementname))
            {
                return false;
            }
            IConfigData configdata = _projectService.ApplicationConfigData;
            int count = -1;
            foreach (Measurement m in configdata.Measurements)
            {
                count++;
                if (count > configdata.NoMeasurements)
                {
                    break;
                }
                if ((m.Name == measurementname) && m.RefUnitTypeId == UnitTypes.UnitTypeId[2])
                {
                    return true;
                }
            }
            count = -1;
            foreach (Calculation c in configdata.Calculations)
            {
                count++;
                if (count > configdata.NoCalculations)
                {
                    break;
                }
                if ((c.Name == measurementname) && c.RefUnitTypeId == UnitTypes.UnitTypeId[2])
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Passes both name and id on to the configuration's NCNameIsDuplicate and returns its
        /// answer unchanged.
        /// </summary>
        public bool NameIsDuplicate( string name, string id)
        {
            IConfigData configdata = _projectService.ApplicationConfigData;
            return configdata.NCNameIsDuplicate(name, id);
        }
        /// <summary>
        /// Turns a reference ID into a name, searching measurements before calculations with the
        /// same counter cap as IsValidCurrent, so an ID found in both lists yields the
        /// measurement's name. An empty string, not null, means no match, which is what
        /// UpdateAfterTVSelect tests with IsNullOrEmpty.
        /// </summary>
        public string GetNameOfMeasurement(long measurementid)
        {
            IConfigData configdata = _projectService.ApplicationConfigData;
            int count = -1;
            foreach (Measurement m in configdata.Measurements)
            {
                count++;
                if (count > configdata.NoMeasurements)
                {
                    break;
                }

                if (m.ID == measurementid)
                {
                    return m.Name;
                }
            }
            count = -1;
            foreach (Calculation c in configdata.Calculations)
            {
                count++;
                if (count > configdata.NoCalculations)
                {
                    break;
                }

                if (c.ID == measurementid)
                {
                    return c.Name;
                }
            }

            return "";
        }
        /// <summary>
        /// Writes one edited field, chosen by etype, into the nose curve whose ID text equals id,
        /// and saves only when the stored value really changed. Returns false when text-change
        /// handling is suspended or when the NoNoseCurves cap is passed before a match; otherwise
        /// true, even when no curve has the id or the input does not parse.
        /// </summary>
        public bool UpdateAfterTextChanged(string id, NoseCurveTypeOfInfo etype, string svalue)
        {
            if (donotlistentotextchange)
            {
                return false;
            }
            IConfigData configdata = _projectService.ApplicationConfigData;
            int count = 0;
            bool datashouldberesaved=false;
            double dvalue;
            uint svalueuint;
            string oldstringvalue;
            foreach (NoseCurve nosecurve in configdata.NCs)
            {
                // The cap is tested before the ID, with count raised after each miss: with
                // NoNoseCurves = 1, curves at positions 0 and 1 are checked and reaching a third
                // returns false.
                if (configdata.NoNoseCurves < count)
                {
                    return false;
                }
                if (nosecurve.ID.ToString(CultureInfo.InvariantCulture) == id)
                {
                    switch (etype)
                    {
                        case NoseCurveTypeOfInfo.BMicroSiemens:
                            // The old value is kept first because TryParse writes straight into
                            // the field. On failure it is put back, and no save is triggered.
                            dvalue=nosecurve.Line.BMicroSiemens ;
                            // Numeric fields use the TryParse overloads without a culture
                            // argument, so decimal separators follow the current culture, while
                            // IDs are compared as invariant-culture text.
                            if (  double.TryParse(svalue,out nosecurve.Line.BMicroSiemens) )
                                datashouldberesaved = (dvalue== nosecurve.Line.BMicroSiemens)==false;
                            else nosecurve.Line.BMicroSiemens = dvalue;
                            break;
                        // Reference IDs parse as uint, so a negative or non-numeric entry leaves
                        // the old ID in place and triggers no save.
                        case NoseCurveTypeOfInfo.CIRefID:
                            svalueuint=nosecurve.CIRefID ;
                            if( uint.TryParse(svalue,out nosecurve.CIRefID))
                                datashouldberesaved = ( svalueuint== nosecurve.CIRefID)==false;
                            else nosecurve.CIRefID = svalueuint;
                            break;
                        case NoseCurveTypeOfInfo.CORefID:
                            svalueuint=nosecurve.CORefID ;
                            if (uint.TryParse(svalue, out nosecurve.CORefID))
                                datashouldberesaved = (svalueuint == nosecurve.CORefID)==false;
                            else nosecurve.CORefID = svalueuint;
                            break;
                        // This case, ID and Rating are accepted but change nothing, so
                        // datashouldberesaved stays false and no save follows.
                        case NoseCurveTypeOfInfo.DescriptionClassificationCatchedInUserActionClass:
                            break;
                        case NoseCurveTypeOfInfo.VIRefID:
                            svalueuint = nosecurve.VIRefID;
                            if (uint.TryParse(svalue, out nosecurve.VIRefID))
                                datashouldberesaved = (svalueuint == nosecurve.VIRefID) == false;
                            else nosecurve.VIRefID = svalueuint;
                            break;
                        case NoseCurveTypeOfInfo.VORefID:
                            svalueuint = nosecurve.VORefID;
                            if (uint.TryParse(svalue, out nosecurve.VORefID))
                                datashouldberesaved = (svalueuint == nosecurve.VORefID) == false;
                            else nosecurve.VORefID = svalueuint;
                            break;
                        case NoseCurveTypeOfInfo.GMicroSiemens:
                            dvalue = nosecurve.Line.GMicroSiemens;
                            if (double.TryParse(svalue, out nosecurve.Line.GMicroSiemens))
                                datashouldberesaved = (dvalue == nosecurve.Line.GMicroSiemens) == false;
                            else nosecurve.Line.GMicroSiemens = dvalue;
                            break;
                        case NoseCurveTypeOfInfo.ID:
                            break;
                        // The name is stored as given with no parsing, empty text included, and a
                        // save follows whenever it differs from the old one.
                        case NoseCurveTypeOfInfo.Name:
                            oldstringvalue=nosecurve.Name ;
                            nosecurve.Name = svalue;
                            datashouldberesaved = oldstringvalue != nosecurve.Name;
                            break;
                        case NoseCurveTypeOfInfo.Pmax:
                            dvalue=nosecurve.Pmax ;
                            // The parsed value is multiplied by 1000000, so an input of
                            // "12" is stored as 12000000.
                            if (double.TryParse(svalue, out nosecurve.Pmax))
                            {
                                nosecurve.Pmax *= 1000000;
                                // The change test uses the scaled value, so typing "12" over a
                                // stored 12000000 counts as unchanged and does not save.
                                datashouldberesaved = dvalue != nosecurve.Pmax;
                            }
                            else nosecurve.Pmax = dvalue;
                            break;
                        case NoseCurveTypeOfInfo.ROhm:
                            dvalue=nosecurve.Line.ROhm ;
                            if (double.TryParse(svalue, out nosecurve.Line.ROhm))
                                datashouldberesaved = dvalue != nosecurve.Line.ROhm;
                            else nosecurve.Line.ROhm = dvalue;
                            break;
                        case NoseCurveTypeOfInfo.Rating:
                            break;
                        case NoseCurveTypeOfInfo.Type:
                            oldstringvalue = nosecurve.Type.ToString();
                            // Any text other than the name of Type2PMU, empty text included, sets
                            // Type1PMU; old and new types are compared as strings.
                            nosecurve.Type = svalue==NoseCurve.NCType.Type2PMU.ToString()?  NoseCurve.NCType.Type2PMU: NoseCurve.NCType.Type1PMU;
                            datashouldberesaved = oldstringvalue != nosecurve.Type.ToString();
                            break;
                        case NoseCurveTypeOfInfo.Umax:
                            // The parsed value is multiplied by 1000, so "400" is stored as
                            // 400000.
                            dvalue=nosecurve.Umax ;
                            if (double.TryParse(svalue, out nosecurve.Umax))
                            {
                                nosecurve.Umax *= 1000;
                                // As with Pmax, the change test uses the scaled value: "400" over
                                // a stored 400000 triggers no save.
                                datashouldberesaved = dvalue != nosecurve.Umax;
                            }
                            else nosecurve.Umax = dvalue;
                            break;
                        case NoseCurveTypeOfInfo.XOhm:
                            dvalue=nosecurve.Line.XOhm ;
                            if (double.TryParse(svalue, out nosecurve.Line.XOhm))
                                datashouldberesaved = dvalue != nosecurve.Line.XOhm;
                            else nosecurve.Line.XOhm = dvalue;
                            break;
                    }
                    // Stops at the first matching curve; later curves with the same ID text are
                    // not touched.
                    break;
                }
                count ++;
            }
          // The save runs after the loop, so it happens at most once per call.
          if (datashouldberesaved)
            {
                View.EggPtr();
                configdata.SaveChanges(eProjectUpdateType.APPLICATION_CONFIG);
            }

          return true;
        }
        /// <summary>
        /// Fills the view for the curve whose ID text equals id: the reference IDs are turned into
        /// names and passed with the stored values to the Show method for the curve's type. While
        /// this runs donotlistentotextchange is true, so any UpdateAfterTextChanged call made
        /// meanwhile changes nothing.
        /// </summary>
        public bool UpdateAfterTVSelect(string id)
        {
            try
            {
                donotlistentotextchange = true;
                IConfigData configdata = _projectService.ApplicationConfigData;
                int count = 0;
                // ShowInit runs before the search, so the view is set up even when no curve
                // matches.
                View.ShowInit(TreeTypes.VSCs);
                foreach (NoseCurve nosecurve in configdata.NCs)
                {
                    if (configdata.NoNoseCurves < count)
                    {
                        // The flag must be cleared on this early return too; otherwise text
                        // changes would be ignored from then on.
                        donotlistentotextchange = false;
                        return false;
                    }

                    if (nosecurve.ID.ToString(CultureInfo.InvariantCulture) == id)
                    {
                        string V1=  "";
                        string C1 ="";
                        string V2 =  "";
                        string C2 ="";

                        short wronginformationevent = 4;
                        if( nosecurve.Type != NoseCurve.NCType.Type2PMU )
                            wronginformationevent -= 2;
                        // VIRefID and CIRefID are resolved for every type; the uint IDs widen to
                        // the long parameter of GetNameOfMeasurement, and an unresolved ID gives
                        // an empty name.
                        V1 = GetNameOfMeasurement(nosecurve.VIRefID);
                        if (string.IsNullOrEmpty(V1) == false)
                            wronginformationevent--;
                        C1 = GetNameOfMeasurement(nosecurve.CIRefID); 
                        if (string.IsNullOrEmpty(C1) == false)
                            wronginformationevent--;
                        // The second pair of references is resolved only for Type2PMU.
                        if( nosecurve.Type == NoseCurve.NCType.Type2PMU )
                        {
                            V2 = GetNameOfMeasurement(nosecurve.VORefID);
                            if (string.IsNullOrEmpty(V2) == false)
                                wronginformationevent--;
                            C2 = GetNameOfMeasurement(nosecurve.CORefID); 
                            if (string.IsNullOrEmpty(C2) == false)
                                wronginformationevent--;
                        }

                        if (nosecurve.Type == NoseCurve.NCType.Type1PMU)
                        {
                            // Pmax and Umax go out as stored, already multiplied by 1000000 and
                            // 1000 in UpdateAfterTextChanged; the Type1PMU form also gets the four
                            // line values.
                            View.Show1PMUusingNames(nosecurve.ID,
                                            nosecurve.Name,
                                            nosecurve.Pmax,
                                            nosecurve.Umax,
                                            V1,
                                            C1,
                                            nosecurve.Line.BMicroSiemens,
                                            nosecurve.Line.GMicroSiemens,
                                            nosecurve.Line.XOhm,
                                            nosecurve.Line.ROhm);
                        }
                        else if (nosecurve.Type == NoseCurve.NCType.Type2PMU)
                        {
                            // The Type2PMU form gets both reference pairs but no line values.
                            View.Show2PMUusingNames(nosecurve.ID,
                                                nosecurve.Name,
                                                nosecurve.Pmax,
                                                nosecurve.Umax,
                                                V1,
                                                C1,
                                                V2,
                                                C2);
                        }
                        break;
                    }
                    count++;
                }
            }
            catch (Exception exception)
            {
                // The message is shown with a method tag and the exception is then rethrown, so
                // the caller still sees it.
                ErrorInfoHandler.Show(exception.Message, " UpdateAfterTVSelect -322- ");
                throw;
            }
            donotlistentotextchange = false;
            return true;
        }
        /// <summary>
        /// Scans for the curve whose ID text equals id and asks the configuration to delete it; a
        /// save follows only when DeleteNoseCurve reports success. The scan goes on past a match,
        /// returns false once the NoNoseCurves cap is passed, and true otherwise, even when nothing
        /// matched.
        /// </summary>
        public bool DeleteNoseCurve(string id)
        {
            IConfigData configdata = _projectService.ApplicationConfigData;
            int count = 0;
            foreach (NoseCurve nosecurve in configdata.NCs)
            {
                if (configdata.NoNoseCurves < count)
                {
                    return false;
                }
                if (nosecurve.ID.ToString(CultureInfo.InvariantCulture) == id)
                {
                   // The configuration deletes by number, parsed from id with the invariant
                   // culture, the same culture used to turn IDs into text for the comparison.
                   if (configdata.DeleteNoseCurve(Convert.ToInt32(id, CultureInfo.InvariantCulture)))
                   {
                       View.EggPtr();
                       configdata.SaveChanges(eProjectUpdateType.APPLICATION_CONFIG);
                   }
                }
                count++;
            }
            return true;
        }
        /// <summary>
        /// Creation is left to the configuration; a save and a true result follow only when
        /// NewNoseCurve succeeds.
        /// </summary>
        public bool NewNoseCurve()
        {
            IConfigData configdata = _projectService.ApplicationConfigData;
            if (configdata.NewNoseCurve())
            {
                View.EggPtr();
                configdata.SaveChanges(eProjectUpdateType.APPLICATION_CONFIG);
                return true;
            }
                return false;
        }
        /// <summary>
        /// Copies the curve whose ID text equals id through the configuration's DuplicateNoseCurve,
        /// saving only on success. Returns true whether or not a curve matched or a copy was made;
        /// false comes only from the NoNoseCurves cap. View.EggPtr runs before the search and again
        /// before the save.
        /// </summary>
        public bool DuplicateNoseCurve(string id)
        {
            View.EggPtr();
                IConfigData configdata = _projectService.ApplicationConfigData;
            int count = 0;
            foreach (NoseCurve nosecurve in configdata.NCs)
            {
                if (configdata.NoNoseCurves < count)
                {
                    return false;
                }
                if (nosecurve.ID.ToString(CultureInfo.InvariantCulture) == id)
                {
                    if (configdata.DuplicateNoseCurve(Convert.ToInt32(id, CultureInfo.InvariantCulture)))
                    {
                        View.EggPtr();
                        configdata.SaveChanges(eProjectUpdateType.APPLICATION_CONFIG);
                    }
                    // Returns as soon as the matching curve is handled, so no further curves are
                    // examined.
                    return true;
                }
                count++;
            }
            return true;
        }
        #region
        /// <summary>
        /// Gets or sets the Project Service
        /// </summary>

        [ServiceDependency]
        public IProjectService ProjectService
        {
            // Injected by CompositeUI through [ServiceDependency]; every data method reads
            // ApplicationConfigData from this service, so it must be set before they are called.
            get
            {
                return _projectService;
            }
            set
            {
                _projectService = value;
            }
        }

        [ServiceDependency]
        public IApplicationService ApplicationService
        {
            // Also injected through [ServiceDependency] and kept in _ApplicationService.
            get
            {
                return _ApplicationService;
            }
            set
            {
                _ApplicationService = value;
            }
        }
        /// <summary>
        /// Compares the given unit type id with index 1 of UnitTypes.UnitTypeId, the same value
        /// IsValidCurrent checks by name; being static, it needs no injected service.
        /// </summary>
        public static bool  AllowDragAndDropCurrent(int type)
        {
            if (type == UnitTypes.UnitTypeId[1])
                return true;
            else
                return false;
        }
        /// <summary>
        /// Same test against index 2, matching the check in IsValidVoltage.
        /// </summary>
        public static bool AllowDragAndDropVoltage(int type)
        {
            if (type == UnitTypes.UnitTypeId[2])
                return true;
            else
                return false;
        }
        #endregion
    }
}
