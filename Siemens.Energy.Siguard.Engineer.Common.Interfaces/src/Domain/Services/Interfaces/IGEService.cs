using System;
using System.Collections.Generic;
namespace Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces
{
    /// <summary>
    /// Gives access to the Google Earth widget and the models and controllers behind it.
    /// </summary>
    public interface IGEService
    {
        void StartDataModel();
        void Start();
        /// <summary>
        /// Declared directly rather than through IDisposable, so a using block cannot be used on
        /// this interface.
        /// </summary>
        void Dispose();
        bool Ready();
        IxGeoMainWidgetCtrl GeWidget { get; }
        IxGeoSelectionCtrl GeSelection { get; }
        IxGeoContentCtrl GeContent { get; }
        IxGeoItemTypeModel GeTypeModel { get; }
        IxGeoItemModel GeItemModel { get; }
        IxGeoModel GeModel { get; }
        IxKmlModel KmlModel { get; }

    }

    // The geo model and controllers behind IGEService, implemented by the graphics service (Engineer.Domain.Services.GEService).
    // Members are added here as their callers need them.
    public interface IxGeoMainWidgetCtrl
    {
        IxGeoCameraData GetCamera();
        void SetCamera(IxGeoCameraData camera);
    }
    public interface IxGeoSelectionCtrl { }
    public interface IxGeoItemTypeModel { }
    public interface IxKmlModel { }

    /// <summary>
    /// The items and views as a tree; the selected node's item is the current one the properties
    /// panel edits.
    /// </summary>
    public interface IxGeoItemModel
    {
        System.Windows.Forms.TreeNode RootNode { get; }
        void SetSelectedNode(System.Windows.Forms.TreeNode node);
        IxGeoItemProperties GetCurrentProperties();
        /// <summary>
        /// leave marks the end of an edit, which is then recorded for undo.
        /// </summary>
        bool UpdateProperties(IxGeoItemProperties properties, bool leave);
        void ImportKml(IxGeoItemProperties properties, System.Xml.XmlElement element);
    }

    /// <summary>
    /// Editable properties of one map item. GPS holds the coordinates as KML text
    /// ("lon,lat,alt"); channels are the measurements shown by the item.
    /// </summary>
    public interface IxGeoItemProperties
    {
        string Id { get; set; }
        string TypeId { get; set; }
        string TypeName { get; set; }
        string Name { get; set; }
        string DisplayedName { get; set; }
        string Description { get; set; }
        bool IsSelectable { get; set; }
        bool IsDecoration { get; set; }
        bool IsHiddenOnStart { get; set; }
        IEnumerable<string> GPS { get; }
        void SetCoordinates(IEnumerable<IxGpsData> coordinates);
        void CreateCoordinate(int index);
        void RemoveCoordinate(int index);
        List<long> ChannelIds { get; }
        void AddChannel(long channelId);
        void RemoveChannel(long channelId);
        List<long> PmuIds { get; set; }
        IxLevelOfDetail LevelOfDetails { get; }
        IxGeoCameraData CameraInfo { get; set; }
        System.Windows.Forms.ImageList Images { get; set; }
        IEnumerable<Siemens.Energy.Siguard.Engineer.Common.Interfaces.ValidationInfo> Validate();
    }

    public interface IxGpsData
    {
        double Lon { get; }
        double Lat { get; }
        double Alt { get; }
        string ToKmlString();
    }

    public interface IxLevelOfDetail
    {
        System.Xml.XmlElement CreateRegion(System.Xml.XmlDocument document);
    }

    /// <summary>
    /// The geo configuration; a generation is a snapshot of it for undo and redo.
    /// </summary>
    public interface IxGeoModel
    {
        System.Xml.XmlDocument GetGeneration();
        void SetGeneration(System.Xml.XmlDocument generation);
    }

    public interface IxGeoContentCtrl
    {

        void ShowItem(string ItemId);
        void HideItem(string ItemId);
        void MarkItem(string ItemId);
        void ShowGoogleEarthLayer(String LayerName);
        void HideGoogleEarthLayer(String Layername);
        /// <summary>
        /// amount sets how far the background is dimmed.
        /// </summary>
        void DimBackground(double amount);
    }

    /// <summary>
    /// A camera position; CreateLookAt writes it as an element of the given XML document.
    /// </summary>
    public interface IxGeoCameraData
    {
        System.Xml.XmlElement CreateLookAt(System.Xml.XmlDocument xmlDoc);
        double Lon { get; }
        double Lat { get; }
        double Alt { get; }
        double Head { get; }
        double Tilt { get; }
        double Range { get; }
        string AltMode { get; }

    }
}
