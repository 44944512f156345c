using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using AxCTSCHARTLib_v02_01;
using CTSCHARTLib_v02_01;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.UI.Domain.ChartModule;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.PSRModule.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.Services;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.UI;
using Xunit;

// The chart module on the service module (UI.Domain.Services.SiGuardServiceModule) and the PDP stand-in with the sample data, offline on the last two
// minutes; each chart area is shown in a form.
public class ChartTests : IDisposable
{
    const long Second = 10000000L;
    readonly WorkItem root = new WorkItem();
    readonly Fake<IxFavManager> favorites = new Fake<IxFavManager>();
    readonly List<Form> forms = new List<Form>();
    readonly IDPService dp;
    readonly ModuleController controller;
    readonly long now = DateTime.UtcNow.Ticks;

    public ChartTests()
    {
        root.Items.AddNew<Siemens.Energy.Siguard.UI.Domain.Services.SiGuardServiceModule.Module>().Load();
        dp = root.Services.Get<IDPService>();
        for (int i = 0; i < 200 && !dp.IsPdpStateUp; i++)
        {
            Thread.Sleep(50);
        }
        Fake<IShellService> shell = new Fake<IShellService>();
        shell.On["get_FavoriteManager"] = a => favorites.Object;
        shell.On["ShowInDockWorkspace"] = a => Show((Control)a[0]);
        root.Services.Add<IShellService>(shell.Object);
        root.Services.AddNew<WorkspaceLocatorService, IWorkspaceLocatorService>();
        root.UIExtensionSites.RegisterSite(UIExtensionSiteNames.MainToolbar, new ToolStrip());
        controller = root.WorkItems.AddNew<ControlledWorkItem<ModuleController>>().Controller;
        controller.Run();
        dp.ChangeOnline(false);
        dp.ChangeLocator(new LocatorInformation(now - 120 * Second, now - 120 * Second, now - 60 * Second, now, now) { MouseUp = true });
    }

    public void Dispose()
    {
        forms.ForEach(f => f.Dispose());
        ((IDisposable)dp).Dispose();
    }

    object Show(Control view)
    {
        Form form = new Form { Width = 1000, Height = 700 };
        form.Controls.Add(view);
        form.Show();
        forms.Add(form);
        return null;
    }

    static T Find<T>(Control parent, string name = null) where T : Control
    {
        return parent.Controls.OfType<Control>().Select(c => c is T && (name == null || c.Name == name) ? (T)c : Find<T>(c, name)).FirstOrDefault(c => c != null);
    }

    static object Field(object owner, string name)
    {
        return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    static bool Until(Func<bool> condition, int seconds = 20)
    {
        for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(20))
        {
            Application.DoEvents();
            if (condition())
            {
                return true;
            }
        }
        return false;
    }

    DetailedChartView OpenChartArea()
    {
        controller.OnOpenChartArea(null, EventArgs.Empty);
        DetailedChartView view = Find<DetailedChartView>(forms.Last());
        Until(() => view.Created);
        return view;
    }

    // Drops data (as a list view drags its selection) on the empty row at the bottom of the view.
    static void Drop(DetailedChartView view, object data)
    {
        TableLayoutPanel table = (TableLayoutPanel)Field(view, "_detailedChartTableLayoutPanel");
        DropOn(table.GetControlFromPosition(0, table.RowCount - 1), data);
    }

