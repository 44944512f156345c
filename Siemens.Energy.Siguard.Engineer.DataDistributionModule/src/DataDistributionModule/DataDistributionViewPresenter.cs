/*
 * Presenter for the data distribution view. It passes the view-ready notification to its base
 * class, and on close it calls the base CloseView.
 */
using System;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule
{
    public class DataDistributionViewPresenter : Presenter<IDataDistributionView>
    {
        #region Type methods
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public override void OnCloseView()
        {
            base.CloseView();
        }


        #endregion
    }
}
