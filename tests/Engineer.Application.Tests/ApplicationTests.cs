/*
 * Tests that drive the ISD, nose-curve and PSR editor presenters against a freshly created project
 * and then check the results in several places: the project data, the application service's tree
 * and validation results, the saved configuration file, and the tree view and detail pages. The
 * constructor registers the application service and creates the project "Appl". It then builds the
 * three presenters on that project with mocked views. xUnit makes a new instance for each test, so
 * each test starts from an empty project. Key builds the string a PSR tree node would send, and
 * Data is shorthand for the project's configuration data.
 */
using System.Windows.Forms;
using System;
using System.Linq;
using System.Xml.Linq;
using Moq;
using Siemens.Energy.Siguard.Engineer.ApplicationModule;
using Siemens.Energy.Siguard.Engineer.ApplicationService;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Xunit;

/// <summary>
/// A new project of the project service, with the validation and application services beside it as the
/// Engineer's catalog loads them (set up by ProjectFixture), and the editors' presenters on it.
/// </summary>
public class ApplicationTests : ProjectFixture
{
    /// <summary>
    /// Registered in the fixture's work item; tests read the trees and validation results from it.
    /// </summary>
    readonly IApplicationService service;
    readonly ApplicationDetails4ISDsPresenter isds;
    readonly ApplicationDetails4NoseCurvesPresenter curves;
    readonly ApplicationDetails4PSRsPresenter psrs;

    public ApplicationTests()
    {
        service = workItem.Services.AddNew<ApplicationService, IApplicationService>();
        project.CreateProject("Appl");
        // Moq's default loose mocks ignore every view call and return defaults, so these tests see
        // only what the presenters write into the data.
        isds = new ApplicationDetails4ISDsPresenter { ProjectService = project, View = Mock.Of<IApplicationDetails4ISDs>() };
        curves = new ApplicationDetails4NoseCurvesPresenter { ProjectService = project, View = Mock.Of<IApplicationDetails4NoseCurves>() };
        psrs = new ApplicationDetails4PSRsPresenter { ProjectService = project, View = Mock.Of<IApplicationDetails4PSRs>() };
    }

    IConfigData Data { get { return project.ApplicationConfigData; } }

    /// <summary>The key the tree view sends for a PSR node: the tags of the node and its parents.</summary>
    static string Key(params object[] tags)
    {
        // The root node carries the PSRs tree type as its text and no Tag. Each tag adds one level
        // below the previous node, with the tag as both text and Tag. Key() yields the root's key,
        // and Key(psrID, jobID) yields the key of a job under its PSR.
        TreeNode node = new TreeNode(TreeTypes.PSRs.ToString());
        foreach (object tag in tags)
        {
            node = node.Nodes.Add(tag.ToString());
            node.Tag = tag.ToString();
        }
        // The key is built from the deepest node added, so the order of the tags is the path from
        // the root down.
        return TreeNodeHelper.ToString(node);
    }

    [Fact]
    public void Tree_has_the_roots_the_tree_view_compares_and_the_new_items()
    {
        // NewISD and NewNoseCurve take no key here, while NewPSR takes the PSR root's key to add a
        // new PSR.
        isds.NewISD(null);
        curves.NewNoseCurve();
        psrs.NewPSR(Key());

        service.UpdateApplicationTrees();
        TreeNode<Leaf>[] roots = service.GetTree().Children.ToArray();

        // The roots come in a fixed order, and the nose curve sits under the VSCs root.
        Assert.Equal(new[] { "ISDs", "VSCs", "PSRs" }, roots.Select(r => r.Node._name));
        Assert.Equal(new[] { TreeTypes.ISDs, TreeTypes.VSCs, TreeTypes.PSRs }, roots.Select(r => r.Node._etreetype).ToArray());
        Assert.Equal(Data.ISDs[0].ID.ToString(), roots[0].Children.Single().Node._id);
        // The PSRs root's single child is the new PSR, and that PSR's single child is its first
        // job.
        Assert.Equal(Data.psrs.PSR[0].Jobs[0].name, roots[2].Children.Single().Children.Single().Node._name);
    }

