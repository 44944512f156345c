/*
 * Drives the communication tab's pages (C37118, ICCP server, ICCP objects, ICCP events and OPC)
 * and the data distribution service's trees, validation, save and open on a project made for each
 * test. The constructor edits the template config, mocks the application service so its two ID
 * extractors forward to NodeTree, loads the data distribution module, creates the project and adds
 * calculations 1200 and 1201 as drop payloads. Pages are fed the way the tree feeds them: Key
 * builds tree keys, Drop and DropEvents call the pages' private drop handlers, and Presenter
 * fetches each view's private presenter. Results are read back from the config data through Data
 * and Iccp.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Practices.CompositeUI.Services;
using Moq;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.DataDistributionModule;
using Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Xunit;
using Tree = Siemens.Energy.Siguard.Engineer.Common.Library.TreeNode<Siemens.Energy.Siguard.Engineer.Common.Library.Leaf>;

/// <summary>
/// The communication tab on a new project: the project and validation services, the data
/// distribution service loaded as the catalog loads it, and the tab's pages. The application
/// service (another tab's) is a mock; the project is set up by ProjectFixture. The
/// pages get the keys the tree sends (TreeNodeHelper form), made here from text and tag pairs.
/// </summary>
public class CommunicationTests : ProjectFixture
{
    readonly IDataDistributionService dd;
    readonly DataDistributionDetail_C37118 c37118;

    public CommunicationTests()
    {
        // An incidence text that is itself an element type name, as older project files have it.
        File.WriteAllText(template + "PDP_Config.xml", File.ReadAllText(template + "PDP_Config.xml")
            .Replace("</IncidentKeys>", "<IncidentKey key=\"CommFail\" text=\"PDC\" elementType=\"PDC\" addition=\"\" /></IncidentKeys>"));
        // The mock forwards both ID extractions to NodeTree's static functions, so the pages parse
        // keys the real way.
        Mock<IApplicationService> application = new Mock<IApplicationService>();
        application.Setup(a => a.ExtractinternalPDCServerID(It.IsAny<string>())).Returns((string s) => NodeTree.ExtractinternalPDCServerID(s));
        application.Setup(a => a.ExtractIndex4PMUServer(It.IsAny<string>())).Returns((string s) => NodeTree.ExtractIndex4PMUServer(s));
        workItem.Services.Add<IApplicationService>(application.Object);
        // The module is loaded the way the catalog loads it, and the service is then fetched from
        // the WorkItem it registered in.
        new ModuleLoaderService().Load(workItem, new ModuleInfo("Siemens.Energy.Siguard.Engineer.DataDistributionService.dll"));
        dd = workItem.Services.Get<IDataDistributionService>();
        // Created after the template edit and the module load, so the new project contains the
        // extra incidence key.
        project.CreateProject("Alpha");
        // No operands, shown by an empty array with NoRefIDs -1; 1200 is a DERIVED_REAL and 1201
        // an SPC calculation.
        Data.AddNewCalculation(new Calculation { ID = 1200, Name = "Vsum", Type = Calculation.CTypes.DERIVED_REAL, Operands = new Operand[0], NoRefIDs = -1 });
        Data.AddNewCalculation(new Calculation { ID = 1201, Name = "Trip", Type = Calculation.CTypes.SPC, Operands = new Operand[0], NoRefIDs = -1 });
        // This page also creates servers through OnTreeNodeNew for the other tests.
        c37118 = workItem.SmartParts.AddNew<DataDistributionDetail_C37118>();
    }

    IConfigData Data { get { return project.DataDistributionData; } }

    /// <summary>
    /// The first ICCP server; reading it throws when the section has no servers.
    /// </summary>
    PDP_CONFIG.PDP_CONFIGICCPServersICCPServer Iccp { get { return Data.iccp.ICCPServer[0]; } }

    /// <summary>
    /// The tree's key of a node given by the text and tag of each node from its branch down.
    /// </summary>
    static EventArgs<string> Key(params string[] textAndTag)
    {
        TreeNode node = null;
        // Arguments come in text and tag pairs, so an odd count runs past the array.
        for (int i = 0; i < textAndTag.Length; i += 2)
        {
            TreeNode child = new TreeNode(textAndTag[i]) { Tag = textAndTag[i + 1] };
            // Each node goes below the previous one, so the last node carries the whole branch
            // above it.
            if (node != null) node.Nodes.Add(child);
            node = child;
        }
        // The key is built from the deepest node: Key("C37118", null, "[0]", id) yields the key of
        // the "[0]" node below C37118.
        return new EventArgs<string>(TreeNodeHelper.ToString(node));
    }

    /// <summary>
    /// The views keep their presenter in a private field.
    /// </summary>
    static object Presenter(object view) { return view.GetType().GetField("_presenter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view); }

    static void Drop(object page, params long[] ids)
    {
        // The measurement IDs go in as a list; the drop point is Point.Empty.
        page.GetType().GetMethod("DropMeasurements", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { ids.ToList(), System.Drawing.Point.Empty });
    }

    // a node of the ICCP tree of events dropped on the events page's grid, below its rows
    static void DropEvents(Control rows, TreeNode node)
    {
        // Calls the grid's protected OnDragDrop, which raises the page's DragDrop handler with the
        // node's key as text.
        typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rows,
            new object[] { new DragEventArgs(new DataObject(TreeNodeHelper.ToString(node)), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
    }

    /// <summary>
    /// The config ID of the first PDC server as text, the form in which tags carry it.
    /// </summary>
    string PdcId { get { return Data.PDCServers[0].internalPDCServerID.ToString(); } }

    string IccpId { get { return Iccp.iccpID.ToString(); } }

    void AddPdcAndPmu()
    {
        // The first call adds a PDC server below the C37118 branch.
        c37118.OnTreeNodeNew(TreeTypes.PDCServer, Key("C37118", null));
        // The second call adds a PMU server below that PDC; it needs the first, since PdcId reads
        // PDCServers[0].
        c37118.OnTreeNodeNew(TreeTypes.PDCServer, Key("C37118", null, "[0]", PdcId));
    }

    void AddIccp()
    {
        c37118.OnTreeNodeNew(TreeTypes.ICCPServer, Key("ICCP", null));
    }

    [Fact]
    public void Communication_tree_holds_the_servers_under_the_branch_names_the_pages_read()
    {
        AddPdcAndPmu();
        AddIccp();

        // The tree has to be rebuilt before it is read, or it would lack the servers just added.
        dd.UpdateApplicationTrees(TreeTypes.bigtree4Communication);
        Tree tree = dd.GetTree4Communication(TreeTypes.bigtree4Communication);

        // The first level holds the three branch names the pages look for.
        Assert.Equal(new[] { "C37118", "ICCP", "OPC" }, tree.Children.Select(c => c.Node._name));
        Assert.Equal("[0]", tree.Children[0].Children.Single().Children.Single().Node._name);
        Tree server = tree.Children[1].Children.Single();
        // An ICCP server node has two children, the objects branch and the group indication.
        Assert.Equal(new[] { "ICCPServerObjects", "Groupindication" }, server.Children.Select(c => c.Node._name));
        // ExtractICCPServer gets back the server's name from a group indication key.
        Assert.Equal(Iccp.name, TreeNodeHelper.ExtractICCPServer(Key("ICCP", null, server.Node._name, IccpId, "Groupindication", IccpId).Data));
    }

    [Fact]
    public void Event_tree_groups_the_incidence_texts_by_key_and_lists_the_elements_of_each()
    {
        AddPdcAndPmu();
        Data.PDCServers[0].name = "pdc1";

        dd.UpdateApplicationTrees(TreeTypes.tree4_2nd_page_EventObjects);
        // The event tree has one root; under it, the CommFail key groups its incidence texts.
        Tree commFail = dd.GetTree4Communication(TreeTypes.tree4_2nd_page_EventObjects).Children.Single().Children.Single(c => c.Node._name == "CommFail");

        // The fifth child, "PDC", comes from the incidence the constructor added to the template.
        Assert.Equal(new[] { "No link to the PMU device", "No link to the PDC", "No link to the ICCP server", "No link to the OPC server", "PDC" },
            commFail.Children.Select(c => c.Node._name));
        Assert.Equal("pdc1", commFail.Children[1].Children[0].Node._name);
        // The PDC server is listed below both texts for PDCs.
        Assert.Equal("pdc1", commFail.Children[4].Children[0].Node._name);
    }

    [Fact]
    public void Event_tree_lists_an_ICCP_section_without_servers_by_its_name()
    {
        // A section that has a name but no server array.
        Data.iccp = new PDP_CONFIG.PDP_CONFIGICCPServers { name = "ICCP Main" };

        dd.UpdateApplicationTrees(TreeTypes.tree4_2nd_page_EventObjects);
        Tree commFail = dd.GetTree4Communication(TreeTypes.tree4_2nd_page_EventObjects).Children.Single().Children.Single(c => c.Node._name == "CommFail");

        Assert.Equal(new[] { "ICCP Main" }, commFail.Children.Single(c => c.Node._name == "No link to the ICCP server").Children.Select(c => c.Node._name));
    }

    [Fact]
    public void A_project_with_ICCP_servers_without_server_data_opens_and_lists_the_servers()
    {
        AddIccp();
        AddIccp();
        project.SaveProject();
        XElement config = XElement.Load(project.ProjectDir + "/PDP_Config.xml");
        // Removing every ICCPServerData element leaves servers with no data in the file.
        config.Descendants("ICCPServerData").Remove();
        config.Save(project.ProjectDir + "/PDP_Config.xml");

        project.OpenProject(project.ProjectDir + "/Alpha.sef");
        dd.UpdateApplicationTrees(TreeTypes.bigtree4Communication);

        // The branch lists the reopened servers by name, in the same order as the config.
        Assert.Equal(Data.iccp.ICCPServer.Select(s => s.name), dd.GetTree4Communication(TreeTypes.bigtree4Communication).Children[1].Children.Select(c => c.Node._name));
    }

    [Fact]
    public void Validation_reports_ports_names_and_references_once_each_and_save_writes_every_server()
    {
        AddPdcAndPmu();
        // Adds a measurement channel with default values to the PMU server, which gives validation
        // an invalid value to report.
        Data.NewMC((int)Data.PDCServers[0].internalPDCServerID, 0);
        AddIccp();
        Iccp.name = "ICCP main";
        c37118.OnTreeNodeNew(TreeTypes.OPCServer, Key("OPC", null));
        // Item 999 refers to nothing in the project.
        Data.UpdateOPCMeasurement(999, false);

        validation.StartValidation();

        string[] messages = validation.GetValidationInfo().Where(i => i.Topic == eValidationTopic.DataDistribution).Select(i => i.Message).ToArray();
        foreach (string expected in new[] { " Local port number not between 1025 - 65535", " Remote and Local Address are identical: ",
            " (Communication) '0' is an invalid value. ", " Port number not between 1025 - 65535", "999 refers to non existing element in OPC " })
            Assert.Single(messages, expected);
        Assert.Single(messages, m => m.StartsWith("Illegal character in name."));
        Assert.True(project.SaveProject());
        XElement saved = XElement.Load(project.ProjectDir + "/PDP_Config.xml");
        // All three server sections are written to the saved file.
        Assert.Equal(new[] { "PDCServers", "ICCPServers", "OPCDAServers" }, new[] { "PDCServers", "ICCPServers", "OPCDAServers" }.Where(n => saved.Element(n) != null));
    }

    [Fact]
    public void Validation_reports_the_port_of_an_OPC_server_without_an_item_list()
    {
        c37118.OnTreeNodeNew(TreeTypes.OPCServer, Key("OPC", null));
        // A server with a null item list, which validation has to read without failing.
        Data.opc.OPCDAServer.OPCDAItems = null;

        validation.StartValidation();

        Assert.Single(validation.GetValidationInfo(), i => i.Message == " Port number not between 1025 - 65535");
    }

    [Fact]
    public void C37118_page_edits_a_PDC_server_and_links_a_dropped_measurement_to_a_new_channel()
    {
        AddPdcAndPmu();
        DataDistributionDetailPresenter presenter = (DataDistributionDetailPresenter)Presenter(c37118);

        presenter.UpdateAfterTextChanged(DDTypeOfInfo.LOCALPORT, PdcId, null, "4712");
        // Selects the PMU server: C37118, PDC "[0]" with the PDC's ID, then PMU "[0]" with index
        // 0.
        c37118.OnTreeNodeSelected(TreeTypes.PDCServer, Key("C37118", null, "[0]", PdcId, "[0]", "0"));
        // Dropping calculation 1200 on the selected PMU server adds a channel for it.
        Drop(c37118, 1200);

        Assert.Equal(4712, Data.PDCServers[0].localPort);
        PMUServerMC channel = Data.PDCServers[0].PMUServers[0].PMUServerMCs[0];
        // The highest channel index, so 0 means one channel.
        Assert.Equal(0, Data.PDCServers[0].PMUServers[0].NoMeasurementChannels);
        Assert.Equal(1200u, channel.refID);
        // A DERIVED_REAL calculation is taken as a derived magnitude channel.
        Assert.Equal(ChannelType.MagnitudeDerived, channel.channelType);
    }

    [Fact]
    public void C37118_page_reads_a_substitute_value_as_shown_on_a_comma_decimal_locale()
    {
        AddPdcAndPmu();
        c37118.OnTreeNodeSelected(TreeTypes.PDCServer, Key("C37118", null, "[0]", PdcId, "[0]", "0"));
        Drop(c37118, 1200);
        System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        // The German culture uses a comma as decimal separator, yet "1.5" has to be read as 1.5;
        // finally puts the culture back for other tests on this thread.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            ((DataDistributionDetailPresenter)Presenter(c37118)).UpdateAfterTextChanged(DDTypeOfInfo.MC_VSB, PdcId, "0", "1.5", 0);
        }
        finally
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        }

        Assert.Equal(1.5, Data.PDCServers[0].PMUServers[0].PMUServerMCs[0].ValueSubst);
    }

    [Fact]
    public void C37118_page_takes_a_cleared_substitute_out_of_use()
    {
        AddPdcAndPmu();
        c37118.OnTreeNodeSelected(TreeTypes.PDCServer, Key("C37118", null, "[0]", PdcId, "[0]", "0"));
        Drop(c37118, 1200);
        // The channel is made a Magnitude channel before its substitute values are set.
        Data.PDCServers[0].PMUServers[0].PMUServerMCs[0].channelType = ChannelType.Magnitude;
        DataDistributionDetailPresenter presenter = (DataDistributionDetailPresenter)Presenter(c37118);
        presenter.UpdateAfterTextChanged(DDTypeOfInfo.MC_VSB, PdcId, "0", "2", 0);
        presenter.UpdateAfterTextChanged(DDTypeOfInfo.MC_VSA, PdcId, "0", "30", 0);

        // Clearing the texts must take both substitutes out of use and not leave the old values
        // active.
        presenter.UpdateAfterTextChanged(DDTypeOfInfo.MC_VSB, PdcId, "0", "", 0);
        presenter.UpdateAfterTextChanged(DDTypeOfInfo.MC_VSA, PdcId, "0", "", 0);

        PMUServerMC channel = Data.PDCServers[0].PMUServers[0].PMUServerMCs[0];
        Assert.False(channel.ValueSubstMagnIsUsed);
        Assert.False(channel.ValueSubstAngleIsUsed);
    }

    [Fact]
    public void C37118_page_keeps_the_numbers_of_a_server_when_a_field_takes_text_that_is_no_number()
    {
        AddPdcAndPmu();
        DataDistributionDetailPresenter presenter = (DataDistributionDetailPresenter)Presenter(c37118);
        // Each server field first gets the valid number 47.
        foreach (DDTypeOfInfo field in new[] { DDTypeOfInfo.LOCALPORT, DDTypeOfInfo.REMOTEPORT, DDTypeOfInfo.DDID, DDTypeOfInfo.REP_RATE })
            presenter.UpdateAfterTextChanged(field, PdcId, null, "47");
        presenter.UpdateAfterTextChanged(DDTypeOfInfo.PMU_ID, PdcId, "0", "47");

        // Then text that is no number, which has to leave every stored value at 47.
        foreach (DDTypeOfInfo field in new[] { DDTypeOfInfo.LOCALPORT, DDTypeOfInfo.REMOTEPORT, DDTypeOfInfo.DDID, DDTypeOfInfo.REP_RATE })
            presenter.UpdateAfterTextChanged(field, PdcId, null, "47a");
        presenter.UpdateAfterTextChanged(DDTypeOfInfo.PMU_ID, PdcId, "0", "47a");

        PDCServer server = Data.PDCServers[0];
        Assert.Equal("47 47 47 47 47", server.localPort + " " + server.remotePort + " " + server.PDCServerID + " " + server.RepRate + " " + server.PMUServers[0].PMUServerID);
    }

    [Fact]
    public void Channel_types_set_by_the_C37118_page_survive_save_and_open()
    {
        AddPdcAndPmu();
        c37118.OnTreeNodeSelected(TreeTypes.PDCServer, Key("C37118", null, "[0]", PdcId, "[0]", "0"));
        // 1200 and 1201 give two channels, whose types are checked after a save and a reopen.
        Drop(c37118, 1200, 1201);
        project.SaveProject();
        project.OpenProject(project.ProjectDir + "/Alpha.sef");

        // DERIVED_REAL becomes MagnitudeDerived and SPC becomes DigitalStatus.
        Assert.Equal(new[] { ChannelType.MagnitudeDerived, ChannelType.DigitalStatus },
            Data.PDCServers[0].PMUServers[0].PMUServerMCs.Take(2).Select(c => c.channelType).ToArray());
    }

    [Fact]
    public void ICCP_server_page_shows_the_settings_of_the_selected_server_and_writes_one_back()
    {
        AddIccp();
        ICCPServer page = workItem.SmartParts.AddNew<ICCPServer>();

        // Selects the server by its name and ID tag, as the tree does.
        page.OnTreeNodeSelected(TreeTypes.ICCPServer, Key("ICCP", null, Iccp.name, IccpId));
        ((ICCPServerPresenter)Presenter(page)).UpdateValue(ICCPServerPresenter.ICCP_FIELDS.VALUE4_LocalARName, "Local2");

        // The settings grid shows 21 rows for a server.
        Assert.Equal(21, page.Controls.OfType<DataGridView>().Single().Rows.Count);
        // The value written through the presenter lands in the selected server's config.
        Assert.Equal("Local2", Iccp.localArName);
    }

    [Fact]
    public void ICCP_page_shows_the_name_of_an_ICCP_section_without_servers()
    {
        Data.iccp = new PDP_CONFIG.PDP_CONFIGICCPServers { name = "ICCP Main" };
        ICCPServer page = workItem.SmartParts.AddNew<ICCPServer>();

        // With no server the branch node alone is selected, and the page shows the section's name.
        page.OnTreeNodeSelected(TreeTypes.ICCPServer, Key("ICCP", null));

        Assert.Equal("ICCP Main", ((TextBox)typeof(ICCPServer).GetField("name4All", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page)).Text);
    }

    [Fact]
    public void ICCP_server_page_writes_to_its_server_after_a_change_of_its_ID()
    {
        AddIccp();
        ICCPServer page = workItem.SmartParts.AddNew<ICCPServer>();
        page.OnTreeNodeSelected(TreeTypes.ICCPServer, Key("ICCP", null, Iccp.name, IccpId));
        ICCPServerPresenter presenter = (ICCPServerPresenter)Presenter(page);

        // Changing the ID first must not lose the page's link to its server.
        presenter.UpdateValue(ICCPServerPresenter.ICCP_FIELDS.VALUE4_ICCP_ID, "5");
        presenter.UpdateValue(ICCPServerPresenter.ICCP_FIELDS.VALUE4_Name, "ICCPX");

        Assert.Equal(5, Iccp.iccpID);
        // The name is written to the same server whose ID became 5.
        Assert.Equal("ICCPX", Iccp.name);
    }

    // the tree of the tab, filled, with the node at the given positions selected as on a click
    DataDistributionTreeView Tree(TreeTypes page, params int[] place)
    {
        DataDistributionTreeView tree = workItem.SmartParts.AddNew<DataDistributionTreeView>();
        ((DataDistributionTreeViewPresenter)Presenter(tree)).OnProjectReady(null, EventArgs.Empty);
        TreeView view = (TreeView)typeof(DataDistributionTreeView).GetField("treeViewDD", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tree);
        TreeNodeCollection nodes = view.Nodes;
        // Every index but the last walks one level down; the last one picks the node to select.
        foreach (int i in place.Take(place.Length - 1)) nodes = nodes[i].Nodes;
        tree.treetypecurrent = page;
        // The control is created before the selection is set, so the selection runs as it does on
        // a shown tree.
        tree.CreateControl();
        view.SelectedNode = nodes[place.Last()];
        return tree;
    }

    [Fact]
    public void ICCP_server_page_follows_the_server_whose_ID_a_redo_changed()
    {
        AddIccp();
        ICCPServer page = workItem.SmartParts.AddNew<ICCPServer>();
        // Selects the first server below the ICCP branch, the second root node.
        Tree(TreeTypes.ICCPServer, 1, 0);
        ICCPServerPresenter presenter = (ICCPServerPresenter)Presenter(page);
        presenter.UpdateValue(ICCPServerPresenter.ICCP_FIELDS.VALUE4_ICCP_ID, "7");
        // The undo takes the ID back and the redo sets it to 7 again; the page has to follow the
        // server through both.
        project.UndoProject();

        project.RedoProject();
        presenter.UpdateValue(ICCPServerPresenter.ICCP_FIELDS.VALUE4_Name, "ICCPX");

        Assert.Equal("ICCPX", Iccp.name);
    }

    [Fact]
    public void C37118_page_leaves_a_deleted_PMU_server_for_its_PDC_server()
    {
        AddPdcAndPmu();
        // Selects C37118, the PDC server and its PMU server.
        DataDistributionTreeView tree = Tree(TreeTypes.PDCServer, 0, 0, 0);

        // Runs the toolbar's delete handler as a click on the selected node would.
        tree.GetType().GetMethod("toolStripButton_Delete_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { null, EventArgs.Empty });

        // -1 means the PDC server has no PMU servers left.
        Assert.Equal(-1, Data.PDCServers[0].NoPMUServers);
        // The page drops its reference to the deleted PMU server.
        Assert.Null(c37118.GetType().GetField("pmuInArray", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c37118));
    }

    [Fact]
    public void ICCP_objects_page_makes_objects_of_the_dropped_measurements_kinds_and_the_ticked_events()
    {
        AddIccp();
        ICCPServerObjects page = workItem.SmartParts.AddNew<ICCPServerObjects>();

        page.OnTreeNodeSelected(TreeTypes.ICCPServerObjects, Key("ICCP", null, Iccp.name, IccpId, "ICCPServerObjects", IccpId));
        // The drag options pick the Magnitude kind and the first high limit event for the next
        // drop.
        page.OnDragDropOptions(null, new EventArgs<string>("Magnitude, Max1"));
        // 1200 becomes an analog object and 1201 a digital one, plus one event object for the
        // ticked limit event.
        Drop(page, 1200, 1201);

        Assert.Equal(new[] { "1200 Analog", "1201 Digital" }, Iccp.ICCPServerData.ICCPServerObjects.Select(o => o.refID + " " + o.refType));
        Assert.Equal(new[] { "PDPLimitHigh1Violated" },
            Iccp.ICCPServerData.ICCPServerEventObjects.Select(o => o.SIGUARDEvent.Single().refIncidenceKey.ToString()));
    }

    /// <summary>
    /// The same edits must be kept whether the object came from a plain analog or an application
    /// result analog.
    /// </summary>
    [Theory]
    [InlineData(ICCP_1stPage_FLAGS.Analog)]
    [InlineData(ICCP_1stPage_FLAGS.ApplicationResultAnalog)]
    public void ICCP_objects_page_saves_the_edits_of_an_analog_object_with_a_limit_event(ICCP_1stPage_FLAGS flags)
    {
        AddIccp();
        ICCPServerObjects page = workItem.SmartParts.AddNew<ICCPServerObjects>();
        EventArgs<string> selection = Key("ICCP", null, Iccp.name, IccpId, "ICCPServerObjects", IccpId);
        page.OnTreeNodeSelected(TreeTypes.ICCPServerObjects, selection);
        page.OnDragDropOptions(null, new EventArgs<string>("Max1"));
        Drop(page, 1200);
        ICCPServerObjectsPresenter presenter = (ICCPServerObjectsPresenter)Presenter(page);

        // a row whose type is no data object kind carries no kind
        presenter.UpdateICCPServerObject(1200, "Other", 0, 1, false, true, ICCP_1stPage_FLAGS.None, selection.Data);
        // The second edit carries a real kind and gets the name, offset, slope and scope stored.
        presenter.UpdateICCPServerObject(1200, "Vsum_X", 2, 3, true, false, flags, selection.Data);

        PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject o = Iccp.ICCPServerData.ICCPServerObjects.Single();
        // Only one object exists after both edits, holding the values of the second.
        Assert.Equal("Vsum_X 2 3 Domain", o.objectName + " " + o.offset + " " + o.slope + " " + o.scope);
    }

    [Fact]
    public void ICCP_events_page_takes_the_event_tree_root_with_prefixed_and_unknown_incidences()
    {
        AddIccp();
        int i = Array.FindIndex(Data.Evnts.Incidence, n => n.Text == "No link to the ICCP server");
        // One incidence gets a '#' prefix on its key and element type, another a key that no
        // enumeration value has.
        Data.Evnts.Incidence[i].Key = "#CommFail";
        Data.Evnts.Incidence[i].ElementType = "#ICCP";
        Data.Evnts.Incidence[Array.FindIndex(Data.Evnts.Incidence, n => n.Text == "Normal state")].Key = "NoSuchKey";
        ICCPServerEventObjects page = workItem.SmartParts.AddNew<ICCPServerEventObjects>();
        page.OnTreeNodeSelected(TreeTypes.ICCPServerEventObjects, Key("ICCP", null, Iccp.name, IccpId, "Groupindication", IccpId));

        // Dropping the root node adds every event of the configuration.
        DropEvents(page.Controls.OfType<DataGridView>().Single(), new TreeNode("tree4_2nd_page_EventObjects"));

        // The prefixed incidence has to arrive as CommFail for an ICCP element with this server's
        // ID.
        Assert.Contains(Iccp.ICCPServerData.ICCPServerEventObjects.Single().SIGUARDEvent, e => e.refIncidenceKey == PDP_CONFIG.tIncidenceKey.CommFail
            && e.refElementType == PDP_CONFIG.tElementType.ICCP && e.refElementID == Iccp.iccpID);
    }

    [Fact]
    public void ICCP_events_page_makes_an_object_of_dropped_events_shows_it_and_renames_it()
    {
        AddIccp();
        ICCPServerEventObjects page = workItem.SmartParts.AddNew<ICCPServerEventObjects>();
        EventArgs<string> selection = Key("ICCP", null, Iccp.name, IccpId, "Groupindication", IccpId);
        page.OnTreeNodeSelected(TreeTypes.ICCPServerEventObjects, selection);
        DataGridView rows = page.Controls.OfType<DataGridView>().Single();

        // Dropping the CommFail key adds one object holding the events below it.
        DropEvents(rows, new TreeNode("tree4_2nd_page_EventObjects").Nodes.Add("CommFail"));
        // Selecting again refreshes the grid with the new object.
        page.OnTreeNodeSelected(TreeTypes.ICCPServerEventObjects, selection);
        ((ICCPServerEventObjectsPresenter)Presenter(page)).UpdateICCPServerEventObject_4_2ndPage("1", "CommAlarms", true, selection.Data, false);

        PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject events = Iccp.ICCPServerData.ICCPServerEventObjects.Single();
        Assert.Equal("CommAlarms", events.objectName);
        Assert.All(events.SIGUARDEvent, e => Assert.Equal(PDP_CONFIG.tIncidenceKey.CommFail, e.refIncidenceKey));
        // The grid shows one row for the object and one per event.
        Assert.Equal(1 + events.SIGUARDEvent.Length, rows.Rows.Count);
    }

    [Fact]
    public void Events_dropped_for_a_server_whose_name_no_server_has_are_not_added_to_another()
    {
        AddIccp();
        AddIccp();
        // The first server loses its name, so no server has the name in the "[0]" key.
        Iccp.name = "";
        ICCPServerEventObjects page = workItem.SmartParts.AddNew<ICCPServerEventObjects>();
        page.OnTreeNodeSelected(TreeTypes.ICCPServerEventObjects, Key("ICCP", null, "[0]", IccpId, "Groupindication", IccpId));

        DropEvents(page.Controls.OfType<DataGridView>().Single(), new TreeNode("tree4_2nd_page_EventObjects").Nodes.Add("CommFail"));

        // The drop must add events to neither server.
        Assert.All(Data.iccp.ICCPServer, s => Assert.Empty(s.ICCPServerData.ICCPServerEventObjects));
    }

    [Fact]
    public void ICCP_events_page_shows_each_object_before_its_events_in_order()
    {
        AddIccp();
        ICCPServerEventObjects page = workItem.SmartParts.AddNew<ICCPServerEventObjects>();
        EventArgs<string> selection = Key("ICCP", null, Iccp.name, IccpId, "Groupindication", IccpId);
        page.OnTreeNodeSelected(TreeTypes.ICCPServerEventObjects, selection);
        DataGridView rows = page.Controls.OfType<DataGridView>().Single();

        // the root of the event tree: every event of the configuration in one new object
        DropEvents(rows, new TreeNode("tree4_2nd_page_EventObjects"));
        page.OnTreeNodeSelected(TreeTypes.ICCPServerEventObjects, selection);

        // The first row belongs to the object and has no value in the event columns.
        Assert.Null(rows.Rows[0].Cells[3].Value);
        string[] events = rows.Rows.Cast<DataGridViewRow>().Skip(1).Select(r => r.Cells[3].Value + "\t" + r.Cells[4].Value + "\t" + r.Cells[5].Value).ToArray();
        // The event rows are in ordinal order of their three columns.
        Assert.Equal(events.OrderBy(e => e, StringComparer.Ordinal), events);
    }

    [Fact]
    public void ICCP_events_page_names_the_OPC_and_ICCP_servers_and_each_item_when_shown_again_after_a_start()
    {
        AddIccp();
        OPC opc = workItem.SmartParts.AddNew<OPC>();
        c37118.OnTreeNodeNew(TreeTypes.OPCServer, Key("OPC", null));
        opc.OnTreeNodeSelected(TreeTypes.OPCServer, Key("OPC", null));
        // Two items in the OPC server give the event object its item rows.
        Drop(opc, 1200, 1201);
        ICCPServerEventObjects page = workItem.SmartParts.AddNew<ICCPServerEventObjects>();
        EventArgs<string> selection = Key("ICCP", null, Iccp.name, IccpId, "Groupindication", IccpId);
        page.OnTreeNodeSelected(TreeTypes.ICCPServerEventObjects, selection);
        DataGridView rows = page.Controls.OfType<DataGridView>().Single();
        // Two drops: the OPC link event and then the ICCP link event.
        DropEvents(rows, new TreeNode("tree4_2nd_page_EventObjects").Nodes.Add("CommFail").Nodes.Add("No link to the OPC server"));
        DropEvents(rows, new TreeNode("tree4_2nd_page_EventObjects").Nodes.Add("CommFail").Nodes.Add("No link to the ICCP server"));

        // a fresh start of the program has no names cached; the page is shown twice
        Siemens.Energy.Siguard.Engineer.ProjectService.ICCP_HELPER.ID2NAME4Events = null;
        page.OnTreeNodeSelected(TreeTypes.ICCPServerEventObjects, selection);
        page.OnTreeNodeSelected(TreeTypes.ICCPServerEventObjects, selection);

        // The rows name the OPC server, its items Trip and Vsum, an empty cell, the ICCP section
        // and the server.
        Assert.Equal(new[] { Data.opc.name, "Trip", "Vsum", null, Data.iccp.name, Iccp.name }, rows.Rows.Cast<DataGridViewRow>().Skip(1).Select(r => r.Cells[5].Value));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ICCP_events_page_makes_an_object_of_the_OPC_event_of_an_OPC_server_without_measurements(bool withoutItemList)
    {
        AddIccp();
        c37118.OnTreeNodeNew(TreeTypes.OPCServer, Key("OPC", null));
        // Runs once with an empty item list and once with a null item list.
        if (withoutItemList) Data.opc.OPCDAServer.OPCDAItems = null;
        ICCPServerEventObjects page = workItem.SmartParts.AddNew<ICCPServerEventObjects>();
        EventArgs<string> selection = Key("ICCP", null, Iccp.name, IccpId, "Groupindication", IccpId);
        page.OnTreeNodeSelected(TreeTypes.ICCPServerEventObjects, selection);
        DataGridView rows = page.Controls.OfType<DataGridView>().Single();
        DropEvents(rows, new TreeNode("tree4_2nd_page_EventObjects").Nodes.Add("CommFail").Nodes.Add("No link to the OPC server"));
        page.OnTreeNodeSelected(TreeTypes.ICCPServerEventObjects, selection);

        // A single event row naming the OPC server.
        Assert.Equal(new[] { Data.opc.name }, rows.Rows.Cast<DataGridViewRow>().Skip(1).Select(r => r.Cells[5].Value));
    }

    [Fact]
    public void ICCP_events_page_makes_the_PMU_events_of_the_device_dropped_under_a_PMU_event()
    {
        IPMUConfigService pmu = workItem.Services.AddNew<Siemens.Energy.Siguard.Engineer.PMUService.PMUConfigService, IPMUConfigService>();
        foreach (string device in new[] { "DevA", "DevB" })
        {
            // NoPMUDevs is the index of the device just created, so it addresses that device in
            // the next lines.
            pmu.CreateNewPMUDev();
            Data.PMUDevs[Data.NoPMUDevs].name = device;
            pmu.CreateNewPMU(Data.NoPMUDevs);
            Data.PMUDevs[Data.NoPMUDevs].PMUs[0].name = device + "1";
            // PMU IDs follow the devices: DevA's PMU has ID 1 and DevB's has ID 2.
            Data.PMUDevs[Data.NoPMUDevs].PMUs[0].PMUID = (short)(Data.NoPMUDevs + 1);
        }
        // The forced save commits the devices before the event tree is built.
        Data.SaveChanges(eProjectUpdateType.Forced);
        AddIccp();
        dd.UpdateApplicationTrees(TreeTypes.tree4_2nd_page_EventObjects);
        // The one group below PmuNoSync, whose children are the devices.
        Tree noSync = dd.GetTree4Communication(TreeTypes.tree4_2nd_page_EventObjects).Children.Single().Children.Single(c => c.Node._name == "PmuNoSync").Children.Single();
        ICCPServerEventObjects page = workItem.SmartParts.AddNew<ICCPServerEventObjects>();
        page.OnTreeNodeSelected(TreeTypes.ICCPServerEventObjects, Key("ICCP", null, Iccp.name, IccpId, "Groupindication", IccpId));

        DropEvents(page.Controls.OfType<DataGridView>().Single(),
            new TreeNode("tree4_2nd_page_EventObjects").Nodes.Add("PmuNoSync").Nodes.Add(noSync.Node._name).Nodes.Add(noSync.Children[1].Node._name));

        Assert.Equal(new[] { "DevA", "DevB" }, noSync.Children.Select(c => c.Node._name));
        // Only DevB's PMU, with ID 2, becomes an event.
        Assert.Equal(new long[] { 2 }, Iccp.ICCPServerData.ICCPServerEventObjects.Single().SIGUARDEvent.Select(e => e.refElementID));
    }

    [Fact]
    public void OPC_page_takes_server_settings_and_dropped_measurements()
    {
        OPC page = workItem.SmartParts.AddNew<OPC>();
        c37118.OnTreeNodeNew(TreeTypes.OPCServer, Key("OPC", null));
        page.OnTreeNodeSelected(TreeTypes.OPCServer, Key("OPC", null));

        ((OPCPresenter)Presenter(page)).UpdateOPCServerData("OPC1", "4840");
        Drop(page, 1200, 1201);

        Assert.Equal("4840", Data.opc.OPCDAServer.port);
        // The dropped calculations become OPC items in drop order.
        Assert.Equal(new long[] { 1200, 1201 }, Data.opc.OPCDAServer.OPCDAItems.Select(i => i.refID));
    }

    [Fact]
    public void OPC_page_shows_and_takes_the_settings_of_a_server_without_an_item_list()
    {
        OPC page = workItem.SmartParts.AddNew<OPC>();
        c37118.OnTreeNodeNew(TreeTypes.OPCServer, Key("OPC", null));
        Data.opc.OPCDAServer.port = "4840";
        Data.opc.OPCDAServer.OPCDAItems = null;
        // The page is shown with port 4840 before the update.
        page.OnTreeNodeSelected(TreeTypes.OPCServer, Key("OPC", null));

        ((OPCPresenter)Presenter(page)).UpdateOPCServerData("OPC1", "4841");

        // The update reaches the data even though the server has no item list.
        Assert.Equal("OPC1 4841", Data.opc.OPCDAServer.name + " " + Data.opc.OPCDAServer.port);
        // The text box keeps what it showed when the page was selected, because the update writes
        // only to the data.
        Assert.Equal("4840", ((TextBox)typeof(OPC).GetField("port", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page)).Text);
    }

    [Fact]
    public void OPC_server_ids_stay_taken_after_a_save()
    {
        AddIccp();
        c37118.OnTreeNodeNew(TreeTypes.OPCServer, Key("OPC", null));
        // The save must keep the IDs taken by the OPC server, so the ICCP server added afterwards
        // cannot get one of them.
        project.SaveProject();
        AddIccp();

        Assert.DoesNotContain(Data.iccp.ICCPServer.Last().iccpID.ToString(), new[] { Data.opc.opcdaID, Data.opc.OPCDAServer.opcdaID });
    }

    [Fact]
    public void Drag_and_drop_options_stay_hidden_over_the_measurement_list_when_a_C37118_node_is_selected()
    {
        using (Form form = new Form())
        {
            DataDistributionView_4ALL_3DD view = workItem.SmartParts.AddNew<DataDistributionView_4ALL_3DD>();
            form.Controls.Add(view);
            // The form is shown so that the visibility checks apply to a real window.
            form.Show();
            // the tree publishes a selection twice for a click (AfterSelect, then MouseUp)
            view.OnTreeNodeSelected(TreeTypes.PDCServer, Key("C37118", null));
            // The second selection must not show the options pane again.
            view.OnTreeNodeSelected(TreeTypes.PDCServer, Key("C37118", null));

            // under Mono a collapsed pane shown again covers the list at its former height
            Assert.False(view.Controls.Find("smartPartPlaceholder2a", true).Single().Visible);
        }
    }
}
