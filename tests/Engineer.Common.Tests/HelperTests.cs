/*
 * Tests the project-service helpers for ICCP, PSR, OPC and statistics sections against proxy fakes
 * instead of a project, together with Differ.Check and PMUDev.init. Fake<T> builds an interface
 * proxy whose property setters store into Values and whose getters read back from it; other
 * methods run the delegate registered in Calls. The constructor makes the project fake hand out
 * IDs counting up from 5001 and return the config-data fake for both of its data properties. That
 * way a helper reading data through ProjectService sees the same object the test passes to it.
 * Reported counts the modal boxes Differ.Check opens by closing each one from a timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using PDP_CONFIG;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.ProjectService;
using Xunit;

/// <summary>An interface whose properties keep what is set; methods answer through Calls.</summary>
class Fake<T> : RealProxy where T : class
{
    /// <summary>
    /// Property values by name without the get_ or set_ prefix; a property never set reads as null,
    /// or as its type's default for value types.
    /// </summary>
    public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
    /// <summary>
    /// Results for non-property methods by method name; an unregistered method returns null or a
    /// default value.
    /// </summary>
    public readonly Dictionary<string, Func<object>> Calls = new Dictionary<string, Func<object>>();
    public Fake() : base(typeof(T)) { }
    /// <summary>
    /// Every access returns a transparent proxy whose calls land in Invoke.
    /// </summary>
    public T Object { get { return (T)GetTransparentProxy(); } }

    public override IMessage Invoke(IMessage msg)
    {
        var call = (IMethodCallMessage)msg;
        var method = (MethodInfo)call.MethodBase;
        object ret = null;
        // The four-character prefix is cut off, so setting ApplicationConfigData stores the value
        // under "ApplicationConfigData".
        if (method.Name.StartsWith("set_")) Values[method.Name.Substring(4)] = call.InArgs[0];
        else if (method.Name.StartsWith("get_")) Values.TryGetValue(method.Name.Substring(4), out ret);
        else if (Calls.ContainsKey(method.Name)) ret = Calls[method.Name]();
        // A null result for an int or bool return type would fail when the caller unboxes it, so
        // such calls get the type's default instead, e.g. 0.
        if (ret == null && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
            ret = Activator.CreateInstance(method.ReturnType);
        // No out arguments are passed back, only the return value.
        return new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
    }
}

/// <summary>
/// Parent and Child allow a cycle; the array, list and struct-held array give Differ element
/// collections to compare.
/// </summary>
class Node { public Node Parent, Child; public int[] Values; public List<string> Names; public Held Held; }
struct Held { public int[] Values; }

public class HelperTests
{
    readonly Fake<IConfigData> data = new Fake<IConfigData>();
    readonly Fake<IProjectService> project = new Fake<IProjectService>();

    public HelperTests()
    {
        uint id = 5000;
        // Pre-increment, so the first ID handed out is 5001, the number the new ICCP server's name
        // shows.
        project.Calls["GetUniqueId"] = () => ++id;
        // Both data properties return the same fake, so a helper writes to the object the
        // assertions read.
        project.Values["ApplicationConfigData"] = data.Object;
        project.Values["DataDistributionData"] = data.Object;
        // Every measurement has the name U1.
        data.Calls["GetNameOfMeasurement"] = () => "U1";
    }

    [Fact]
    public void ICCP_deletes_only_the_object_of_the_flag_it_is_given()
    {
        var helper = new ICCP_HELPER { ProjectService = project.Object };
        // Stored so the config-data fake returns this helper when asked for its ICCP helper.
        data.Values["iccp_helper"] = helper;
        // One server with ID 21 and server data without objects.
        data.Values["iccp"] = new PDP_CONFIGICCPServers
        {
            ICCPServer = new[] { new PDP_CONFIGICCPServersICCPServer { iccpID = 21, ICCPServerData = new PDP_CONFIGICCPServersICCPServerICCPServerData() } }
        };

        // Both calls return false, yet both add an object for measurement 1001, as the remaining
        // Angle object shows.
        Assert.False(helper.CreateICCPServerObject(data.Object, true, 1001, "21", ICCP_1stPage_FLAGS.Magnitude));
        Assert.False(helper.CreateICCPServerObject(data.Object, true, 1001, "21", ICCP_1stPage_FLAGS.Angle));
        // The Magnitude flag selects which object to remove; the Angle object for the same
        // measurement stays.
        Assert.True(helper.DeleteICCPServerObject(data.Object, "21", "1001", ICCP_1stPage_FLAGS.Magnitude));

        var objects = data.Object.iccp.ICCPServer[0].ICCPServerData.ICCPServerObjects;
        Assert.Single(objects);
        Assert.Equal(PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.Angle, objects[0].refType);
        Assert.Equal(tICCPScopeType.System, objects[0].scope);
    }

    [Fact]
    public void ICCP_server_is_added_to_a_section_without_servers()
    {
        var helper = new ICCP_HELPER { ProjectService = project.Object };
        // A section that has a name but no server array.
        data.Values["iccp"] = new PDP_CONFIGICCPServers { name = "ICCP Main" };

        Assert.True(helper.NewICCP(data.Object));

        // The new server's name ends with the ID from GetUniqueId, 5001 here.
        Assert.Equal("New ICCP RC 5001", data.Object.iccp.ICCPServer[0].name);
    }

    [Fact]
    public void PSR_job_is_deleted_with_its_modes_and_application_results()
    {
        var helper = new PSR_HELPER { ProjectService = project.Object };
        data.Values["psr_helper"] = helper;
        data.Values["ApplicationResults"] = new[] { new ApplicationResult { ID = 1300 }, new ApplicationResult { ID = 1301 }, new ApplicationResult { ID = 1302 } };
        // The highest used index rather than a count: three results give 2.
        data.Values["NoApplicationResults"] = 2;
        // Builds a job with one output reference and one mode whose outputs reference the given
        // IDs.
        PDP_CONFIGApplicationsPSRsPSRJob Job(int id, string output, params string[] modeOutputs) => new PDP_CONFIGApplicationsPSRsPSRJob
        {
            psrID = id,
            Output = new PDP_CONFIGApplicationsPSRsPSRJobOutput { refID = output },
            PSModes = new PDP_CONFIGApplicationsPSRsPSRJobPSModes
            {
                PSMode = new[] { new PDP_CONFIGApplicationsPSRsPSRJobPSModesPSMode { psrID = "13", Outputs = Array.ConvertAll(modeOutputs, o => new PDP_CONFIGApplicationsPSRsPSRJobPSModesPSModeOutput { refID = o }) } }
            }
        };
        // Job 12 references results 1300 and 1301, job 14 references 1302.
        data.Values["psrs"] = new PDP_CONFIGApplicationsPSRs
        {
            PSR = new[] { new PDP_CONFIGApplicationsPSRsPSR { psrID = 11, Jobs = new[] { Job(12, "1300", "1301"), Job(14, "1302") } } }
        };

        // Deleting job 12 with its results removes 1300 and 1301, which leaves 1302 at index 0 and
        // the index count at 0.
        Assert.True(helper.DeleteJob(data.Object, 11, 12, true));

        Assert.Equal(new[] { 14 }, Array.ConvertAll(data.Object.psrs.PSR[0].Jobs, j => j.psrID));
        Assert.Equal(0, data.Object.NoApplicationResults);
        Assert.Equal(1302u, data.Object.ApplicationResults[0].ID);
    }

    [Fact]
    public void OPC_item_is_added_once_updated_and_deleted()
    {
        var helper = new OPC_HELPER { ProjectService = project.Object };

        // No OPC section is set on the fake, so the helper creates it through the property setter.
        helper.UpdateOPCMeasurement(data.Object, 1001, false);
        helper.UpdateOPCMeasurement(data.Object, 1002, false);
        // A second update of 1002 changes the existing item instead of adding another one.
        helper.UpdateOPCMeasurement(data.Object, 1002, true);
        Assert.True(helper.DeleteOPCMeasurement(data.Object, 1001));

        var items = data.Object.opc.OPCDAServer.OPCDAItems;
        Assert.Single(items);
        Assert.Equal(1002, items[0].refID);
        // The update sets both the invert value and its Specified flag, which serializers use to
        // decide whether to write the value.
        Assert.True(items[0].invert && items[0].invertSpecified);
    }

    [Fact]
    public void OPC_item_is_added_to_a_server_without_an_item_list()
    {
        var helper = new OPC_HELPER { ProjectService = project.Object };
        // A server whose item list is null.
        data.Values["opc"] = new PDP_CONFIGOPCDAServers { OPCDAServer = new PDP_CONFIGOPCDAServersOPCDAServer { name = "OPC1" } };

        Assert.True(helper.UpdateOPCMeasurement(data.Object, 1001, false));

        Assert.Equal(1001, data.Object.opc.OPCDAServer.OPCDAItems.Single().refID);
    }

    [Fact]
    public void Statistics_block_gets_one_object_per_statistic_type()
    {
        var helper = new STATISTICS_HELPER { ProjectService = project.Object };
        string[] names = { "unit not given", "electric current", "electric voltage", "real power P", "reactive power Q", "apparent power S", "phase angle", "frequency f", "rate of change of f", "noUnit", "Deprecated", "Time" };
        // UnitTypes keeps static arrays shared by all instances, so this fills them for the whole
        // process, with ID equal to index.
        for (short i = 0; i < names.Length; i++) { UnitTypes.Name[i] = names[i]; UnitTypes.UnitTypeId[i] = i; }
        data.Values["UT"] = new UnitTypes();
        data.Values["PMUDevs"] = new[] { new PMUDev() };

        // Device 0 gets a statistics block named for Dev1.
        Assert.True(helper.checkStatisticsBlock(0, "Dev1", true, data.Object));

        var refs = data.Object.PMUDevs[0].Statistic.RefSObject;
        var objects = data.Object.statistics.Items;
        // One reference per tRefTypeStatistics value.
        Assert.Equal(Enum.GetValues(typeof(tRefTypeStatistics)).Length, refs.Length);
        Assert.Equal(refs.Length, objects.Length);
        for (int i = 0; i < refs.Length; i++)
        {
            // References and objects are in the same order and match one to one by ID.
            Assert.Equal(refs[i].refID, objects[i].id);
            // Latency objects get unit type "11", every other statistic gets "9".
            Assert.Equal(refs[i].statisticType == tRefTypeStatistics.Latency ? "11" : "9", objects[i].refUnitTypeID);
        }
    }

    /// <summary>The differences Differ.Check reports, each a message box answered with OK.</summary>
    static int Reported(object a, object b)
    {
        var shown = new HashSet<Form>();
        using (var answer = new Timer { Interval = 50 })
        {
            // A forms timer ticks on the UI thread, and the modal box's message loop keeps it
            // ticking while Check waits; the list is copied because closing a form changes
            // OpenForms.
            answer.Tick += (s, e) => { foreach (Form f in new ArrayList(Application.OpenForms)) if (f.Modal && shown.Add(f)) f.DialogResult = DialogResult.OK; };
            answer.Start();
            Differ.Check(a, b);
        }
        // The set counts each box once, even if it is still open at a later tick.
        return shown.Count;
    }

    [Fact]
    public void Differ_ends_at_a_child_pointing_back_to_its_parent()
    {
        Node a = new Node(), b = new Node();
        // Each child refers back to its parent, so a walk that follows every reference would never
        // end.
        a.Child = new Node { Parent = a };
        b.Child = new Node { Parent = b };

        // The walk stops at the cycle without reporting anything.
        Assert.Equal(0, Reported(a, b));
    }

    [Fact]
    public void Differ_compares_the_elements_of_arrays_and_lists()
    {
        // Nodes made with different v and n differ in one element of each collection.
        Func<int, string, Node> node = (v, n) => new Node { Values = new[] { 1, v }, Names = new List<string> { "a", n }, Held = new Held { Values = new[] { v } } };

        Assert.Equal(0, Reported(node(2, "b"), node(2, "b")));
        // Three differences: the second entry of Values, the second entry of Names and the held
        // array's only element.
        Assert.Equal(3, Reported(node(2, "b"), node(3, "c")));
    }

    [Fact]
    public void PMU_device_init_gives_an_empty_device()
    {
        // init(3) on a device built with 7 leaves it with no PMUs, which shows as -1.
        PMUDev dev = new PMUDev(7).init(3);

        Assert.Equal(-1, dev.NoPMUs);
    }

    /// <summary>
    /// The only field is private to the base class, so differences are found only if Differ walks
    /// the fields of base types as well.
    /// </summary>
    class Kept { readonly int value; public Kept(int v) { value = v; } }
    class Derived : Kept { public Derived(int v) : base(v) { } }

    [Fact]
    public void Differ_compares_the_private_fields_of_a_base_class()
    {
        Assert.Equal(0, Reported(new Derived(1), new Derived(1)));
        // Different values in the base field give one report.
        Assert.Equal(1, Reported(new Derived(1), new Derived(2)));
    }
}
