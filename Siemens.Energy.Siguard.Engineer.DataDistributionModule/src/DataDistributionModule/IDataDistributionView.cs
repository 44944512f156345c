namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule
{
    /// <summary>
    /// View of the communication tab; its presenter calls no members.
    /// </summary>
    public interface IDataDistributionView
    {
    }
}
