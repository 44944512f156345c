namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// The about box, as its presenter sees it.
    /// </summary>
    public interface IAboutDialog
    {
    }
}
