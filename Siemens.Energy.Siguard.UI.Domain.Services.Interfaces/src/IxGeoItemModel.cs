/*
 * Geographic item model built from WinForms TreeNode objects, with root and last nodes and an
 * ImageList. The tree is edited through create, move, rename, copy, cut, paste and delete calls.
 * Items and views use separate property types, IxGeoItemProperties and IxGeoViewProperties, and
 * each can be created, dragged on the map and updated. UpdateProperties returns a Boolean and
 * takes a leave flag. KML XmlElements can be imported under a node or into an item's properties.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface IxGeoItemModel
    {

        void Reload ();
        ImageList ImageList { get; }
        TreeNode RootNode { get; }
        TreeNode LastNode { get;}
        /// <summary>
        /// Classifies a node with an eGeoTreeNodeType value.
        /// </summary>
        eGeoTreeNodeType NoteType (TreeNode node);
        void SetSelectedNode (TreeNode node);
        void CreateNode (TreeNode parent,IxGeoItemProperties properties);
        void CreateNode (TreeNode parent, IxGeoViewProperties properties);
        /// <summary>
        /// This overload builds a node from an item type and a GPS sequence instead of under a
        /// given parent.
        /// </summary>
        void CreateNode (IxGeoItemTypeProperties properties, IEnumerable<IxGpsData> gpsData);
        void DragItemOnMap (IxGeoItemProperties properties, IxGpsData gpdData);
        void DragViewOnMap (IxGeoViewProperties properties, IxGpsData gpdData);
        void DragGpsOnMap (IxGpsData oldGpsData, IxGpsData newGpsData);

        void MoveNode (TreeNode parent, TreeNode node);

        void MoveNodes (TreeNode parent, IEnumerable<TreeNode> node);

        void RenameNode (TreeNode node, String name);

        /// <summary>
        /// Paste needs a parent and an int order; Copy and Cut below accept one node or a sequence.
        /// </summary>
        void Paste (TreeNode parent,int order);

        void Copy (IEnumerable<TreeNode> nodes);

        void Copy (TreeNode node);

        void Cut (IEnumerable<TreeNode> nodes);

        void Cut (TreeNode node);

        void Delete (IEnumerable<TreeNode> nodes);

        void Delete (TreeNode nodes);

        IxGeoItemProperties GetProperties (TreeNode node);
        IxGeoItemProperties GetCurrentProperties ();
        Boolean UpdateProperties(IxGeoItemProperties properties, Boolean leave);
        Boolean UpdateProperties(IxGeoViewProperties properties, Boolean leave);
    
        void ImportKml (TreeNode selectedNode, System.Xml.XmlElement element);
        void ImportKml (IxGeoItemProperties properties,System.Xml.XmlElement element);
    }
}
