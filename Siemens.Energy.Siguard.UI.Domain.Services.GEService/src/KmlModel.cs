/*
 * Loads a KML file into an XmlDocument and mirrors a chosen subset of its elements as a tree of
 * KmlNode objects, each paired with a Windows Forms TreeNode for display. KmlNodeFactory decides
 * which elements get nodes and builds the tree. KmlModel keeps the root and maps a TreeNode back
 * to its KmlNode by a reference search through findKmlNode, and it hands the XmlElement of given
 * tree nodes to the GeoConfig for import. Clear and CloseKmlFile set the root to null, after which
 * RootNode and the lookup methods throw NullReferenceException until OpenKmlFile runs again.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class KmlModel: IxKmlModel
    {
        private XmlDocument _kmlDocument;
        /// <summary>
        /// Starts as an empty node labelled root, so lookups made before OpenKmlFile find nothing
        /// instead of failing.
        /// </summary>
        private KmlNode _rootNode = new KmlNode() ;
        private GeoConfig _config = null ;

        public KmlModel(GeoConfig config) {
            _config = config;
        }

        public void Clear() {
            _rootNode = null;
        }

        public TreeNode RootNode
        {
            get {
                return _rootNode.Node;
            }
        }

        public void OpenKmlFile(String FileName)
        {
            _kmlDocument = new XmlDocument();
            _kmlDocument.Load(FileName);
            // Load throws on a missing or malformed file before the tree is replaced or the config
            // is told about the file.
            _rootNode = KmlNodeFactory.CreateTree(_kmlDocument);
            _config.AddTemporaryDocument(FileName);
        }

        public void CloseKmlFile(string FileName)
        {
            _config.RemoveTemporaryDocument();
            _kmlDocument = null;
            _rootNode = null;
        }

        public void ImportNode(IEnumerable<TreeNode> nodes)
        {
            foreach (TreeNode node in nodes){
                // TreeNodes that aren't part of this tree are skipped silently. For each one
                // found, its XmlElement is passed to the config together with the root view's
                // properties.
                KmlNode kmlnode =_rootNode.findKmlNode(node);
                if (kmlnode != null){
                    _config.ImportKml(_config.RootView.Properties, kmlnode.Element);
                }
                
            }            
        }

        public IEnumerable<TreeNode> GetSelectedNodes()
        {
            return _rootNode.GetSelectedNodes();
        }

        public XmlElement GetElement(TreeNode node)
        {
            KmlNode kmlNode = _rootNode.findKmlNode(node);
            // The root's own element is null, so GetElement on RootNode returns null just like a
            // failed lookup.
            if (kmlNode != null)
            {
                return kmlNode.Element;

            }
            return null;
        }


        public eKmlNodeType GetNodeType(TreeNode node)
        {
            KmlNode kmlNode = _rootNode.findKmlNode(node);
            if (kmlNode != null)
            {
                return kmlNode.Type;
            }
            return eKmlNodeType.other;
        }

        public void OnHideNode(TreeNode node)
        {

        }

        public void OnShowNode(TreeNode node)
        {

        }

        public void OnJumpToSelectedNode(TreeNode node)
        {

        }
    }

    /// <summary>
    /// Pairs one XmlElement with the TreeNode that shows it. AddChild and RemoveChild keep
    /// _children and the TreeNode's Nodes collection in step, so the KmlNode tree and the displayed
    /// tree have the same shape.
    /// </summary>
    public class KmlNode{
        private List<KmlNode> _children = new List<KmlNode>();
        private eKmlNodeType _type ;
        private XmlElement _element;
        private TreeNode _node ;
        private KmlNode _parent;
        
        public KmlNode()
        {
            _node = new TreeNode("root");
            _parent = null;
        }

        public KmlNode(XmlElement Element, KmlNode Parent){
            _element = Element ;
            _parent = Parent;
            _node = KmlNodeFactory.CreateNode(_element);
            _type = KmlNodeFactory.getType(_element);

            // A node attaches itself to its parent as it is built, so constructing it is enough to
            // place it in both trees.
            if (_parent != null){
                _parent.AddChild(this);
            }
            
        }


        public void AddChild(KmlNode node) {
            _children.Add(node);
            _node.Nodes.Add(node.Node);
        }

        public void RemoveChild(KmlNode node)
        {
            _node.Nodes.Remove(node.Node);
            _children.Remove(node);
        }

        public void SetParent(KmlNode node)
        {
            // Detaching from the old parent first keeps the node from being listed under two
            // parents; passing null leaves it detached.
            if (_parent != null){
                _parent.RemoveChild(this);
            }
            _parent = node;
            if (_parent != null) {
                _parent.AddChild(this);
            }


        }

        public KmlNode findKmlNode(TreeNode node)
        {
            // Matches by reference, not by text, so two TreeNodes with the same label stay
            // distinct. The search is depth-first and may visit every node.
            if (ReferenceEquals(node, _node))
            {
                return this;
            }
            else
            {
                foreach( KmlNode childNode in _children){
                    KmlNode retNode = childNode.findKmlNode(node);
                    if (retNode != null)
                    {
                        return retNode;
                    }
                }
            }
            return null;
        }

        public eKmlNodeType Type {
            get {
                return _type;
            }
        }

        public TreeNode Node  {
            get {
                return _node;
            }
        }

        public IEnumerable<TreeNode> GetSelectedNodes()
        {
            List<TreeNode> nodes = new List<TreeNode>();

            // Selected nodes are collected in pre-order, each parent before its children.
            if (Node.IsSelected){
                nodes.Add(Node);
            }
            foreach (KmlNode knode in _children)
            {
                IEnumerable<TreeNode> nextNodes= knode.GetSelectedNodes();
                if (nextNodes != null){
                    nodes.AddRange(nextNodes);
                }
            }
            return nodes;
        }

        public XmlElement Element
        {
            get
            {
                return _element;
            }

        }
    }

    public static class KmlNodeFactory
    {
        /// <summary>
        /// Maps the element names that get a node to their type. Keys are matched case-sensitively,
        /// so "placemark" does not match "Placemark".
        /// </summary>
        private static Dictionary<String, eKmlNodeType> _acceptedNodes;

        static KmlNodeFactory() {
            _acceptedNodes = new Dictionary<string, eKmlNodeType>();
            _acceptedNodes.Add("kml", eKmlNodeType.file);
            _acceptedNodes.Add("Folder", eKmlNodeType.file);
            _acceptedNodes.Add("NetworkLink", eKmlNodeType.file );
            _acceptedNodes.Add("Placemark", eKmlNodeType.placeholder);
            _acceptedNodes.Add("coordinates", eKmlNodeType.attribute);
            _acceptedNodes.Add("name", eKmlNodeType.attribute);
            _acceptedNodes.Add("description", eKmlNodeType.attribute);
            _acceptedNodes.Add("snippet", eKmlNodeType.attribute);
            _acceptedNodes.Add("Region", eKmlNodeType.attribute);
            _acceptedNodes.Add("LookAt", eKmlNodeType.attribute);
            _acceptedNodes.Add("Camera", eKmlNodeType.attribute);

        }

        public static TreeNode CreateNode(XmlElement element)
        {
            // The node text depends on the element name; for example, <name>Tower</name> shows as
            // "name: Tower". description, coordinates, Camera, LookAt and Region put their content
            // in the tooltip. ImageKey is the element name, so an image list can pick an icon per
            // kind.
            TreeNode node = new TreeNode(element.Name);
            switch (element.Name )
            {
                case "Placemark":
                    node.Text = element.Name + ": ";
                    break;
                case "name":
                    node.Text = element.Name + ": " + element.InnerText;
                    break;
                case "description":
                    node.Text = element.Name;
                    node.ToolTipText = element.InnerText ;
                    break;
                case "coordinates":
                    node.Text = element.Name;
                    node.ToolTipText = element.InnerText;
                    break;
                case "Camera":
                case "LookAt":
                    node.Text = element.Name;
                    node.ToolTipText = element.InnerText;
                    break;
                case "Region":
                    node.Text = element.Name;
                    node.ToolTipText = element.InnerText;
                    break;
                case "visibility":
                    node.Text = element.Name + ": " + element.InnerText;
                    break;
                default :
                    node.Text = element.Name;
                    break;
            }
            node.ImageKey = element.Name;
            return node;
        }

        public static Boolean AcceptedNode(XmlElement element)
        {
            if (element != null && _acceptedNodes.ContainsKey(element.Name))
            {
                return true;
            }
            return false;
        }

        public static KmlNode CreateTree(XmlDocument xmlDoc)
        {
            KmlNode tree = new KmlNode();
            // GetElementsByTagName finds Document elements at any depth; only when there is none
            // is the whole document element walked.
            XmlNodeList nodelist = xmlDoc.GetElementsByTagName("Document");

            foreach (XmlNode xnode in nodelist)
            {
                if (xnode.NodeType == XmlNodeType.Element)
                {
                    WorkNode((XmlElement)xnode, tree);
                }
            }
            if (nodelist.Count == 0)
            {
                WorkNode(xmlDoc.DocumentElement, tree);
            }
            return tree;
        }

        public static eKmlNodeType getType(XmlElement element)
        {
            if (_acceptedNodes.ContainsKey(element.Name))
            {
                return _acceptedNodes[element.Name];
            }
            return eKmlNodeType.other;
        }

        private static void WorkNode(XmlElement element, KmlNode Parent)
        {
            // Accepted elements become a KmlNode under Parent. Other elements get no node, but
            // their children are still walked and hang from the same Parent. Example:
            // Placemark/Point/coordinates puts a coordinates node directly under the Placemark
            // node, since Point isn't accepted.
            if (element != null ){
                if (AcceptedNode(element)){
                    KmlNode node = new KmlNode(element, Parent);

                    foreach (XmlNode xnode in element.ChildNodes){
                        if (xnode.NodeType == XmlNodeType.Element)
                        {
                            WorkNode((XmlElement)xnode, node);
                        }
                    }

                }else {                
                    foreach (XmlNode xnode in element.ChildNodes){
                        if (xnode.NodeType == XmlNodeType.Element)
                        {
                            WorkNode((XmlElement)xnode, Parent);
                        }
                    }   
                }
            }
        }

    }
   

}
