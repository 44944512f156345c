using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.UI.Domain.AlarmEventModule;
using Siemens.Energy.Siguard.UI.Domain.Services;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.Services;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.UI;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

// WinForms under Mono must not build windows on two threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The module as the shell loads it: toolbar, dock workspace, favourites and the alarm event service
// on a stand-in event provider.
public class AlarmEventTests : IDisposable
{
    readonly WorkItem root = new WorkItem();
    readonly Form shell = new Form();
    readonly ToolStrip toolbar = new ToolStrip();
    readonly SiguardDockPanelWorkspace workspace = new SiguardDockPanelWorkspace { Dock = DockStyle.Fill };
    readonly Fake<IxEventDataProvider> provider = new Fake<IxEventDataProvider>();
    readonly FavoriteManager favorites;

    public AlarmEventTests()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        shell.Controls.Add(workspace);
        shell.Controls.Add(toolbar);
        shell.Show();
        favorites = new FavoriteManager(workspace);
        root.Workspaces.Add(workspace, "DockingWorkspace");
        root.UIExtensionSites.RegisterSite("MainToolbar", toolbar);
        root.Services.AddNew<WorkspaceLocatorService, IWorkspaceLocatorService>();
        Fake<IDPService> dp = new Fake<IDPService>();
        dp.On["GetEventDataProvider"] = a => provider.Object;
        root.Services.Add<IDPService>(dp.Object);
        root.Services.AddNew<AlarmEventService, IAlarmEventService>();
        Fake<IShellService> shellService = new Fake<IShellService>();
        shellService.On["get_FavoriteManager"] = a => favorites;
        shellService.On["ShowInDockWorkspace"] = a => { workspace.Show(a[0]); return null; };
        root.Services.Add<IShellService>(shellService.Object);
        root.Items.AddNew<Module>().Load();
    }

    public void Dispose()
    {
        shell.Dispose();
    }

    ToolStripItem Button(string text)
    {
        return toolbar.Items.Cast<ToolStripItem>().Single(i => i.Text == text);
    }

    // Clicks the toolbar button; gives the grid of the new list and its presenter, as the service saw it.
    AlarmEventList Open(string button, out IxEventPresentationCallback presenter)
    {
        int before = provider.Count("Subscribe");
        Button(button).PerformClick();
        Application.DoEvents();
        presenter = (IxEventPresentationCallback)provider.Calls.Last(c => c.Key == "Subscribe" && !(c.Value[0] is AlarmIndicator)).Value[0];
        Control view = workspace.SmartParts.Cast<Control>().Last();
        return view.Controls.OfType<AlarmEventList>().Single();
    }

    static IxEventData Event(long time, long id, string name)
    {
        return new EventData { Time = time, ElementId = id, ElementName = name };
    }

    static IxEventDataContainer Events(params IxEventData[] events)
    {
        EventDataContainer container = new EventDataContainer();
        foreach (IxEventData e in events) container.AddEvent(e);
        return container;
    }

    static IxEventDataPresentationContainer Batch(IxEventDataContainer all, IxEventDataContainer added, IxEventDataContainer deleted)
    {
        Fake<IxEventDataPresentationContainer> batch = new Fake<IxEventDataPresentationContainer>();
        batch.On["get_AllEvents"] = a => all;
        batch.On["get_AddEvents"] = a => added;
        batch.On["get_DelEvents"] = a => deleted;
        batch.On["get_DeleteTimeRange"] = a => new TimeRange[0];
        return batch.Object;
    }

    static object[] Column(AlarmEventList grid, int column, bool visibleOnly = false)
    {
        return grid.Rows.Cast<DataGridViewRow>().Skip(1).Where(r => r.Visible || !visibleOnly).Select(r => r.Cells[column].Value).ToArray();
    }

    [Fact]
    public void AnAlarmListShowsItsEventsNewestFirstFollowsChangesAndLeavesTheServiceWhenClosed()
    {
        IxEventPresentationCallback presenter;
        AlarmEventList grid = Open("Open alarm", out presenter);
        Assert.Equal(eEventSubscriptionType.eAlarms, provider.Last("Subscribe")[1]);
        IxEventData second = Event(200, 8, "B");
        presenter.OnReceive(Batch(Events(Event(100, 7, "A"), second), null, null), false);
        Assert.Equal(new object[] { 200L, 100L }, Column(grid, 0));
        Assert.Equal(new object[] { "8", "7" }, Column(grid, 2));
        Assert.Equal(new object[] { "B", "A" }, Column(grid, 3));

        presenter.OnReceive(Batch(null, Events(Event(300, 9, "C")), Events(second)), false);
        Assert.Equal(new object[] { 300L, 100L }, Column(grid, 0));

        workspace.Close(grid.Parent);
        Assert.Same(presenter, provider.Last("Unsubscribe")[0]);
    }

    [Fact]
    public void AListMovedToAnotherPaneStaysSubscribedOnce()
    {
        IxEventPresentationCallback presenter;
        AlarmEventList grid = Open("Open events", out presenter);
        ((DockContent)grid.Parent.Parent).DockHandler.DockState = DockState.Document;
        Application.DoEvents();
        Assert.Equal(1, provider.Calls.Count(c => c.Key == "Subscribe" && c.Value[0] == presenter));
    }

    [Fact]
    public void AFilterHidesTheRowsOfOtherValuesAlsoWhenTheyArriveLater()
    {
        IxEventPresentationCallback presenter;
        AlarmEventList grid = Open("Open events", out presenter);
        presenter.OnReceive(Batch(Events(Event(100, 7, "A"), Event(200, 8, "B"), Event(300, 7, "A")), null, null), false);
        // Picked in the filter's drop-down: the filter applies and the list is busy no more.
        grid.CurrentCell = grid.Rows[0].Cells[3];
        grid.BeginEdit(false);
        ComboBox filter = (ComboBox)grid.EditingControl;
        filter.SelectedItem = "A";
        typeof(ComboBox).GetMethod("OnDropDownClosed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(filter, new object[] { EventArgs.Empty });
        Assert.Equal(new object[] { 300L, 100L }, Column(grid, 0, true));
        Assert.Equal(false, provider.Last("SetClientBusy")[1]);
        presenter.OnReceive(Batch(null, Events(Event(400, 8, "B")), Events()), false);
        Assert.Equal(new object[] { 300L, 100L }, Column(grid, 0, true));
        grid.Rows[0].Cells[3].Value = "";
        Assert.Equal(4, Column(grid, 0, true).Length);
    }

    [Fact]
    public void AFilteredListClosesAfterItsSelectedLastRowWasDeleted()
    {
        IxEventPresentationCallback presenter;
        AlarmEventList grid = Open("Open events", out presenter);
        IxEventData oldest = Event(100, 9, "A");
        presenter.OnReceive(Batch(Events(Event(300, 7, "A"), Event(200, 8, "B"), oldest), null, null), false);
        grid.Rows[0].Cells[3].Value = "A";
        grid.CurrentCell = grid.Rows[3].Cells[3];
        presenter.OnReceive(Batch(null, Events(), Events(oldest)), false);
        Exception thrown = null;
        ThreadExceptionEventHandler handler = (s, e) => thrown = e.Exception;
        Application.ThreadException += handler;
        workspace.Close(grid.Parent);
        Application.ThreadException -= handler;
        Assert.Null(thrown);
    }

    [Fact]
    public void AFilteredListCompletesTheUpdatesAfterItsSelectedLastRowWasDeleted()
    {
        IxEventPresentationCallback presenter;
        AlarmEventList grid = Open("Open events", out presenter);
        IxEventData hidden = Event(200, 8, "B"), oldest = Event(100, 9, "A");
        presenter.OnReceive(Batch(Events(Event(300, 7, "A"), hidden, oldest), null, null), false);
        grid.Rows[0].Cells[3].Value = "A";
        grid.CurrentCell = grid.Rows[3].Cells[3];
        presenter.OnReceive(Batch(null, Events(Event(400, 10, "A")), Events(oldest)), false);
        presenter.OnReceive(Batch(null, Events(Event(500, 11, "A")), Events(hidden)), false);
        Assert.Equal(new object[] { 500L, 400L, 300L }, Column(grid, 0));
        Assert.Equal(false, provider.Last("SetClientBusy")[1]);
    }

    [Fact]
    public void ANarrowedListScrolledToItsEndShowsAllItsRows()
    {
        shell.Size = new Size(800, 600);
        IxEventPresentationCallback presenter;
        AlarmEventList grid = Open("Open events", out presenter);
        IxEventData[] events = Enumerable.Range(1, 40).Select(i => Event(i * 1000L, i, "A")).ToArray();
        presenter.OnReceive(Batch(Events(events), null, null), false);
        // The thumb dragged to the end.
        ScrollBar bar = grid.Controls.OfType<VScrollBar>().Single();
        bar.Value = bar.Maximum - bar.LargeChange + 1;
        typeof(ScrollBar).GetMethod("OnScroll", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(bar, new object[] { new ScrollEventArgs(ScrollEventType.ThumbPosition, bar.Value) });
        presenter.OnReceive(Batch(null, Events(), Events(events.Take(37).ToArray())), false);
        Assert.Equal(4, grid.RowCount);
        Assert.Equal(grid.RowCount, grid.DisplayedRowCount(false));
    }

    [Fact]
    public void EachClickOnTheTimeHeaderTurnsTheOrderAndKeepsTheFilterRowFirst()
    {
        IxEventPresentationCallback presenter;
        AlarmEventList grid = Open("Open alarm", out presenter);
        presenter.OnReceive(Batch(Events(Event(100, 7, "A"), Event(300000000000, 8, "B"), Event(200000000000, 9, "C")), null, null), false);
        DataGridViewCellMouseEventArgs click = new DataGridViewCellMouseEventArgs(0, -1, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
        System.Reflection.MethodInfo onClick = typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        onClick.Invoke(grid, new object[] { click });
        Assert.Equal(new object[] { 100L, 200000000000L, 300000000000L }, Column(grid, 0));
        onClick.Invoke(grid, new object[] { click });
        Assert.Equal(new object[] { 300000000000L, 200000000000L, 100L }, Column(grid, 0));
        Assert.Null(grid.Rows[0].Cells[0].Value);
    }

    [Fact]
    public void RowsAddedToAListInTimeOrderGoInTheirPlace()
    {
        DataGridViewCellMouseEventArgs click = new DataGridViewCellMouseEventArgs(0, -1, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
        foreach (string button in new[] { "Open events", "Open alarm" })
        {
            IxEventPresentationCallback presenter;
            AlarmEventList grid = Open(button, out presenter);
            presenter.OnReceive(Batch(Events(Event(100, 1, "A"), Event(200, 2, "A"), Event(300, 3, "A")), null, null), false);
            typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { click });
            presenter.OnReceive(Batch(null, Events(Event(250, 5, "A"), Event(200, 6, "A")), Events()), false);
            Assert.Equal(new object[] { 100L, 200L, 200L, 250L, 300L }, Column(grid, 0));
        }
    }

    [Fact]
    public void ARightClickOnAColumnHeaderShowsTheColumnMenuAtThePointer()
    {
        IxEventPresentationCallback presenter;
        AlarmEventList grid = Open("Open alarm", out presenter);
        Cursor.Position = grid.PointToScreen(new Point(150, 10));
        DataGridViewCellMouseEventArgs click = new DataGridViewCellMouseEventArgs(1, -1, 50, 10, new MouseEventArgs(MouseButtons.Right, 1, 50, 10, 0));
        typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { click });
        ContextMenuStrip menu = grid.Columns[1].HeaderCell.ContextMenuStrip;
        Assert.True(menu.Visible);
        Assert.Equal(Cursor.Position, menu.Location);
        menu.Close();
    }

    [Fact]
    public void RowsLaterThanTheLocatorAreGreyed()
    {
        IxEventPresentationCallback presenter;
        AlarmEventList grid = Open("Open events", out presenter);
        presenter.OnReceive(Batch(Events(Event(100, 7, "A"), Event(200, 8, "B")), null, null), false);
        LocatorInformation locator = new LocatorInformation(0L, 50L, 150L, 250L, 300L) { MouseUp = true };
        ((EventListViewPresenter)presenter).OnLocatorChange(this, new DataEventArgs<LocatorInformation>(locator));
        Assert.Equal(new object[] { presenter, 50L, 250L, 200L }, provider.Last("SetShownRange"));
        Assert.Equal(new[] { false, true }, grid.Rows.Cast<DataGridViewRow>().Skip(1).Select(r => ((AlarmEventListRow)r).Enabled));
        Assert.Equal(SystemColors.GrayText, grid.Rows[1].Cells[3].Style.ForeColor);
    }

    [Fact]
    public void AFavouriteRestoresBothListsWithTheirColumnsAndFilters()
    {
        IxEventPresentationCallback presenter;
        AlarmEventList alarms = Open("Open alarm", out presenter);
        AlarmEventList events = Open("Open events", out presenter);
        alarms.Columns["Message"].Visible = false;
        events.Columns["Name"].Width = 123;
        events.Rows[0].Cells["Name"].Value = "A";
        favorites.SaveFavorite("Shift");
        favorites.LoadFavorite("Shift");
        Assert.True(alarms.IsDisposed && events.IsDisposed);
        AlarmEventList[] restored = workspace.SmartParts.Cast<Control>().OrderBy(v => v.GetType().Name).Select(v => v.Controls.OfType<AlarmEventList>().Single()).ToArray();
        Assert.Equal(2, restored.Length);
        Assert.False(restored[0].Columns["Message"].Visible);
        Assert.Equal(123, restored[1].Columns["Name"].Width);
        Assert.Equal("A", restored[1].Rows[0].Cells["Name"].Value);
    }

    [Fact]
    public void ANewAlarmTurnsTheAlarmButtonRedUntilAnAlarmListOpens()
    {
        ToolStripItem button = Button("Open alarm");
        Color initial = button.BackColor;
        IxEventPresentationCallback indicator = null;
        for (int i = 0; i < 100 && indicator == null; i++)
        {
            Thread.Sleep(20);
            indicator = provider.Calls.Select(c => c.Value[0]).OfType<AlarmIndicator>().FirstOrDefault();
        }
        indicator.OnReceive(Batch(Events(Event(100, 7, "A")), null, null), false);
        Assert.Equal(initial, button.BackColor);
        indicator.OnReceive(Batch(null, Events(Event(200, 8, "B")), Events()), false);
        Assert.Equal(Color.Red, button.BackColor);

        IxEventPresentationCallback presenter;
        Open("Open alarm", out presenter);
        Assert.Equal(initial, button.BackColor);
    }
}