    static void DropOn(Control target, object data, int y = 0)
    {
        System.Drawing.Point at = target.PointToScreen(new System.Drawing.Point(10, y));
        DragEventArgs args = new DragEventArgs(new DataObject(data), 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.Copy);
        typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { args });
    }

    // Selects the rows of one list of the property list view.
    static ListView.SelectedListViewItemCollection Select(DetailedChartView view, string list, params string[] names)
    {
        ListView listView = Find<ListView>(view.Parent.Parent.Parent.Parent, list);
        foreach (ListViewItem item in listView.Items)
        {
            item.Selected = names.Contains(item.Text);
        }
        return listView.SelectedItems;
    }

    // Drops the rows of one list of the property list view.
    static void DropFromList(DetailedChartView view, string list, params string[] names)
    {
        Drop(view, Select(view, list, names));
    }

    // Enters a text box, types the text and leaves it.
    static void Type(TextBox box, string text)
    {
        typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
        box.Text = text;
        typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
    }

    static TSSIGNAL Signal(DetailedChartView view, int chart, short diagram, short signal)
    {
        AxCTSChart control = ((List<ChartTable>)Field(view, "chartList"))[chart].Chart;
        return control.Diagram(diagram).Signals(signal);
    }

    [Fact]
    public void AMeasurementDrawsItsLineChartOfTheWindow()
    {
        DetailedChartView view = OpenChartArea();
        DropFromList(view, "AllMeasurementListView", "PMU1_F");

        Assert.True(Until(() => Signal(view, 0, 0, 0).GetNumData() > 50));
        TSSIGNAL signal = Signal(view, 0, 0, 0);
        Assert.Equal("PMU1_F", signal.Name);
        // The sample frequency lies between 49.95 and 50.05 Hz; the points lie in the locator's window.
        Assert.InRange(signal.GetMinYValue(0, double.MaxValue), 49.9, 50.1);
        Assert.InRange(signal.GetXData(0), SiguardTimeConverter.UtcDoubleFromUtcTicks(now - 121 * Second), SiguardTimeConverter.UtcDoubleFromUtcTicks(now));
    }

    [Fact]
    public void APhasorDrawsItsPointerAtTheTimeMarker()
    {
        DetailedChartView view = OpenChartArea();
        DropFromList(view, "AllMeasurementListView", "PMU1_U1");

        Assert.True(Until(() => Signal(view, 0, 0, 0).GetNumData() > 0));
        // 228 to 232 kV at 5 to 15 degrees: the imaginary part lies between 19 and 61 kV.
        Assert.InRange(Signal(view, 0, 0, 0).GetYData(Signal(view, 0, 0, 0).GetNumData() - 1), 19, 61);
    }

    // A formula of the configuration's list on two measurements of the sample: the unit check lets two voltages through
    // and the PDP stand-in computes the sum (two phasors of 226 to 232 kV, 5 to 20 degrees apart).
    [Fact]
    public void AFormulaOfTheConfigurationOnTwoVoltagesIsComputed()
    {
        DetailedChartView view = OpenChartArea();
        DropFromList(view, "PredefinedListView", "Phasor E plus phasor F");
        Assert.True(Until(() => 0 < ((System.Collections.ICollection)Field(view, "signalList")).Count));
        Panel formula = (Panel)Find<Label>(view, "-1").Parent;
        Type(Find<TextBox>(formula, "0"), "U_SUM");
        foreach (string input in new[] { "PMU1_U1", "PMU2_U1" })
        {
            DropOn(formula.Controls.OfType<Label>().First(l => l.Font.Italic && l.Tag != null), Select(view, "AllMeasurementListView", input));
        }
        Type(Find<TextBox>(formula, "3"), "1");
        Assert.True(Until(() => Signal(view, 0, 0, 0).GetNumData() > 0));
        TSSIGNAL signal = Signal(view, 0, 0, 0);
        int last = signal.GetNumData() - 1;
        Assert.InRange(Math.Sqrt(Math.Pow(signal.GetXData(last), 2) + Math.Pow(signal.GetYData(last), 2)), 445, 465);
    }

    // An event row (as the alarm and event lists drag it) of a phasor dropped on a phasor chart adds its curve.
    [Fact]
    public void AnEventRowOfAPhasorDroppedOnAPhasorChartAddsItsCurve()
    {
        DetailedChartView view = OpenChartArea();
        DropFromList(view, "AllMeasurementListView", "PMU1_U1");
        Assert.True(Until(() => Signal(view, 0, 0, 0).GetNumData() > 0));
        DataGridViewRow row = new DataGridViewRow();
        for (int i = 0; i < 3; i++)
        {
            row.Cells.Add(new DataGridViewTextBoxCell());
        }
        row.Cells[2].Value = ((ListViewItemTagData)Select(view, "AllMeasurementListView", "PMU2_U1")[0].Tag).MeasurementId.ToString();
        DropOn(((TableLayoutPanel)Field(view, "_detailedChartTableLayoutPanel")).GetControlFromPosition(0, 0), row.Cells);

        Assert.True(Until(() => "PMU2_U1" == Signal(view, 0, 0, 1).Name));
    }

    [Fact]
    public void ANoseCurveDrawsItsCurve()
    {
        DetailedChartView view = OpenChartArea();
        DropFromList(view, "NoseCurveListView", "Line1 nose curve");

        Assert.True(Until(() => Signal(view, 0, 0, 0).GetNumData() > 10));
        // The stand-in's samples are good, so no point is marked invalid.
        Assert.Equal(0, Signal(view, 0, 0, 0).GetNumInvalidX());
        // The operating point, the centre of the cross, lies inside the curve's axes.
        AxCTSChart chart = ((List<ChartTable>)Field(view, "chartList"))[0].Chart;
        Assert.True(Until(() => Signal(view, 0, 0, 1).GetNumData() == 5));
        Assert.InRange(Signal(view, 0, 0, 1).GetXData(2), chart.XBegin, chart.XEnd);
        Assert.InRange(Signal(view, 0, 0, 1).GetYData(2), chart.Diagram(0).YAxis(0).Begin, chart.Diagram(0).YAxis(0).End);
    }

    [Fact]
    public void ThePowerSwingOverviewShowsTheSwingingMode()
    {
        DetailedChartView view = OpenChartArea();
        Drop(view, new Label { Name = "PSROverviewChart" });
        Func<TSDIAGRAM> diagram = () => ((List<ChartTable>)Field(view, "chartList"))[0].Chart.Diagram(0);
        // The two dashed damping ratio lines (the mode may already swing at the first marker).
        Assert.True(Until(() => 2 <= diagram().NumSignals));
        // Mode1 swings for 5 s of each 20 s cycle of the sample; the marker is moved through a cycle.
        bool shown = false;
        for (int s = 0; s < 20 && !shown; s++)
        {
            dp.ChangeLocator(new LocatorInformation(now - 120 * Second, now - 120 * Second, now - (60 + s) * Second, now, now) { MouseUp = true });
            shown = Until(() => 2 < diagram().NumSignals, 2);
        }
        Assert.True(shown);
    }

    // A mode node of the PSR tree carries its two outputs (as the tree builds it from the sample configuration).
    [Fact]
    public void APSRModeNodeDrawsItsOutputs()
    {
        DetailedChartView view = OpenChartArea();
        Drop(view, new TreeNode("Mode1") { Tag = new TreeNodeTagData(new List<MeasurementTagData> { new MeasurementTagData(10, "PSR1_Mode1_Frequency", "Frequency"), new MeasurementTagData(11, "PSR1_Mode1_DampingRatio", "Damping ratio") }) });

        Assert.True(Until(() => Signal(view, 0, 0, 1).GetNumData() > 0));
        Assert.Equal(new[] { "PSR1_Mode1_Frequency", "PSR1_Mode1_DampingRatio" }, new short[] { 0, 1 }.Select(s => Signal(view, 0, 0, s).Name));
    }

    // Dropped below the diagram of the first of two charts, a measurement makes a second diagram there; the chart
    // below moves one row down.
    [Fact]
    public void ADiagramAddedToAChartFurtherUpMovesTheChartsBelowDown()
    {
        DetailedChartView view = OpenChartArea();
        DropFromList(view, "AllMeasurementListView", "PMU1_F");
        DropFromList(view, "AllMeasurementListView", "PMU1_U1");
        TableLayoutPanel table = (TableLayoutPanel)Field(view, "_detailedChartTableLayoutPanel");
        Assert.True(Until(() => 2 == ((List<ChartTable>)Field(view, "chartList")).Count && Signal(view, 1, 0, 0).GetNumData() > 0));
        Control first = table.GetControlFromPosition(0, 0), phasor = table.GetControlFromPosition(0, 1);
        DropOn(first, Select(view, "AllMeasurementListView", "PMU1_P"), first.Height - 5);

        Assert.True(Until(() => "PMU1_P" == Signal(view, 0, 1, 0).Name));
        Assert.Equal(2, table.GetRowSpan(first));
        Assert.Equal(2, table.GetRow(phasor));
        Assert.Equal(2, ((List<ChartTable>)Field(view, "chartList"))[1].Row);
        Assert.Equal("Empty", table.GetControlFromPosition(0, 3).Name);
    }

    // The grid is hidden while a chart is set up; the second chart, scrolled into view, leaves the scroll bar where the
    // rows stand, so that the arrows and the wheel go on from there.
    [Fact]
    public void TheScrollBarStaysWithTheRowsWhenASecondChartIsScrolledIntoView()
    {
        DetailedChartView view = OpenChartArea();
        forms.Last().Height = 600;
        DropFromList(view, "AllMeasurementListView", "PMU1_F");
        DropFromList(view, "AllMeasurementListView", "PMU1_U1");
        TableLayoutPanel table = (TableLayoutPanel)Field(view, "_detailedChartTableLayoutPanel");
        Assert.True(Until(() => 2 == ((List<ChartTable>)Field(view, "chartList")).Count && Signal(view, 1, 0, 0).GetNumData() > 0));

        Assert.True(0 < -table.AutoScrollPosition.Y);
        Assert.Equal(-table.AutoScrollPosition.Y, table.VerticalScroll.Value);
    }

    [Fact]
    public void AFavoriteRestoresTheCharts()
    {
        DetailedChartView view = OpenChartArea();
        DropFromList(view, "AllMeasurementListView", "PMU1_F");
        Assert.True(Until(() => Signal(view, 0, 0, 0).GetNumData() > 0));
        DropFromList(view, "AllMeasurementListView", "PMU1_U1");
        Assert.True(Until(() => Signal(view, 1, 0, 0).GetNumData() > 0));
        ((ToolStripButton)Field(view, "createDummyChartButton")).PerformClick();
        Assert.True(Until(() => 3 == ((System.Collections.IList)Field(view, "signalList")).Count));
        IChartService charts = root.Services.Get<IChartService>();
        long u1 = ((ListViewItemTagData)Select(view, "AllMeasurementListView", "PMU1_U1")[0].Tag).MeasurementId;
        charts.ReferencePhasor = u1;
        XmlDocument favorite = new XmlDocument();
        favorite.LoadXml("<Favorite/>");
        controller.Serialize(favorite);
        charts.ReferencePhasor = -1;

        foreach (Control restored in controller.Deserialize(favorite).Values)
        {
            Show(restored);
        }
        DetailedChartView again = Find<DetailedChartView>(forms.Last());
        Assert.True(Until(() => 3 == ((List<ChartTable>)Field(again, "chartList")).Count && Signal(again, 1, 0, 0).GetNumData() > 0));
        Assert.Equal("PMU1_F", Signal(again, 0, 0, 0).Name);
        Assert.Equal("PMU1_U1", Signal(again, 1, 0, 0).Name);
        Assert.Equal(u1, charts.ReferencePhasor);
    }

    // A restored chart area behind another tab is not shown yet: a favourite saved meanwhile keeps its chart, and the
    // area still brings it back once shown.
    [Fact]
    public void AFavoriteSavedBeforeARestoredChartAreaIsShownKeepsItsCharts()
    {
        DetailedChartView view = OpenChartArea();
        DropFromList(view, "AllMeasurementListView", "PMU1_F");
        Assert.True(Until(() => Signal(view, 0, 0, 0).GetNumData() > 0));
        XmlDocument favorite = new XmlDocument(), saved = new XmlDocument();
        favorite.LoadXml("<Favorite/>");
        controller.Serialize(favorite);
        Control restored = controller.Deserialize(favorite).Values.Single();

        saved.LoadXml("<Favorite/>");
        controller.Serialize(saved);
        Assert.Equal(1, saved.SelectNodes("//ChartSmartParts/ChartView//Signal").Count);
        Show(restored);
        DetailedChartView again = Find<DetailedChartView>(forms.Last());
        Assert.True(Until(() => 1 == ((List<ChartTable>)Field(again, "chartList")).Count));
        Assert.Equal("PMU1_F", Signal(again, 0, 0, 0).Name);
    }

    // Through the shell's favourite manager on the dock workspace: loading clears the dock, the chart module releases
    // the open area and restores the saved one, which is saved again.
    [Fact]
    public void LoadingAFavoriteTwiceOverOpenChartsRestoresThem()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        SiguardDockPanelWorkspace dock = new SiguardDockPanelWorkspace { Dock = DockStyle.Fill };
        Show(dock);
        FavoriteManager manager = new FavoriteManager(dock);
        favorites.On["GetIdOfSmartPart"] = a => manager.GetIdOfSmartPart((Control)a[0]);
        favorites.On["GetTypeOfSmartPart"] = a => manager.GetTypeOfSmartPart((Control)a[0]);
        manager.RegisterFavSerializer(controller);
        DetailedChartView view = OpenChartArea();
        dock.Show(forms.Last().Controls[0]);
        DropFromList(view, "AllMeasurementListView", "PMU1_F");
        Assert.True(Until(() => Signal(view, 0, 0, 0).GetNumData() > 0));
        manager.SaveFavorite("Charts");

        for (int i = 0; i < 2; i++)
        {
            manager.LoadFavorite("Charts");
            DetailedChartView again = Find<DetailedChartView>(dock);
            Assert.True(Until(() => 1 == ((List<ChartTable>)Field(again, "chartList")).Count && Signal(again, 0, 0, 0).GetNumData() > 0));
            Assert.Equal("PMU1_F", Signal(again, 0, 0, 0).Name);
            manager.SaveFavorite("Charts");
        }
    }

    [Fact]
    public void ChangedLimitsCanBeSavedAndLimitsEditedAgainOnceNoLimitViewIsOpen()
    {
        DetailedChartView view = OpenChartArea();
        ToolStripButton save = (ToolStripButton)Field(view, "finishLimitButton"), edit = (ToolStripButton)Field(view, "editLimitButton");
        view.OnLimitChangedEvent(null, new DataEventArgs<eLimitStatus>(eLimitStatus.INVALID));
        Assert.True(save.Enabled);
        view.OnLimitChangedEvent(null, new DataEventArgs<eLimitStatus>(eLimitStatus.VALID));
        Assert.False(save.Enabled || edit.Enabled);
        view.OnLimitChangedEvent(null, new DataEventArgs<eLimitStatus>(eLimitStatus.REMOVED));
        Assert.True(edit.Enabled);
    }
}
