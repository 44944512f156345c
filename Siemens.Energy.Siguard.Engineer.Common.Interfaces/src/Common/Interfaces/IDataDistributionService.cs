/*
 * Declares the data-distribution service, which rebuilds and returns the communication tree for a
 * chosen TreeTypes and validates either everything or one item by a long ID.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.Engineer.Common.Library;

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    public interface IDataDistributionService : IValidator
    {
        void UpdateApplicationTrees(TreeTypes etype);
        TreeNode<Leaf> GetTree4Communication(TreeTypes etype);
        IEnumerable<ValidationInfo> Validate_item(TreeTypes tt,long ID);
    }
}
