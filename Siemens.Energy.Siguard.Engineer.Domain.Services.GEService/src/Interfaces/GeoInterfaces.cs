using System;
using System.Collections.Generic;
using System.Xml;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces
{
    public enum eGeoItemType { Item }

    public enum eGeoItemSubType { None }

    /// <summary>
    /// Receives the KML update document of an item or view, keyed by its id.
    /// </summary>
    public interface IxGeoItemUpdateSink
    {
        void onGeoItemUpdate(string Id, XmlDocument kmlDoc);
    }

    public interface IxGeoItemSubscription
    {
        void RegisterGeoItems(IEnumerable<IxGeoItem> Items);
        void UnregisterGeoItems(IEnumerable<IxGeoItem> Items);
    }

    public interface IxGeoObjectCommands
    {
        void cmd_Show();
        void cmd_Hide();
        void cmd_Mark();
        void cmd_Update();
        void cmd_Delete();
    }

    /// <summary>
    /// The KML elements of an object: its full form and its Create, Change and Delete entries.
    /// </summary>
    public interface IxKmlGeoObject
    {
        XmlElement build(XmlDocument kmlDoc);
        XmlElement create(XmlDocument kmlDoc);
        XmlElement update(XmlDocument kmlDoc);
        XmlElement delete(XmlDocument kmlDoc);
    }

    public interface IxGeoItemTypeProperties
    {
        string Id { get; }
        string Name { get; }
        string GeometryType { get; }
        Dictionary<string, string> GeometryProperties { get; }
        System.Windows.Forms.ImageList Images { get; }
    }

    public interface IxGeoItemType
    {
        IxGeoItemTypeProperties Properties { get; }
        IEnumerable<IxGeoItemStyle> Styles { get; }
    }

    public interface IxGeoItem
    {
        IxGeoItemProperties Properties { get; }
        IxGeoItemType GeoItemType { get; }
        IEnumerable<GPSData> Coordinates { get; }
        void SetGeoItemUpdateSink(IxGeoItemUpdateSink sink);
    }

    public interface IxGeoItemEdit : IxGeoItem, IxKmlGeoObject
    {
        IxGeoViewEdit Parent { get; set; }
        void SetProperties(IxGeoItemProperties properties);
    }

    /// <summary>
    /// A layer: items and subviews. items and subviews map the order of a child to its id.
    /// </summary>
    public interface IxGeoViewProperties : IxGeoItemProperties
    {
        string Href { get; set; }
        string NetworkLink { get; set; }
        bool Pushing { get; set; }
        bool ShowChildrenList { get; set; }
        Dictionary<int, string> items { get; }
        Dictionary<int, string> subviews { get; }
        void addChild(int order, string id);
        void removeChild(string id);
        void addSubview(int order, string id);
        void removeSubview(string id);
    }

    public interface IxGeoView
    {
        IxGeoViewProperties Properties { get; }
        string Href { get; }
        bool IsHidden();
        bool Indipendent();
        void SetGeoItemUpdateSink(IxGeoItemUpdateSink sink);
        void SetItemSubscribtor(IxGeoItemSubscription subscriptor);
        XmlDocument build();
        void update();
        void delete();
        void stop();
        IEnumerable<IxGeoItem> childrenItems { get; }
        IEnumerable<IxGeoView> childrenViews { get; }
        IEnumerable<IxGeoItem> itemsInArea(IEnumerable<GPSData> Polygon);
    }

    public interface IxGeoViewEdit : IxGeoView, IDisposable
    {
        IxGeoViewEdit Parent { get; }
        IxGeoViewEdit vParent { get; set; }
        void SetProperties(IxGeoViewProperties properties);
        void addChild(IxGeoItem item, int order);
        void addChild(IxGeoView view, int order);
        void removeChild(IxGeoItem item);
        void removeChild(IxGeoView view);
        bool hasGeoItem(IxGeoItem item);
        bool hasGeoView(IxGeoView view);
    }

    /// <summary>
    /// The properties panel of one geo item.
    /// </summary>
    public interface IGeoItemPropertiesView
    {
        void SetProperties(IxGeoItemProperties properties);
        void Clear();
        void ShowChannels();
        void ShowCoordinates();
        void ShowProperties();
    }
}

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
    public enum eMeasurementSubValueType { Value, Quality }

    /// <summary>
    /// A KML style of an item type; each item works on its own clone.
    /// </summary>
    public interface IxGeoItemStyle
    {
        string Id { get; }
        string StandardIconPath { get; }
        IxGeoItemStyle Clone();
        XmlElement createStyleNode(XmlDocument xmlDoc);
        XmlElement updateStyleNode(XmlDocument xmlDoc);
    }

    /// <summary>
    /// The files the local web server serves; a worker reports each file it has sent.
    /// </summary>
    public interface IxGeoWebServer
    {
        XmlDocument GetFile(string Filename);
        void FileSent(string Filename);
    }
}
