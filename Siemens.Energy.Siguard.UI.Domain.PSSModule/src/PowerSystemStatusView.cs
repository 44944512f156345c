/*
 * A WinForms control that shows the curve chart with a date picker and online, play, rewind and
 * simulation buttons, and connects the user to a presenter in both directions. Clicks, chart
 * selection and range changes, resizes and date picks are turned into parameterless VoidHandler
 * events for the presenter to handle. The presenter then pushes limits, names, ranges, selectors,
 * curve data and button states back through the properties and public methods, most of which pass
 * straight to the chart control. The presenter is injected through the Presenter setter, and
 * OnLoad needs it to be set, because it uses the presenter's WorkItem and then calls OnViewReady.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Domain.PSSModule;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Microsoft.Practices.ObjectBuilder;

using Siemens.Energy.Siguard.UI.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI.WinForms;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using SCSFContrib.CompositeUI.WinForms.SmartPartInfos;

namespace Siemens.Energy.Siguard.UI.Domain.PSSModule
{
    [SmartPart]
    public partial class PowerSystemStatusView : UserControl, IPowerSystemStatusView, ISmartPartInfoProvider
    {
        #region ISmartPartInfoProvider Members

        /// <summary>
        /// Picks the info kind by searching the requested type's name: "Dock" is checked before
        /// "Window", so a name containing both gets dock info, and any other name gets a plain
        /// SmartPartInfo with the same title and description.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type SmartPartInfoType)
        {
            string strSmartPartInfoName = "Power System State";
            string strSmartPartInfoDescription = "Wide Area Monitoring";

            if (SmartPartInfoType.Name.Contains("Dock"))
            {
                SiguardDockPanelSmartPartInfo si = new SiguardDockPanelSmartPartInfo();
                si.Title = strSmartPartInfoName;
                si.Description = strSmartPartInfoDescription;
                si.DockingType = DockingType.Left;
                si.SiguardDockType = eSiguardDocType.StatusChooserDocType;

                return si;
            }
            else if (SmartPartInfoType.Name.Contains("Window"))
            {
                WindowSmartPartInfo si = new WindowSmartPartInfo();
                si.Title       = strSmartPartInfoName;
                si.Description = strSmartPartInfoDescription;

                si.MaximizeBox = false;
                si.MinimizeBox = false;

                si.Width = 1000;
                si.Height = 500;

                return si;
            }
            else
            {
                SmartPartInfo si = new SmartPartInfo();
                si.Title = strSmartPartInfoName;
                si.Description = strSmartPartInfoDescription;
                return si;
            }

        }

        #endregion
    
        /// <summary>
        /// Write-only injection point for the service; the value is only stored in __PSSService.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly"), ServiceDependency]
        public IPSSService M_PSSService { set { __PSSService = value; } }

        IPSSService __PSSService;

        /// <summary>
        /// Kept here as well as in the chart so that __SizeChanged can re-apply the current limit
        /// to the legend.
        /// </summary>
        double __PSSLimit;
        string __PSSName;

        /// <summary>
        /// The chart has to be created before OnViewReady so the presenter can push data into it,
        /// and base.OnLoad runs last, so Load subscribers see a ready chart.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            short strColor = 3;  // gray is default color
            
            ISkinObject ISkinProxy =
                _presenter.WorkItem.Services.Get<ISkinObject>();
            
            // Without a skin service, or when the skin color's Name matches neither fixed value,
            // the color code stays at 3; only the first match changes it, to 1.
            if (ISkinProxy != null)
            {
                if ("ffc0c0ff" == ISkinProxy.GetNormalButtonBackgoundSkinColor().Name)
                {
                    strColor = 1;
                }
                else if ("ffb2b2b2" == ISkinProxy.GetNormalButtonBackgoundSkinColor().Name)
                {
                    strColor = 3;  // gray
                }
            }
            
            __PSSChartControl.CreateCTSChart(strColor);
            
            _presenter.OnViewReady();

            base.OnLoad(e);
        }

        /// <summary>
        /// Set only through the Presenter setter; OnLoad and Dispose rely on it.
        /// </summary>
        private PowerSystemStatusViewPresenter _presenter;

        /// <summary>
        /// Each event is raised only when it has subscribers, so with no presenter attached, user
        /// actions do nothing.
        /// </summary>
        public event VoidHandler UI_OnResolutionChanged;
        public event VoidHandler UI_OnSelectionChanging;
        public event VoidHandler UI_OnRangeChanged;
        public event VoidHandler UI_OnDayChanged;
        public event VoidHandler UI_OnToogleRealTime;
        public event VoidHandler UI_OnPlayPressed;
        public event VoidHandler UI_OnRewindPressed;
        public event VoidHandler UI_OnToggleSimulation;

        private bool __IsRealtime;
        private double __DateTimeSelector;

        /// <summary>
        /// Midnight of the previously picked day and of the current day, as converter doubles;
        /// DayShift is their difference.
        /// </summary>
        private double __OldDate;
        private double __NewDate;

        /// <summary>
        /// Set while DateSelection writes the picker, so the ValueChanged that this write raises is
        /// ignored and is not reported back as a user day change.
        /// </summary>
        private bool __datePickerChangedbyChart = false;

        #region ctor
        /// <summary>
        /// InitializeComponent must run first because it creates the chart whose events are
        /// forwarded here.
        /// </summary>
        public PowerSystemStatusView()
        {
            InitializeComponent();
            

            __PSSChartControl.SelectionChangingHandler += 
                this.__SelectionChangingHandler;

            __PSSChartControl.TimeRangeChangedHandler +=
                this.__TimeRangeChangedHandler;
        }
        #endregion ctor
        #region Event
        /// <summary>
        /// Picker changes made by the user shift __NewDate into __OldDate and store the new day's
        /// local midnight, converted to UTC, before raising UI_OnDayChanged, so handlers can read
        /// DayShift.
        /// </summary>
        void __DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            if (!__datePickerChangedbyChart)
            {
                __OldDate = __NewDate;

                DateTimePicker pic = (DateTimePicker)sender;
                DateTime localDateTime = pic.Value;

                // Dropping the time of day makes every pick on the same calendar day give the same
                // value, whatever time the picker holds.
                DateTime midnightLocalTime = new DateTime(localDateTime.Year, localDateTime.Month, localDateTime.Day);
                DateTime midnightUtcTime = midnightLocalTime.ToUniversalTime();

                __NewDate = SSIManagedLibrary.SiguardTimeConverter.UtcDoubleFromUtcDateTime(midnightUtcTime);

                if (UI_OnDayChanged != null)
                    UI_OnDayChanged();
            }
        }

        /// <summary>
        /// Raised by the chart's SizeChanged; the legend and calendar are re-laid out before the
        /// presenter is told, because Resolution is read from the chart.
        /// </summary>
        void __SizeChanged(object sender, EventArgs e)
        {
            this.__PSSChartControl.AdjustLegend(__PSSLimit);
            this.__PSSChartControl.AdjustCalendarControl();

            if(UI_OnResolutionChanged != null)
                UI_OnResolutionChanged();
        }

        private void __SelectionChangingHandler()
        {
            if(UI_OnSelectionChanging != null)
                UI_OnSelectionChanging();
        }

        private void __TimeRangeChangedHandler()
        {
            if (UI_OnRangeChanged != null)
                UI_OnRangeChanged();
        }

        private void __RealTime_Click(object sender, EventArgs e)
        {
            if (UI_OnToogleRealTime != null)
                UI_OnToogleRealTime();
        }
        
        private void __Play_Click(object sender, EventArgs e)
        {
            if (UI_OnPlayPressed != null)
                UI_OnPlayPressed();
        }

        private void __Rewind_Click(object sender, EventArgs e)
        {
            if (UI_OnRewindPressed != null)
                UI_OnRewindPressed();
        }
        private void __Simulation_Click(object sender, EventArgs e)
        {
            if (UI_OnToggleSimulation != null)
                UI_OnToggleSimulation();
        }
        #endregion Event

        #region properties
        /// <summary>
        /// set function for PSSLimit
        /// </summary>
        public double PSSLimit
        {
            get { return __PSSLimit; }
            set 
            {
                // The field is assigned before AdjustLegend, which is passed the stored value.
                this.__PSSLimit = value;
                this.__PSSChartControl.SetPSSLimit(value);
                this.__PSSChartControl.AdjustLegend(__PSSLimit); 
            }
        }

        public string PSSName
        {
            get { return __PSSName; }
            set 
            {
                this.__PSSName = value;
                this.__PSSChartControl.SetPSSName(value);
            }
        }
        
        public int Resolution
        {
            get { return __PSSChartControl.Resolution; }
        }

        public int SelectorIndex
        {
            get { return __PSSChartControl.RangeSelector; }
            set { __PSSChartControl.RangeSelector = value; }
        }

        public double RangeLeft
        {
            get { return __PSSChartControl.RangeLeft; }
            set { __PSSChartControl.RangeLeft = value; }
        }

        public double RangeRight
        {
            get { return __PSSChartControl.RangeRight; }
            set { __PSSChartControl.RangeRight = value; }
        }

        public double SelectionLeft
        {
            get { return __PSSChartControl.LeftSelector; }
            set { __PSSChartControl.LeftSelector = value; }
        }

        public double SelectionRight
        {
            get { return __PSSChartControl.RightSelector; }
            set { __PSSChartControl.RightSelector = value; }
        }

        public double SelectionCurrent
        {
            get { return __PSSChartControl.CurrentTimeSelector; }
            set { __PSSChartControl.CurrentTimeSelector = value; }
        }

        /// <summary>
        /// Holds a converter double in UTC; the picker shows it as a local date.
        /// </summary>
        public double DateSelection
        {
            get
            {
                return __DateTimeSelector;
            }
            set
            {
                // Writing the current value again is a no-op, and the picker is not touched.
                if (__DateTimeSelector != value)
                {
                    __DateTimeSelector = value;

                    __datePickerChangedbyChart = true;
                    __DateTimePicker.Value = SSIManagedLibrary.SiguardTimeConverter.UtcDateTimeFromUtcDouble(__DateTimeSelector).ToLocalTime();
                    __datePickerChangedbyChart = false;

                    // Only __NewDate is updated here, not __OldDate, so the next user pick
                    // measures its DayShift from the day set here.
                    DateTime localDateTime = __DateTimePicker.Value;
                    DateTime midnightLocalTime = new DateTime(localDateTime.Year, localDateTime.Month, localDateTime.Day);
                    DateTime midnightUtcTime = midnightLocalTime.ToUniversalTime();

                    __NewDate = SSIManagedLibrary.SiguardTimeConverter.UtcDoubleFromUtcDateTime(midnightUtcTime);
                }
            }
        }

        /// <summary>
        /// Example: if the last two picks gave midnights A and then B, DayShift returns B minus A,
        /// in the converter's units.
        /// </summary>
        public double DayShift
        {
            get
            {
                return __NewDate - __OldDate;
            }
        }

        public bool DatePickerEnabled
        {
            get { return __DateTimePicker.Enabled; }
            set { __DateTimePicker.Enabled = value; }
        }

        public bool SimulationEnabled
        {
            get { return __Simulation.Enabled; }
            set { __Simulation.Enabled = value; }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// The sign gives the direction and the size the step count: -3 calls
        /// MoveCalendarControlLeft(3), 2 calls MoveCalendarControlRight(2), and 0 does nothing;
        /// int.MinValue makes Math.Abs throw an OverflowException.
        /// </summary>
        public void MoveCalendarRange(int moves)
        {
            if (moves < 0)
                __PSSChartControl.MoveCalendarControlLeft(Math.Abs(moves));
            else if (moves > 0)
                __PSSChartControl.MoveCalendarControlRight(moves);
        }

        /// <summary>
        /// In real-time mode play and rewind are disabled, and the right and current selectors are
        /// hidden.
        /// </summary>
        public void SetRealTime(bool isRealTime, string toggleButtonText)
        {
            __IsRealtime = isRealTime;
            __RealTime.Text = toggleButtonText;

            __Play.Enabled    = !__IsRealtime;
            __Rewind.Enabled  = !__IsRealtime;

            // The left selector is shown in both modes.
            __PSSChartControl.LeftSelectorVisible = true;
            __PSSChartControl.RightSelectorVisible = !__IsRealtime;
            __PSSChartControl.CurrentTimeSelectorVisible = !__IsRealtime;
        }

        public void SetSimulationText(string toggleButtonText)
        {
            __Simulation.Text = toggleButtonText;
        }

        /// <summary>
        /// The play button shows the pause image while playing and the forward image otherwise.
        /// </summary>
        public void SetPlaying(bool isPlaying)
        {
            if (isPlaying)
                __Play.Image = Siemens.Energy.Siguard.UI.Domain.PSSModule.Properties.Resources.Pause;
            else
                __Play.Image = Siemens.Energy.Siguard.UI.Domain.PSSModule.Properties.Resources.FindNext;

            // Forces a repaint so the new image shows at once.
            __Play.Invalidate();
        }

        public void ColorTitleBar(Color Color)
        {
            panel1.BackColor = Color;
        }

        public void ClearCurveData()
        {
            __PSSChartControl.ClearPSSCurve();
        }

        public void UpdateCurveData(List<SSIManagedLibrary.IxChannelData> values)
        {
            __PSSChartControl.PSSCurveData(values);
        }

        public void ClearSimCurveData()
        {
            __PSSChartControl.ClearSimCurve();
        }

        public void UpdateSimCurveData(List<SSIManagedLibrary.IxChannelData> values)
        {
            __PSSChartControl.SimCurveData(values);
        }

        public void SetLimitViolations(bool enabled)
        {
            __PSSChartControl.SetLimitViolations(enabled);
        }

        public void DeletePSSChart()
        {
            __PSSChartControl.RemoveCTSChart();
        }
        #endregion

        /// <summary>
        /// The presenter is disposed before the designer components, and base.Dispose runs last in
        /// both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != _presenter)
                {
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Also gives the presenter a back reference to this view; a null value throws a
        /// NullReferenceException when View is assigned.
        /// </summary>
        [CreateNew]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public PowerSystemStatusViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
    }

}
