namespace Siemens.Energy.Siguard.Engineer.Common.Library
{
    /// <summary>
    /// ROOT and PDCServer are matched by name against the start of key strings in TreeNodeHelper.
    /// </summary>
    public enum DD_LEVEL
    {
        ROOT,
        PDCServer,
        PMUServer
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
    /// Names are matched as text in paths and keys, by prefix and by substring in declaration
    /// order. Renaming or reordering members changes which type is detected.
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
        PSRJobs
    }
}