    [Fact]
    public void Validation_marks_a_wrong_item_and_passes_a_mended_one()
    {
        isds.NewISD(null);
        curves.NewNoseCurve();
        // Validate_item takes the ID as uint for the ISD check.
        uint isd = (uint)Data.ISDs[0].ID;
        curves.UpdateAfterTextChanged(Data.NCs[0].ID.ToString(), NoseCurveTypeOfInfo.Name, "Curve");

        // An unnamed new ISD yields exactly one finding, and naming it leaves none.
        Assert.Single(service.Validate_item(TreeTypes.ISDs, isd));
        isds.UpdateAfterTextChanged(isd.ToString(), ISDsTypeOfInfo.ISDname, "Island");
        Assert.Empty(service.Validate_item(TreeTypes.ISDs, isd));
        // The curve's input voltage and current name no measurement.
        Assert.Equal(2, service.Validate_item(TreeTypes.VSCs, Data.NCs[0].ID).Count());
        // The whole-project run counts only the curve's two findings, since the ISD was mended
        // above.
        validation.StartValidation();
        Assert.Equal(2, validation.ErrorCount());
    }

    [Fact]
    public void Save_with_the_ISDs_root_selected_keeps_the_ISD_overview_shown()
    {
        ApplicationTreeView tree = workItem.SmartParts.AddNew<ApplicationTreeView>();
        ApplicationDetails4ISDs page = workItem.SmartParts.AddNew<ApplicationDetails4ISDs>();
        service.UpdateApplicationTrees();
        tree.FillTreeView(service.GetTree());
        // The current tree type and node are set directly, as a selection in the tree view would
        // leave them.
        tree.treetypecurrent = TreeTypes.ISDs;
        tree.treenodecurrent = ((TreeView)tree.Controls.Find("treeViewBigTree", true)[0]).Nodes.Cast<TreeNode>().Single(n => n.Text == "ISDs");

        // The sender is null; the test then checks only that the ISD overview page is still
        // visible.
        tree.OnProjectSave(null, EventArgs.Empty);

        Assert.True(page.Visible);
    }

    [Fact]
    public void Save_with_a_PSR_job_selected_keeps_the_job_editor_shown()
    {
        psrs.NewPSR(Key());
        ApplicationTreeView tree = workItem.SmartParts.AddNew<ApplicationTreeView>();
        ApplicationDetails4PSRs page = workItem.SmartParts.AddNew<ApplicationDetails4PSRs>();
        service.UpdateApplicationTrees();
        tree.FillTreeView(service.GetTree());
        tree.treetypecurrent = TreeTypes.PSRs;
        // The path is PSRs root, then its first PSR, then that PSR's first job.
        tree.treenodecurrent = ((TreeView)tree.Controls.Find("treeViewBigTree", true)[0]).Nodes.Cast<TreeNode>().Single(n => n.Text == "PSRs").Nodes[0].Nodes[0];

        tree.OnProjectSave(null, EventArgs.Empty);

        Assert.True(page.Controls.Find("TBnameJob", true)[0].Visible);
    }

    [Fact]
    public void PMU_server_check_hands_its_ids_on_in_the_configuration_order()
    {
        Mock<IConfigData> data = new Mock<IConfigData>();
        // The mock answers true only for this exact argument order; a loose mock returns false for
        // any other. The call below passes "7","3","1", so the assertion holds only if the service
        // swaps the first two IDs.
        data.Setup(d => d.PMUServerIDIsDuplicate("3", "7", "1")).Returns(true);
        ApplicationService checks = new ApplicationService { ProjectService = Mock.Of<IProjectService>(p => p.ApplicationConfigData == data.Object) };

        Assert.True(checks.PMUServerIDIsDuplicate("7", "3", "1"));
    }

    [Fact]
    public void ISD_editor_names_the_new_ISD_and_Save_writes_it()
    {
        isds.NewISD(null);
        isds.UpdateAfterTextChanged(Data.ISDs[0].ID.ToString(), ISDsTypeOfInfo.ISDname, "Island North");
        isds.UpdateAfterTextChanged(Data.ISDs[0].ID.ToString(), ISDsTypeOfInfo.ISDHighStatic2, "0.4");
        // A measurement dropped in a site's f column is the input of the static job (shown as f).
        uint site = (uint)Data.GenerateID4Site(Data.ISDs[0].ID.ToString());
        isds.UpdateAfterTextChanged(Data.ISDs[0].ID.ToString(), ISDsTypeOfInfo.ToSitefMeasTag, site, 1000);
        Assert.Equal(1000u, Data.ISDs[0].Job.First(j => j.Type == ISD.EType.Static).Input[0].RefID);
        project.SaveProject();

        // root comes from the fixture; the ISD is read back from the PDP_Config.xml that
        // SaveProject wrote.
        XElement isd = XElement.Load(root + "Engineer/Projects/Appl/PDP_Config.xml").Descendants("ISD").Single();
        Assert.Equal("Island North", isd.Attribute("name").Value);
        // Limits[1] of the first (static) job is the value edited as ISDHighStatic2.
        Assert.Equal(0.4, Data.ISDs[0].Job[0].Limits[1].Value);
    }

