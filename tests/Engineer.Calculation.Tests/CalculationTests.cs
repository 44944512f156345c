/*
 * Exercises the calculation service against a real project the fixture builds fresh for each test.
 * The constructor adds the service to the WorkItem, creates the project and seeds two
 * measurements. Add then builds each calculation the way the details view would and registers it
 * through the service, while Errors keeps only the error messages of a validation run. The tests
 * read results back through the service's tree nodes, AllCalculations and the saved XML. Two of
 * them reach private fields, handlers or presenter views by reflection to drive the UI side.
 */
using System.Windows.Forms;
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Siemens.Energy.Siguard.Engineer.CalculationModule;
using Siemens.Energy.Siguard.Engineer.CalculationService;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.ProjectModule.Types;
using Xunit;

/// <summary>
/// The calculation service joined with the project and validation services in one WorkItem, on a new
/// project below the temp folder holding a voltage (U1) and a current phasor (I1); set up by
/// ProjectFixture. Every message box is answered with Yes.
/// </summary>
public class CalculationTests : ProjectFixture
{
    readonly ICalculationService service;

    public CalculationTests()
    {
        // Created through the WorkItem, so the service gets its dependencies from the services the
        // fixture has already registered.
        service = workItem.Services.AddNew<CalculationService, ICalculationService>();
        project.CreateProject("Alpha");
        // Measurement 901 (U1) gets unit type 2 and 902 (I1) gets unit type 1; the unit-type tests
        // below expect exactly these values per input.
        Data.Measurements[0] = new Measurement { ID = 901, Name = "U1", RefUnitTypeId = 2 };
        Data.Measurements[1] = new Measurement { ID = 902, Name = "I1", RefUnitTypeId = 1 };
        // Holds the highest filled index rather than the count, so two entries give 1, the same
        // convention Add uses for NoRefIDs.
        Data.NoMeasurements = 1;
        // Commits the seeded measurements to the project data before any test adds a calculation.
        Data.SaveChanges(eProjectUpdateType.eCalculation);
    }

    /// <summary>
    /// Read anew on every access, so it follows whatever the project currently holds after a save,
    /// an undo or a reopen.
    /// </summary>
    IConfigData Data { get { return project.CalculationConfigData; } }

    /// <summary>A calculation as the details leave it: the function's operands dropped, the unit of the first.</summary>
    Calculation Add(string name, short function, params uint[] operands)
    {
        // NoRefIDs is the last operand index: six operands give 5, and a call with no operands
        // gives -1.
        var calc = new Calculation { ID = service.GetNewID(), Name = name, Factor = 1, RefFunctionID = function, NoRefIDs = (short)(operands.Length - 1) };
        // Every one of the cMaxRefIDs slots gets an Operand; slots past the given ids get 0, the
        // same value a deletion leaves behind.
        for (int i = 0; i < Calculation.cMaxRefIDs; i++) calc.Operands[i] = new Operand(i < operands.Length ? operands[i] : 0);
        ((CalculationService)service).GetUnitTypeByMeasOrCalIDAsString(operands.FirstOrDefault(), out calc.RefUnitTypeId);
        // Function 0 stands for a calculation without a formula, which is typed Undefined; every
        // other function is typed Analog.
        calc.Type = function == 0 ? Calculation.CTypes.Undefined : Calculation.CTypes.Analog;
        // Registering the calculation puts it into the config data and into the tree that the
        // assertions read.
        service.AddNewCalculationToConfigData(calc);
        return calc;
    }

    string[] Errors()
    {
        // Warnings and other message types are dropped, so the assertions compare only error
        // texts, in the order Validate yields them.
        return service.Validate().Where(v => v.ValidationType == eValidationMsgType.Error).Select(v => v.Message).ToArray();
    }

    [Fact]
    public void New_calculation_without_formula_is_listed_and_saved()
    {
        // On a project without calculations the service proposes "[1]", as the first assertion
        // checks.
        Calculation calc = Add(service.GetANewCalcName(0), 0);

        Assert.Equal("[1]", calc.Name);
        Assert.Equal(new[] { "[1]" }, service.RootNodeCalculations.Nodes.Cast<TreeNode>().Select(n => n.Text));
        // The save writes PDP_Config.xml into the fixture's Dir, and the calculation must appear
        // there under CalculatedObjects with its name attribute.
        Assert.True(project.SaveProject());
        Assert.Contains(XElement.Load(Dir + "PDP_Config.xml").Element("CalculatedObjects").Elements(),
            e => (string)e.Attribute("name") == "[1]");
    }

