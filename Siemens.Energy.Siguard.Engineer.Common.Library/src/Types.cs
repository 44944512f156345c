/*
 * Shared enums and a copy interface used across the library. TreeNodeHelper writes TreeTypes names
 * into text keys and reads them back by substring search in declaration order. It also matches the
 * DD_LEVEL names ROOT and PDCServer as string prefixes, so renaming or reordering members changes
 * parsing results.
 */
namespace Siemens.Energy.Siguard.Engineer.Common.Library
{
    public enum DD_LEVEL
    {
        ROOT,
        PDCServer,
        PMUServer,
        DD,
        IN,
        OUT,
        NAMEPLATE,
        DD_LEVEL_IS_ROOT,
        DD_LEVEL_IS_TREETYPE,
        DD_LEVEL_IS_NODE,
        SIGUARD_ENGINEE_TRANSPORT_DD
    }

    public enum ICON_TYPE
    {
        PMU,
        ERROR,
        FOLDER,
        LOGICAL_PMU
    }

    public interface IDeepCopy
    {
        object CreateDeepCopy();
    }

    /// <summary>
    /// Numeric values follow declaration order from Invalid = 0, so inserting a member shifts every
    /// later value as well as the order of the substring matching.
    /// </summary>
    public enum TreeTypes
    {
        Invalid,
        VSCs,
        ISDs,
        PSRs,
        C37118,
        C37118_PMU,
        ICCP,
        OPC,
        ICCPServer,
        Measurements,
        Groupindication,
        Other,
        PSRJobs,
        // Appended after the members above, so the text matching of those stays as it was.
        ISDS,
        NOSECURVE_ITEM,
        PSTREE_ITEM,
        AppSNMP,
        Appl,
        PDCServer,
        OPCServer,
        ICCPServerObjects,
        ICCPServerEventObjects,
        bigtree4Communication,
        tree4_2nd_page_EventObjects,
        COMMUNICATION,
        CORE,
        STATION,
        CHANNEL,
        AUTOMATIONINSTANCE,
        OPCSUBSCRIPTION,
        ICCPSUBSCRIPTION,
        OPCCONFIGURATION,
        OPCPATH,
        ICCPTag,
        ICCPObject,
        ICCPEvent,
        ICCP_Server,
        Island,
        Islands,
        IslandDetetction,
        NAMEPLATE,
        DATADISTRIBUTOR,
        DATADISTRIBUTOR_ICCP_ID,
        DataDistribution,
        Private_DataDistribution,
        Public_DataDistribution,
        IED_RTU,
        Count_RTU,
        SlaveGroupElement,
        SlaveBayElement,
        SlaveElement,
        BoardElement,
        ChildBoardElement,
        EventDataFile,
        eApplicationTree,
        eCommunicationTree,
        eGroupTree,
        eTreeApplication
    }
}
