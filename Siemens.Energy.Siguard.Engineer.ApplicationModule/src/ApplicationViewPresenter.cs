/*
 * Presenter for the application view that passes OnViewReady to the base and closes through
 * base.CloseView, adding no state or event handlers of its own.
 */
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    public class ApplicationViewPresenter : Presenter<IApplicationView>
    {
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public override void OnCloseView()
        {
            base.CloseView();
        }

    }
}
