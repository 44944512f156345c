/*
 * Presenter for the limit editor view that adds nothing of its own: readiness goes to the base
 * OnViewReady, and closing goes to the base CloseView.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

using Siemens.Energy.Siguard.UI.Infrastructure.Interface;


namespace Siemens.Energy.Siguard.UI.Domain.MeasurementLimitModule
{
    public class LimitEditorViewPresenter : Presenter<ILimitEditorView>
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
