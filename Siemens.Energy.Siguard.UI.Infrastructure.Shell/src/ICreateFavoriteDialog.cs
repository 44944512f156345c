namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// The dialog that names a new favorite, as its presenter sees it.
    /// </summary>
    public interface ICreateFavoriteDialog
    {
    }
}
