/*
 * Drives the PMU config service and its tab against a real project that is created anew for each
 * test. The fixture base supplies the project and validation services, and the constructor adds
 * the PMU service and creates project Alpha. AddDevice then fills in a valid device. Tests call
 * the service's create, duplicate, delete and uniqueness methods, run validation, or edit a shown
 * PMUView's grids cell by cell. They check the config data, the tree nodes, or the PDP_Config.xml
 * written on save.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.PMUConfigModule;
using Siemens.Energy.Siguard.Engineer.PMUService;
using Xunit;

/// <summary>
/// The PMU service joined with the project and validation services in one WorkItem as the Engineer's
/// catalog joins them, on a new project "Alpha" made from the template below the temp folder (set up by
/// ProjectFixture). Every message box is answered with Yes.
/// </summary>
public class PMUConfigServiceTests : ProjectFixture
{
    readonly IPMUConfigService pmu;

    public PMUConfigServiceTests()
    {
        // The PMU service is added to the same WorkItem as the project and validation services,
        // and before CreateProject, so it already exists when the project is made.
        pmu = workItem.Services.AddNew<PMUConfigService, IPMUConfigService>();
        Assert.True(project.CreateProject("Alpha"));
    }

    /// <summary>
    /// Read anew on each use, so after close, open, undo or redo the tests see whatever object the
    /// project service returns at that moment.
    /// </summary>
    IConfigData Data { get { return project.PMUConfigData; } }

    /// <summary>A valid device with one PMU and one measurement, entered as the PMU tab enters them.</summary>
    void AddDevice(string name, short id)
    {
        // Counts are last indexes: after the first device NoPMUDevs is 0, so d indexes the device
        // just created.
        pmu.CreateNewPMUDev();
        int d = Data.NoPMUDevs;
        PMUDev device = Data.PMUDevs[d];
        device.name = name;
        device.PMUDevID = id;
        device.IPAddr = IPAddress.Loopback;
        // The port 4000 + id keeps each device's IP/port pair distinct, for example D1 on 4001 and
        // D2 on 4002.
        device.IPPort = (ushort)(4000 + id);
        device.RepRate = 50;
        device.Timeout = 5;
        pmu.CreateNewPMU(d);
        device.PMUs[0].name = name + "P";
        device.PMUs[0].PMUID = id;
        pmu.CreateNewMeasurement(d, 0);
        // NoMeasurements is likewise a last index, so this is the measurement CreateNewMeasurement
        // just added.
        Measurement measurement = Data.Measurements[Data.NoMeasurements];
        measurement.Name = name + "U";
        measurement.RefUnitTypeId = 2;
        // NoRef 0 means one reference, and Ref[0] ties the PMU to the new measurement by its ID.
        device.PMUs[0].NoRef = 0;
        device.PMUs[0].Ref[0].RefID = measurement.ID;
        device.PMUs[0].Ref[0].Index = 1;
        Data.SaveChanges(eProjectUpdateType.Forced);
    }

    [Fact]
    public void Tree_follows_new_devices_and_reopened_projects_and_marks_invalid_ones_critical()
    {
        AddDevice("D1", 1);
        // A second device is created and left blank. With no name its node reads [ 0 ], and being
        // invalid it gets the critical image.
        pmu.CreateNewPMUDev();
        Data.SaveChanges(eProjectUpdateType.Forced);

        TreeNode device = pmu.FindTreeNodeByTag(Data.PMUDevs[0]);
        Assert.Equal(new[] { "D1", "[ 0 ]" }, pmu.RootNode.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal("D1P", device.Nodes[0].Text);
        Assert.Same(Data.PMUDevs[0].PMUs[0], device.Nodes[0].Tag);
        // Image index 1 marks the valid device and 3 the invalid one. The validation test expects
        // the same 3 for a device with duplicates.
        Assert.Equal(new[] { 1, 3 }, pmu.RootNode.Nodes.Cast<TreeNode>().Select(n => n.ImageIndex));

        // Saving, closing and reopening from Alpha.sef must rebuild the tree with the same nodes.
        project.SaveProject();
        project.CloseProject();
        project.OpenProject(Dir + "Alpha.sef");
        Assert.Equal(new[] { "D1", "[ 0 ]" }, pmu.RootNode.Nodes.Cast<TreeNode>().Select(n => n.Text));
    }

    [Fact]
    public void Devices_and_PMUs_are_duplicated_with_new_measurements_deleted_with_theirs_and_saved()
    {
        AddDevice("D1", 1);
        // Duplicating device 0 creates device 1 with a new measurement. Duplicating PMU 0 of
        // device 1 then adds a second PMU with another new measurement.
        Assert.True(pmu.DuplicatePMUDev(0));
        Assert.True(pmu.DuplicatePMU(1, 0));
        Data.SaveChanges(eProjectUpdateType.Forced);
        // Measurement IDs count up from 1000: 1000 for D1, 1001 for the duplicated device and 1002
        // for the duplicated PMU.
        Assert.Equal(new uint[] { 1000, 1001, 1002 }, Enumerable.Range(0, 3).Select(i => Data.Measurements[i].ID));
        Assert.Equal(new uint[] { 1001, 1002 }, Data.PMUDevs[1].PMUs.Take(2).Select(p => p.Ref[0].RefID));
        project.SaveProject();
        // The statistic count from before the deletes, compared later with the saved file.
        int statistics = Data.statistics.Items.Length;

        // Removes the duplicated PMU together with its measurement 1002.
        pmu.DeletePMU(1, 1, true);
        // A statistic reference without its object deletes nothing.
        Data.PMUDevs[0].Statistic.RefSObject[0].refID = 99999;
        // Deleting device 0 takes measurement 1000 with it. That leaves the copy, still device ID
        // 1, with measurement 1001.
        pmu.DeletePMUDev(0, true);
        Data.SaveChanges(eProjectUpdateType.Forced);
        project.SaveProject();

        XElement config = XElement.Load(Dir + "PDP_Config.xml");
        Assert.Equal(new[] { "1" }, config.Descendants("PMUDevice").Select(e => (string)e.Attribute("pmuDeviceID")));
        Assert.Equal(new[] { "1001" }, config.Element("Measurements").Elements().Select(e => (string)e.Attribute("id")));
        // The saved file holds five statistic objects fewer than the data held before the deletes.
        Assert.Equal(statistics - 5, config.Element("StatisticObjects").Elements().Count());
    }

    [Fact]
    public void Measurement_of_a_deleted_device_brought_back_by_undo_keeps_its_id_from_a_new_one()
    {
        AddDevice("D1", 1);
        AddDevice("D2", 2);
        // Deletes D2 with its measurement, and the undo below brings both back.
        pmu.DeletePMUDev(1, true);
        Data.SaveChanges(eProjectUpdateType.Forced);
        project.UndoProject();

        // A new measurement on the restored device must not reuse the restored measurement's ID.
        // The three IDs must therefore all differ.
        pmu.CreateNewMeasurement(1, 0);

        Assert.Equal(3, Enumerable.Range(0, 3).Select(i => Data.Measurements[i].ID).Distinct().Count());
    }

    [Fact]
    public void Names_IDs_and_addresses_are_unique_when_only_their_own_item_has_them()
    {
        AddDevice("D1", 1);
        AddDevice("D2", 2);
        string name;
        // With two distinct devices, each name and ID is held only by the item being checked, so
        // every check reports unique.
        Assert.True(pmu.IsPMUDevNameUnique("D1") && pmu.IsPMUDevIDUnique(1) && pmu.IsPMUNameUnique("D1P") && pmu.IsPMUIDUnique(1));
        Assert.True(pmu.IsMeasurementNameUnique(Data.Measurements[0].ID, out name));

        // The copy takes over D1's name, ID, PMU name, PMU ID and measurement name, so each check
        // below fails.
        pmu.DuplicatePMUDev(0);
        Data.SaveChanges(eProjectUpdateType.Forced);
        Assert.False(pmu.IsPMUDevNameUnique("D1") || pmu.IsPMUDevIDUnique(1) || pmu.IsPMUNameUnique("D1P") || pmu.IsPMUIDUnique(1));
        // Measurement 2 is the copy's. The out parameter returns the name that clashes.
        Assert.False(pmu.IsMeasurementNameUnique(Data.Measurements[2].ID, out name));
        Assert.Equal("D1U", name);
        Assert.False(pmu.IsIPAddrPortCombinationUnique("tcp", IPAddress.Loopback, 4001, 0));
        // UDP devices on one address and port differ by their UDP port.
        Data.PMUDevs[0].CommType = Data.PMUDevs[2].CommType = "udp";
        Data.PMUDevs[2].UDPPort = 5000;
        Assert.True(pmu.IsIPAddrPortCombinationUnique("udp", IPAddress.Loopback, 4001, 5000));
    }

    [Fact]
    public void Validation_reports_the_duplicates_as_PMU_errors_and_marks_them_in_the_tree()
    {
        AddDevice("D1", 1);
        validation.StartValidation();
        Assert.DoesNotContain(validation.GetValidationInfo(), v => v.Topic == eValidationTopic.PMU);

        pmu.DuplicatePMUDev(0);
        // Renamed so the device name no longer clashes. The ID and IP/port clashes remain.
        Data.PMUDevs[1].name = "D2";
        // Saved with SaveData rather than Forced before validation runs again.
        Data.SaveChanges(eProjectUpdateType.SaveData);
        validation.StartValidation();
        // The messages start with a space and only the ID messages end in "!", so the expected
        // text must match exactly. Take(3) checks just the first three PMU entries.
        Assert.Equal(new[] { " ID 1 of PMU device D1 is not unique!", " IP Address / Port of PMU device D1 is not unique", " ID 1 of PMU D1P is not unique! (PMU device D1)" },
            validation.GetValidationInfo().Where(v => v.Topic == eValidationTopic.PMU).Select(v => v.Message).Take(3));
        // Validation also gives the device node the critical image 3.
        Assert.Equal(3, pmu.RootNode.Nodes[0].ImageIndex);
    }

    /// <summary>A cell edited as the user edits it: the value commits when the edit ends.</summary>
    static void Edit(DataGridView grid, string column, int row, string text, string leaveTo = null)
    {
        // The cell must be current before BeginEdit, so the editor opens on it.
        grid.CurrentCell = grid[column, row];
        grid.BeginEdit(true);
        // The text is written into the editing control as typing would be, so the grid parses it
        // on commit.
        grid.EditingControl.Text = text;
        if (leaveTo == null)
        {
            grid.EndEdit();
        }
        else
        {
            // As Tab does: the edit ends by moving on to the next cell of the row.
            grid.CurrentCell = grid[leaveTo, row];
        }
        // Processes queued window messages, so work posted during the edit runs before the caller
        // checks results.
        Application.DoEvents();
    }

    /// <summary>The PMU tab in a shown form, as the shell shows it.</summary>
    PMUView ShowTab(Form form)
    {
        // Created through SmartParts so the WorkItem injects its services. The form is shown so
        // the view's controls get handles and load.
        PMUView view = workItem.SmartParts.AddNew<PMUView>();
        form.Controls.Add(view);
        form.Show();
        return view;
    }

    [Fact]
    public void PMU_tab_adds_a_measurement_edits_a_limit_and_colours_a_duplicate_name()
    {
        AddDevice("D1", 1);
        using (Form form = new Form())
        {
            PMUView view = ShowTab(form);
            // Selecting the PMU node fills the measurement grid with that PMU's measurements.
            view.PmuTreeView.SelectedNode = pmu.FindTreeNodeByTag(Data.PMUDevs[0].PMUs[0]);
            DataGridView grid = view.MeasurementGrid;
            // Typing into the new row and tabbing to PMUDevName adds a second measurement that
            // reuses the name D1U.
            Edit(grid, "MmName", grid.NewRowIndex, "D1U", "PMUDevName");
            // Row 0 is D1's measurement, and the assert below shows that MmHigh1Val maps to
            // Limit[3].
            Edit(grid, "MmHigh1Val", 0, "55.5");

            // A last index of 1 means two measurements, and the PMU references both.
            Assert.Equal(1, Data.NoMeasurements);
            Assert.Equal(new[] { "D1U", "D1U" }, Data.PMUDevs[0].PMUs[0].Ref.Take(2).Select(r => Data.Measurements.First(m => m.ID == r.RefID).Name));
            Assert.Equal(55.5, Data.Measurements[0].Limit[3].Value);
            // The new row's duplicate name cell is coloured yellow.
            Assert.Equal(Color.Yellow, grid["MmName", 1].Style.BackColor);
        }
    }
    [Fact]
    public void PMU_device_cell_of_a_measurement_renames_the_device_its_statistics_and_its_node()
    {
        AddDevice("D1", 1);
        project.SaveProject();
        using (Form form = new Form())
        {
            PMUView view = ShowTab(form);
            view.PmuTreeView.SelectedNode = pmu.FindTreeNodeByTag(Data.PMUDevs[0].PMUs[0]);
            // Editing the device cell of a measurement row renames the device itself, while its
            // PMU keeps D1P.
            Edit(view.MeasurementGrid, "PMUDevName", 0, "D9");

            Assert.Equal(new[] { "D9", "D1P" }, new[] { Data.PMUDevs[0].name, Data.PMUDevs[0].PMUs[0].name });
            // Six statistics now carry the new device name. Ordinal keeps the prefix match
            // independent of culture.
            Assert.Equal(6, Data.statistics.Items.Count(i => i.name.StartsWith("PMUDevice D9 ", StringComparison.Ordinal)));
            TreeNode device = view.PmuTreeView.Nodes[0].Nodes.Cast<TreeNode>().Single();
            Assert.Equal(new[] { "D9", "D1P" }, new[] { device.Text, device.Nodes.Cast<TreeNode>().Single().Text });
        }
    }
    [Fact]
    public void PSS_factor_column_makes_operands_and_a_removed_one_leaves_the_others_their_factors()
    {
        AddDevice("D1", 1);
        using (Form form = new Form())
        {
            PMUView view = ShowTab(form);
            view.PmuTreeView.SelectedNode = pmu.FindTreeNodeByTag(Data.PMUDevs[0].PMUs[0]);
            DataGridView grid = view.MeasurementGrid;
            // Adds a second measurement, D1I, so both rows can take factors.
            Edit(grid, "MmName", grid.NewRowIndex, "D1I", "PMUDevName");
            // Factors 2 and 3 make both measurements operands. Setting the first back to 0 then
            // removes that one.
            Edit(grid, "PSSFactor", 0, "2");
            Edit(grid, "PSSFactor", 1, "3");
            Edit(grid, "PSSFactor", 0, "0");

            double factor;
            // Last index 0 means one operand is left, and it keeps its factor 3.
            Assert.Equal(0, Data.PSS.NoOperands);
            Assert.True(Data.PSS.GetFactor(Data.Measurements[1].ID, out factor));
            Assert.Equal(3, factor);
        }
    }
    [Fact]
    public void Undo_of_the_first_edit_after_opening_shows_the_opened_measurement_again()
    {
        AddDevice("D1", 1);
        project.SaveProject();
        project.CloseProject();
        project.OpenProject(Dir + "Alpha.sef");
        using (Form form = new Form())
        {
            PMUView view = ShowTab(form);
            view.PmuTreeView.SelectedNode = pmu.FindTreeNodeByTag(Data.PMUDevs[0].PMUs[0]);
            // This is the first edit after reopening, so undo must return to the state as opened.
            Edit(view.MeasurementGrid, "MmName", 0, "MX");
            Assert.Equal("MX", Data.Measurements[0].Name);

            project.UndoProject();
            // The grid must show the restored name as well as the data holding it.
            Assert.Equal("D1U", view.MeasurementGrid["MmName", 0].Value);
        }
    }

    [Fact]
    public void Undo_and_redo_give_the_PMU_tab_the_data_they_make_current()
    {
        AddDevice("D1", 1);
        AddDevice("D2", 2);
        using (Form form = new Form())
        {
            PMUView view = ShowTab(form);
            view.PmuTreeView.SelectedNode = pmu.FindTreeNodeByTag(Data.PMUDevs[0]);
            // AddDevice set the timeout to 5, and the grid shows values as strings.
            Edit(view.PMUConfigGrid, "tbTimeout", 0, "9");
            project.UndoProject();
            Assert.Equal("5", view.PMUConfigGrid["tbTimeout", 0].Value);
            // After redo the next edit builds on the redone state, and the saved file holds 7.
            project.RedoProject();
            Edit(view.PMUConfigGrid, "tbTimeout", 0, "7");
            project.SaveProject();
            Assert.Equal("7", (string)XElement.Load(Dir + "PDP_Config.xml").Descendants("PMUDevice").First().Attribute("timeout"));

            view.PmuTreeView.SelectedNode = pmu.FindTreeNodeByTag(Data.PMUDevs[1]);
            // Clicks the third item of the view's toolbar on D2's node. Whatever it changes, the
            // undo must bring back both device nodes.
            view.Controls.OfType<Panel>().Single().Controls.OfType<ToolStrip>().Single().Items[2].PerformClick();
            project.UndoProject();
            Assert.Equal(new[] { "D1", "D2" }, view.PmuTreeView.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
        }
    }

    [Fact]
    public void Save_takes_the_edit_of_a_unit_cell_still_open()
    {
        AddDevice("D1", 1);
        using (Form form = new Form())
        {
            PMUView view = ShowTab(form);
            view.PmuTreeView.SelectedNode = pmu.FindTreeNodeByTag(Data.PMUDevs[0].PMUs[0]);
            DataGridView grid = view.MeasurementGrid;
            // The unit editor is a ComboBox. A unit is picked but the edit is left open.
            grid.CurrentCell = grid["MmUnit", 0];
            grid.BeginEdit(true);
            ((ComboBox)grid.EditingControl).SelectedItem = UnitTypes.Unit[1];

            // Saving must commit the open edit first, so the cell and the file both hold Unit[1].
            Assert.True(project.SaveProject());

            Assert.Equal(UnitTypes.Unit[1], grid["MmUnit", 0].Value);
            // Unit[1] is saved as refUnitTypeID 1, replacing the 2 set by AddDevice.
            Assert.Equal("1", (string)XElement.Load(Dir + "PDP_Config.xml").Element("Measurements").Elements().Single().Attribute("refUnitTypeID"));
        }
    }

    [Fact]
    public void PMU_renamed_in_the_device_grid_after_a_limit_edit_is_saved()
    {
        AddDevice("D1", 1);
        using (Form form = new Form())
        {
            PMUView view = ShowTab(form);
            view.PmuTreeView.SelectedNode = pmu.FindTreeNodeByTag(Data.PMUDevs[0].PMUs[0]);
            // A limit edit in the measurement grid comes first, then a PMU rename in the device
            // grid. The saved file must carry the rename.
            Edit(view.MeasurementGrid, "MmHigh1Val", 0, "55.5");
            Edit(view.PMUConfigGrid, "tbPMUName", 0, "P9");
            project.SaveProject();

            Assert.Equal("P9", (string)XElement.Load(Dir + "PDP_Config.xml").Descendants("PMU").Single().Attribute("name"));
        }
    }
}

/// <summary>The PMU tab shown at the Engineer's start, before any project is made or opened.</summary>
public class PMUTabAtStartTests : ProjectFixture
{
    [Fact]
    public void PMU_tab_is_off_until_a_project_is_made()
    {
        workItem.Services.AddNew<PMUConfigService, IPMUConfigService>();
        using (Form form = new Form())
        {
            PMUView view = workItem.SmartParts.AddNew<PMUView>();
            form.Controls.Add(view);
            form.Show();
            // No project exists yet, so the view is off. CreateProject turns it on.
            Assert.False(view.ViewEnabled);
            project.CreateProject("Alpha");
            Assert.True(view.ViewEnabled);
        }
    }
}
