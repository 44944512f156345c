namespace Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services
{
    /// <summary>
    /// Knows the smart part last activated in the shell's workspaces.
    /// </summary>
    public interface IActiveViewMonitorService
    {
        object ActiveView { get; }
    }
}
