using System.Windows.Forms;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.UI;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// Presenter of the shell window and the shell service of the modules: their views go to the
    /// dock workspace, whose layout the favorite manager saves and restores.
    /// </summary>
    public class ShellLayoutViewPresenter : Presenter<ShellForm>, IShellService
    {
        private FavoriteManager _favoriteManager;

        protected override void OnViewSet()
        {
            _favoriteManager = new FavoriteManager(View.DockWorkspace);
        }

        public IxFavManager FavoriteManager
        {
            get { return _favoriteManager; }
        }

        public void ShowInDockWorkspace(Control smartPart)
        {
            View.DockWorkspace.Show(smartPart);
        }
    }
}
