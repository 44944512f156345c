/*
 * KML file tree: open and close files by name, read selected TreeNodes, and import nodes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface IxKmlModel
    {
        TreeNode RootNode {get;}

        void OpenKmlFile (String FileName);

        void CloseKmlFile (String FileName);

        void ImportNode (IEnumerable<TreeNode> nodes);

        IEnumerable<TreeNode> GetSelectedNodes ();
    }
}
