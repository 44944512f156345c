namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    /// <summary>
    /// The applications tab: tree, detail workspace and measurement list; the presenter calls nothing on it.
    /// </summary>
    public interface IApplicationView
    {
    }
}