    [Fact]
    public void New_calculation_after_a_save_gets_a_free_id()
    {
        Calculation first = Add("A", 0);
        // The first save drops the number given out and left unused, the second checks the calculation's own.
        Assert.True(project.SaveProject() && project.SaveProject());

        // A calculation added after the two saves has to get an ID that differs from the first
        // one's, or the two would collide in the config.
        Calculation second = Add("B", 0);

        Assert.NotEqual(first.ID, second.ID);
        Assert.Equal(new[] { "A", "B" }, service.RootNodeCalculations.Nodes.Cast<TreeNode>().Select(n => n.Text));
    }

    [Fact]
    public void Duplicate_gets_a_new_id_and_the_same_operands()
    {
        // Function 12 with six operands alternating U1 and I1; selecting it through
        // UpdateCalculationDetails is what the details do before a duplicate.
        Calculation calc = Add("P", 12, 901, 902, 901, 902, 901, 902);
        service.UpdateCalculationDetails(calc.ID);

        uint copy = service.DuplicateCalculation(calc.ID);

        Assert.NotEqual(calc.ID, copy);
        // The copy keeps the operands of the original, so its first two refer to U1 and I1.
        Assert.Equal(new uint[] { 901, 902 }, service.AllCalculations.First(c => c.ID == copy).Operands.Take(2).Select(o => (uint)o));
        // The tree then holds two nodes, the original and its copy.
        Assert.Equal(2, service.RootNodeCalculations.Nodes.Count);
    }

    [Fact]
    public void Delete_removes_the_calculation_and_clears_operands_that_used_it()
    {
        Calculation u = Add("U", 1, 901, 901);
        // The second calculation uses the first one's ID as its operand, so deleting the first has
        // to clear that reference.
        Calculation user = Add("Twice U", 18, u.ID, 0);

        Assert.True(service.DeleteTheActualCalculation(u.ID));
        // Rebuilds the tree from the data, so the node list reflects the deletion.
        service.UpdateAllViews();

        Assert.Equal(new[] { "Twice U" }, service.RootNodeCalculations.Nodes.Cast<TreeNode>().Select(n => n.Text));
        // With U gone, index 0 holds "Twice U", and its operand that pointed to U is reset to 0.
        Assert.Equal(0u, (uint)service.AllCalculations[0].Operands[0]);
    }

    [Fact]
    public void Undo_of_a_delete_brings_the_selected_calculation_back()
    {
        Calculation calc = Add("P", 0);
        // The calculation is selected first, because the undo has to bring back the selected one.
        service.UpdateCalculationDetails(calc.ID);
        Assert.True(service.DeleteTheActualCalculation(calc.ID));
        service.UpdateAllViews();

        // Undo restores the project data from before the deletion, and the tree lists P again.
        project.UndoProject();

        Assert.Equal(new[] { "P" }, service.RootNodeCalculations.Nodes.Cast<TreeNode>().Select(n => n.Text));
    }

    [Fact]
    public void Each_input_expects_the_unit_of_the_first_operand_of_its_kind()
    {
        // Power's inputs alternate U1 (unit 2) and I1 (unit 1); in Sum the first operand is I1, so
        // every input of that function is expected to have unit 1.
        Calculation power = Add("P", 12, 901, 902, 901, 902, 901, 902);
        Calculation sum = Add("Sum", 1, 902, 901);

        short[] types;
        // Returns true and fills types with the expected unit per input slot; only the first six
        // slots are compared.
        Assert.True(service.GetCalculationInputUnitType(power, out types));
        Assert.Equal(new short[] { 2, 1, 2, 1, 2, 1 }, types.Take(6));
        service.GetCalculationInputUnitType(sum, out types);
        // Sum expects unit 1 for both inputs even though its second operand, U1, has unit 2.
        Assert.Equal(new short[] { 1, 1 }, types.Take(2));
        // The details choose the formula again when a calculation is selected after one of another group.
        service.SetCalculationInputUnitTypesWithSelectedFunction(power);
        service.GetCalculationInputUnitType(power, out types);
        // Re-choosing the formula must leave power's expected units exactly as they were.
        Assert.Equal(new short[] { 2, 1, 2, 1, 2, 1 }, types.Take(6));
    }

