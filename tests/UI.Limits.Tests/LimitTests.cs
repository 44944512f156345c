/*
 * Runs the measurement limit module in a CAB work item with real configuration and limit services
 * and faked data and chart services, while ChartArea plays the chart area over the event broker. A
 * test opens a curve limit view by publishing the double-click event into a deck workspace, then
 * edits grid cells. It then checks what reached the chart's limit lines, the limit editor table,
 * the fake's recorded calls and the sequence of statuses the chart area received. Saving is
 * triggered through the finish event; one test routes it through the SSI command facade to the PDP
 * configuration file beside the program.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.MeasurementLimitModule;
using Siemens.Energy.Siguard.UI.Domain.Services;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.SSIManagedWrapper;
using Xunit;

// What the chart area (UI.Domain.ChartModule) publishes and receives around the limit views.
public class ChartArea
{
    /// <summary>
    /// Every LimitChangedEvent status in arrival order. The tests compare these as whole sequences.
    /// </summary>
    public readonly List<eLimitStatus> Statuses = new List<eLimitStatus>();
    /// <summary>
    /// The last list of limit lines sent for the chart. Each update replaces it.
    /// </summary>
    public List<NewLimitData> LimitLines;

    /// <summary>
    /// Global scope lets subscribers in the limit module's own work item receive these events.
    /// </summary>
    [EventPublication("CreateCurveLimitEvent", PublicationScope.Global)]
    public event EventHandler<DataEventArgs<LimitInfoViewData>> CreateCurveLimitEvent;

    [EventPublication("CallLimitEditorEvent", PublicationScope.Global)]
    public event EventHandler<EventArgs> CallLimitEditorEvent;

    [EventPublication("FinishCurveLimitEvent", PublicationScope.Global)]
    public event EventHandler<EventArgs> FinishCurveLimitEvent;

    [EventSubscription("LimitChangedEvent")]
    public void OnLimitChanged(object sender, DataEventArgs<eLimitStatus> e) { Statuses.Add(e.Data); }

    [EventSubscription("UpdateChartLimitEvent")]
    public void OnUpdateChartLimit(object sender, DataEventArgs<List<NewLimitData>> e) { LimitLines = e.Data; }

    public void DoubleClickCurve(DeckWorkspace workspace, long id = 3)
    {
        // The view opens in the passed workspace. The id picks the measurement and defaults to 3.
        LimitInfoViewData data = new LimitInfoViewData { LimitViewWorkspace = workspace, Id = id, UnitName = "Hz", Class = eChannelDataClass.CLASS_A };
        CreateCurveLimitEvent(this, new DataEventArgs<LimitInfoViewData>(data));
    }

    public void EditLimits() { CallLimitEditorEvent(this, EventArgs.Empty); }

    /// <summary>
    /// The passed control becomes the event's sender.
    /// </summary>
    public void SaveAllChangedLimits(Control area) { FinishCurveLimitEvent(area, EventArgs.Empty); }
}

// The limit module on the limit service (UI.Domain.Services.LimitService) and the sample configuration (UI.Domain.Services.ConfigurationService; PMU1_F: High2 50.2 on, Low2 49.8
// off), with the charts and the PDP server as fakes. Row 1 of a curve limit view is Max2, row 4 Min2.
public class LimitTests : IDisposable
{
    readonly WorkItem root = new WorkItem();
    readonly Fake<IDPService> dp = new Fake<IDPService>();
    readonly Fake<IChartService> charts = new Fake<IChartService>();
    readonly ChartArea chartArea = new ChartArea();
    readonly WindowWorkspace windows = new WindowWorkspace(null);
    readonly Form form = new Form();
    readonly DeckWorkspace workspace = new DeckWorkspace();

    public LimitTests()
    {
        // Whatever id is asked for, the fake returns the configured measurement with ID 3.
        charts.On["GetMeasurement"] = a => root.Services.Get<IConfigurationService>().ChartMeasurementList.Where(m => 3 == m.ID).ToList();
        charts.On["GetMeasurementClass"] = a => eChannelDataClass.CLASS_A;
        root.Services.Add<IDPService>(dp.Object);
        root.Services.Add<IChartService>(charts.Object);
        // The fakes are added first so that they exist when AddNew builds the configuration and
        // limit services.
        root.Services.AddNew<ConfigurationService, IConfigurationService>();
        root.Services.AddNew<LimitService, ILimitService>();
        root.Workspaces.Add(windows, WorkspaceNames.ModalWindows);
        // Adding the chart area to the work item wires its publications and subscriptions into the
        // event broker.
        root.Items.Add(chartArea, null);
        root.WorkItems.AddNew<ControlledWorkItem<ModuleController>>().Controller.Run();
        form.Controls.Add(workspace);
        // The deck workspace, where curve limit views open, sits on a shown form.
        form.Show();
    }

    public void Dispose()
    {
        // xUnit calls Dispose after each test. ToList copies the smart parts first, because
        // closing removes them from the workspace.
        windows.SmartParts.ToList().ForEach(windows.Close);
        form.Dispose();
    }

    static T Find<T>(Control parent) where T : Control
    {
        // Searches depth first: a child is taken if it is a T, otherwise its own children are
        // searched. Returns null if there is none.
        return parent.Controls.OfType<Control>().Select(c => c as T ?? Find<T>(c)).FirstOrDefault(c => c != null);
    }

    DataGridView OpenCurveLimits(long id = 3)
    {
        chartArea.DoubleClickCurve(workspace, id);
        // The view opened by the event becomes the deck's active smart part.
        return Find<DataGridView>((Control)workspace.ActiveSmartPart);
    }

    [Fact]
    public void CurveLimitsShowTheConfigurationAndAnEditReachesChartTablePdpAndIsSaved()
    {
        DataGridView curve = OpenCurveLimits();
        // Column 1 holds the on flag and column 2 the value text.
        Assert.Equal(new object[] { true, "50.2" }, new[] { curve[1, 1].Value, curve[2, 1].Value });
        Assert.Equal(new object[] { false, "49.8" }, new[] { curve[1, 4].Value, curve[2, 4].Value });
        Assert.Equal(50.2, chartArea.LimitLines.Single(l => l.LimitType == eLimitType.HIGH_2).NewValue);
        chartArea.EditLimits();
        DataGridView table = Find<DataGridView>((Control)windows.SmartParts.Single());

        curve[2, 1].Value = "50.1";
        // The edited cell turns orange, and the chart then gets only the changed line.
        Assert.Equal(Color.Orange, curve[2, 1].Style.BackColor);
        Assert.Equal(50.1, chartArea.LimitLines.Single().NewValue);
        // The new value goes live to the PDP for measurement 3 at once, before any save.
        Assert.Equal(new object[] { 3L, 50.1 }, new[] { dp.Last("UpdateDynamicLimit")[0], ((ILimitData)dp.Last("UpdateDynamicLimit")[1]).Value });
        DataGridViewRow listed = table.Rows.Cast<DataGridViewRow>().Single(r => "Max2" == (string)r.Cells[2].Value);
        // The editor row lists the name, unit, limit, on flag and new value, followed by the
        // configured state and value.
        Assert.Equal(new object[] { "PMU1_F", "Hz", "Max2", true, "50.1", "on 50.2" }, listed.Cells.Cast<DataGridViewCell>().Select(c => c.Value));
        Assert.Equal(Color.Orange, listed.DefaultCellStyle.BackColor);

        // the service reuses its list after each call, so it is read at once
        List<(long, eLimitType, double)> persisted = null;
        dp.On["PersistDynamicLimit"] = a => persisted = ((List<ILimitData>)a[1]).Select(l => ((long)a[0], l.Type, l.Value)).ToList();
        chartArea.SaveAllChangedLimits(form);
        Assert.Equal(new[] { (3L, eLimitType.HIGH_2, 50.1) }, persisted);
        // Only the edited HIGH_2 was persisted. The chart area saw the statuses in exactly this
        // order.
        Assert.Equal(new[] { eLimitStatus.Clean, eLimitStatus.Clean, eLimitStatus.INVALID, eLimitStatus.VALID }, chartArea.Statuses.ToArray());
    }

    // While the limit editor is open, no chart area opens a curve limit view (any status but REMOVED ends it there);
    // an edit not saved yet stays changed.
    [Fact]
    public void TheLimitEditorEndsLimitEditingInTheChartAreas()
    {
        OpenCurveLimits()[2, 1].Value = "50.1";
        // Closing the curve view reports REMOVED. The editor then reports Dirty because the 50.1
        // edit is still unsaved.
        workspace.Close(workspace.ActiveSmartPart);
        Assert.Equal(eLimitStatus.REMOVED, chartArea.Statuses.Last());
        chartArea.EditLimits();
        Assert.Equal(eLimitStatus.Dirty, chartArea.Statuses.Last());
    }

    [Fact]
    public void ReopenedCurveLimitsMergeTheEditsIntoTheConfiguredLimits()
    {
        OpenCurveLimits()[2, 1].Value = "50.1";
        Find<ToolStrip>((Control)workspace.ActiveSmartPart).Items[0].PerformClick();
        workspace.Close(workspace.ActiveSmartPart);
        Assert.Equal(eLimitStatus.REMOVED, chartArea.Statuses.Last());

        DataGridView curve = OpenCurveLimits();
        // the edit can be saved from any chart area, also one opened since
        Assert.Equal(eLimitStatus.Dirty, chartArea.Statuses.Last());
        // and a cell left unchanged here does not turn "Save all changed limits" off
        curve.CurrentCell = curve[2, 4];
        // Entering and leaving edit mode without a change also ends cell editing for the chart
        // service.
        curve.BeginEdit(false);
        curve.EndEdit();
        Assert.Equal(false, charts.Last("CellEditActive")[0]);
        // Row 1 shows the kept edit and row 4 the configured value, while the tooltip keeps the
        // configured 50.2.
        Assert.Equal(new object[] { "50.1", "49.8" }, new[] { curve[2, 1].Value, curve[2, 4].Value });
        Assert.Contains("50.2", curve[2, 1].ToolTipText);
        Assert.Equal(50.1, chartArea.LimitLines.Single(l => l.LimitType == eLimitType.HIGH_2).NewValue);
    }

    [Fact]
    public void SavedLimitsAreNoLongerChangedWhenTheCurveLimitsOpenAgain()
    {
        OpenCurveLimits()[2, 1].Value = "50.1";
        // The data service fake persists nothing, so after the save the reopened view shows the
        // configured 50.2, no longer orange.
        chartArea.SaveAllChangedLimits(form);
        workspace.Close(workspace.ActiveSmartPart);
        Assert.Equal(eLimitStatus.REMOVED, chartArea.Statuses.Last());
        DataGridView curve = OpenCurveLimits();
        Assert.Equal("50.2", curve[2, 1].Value);
        Assert.NotEqual(Color.Orange, curve[2, 1].Style.BackColor);
    }

    // With the PDP server (DPService's PersistDynamicLimit: the SSI wrapper's SetLimit on the stand-in), a saved limit is
    // written into the configuration beside the program, which the limit service reads again.
    [Fact]
    public void SavedLimitsAreReadBackFromThePdpServersConfiguration()
    {
        // The file is read first so that the finally block can write it back unchanged.
        string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PDP_Config.xml"), configured = File.ReadAllText(config);
        Fake<IxSsiCommandClient> client = new Fake<IxSsiCommandClient>();
        // A real command facade runs on a fake client, whose recorded OnCommandFinished calls show
        // when SetLimit's command has ended.
        IxSsiCommandFacade pdp = new SsiManagedObjectFactory("127.0.0.1", 4711).GetCommandFacade(client.Object);
        dp.On["PersistDynamicLimit"] = a => pdp.SetLimit((long)a[0], (List<ILimitData>)a[1]);
        try
        {
            OpenCurveLimits()[2, 1].Value = "50.1";
            chartArea.SaveAllChangedLimits(form);
            workspace.Close(workspace.ActiveSmartPart);
            // Waits up to 50 × 50 ms for the command to finish before the limits are read again.
            for (int i = 0; i < 50 && client.Count("OnCommandFinished") == 0; i++)
                Thread.Sleep(50);
            DataGridView curve = OpenCurveLimits();
            // The saved 50.1 is now part of the configuration, so it shows without the changed
            // color.
            Assert.Equal("50.1", curve[2, 1].Value);
            Assert.NotEqual(Color.Orange, curve[2, 1].Style.BackColor);
        }
        finally
        {
            File.WriteAllText(config, configured);
        }
    }

    // "Save calculated signals": the limit service reports the limits left; the chart area then removes the formula's
    // curve limit view, if open.
    [Fact]
    public void SavingAFormulasCalculatedSignalsGivesLimitEditingBack()
    {
        ILimitService limits = root.Services.Get<ILimitService>();
        // With no view open for measurement 7, the chart area receives Clean and then REMOVED.
        limits.FinishLimitValuesForClassC(7);
        Assert.Equal(new[] { eLimitStatus.Clean, eLimitStatus.REMOVED }, chartArea.Statuses.ToArray());
        OpenCurveLimits();
        // With the view of measurement 3 open, only Clean arrives. REMOVED follows once that view
        // is closed.
        limits.FinishLimitValuesForClassC(3);
        Assert.Equal(eLimitStatus.Clean, chartArea.Statuses.Last());
        workspace.Close(workspace.ActiveSmartPart);
        Assert.Equal(eLimitStatus.REMOVED, chartArea.Statuses.Last());
    }

    // PMU2_F has no configured limits: each of its rows gets a place holder, so an edit of Min1 (row 3) is saved too.
    [Fact]
    public void MinOneOfAMeasurementWithoutLimitsIsSaved()
    {
        DataGridView curve = OpenCurveLimits(5);
        curve[2, 3].Value = "49.9";
        Assert.Equal(Color.Orange, curve[2, 3].Style.BackColor);
        List<(eLimitType, double)> persisted = null;
        // Only the type and value are kept, copied at once as in the first test.
        dp.On["PersistDynamicLimit"] = a => persisted = ((List<ILimitData>)a[1]).Select(l => (l.Type, l.Value)).ToList();
        chartArea.SaveAllChangedLimits(form);
        Assert.Contains((eLimitType.LOW_1, 49.9), persisted);
    }

    [Fact]
    public void NonNumericLimitTextRevertsAndChangesNothing()
    {
        DataGridView curve = OpenCurveLimits();
        // A comma is not taken as a decimal separator. The cell falls back to 50.2, no live update
        // goes out, and no status follows the Clean received on opening.
        curve[2, 1].Value = "50,1";
        Assert.Equal("50.2", curve[2, 1].Value);
        Assert.Equal(0, dp.Count("UpdateDynamicLimit"));
        Assert.Equal(new[] { eLimitStatus.Clean }, chartArea.Statuses.ToArray());
    }
}
