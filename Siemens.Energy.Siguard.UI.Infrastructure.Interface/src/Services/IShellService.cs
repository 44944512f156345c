using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services
{
    /// <summary>
    /// What the shell offers the modules.
    /// </summary>
    public interface IShellService
    {
        IxFavManager FavoriteManager { get; }

        void ShowInDockWorkspace(Control smartPart);
    }
}
