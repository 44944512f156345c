/*
 * A view implements this contract to show a tree of Leaf nodes.
 */
using Siemens.Energy.Siguard.Engineer.Common.Library;

namespace Siemens.Energy.Siguard.Engineer.ApplicationModule 
{
	public interface IApplicationTreeView 
	{
        void FillTreeView(TreeNode<Leaf> tree);
    }
}