    [Fact]
    public void ISD_editor_takes_edits_after_a_checkbox_that_changes_nothing()
    {
        isds.NewISD(null);
        string id = Data.ISDs[0].ID.ToString();
        // The current IsActive value is passed, so the checkbox event changes nothing; the name
        // edit after it must still be taken.
        isds.UpdateAfterCBChanged(id, ISDsTypeOfInfo.ISDactive, Data.ISDs[0].IsActive);
        isds.UpdateAfterTextChanged(id, ISDsTypeOfInfo.ISDname, "Island");

        Assert.Equal("Island", Data.ISDs[0].Name);
    }

    [Fact]
    public void ISD_static_job_box_left_as_it_is_keeps_the_dynamic_job_active()
    {
        isds.NewISD(null);
        string id = Data.ISDs[0].ID.ToString();
        // Static is unchecked, then dynamic is checked, then static is unchecked again with no
        // change. The dynamic job must stay active throughout.
        isds.UpdateAfterCBChanged(id, ISDsTypeOfInfo.ToSiteStaticActive, false);
        isds.UpdateAfterCBChanged(id, ISDsTypeOfInfo.ToSiteDynamicActive, true);
        isds.UpdateAfterCBChanged(id, ISDsTypeOfInfo.ToSiteStaticActive, false);

        Assert.True(Data.ISDs[0].Job.Single(j => j.Type == ISD.EType.Dynamic).IsActive);
        Assert.False(Data.ISDs[0].Job.Single(j => j.Type == ISD.EType.Static).IsActive);
    }

    [Fact]
    public void ISD_limit_text_that_is_no_number_keeps_the_limit()
    {
        isds.NewISD(null);
        string id = Data.ISDs[0].ID.ToString();
        isds.UpdateAfterTextChanged(id, ISDsTypeOfInfo.ISDHighStatic1, "0.2");
        isds.UpdateAfterTextChanged(id, ISDsTypeOfInfo.ISDHighStatic2, "0.4");
        isds.UpdateAfterTextChanged(id, ISDsTypeOfInfo.ISDHighDynamic, "0.6");
        // Empty text and "0,5" are both expected to leave the limits at 0.2, 0.4 and 0.6.
        isds.UpdateAfterTextChanged(id, ISDsTypeOfInfo.ISDHighStatic1, "");
        isds.UpdateAfterTextChanged(id, ISDsTypeOfInfo.ISDHighStatic2, "0,5");
        isds.UpdateAfterTextChanged(id, ISDsTypeOfInfo.ISDHighDynamic, "");

        Assert.Equal(new[] { 0.2, 0.4 }, Data.ISDs[0].Job[0].Limits.Select(l => l.Value));
        Assert.Equal(0.6, Data.ISDs[0].Job[1].Limits[0].Value);
    }

    [Fact]
    public void ISD_filter_time_text_that_is_no_number_keeps_the_time()
    {
        isds.NewISD(null);
        string id = Data.ISDs[0].ID.ToString();
        isds.UpdateAfterTextChanged(id, ISDsTypeOfInfo.ISDtcstatic, "");
        isds.UpdateAfterTextChanged(id, ISDsTypeOfInfo.ISDtcdynamic, "0,5");

        // 1.0 and 0.2 are the filter times a new ISD's static and dynamic jobs keep when neither
        // text is accepted.
        Assert.Equal(new[] { 1.0, 0.2 }, Data.ISDs[0].Job.Select(j => j.FilterTimeConstant));
    }

    [Fact]
    public void Curve_editor_takes_MW_and_the_2_PMU_form()
    {
        curves.NewNoseCurve();
        string id = Data.NCs[0].ID.ToString();
        curves.UpdateAfterTextChanged(id, NoseCurveTypeOfInfo.Pmax, "120");
        curves.UpdateAfterTextChanged(id, NoseCurveTypeOfInfo.Type, NoseCurve.NCType.Type2PMU.ToString());

        // Pmax is entered in MW and stored in W, so 120 becomes 120e6.
        Assert.Equal(120e6, Data.NCs[0].Pmax);
        Assert.Equal(NoseCurve.NCType.Type2PMU, Data.NCs[0].Type);
    }

