/*
 * Declares a presenter over the IDummy view type that has only an empty constructor, so it holds
 * no state or logic.
 */
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule
{
    public class DragDropOptionsPresenter : Presenter<IDummy>
    {
        public DragDropOptionsPresenter() { }
    }
}
