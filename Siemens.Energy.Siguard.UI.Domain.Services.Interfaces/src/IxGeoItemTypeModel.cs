/*
 * Tree of item types with reload, node selection, and property lookup for a node or the current
 * selection.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface IxGeoItemTypeModel
    {
        void Reload();
        System.Windows.Forms.TreeNode RootNode {get;}
        void SetSelectedNode (System.Windows.Forms.TreeNode node);
        IxGeoItemTypeProperties GetProperties (System.Windows.Forms.TreeNode node);
        IxGeoItemTypeProperties GetCurrentProperties ();
    }
}