    [Fact]
    public void Curve_editor_scales_a_fractional_Pmax_and_Umax()
    {
        curves.NewNoseCurve();
        string id = Data.NCs[0].ID.ToString();
        // These values are formatted in the current culture. 12.5 becomes 12.5e6, and Umax 0.4 is
        // stored times 1000, as 400.
        curves.UpdateAfterTextChanged(id, NoseCurveTypeOfInfo.Pmax, 12.5.ToString());
        curves.UpdateAfterTextChanged(id, NoseCurveTypeOfInfo.Umax, 0.4.ToString());

        Assert.Equal(12.5e6, Data.NCs[0].Pmax);
        Assert.Equal(400, Data.NCs[0].Umax);
    }

    [Fact]
    public void Curve_editor_text_that_is_no_number_keeps_the_value()
    {
        curves.NewNoseCurve();
        string id = Data.NCs[0].ID.ToString();
        curves.UpdateAfterTextChanged(id, NoseCurveTypeOfInfo.Pmax, "120");
        curves.UpdateAfterTextChanged(id, NoseCurveTypeOfInfo.ROhm, "3");
        // Empty text and "x" must leave the earlier 120 MW and 3 Ω in place.
        curves.UpdateAfterTextChanged(id, NoseCurveTypeOfInfo.Pmax, "");
        curves.UpdateAfterTextChanged(id, NoseCurveTypeOfInfo.ROhm, "x");

        Assert.Equal(120e6, Data.NCs[0].Pmax);
        Assert.Equal(3, Data.NCs[0].Line.ROhm);
    }

    [Fact]
    public void Tree_check_for_a_new_job_answers_none_after_the_first_PSR_and_names_a_new_job()
    {
        psrs.NewPSR(Key());
        // Adding the first PSR gives Check_4_New_Item nothing to report for PSRJobs. NewPSR with a
        // PSR's key then adds a job to that PSR, and the check names that job.
        Assert.Null(project.Check_4_New_Item(TreeTypes.PSRJobs));
        psrs.NewPSR(Key(Data.psrs.PSR[0].psrID));
        Assert.Equal(Data.psrs.PSR[0].Jobs[1].name, project.Check_4_New_Item(TreeTypes.PSRJobs));
    }

    [Fact]
    public void PSR_editor_adds_a_PSR_with_a_job_then_a_job_sets_its_thresholds_and_adds_a_mode()
    {
        psrs.NewPSR(Key());
        PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR psr = Data.psrs.PSR.Single();
        // Given a PSR node's key, NewPSR adds a second job instead of a PSR. The select makes that
        // job current, so the threshold and the mode M1 go to Jobs[1].
        psrs.NewPSR(Key(psr.psrID));
        psrs.UpdateAfterTVSelect(Key(psr.psrID, Data.psrs.PSR[0].Jobs[1].psrID));
        psrs.Update_JOB_related_Data_4_Threholds(PDP_CONFIG.tPSRPhysType.kDampingRatio.ToString(), true, -0.04f, true);
        psrs.NewMODE("M1", 0);

        Assert.Equal(2, Data.psrs.PSR[0].Jobs.Length);
        Assert.Equal(-0.04f, Data.psrs.PSR[0].Jobs[1].PSDampingRatio.PSDampingRatioAlarm.value);
        Assert.Equal("M1", Data.psrs.PSR[0].Jobs[1].PSModes.PSMode.Single().name);
    }

    [Fact]
    public void PSR_events_grid_second_row_switches_the_event_it_shows()
    {
        psrs.NewPSR(Key());
        PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR psr = Data.psrs.PSR.Single();
        ApplicationDetails4PSRs page = workItem.SmartParts.AddNew<ApplicationDetails4PSRs>();
        // Selecting the job node fills the page's events grid from that job's events.
        page.OnTreeNodeSelected(TreeTypes.PSRs, new Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.EventArgs<string>(Key(psr.psrID, psr.Jobs[0].psrID)));
        DataGridViewRow row = ((DataGridView)page.Controls.Find("dgvEventsNew", true)[0]).Rows[1];

        // Unchecking the active cell of the second row must leave exactly one event inactive: the
        // one whose type the row's first cell shows.
        row.Cells[1].Value = false;

        Assert.Equal(new[] { (string)row.Cells[0].Value }, psr.Jobs[0].PSEvents.Where(ev => !ev.isActive).Select(ev => ev.type.ToString()));
    }
}
