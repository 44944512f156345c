using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;

using System.Diagnostics.CodeAnalysis;

using Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.PropertyListView;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

using Siemens.Energy.Siguard.UI.Domain.ChartModule;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using System.Collections;
using System.Runtime.InteropServices;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    /// <summary>
    /// A view to display measurements, formulas and statistics.
    /// </summary>
    [SmartPart]
    public class PropertyListView : UserControl, IPropertyListView
    {
        /// <summary>
        /// Width of a vertical scroll bar; SetPanelWidth subtracts it from the widest column total.
        /// </summary>
        private int _vertScrollWidth = SystemInformation.VerticalScrollBarWidth;
        /// <summary>
        /// Height of a panel's title bar. ResizeListPanels counts it for every panel, collapsed or
        /// expanded, and subtracts it from each panel's share.
        /// </summary>
        private const int panelHeaderHeight = 24;
        /// <summary>
        /// Height given to an expanded list with no items, enough for the column header row alone.
        /// </summary>
        private const int listViewHeaderHeight = 20;
        private bool _viewReady;
        /// <summary>
        /// Group tables are only built when themes are available, because ListView groups are only
        /// shown with visual styles.
        /// </summary>
        private bool isRunningXPOrLater = OSFeature.Feature.IsPresent(OSFeature.Themes);
        /// <summary>
        /// List views found inside the panels of propertyListViewTableLayoutPanel, in the same
        /// order as listPanels. ResizeListPanels relies on listViews[i] belonging to the i-th
        /// panel.
        /// </summary>
        private List<ListView> listViews = new List<ListView>();
        private IChartService m_ChartService;
        /// <summary>
        /// All numeric strings from the presenter are parsed with the invariant culture, so parsing
        /// does not depend on the user's regional settings.
        /// </summary>
        private System.Globalization.CultureInfo m_CultureInfo = System.Globalization.CultureInfo.InvariantCulture;

        public PropertyListView()
        {
            InitializeComponent();

            // Column names are set here because the restore step of FavoriteSettings matches saved
            // columns to headers by Name. Columns in different lists may share a name because
            // matching is always done within one list.
            this.columnSelName.Name = "Name";
            this.columnSelType.Name = "Type";
            this.columnSelUnit.Name = "Unit";
            this.columnSelReferencePhasor.Name = "RefPhasor";

            this.columnName.Name = "Name";
            this.columnType.Name = "Type";
            this.columnUnit.Name = "Unit";
            this.columnReferencePhasor.Name = "RefPhasor";

            this.columnFavName.Name = "Name";
            this.columnFavType.Name = "Type";
            this.columnFavUnit.Name = "Unit";
            this.columnFavReferencePhasor.Name = "RefPhasor";

            this.columnFormulaDescription.Name = "Description";
            this.columnFormulaFormula.Name = "Formula";
            this.columnFormulaType.Name = "Type";
            this.columnFormulaUnit.Name = "Unit";

            this.columnNoseCurveName.Name = "Name";

            this.columnStatisticName.Name = "Name";
            this.columnStatisticType.Name = "Type";
            this.columnStatisticUnit.Name = "Unit";

            // Create an instance of a ListView column sorter for each of the ListView controls
            allMeasurementListColumnSorter = new ListViewColumnSorter();
            selectedMeasurementListColumnSorter = new ListViewColumnSorter();
            favMeasurementListColumnSorter = new ListViewColumnSorter();
            predefinedListColumnSorter = new ListViewColumnSorter();
            noseCurveListColumnSorter = new ListViewColumnSorter();
            statisticListColumnSorter = new ListViewColumnSorter();
            AllMeasurementListPanel.StateChanged +=
                new CollapsiblePanel.DelegateStateChanged(AllMeasurementListPanel_StateChanged);
            SelectedMeasurementListPanel.StateChanged +=
                new CollapsiblePanel.DelegateStateChanged(SelectedMeasurementListPanel_StateChanged);
            FavMeasurementListPanel.StateChanged += 
                new CollapsiblePanel.DelegateStateChanged(FavMeasurementListPanel_StateChanged);
            PredefinedListPanel.StateChanged += 
                new CollapsiblePanel.DelegateStateChanged(PredefinedListPanel_StateChanged);
            NoseCurveListPanel.StateChanged += 
                new CollapsiblePanel.DelegateStateChanged(NoseCurveListPanel_StateChanged);
            StatisticListPanel.StateChanged +=
                new CollapsiblePanel.DelegateStateChanged(StatisticListPanel_StateChanged);

            // Each child of the table layout panel is cast to CollapsiblePanel in
            // ResizeListPanels, so only CollapsiblePanel controls may be placed there.
            listPanels = this.propertyListViewTableLayoutPanel.Controls;
            // Walks panel, then its inner TableLayoutPanel, then the ListView. This adds exactly
            // one list view per panel, in panel order, which keeps listViews parallel to
            // listPanels.
            foreach (Control c in listPanels)
            {
                foreach (Control c1 in c.Controls)
                {
                    if (c1 is TableLayoutPanel)
                    {
                        foreach (Control c2 in c1.Controls)
                        {
                            if (c2 is ListView)
                            {
                                listViews.Add((ListView)c2);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The presenter notifices the view that the view is created
        /// </summary>
        [CreateNew]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public PropertyListViewPresenter Presenter
        {
            set
            {
                // The presenter is created by ObjectBuilder ([CreateNew]). It gets a
                // back-reference here so it can push data into this view.
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Gets the parent name of the panel.
        /// </summary>
        /// <value>The name of the workspace.</value>
        public string WorkspaceName
        {
            get
            {
                // Requires the control to be hosted; with no Parent this throws
                // NullReferenceException.
                return this.Parent.Name;
            }
        }


        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        [ServiceDependency]
        public IChartService M_ChartService
        {
            set
            {
                // Injected by ObjectBuilder. It may still be null when the reference phasor is
                // changed, so every use checks for null first.
                m_ChartService = value;
            }
        }

        /// <summary>
        /// Called when [load].
        /// Overwrite the call and make a call to the presenter class to invok the 
        /// OnViewReady operation in the class.
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter fills the lists before base.OnLoad raises Load, so Load handlers
            // already see populated lists. Mono raises Load each time the handle is made again
            // (the view floats or docks); the presenter starts once.
            if (!_viewReady)
            {
                _viewReady = true;
                _presenter.OnViewReady();
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// Fills the measurement list.
        /// </summary>
        /// <param name="listArray">The measurement list array.
        /// Index 0 holds the measurement ID as a string, converted with System.Convert.ToInt64 (not displayed)
        /// Index 1 holds the description (column.text is equal to item.subitem[0])
        /// Index 2 holds the datatype (column.text is equal to item.subitem[1])
        /// Index 3 holds the unit (column.text is equal to item.subitem[2])
        /// Index 4 holds the reference phasor column (column.text is equal to item.subitem[3])
        /// Index 5 holds the name (item.Name which is not displayed)
        /// Index 6 holds an integer value as a string, converted with System.Convert.ToInt32 and stored in the item tag (not displayed)
        /// </param>
        public void UpdateAllMeasurementList(string[,] listArray)
        {
			// The ListViewItem constructor builds its own subitems from the strings, so reusing
			// one array for all rows does not make the rows share text.
			string [] subItems = new string[4];
            // The array is sized from the row count. An empty input gives an empty list and skips
            // every ID conversion.
            ListViewItem[] items = new ListViewItem[listArray.GetLength(0)];
            for (int i = 0; i < listArray.GetLength(0); i++)
            {
                subItems[0] = listArray[i, 1];
                subItems[1] = listArray[i, 2];
                subItems[2] = listArray[i, 3];
                subItems[3] = listArray[i, 4];
                items[i] = new ListViewItem(subItems);

                // Convert throws FormatException on non-numeric text, and a null string converts
                // to 0. The stored ID later decides which rows get the reference phasor mark.
                items[i].Tag = new ListViewItemTagData(Convert.ToInt64(listArray[i, 0], m_CultureInfo), Convert.ToInt32(listArray[i, 6], m_CultureInfo));

                // Item.Name is the value read from dragged items when they are dropped. It is not
                // shown in any column.
                items[i].Name = listArray[i, 5];
            }
            // Items are replaced as a batch with AddRange rather than added one by one, to avoid a
            // redraw per row.
            AllMeasurementListView.Items.Clear();
            AllMeasurementListView.Items.AddRange(items);

            // The sorter must be assigned before Sort(). Assigning ListViewItemSorter also sorts
            // the list once by itself.
            AllMeasurementListView.ListViewItemSorter = allMeasurementListColumnSorter;
            allMeasurementListColumnSorter.Order = SortOrder.Ascending;
            // Every refill resets the list to ascending order by the first column, so a sort
            // chosen by the user does not survive a refill.
            allMeasurementListColumnSorter.SortColumn = 0;
            AllMeasurementListView.Sort();
            AllMeasurementListView.ShowGroups = false;
            if (isRunningXPOrLater && AllMeasurementListView.ShowGroups && AllMeasurementListView.Items.Count > 0)
            {
                groupTablesAll = new Hashtable[AllMeasurementListView.Columns.Count];
                for (int i = 0; i < AllMeasurementListView.Columns.Count; i++)
                {
                    groupTablesAll[i] = CreateGroupsTable(i, AllMeasurementListView);
                }
                SetListViewGroups(allMeasurementListColumnSorter.SortColumn, AllMeasurementListView);
            }
        }


        /// <summary>
        /// Fills the selected measurement list.
        /// </summary>
        /// <param name="listArray">The selected measurement list array.
        /// Index 0 holds the measurement ID as a string, converted with System.Convert.ToInt64 (not displayed)
        /// Index 1 holds the description (column.text is equal to item.subitem[0])
        /// Index 2 holds the datatype (column.text is equal to item.subitem[1])
        /// Index 3 holds the unit (column.text is equal to item.subitem[2])
        /// Index 4 holds the reference phasor column (column.text is equal to item.subitem[3])
        /// Index 5 holds the name (item.Name which is not displayed)
        /// Index 6 holds an integer value as a string, converted with System.Convert.ToInt32 and stored in the item tag (not displayed)
        /// </param>
        public void UpdateSelectedMeasurementList(string[,] listArray)
        {
			string [] subItems = new string[4];
            ListViewItem[] items = new ListViewItem[listArray.GetLength(0)];
            for (int i = 0; i < listArray.GetLength(0); i++)
            {
                subItems[0] = listArray[i, 1];
                subItems[1] = listArray[i, 2];
                subItems[2] = listArray[i, 3];
                subItems[3] = listArray[i, 4];
                items[i] = new ListViewItem(subItems);

                items[i].Tag = new ListViewItemTagData(Convert.ToInt64(listArray[i, 0], m_CultureInfo), Convert.ToInt32(listArray[i, 6], m_CultureInfo));

                items[i].Name = listArray[i, 5];
            }
            SelectedMeasurementListView.Items.Clear();
            SelectedMeasurementListView.Items.AddRange(items);

            SelectedMeasurementListView.ListViewItemSorter = selectedMeasurementListColumnSorter;
            selectedMeasurementListColumnSorter.Order = SortOrder.Ascending;
            selectedMeasurementListColumnSorter.SortColumn = 0;
            SelectedMeasurementListView.Sort();

            SelectedMeasurementListView.ShowGroups = false;
            if (isRunningXPOrLater && SelectedMeasurementListView.ShowGroups && SelectedMeasurementListView.Items.Count > 0)
            {
                groupTablesSelected = new Hashtable[SelectedMeasurementListView.Columns.Count];
                for (int i = 0; i < SelectedMeasurementListView.Columns.Count; i++)
                {
                    groupTablesSelected[i] = CreateGroupsTable(i, SelectedMeasurementListView);
                }
                SetListViewGroups(selectedMeasurementListColumnSorter.SortColumn, SelectedMeasurementListView);
            }

            // A collapsed Selected panel is passed as the panel being toggled. ResizeListPanels
            // then expands it, so refilling this list opens its panel. Otherwise all panels are
            // only re-balanced.
            if (PanelStateOptions.Collapsed == SelectedMeasurementListPanel.PanelState)
            {
                ResizeListPanels(SelectedMeasurementListPanel, SelectedMeasurementListView);
            }
            else
                ResizeListPanels(null, null);
        }

        /// <summary>
        /// Fills the formula list.
        /// </summary>
        /// <param name="listArray">The formula list array.
        /// Index 0 holds the function ID as a string, converted with System.Convert.ToInt32 (not displayed)
        /// Index 1 holds the description (column.text is equal to item.subitem[0])
        /// Index 2 holds the formula (column.text is equal to item.subitem[1])
        /// Index 3 holds the datatype (column.text is equal to item.subitem[2])
        /// Index 4 holds the unit (column.text is equal to item.subitem[3])
        /// </param>
        public void UpdateFormulaList(string[,] listArray)
        {
			string [] subItems = new string[4];
            ListViewItem[] items = new ListViewItem[listArray.GetLength(0)];
            for (int i = 0; i < listArray.GetLength(0); i++)
            {
                subItems[0] = listArray[i, 1];
                subItems[1] = listArray[i, 2];
                subItems[2] = listArray[i, 3];
                subItems[3] = listArray[i, 4];
                items[i] = new ListViewItem(subItems);

                // Formula rows carry only FunctionId. GetTopListViewItem looks them up by that ID
                // because this list is named PredefinedListView.
                ListViewItemTagData itemTagData = new ListViewItemTagData();
                itemTagData.FunctionId = Convert.ToInt32(listArray[i, 0], m_CultureInfo);
                items[i].Tag = itemTagData;

                //There's no difference in types for Function items, set name property to class C (formulas) in all cases
                items[i].Name = eChannelDataClass.CLASS_C.ToString();
            }
            PredefinedListView.Items.Clear();
            PredefinedListView.Items.AddRange(items);
            PredefinedListView.ListViewItemSorter = predefinedListColumnSorter;
            predefinedListColumnSorter.Order = SortOrder.Ascending;
            predefinedListColumnSorter.SortColumn = 0;
            PredefinedListView.Sort();
        }


        /// <summary>
        /// Fills the Nose-curve list with the supplied data.
        /// </summary>
        /// <param name="listArray">The Nose-curve list array.
        /// Index 0 holds the nose-curve ID as a string, converted with System.Convert.ToInt32 (not displayed)
        /// Index 1 holds the description (column.text is equal to item.subitem[0])
        /// </param>
        public void UpdateNoseCurveList(string[,] listArray)
        {
            string[] subItems = new string[1];
            ListViewItem[] items = new ListViewItem[listArray.GetLength(0)];
            for (int i = 0; i < listArray.GetLength(0); i++)
            {
                subItems[0] = listArray[i, 1];
                items[i] = new ListViewItem(subItems);

                ListViewItemTagData itemTagData = new ListViewItemTagData();
                itemTagData.NoseCurveId = Convert.ToInt32(listArray[i, 0], m_CultureInfo);
                items[i].Tag = itemTagData;

                //There's no difference in types for Nose-curves, set name property to the voltage stability chart type in all cases
                items[i].Name = ChartPanelType.VoltageStabilityChart.ToString();
            }
            NoseCurveListView.Items.Clear();
            NoseCurveListView.Items.AddRange(items);
            NoseCurveListView.ListViewItemSorter = noseCurveListColumnSorter;
            noseCurveListColumnSorter.Order = SortOrder.Ascending;
            noseCurveListColumnSorter.SortColumn = 0;
            NoseCurveListView.Sort();
        }

        /// <summary>
        /// Fills the statistic list.
        /// </summary>
        /// <param name="listArray">The statistic list array.
        /// Index 0 holds the measurement ID as a string, converted with System.Convert.ToInt64 (not displayed)
        /// Index 1 holds the description (column.text is equal to item.subitem[0])
        /// Index 2 holds the datatype (column.text is equal to item.subitem[1])
        /// Index 3 holds the unit (column.text is equal to item.subitem[2])
        /// Index 4 holds an integer value as a string, converted with System.Convert.ToInt32 and stored in the item tag (not displayed)
        /// </param>
        public void UpdateStatisticList(string[,] listArray)
        {
            // There are three columns here: statistics have no reference phasor column, so the
            // trailing integer sits at index 4 instead of 6.
            string[] subItems = new string[3];
            ListViewItem[] items = new ListViewItem[listArray.GetLength(0)];
            for (int i = 0; i < listArray.GetLength(0); i++)
            {
                subItems[0] = listArray[i, 1];
                subItems[1] = listArray[i, 2];
                subItems[2] = listArray[i, 3];
                items[i] = new ListViewItem(subItems);

                var itagData = new ListViewItemTagData(Convert.ToInt64(listArray[i, 0], m_CultureInfo), Convert.ToInt32(listArray[i, 4], m_CultureInfo));
                // IsStatistic marks these rows for the drop target, because their Name matches
                // ordinary conventional measurements.
                itagData.IsStatistic = true;
                items[i].Tag = itagData;

                //Statistics are class A measurements.
                items[i].Name = eChannelDataClass.CLASS_A.ToString();
            }
            StatisticListView.Items.Clear();
            StatisticListView.Items.AddRange(items);

            StatisticListView.ListViewItemSorter = statisticListColumnSorter;
            statisticListColumnSorter.Order = SortOrder.Ascending;
            statisticListColumnSorter.SortColumn = 0;
            StatisticListView.Sort();

            StatisticListView.ShowGroups = false;
            if (isRunningXPOrLater && StatisticListView.ShowGroups && StatisticListView.Items.Count > 0)
            {
                groupTablesAll = new Hashtable[StatisticListView.Columns.Count];
                for (int i = 0; i < StatisticListView.Columns.Count; i++)
                {
                    groupTablesAll[i] = CreateGroupsTable(i, StatisticListView);
                }
                SetListViewGroups(statisticListColumnSorter.SortColumn, StatisticListView);
            }
        }

        /// <summary>
        /// Keeps the "x" mark the same in all three measurement lists. An id of -1 only clears the
        /// mark.
        /// </summary>
        public void SetRefPhasorColumn(long id)
        {
            UpdateAllMeasurementListRefPhasorColumn(id);
            UpdateSelectedMeasurementListRefPhasorColumn(id);
            UpdateFavMeasurementListRefPhasorColumn(id);
        }

        /// <summary>
        /// Saves one LView per list, in a fixed order. Lists are told apart by control Name, not by
        /// position, when the layout is restored.
        /// </summary>
        public List<LView> FavoriteSettings
        {
            get
            {
                List<LView> _settings = new List<LView>();

                LView _view = new LView();
                _view.ListViewName = AllMeasurementListView.Name;
                _view.ListViewCollapsed = (AllMeasurementListPanel.PanelState == PanelStateOptions.Collapsed);
                // TopItem is null when the list is empty or has no handle; TopItemIdx then keeps
                // its default.
                if (AllMeasurementListView.TopItem != null)
                {
                _view.TopItemIdx = AllMeasurementListView.Items.IndexOf(AllMeasurementListView.TopItem);
                }
                _view.SortingOrder = this.allMeasurementListColumnSorter.Order;
                _view.SortColumn = this.allMeasurementListColumnSorter.SortColumn;

                foreach (ColumnHeader col in AllMeasurementListView.Columns)
                {
                    Column _column = new Column();
                    _column.Name = col.Name;
                    // DisplayIndex is stored, not Index, so columns the user has reordered are
                    // restored in their on-screen position.
                    _column.Index = col.DisplayIndex;
                    _column.Width = col.Width;
                    _view.Columns.Add(_column);
                }
                _settings.Add(_view);

                _view = new LView();
                _view.ListViewName = SelectedMeasurementListView.Name;
                _view.ListViewCollapsed = (SelectedMeasurementListPanel.PanelState == PanelStateOptions.Collapsed);
                if (SelectedMeasurementListView.TopItem != null)
                {
                _view.TopItemIdx = SelectedMeasurementListView.Items.IndexOf(SelectedMeasurementListView.TopItem);
                }
                _view.SortingOrder = this.selectedMeasurementListColumnSorter.Order;
                _view.SortColumn = this.selectedMeasurementListColumnSorter.SortColumn;

                foreach (ColumnHeader col in SelectedMeasurementListView.Columns)
                {
                    Column _column = new Column();
                    _column.Name = col.Name;
                    _column.Index = col.DisplayIndex;
                    _column.Width = col.Width;
                    _view.Columns.Add(_column);
                }
                _settings.Add(_view);

                _view = new LView();
                _view.ListViewName = FavMeasurementListView.Name;
                _view.ListViewCollapsed = (FavMeasurementListPanel.PanelState == PanelStateOptions.Collapsed);
                if (FavMeasurementListView.TopItem != null)
                {
                _view.TopItemIdx = FavMeasurementListView.Items.IndexOf(FavMeasurementListView.TopItem);
                }
                _view.SortingOrder = this.favMeasurementListColumnSorter.Order;
                _view.SortColumn = this.favMeasurementListColumnSorter.SortColumn;

                foreach (ColumnHeader col in FavMeasurementListView.Columns)
                {
                    Column _column = new Column();
                    _column.Name = col.Name;
                    _column.Index = col.DisplayIndex;
                    _column.Width = col.Width;
                    _view.Columns.Add(_column);
                }
                _settings.Add(_view);

                _view = new LView();
                _view.ListViewName = PredefinedListView.Name;
                _view.ListViewCollapsed = (PredefinedListPanel.PanelState == PanelStateOptions.Collapsed);
                if (PredefinedListView.TopItem != null)
                {
                _view.TopItemIdx = PredefinedListView.Items.IndexOf(PredefinedListView.TopItem);
                }
                _view.SortingOrder = this.predefinedListColumnSorter.Order;
                _view.SortColumn = this.predefinedListColumnSorter.SortColumn;

                foreach (ColumnHeader col in PredefinedListView.Columns)
                {
                    Column _column = new Column();
                    _column.Name = col.Name;
                    _column.Index = col.DisplayIndex;
                    _column.Width = col.Width;
                    _view.Columns.Add(_column);
                }
                _settings.Add(_view);

                _view = new LView();
                _view.ListViewName = NoseCurveListView.Name;
                _view.ListViewCollapsed = (NoseCurveListPanel.PanelState == PanelStateOptions.Collapsed);
                if (NoseCurveListView.TopItem != null)
                {
                    _view.TopItemIdx = NoseCurveListView.Items.IndexOf(NoseCurveListView.TopItem);
                }
                _view.SortingOrder = this.noseCurveListColumnSorter.Order;
                _view.SortColumn = this.noseCurveListColumnSorter.SortColumn;

                foreach (ColumnHeader col in NoseCurveListView.Columns)
                {
                    Column _column = new Column();
                    _column.Name = col.Name;
                    _column.Index = col.DisplayIndex;
                    _column.Width = col.Width;
                    _view.Columns.Add(_column);
                }
                _settings.Add(_view);

                _view = new LView();
                _view.ListViewName = StatisticListView.Name;
                _view.ListViewCollapsed = (StatisticListPanel.PanelState == PanelStateOptions.Collapsed);
                if (StatisticListView.TopItem != null)
                {
                _view.TopItemIdx = StatisticListView.Items.IndexOf(StatisticListView.TopItem);
                }
                _view.SortingOrder = this.statisticListColumnSorter.Order;
                _view.SortColumn = this.statisticListColumnSorter.SortColumn;

                foreach (ColumnHeader col in StatisticListView.Columns)
                {
                    Column _column = new Column();
                    _column.Name = col.Name;
                    _column.Index = col.DisplayIndex;
                    _column.Width = col.Width;
                    _view.Columns.Add(_column);
                }
                _settings.Add(_view);

                return _settings;
            }
            set
            {
                // Entries whose ListViewName matches no list are ignored. Lists with no entry keep
                // their current layout.
                List<LView> _settings = value;

                foreach (LView _view in _settings)
                {
                    if (AllMeasurementListView.Name == _view.ListViewName)
                    {
                    // The panel state is applied first; ResizeListPanels at the end then sizes all
                    // panels at once.
                    AllMeasurementListPanel.PanelState = (_view.ListViewCollapsed ?
                        PanelStateOptions.Collapsed : PanelStateOptions.Expanded);
                        allMeasurementListColumnSorter.Order = _view.SortingOrder;
                        allMeasurementListColumnSorter.SortColumn = _view.SortColumn;
                        // Sorting happens before scrolling, so TopItemIdx refers to the sorted
                        // order, as it did when it was saved.
                        AllMeasurementListView.Sort();

                        if (AllMeasurementListView.Items.Count > 0)
                        {
                            // Items[TopItemIdx] requires an index of 0 or more. A saved index
                            // equal to the last position or beyond it leaves the list scrolled to
                            // the end.
                            AllMeasurementListView.TopItem = AllMeasurementListView.Items[AllMeasurementListView.Items.Count - 1];
                            if (_view.TopItemIdx < (AllMeasurementListView.Items.Count - 1))
                            {
                                //Make last item visible first in order to get top element correct
                                AllMeasurementListView.TopItem = AllMeasurementListView.Items[_view.TopItemIdx];
                                AllMeasurementListView.TopItem = AllMeasurementListView.Items[_view.TopItemIdx];
                            }
                        }

                        foreach (ColumnHeader col in AllMeasurementListView.Columns)
                        {
                            foreach (Column _column in _view.Columns)
                            {
                                // Saved columns are matched by Name, which the constructor sets. A
                                // saved column with an unknown name is skipped, and a header with
                                // no saved entry keeps its width.
                                if (col.Name == _column.Name)
                                {
                                    col.DisplayIndex = _column.Index;
                                    col.Width = _column.Width;
                                    break;
                                }
                            }
                        }
                    }
                    else if (SelectedMeasurementListView.Name == _view.ListViewName)
                    {
                        SelectedMeasurementListPanel.PanelState = (_view.ListViewCollapsed ?
                            PanelStateOptions.Collapsed : PanelStateOptions.Expanded);
                        selectedMeasurementListColumnSorter.Order = _view.SortingOrder;
                        selectedMeasurementListColumnSorter.SortColumn = _view.SortColumn;
                        SelectedMeasurementListView.Sort();

                        if (SelectedMeasurementListView.Items.Count > 0)
                        {
                            SelectedMeasurementListView.TopItem = SelectedMeasurementListView.Items[SelectedMeasurementListView.Items.Count - 1];
                            if (_view.TopItemIdx < (SelectedMeasurementListView.Items.Count - 1))
                            {
                                //Make last item visible first in order to get top element correct
                                SelectedMeasurementListView.TopItem = SelectedMeasurementListView.Items[_view.TopItemIdx];
                                SelectedMeasurementListView.TopItem = SelectedMeasurementListView.Items[_view.TopItemIdx];
                            }
                        }

                        foreach (ColumnHeader col in SelectedMeasurementListView.Columns)
                        {
                            foreach (Column _column in _view.Columns)
                            {
                                if (col.Name == _column.Name)
                                {
                                    col.DisplayIndex = _column.Index;
                                    col.Width = _column.Width;
                                    break;
                                }
                            }
                        }
                    }
                    else if (FavMeasurementListView.Name == _view.ListViewName)
                    {
                        FavMeasurementListPanel.PanelState = (_view.ListViewCollapsed ?
                            PanelStateOptions.Collapsed : PanelStateOptions.Expanded);
                        favMeasurementListColumnSorter.Order = _view.SortingOrder;
                        favMeasurementListColumnSorter.SortColumn = _view.SortColumn;
                        FavMeasurementListView.Sort();

                        if (FavMeasurementListView.Items.Count > 0)
                        {
                            FavMeasurementListView.TopItem = FavMeasurementListView.Items[FavMeasurementListView.Items.Count - 1];
                            if (_view.TopItemIdx < (FavMeasurementListView.Items.Count - 1))
                            {
                                //Make last item visible first in order to get top element correct
                                FavMeasurementListView.TopItem = FavMeasurementListView.Items[_view.TopItemIdx];
                                FavMeasurementListView.TopItem = FavMeasurementListView.Items[_view.TopItemIdx];
                            }
                        }

                        foreach (ColumnHeader col in FavMeasurementListView.Columns)
                        {
                            foreach (Column _column in _view.Columns)
                            {
                                if (col.Name == _column.Name)
                                {
                                    col.DisplayIndex = _column.Index;
                                    col.Width = _column.Width;
                                    break;
                                }
                            }
                        }
                    }
                    else if (PredefinedListView.Name == _view.ListViewName)
                    {
                        PredefinedListPanel.PanelState = (_view.ListViewCollapsed ?
                            PanelStateOptions.Collapsed : PanelStateOptions.Expanded);
                        predefinedListColumnSorter.Order = _view.SortingOrder;
                        predefinedListColumnSorter.SortColumn = _view.SortColumn;
                        PredefinedListView.Sort();

                        if (PredefinedListView.Items.Count > 0)
                        {
                            PredefinedListView.TopItem = PredefinedListView.Items[PredefinedListView.Items.Count - 1];
                            if (_view.TopItemIdx < (PredefinedListView.Items.Count - 1))
                            {
                                //Make last item visible first in order to get top element correct
                                PredefinedListView.TopItem = PredefinedListView.Items[_view.TopItemIdx];
                                PredefinedListView.TopItem = PredefinedListView.Items[_view.TopItemIdx];
                            }
                        }

                        foreach (ColumnHeader col in PredefinedListView.Columns)
                        {
                            foreach (Column _column in _view.Columns)
                            {
                                if (col.Name == _column.Name)
                                {
                                    col.DisplayIndex = _column.Index;
                                    col.Width = _column.Width;
                                    break;
                                }
                            }
                        }
                    }
                    else if (NoseCurveListView.Name == _view.ListViewName)
                    {
                        NoseCurveListPanel.PanelState = (_view.ListViewCollapsed ?
                            PanelStateOptions.Collapsed : PanelStateOptions.Expanded);
                        noseCurveListColumnSorter.Order = _view.SortingOrder;
                        noseCurveListColumnSorter.SortColumn = _view.SortColumn;
                        NoseCurveListView.Sort();

                        if (NoseCurveListView.Items.Count > 0)
                        {
                            NoseCurveListView.TopItem = NoseCurveListView.Items[NoseCurveListView.Items.Count - 1];
                            if (_view.TopItemIdx < (NoseCurveListView.Items.Count - 1))
                            {
                                //Make last item visible first in order to get top element correct
                                NoseCurveListView.TopItem = NoseCurveListView.Items[_view.TopItemIdx];
                                NoseCurveListView.TopItem = NoseCurveListView.Items[_view.TopItemIdx];
                            }
                        }

                        foreach (ColumnHeader col in NoseCurveListView.Columns)
                        {
                            foreach (Column _column in _view.Columns)
                            {
                                if (col.Name == _column.Name)
                                {
                                    col.DisplayIndex = _column.Index;
                                    col.Width = _column.Width;
                                    break;
                                }
                            }
                        }
                    }
                    else if (StatisticListView.Name == _view.ListViewName)
                    {
                        StatisticListPanel.PanelState = (_view.ListViewCollapsed ?
                            PanelStateOptions.Collapsed : PanelStateOptions.Expanded);
                        statisticListColumnSorter.Order = _view.SortingOrder;
                        statisticListColumnSorter.SortColumn = _view.SortColumn;
                        StatisticListView.Sort();

                        if (StatisticListView.Items.Count > 0)
                        {
                            StatisticListView.TopItem = StatisticListView.Items[StatisticListView.Items.Count - 1];
                            if (_view.TopItemIdx < (StatisticListView.Items.Count - 1))
                            {
                                //Make last item visible first in order to get top element correct
                                StatisticListView.TopItem = StatisticListView.Items[_view.TopItemIdx];
                                StatisticListView.TopItem = StatisticListView.Items[_view.TopItemIdx];
                            }
                        }

                        foreach (ColumnHeader col in StatisticListView.Columns)
                        {
                            foreach (Column _column in _view.Columns)
                            {
                                if (col.Name == _column.Name)
                                {
                                    col.DisplayIndex = _column.Index;
                                    col.Width = _column.Width;
                                    break;
                                }
                            }
                        }
                    }
                }
                // The panels are re-balanced once, after all states have been restored, instead of
                // once per list.
                ResizeListPanels(null, null);
            }
        }

        /// <summary>
        /// e.Column is the column number which was clicked within the listview.
        /// The 0 based index of the column that is to be sorted. Doesn't
        /// necessarily have to be the displayed column index; the .NET Framework sort routines allow 
        /// columns to be re-arranged without affecting their underlying data store.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The associated <see cref="System.Windows.Forms.ColumnClickEventArgs"/> instance containing the event data.</param>
        private void AllMeasurementListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // See if this is the column being sorted
            if (e.Column == allMeasurementListColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column
                if (allMeasurementListColumnSorter.Order == SortOrder.Ascending)
                {
                    allMeasurementListColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    allMeasurementListColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number to sort by.
                allMeasurementListColumnSorter.SortColumn = e.Column;
                // Set the sort order to ascending by default.
                allMeasurementListColumnSorter.Order = SortOrder.Ascending;

                //Make sure that the reference phasor column is sorted by default in Descending order
                if (3 == e.Column)
                    allMeasurementListColumnSorter.Order = SortOrder.Descending;
            }

            // Perform the sort and consider the request handled!
            AllMeasurementListView.Sort();
            // Refresh on the whole control redraws the panel together with the list.
            this.Refresh();
            return;
        }

        /// <summary>
        /// e.Column is the column number which was clicked within the listview.
        /// The 0 based index of the column that is to be sorted. Doesn't
        /// necessarily have to be the displayed column index; the .NET Framework sort routines allow 
        /// columns to be re-arranged without affecting their underlying data store.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The associated <see cref="System.Windows.Forms.ColumnClickEventArgs"/> instance containing the event data.</param>
        private void SelectedMeasurementListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // See if this is the column being sorted
            if (e.Column == selectedMeasurementListColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column
                if (selectedMeasurementListColumnSorter.Order == SortOrder.Ascending)
                {
                    selectedMeasurementListColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    selectedMeasurementListColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number to sort by.
                selectedMeasurementListColumnSorter.SortColumn = e.Column;
                // Set the sort order to ascending by default.
                selectedMeasurementListColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort and consider the request handled!
            SelectedMeasurementListView.Sort();
            // Only this list is redrawn here, unlike the other lists' handlers, which refresh the
            // whole control.
            SelectedMeasurementListView.Refresh();
            return;
        }

        /// <summary>
        /// e.Column is the column number which was clicked within the listview.
        /// The 0 based index of the column that is to be sorted. Doesn't
        /// necessarily have to be the displayed column index; the .NET Framework sort routines allow 
        /// columns to be re-arranged without affecting their underlying data store.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The associated <see cref="System.Windows.Forms.ColumnClickEventArgs"/> instance containing the event data.</param>
        private void FavMeasurementListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // See if this is the column being sorted
            if (e.Column == favMeasurementListColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column
                if (favMeasurementListColumnSorter.Order == SortOrder.Ascending)
                {
                    favMeasurementListColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    favMeasurementListColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number to sort by.
                favMeasurementListColumnSorter.SortColumn = e.Column;
                // Set the sort order to ascending by default.
                favMeasurementListColumnSorter.Order = SortOrder.Ascending;

                //Make sure that the reference phasor column is sorted by default in Descending order
                if (3 == e.Column)
                    favMeasurementListColumnSorter.Order = SortOrder.Descending;

            }

            // Perform the sort and consider the request handled!
            FavMeasurementListView.Sort();
            this.Refresh();
            return;
        }

        /// <summary>
        /// e.Column is the column number which was clicked within the listview.
        /// The 0 based index of the column that is to be sorted. Doesn't
        /// necessarily have to be the displayed column index; the .NET Framework sort routines allow 
        /// columns to be re-arranged without affecting their underlying data store.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The associated <see cref="System.Windows.Forms.ColumnClickEventArgs"/> instance containing the event data.</param>
        private void PredefinedListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // See if this is the column being sorted
            if (e.Column == predefinedListColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column
                if (predefinedListColumnSorter.Order == SortOrder.Ascending)
                {
                    predefinedListColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    predefinedListColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number to sort by.
                predefinedListColumnSorter.SortColumn = e.Column;
                // Set the sort order to ascending by default.
                predefinedListColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort and consider the request handled!
            PredefinedListView.Sort();
            this.Refresh();
            return;
        }

        /// <summary>
        /// Called when [column click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void NoseCurveListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // See if this is the column being sorted
            if (e.Column == noseCurveListColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column
                if (noseCurveListColumnSorter.Order == SortOrder.Ascending)
                {
                    noseCurveListColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    noseCurveListColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number to sort by.
                noseCurveListColumnSorter.SortColumn = e.Column;
                // Set the sort order to ascending by default.
                noseCurveListColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort and consider the request handled!
            NoseCurveListView.Sort();
            this.Refresh();
            return;
        }

        /// <summary>
        /// e.Column is the column number which was clicked within the listview.
        /// The 0 based index of the column that is to be sorted. Doesn't
        /// necessarily have to be the displayed column index; the .NET Framework sort routines allow 
        /// columns to be re-arranged without affecting their underlying data store.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The associated <see cref="System.Windows.Forms.ColumnClickEventArgs"/> instance containing the event data.</param>
        private void StatisticListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // See if this is the column being sorted
            if (e.Column == statisticListColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column
                if (statisticListColumnSorter.Order == SortOrder.Ascending)
                {
                    statisticListColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    statisticListColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number to sort by.
                statisticListColumnSorter.SortColumn = e.Column;
                // Set the sort order to ascending by default.
                statisticListColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort and consider the request handled!
            StatisticListView.Sort();
            this.Refresh();
            return;
        }


        /// <summary>
        /// Manages drag and drop initialization within the AllMeasurementListView control.
        /// </summary>
        /// <remarks>This procedure passes the selected ListViewItems as the drag and drop data.</remarks>
        /// <param name="sender">The ListView which calls this procedure when a drag and drop event occurs.</param>
        /// <param name="e">Event content for drag and drop events, e.g. StartDrag, Drag, Drop etc</param>
        /// <seealso cref="System.Windows.Forms.ListView.OnItemDrag"/>
        private void AllMeasurementListView_ItemDrag(object sender, ItemDragEventArgs e)
        {

            // sender is always the ListView whose ItemDrag event is wired to this handler.
            ListView lv = (ListView)sender;
            ListView.SelectedListViewItemCollection lvc = lv.SelectedItems;

            // Only a left-button drag starts drag and drop; the right button is left to the
            // context menu.
            if (e.Button == MouseButtons.Left)
            {
                //Store the selected items; their names are examined when dropping
                this.DoDragDrop(lvc, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Manages drag and drop initialization within the SelectedMeasurementListView control.
        /// </summary>
        /// <remarks>This procedure passes the selected ListViewItems as the drag and drop data.</remarks>
        /// <param name="sender">The ListView which calls this procedure when a drag and drop event occurs.</param>
        /// <param name="e">Event content for drag and drop events, e.g. StartDrag, Drag, Drop etc</param>
        /// <seealso cref="System.Windows.Forms.ListView.OnItemDrag"/>
        private void SelectedMeasurementListView_ItemDrag(object sender, ItemDragEventArgs e)
        {

            ListView lv = (ListView)sender;
            ListView.SelectedListViewItemCollection lvc = lv.SelectedItems;

            if (e.Button == MouseButtons.Left)
            {
                //Store the selected items; their names are examined when dropping
                this.DoDragDrop(lvc, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Manages drag and drop initialization within the FavMeasurementListView control.
        /// </summary>
        /// <remarks>This procedure passes the selected ListViewItems as the drag and drop data.</remarks>
        /// <param name="sender">The ListView which calls this procedure when a drag and drop event occurs.</param>
        /// <param name="e">Event content for drag and drop events, e.g. StartDrag, Drag, Drop etc</param>
        /// <seealso cref="System.Windows.Forms.ListView.OnItemDrag"/>
        private void FavMeasurementListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ListView lv = (ListView)sender;

            ListView.SelectedListViewItemCollection lvc = lv.SelectedItems;

            if (e.Button == MouseButtons.Left)
            {
                //Store the selected items; their names are examined when dropping
                this.DoDragDrop(lvc, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Manages drag and drop initialization within the PredefinedListView control.
        /// </summary>
        /// <remarks>This procedure passes the selected ListViewItems as the drag and drop data.</remarks>
        /// <param name="sender">The ListView which calls this procedure when a drag and drop event occurs.</param>
        /// <param name="e">Event content for drag and drop events, e.g. StartDrag, Drag, Drop etc</param>
        /// <seealso cref="System.Windows.Forms.ListView.OnItemDrag"/>
        private void PredefinedListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ListView lv = (ListView)sender;

            ListView.SelectedListViewItemCollection lvc = lv.SelectedItems;

            if (e.Button == MouseButtons.Left)
            {
                //Store the selected items; their names are examined when dropping
                this.DoDragDrop(lvc, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Manages drag and drop initialization within the NoseCurveListView control.
        /// </summary>
        /// <remarks>This procedure passes the selected ListViewItems as the drag and drop data.</remarks>
        /// <param name="sender">The ListView which calls this procedure when a drag and drop event occurs.</param>
        /// <param name="e">Event content for drag and drop events, e.g. StartDrag, Drag, Drop etc</param>
        /// <seealso cref="System.Windows.Forms.ListView.OnItemDrag"/>
        private void NoseCurveListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ListView lv = (ListView)sender;

            ListView.SelectedListViewItemCollection lvc = lv.SelectedItems;

            if (e.Button == MouseButtons.Left)
            {
                //Store the selected items; their names are examined when dropping
                this.DoDragDrop(lvc, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Manages drag and drop initialization within the StatisticListView control.
        /// </summary>
        /// <remarks>This procedure passes the selected ListViewItems as the drag and drop data.</remarks>
        /// <param name="sender">The ListView which calls this procedure when a drag and drop event occurs.</param>
        /// <param name="e">Event content for drag and drop events, e.g. StartDrag, Drag, Drop etc</param>
        /// <seealso cref="System.Windows.Forms.ListView.OnItemDrag"/>
        private void StatisticListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ListView lv = (ListView)sender;

            ListView.SelectedListViewItemCollection lvc = lv.SelectedItems;
            if (e.Button == MouseButtons.Left)
            {
                //Store the selected items; their names are examined when dropping
                this.DoDragDrop(lvc, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Handles the MouseClick event of the AllMeasurementListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void AllMeasurementListView_MouseClick(object sender, MouseEventArgs e)
        {
            // FocusedItem is used rather than the item under the cursor, so the menu acts on the
            // row that has focus.
            ListViewItem item = AllMeasurementListView.FocusedItem;

            if (null != item)
            {
                //Only be able to set reference phasor if Type is Phasor
                if (ChannelTypeText.Of(eChannelDataType.Phasor) == item.SubItems[1].Text)
                {
                    // Any non-empty RefPhasor text counts as marked, so the menu item shows as
                    // checked.
                    if ("" != item.SubItems[3].Text)
                    {
                        referencePhasorToolStripMenuItem.Checked = true;
                    }
                    else
                    {
                        referencePhasorToolStripMenuItem.Checked = false;
                    }
                    referencePhasorToolStripMenuItem.Visible = true;
                }
                else
                {
                    referencePhasorToolStripMenuItem.Visible = false;
                }
            }
            else
            {
                referencePhasorToolStripMenuItem.Visible = false;
            }
            // Shown here rather than through the list's ContextMenuStrip, which Mono opens before
            // MouseClick has set the entry up. Mono's right-click leaves the focus where it was,
            // and the menu's click looks for the list that holds it.
            if (MouseButtons.Right == e.Button)
            {
                AllMeasurementListView.Focus();
                MeasurementContextMenuStrip.Show(AllMeasurementListView, e.Location);
            }
        }

        /// <summary>
        /// Handles the MouseClick event of the SelectedMeasurementListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void SelectedMeasurementListView_MouseClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = SelectedMeasurementListView.FocusedItem;

            if (null != item)
            {
                //Only be able to set reference phasor if Type is Phasor
                if (ChannelTypeText.Of(eChannelDataType.Phasor) == item.SubItems[1].Text)
                {
                    if ("" != item.SubItems[3].Text)
                    {
                        referencePhasorToolStripMenuItem.Checked = true;
                    }
                    else
                    {
                        referencePhasorToolStripMenuItem.Checked = false;
                    }
                    referencePhasorToolStripMenuItem.Visible = true;
                }
                else
                {
                    referencePhasorToolStripMenuItem.Visible = false;
                }
            }
            else
            {
                referencePhasorToolStripMenuItem.Visible = false;
            }
            if (MouseButtons.Right == e.Button)
            {
                SelectedMeasurementListView.Focus();
                MeasurementContextMenuStrip.Show(SelectedMeasurementListView, e.Location);
            }
        }

        /// <summary>
        /// Handles the MouseClick event of the FavMeasurementListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void FavMeasurementListView_MouseClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = FavMeasurementListView.FocusedItem;

            if (null != item)
            {
                //Only be able to set reference phasor if Type is Phasor
                if (ChannelTypeText.Of(eChannelDataType.Phasor) == item.SubItems[1].Text)
                {
                    if ("" != item.SubItems[3].Text)
                    {
                        referencePhasorToolStripMenuItem.Checked = true;
                    }
                    else
                    {
                        referencePhasorToolStripMenuItem.Checked = false;
                    }
                    referencePhasorToolStripMenuItem.Visible = true;
                }
                else
                {
                    referencePhasorToolStripMenuItem.Visible = false;
                }
            }
            else
            {
                referencePhasorToolStripMenuItem.Visible = false;
            }
            if (MouseButtons.Right == e.Button)
            {
                FavMeasurementListView.Focus();
                MeasurementContextMenuStrip.Show(FavMeasurementListView, e.Location);
            }
        }

        /// <summary>
        /// Handles the MouseMove event of the AllMeasurementListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void AllMeasurementListView_MouseMove(object sender, MouseEventArgs e)
        {
            // Hiding the item on every mouse move means it only shows again after a click on a
            // phasor row. A right-click opens the context menu after the MouseClick handler has
            // set it.
            // Mono raises a MouseMove once the menu has opened; it must not hide the entry shown.
            if (!MeasurementContextMenuStrip.Visible)
            {
                referencePhasorToolStripMenuItem.Visible = false;
            }
        }

        /// <summary>
        /// Handles the MouseMove event of the SelectedMeasurementListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void SelectedMeasurementListView_MouseMove(object sender, MouseEventArgs e)
        {
            if (!MeasurementContextMenuStrip.Visible)
            {
                referencePhasorToolStripMenuItem.Visible = false;
            }
        }

        /// <summary>
        /// Handles the MouseMove event of the FavMeasurementListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void FavMeasurementListView_MouseMove(object sender, MouseEventArgs e)
        {
            if (!MeasurementContextMenuStrip.Visible)
            {
                referencePhasorToolStripMenuItem.Visible = false;
            }
        }

        /// <summary>
        /// Handles the Click event of the referencePhasorToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void referencePhasorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The list that holds focus decides where the click came from. Each branch keeps at
            // most one measurement ID marked with "x" across the three lists.
            ListViewItem currentItem = new ListViewItem();
            if (AllMeasurementListView.ContainsFocus)
            {
                currentItem = AllMeasurementListView.FocusedItem;

                if (null != currentItem)
                {
                    // The focused row is already marked, so the click clears the mark everywhere.
                    // ReferencePhasor -1 tells the chart service there is no reference.
                    if ("" != currentItem.SubItems[3].Text)
                    {
                        currentItem.SubItems[3].Text = "";
                        foreach (ListViewItem item in SelectedMeasurementListView.Items)
                        {
                            if ("x" == item.SubItems[3].Text)
                            {
                                item.SubItems[3].Text = "";
                            }
                        }
                        foreach (ListViewItem item in FavMeasurementListView.Items)
                        {
                            if ("x" == item.SubItems[3].Text)
                            {
                                item.SubItems[3].Text = "";
                            }
                        }
                        //Signal to clean out reference phasor setting
                        if (null != m_ChartService)
                        {
                            m_ChartService.ReferencePhasor = -1;
                            m_ChartService.ReferencePhasorChanged();
                        }
                    }
                    else
                    {
                        // The old mark is cleared in the source list before the new one is set, so
                        // only the focused row keeps "x".
                        foreach (ListViewItem item in AllMeasurementListView.Items)
                        {
                            if ("x" == item.SubItems[3].Text)
                            {
                                item.SubItems[3].Text = "";
                            }
                        }
                        currentItem.SubItems[3].Text = "x";
                        foreach (ListViewItem item in SelectedMeasurementListView.Items)
                        {
                            if ("x" == item.SubItems[3].Text)
                            {
                                item.SubItems[3].Text = "";
                            }
                        }
                        foreach (ListViewItem item in FavMeasurementListView.Items)
                        {
                            if ("x" == item.SubItems[3].Text)
                            {
                                item.SubItems[3].Text = "";
                            }
                        }
                        // Rows in the other lists are matched by MeasurementId, not by text,
                        // because the same measurement can appear in several lists.
                        ListViewItemTagData currentItemTag = (ListViewItemTagData)currentItem.Tag;
                        foreach (ListViewItem item in SelectedMeasurementListView.Items)
                        {
                            ListViewItemTagData tag = (ListViewItemTagData)item.Tag;
                            if (currentItemTag.MeasurementId == tag.MeasurementId)
                            {
                                item.SubItems[3].Text = "x";
                            }
                        }
                        foreach (ListViewItem item in FavMeasurementListView.Items)
                        {
                            ListViewItemTagData tag = (ListViewItemTagData)item.Tag;
                            if (currentItemTag.MeasurementId == tag.MeasurementId)
                            {
                                item.SubItems[3].Text = "x";
                            }
                        }
                        //Signal change of reference phasor
                        if (null != m_ChartService)
                        {
                            // The service is updated only after every list shows the new mark.
                            // ReferencePhasorChanged then tells listeners to read it.
                            long selectedMeasurement = currentItemTag.MeasurementId;
                            m_ChartService.ReferencePhasor = selectedMeasurement;
                            m_ChartService.ReferencePhasorChanged();
                        }
                    }
                }
            }
            else if (SelectedMeasurementListView.ContainsFocus)
            {
                currentItem = SelectedMeasurementListView.FocusedItem;

                if (null != currentItem)
                {
                    if ("" != currentItem.SubItems[3].Text)
                    {
                        currentItem.SubItems[3].Text = "";
                        foreach (ListViewItem item in AllMeasurementListView.Items)
                        {
                            if ("x" == item.SubItems[3].Text)
                            {
                                item.SubItems[3].Text = "";
                            }
                        }
                        foreach (ListViewItem item in FavMeasurementListView.Items)
                        {
                            if ("x" == item.SubItems[3].Text)
                            {
                                item.SubItems[3].Text = "";
                            }
                        }
                        //Signal to clean out reference phasor setting
                        if (null != m_ChartService)
                        {
                            m_ChartService.ReferencePhasor = -1;
                            m_ChartService.ReferencePhasorChanged();
                        }
                    }
                    else
                    {
                        foreach (ListViewItem item in SelectedMeasurementListView.Items)
                        {
                            if ("x" == item.SubItems[3].Text)
                            {
                                item.SubItems[3].Text = "";
                            }
                        }
                        currentItem.SubItems[3].Text = "x";
                        foreach (ListViewItem item in AllMeasurementListView.Items)
                        {
                            if ("x" == item.SubItems[3].Text)
                            {
                                item.SubItems[3].Text = "";
                            }
                        }
                        foreach (ListViewItem item in FavMeasurementListView.Items)
                        {
                            if ("x" == item.SubItems[3].Text)
                            {
                                item.SubItems[3].Text = "";
                            }
                        }
                        ListViewItemTagData currentItemTag = (ListViewItemTagData)currentItem.Tag;
                        foreach (ListViewItem item in AllMeasurementListView.Items)
                        {
                            ListViewItemTagData tag = (ListViewItemTagData)item.Tag;
                            if (currentItemTag.MeasurementId == tag.MeasurementId)
                            {
                                item.SubItems[3].Text = "x";
                            }
                        }
                        foreach (ListViewItem item in FavMeasurementListView.Items)
                        {
                            ListViewItemTagData tag = (ListViewItemTagData)item.Tag;
                            if (currentItemTag.MeasurementId == tag.MeasurementId)
                            {
                                item.SubItems[3].Text = "x";
                            }
                        }
                        //Signal change of reference phasor
                        if (null != m_ChartService)
                        {
                            long selectedMeasurement = currentItemTag.MeasurementId;
                            m_ChartService.ReferencePhasor = selectedMeasurement;
                            m_ChartService.ReferencePhasorChanged();
                        }
                    }
                }
            }
            else if (FavMeasurementListView.ContainsFocus)
            {
                currentItem = FavMeasurementListView.FocusedItem;

                if (null != currentItem)
                {
                    if ("" != currentItem.SubItems[3].Text)
                    {
                        currentItem.SubItems[3].Text = "";
                        foreach (ListViewItem item in AllMeasurementListView.Items)
                        {
                            if ("x" == item.SubItems[3].Text)
                            {
                                item.SubItems[3].Text = "";
                            }
                        }
                        foreach (ListViewItem item in SelectedMeasurementListView.Items)
                        {
                            if ("x" == item.SubItems[3].Text)
                            {
                                item.SubItems[3].Text = "";
                            }
                        }
                        //Signal to clean out reference phasor setting
                        if (null != m_ChartService)
                        {
                            m_ChartService.ReferencePhasor = -1;
                            m_ChartService.ReferencePhasorChanged();
                        }
                    }
                    else
                    {
                        foreach (ListViewItem item in FavMeasurementListView.Items)
                        {
                            if ("x" == item.SubItems[3].Text)
                            {
                                item.SubItems[3].Text = "";
                            }
                        }
                        currentItem.SubItems[3].Text = "x";
                        foreach (ListViewItem item in AllMeasurementListView.Items)
                        {
                            if ("x" == item.SubItems[3].Text)
                            {
                                item.SubItems[3].Text = "";
                            }
                        }
                        foreach (ListViewItem item in SelectedMeasurementListView.Items)
                        {
                            if ("x" == item.SubItems[3].Text)
                            {
                                item.SubItems[3].Text = "";
                            }
                        }
                        ListViewItemTagData currentItemTag = (ListViewItemTagData)currentItem.Tag;
                        foreach (ListViewItem item in AllMeasurementListView.Items)
                        {
                            ListViewItemTagData tag = (ListViewItemTagData)item.Tag;
                            if (currentItemTag.MeasurementId == tag.MeasurementId)
                            {
                                item.SubItems[3].Text = "x";
                            }
                        }
                        foreach (ListViewItem item in SelectedMeasurementListView.Items)
                        {
                            ListViewItemTagData tag = (ListViewItemTagData)item.Tag;
                            if (currentItemTag.MeasurementId == tag.MeasurementId)
                            {
                                item.SubItems[3].Text = "x";
                            }
                        }
                        //Signal change of reference phasor
                        if (null != m_ChartService)
                        {
                            long selectedMeasurement = currentItemTag.MeasurementId;
                            m_ChartService.ReferencePhasor = selectedMeasurement;
                            m_ChartService.ReferencePhasorChanged();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits the height of the table layout panel among the list panels. changeStatePanel is
        /// the panel being toggled, or null to re-balance only. A toggled panel in the Collapsed
        /// state is expanded, and any other state is collapsed. listPanels must not be empty,
        /// because the height is divided by its count.
        /// </summary>
        private void ResizeListPanels(CollapsiblePanel changeStatePanel, ListView changeStateListView)
        {
            int tableLayoutPanelHeight;
            int listPanelCount;

            Size tableLayoutPanelSize = this.propertyListViewTableLayoutPanel.Size;
            tableLayoutPanelHeight = tableLayoutPanelSize.Height;
            listPanelCount = listPanels.Count;
            // Each panel's equal share. Example: 333 / 5 panels = 66.
            int defaultPanelHeight = tableLayoutPanelHeight / listPanelCount;

            IList<CollapsiblePanel> autoResizePanels = new List<CollapsiblePanel>();
            IList<ListView> autoResizePanelListViews = new List<ListView>();

            int i = 0;
            int panelHeight;
            int panelExpandedHeight;
            foreach (CollapsiblePanel cpanel in listPanels)
            {
                // A collapsed panel counts as header height only; an expanded one adds the height
                // of its list content.
                panelHeight = panelHeaderHeight;
                panelExpandedHeight = panelHeight;
                if (cpanel != changeStatePanel)
                {
                    if (cpanel.PanelState == PanelStateOptions.Expanded)
                    {
                        if (listViews[i].Items.Count > 0)
                        {
                            // Content height is the first row's top (the header) plus the rows.
                            // Example: top 20 + 10 rows * 17 = 190.
                            panelExpandedHeight += listViews[i].Items[0].Bounds.Top +
                                (listViews[i].Items.Count) * listViews[i].Items[0].Bounds.Height;
                        }
                        else
                        {
                            panelExpandedHeight += listViewHeaderHeight;
                        }

                        Size cpanelSize = cpanel.Size;
                        panelHeight = cpanelSize.Height;
                        // A panel taller than its share, or whose height differs from its content,
                        // is re-sized in the second pass. Otherwise its height is taken out of the
                        // height still to be shared.
                        if (panelHeight > defaultPanelHeight || panelExpandedHeight != panelHeight)
                        {
                            autoResizePanels.Add(cpanel);
                            autoResizePanelListViews.Add(listViews[i]);
                        }
                        else
                        {
                            tableLayoutPanelHeight -= cpanel.Size.Height;
                        }
                    }
                    else
                    {
                        tableLayoutPanelHeight -= cpanel.Size.Height;
                    }
                }
                if (cpanel == changeStatePanel)
                {

                    if (PanelStateOptions.Collapsed == changeStatePanel.PanelState)
                    {

                        if (changeStateListView.Items.Count > 0)
                        {
                            // The toggled panel is sized to fit all its rows, plus a horizontal
                            // scroll bar if one is shown, so the last row is not hidden.
                            changeStatePanel.ExpandedHeight = changeStateListView.Items[0].Bounds.Top +
                                changeStateListView.Items.Count * changeStateListView.Items[0].Bounds.Height;

                            if ((GetVisibleScrollbars(changeStateListView) & ScrollBars.Horizontal) == ScrollBars.Horizontal)
                            {
                                changeStatePanel.ExpandedHeight += SystemInformation.HorizontalScrollBarHeight;
                            }

                            // A list taller than its share is capped at share minus header and
                            // joins the second pass, where it may get more room.
                            if (changeStatePanel.ExpandedHeight > (defaultPanelHeight - panelHeaderHeight))
                            {
                                changeStatePanel.ExpandedHeight = defaultPanelHeight - panelHeaderHeight;
                                changeStatePanel.PanelState = PanelStateOptions.Expanded;
                                autoResizePanels.Add(cpanel);
                                autoResizePanelListViews.Add(listViews[i]);
                            }
                            else
                            {
                                changeStatePanel.PanelState = PanelStateOptions.Expanded;
                                tableLayoutPanelHeight -= changeStatePanel.Size.Height;
                            }
                        }
                        else
                        {
                            changeStatePanel.ExpandedHeight = listViewHeaderHeight;
                            changeStatePanel.PanelState = PanelStateOptions.Expanded;
                            tableLayoutPanelHeight -= changeStatePanel.Size.Height;
                        }
                    }
                    
                    else
                    {
                        // Collapsing sets ExpandedHeight to 0, so the panel keeps only its title
                        // bar.
                        changeStatePanel.ExpandedHeight = 0;
                        changeStatePanel.PanelState = PanelStateOptions.Collapsed;
                        tableLayoutPanelHeight -= changeStatePanel.Size.Height;
                    }
                }
                i++;
            }

            int j;

            // Calculate automatic allocations
            if (autoResizePanels.Count > 0)
            {
                // The height left over is split evenly among the panels to re-size. Example: 200
                // left, 2 panels: 100 each.
                defaultPanelHeight = tableLayoutPanelHeight / autoResizePanels.Count;
                int freeSpace = 0;
                j = 0;
                foreach (CollapsiblePanel ExpandPanel in autoResizePanels)
                {
                    // An empty list gets only the header height.
                    ExpandPanel.ExpandedHeight = listViewHeaderHeight;
                    if (autoResizePanelListViews[j].Items.Count > 0)
                    {
                        ExpandPanel.ExpandedHeight = autoResizePanelListViews[j].Items[0].Bounds.Top +
                            autoResizePanelListViews[j].Items.Count * autoResizePanelListViews[j].Items[0].Bounds.Height;

                        if ((GetVisibleScrollbars(autoResizePanelListViews[j]) & ScrollBars.Horizontal) == ScrollBars.Horizontal)
                        {
                            ExpandPanel.ExpandedHeight += SystemInformation.HorizontalScrollBarHeight;
                        }

                        // A list that does not fit is capped at share minus header. A list that
                        // fits gives back its unused height. Example: share 100, header 24,
                        // content 50: 26 is freed.
                        if (ExpandPanel.ExpandedHeight > defaultPanelHeight)
                        {
                            ExpandPanel.ExpandedHeight = defaultPanelHeight - panelHeaderHeight;
                        }
                        else
                        {
                            freeSpace += defaultPanelHeight - panelHeaderHeight - ExpandPanel.ExpandedHeight;
                        }
                    }
                    ExpandPanel.PanelState = PanelStateOptions.Expanded;
                    j++;
                }

                // The freed height goes only to expanded panels still showing a vertical scroll
                // bar, because only those can show more rows.
                if (freeSpace > 0)
                {
                    autoResizePanels.Clear();
                    j = 0;
                    foreach (CollapsiblePanel panel in listPanels)
                    {
                        if (panel.PanelState == PanelStateOptions.Expanded
                            && (GetVisibleScrollbars(listViews[j]) & ScrollBars.Vertical) == ScrollBars.Vertical)
                        {
                            autoResizePanels.Add(panel);
                        }
                        j++;
                    }
                    if (autoResizePanels.Count > 0)
                    {
                        j = 0;
                        // Integer division. Example: 26 freed over 3 panels adds 8 each, and 2
                        // pixels stay unused.
                        int addSpace = freeSpace / autoResizePanels.Count;
                        foreach (CollapsiblePanel ExpandPanel in autoResizePanels)
                        {
                            ExpandPanel.ExpandedHeight += addSpace;
                            ExpandPanel.PanelState = PanelStateOptions.Expanded;
                        }
                    }
                }
            }
        }

        private void propertyListViewPanel_SizeChanged(object sender, EventArgs e)
        {
            // Panels are re-balanced whenever the available height changes. Mono scales the view
            // while InitializeComponent still runs, before the panel list exists.
            if (null != listPanels)
            {
                ResizeListPanels(null, null);
            }
        }


        /// <summary>
        /// Create new thread to run longer tasks (= resizing and calculating the listViews)
        /// </summary>
        private void StartResizeThread()
        {
            // Resizing runs after a short delay on a background thread. IsBackground lets the
            // process exit without waiting for it.
            ThreadStart myts = new ThreadStart(ResizeListPanelsThread);
            resizeThread = new Thread(myts);
            resizeThread.Name = "ResizeListPanelsThread";
            resizeThread.IsBackground = true;
            resizeThread.Start();
        }


        /// <summary>
        /// Function called from the secondary thread by StartResizeThread()
        /// </summary>
        private void ResizeListPanelsThread()
        {
            //Avoid multiple resizing...
            Thread.Sleep(100);

            // Invoke needs a window handle; without one the resize is skipped. Invoke also moves
            // the resize onto the UI thread, which must own all control changes.
            if (IsHandleCreated)
            {
                ResizeListPanelsCallback callback = new ResizeListPanelsCallback(ResizeListPanels);
                // Both arguments are null, so this is a plain re-balance and no panel is toggled.
                object[] parameters = { null, null };
                this.Invoke(callback, parameters);
            }
        }

        /// <summary>
        /// Each panel's state-change handler passes its own panel and list, so ResizeListPanels
        /// treats that panel as the one toggled.
        /// </summary>
        private void AllMeasurementListPanel_StateChanged()
        {
            ResizeListPanels(AllMeasurementListPanel, AllMeasurementListView);
        }

        private void SelectedMeasurementListPanel_StateChanged()
        {
            ResizeListPanels(SelectedMeasurementListPanel, SelectedMeasurementListView);
        }

        private void FavMeasurementListPanel_StateChanged()
        {
            ResizeListPanels(FavMeasurementListPanel, FavMeasurementListView);
        }

        private void PredefinedListPanel_StateChanged()
        {
            ResizeListPanels(PredefinedListPanel, PredefinedListView);
        }

        private void NoseCurveListPanel_StateChanged()
        {
            ResizeListPanels(NoseCurveListPanel, NoseCurveListView);
        }

        private void StatisticListPanel_StateChanged()
        {
            ResizeListPanels(StatisticListPanel, StatisticListView);
        }

        /// <summary>
        /// Resets the padding of the table layout panel when the propertylistview changes size.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e"><see cref="System.EventArgs"/></param>
        private void PropertyListView_SizeChanged(object sender, EventArgs e)
        {
            // Padding is reset to zero so the table layout panel keeps using the full client area.
            propertyListViewTableLayoutPanel.Padding = new Padding(0, 0, 0, 0);
        }

        /// <summary>
        /// Handles the ColumnWidthChanged event of the AllMeasurementListView control.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The associated <see cref="System.Windows.Forms.ColumnWidthChangedEventArgs"/> instance containing the event data.</param>
        private void AllMeasurementListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the ColumnWidthChanged event of the SelectedMeasurementListView control.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The associated <see cref="System.Windows.Forms.ColumnWidthChangedEventArgs"/> instance containing the event data.</param>
        private void SelectedMeasurementListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the ColumnWidthChanged event of the FavMeasurementListView control.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The associated <see cref="System.Windows.Forms.ColumnWidthChangedEventArgs"/> instance containing the event data.</param>
        private void FavMeasurementListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the ColumnWidthChanged event of the PredefinedListView control.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The associated <see cref="System.Windows.Forms.ColumnWidthChangedEventArgs"/> instance containing the event data.</param>
        private void PredefinedListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the ColumnWidthChanged event of the NoseCurveListView control.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The associated <see cref="System.Windows.Forms.ColumnWidthChangedEventArgs"/> instance containing the event data.</param>
        private void NoseCurveListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the ColumnWidthChanged event of the StatisticListView control.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The associated <see cref="System.Windows.Forms.ColumnWidthChangedEventArgs"/> instance containing the event data.</param>
        private void StatisticListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
        }


        /// <summary>
        /// Called from the chart module, this function clears the reference phasor mark and
        /// sets it on the items with the given measurement Id.
        /// </summary>
        /// <param name="id">The measurements id.</param>
        private void UpdateAllMeasurementListRefPhasorColumn(long id)
        {
            // All marks are cleared first, so a stale mark never stays next to the new one.
            var items = AllMeasurementListView.Items;
            for (int i = 0; i < items.Count; i++)
            {
                if ("x" == items[i].SubItems[3].Text)
                {
                    items[i].SubItems[3].Text = "";
                }
            }

            // -1 means no reference phasor; the list is then left with no mark.
            if (-1 != id)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    ListViewItemTagData tag = (ListViewItemTagData)items[i].Tag;
                    // Every row with this MeasurementId is marked, so duplicates of one
                    // measurement are all marked.
                    if (id == tag.MeasurementId)
                    {
                        items[i].SubItems[3].Text = "x";
                    }
                }
            }
        }

        /// <summary>
        /// Called from the chart module, this function clears the reference phasor mark and
        /// sets it on the items with the given measurement Id.
        /// </summary>
        /// <param name="id">The measurements id.</param>
        private void UpdateSelectedMeasurementListRefPhasorColumn(long id)
        {
            var items = SelectedMeasurementListView.Items;
            for (int i = 0; i < items.Count; i++)
            {
                if ("x" == items[i].SubItems[3].Text)
                {
                    items[i].SubItems[3].Text = "";
                }
            }

            if (-1 != id)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    ListViewItemTagData tag = (ListViewItemTagData)items[i].Tag;
                    if (id == tag.MeasurementId)
                    {
                        items[i].SubItems[3].Text = "x";
                    }
                }
            }
        }

        /// <summary>
        /// Called from the chart module, this function clears the reference phasor mark and
        /// sets it on the items with the given measurement Id.
        /// </summary>
        /// <param name="id">The measurements id.</param>
        private void UpdateFavMeasurementListRefPhasorColumn(long id)
        {
            var items = FavMeasurementListView.Items;
            for (int i = 0; i < items.Count; i++)
            {
                if ("x" == items[i].SubItems[3].Text)
                {
                    items[i].SubItems[3].Text = "";
                }
            }

            if (-1 != id)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    ListViewItemTagData tag = (ListViewItemTagData)items[i].Tag;
                    if (id == tag.MeasurementId)
                    {
                        items[i].SubItems[3].Text = "x";
                    }
                }
            }
        }


        /// <summary>
        /// Sets the width of all list views and panels to the maximum list view width.
        /// </summary>
        private void SetPanelWidth()
        {
            // Example: widest list 400 and scroll bar 17 gives 383.
            int maxWidth = MaxListViewColumnWidth - _vertScrollWidth;
            //Set the width of all the listviews
            this.AllMeasurementListView.Width = maxWidth;
            this.SelectedMeasurementListView.Width = maxWidth;
            this.FavMeasurementListView.Width = maxWidth;
            this.PredefinedListView.Width = maxWidth;
            this.NoseCurveListView.Width = maxWidth;
            this.StatisticListView.Width = maxWidth;
            //Set the width of all the listview titles
            this.AllMeasurementListTitle.Width = maxWidth;
            this.SelectedMeasurementListTitle.Width = maxWidth;
            this.FavMeasurementListTitle.Width = maxWidth;
            this.PredefinedListTitle.Width = maxWidth;
            this.NoseCurveListTitle.Width = maxWidth;
            this.StatisticListTitle.Width = maxWidth;
            //Set the width of all the listview tablelayoutpanels
            this.AllMeasurementListTableLayoutPanel.Width = maxWidth;
            this.SelectedMeasurementListTableLayoutPanel.Width = maxWidth;
            this.FavMeasurementListTableLayoutPanel.Width = maxWidth;
            this.PredefinedListTableLayoutPanel.Width = maxWidth;
            this.NoseCurveListTableLayoutPanel.Width = maxWidth;
            this.StatisticListTableLayoutPanel.Width = maxWidth;
            //Set the width of all the listview collapsablepanels
            this.AllMeasurementListPanel.Width = maxWidth;
            this.SelectedMeasurementListPanel.Width = maxWidth;
            this.FavMeasurementListPanel.Width = maxWidth;
            this.PredefinedListPanel.Width = maxWidth;
            this.NoseCurveListPanel.Width = maxWidth;
            this.StatisticListPanel.Width = maxWidth;
            // Set the maximised main panel.
            this.propertyListViewTableLayoutPanel.Width = maxWidth;
            this.propertyListViewPanel.Width = maxWidth;

            propertyListViewTableLayoutPanel.Padding = new Padding(0, 0, 0, 0);

        }

        /// <summary>
        /// Gets the maximum width the list.
        /// </summary>
        /// <value>The maximum width.</value>
        private int MaxListViewColumnWidth
        {
            get
            {
                int width;
                //Get the maximum width of all columns in allMeasurementListView
                int[] panelWidth = new int[6];
                // ColumnHeader width defaults to 60 where the designer sets none. Example: All =
                // 220 + 60 + 50 + 70 = 400.
                width = 0;
                
                foreach (ColumnHeader col in AllMeasurementListView.Columns)
                {
                    width += col.Width;
                }
                panelWidth[0] = width;
                //Get the maximum width of all columns in SelectedMeasurementListView
                width = 0;
                foreach (ColumnHeader col in SelectedMeasurementListView.Columns)
                {
                    width += col.Width;
                }
                panelWidth[1] = width;
                //Get the maximum width of all columns in FavMeasurementListView
                width = 0;
                foreach (ColumnHeader col in FavMeasurementListView.Columns)
                {
                    width += col.Width;
                }
                panelWidth[2] = width;
                //Get the maximum width of all columns in PredefinedListView
                width = 0;
                foreach (ColumnHeader col in PredefinedListView.Columns)
                {
                    width += col.Width;
                }
                panelWidth[3] = width;
                //Get the maximum width of all columns in NoseCurveListView
                width = 0;
                foreach (ColumnHeader col in NoseCurveListView.Columns)
                {
                    width += col.Width;
                }
                panelWidth[4] = width;
                //Get the maximum width of all columns in StatisticListView
                width = 0;
                foreach (ColumnHeader col in StatisticListView.Columns)
                {
                    width += col.Width;
                }
                panelWidth[5] = width;
                //Get the maximum width of all listview panels
                width = 0;
                // Returns the largest total. With no columns in any list it returns 0.
                for (int i = 0; i < panelWidth.Length; i++)
                {
                    if (panelWidth[i] > width)
                    {
                        width = panelWidth[i];
                    }
                }
                return width;
            }
        }


        /// <summary>
        /// Gets the top list view item.
        /// </summary>
        /// <param name="lv">The lv.</param>
        /// <param name="id">The measurement's Id OR the function Id.</param>
        /// <returns>The top ListViewItem.</returns>
        private ListViewItem GetTopListViewItem(ListView lv, long id)
        {
            foreach (ListViewItem item in lv.Items)
            {
                ListViewItemTagData tag = (ListViewItemTagData)item.Tag;

                // The list Name decides which ID field is compared, so renaming these list views
                // changes the lookup.
                if ("PredefinedListView" == lv.Name)
                {
                    if (tag.FunctionId != id)
                    {
                        continue;
                    }
                    else
                    {
                        return item;
                    }
                }
                else if ("NoseCurveListView" == lv.Name)
                {
                    if (tag.NoseCurveId != id)
                    {
                        continue;
                    }
                    else
                    {
                        return item;
                    }
                }
                else
                {
                    if (tag.MeasurementId == id)
                    {
                        return item;
                    }
                }
            }
            // null means no row carries this ID.
            return null;
        }

        /// <summary>
        /// Orders groups by header text, ascending or descending.
        /// </summary>
        private class ListViewGroupSorter : System.Collections.IComparer
        {
            System.Windows.Forms.SortOrder order;

            public ListViewGroupSorter(System.Windows.Forms.SortOrder theOrder)
            {
                order = theOrder;
            }

            public int Compare(object x, object y)
            {
                // String.Compare uses the current culture and is case-sensitive, unlike the item
                // sorter.
                int result = String.Compare(((ListViewGroup)x).Header, ((ListViewGroup)y).Header);
                // Invert result if order is Descending.
                if (SortOrder.Ascending == order)
                {
                    return result;
                }
                else
                {
                    return -result;
                }
            }
        }

        /// <summary>
        /// Requires the group tables for this list to be built first. Column 0 groups rows by their
        /// first character.
        /// </summary>
        private void SetListViewGroups(int column, ListView lView)
        {
            lView.Groups.Clear();

            Hashtable groupTable = new Hashtable();
            if ("AllMeasurementListView" == lView.Name)
            {
                groupTable = groupTablesAll[column];
            }
            else if ("SelectedMeasurementListView" == lView.Name)
            {
                groupTable = groupTablesSelected[column];
            }

            ListViewGroup[] groups = new ListViewGroup[groupTable.Count];
            groupTable.Values.CopyTo(groups, 0);

            // Sort the array that holds the groups.
            Array.Sort(groups, new ListViewGroupSorter(lView.Sorting));

            // Add the array of groups to the ListView at one time (reduces redundant painting).
            lView.Groups.AddRange(groups);

            // Assign the items to the new list groups.
            foreach (ListViewItem item in lView.Items)
            {
                string columnText = item.SubItems[column].Text;
                if (column == 0) //First char in first column is grouped in category from A to Z
                {
                    // Substring(0, 1) throws on an empty name, so column 0 must hold non-empty
                    // text.
                    columnText = columnText.Substring(0, 1);
                }
                
                item.Group = (ListViewGroup)groupTable[columnText];
            }
        }

        ListViewColumnSorter allMeasurementListColumnSorter;
        ListViewColumnSorter selectedMeasurementListColumnSorter;
        ListViewColumnSorter favMeasurementListColumnSorter;
        ListViewColumnSorter predefinedListColumnSorter;
        ListViewColumnSorter noseCurveListColumnSorter;
        ListViewColumnSorter statisticListColumnSorter;

        Hashtable[] groupTablesAll;
        Hashtable[] groupTablesSelected;

        /// <summary>
        /// This class is an implementation of the 'IComparer' interface.
        /// </summary>
        private class ListViewColumnSorter : IComparer
        {
            /// <summary>
            /// Specifies the column to be sorted
            /// </summary>
            private int ColumnToSort;
            /// <summary>
            /// Specifies the order in which to sort (i.e. 'Ascending').
            /// </summary>
            private SortOrder OrderOfSort;
            /// <summary>
            /// Case insensitive comparer object
            /// </summary>
            private CaseInsensitiveComparer ObjectCompare;
            /// <summary>
            /// Comparison is case-insensitive and uses the invariant culture, so order does not
            /// depend on the user's locale.
            /// </summary>
            private System.Globalization.CultureInfo m_CultureInfo = System.Globalization.CultureInfo.InvariantCulture;

            /// <summary>
            /// Class constructor.  Initializes various elements
            /// </summary>

            public ListViewColumnSorter()
            {
                // Initialize the column to '0'
                ColumnToSort = 0;

                // Initialize the sort order to 'none'
                OrderOfSort = SortOrder.None;

                // Initialize the CaseInsensitiveComparer object
                ObjectCompare = new CaseInsensitiveComparer(this.m_CultureInfo);
            }

            /// <summary>
            /// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
            /// </summary>
            /// <param name="x">First object to be compared</param>
            /// <param name="y">Second object to be compared</param>
            /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>

            public int Compare(object x, object y)
            {
                int compareResult;
                ListViewItem listviewX, listviewY;

                // Cast the objects to be compared to ListViewItem objects
                listviewX = (ListViewItem)x;
                listviewY = (ListViewItem)y;

                // Compare the two items
                compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);

                // Calculate correct return value based on object comparison
                if (OrderOfSort == SortOrder.Ascending)
                {
                    // Ascending sort is selected, return normal result of compare operation
                    return compareResult;
                }
                else if (OrderOfSort == SortOrder.Descending) 
                {
                    // Descending sort is selected, return negative result of compare operation
                    return (-compareResult);
                }
                else
                {
                    // Return '0' to indicate they are equal
                    return 0;
                }
            }

            /// <summary>
            /// Gets or sets the column number that is being sorted.
            /// 
            /// e.Column is the column number which was clicked within the listview.
            /// The 0 based index of the column that is to be sorted. Doesn't 
            /// necessarily have to be the displayed column index; the .NET Framework sort routines
            /// allow columns to be re-arranged without affecting their underlying 
            /// data store.
            /// </summary>
            /// <value>Sorted column number</value>
            public int SortColumn
            {
                set
                {
                    ColumnToSort = value;
                }
                get
                {
                    return ColumnToSort;
                }
            }

            /// <summary>
            /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
            /// </summary>
            /// <value>Order of sorting</value>
            public SortOrder Order
            {
                set
                {
                    OrderOfSort = value;
                }
                get
                {
                    return OrderOfSort;
                }
            }
        }

        /// <summary>
        /// Builds one group per distinct text in the column, keyed by that text. Duplicate texts
        /// share a group, and an empty list gives an empty table.
        /// </summary>
        private Hashtable CreateGroupsTable(int column, ListView lView)
        {
            // Create a hashtable to store the items of the possible groups.
            Hashtable groupTable = new Hashtable();

            // Create the groups and add to the table, keyed by the text
            // of the item in the given column.
            foreach (ListViewItem item in lView.Items)
            {
                string columnText = item.SubItems[column].Text;
                if (column == 0) //First char in first column is grouped in category from A to Z
                {
                    columnText = columnText.Substring(0, 1);
                }

                if (!groupTable.Contains(columnText))
                {
                    groupTable.Add(columnText, new ListViewGroup(columnText, HorizontalAlignment.Left));
                }
            }

            return groupTable;
        }

        /// <summary>
        /// Gets a value indicating whether ListView has vertical or horizontal or both scrollbars.
        /// </summary>
        /// <param name="ctl">The control to test.</param>
        /// <returns>ScrollBars enumeration value.</returns>
        protected static ScrollBars GetVisibleScrollbars(Control ctl)
        {
            // The window style bits (user32 GetWindowLong) cannot be read under Mono: a list shows
            // a horizontal scroll bar when its columns are wider than its client area, and a
            // vertical one when its rows reach below it.
            ListView listView = (ListView)ctl;
            int columnsWidth = 0;
            foreach (ColumnHeader column in listView.Columns)
            {
                columnsWidth += column.Width;
            }
            bool horzScrollVisible = columnsWidth > listView.ClientSize.Width;
            bool vertScrollVisible = 0 < listView.Items.Count && listView.Items[listView.Items.Count - 1].Bounds.Bottom > listView.ClientSize.Height;
            if (horzScrollVisible)
            {
                if (!vertScrollVisible)
                {
                    return ScrollBars.Horizontal;
                }
                else
                {
                    return ScrollBars.Both;
                }
            }
            else
            {
                if (!vertScrollVisible)
                {
                    return ScrollBars.None;
                }
                else
                {
                    return ScrollBars.Vertical;
                }
            }
        }

        public class Win32
        {
            /// <summary>
            /// The values match the Win32 GWL_STYLE index and the WS_VSCROLL and WS_HSCROLL style
            /// flags.
            /// </summary>
            public const int GWL_STYLE = -16;
            public const int WS_VSCROLL = 0x00200000;
            public const int WS_HSCROLL = 0x00100000;

            private Win32()
            {
            }

            [DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
            public static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        }

        private void swapListViewColumns(ListView.ColumnHeaderCollection columns, ColumnHeader column, int idx)
        {
            foreach (ColumnHeader c in columns)
            {
                int i = c.Index;
            }
        }

        public delegate void ResizeListPanelsCallback(CollapsiblePanel changeStatePanel, ListView changeStateListView);

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // The view owns the presenter ObjectBuilder created for it and disposes it along
                // with itself.
                if(this._presenter != null)
                    this._presenter.Dispose();
                
                if (components != null)
                {
                    components.Dispose();
                }
             }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MeasurementContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.referencePhasorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertyListViewTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.SelectedMeasurementListPanel = new Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.PropertyListView.CollapsiblePanel();
            this.SelectedMeasurementListTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.SelectedMeasurementListTitle = new System.Windows.Forms.Panel();
            this.SelectedMeasurementListView = new System.Windows.Forms.ListView();
            this.columnSelName = new System.Windows.Forms.ColumnHeader();
            this.columnSelType = new System.Windows.Forms.ColumnHeader();
            this.columnSelUnit = new System.Windows.Forms.ColumnHeader();
            this.columnSelReferencePhasor = new System.Windows.Forms.ColumnHeader();
            this.AllMeasurementListPanel = new Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.PropertyListView.CollapsiblePanel();
            this.AllMeasurementListTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.AllMeasurementListTitle = new System.Windows.Forms.Panel();
            this.AllMeasurementListView = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnType = new System.Windows.Forms.ColumnHeader();
            this.columnUnit = new System.Windows.Forms.ColumnHeader();
            this.columnReferencePhasor = new System.Windows.Forms.ColumnHeader();
            this.PredefinedListPanel = new Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.PropertyListView.CollapsiblePanel();
            this.PredefinedListTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.PredefinedListTitle = new System.Windows.Forms.Panel();
            this.PredefinedListView = new System.Windows.Forms.ListView();
            this.columnFormulaDescription = new System.Windows.Forms.ColumnHeader();
            this.columnFormulaFormula = new System.Windows.Forms.ColumnHeader();
            this.columnFormulaType = new System.Windows.Forms.ColumnHeader();
            this.columnFormulaUnit = new System.Windows.Forms.ColumnHeader();
            this.NoseCurveListPanel = new Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.PropertyListView.CollapsiblePanel();
            this.NoseCurveListTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.NoseCurveListTitle = new System.Windows.Forms.Panel();
            this.NoseCurveListView = new System.Windows.Forms.ListView();
            this.columnNoseCurveName = new System.Windows.Forms.ColumnHeader();
            this.StatisticListPanel = new Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.PropertyListView.CollapsiblePanel();
            this.StatisticListTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.StatisticListTitle = new System.Windows.Forms.Panel();
            this.StatisticListView = new System.Windows.Forms.ListView();
            this.columnStatisticName = new System.Windows.Forms.ColumnHeader();
            this.columnStatisticType = new System.Windows.Forms.ColumnHeader();
            this.columnStatisticUnit = new System.Windows.Forms.ColumnHeader();
            this.FavMeasurementListPanel = new Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.PropertyListView.CollapsiblePanel();
            this.FavMeasurementListTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.FavMeasurementListTitle = new System.Windows.Forms.Panel();
            this.FavMeasurementListView = new System.Windows.Forms.ListView();
            this.columnFavName = new System.Windows.Forms.ColumnHeader();
            this.columnFavType = new System.Windows.Forms.ColumnHeader();
            this.columnFavUnit = new System.Windows.Forms.ColumnHeader();
            this.columnFavReferencePhasor = new System.Windows.Forms.ColumnHeader();
            this.propertyListViewPanel = new System.Windows.Forms.Panel();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.MeasurementContextMenuStrip.SuspendLayout();
            this.propertyListViewTableLayoutPanel.SuspendLayout();
            this.SelectedMeasurementListPanel.SuspendLayout();
            this.SelectedMeasurementListTableLayoutPanel.SuspendLayout();
            this.AllMeasurementListPanel.SuspendLayout();
            this.AllMeasurementListTableLayoutPanel.SuspendLayout();
            this.PredefinedListPanel.SuspendLayout();
            this.PredefinedListTableLayoutPanel.SuspendLayout();
            this.NoseCurveListPanel.SuspendLayout();
            this.NoseCurveListTableLayoutPanel.SuspendLayout();
            this.StatisticListPanel.SuspendLayout();
            this.StatisticListTableLayoutPanel.SuspendLayout();
            this.FavMeasurementListPanel.SuspendLayout();
            this.FavMeasurementListTableLayoutPanel.SuspendLayout();
            this.propertyListViewPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MeasurementContextMenuStrip
            // 
            this.MeasurementContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.referencePhasorToolStripMenuItem});
            this.MeasurementContextMenuStrip.Name = "MeasurementContextMenuStrip";
            this.MeasurementContextMenuStrip.Size = new System.Drawing.Size(166, 26);
            // 
            // referencePhasorToolStripMenuItem
            // 
            this.referencePhasorToolStripMenuItem.CheckOnClick = true;
            this.referencePhasorToolStripMenuItem.Name = "referencePhasorToolStripMenuItem";
            this.referencePhasorToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.referencePhasorToolStripMenuItem.Text = "Set as reference";
            this.referencePhasorToolStripMenuItem.Visible = false;
            this.referencePhasorToolStripMenuItem.Click += new System.EventHandler(this.referencePhasorToolStripMenuItem_Click);
            // 
            // propertyListViewTableLayoutPanel
            // 
            this.propertyListViewTableLayoutPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.propertyListViewTableLayoutPanel.ColumnCount = 1;
            this.propertyListViewTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.propertyListViewTableLayoutPanel.Controls.Add(this.SelectedMeasurementListPanel, 0, 0);
            this.propertyListViewTableLayoutPanel.Controls.Add(this.AllMeasurementListPanel, 0, 1);
            this.propertyListViewTableLayoutPanel.Controls.Add(this.PredefinedListPanel, 0, 3);
            this.propertyListViewTableLayoutPanel.Controls.Add(this.NoseCurveListPanel, 0, 4);
            this.propertyListViewTableLayoutPanel.Controls.Add(this.StatisticListPanel, 0, 5);
            this.propertyListViewTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyListViewTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.propertyListViewTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.propertyListViewTableLayoutPanel.Name = "propertyListViewTableLayoutPanel";
            this.propertyListViewTableLayoutPanel.RowCount = 7;
            this.propertyListViewTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.propertyListViewTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.propertyListViewTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.propertyListViewTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.propertyListViewTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.propertyListViewTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.propertyListViewTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.propertyListViewTableLayoutPanel.Size = new System.Drawing.Size(50, 333);
            this.propertyListViewTableLayoutPanel.TabIndex = 13;
            // 
            // SelectedMeasurementListPanel
            // 
            this.SelectedMeasurementListPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.SelectedMeasurementListPanel.Controls.Add(this.SelectedMeasurementListTableLayoutPanel);
            this.SelectedMeasurementListPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectedMeasurementListPanel.ExpandedHeight = 222;
            this.SelectedMeasurementListPanel.Location = new System.Drawing.Point(0, 0);
            this.SelectedMeasurementListPanel.Margin = new System.Windows.Forms.Padding(0);
            this.SelectedMeasurementListPanel.Name = "SelectedMeasurementListPanel";
            this.SelectedMeasurementListPanel.NextPanel = null;
            this.SelectedMeasurementListPanel.PanelState = Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.PropertyListView.PanelStateOptions.Collapsed;
            this.SelectedMeasurementListPanel.PanelTitle = "Selected\u00A0measurements";
            this.SelectedMeasurementListPanel.PanelTitleBarBackColor = System.Drawing.SystemColors.Control;
            this.SelectedMeasurementListPanel.Size = new System.Drawing.Size(50, 22);
            this.SelectedMeasurementListPanel.TabIndex = 4;
            // 
            // SelectedMeasurementListTableLayoutPanel
            // 
            this.SelectedMeasurementListTableLayoutPanel.ColumnCount = 1;
            this.SelectedMeasurementListTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.SelectedMeasurementListTableLayoutPanel.Controls.Add(this.SelectedMeasurementListTitle, 0, 0);
            this.SelectedMeasurementListTableLayoutPanel.Controls.Add(this.SelectedMeasurementListView, 0, 1);
            this.SelectedMeasurementListTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectedMeasurementListTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.SelectedMeasurementListTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.SelectedMeasurementListTableLayoutPanel.Name = "SelectedMeasurementListTableLayoutPanel";
            this.SelectedMeasurementListTableLayoutPanel.RowCount = 2;
            this.SelectedMeasurementListTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.SelectedMeasurementListTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.SelectedMeasurementListTableLayoutPanel.Size = new System.Drawing.Size(50, 22);
            this.SelectedMeasurementListTableLayoutPanel.TabIndex = 5;
            // 
            // SelectedMeasurementListTitle
            // 
            this.SelectedMeasurementListTitle.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.SelectedMeasurementListTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectedMeasurementListTitle.ForeColor = System.Drawing.Color.Black;
            this.SelectedMeasurementListTitle.Location = new System.Drawing.Point(0, 0);
            this.SelectedMeasurementListTitle.Margin = new System.Windows.Forms.Padding(0);
            this.SelectedMeasurementListTitle.Name = "SelectedMeasurementListTitle";
            this.SelectedMeasurementListTitle.Size = new System.Drawing.Size(50, 22);
            this.SelectedMeasurementListTitle.TabIndex = 6;
            // 
            // SelectedMeasurementListView
            // 
            this.SelectedMeasurementListView.AllowColumnReorder = true;
            this.SelectedMeasurementListView.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.SelectedMeasurementListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SelectedMeasurementListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnSelName,
            this.columnSelType,
            this.columnSelUnit,
            this.columnSelReferencePhasor});
            this.SelectedMeasurementListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectedMeasurementListView.ForeColor = System.Drawing.Color.Black;
            this.SelectedMeasurementListView.FullRowSelect = true;
            this.SelectedMeasurementListView.HideSelection = false;
            this.SelectedMeasurementListView.Location = new System.Drawing.Point(0, 22);
            this.SelectedMeasurementListView.Margin = new System.Windows.Forms.Padding(0);
            this.SelectedMeasurementListView.Name = "SelectedMeasurementListView";
            this.SelectedMeasurementListView.Size = new System.Drawing.Size(50, 50);
            this.SelectedMeasurementListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.SelectedMeasurementListView.TabIndex = 7;
            this.SelectedMeasurementListView.UseCompatibleStateImageBehavior = false;
            this.SelectedMeasurementListView.View = System.Windows.Forms.View.Details;
            this.SelectedMeasurementListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SelectedMeasurementListView_MouseClick);
            this.SelectedMeasurementListView.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.SelectedMeasurementListView_ColumnWidthChanged);
            this.SelectedMeasurementListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.SelectedMeasurementListView_ColumnClick);
            this.SelectedMeasurementListView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SelectedMeasurementListView_MouseMove);
            this.SelectedMeasurementListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.SelectedMeasurementListView_ItemDrag);
            // 
            // columnSelName
            // 
            this.columnSelName.Text = "Name";
            this.columnSelName.Width = 220;
            // 
            // columnSelType
            // 
            this.columnSelType.Text = "Type";
            // 
            // columnSelUnit
            // 
            this.columnSelUnit.Text = "Unit";
            this.columnSelUnit.Width = 50;
            // 
            // columnSelReferencePhasor
            // 
            this.columnSelReferencePhasor.Text = "RefPhasor";
            this.columnSelReferencePhasor.Width = 70;
            // 
            // AllMeasurementListPanel
            // 
            this.AllMeasurementListPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.AllMeasurementListPanel.Controls.Add(this.AllMeasurementListTableLayoutPanel);
            this.AllMeasurementListPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AllMeasurementListPanel.ExpandedHeight = 203;
            this.AllMeasurementListPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.AllMeasurementListPanel.Location = new System.Drawing.Point(0, 22);
            this.AllMeasurementListPanel.Margin = new System.Windows.Forms.Padding(0);
            this.AllMeasurementListPanel.Name = "AllMeasurementListPanel";
            this.AllMeasurementListPanel.NextPanel = null;
            this.AllMeasurementListPanel.PanelState = Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.PropertyListView.PanelStateOptions.Collapsed;
            this.AllMeasurementListPanel.PanelTitle = "All measurements";
            this.AllMeasurementListPanel.PanelTitleBarBackColor = System.Drawing.SystemColors.Control;
            this.AllMeasurementListPanel.Size = new System.Drawing.Size(50, 22);
            this.AllMeasurementListPanel.TabIndex = 0;
            // 
            // AllMeasurementListTableLayoutPanel
            // 
            this.AllMeasurementListTableLayoutPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.AllMeasurementListTableLayoutPanel.ColumnCount = 1;
            this.AllMeasurementListTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.AllMeasurementListTableLayoutPanel.Controls.Add(this.AllMeasurementListTitle, 0, 0);
            this.AllMeasurementListTableLayoutPanel.Controls.Add(this.AllMeasurementListView, 0, 1);
            this.AllMeasurementListTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AllMeasurementListTableLayoutPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.AllMeasurementListTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.AllMeasurementListTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.AllMeasurementListTableLayoutPanel.Name = "AllMeasurementListTableLayoutPanel";
            this.AllMeasurementListTableLayoutPanel.RowCount = 2;
            this.AllMeasurementListTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.AllMeasurementListTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.AllMeasurementListTableLayoutPanel.Size = new System.Drawing.Size(50, 22);
            this.AllMeasurementListTableLayoutPanel.TabIndex = 1;
            // 
            // AllMeasurementListTitle
            // 
            this.AllMeasurementListTitle.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.AllMeasurementListTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AllMeasurementListTitle.ForeColor = System.Drawing.Color.Black;
            this.AllMeasurementListTitle.Location = new System.Drawing.Point(0, 0);
            this.AllMeasurementListTitle.Margin = new System.Windows.Forms.Padding(0);
            this.AllMeasurementListTitle.Name = "AllMeasurementListTitle";
            this.AllMeasurementListTitle.Size = new System.Drawing.Size(50, 22);
            this.AllMeasurementListTitle.TabIndex = 2;
            // 
            // AllMeasurementListView
            // 
            this.AllMeasurementListView.AllowColumnReorder = true;
            this.AllMeasurementListView.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.AllMeasurementListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AllMeasurementListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnType,
            this.columnUnit,
            this.columnReferencePhasor});
            this.AllMeasurementListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AllMeasurementListView.ForeColor = System.Drawing.Color.Black;
            this.AllMeasurementListView.FullRowSelect = true;
            this.AllMeasurementListView.HideSelection = false;
            this.AllMeasurementListView.Location = new System.Drawing.Point(0, 22);
            this.AllMeasurementListView.Margin = new System.Windows.Forms.Padding(0);
            this.AllMeasurementListView.Name = "AllMeasurementListView";
            this.AllMeasurementListView.Size = new System.Drawing.Size(50, 50);
            this.AllMeasurementListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.AllMeasurementListView.TabIndex = 3;
            this.AllMeasurementListView.UseCompatibleStateImageBehavior = false;
            this.AllMeasurementListView.View = System.Windows.Forms.View.Details;
            this.AllMeasurementListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AllMeasurementListView_MouseClick);
            this.AllMeasurementListView.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.AllMeasurementListView_ColumnWidthChanged);
            this.AllMeasurementListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.AllMeasurementListView_ColumnClick);
            this.AllMeasurementListView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.AllMeasurementListView_MouseMove);
            this.AllMeasurementListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.AllMeasurementListView_ItemDrag);
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Siemens.Energy.Siguard.UI.Infrastructure.Interface.HelpProviderHelper.HelpNamespace;
            this.helpProvider.SetHelpKeyword(this, "1060");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            // 
            // columnName
            // 
            this.columnName.Text = "Name";
            this.columnName.Width = 220;
            // 
            // columnType
            // 
            this.columnType.Text = "Type";
            // 
            // columnUnit
            // 
            this.columnUnit.Text = "Unit";
            this.columnUnit.Width = 50;
            // 
            // columnReferencePhasor
            // 
            this.columnReferencePhasor.Text = "RefPhasor";
            this.columnReferencePhasor.Width = 70;
            // 
            // PredefinedListPanel
            // 
            this.PredefinedListPanel.Controls.Add(this.PredefinedListTableLayoutPanel);
            this.PredefinedListPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PredefinedListPanel.ExpandedHeight = 222;
            this.PredefinedListPanel.Location = new System.Drawing.Point(0, 44);
            this.PredefinedListPanel.Margin = new System.Windows.Forms.Padding(0);
            this.PredefinedListPanel.Name = "PredefinedListPanel";
            this.PredefinedListPanel.NextPanel = null;
            this.PredefinedListPanel.PanelState = Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.PropertyListView.PanelStateOptions.Collapsed;
            this.PredefinedListPanel.PanelTitle = "Predefined\u00A0formulas";
            this.PredefinedListPanel.PanelTitleBarBackColor = System.Drawing.SystemColors.Control;
            this.PredefinedListPanel.Size = new System.Drawing.Size(50, 22);
            this.PredefinedListPanel.TabIndex = 8;
            // 
            // PredefinedListTableLayoutPanel
            // 
            this.PredefinedListTableLayoutPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.PredefinedListTableLayoutPanel.ColumnCount = 1;
            this.PredefinedListTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.PredefinedListTableLayoutPanel.Controls.Add(this.PredefinedListTitle, 0, 0);
            this.PredefinedListTableLayoutPanel.Controls.Add(this.PredefinedListView, 0, 1);
            this.PredefinedListTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PredefinedListTableLayoutPanel.ForeColor = System.Drawing.Color.Black;
            this.PredefinedListTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.PredefinedListTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.PredefinedListTableLayoutPanel.Name = "PredefinedListTableLayoutPanel";
            this.PredefinedListTableLayoutPanel.RowCount = 2;
            this.PredefinedListTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.PredefinedListTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.PredefinedListTableLayoutPanel.Size = new System.Drawing.Size(50, 22);
            this.PredefinedListTableLayoutPanel.TabIndex = 9;
            // 
            // PredefinedListTitle
            // 
            this.PredefinedListTitle.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.PredefinedListTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PredefinedListTitle.ForeColor = System.Drawing.Color.Black;
            this.PredefinedListTitle.Location = new System.Drawing.Point(0, 0);
            this.PredefinedListTitle.Margin = new System.Windows.Forms.Padding(0);
            this.PredefinedListTitle.Name = "PredefinedListTitle";
            this.PredefinedListTitle.Size = new System.Drawing.Size(50, 22);
            this.PredefinedListTitle.TabIndex = 10;
            // 
            // PredefinedListView
            // 
            this.PredefinedListView.AllowColumnReorder = true;
            this.PredefinedListView.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.PredefinedListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PredefinedListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnFormulaDescription,
            this.columnFormulaFormula,
            this.columnFormulaType,
            this.columnFormulaUnit});
            this.PredefinedListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PredefinedListView.ForeColor = System.Drawing.Color.Black;
            this.PredefinedListView.FullRowSelect = true;
            this.PredefinedListView.HideSelection = false;
            this.PredefinedListView.Location = new System.Drawing.Point(0, 22);
            this.PredefinedListView.Margin = new System.Windows.Forms.Padding(0);
            this.PredefinedListView.MultiSelect = false;
            this.PredefinedListView.Name = "PredefinedListView";
            this.PredefinedListView.Size = new System.Drawing.Size(50, 50);
            this.PredefinedListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.PredefinedListView.TabIndex = 11;
            this.PredefinedListView.UseCompatibleStateImageBehavior = false;
            this.PredefinedListView.View = System.Windows.Forms.View.Details;
            this.PredefinedListView.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.PredefinedListView_ColumnWidthChanged);
            this.PredefinedListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.PredefinedListView_ColumnClick);
            this.PredefinedListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.PredefinedListView_ItemDrag);
            // 
            // columnFormulaDescription
            // 
            this.columnFormulaDescription.Text = "Description";
            this.columnFormulaDescription.Width = 220;
            // 
            // columnFormulaFormula
            // 
            this.columnFormulaFormula.Text = "Formula";
            this.columnFormulaFormula.Width = 70;
            // 
            // columnFormulaType
            // 
            this.columnFormulaType.Text = "Type";
            // 
            // columnFormulaUnit
            // 
            this.columnFormulaUnit.Text = "Unit";
            this.columnFormulaUnit.Width = 50;
            // 
            // NoseCurveListPanel
            // 
            this.NoseCurveListPanel.Controls.Add(this.NoseCurveListTableLayoutPanel);
            this.NoseCurveListPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NoseCurveListPanel.ExpandedHeight = 222;
            this.NoseCurveListPanel.Location = new System.Drawing.Point(0, 66);
            this.NoseCurveListPanel.Margin = new System.Windows.Forms.Padding(0);
            this.NoseCurveListPanel.Name = "NoseCurveListPanel";
            this.NoseCurveListPanel.NextPanel = null;
            this.NoseCurveListPanel.PanelState = Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.PropertyListView.PanelStateOptions.Collapsed;
            this.NoseCurveListPanel.PanelTitle = "Voltage\u00A0stability\u00A0curves";
            this.NoseCurveListPanel.PanelTitleBarBackColor = System.Drawing.SystemColors.Control;
            this.NoseCurveListPanel.Size = new System.Drawing.Size(50, 22);
            this.NoseCurveListPanel.TabIndex = 12;
            // 
            // NoseCurveListTableLayoutPanel
            // 
            this.NoseCurveListTableLayoutPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.NoseCurveListTableLayoutPanel.ColumnCount = 1;
            this.NoseCurveListTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.NoseCurveListTableLayoutPanel.Controls.Add(this.NoseCurveListTitle, 0, 0);
            this.NoseCurveListTableLayoutPanel.Controls.Add(this.NoseCurveListView, 0, 1);
            this.NoseCurveListTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NoseCurveListTableLayoutPanel.ForeColor = System.Drawing.Color.Black;
            this.NoseCurveListTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.NoseCurveListTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.NoseCurveListTableLayoutPanel.Name = "NoseCurveListTableLayoutPanel";
            this.NoseCurveListTableLayoutPanel.RowCount = 2;
            this.NoseCurveListTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.NoseCurveListTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.NoseCurveListTableLayoutPanel.Size = new System.Drawing.Size(50, 22);
            this.NoseCurveListTableLayoutPanel.TabIndex = 13;
            // 
            // NoseCurveListTitle
            // 
            this.NoseCurveListTitle.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.NoseCurveListTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NoseCurveListTitle.ForeColor = System.Drawing.Color.Black;
            this.NoseCurveListTitle.Location = new System.Drawing.Point(0, 0);
            this.NoseCurveListTitle.Margin = new System.Windows.Forms.Padding(0);
            this.NoseCurveListTitle.Name = "NoseCurveListTitle";
            this.NoseCurveListTitle.Size = new System.Drawing.Size(50, 22);
            this.NoseCurveListTitle.TabIndex = 14;
            // 
            // NoseCurveListView
            // 
            this.NoseCurveListView.AllowColumnReorder = true;
            this.NoseCurveListView.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.NoseCurveListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NoseCurveListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnNoseCurveName});
            this.NoseCurveListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NoseCurveListView.ForeColor = System.Drawing.Color.Black;
            this.NoseCurveListView.FullRowSelect = true;
            this.NoseCurveListView.HideSelection = false;
            this.NoseCurveListView.Location = new System.Drawing.Point(0, 22);
            this.NoseCurveListView.Margin = new System.Windows.Forms.Padding(0);
            this.NoseCurveListView.Name = "NoseCurveListView";
            this.NoseCurveListView.Size = new System.Drawing.Size(50, 50);
            this.NoseCurveListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.NoseCurveListView.TabIndex = 15;
            this.NoseCurveListView.UseCompatibleStateImageBehavior = false;
            this.NoseCurveListView.View = System.Windows.Forms.View.Details;
            this.NoseCurveListView.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.NoseCurveListView_ColumnWidthChanged);
            this.NoseCurveListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.NoseCurveListView_ColumnClick);
            this.NoseCurveListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.NoseCurveListView_ItemDrag);
            // 
            // columnNoseCurveName
            // 
            this.columnNoseCurveName.Text = "Name";
            this.columnNoseCurveName.Width = 400;
            // 
            // StatisticListPanel
            // 
            this.StatisticListPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.StatisticListPanel.Controls.Add(this.StatisticListTableLayoutPanel);
            this.StatisticListPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatisticListPanel.ExpandedHeight = 203;
            this.StatisticListPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.StatisticListPanel.Location = new System.Drawing.Point(0, 88);
            this.StatisticListPanel.Margin = new System.Windows.Forms.Padding(0);
            this.StatisticListPanel.Name = "StatisticListPanel";
            this.StatisticListPanel.NextPanel = null;
            this.StatisticListPanel.PanelState = Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.PropertyListView.PanelStateOptions.Collapsed;
            this.StatisticListPanel.PanelTitle = "Statistics";
            this.StatisticListPanel.PanelTitleBarBackColor = System.Drawing.SystemColors.Control;
            this.StatisticListPanel.Size = new System.Drawing.Size(50, 22);
            this.StatisticListPanel.TabIndex = 0;
            // 
            // StatisticListTableLayoutPanel
            // 
            this.StatisticListTableLayoutPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.StatisticListTableLayoutPanel.ColumnCount = 1;
            this.StatisticListTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.StatisticListTableLayoutPanel.Controls.Add(this.StatisticListTitle, 0, 0);
            this.StatisticListTableLayoutPanel.Controls.Add(this.StatisticListView, 0, 1);
            this.StatisticListTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatisticListTableLayoutPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.StatisticListTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.StatisticListTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.StatisticListTableLayoutPanel.Name = "StatisticListTableLayoutPanel";
            this.StatisticListTableLayoutPanel.RowCount = 2;
            this.StatisticListTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.StatisticListTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.StatisticListTableLayoutPanel.Size = new System.Drawing.Size(50, 22);
            this.StatisticListTableLayoutPanel.TabIndex = 0;
            // 
            // StatisticListTitle
            // 
            this.StatisticListTitle.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.StatisticListTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatisticListTitle.ForeColor = System.Drawing.Color.Black;
            this.StatisticListTitle.Location = new System.Drawing.Point(0, 0);
            this.StatisticListTitle.Margin = new System.Windows.Forms.Padding(0);
            this.StatisticListTitle.Name = "StatisticListTitle";
            this.StatisticListTitle.Size = new System.Drawing.Size(50, 22);
            this.StatisticListTitle.TabIndex = 0;
            // 
            // StatisticListView
            // 
            this.StatisticListView.AllowColumnReorder = true;
            this.StatisticListView.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.StatisticListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.StatisticListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnStatisticName,
            this.columnStatisticType,
            this.columnStatisticUnit});
            this.StatisticListView.ContextMenuStrip = this.MeasurementContextMenuStrip;
            this.StatisticListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatisticListView.ForeColor = System.Drawing.Color.Black;
            this.StatisticListView.FullRowSelect = true;
            this.StatisticListView.HideSelection = false;
            this.StatisticListView.Location = new System.Drawing.Point(0, 22);
            this.StatisticListView.Margin = new System.Windows.Forms.Padding(0);
            this.StatisticListView.Name = "StatisticListView";
            this.StatisticListView.Size = new System.Drawing.Size(50, 50);
            this.StatisticListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.StatisticListView.TabIndex = 0;
            this.StatisticListView.UseCompatibleStateImageBehavior = false;
            this.StatisticListView.View = System.Windows.Forms.View.Details;
            this.StatisticListView.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.StatisticListView_ColumnWidthChanged);
            this.StatisticListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.StatisticListView_ColumnClick);
            this.StatisticListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.StatisticListView_ItemDrag);
            // 
            // columnStatisticName
            // 
            this.columnStatisticName.Text = "Name";
            this.columnStatisticName.Width = 290;
            // 
            // columnStatisticType
            // 
            this.columnStatisticType.Text = "Type";
            // 
            // columnStatisticUnit
            // 
            this.columnStatisticUnit.Text = "Unit";
            this.columnStatisticUnit.Width = 50;
            // 
            // FavMeasurementListPanel
            // 
            this.FavMeasurementListPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.FavMeasurementListPanel.Controls.Add(this.FavMeasurementListTableLayoutPanel);
            this.FavMeasurementListPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FavMeasurementListPanel.ExpandedHeight = 203;
            this.FavMeasurementListPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FavMeasurementListPanel.Location = new System.Drawing.Point(0, 44);
            this.FavMeasurementListPanel.Margin = new System.Windows.Forms.Padding(0);
            this.FavMeasurementListPanel.Name = "FavMeasurementListPanel";
            this.FavMeasurementListPanel.NextPanel = null;
            this.FavMeasurementListPanel.PanelState = Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.PropertyListView.PanelStateOptions.Collapsed;
            this.FavMeasurementListPanel.PanelTitle = "Favorite measurements";
            this.FavMeasurementListPanel.PanelTitleBarBackColor = System.Drawing.SystemColors.Control;
            this.FavMeasurementListPanel.Size = new System.Drawing.Size(50, 22);
            this.FavMeasurementListPanel.TabIndex = 0;
            // 
            // FavMeasurementListTableLayoutPanel
            // 
            this.FavMeasurementListTableLayoutPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.FavMeasurementListTableLayoutPanel.ColumnCount = 1;
            this.FavMeasurementListTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.FavMeasurementListTableLayoutPanel.Controls.Add(this.FavMeasurementListTitle, 0, 0);
            this.FavMeasurementListTableLayoutPanel.Controls.Add(this.FavMeasurementListView, 0, 1);
            this.FavMeasurementListTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FavMeasurementListTableLayoutPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FavMeasurementListTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.FavMeasurementListTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.FavMeasurementListTableLayoutPanel.Name = "FavMeasurementListTableLayoutPanel";
            this.FavMeasurementListTableLayoutPanel.RowCount = 2;
            this.FavMeasurementListTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.FavMeasurementListTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.FavMeasurementListTableLayoutPanel.Size = new System.Drawing.Size(50, 22);
            this.FavMeasurementListTableLayoutPanel.TabIndex = 1;
            // 
            // FavMeasurementListTitle
            // 
            this.FavMeasurementListTitle.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.FavMeasurementListTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FavMeasurementListTitle.ForeColor = System.Drawing.Color.Black;
            this.FavMeasurementListTitle.Location = new System.Drawing.Point(0, 0);
            this.FavMeasurementListTitle.Margin = new System.Windows.Forms.Padding(0);
            this.FavMeasurementListTitle.Name = "FavMeasurementListTitle";
            this.FavMeasurementListTitle.Size = new System.Drawing.Size(50, 22);
            this.FavMeasurementListTitle.TabIndex = 2;
            // 
            // FavMeasurementListView
            // 
            this.FavMeasurementListView.AllowColumnReorder = true;
            this.FavMeasurementListView.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.FavMeasurementListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.FavMeasurementListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnFavName,
            this.columnFavType,
            this.columnFavUnit,
            this.columnFavReferencePhasor});
            this.FavMeasurementListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FavMeasurementListView.ForeColor = System.Drawing.Color.Black;
            this.FavMeasurementListView.FullRowSelect = true;
            this.FavMeasurementListView.HideSelection = false;
            this.FavMeasurementListView.Location = new System.Drawing.Point(0, 22);
            this.FavMeasurementListView.Margin = new System.Windows.Forms.Padding(0);
            this.FavMeasurementListView.Name = "FavMeasurementListView";
            this.FavMeasurementListView.Size = new System.Drawing.Size(50, 50);
            this.FavMeasurementListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.FavMeasurementListView.TabIndex = 3;
            this.FavMeasurementListView.UseCompatibleStateImageBehavior = false;
            this.FavMeasurementListView.View = System.Windows.Forms.View.Details;
            this.FavMeasurementListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FavMeasurementListView_MouseClick);
            this.FavMeasurementListView.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.FavMeasurementListView_ColumnWidthChanged);
            this.FavMeasurementListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.FavMeasurementListView_ColumnClick);
            this.FavMeasurementListView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FavMeasurementListView_MouseMove);
            this.FavMeasurementListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.FavMeasurementListView_ItemDrag);
            // 
            // columnFavName
            // 
            this.columnFavName.Text = "Name";
            this.columnFavName.Width = 220;
            // 
            // columnFavType
            // 
            this.columnFavType.Text = "Type";
            // 
            // columnFavUnit
            // 
            this.columnFavUnit.Text = "Unit";
            this.columnFavUnit.Width = 50;
            // 
            // columnFavReferencePhasor
            // 
            this.columnFavReferencePhasor.Text = "RefPhasor";
            this.columnFavReferencePhasor.Width = 70;
            // 
            // propertyListViewPanel
            // 
            this.propertyListViewPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.propertyListViewPanel.Controls.Add(this.propertyListViewTableLayoutPanel);
            this.propertyListViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyListViewPanel.Location = new System.Drawing.Point(0, 0);
            this.propertyListViewPanel.Margin = new System.Windows.Forms.Padding(0);
            this.propertyListViewPanel.Name = "propertyListViewPanel";
            this.propertyListViewPanel.Size = new System.Drawing.Size(50, 333);
            this.propertyListViewPanel.TabIndex = 13;
            this.propertyListViewPanel.SizeChanged += new System.EventHandler(this.propertyListViewPanel_SizeChanged);
            // 
            // PropertyListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.Controls.Add(this.propertyListViewPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PropertyListView";
            this.Size = new System.Drawing.Size(50, 333);
            this.SizeChanged += new System.EventHandler(this.PropertyListView_SizeChanged);
            this.MeasurementContextMenuStrip.ResumeLayout(false);
            this.propertyListViewTableLayoutPanel.ResumeLayout(false);
            this.SelectedMeasurementListPanel.ResumeLayout(false);
            this.SelectedMeasurementListTableLayoutPanel.ResumeLayout(false);
            this.AllMeasurementListPanel.ResumeLayout(false);
            this.AllMeasurementListTableLayoutPanel.ResumeLayout(false);
            this.PredefinedListPanel.ResumeLayout(false);
            this.PredefinedListTableLayoutPanel.ResumeLayout(false);
            this.NoseCurveListPanel.ResumeLayout(false);
            this.NoseCurveListTableLayoutPanel.ResumeLayout(false);
            this.StatisticListPanel.ResumeLayout(false);
            this.StatisticListTableLayoutPanel.ResumeLayout(false);
            this.FavMeasurementListPanel.ResumeLayout(false);
            this.FavMeasurementListTableLayoutPanel.ResumeLayout(false);
            this.propertyListViewPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Member Variables

        /// <summary>
        /// Static, so it refers to the most recently started resize thread across all instances.
        /// </summary>
        private static Thread resizeThread;

        private TableLayoutControlCollection listPanels;

        private PropertyListViewPresenter _presenter;

        private System.ComponentModel.IContainer components;
        private CollapsiblePanel SelectedMeasurementListPanel;
        private CollapsiblePanel AllMeasurementListPanel;
        private CollapsiblePanel PredefinedListPanel;
        private CollapsiblePanel FavMeasurementListPanel;
        private CollapsiblePanel NoseCurveListPanel;
        private CollapsiblePanel StatisticListPanel;
        private System.Windows.Forms.Panel AllMeasurementListTitle;
        private System.Windows.Forms.Panel SelectedMeasurementListTitle;
        private System.Windows.Forms.Panel FavMeasurementListTitle;
        private System.Windows.Forms.Panel PredefinedListTitle;
        private System.Windows.Forms.Panel NoseCurveListTitle;
        private System.Windows.Forms.Panel StatisticListTitle;
        private System.Windows.Forms.TableLayoutPanel AllMeasurementListTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel SelectedMeasurementListTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel FavMeasurementListTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel PredefinedListTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel NoseCurveListTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel StatisticListTableLayoutPanel;
        private System.Windows.Forms.ListView SelectedMeasurementListView;
        private System.Windows.Forms.ListView AllMeasurementListView;
        private System.Windows.Forms.ListView FavMeasurementListView;
        private System.Windows.Forms.ListView PredefinedListView;
        private System.Windows.Forms.ListView NoseCurveListView;
        private System.Windows.Forms.ListView StatisticListView;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnType;
        private System.Windows.Forms.ColumnHeader columnUnit;
        private System.Windows.Forms.ColumnHeader columnReferencePhasor;
        private System.Windows.Forms.ColumnHeader columnSelName;
        private System.Windows.Forms.ColumnHeader columnSelType;
        private System.Windows.Forms.ColumnHeader columnSelUnit;
        private System.Windows.Forms.ColumnHeader columnSelReferencePhasor;
        private System.Windows.Forms.ColumnHeader columnFavName;
        private System.Windows.Forms.ColumnHeader columnFavType;
        private System.Windows.Forms.ColumnHeader columnFavUnit;
        private System.Windows.Forms.ColumnHeader columnFavReferencePhasor;
        private System.Windows.Forms.ColumnHeader columnFormulaDescription;
        private System.Windows.Forms.ColumnHeader columnFormulaType;
        private System.Windows.Forms.ColumnHeader columnFormulaUnit;
        private System.Windows.Forms.ColumnHeader columnFormulaFormula;
        private System.Windows.Forms.ColumnHeader columnNoseCurveName;
        private System.Windows.Forms.ColumnHeader columnStatisticName;
        private System.Windows.Forms.ColumnHeader columnStatisticType;
        private System.Windows.Forms.ColumnHeader columnStatisticUnit;
        private System.Windows.Forms.ContextMenuStrip MeasurementContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem referencePhasorToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel propertyListViewTableLayoutPanel;
        private System.Windows.Forms.Panel propertyListViewPanel;
        private System.Windows.Forms.HelpProvider helpProvider;

        #endregion
    }
}
