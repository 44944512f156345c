/*
 * Declares the view contract that the ICCP tree presenter fills with its event-objects tree.
 */
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.ICCPModule
{
    public interface IICCPTreeView
    {
        void FillTreeView2(TreeNode<Leaf> tree, TreeTypes eTypeOfTree);

        void EggPtr();
        void ResetEggPtr();

    }
}
