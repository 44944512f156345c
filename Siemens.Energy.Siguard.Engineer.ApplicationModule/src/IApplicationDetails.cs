namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    /// <summary>
    /// The panel holding the detail workspace; the presenter calls nothing on it.
    /// </summary>
    public interface IApplicationDetails
    {
    }
}
