/*
 * Closes the About dialog's view through the base presenter when asked to.
 */
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    public class AboutDialogPresenter : Presenter<IAboutDialog>
    {
        public override void OnCloseView()
        {
            base.CloseView();
        }
    }
}
