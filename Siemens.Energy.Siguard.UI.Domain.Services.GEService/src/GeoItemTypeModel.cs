/*
 * Builds a Windows Forms tree of geo item types from a GeoConfig, merges every type's images into
 * one shared ImageList and maps a clicked TreeNode back to that type's properties.
 * GeoItemTypeModel owns a placeholder root GeoItemTypeTreeNode whose children wrap the configured
 * IxGeoItemType entries. Each child's TreeNode is also added under the root's TreeNode, so
 * RootNode can be handed straight to a TreeView. Lookups search the wrapper tree, first by
 * reference and then by display text. Disposing the model disposes its image list and the root
 * wrapper, which in turn disposes its own properties.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Reload runs in the constructor, so RootNode and ImageList are already filled once
    /// construction returns.
    /// </summary>
    public class GeoItemTypeModel : Interfaces.IxGeoItemTypeModel, IDisposable
    {
        GeoConfig _config;
        GeoItemTypeTreeNode _rootNode;
        /// <summary>
        /// Set only by SetSelectedNode and cleared by Clear; it feeds GetCurrentProperties.
        /// </summary>
        GeoItemTypeTreeNode _selectedType;
        /// <summary>
        /// Holds copies of every type's images under their original keys, for tree nodes to find by
        /// ImageKey.
        /// </summary>
        ImageList _imlist = new ImageList();

        /// <summary>
        /// config must be non-null, because Reload reads _config.GeoItemTypes at once.
        /// </summary>
        public GeoItemTypeModel(GeoConfig config)
        {
            _config = config;
            Reload();
        }

        /// <summary>
        /// After Clear, call Reload before using RootNode, GetProperties or SetSelectedNode again,
        /// since each of them reads _rootNode.
        /// </summary>
        public void Clear()
        {
            _rootNode = null;
            _selectedType = null;
        }

        public void Reload()
        {
            // Emptying the list first keeps a repeated Reload from adding the same images again.
            _imlist.Images.Clear();
            // A null type makes the placeholder root with the text "root".
            _rootNode = new GeoItemTypeTreeNode(null);

            IEnumerable<IxGeoItemType> itlist = _config.GeoItemTypes;
            // A null type list leaves a root with no children.
            if(itlist != null)
            {
                foreach (IxGeoItemType type in itlist)
                {
                    ImageList lst = type.Properties.Images;
                    // Keeping each key lets the ImageKey values built in createTreeNode, such as
                    // Id plus "_normal", match an image the type supplied under that key.
                    for (int pp = 0; pp < lst.Images.Count; pp++)
                    {
                        _imlist.Images.Add(lst.Images.Keys[pp], lst.Images[pp]);
                    }

                    GeoItemTypeTreeNode node = new GeoItemTypeTreeNode(type);
                    _rootNode.AddChild(node);
                }
            }
        }

        /// <summary>
        /// When findChild returns null, the previous selection is kept rather than cleared.
        /// </summary>
        public void SetSelectedNode(TreeNode node)
        {
            GeoItemTypeTreeNode n = _rootNode.findChild(node);
            if (n != null)
            {
                _selectedType = n;
            }
        }

        /// <summary>
        /// Returns null until a matching node has been passed to SetSelectedNode.
        /// </summary>
        public Interfaces.IxGeoItemTypeProperties GetCurrentProperties()
        {
            if(_selectedType == null)
                return null;

            return _selectedType.Properties;
        }

        #region IxGeoItemTypeModel Members


        public TreeNode RootNode
        {
            get
            {
                return _rootNode.Node;
            }
        }

        public ImageList ImageList
        {
            get { return _imlist; }
        }

        /// <summary>
        /// Uses the same search as SetSelectedNode but leaves the selection as it is; passing the
        /// root's TreeNode returns the placeholder properties whose Id and Name are "root".
        /// </summary>
        public Interfaces.IxGeoItemTypeProperties GetProperties(TreeNode node)
        {
            GeoItemTypeTreeNode n = _rootNode.findChild(node);
            if (n != null)
            {
                return n.Properties;
            }
            return null;
        }

        /// <summary>
        /// Builds a new list on each call from the config, not from the tree, so the names follow
        /// the config as it is at that moment.
        /// </summary>
        public IEnumerable<string> TypeList
        {
            get 
            {
                List<string> strlst = new List<string>();
                foreach (IxGeoItemType type in _config.GeoItemTypes)
                {
                    strlst.Add(type.Properties.Name);
                }
                return strlst;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// There is no finalizer, so a call with disposing false does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_imlist != null)
                {
                    _imlist.Dispose();
                    _imlist = null;
                }
                if (_rootNode != null)
                {
                    _rootNode.Dispose();
                    _rootNode = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

    /// <summary>
    /// Pairs a TreeNode with its type and properties and keeps a child list that runs parallel to
    /// the TreeNode's Nodes; AddChild and RemoveChild update both lists together.
    /// </summary>
    public class GeoItemTypeTreeNode : IDisposable
    {
        TreeNode _node;
        IxGeoItemType _type;
        Interfaces.IxGeoItemTypeProperties _properties;
        List<GeoItemTypeTreeNode> _children = new List<GeoItemTypeTreeNode>();

        /// <summary>
        /// A null Type gives the root placeholder: Type stays null and the properties get Id
        /// "root", Name "root" and an empty geometry type.
        /// </summary>
        public GeoItemTypeTreeNode(IxGeoItemType Type)
        {
            if (Type != null)
            {
                _type = Type;
                _properties = Type.Properties;

                _node = createTreeNode(_properties);
            }
            else
            {
                _node = new TreeNode("root");
                _properties = new GeoItemTypeProperties("root", "root", "");
            }
        }

        public TreeNode Node
        {
            get { return _node; }
        }

        public Interfaces.IxGeoItemTypeProperties Properties
        {
            get { return _properties; }
            set { }
        }

        public IxGeoItemType Type
        {
            get { return _type; }
        }

        /// <summary>
        /// The search checks this node by reference, then compares the Text of each direct child,
        /// then recurses into the children. A TreeNode that is not in this tree still matches a
        /// child whose text is the same. If two children share the text "Pipe", the one added first
        /// wins.
        /// </summary>
        public GeoItemTypeTreeNode findChild(TreeNode node)
        {
            // first check to see if this node is the one we are looking for
            if (node == _node)
                return this;

            // now go through our children
            foreach (GeoItemTypeTreeNode n in _children)
            {
                // Text comes from properties.Name, so this is a name match, not an identity check.
                if (n.Node.Text == node.Text)
                {
                    return n;
                }
            }
            // The recursion starts only after no direct child matched by text.
            foreach (GeoItemTypeTreeNode n in _children)
            {
                GeoItemTypeTreeNode nd = n.findChild(node);
                if (nd != null)
                {
                    return nd;
                }
            }

            // not found
            return null;
        }

        public void AddChild(GeoItemTypeTreeNode node)
        {
            _children.Add(node);
            _node.Nodes.Add(node.Node);
        }

        public void RemoveChild(GeoItemTypeTreeNode node)
        {
            _node.Nodes.Remove(node.Node);
            _children.Remove(node);
        }

        /// <summary>
        /// The TreeNode constructor sets Text to Id, and the next lines overwrite it with Name. Tag
        /// keeps the properties object. For Id "pipe" the image keys become "pipe_normal" and
        /// "pipe_selected".
        /// </summary>
        private TreeNode createTreeNode(Interfaces.IxGeoItemTypeProperties properties)
        {
            TreeNode retval = new TreeNode(properties.Id);
            retval.Tag = properties;
            retval.Text = properties.Name;
            retval.ToolTipText = properties.ToolTip;
            retval.ImageKey = properties.Id + "_normal";
            retval.SelectedImageKey = properties.Id + "_selected";

            return retval;
        }

        #region IDisposable Members

        /// <summary>
        /// Only the properties, and through them their image list, are disposed. The TreeNode and
        /// the child wrappers are left alone.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_properties != null)
                {
                    _properties.Dispose();
                    _properties = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

    /// <summary>
    /// Holds one type's descriptive data, images, style names and geometry settings, and owns the
    /// ImageList that its Dispose releases.
    /// </summary>
    public class GeoItemTypeProperties : Interfaces.IxGeoItemTypeProperties, IDisposable
    {
        Interfaces.IxLevelOfDetail _levelOfDetail;
        string _id;
        string _name;
        string _geometryType;
        string _description;
        string _snippet;
        string _toolTip;
        string _helptext;
        ImageList _images = new ImageList();
        List<string> _styleNames = new List<string>();

        Dictionary<string, string> _geometryProperties = new Dictionary<string, string>();

        public GeoItemTypeProperties(string Id, string Name, string GeometryType)
        {
            _id = Id;
            _name = Name;
            _geometryType = GeometryType;
        }

        #region IxGeoItemTypeProperties Members

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string GeometryType
        {
            get { return _geometryType; }
            set { _geometryType = value; }
        }
        public string Snippet
        {
            get { return _snippet; }
            set { _snippet = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value; }
        }

        public string HelpString
        {
            get { return _helptext; }
            set { _helptext = value; }
        }

        public ImageList Images
        {
            get 
            {
                return _images;
            }
            set
            {
                _images = value;
            }
        }

        public Interfaces.IxLevelOfDetail LevelOfDetail
        {
            get { return _levelOfDetail; }
            set { _levelOfDetail = value; }
        }

        /// <summary>
        /// The setter copies entries into the existing dictionary instead of replacing it, so
        /// anyone holding the getter's dictionary sees the new contents. Assigning the same
        /// instance returns early, because clearing first would empty the source. A null value just
        /// clears the dictionary.
        /// </summary>
        public Dictionary<string, string> GeometryProperties
        {
            get
            {
                return _geometryProperties;
            }
            set
            {
                if (value == _geometryProperties)
                    return;
                _geometryProperties.Clear();
                if (value != null)
                {
                    foreach (KeyValuePair<string, string> pair in value)
                    {
                        _geometryProperties.Add(pair.Key, pair.Value);
                    }
                }
            }
        }

        public IEnumerable<string> StyleNames
        {
            get
            {
                return _styleNames;
            }
            // Clears first and then copies the values in; a null value throws from AddRange after
            // the list has already been emptied.
            set
            {
                _styleNames.Clear();
                _styleNames.AddRange(value);                
            }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Strings and the level of detail are copied as references. The clone gets the same
        /// ImageList instance, so disposing either object disposes the shared images. Style names
        /// and geometry properties go through the setters into the clone's own collections.
        /// </summary>
        public object Clone()
        {
            GeoItemTypeProperties retval = new GeoItemTypeProperties(_id, _name, _geometryType);
            retval.Description = _description;
            retval.Snippet = _snippet;
            retval.HelpString = _helptext;
            retval.Images = Images;
            retval.StyleNames = _styleNames;
            retval.ToolTip = _toolTip;
            retval.GeometryProperties = _geometryProperties;
            retval.LevelOfDetail = _levelOfDetail;
            return retval;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only the image list is released; the strings and collections need no disposal.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_images != null)
                {
                    _images.Dispose();
                    _images = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
