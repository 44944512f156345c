/*
 * Hosts a chart area as a docked or floating smart part: a split container holds a detailed-chart
 * workspace on the left and a property workspace on the right, and a narrow button strip collapses
 * or restores the right side. The injected presenter is started once on the first Load, and it
 * then listens to the width-change event this view raises. The view's name, suffixed with the
 * shared WsCount, is the key the presenter uses with the chart service. FavoriteSettings carries
 * the collapsed state and splitter position in both directions.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using SCSFContrib.CompositeUI.WinForms.SmartPartInfos;

using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.UI;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Properties;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    [SmartPart]
    public partial class ChartView : UserControl, IChartView, ISmartPartInfoProvider
    {
        private IChartService m_ChartService;
        private static int _wsCount;
        /// <summary>
        /// Subscribers to OnSizeChangedEvent; it is invoked only when the table panel's width
        /// really changes.
        /// </summary>
        private SizeChangedEventHandler h;
        private ChartViewPresenter _presenter;
        /// <summary>
        /// Last width reported; starting at 1000 means the first SizeChanged with any other width
        /// raises the event.
        /// </summary>
        private int _panelWidth = 1000;
        private bool _viewReady;
        private CultureInfo m_CultureInfo = CultureInfo.InvariantCulture;

        [ServiceDependency]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public IChartService M_ChartService
        {
            set { m_ChartService = value; }
        }

        public event SizeChangedEventHandler OnSizeChangedEvent
        {
            // Synchronized locks on the instance, so adding and removing handlers from different
            // threads cannot lose a subscription.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { h += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { h -= value; }
        }

        /// <summary>
        /// Shared by every ChartView and only read in this class; it must be set before
        /// construction so each instance gets a distinct name.
        /// </summary>
        public static int WsCount
        {
            get { return _wsCount; }
            set { _wsCount = value; }
        }

        public ChartView()
        {
            InitializeComponent();
            // The designer leaves Panel2MinSize at 0, so the limits are applied after
            // InitializeComponent.
            ChartSplitContainer.Panel1MinSize = 100;
            ChartSplitContainer.Panel2MinSize = 150;
            // With WsCount 3 the names are "ChartView3", "DetailedChartWorkspace3" and
            // "PropertyListWorkspace3".
            this.Name = "ChartView" + _wsCount.ToString(m_CultureInfo);
            _detailedChartWorkspace.Name = "DetailedChartWorkspace" + _wsCount.ToString(m_CultureInfo);
            _propertyWorkspace.Name = "PropertyListWorkspace" + _wsCount.ToString(m_CultureInfo);
        }

        [CreateNew]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public ChartViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Gives the presenter its view back-reference, which OnLoad needs before it calls
                // OnViewReady.
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Mono raises Load each time the handle is made again (the view floats or docks);
            // the presenter starts once.
            if (!_viewReady)
            {
                _viewReady = true;
                _presenter.OnViewReady();
            }
        }

        private void MeasurementBtn_Click(object sender, EventArgs e)
        {
            // Toggles the property panel; the icon shows ObjectClose while collapsed and
            // ColumnsHide while visible, the same pairing FavoriteSettings uses.
            if (!ChartSplitContainer.Panel2Collapsed)
            {
                ChartSplitContainer.Panel2Collapsed = true;
                MeasurementBtn.Image = Resources.ObjectClose;
                return;
            }
            ChartSplitContainer.Panel2Collapsed = false;
            MeasurementBtn.Image = Resources.ColumnsHide;
        }

        private void ChartTableLayoutPanel_Resize(object sender, EventArgs e)
        {
            // Height-only changes and repeated widths raise nothing.
            if (_panelWidth != ChartTableLayoutPanel.Size.Width)
            {
                _panelWidth = ChartTableLayoutPanel.Size.Width;
                if (h != null)
                {
                    h();
                }
            }
        }

        public int ChartViewWidth
        {
            get
            {
                // Reading the width also records it, so a later SizeChanged at this same width
                // does not raise the event again.
                _panelWidth = ChartTableLayoutPanel.Size.Width;
                return _panelWidth;
            }
        }

        public string ChartViewName
        {
            get { return this.Name; }
        }

        public MeasList FavoriteSettings
        {
            get
            {
                // Width here is the splitter distance, i.e. the detailed-chart panel's width.
                return new MeasList() { Collapsed = ChartSplitContainer.Panel2Collapsed, Width = ChartSplitContainer.SplitterDistance };
            }
            set
            {
                MeasList settings = value;
                ChartSplitContainer.Panel2Collapsed = settings.Collapsed;
                MeasurementBtn.Image = settings.Collapsed ? Resources.ObjectClose : Resources.ColumnsHide;
                // The splitter moves only if the property panel keeps its 150-pixel minimum: with
                // the view 800 wide, 616 is applied but 700 is ignored and the splitter stays
                // where it is.
                if (settings.Width < this.Width - ChartSplitContainer.Panel2MinSize)
                {
                    ChartSplitContainer.SplitterDistance = settings.Width;
                }
            }
        }

        internal DeckWorkspace DetailedChartWorkspace
        {
            get { return _detailedChartWorkspace; }
        }

        internal DeckWorkspace PropertyWorkspace
        {
            get { return _propertyWorkspace; }
        }

        public void ShowInDetailedChartWorkspace(Control smartPart)
        {
            DetailedChartWorkspace.Show(smartPart);
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            string title = "Chart View";
            string description = "Siguard UI - Chart View";
            // A requested info type whose name contains "Dock" gets a floating 900×500 chart
            // document; any other type gets a plain title and description.
            if (smartPartInfoType.Name.Contains("Dock"))
            {
                SiguardDockPanelSmartPartInfo info = new SiguardDockPanelSmartPartInfo();
                info.Title = title;
                info.Description = description;
                info.DockingType = SCSFContrib.CompositeUI.WinForms.SmartPartInfos.DockingType.Floating;
                info.SiguardDockType = eSiguardDocType.Document;
                info.SmartPartType = eSiguardSmartPartType.Chart;
                info.FloatWidth = 900;
                info.FloatHeight = 500;
                info.Icon = Resources.Chart;
                return info;
            }
            return new SmartPartInfo(title, description);
        }
    }
}
