/*
 * Builds the PSR module's services and controller on a fresh root work item and checks the tree
 * view they produce. Shell, data-provider and PSS services are fakes, and configuration and PSR
 * services are real. Trees are opened through the controller's menu handler and hosted in plain
 * forms by the faked dock workspace. The tests cover which nodes appear and which measurement ids
 * each node carries, and how incoming power-swing events set the node images. They also check that
 * favourites save and restore each open tree's expanded nodes and name display, even for a
 * restored tree not yet shown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.UI.Domain.PSRModule;
using Siemens.Energy.Siguard.UI.Domain.PSRModule.Types;
using Siemens.Energy.Siguard.UI.Domain.Services;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Xunit;

// A second, unnamed mode of the sample configuration's Job1, without outputs.
class UnnamedMode : PSRMode
{
    /// <summary>
    /// Id 104 follows the job (102) and Mode1 (103), so events can target this mode separately; the
    /// empty name makes the tree label it by its frequency range.
    /// </summary>
    public UnnamedMode()
    {
        _modeId = 104;
        _modeName = string.Empty;
        _minFrequency = 0.2;
        _maxFrequency = 0.5;
        _outputs = new List<IPSROutput>();
    }
}

// The PSR module on the sample configuration (PSR1 / Job1 id 102 / Mode1 id 103; results 9-11); trees are shown in forms.
public class PSRTreeTests
{
    readonly WorkItem root = new WorkItem();
    /// <summary>
    /// Kept as a field so a test can set GetIdOfSmartPart before serializing a favourite.
    /// </summary>
    readonly Fake<IxFavManager> favorites = new Fake<IxFavManager>();
    readonly PSRService psr;
    readonly ModuleController controller;

    public PSRTreeTests()
    {
        // The fakes are registered before the real configuration and PSR services are built, so
        // those are available when the real services resolve their dependencies.
        Fake<IDPService> dp = new Fake<IDPService>();
        dp.On["GetEventDataProvider"] = a => new Fake<IxEventDataProvider>().Object;
        Fake<IPSSService> pss = new Fake<IPSSService>();
        pss.On["get_LocatorInfo"] = a => new LocatorInformation(0L, 0L, 0L, 0L, 0L);
        Fake<IShellService> shell = new Fake<IShellService>();
        shell.On["get_FavoriteManager"] = a => favorites.Object;
        // Each view is hosted in a new shown form, so it gets a handle and FindForm later returns
        // a form the tests can close.
        shell.On["ShowInDockWorkspace"] = a => { Form form = new Form(); form.Controls.Add((Control)a[0]); form.Show(); return null; };
        root.Services.Add<IDPService>(dp.Object);
        root.Services.Add<IPSSService>(pss.Object);
        root.Services.Add<IShellService>(shell.Object);
        root.Services.AddNew<ConfigurationService, IConfigurationService>();
        psr = root.Services.AddNew<PSRService, IPSRService>();
        controller = root.WorkItems.AddNew<ControlledWorkItem<ModuleController>>().Controller;
    }

    PSRTreeView OpenTree()
    {
        // Calls the menu handler directly with null sender and arguments. Last takes the tree at
        // the end of the smart-part order, which need not be the newest once a tree has been
        // closed.
        controller.OnOpenPSRTree(null, null);
        return controller.WorkItem.SmartParts.FindByType<PSRTreeView>().Last();
    }

    static TreeView Tree(Control view)
    {
        // Searches all nested controls by name and takes the first match; it throws if the view
        // holds no such tree.
        return (TreeView)view.Controls.Find("treeViewTreeView", true)[0];
    }

    static List<long> Ids(TreeNode node)
    {
        // The node tag carries the measurements a drag from this node delivers, reduced here to
        // their ids.
        return ((TreeNodeTagData)node.Tag).Measurements.Select(m => m.MeasurementId).ToList();
    }

    static EventDataContainer Events(params KeyValuePair<long, eEventIncidence>[] events)
    {
        // Each (element id, incidence) pair becomes one appearing event at time 1000. With no
        // pairs the container is empty, which clears every level.
        EventDataContainer container = new EventDataContainer();
        foreach (KeyValuePair<long, eEventIncidence> e in events)
        {
            container.AddEvent(new EventData { Time = 1000, ElementId = e.Key, Incidence = e.Value, Transition = eEventTransition.Appearing });
        }
        return container;
    }

    static KeyValuePair<long, eEventIncidence> Event(long mode, eEventIncidence incidence)
    {
        return new KeyValuePair<long, eEventIncidence>(mode, incidence);
    }

    [Fact]
    public void TheTreeShowsTheConfiguredJobsModesAndOutputsWithTheirMeasurementsAsDragData()
    {
        TreeView tree = Tree(OpenTree());

        TreeNode job = tree.Nodes.Cast<TreeNode>().Single();
        // The job's own output comes before its mode.
        Assert.Equal(new[] { "Active power", "Mode1" }, job.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal(new List<long> { 9 }, Ids(job.Nodes[0]));
        TreeNode mode = job.Nodes[1];
        Assert.Equal(new[] { "Frequency", "Damping ratio" }, mode.Nodes.Cast<TreeNode>().Select(n => n.Text));
        // The mode node carries the ids of all its outputs, 10 and 11, while the damping-ratio
        // child carries only 11.
        Assert.Equal(new List<long> { 10, 11 }, Ids(mode));
        Assert.Equal(new List<long> { 11 }, Ids(mode.Nodes[1]));
        Assert.Equal(tree.ImageList.Images.IndexOfKey("PSRCurve.png"), mode.Nodes[0].ImageIndex);
        // Without any event the mode shows image 0, the same image an empty event container
        // restores.
        Assert.Equal(0, mode.ImageIndex);
    }

    [Fact]
    public void ModesShowTheirPowerSwingLevelAndTheJobTheHighestOfItsModes()
    {
        // The mode is added to the configuration before the tree opens, so it appears as the job's
        // third child.
        root.Services.Get<IConfigurationService>().PSRApplicationDataList.PSRList[0].Jobs[0].Modes.ModeList.Add(new UnnamedMode());
        TreeView tree = Tree(OpenTree());
        TreeNode job = tree.Nodes[0], mode1 = job.Nodes[1], mode2 = job.Nodes[2];
        Assert.Equal("0.20000 ... 0.50000 Hz", mode2.Text);

        // A distinct swing on Mode1 gives image 2 and a critical swing on the unnamed mode gives
        // 3. The job takes 3, the higher of its modes.
        psr.OnReceiveEvent(Events(Event(103, eEventIncidence.ePSRDistinctPowerSwing), Event(104, eEventIncidence.ePSRCriticalPowerSwing)));
        Assert.Equal(new[] { 3, 2, 3 }, new[] { job, mode1, mode2 }.Select(n => n.ImageIndex));

        // the critical swing of the second mode is gone: the job falls back to the first mode's level
        psr.OnReceiveEvent(Events(Event(103, eEventIncidence.ePSRDistinctPowerSwing)));
        // Each container replaces the previous levels, so the unnamed mode, absent here, drops
        // back to 0.
        Assert.Equal(new[] { 2, 2, 0 }, new[] { job, mode1, mode2 }.Select(n => n.ImageIndex));

        psr.OnReceiveEvent(Events(Event(103, eEventIncidence.ePSRUndampedCriticalPowerSwing)));
        Assert.Equal(new[] { 4, 4 }, new[] { job, mode1 }.Select(n => n.ImageIndex));
        psr.OnReceiveEvent(Events());
        // An empty container resets both the mode and the job to image 0.
        Assert.Equal(new[] { 0, 0 }, new[] { job, mode1 }.Select(n => n.ImageIndex));
    }

    [Fact]
    public void AFavoriteRestoresEachOpenTreesExpandedNodesAndMeasurementNames()
    {
        PSRTreeView closed = OpenTree();
        OpenTree();
        // Closing a tree's form before opening the next one exercises the smart-part ordering
        // described below.
        closed.FindForm().Close();
        // the new tree takes the closed one's place among the smart parts, ahead of the other tree
        PSRTreeView view = OpenTree();
        TreeView tree = Tree(view);
        tree.Nodes[0].Expand();
        ((ToolStrip)view.Controls.Find("treeViewToolStrip", true)[0]).Items["showNamesButton"].PerformClick();
        // With names shown, the output node shows its measurement name instead of "Active power".
        Assert.Equal("PSR1_Job1_P", tree.Nodes[0].Nodes[0].Text);
        // The fake favourite manager gives this view id 5 and every other tree id 2; these ids
        // become the keys of the deserialized result.
        favorites.On["GetIdOfSmartPart"] = a => a[0] == view ? 5 : 2;

        XmlDocument favorite = new XmlDocument();
        favorite.AppendChild(favorite.CreateElement("Favorite"));
        controller.Serialize(favorite);
        Dictionary<long, Control> restored = controller.Deserialize(favorite);
        Assert.Equal(new long[] { 2, 5 }, restored.Keys.OrderBy(k => k));
        // The restored trees are put into a shown form, because a restored tree applies its saved
        // settings only once shown.
        Form form = new Form();
        form.Controls.AddRange(restored.Values.ToArray());
        form.Show();

        TreeView restoredTree = Tree(restored[5]);
        Assert.True(restoredTree.Nodes[0].IsExpanded);
        Assert.Equal("PSR1_Job1_P", restoredTree.Nodes[0].Nodes[0].Text);
        Assert.Equal("Mode1", restoredTree.Nodes[0].Nodes[1].Text);
        // Only the tree saved under id 5 was expanded, so the other one comes back collapsed.
        Assert.False(Tree(restored[2]).Nodes[0].IsExpanded);
    }

    // A restored tree behind another tab is not shown yet: a favourite saved meanwhile keeps its settings, and the tree
    // still brings them back once shown.
    [Fact]
    public void AFavoriteSavedBeforeARestoredTreeIsShownKeepsItsSettings()
    {
        PSRTreeView view = OpenTree();
        Tree(view).Nodes[0].Expand();
        ((ToolStrip)view.Controls.Find("treeViewToolStrip", true)[0]).Items["showNamesButton"].PerformClick();
        // Only one tree is open, so a constant id suffices.
        favorites.On["GetIdOfSmartPart"] = a => 1;
        XmlDocument favorite = new XmlDocument(), saved = new XmlDocument();
        favorite.LoadXml("<Favorite/>");
        controller.Serialize(favorite);
        // The original view is closed before restoring, so the restored tree is the only open tree
        // when saving again.
        view.FindForm().Close();
        Control restored = controller.Deserialize(favorite).Values.Single();

        saved.LoadXml("<Favorite/>");
        controller.Serialize(saved);
        // The second save happens while the restored tree is still unshown, so it must write the
        // same settings it was restored with.
        Assert.Equal(favorite.OuterXml, saved.OuterXml);
        Form form = new Form();
        form.Controls.Add(restored);
        form.Show();
        Assert.True(Tree(restored).Nodes[0].IsExpanded);
        Assert.Equal("PSR1_Job1_P", Tree(restored).Nodes[0].Nodes[0].Text);
    }
}
