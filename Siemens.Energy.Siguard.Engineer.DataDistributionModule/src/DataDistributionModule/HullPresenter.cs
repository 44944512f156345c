/*
 * Declares two presenters over the IDummy view type. Each has only an empty constructor, so
 * neither holds state nor adds behavior of its own.
 */
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule
{
    public class HullPresenter : Presenter<IDummy>
    {
        public HullPresenter() { }
    }

    public class Hull2Presenter : Presenter<IDummy>
    {
        public Hull2Presenter() { }
    }
}
