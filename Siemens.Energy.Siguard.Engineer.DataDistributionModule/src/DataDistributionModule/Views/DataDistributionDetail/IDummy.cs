/*
 * Declares a view contract made of only the EggPtr/ResetEggPtr pair.
 */
namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail
{
    public interface IDummy
    {
        void EggPtr();
        void ResetEggPtr();
    }
}