    [Fact]
    public void Validation_reports_a_mismatched_unit_and_passes_a_matching_one()
    {
        Add("P", 12, 901, 902, 901, 902, 901, 902);
        Add("Sum", 1, 902, 901);

        // Only Sum's second input is reported, because U1's unit 2 differs from the unit 1
        // expected there; the PSS curve message is an error on every project here.
        Assert.Equal(new[] { "Unit type of the second input measurement of calculation 'Sum' is not valid.", "PSS Curve is not available. " },
            Errors());
        // After validation the last node, Sum, carries image index 4.
        Assert.Equal(4, service.RootNodeCalculations.Nodes.Cast<TreeNode>().Last().ImageIndex);
    }

    [Fact]
    public void Measurement_dragged_over_an_input_changes_its_labels_only_when_dropped()
    {
        // Both inputs start empty (operand 0), so nothing fixes their units yet.
        Calculation sum = Add("Sum", 1, 0, 0);
        CalculationDetails details = workItem.SmartParts.AddNew<CalculationDetails>();
        // Marks a calculation node rather than the root as selected, so UpdateCalculationDetails
        // fills the details for Sum.
        service.SelectedNodeIsRoot = false;
        service.UpdateCalculationDetails(sum.ID);
        // The input labels and entry boxes are private arrays of the view, so they are read by
        // reflection.
        Label[] labels = (Label[])typeof(CalculationDetails).GetField("LInputs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(details);
        TextBox[] entries = (TextBox[])typeof(CalculationDetails).GetField("EBCalcFormulaEntrys", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(details);
        // The label texts before any drag, used to check that a drag-enter alone leaves them
        // unchanged.
        string[] shown = labels.Take(2).Select(l => l.Text).ToArray();
        ListView list = new ListView();
        // The control has to exist as a window before its items can be selected, and the selected
        // items are the drag payload.
        list.CreateControl();
        // The item's tag carries measurement 901, which the drop writes into the operand.
        list.Items.Add(new ListViewItem("U1") { Tag = new ListViewItemTagData { MeasurementId = 901 } }).Selected = true;
        // Calls a private drag handler by name, with the entry box as sender and a copy drag
        // carrying the list's selected items.
        Action<string, TextBox> drag = (handler, entry) => typeof(CalculationDetails).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(details, new object[] { entry, new DragEventArgs(new DataObject(list.SelectedItems), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None) });

        drag("EBCalcFormulaEntry_DragEnter", entries[1]);
        // Entering the second entry changes no label.
        Assert.Equal(shown, labels.Take(2).Select(l => l.Text));

        drag("EBCalcFormulaEntry_DragEnter", entries[0]);
        drag("EBCalcFormulaEntry_DragDrop", entries[0]);
        // Dropping U1 on the first entry sets both input labels to "V", since Sum's inputs share
        // the first operand's unit.
        Assert.Equal(new[] { "V", "V" }, labels.Take(2).Select(l => l.Text));
        // The drop also writes 901 into Sum's first operand in the service's data.
        Assert.Equal(901u, service.AllCalculations[0].Operands[0].RefID);
    }

    /// <summary>The tree with a calculation selected.</summary>
    class Tree : ICalculationView
    {
        /// <summary>
        /// The only state of this stub: the ID its SelectedCalcID reports; all other members do
        /// nothing.
        /// </summary>
        public uint Selected;
        public void ShowCalculations(TreeNode rootNode, uint selectedCalcID) { }
        public void ActualizeCalculation(Calculation calculation, int imageIndex) { }
        public void SelectCalculation(uint calcID) { }
        public uint SelectedCalcID() { return Selected; }
    }

    [Fact]
    public void Undo_gives_the_details_the_selected_calculation_as_it_was()
    {
        Calculation calc = Add("P", 0);
        // The presenter's view is the stub, so the service sees calc as the tree's selection.
        workItem.Items.AddNew<CalculationViewPresenter>().View = new Tree { Selected = calc.ID };
        service.UpdateCalculationDetails(calc.ID);
        // The edit is made on a deep copy, so calc itself keeps the name P until the update
        // replaces it.
        Calculation edit = HCloner.DeepCopy(calc);
        edit.Name = "Q";
        // An UPDATE-type change gives the undo a step to revert.
        service.UpdateActualCalculation(edit, eProjectUpdateType.UPDATE);

        project.UndoProject();

        // After the undo the selected calculation read from the service has its name from before
        // the edit.
        Assert.Equal("P", service.GetSelectedCalculation().Name);
    }
}
