/*
 * Turns chart-service data into string tables for the property list view. Once the view is set,
 * and only if the chart service was injected, it pulls all measurements, formulas, nose curves and
 * statistics and pushes each list as a 2-D string array. When the view is ready, it registers
 * itself with the service as the list-view callback and loads the saved favorites for the view's
 * workspace. Later UpdateAllChannels, UpdateSelectedChannels and RefPhasorChanged calls from the
 * service refresh the matching list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    public class PropertyListViewPresenter : Presenter<IPropertyListView>, IxListViewCallback
    {
        /// <summary>
        /// Set only through the write-only property below, which the CompositeUI container fills as
        /// a service dependency.
        /// </summary>
        private IChartService m_ChartService;
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        [ServiceDependency]
        public IChartService M_ChartService
        {
            set { m_ChartService = value; }
        }

        /// <summary>
        /// Invariant culture keeps numeric ids formatted the same regardless of the user's locale,
        /// so the text in the tables does not change between machines.
        /// </summary>
        private CultureInfo m_CultureInfo = CultureInfo.InvariantCulture;

        public PropertyListViewPresenter()
        {
        }

        protected override void OnViewSet()
        {
            base.OnViewSet();

            // The initial lists are loaded only when the service was injected before the view was
            // set; otherwise the view starts empty until the service pushes data.
            if (m_ChartService != null)
            {
                GetMeasurements();
                GetFormulas();
                GetNoseCurves();
                GetStatistics();
            }
        }

        public override void OnViewReady()
        {
            base.OnViewReady();

            // Registers this presenter as IxListViewCallback, so the service can call
            // UpdateAllChannels, UpdateSelectedChannels and RefPhasorChanged afterwards.
            if (m_ChartService != null)
                m_ChartService.RegisterListView(this);

            UpdatePropertyListSettings(View.WorkspaceName);
        }

        public override void OnCloseView()
        {
            base.CloseView();
        }

        public void UpdateAllChannels(List<IChartMeasurement> allMeasurements)
        {
            UpdateAllMeasurement(allMeasurements);
        }

        public void UpdateSelectedChannels(List<IChartMeasurement> selectedMeasurements)
        {
            UpdateSelectedMeasurement(selectedMeasurements);
        }

        public string PropertyListWorkspaceName
        {
            get { return View.WorkspaceName; }
        }

        public List<LView> PropertyListFavorites
        {
            get { return View.FavoriteSettings; }
        }

        /// <summary>
        /// Reads the current reference phasor id from the service and lets the view move its marker
        /// column to that row.
        /// </summary>
        public void RefPhasorChanged()
        {
            View.SetRefPhasorColumn(m_ChartService.ReferencePhasor);
        }


        /// <summary>
        /// Column layout: 0 ID, 1 name, 2 channel type, 3 multiplier plus unit text, 4 "x" on the
        /// reference phasor row, 5 class, 6 unit ID. Example: multiplier "k" with unit "V" and unit
        /// ID 2 gives "kV" and "2".
        /// </summary>
        private void UpdateSelectedMeasurement(List<IChartMeasurement> mList)
        {
            IChartMeasurement[] a = mList.ToArray();
            // Read once before the loop, so every row is compared against the same reference
            // phasor id.
            long refPhasor = m_ChartService.ReferencePhasor;

            string[,] arr = new string[a.Length, 7];
            for (int i = 0; i < a.Length; i++)
            {
                arr[i, 0] = a[i].ID.ToString(m_CultureInfo);
                arr[i, 1] = a[i].Name;
                arr[i, 2] = ChannelTypeText.Of(a[i].ChannelType);
                // When UnitType is null, columns 3 and 6 stay null for that row.
                if (a[i].UnitType != null)
                {
                    arr[i, 3] = a[i].Multiplier + a[i].UnitType.Unit;
                    arr[i, 6] = a[i].UnitType.Id.ToString(m_CultureInfo);
                }

                // Exactly the row whose ID equals the reference phasor gets "x". For example, with
                // ReferencePhasor 12, only the row with ID 12 is marked.
                if (refPhasor == a[i].ID)
                    arr[i, 4] = "x";
                else
                    arr[i, 4] = "";

                arr[i, 5] = a[i].Class.ToString();
            }

            View.UpdateSelectedMeasurementList(arr);
        }

        private void UpdateAllMeasurement(List<IChartMeasurement> mList)
        {
            long refPhasor = m_ChartService.ReferencePhasor;
            IChartMeasurement[] a = mList.ToArray();

            // Uses the same seven-column layout as the selected-measurement table.
            string[,] arr = new string[a.Length, 7];
            for (int i = 0; i < a.Length; i++)
            {
                arr[i, 0] = a[i].ID.ToString(m_CultureInfo);
                arr[i, 1] = a[i].Name;
                arr[i, 2] = ChannelTypeText.Of(a[i].ChannelType);
                arr[i, 3] = a[i].Multiplier + a[i].UnitType.Unit;
                arr[i, 6] = a[i].UnitType.Id.ToString(m_CultureInfo);
                if (refPhasor == a[i].ID)
                    arr[i, 4] = "x";
                else
                    arr[i, 4] = "";
                arr[i, 5] = a[i].Class.ToString();
            }

            View.UpdateAllMeasurementList(arr);
        }

        private void GetMeasurements()
        {
            List<IChartMeasurement> measurementList = m_ChartService.GetAllMeasurement();
            UpdateAllMeasurement(measurementList);
        }

        private void GetFormulas()
        {
            List<IxFunctionData> formulaList = m_ChartService.GetAllFormula();

            IxFunctionData[] a = formulaList.ToArray();
            // Columns: 0 function id, 1 description, 2 formula text, 3 type, 4 unit.
            string[,] arr = new string[a.Length, 5];
            for (int i = 0; i < a.Length; i++)
            {
                arr[i, 0] = a[i].FunctionId.ToString(m_CultureInfo);
                arr[i, 1] = a[i].Description;
                arr[i, 2] = a[i].Formula;
                // The type and unit are taken only from the first TypeInfos entry.
                arr[i, 3] = a[i].TypeInfos[0].Type.ToString();
                arr[i, 4] = a[i].TypeInfos[0].Unit;
            }

            View.UpdateFormulaList(arr);
        }

        private void GetNoseCurves()
        {
            List<INoseCurve> noseCurveList = m_ChartService.GetAllNoseCurve();

            INoseCurve[] a = noseCurveList.ToArray();
            // Two columns: nose curve id and name.
            string[,] arr = new string[a.Length, 2];
            for (int i = 0; i < a.Length; i++)
            {
                arr[i, 0] = a[i].NoseCurveID.ToString(m_CultureInfo);
                arr[i, 1] = a[i].NoseCurveName;
            }

            View.UpdateNoseCurveList(arr);
        }

        private void GetStatistics()
        {
            List<IChartMeasurement> statisticList = m_ChartService.GetAllStatistic();
            IChartMeasurement[] a = statisticList.ToArray();

            // Columns: 0 id, 1 name, 2 channel type text, 3 bare unit text without a multiplier, 4
            // unit id.
            string[,] arr = new string[a.Length, 5];
            for (int i = 0; i < a.Length; i++)
            {
                arr[i, 0] = a[i].ID.ToString(m_CultureInfo);
                arr[i, 1] = a[i].Name;
                arr[i, 2] = ChannelTypeText.Of(a[i].ChannelType);
                arr[i, 3] = a[i].UnitType.Unit;
                arr[i, 4] = a[i].UnitType.Id.ToString(m_CultureInfo);
            }

            View.UpdateStatisticList(arr);
        }

        private void UpdatePropertyListSettings(string id)
        {
            // Replaces the view's favorites with those stored by the service under the given
            // workspace name.
            View.FavoriteSettings = m_ChartService.GetPropertyListViewFavorites(id);
        }
    }
}
