/*
 * Builds a flat string table of the project's measurements, and optionally its calculations and
 * application results, and hands it to the view to display. The project service is injected by the
 * composite UI framework. The table is rebuilt when the view becomes ready, when either of two
 * project events fires, and when the display flags change. All of these paths go through
 * GetMeasurements, which reads the current configuration data, sizes the table from the item
 * counts and fills one row per item in a fixed group order.
 */
using System;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.ProjectModule
{
    public class PropertyListViewPresenter : Presenter<IPropertyListView>
    {
        /// <summary>
        /// Set only through the injected ProjectService property; GetMeasurements reads it without
        /// a check, so it must be set before any rebuild.
        /// </summary>
        private IProjectService _projectService;

        /// <summary>
        /// Display flags read by GetMeasurements: application results start hidden (field default
        /// false), while calculations start shown because the constructor sets that flag.
        /// </summary>
        private bool m_ShowApplicationResults;
        private bool m_ShowCalculatedObjects;
        /// <summary>
        /// Invariant culture keeps the ID and unit-type text the same whatever the user's locale.
        /// </summary>
        private static CultureInfo m_Ci = CultureInfo.InvariantCulture;

        [ServiceDependency, SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        public IProjectService ProjectService
        {
            set { _projectService = value; }
        }

        /// <summary>
        /// Rebuilds the table once the project data has been loaded.
        /// </summary>
        [EventSubscription("ProjectEventDataReady")]
        public void OnUpdateProjectData(object sender, EventArgs e)
        {
            GetMeasurements();
        }

        /// <summary>
        /// Update the measurementlist on every edit, undo and redo of the project: each may add, rename or remove measurements
        /// </summary>
        [EventSubscription("ProjectUpdate")]
        public void OnProjectUpdate(object sender, DataEventArgs<sProjectUpdateData> e)
        {
            GetMeasurements();
        }


        public PropertyListViewPresenter()
        {
            m_ShowCalculatedObjects = true;
        }


        /// <summary>
        /// Event Handler for ViewReady
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();

            // Skips the first rebuild if the service has not been injected yet, since
            // GetMeasurements dereferences it.
            if (_projectService != null)
            {
                GetMeasurements();
            }
        }

        public override void OnCloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Sets both flags together and rebuilds at once, so the table's row count changes with
        /// them.
        /// </summary>
        public void ShowApplicationResults(bool allowARs, bool allowCalcs)
        {
            m_ShowApplicationResults = allowARs;
            m_ShowCalculatedObjects = allowCalcs;
            GetMeasurements();  // update
        }


        public string PropertyListWorkspaceName
        {
            get { return View.WorkspaceName; }
        }


        /// <summary>
        /// Get the Measurements and bring them to the List
        /// </summary>
        private void GetMeasurements()
        {
            // get plain list of all present measurements in engineer
            // new interface of the datamodel in engineer must be used for this purpose
            //
            IConfigData cd = _projectService.PMUConfigData;
            // The counts on cd are last indexes, not lengths: the loops run up to and including
            // them, and -1 means none, so a count of N yields N+1 rows.
            Measurement[] m = cd.Measurements;
            Calculation[] calc = cd.Calculations;
            ApplicationResult[] ar = cd.ApplicationResults;

            int pos = 0;
            // Each shown group adds its count plus one rows. Example: measurement count 2 and
            // calculation count 1, with calculations shown and application results hidden, give 3
            // + 2 = 5 rows: rows 0 to 2 hold measurements and rows 3 to 4 hold calculations. Of
            // the seven columns, this method fills 0 (ID), 1 (name), 2 (type), 3 (unit text) and 6
            // (unit key); the rest stay null.
            string[,] itemArray = new string[cd.NoMeasurements + 1
                + (m_ShowCalculatedObjects ? cd.NoCalculations + 1 : 0)
                + (m_ShowApplicationResults ? cd.NoApplicationResults + 1 : 0), 7];

            // measurements
            if (cd.NoMeasurements > -1)
            {
                // pos is declared outside the loop because its final value, the number of
                // measurement rows, is where calculations start; with no measurements it stays 0.
                for (; pos <= cd.NoMeasurements; pos++)
                {
                    itemArray[pos, 0] = m[pos].ID.ToString(m_Ci);
                    itemArray[pos, 1] = m[pos].Name;
                    itemArray[pos, 2] = m[pos].Type.ToString();

                    // A unit type ID of zero or less means no unit, so the unit text is empty and
                    // the key is "0".
                    if (m[pos].RefUnitTypeId > 0)
                    {
                        if (m[pos].UnitMultiplier == 0)
                        {
                            itemArray[pos, 3] = cd.UT.GetUnit(m[pos].RefUnitTypeId);
                            itemArray[pos, 6] = m[pos].RefUnitTypeId.ToString(m_Ci);
                        }
                        else
                        {
                            // With a non-zero multiplier, the multiplier's text is concatenated in
                            // front of both the unit text and the key.
                            itemArray[pos, 3] = m[pos].UnitMultiplier + cd.UT.GetUnit(m[pos].RefUnitTypeId);
                            itemArray[pos, 6] = m[pos].UnitMultiplier + m[pos].RefUnitTypeId.ToString(m_Ci);
                        }
                    }
                    else
                    {
                        itemArray[pos, 3] = "";
                        itemArray[pos, 6] = "0";
                    }
                }
            }

            // calculations
            int calcpos = 0;
            // When calculations are hidden, calcpos stays 0, so application results follow
            // directly after the measurements.
            if (cd.NoCalculations > -1 && m_ShowCalculatedObjects == true)
            {
                for (; calcpos <= cd.NoCalculations ; calcpos++)
                {
                    itemArray[pos+calcpos, 0] = calc[calcpos].ID.ToString(m_Ci);
                    itemArray[pos+calcpos, 1] = calc[calcpos].Name;
                    // Type text for calculations and application results comes from the shared
                    // helper, while measurements use the enum's own ToString.
                    itemArray[pos+calcpos, 2] = Common.Helper.Helper.getName(calc[calcpos].Type);

                    if (calc[calcpos].Type != Calculation.CTypes.ifthenelse)
                    {
                        if (calc[calcpos].UnitMultiplier == 0)
                        {
                            itemArray[pos+calcpos, 3] = cd.UT.GetUnit(calc[calcpos].RefUnitTypeId);
                            itemArray[pos+calcpos, 6] = calc[calcpos].RefUnitTypeId.ToString(m_Ci);
                        }
                        else
                        {
                            itemArray[pos+calcpos, 3] = calc[calcpos].UnitMultiplier + cd.UT.GetUnit(calc[calcpos].RefUnitTypeId);
                            itemArray[pos+calcpos, 6] = calc[calcpos].UnitMultiplier + calc[calcpos].RefUnitTypeId.ToString(m_Ci);
                        }
                    }
                    else
                    {
                        // only false and true allowed as result: refUnitType = 0
                        itemArray[pos+calcpos, 3] = "";
                        itemArray[pos+calcpos, 6] = "0";
                    }

                }
            }

            // application results
            if (cd.NoApplicationResults > -1 && m_ShowApplicationResults == true)
            {
                for (int i = 0; i <= cd.NoApplicationResults; i++)
                {
                    // Rows for application results start at pos + calcpos, after every row filled
                    // above.
                    itemArray[pos+calcpos+i, 0] = ar[i].ID.ToString(m_Ci);
                    itemArray[pos+calcpos+i, 1] = ar[i].Name;
                    itemArray[pos+calcpos+i, 2] = Common.Helper.Helper.getName(ar[i].AType);

                    if (ar[i].AType != ApplicationResult.ATypes.Boolean)
                    {
                        if (ar[i].UnitMultiplier == 0)
                        {
                            itemArray[pos+calcpos+i, 3] = cd.UT.GetUnit(ar[i].RefUnitTypeId);
                            itemArray[pos+calcpos+i, 6] = ar[i].RefUnitTypeId.ToString(m_Ci);
                        }
                        else
                        {
                            itemArray[pos+calcpos+i, 3] = ar[i].UnitMultiplier + cd.UT.GetUnit(ar[i].RefUnitTypeId);
                            itemArray[pos+calcpos+i, 6] = ar[i].UnitMultiplier + ar[i].RefUnitTypeId.ToString(m_Ci);
                        }
                    }
                    else
                    {
                        itemArray[pos+calcpos+i, 3] = "";
                        itemArray[pos+calcpos+i, 6] = "0";
                    }
                }
            }

            // update all measurements
            View.UpdateAllMeasurementList(itemArray);
        }

    }
}
