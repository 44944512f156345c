using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public enum eGeoItemType { Item, Folder }

    public enum eGeoItemSubType { None, Polygone, Overlay }

    public enum eMeasurementSubValueType { Value, Quality }

    /// <summary>
    /// The show, hide, mark, update and delete commands of an item or view; each sends its KML
    /// change to the update sink.
    /// </summary>
    public interface IxGeoObjectCommands
    {
        void cmd_Show();
        void cmd_Hide();
        void cmd_Mark();
        void cmd_Update();
        void cmd_Delete();
        void cmd_DeleteAgain();
    }

    /// <summary>
    /// A KML style of an item type; each item works on its own clone.
    /// </summary>
    public interface IxGeoItemStyle
    {
        string Id { get; }
        IxGeoItemStyle Clone();
        void OnMeasurementUpdate(double value);
        XmlElement createStyleNode(XmlDocument xmlDoc);
        XmlElement updateStyleNode(XmlDocument xmlDoc);
    }

    public interface IxGeoItemType
    {
        IxGeoItemTypeProperties Properties { get; }
        IEnumerable<IxGeoItemStyle> Styles { get; }
        IDictionary<string, string> GeometryProperties { get; }
    }

    public interface IxGeoItem
    {
        IxGeoItemProperties Properties { get; }
        IxEventDataCallback EventCallback { get; }
        IEnumerable<GPSData> Coordinates { get; }
        IxGeoItemType GeoItemType { get; }
        void SetGeoItemUpdateSink(IxGeoItemUpdateSink sink);
    }

    public interface IxGeoItemEdit : IxGeoItem, IxKmlGeoObject, IxGeoObjectCommands
    {
        eGeoItemType Type { get; }
        void SetProperties(IxGeoItemProperties properties);
    }

    /// <summary>
    /// A layer: its KML document, with network links to its subviews and its items inline.
    /// </summary>
    public interface IxGeoView
    {
        IxGeoViewProperties Properties { get; }
        string Href { get; }
        bool Indipendent();
        bool IsHidden();
        void SetGeoItemUpdateSink(IxGeoItemUpdateSink sink);
        void SetItemSubscribtor(IxGeoItemSubscription subscriptor);
        XmlDocument build();
        void create();
        void update();
        void delete();
        void stop();
        IEnumerable<IxGeoItem> childrenItems { get; }
        IEnumerable<IxGeoView> childrenViews { get; }
        IEnumerable<IxGeoItem> itemsInArea(IEnumerable<GPSData> Polygon);
    }

    public interface IxGeoViewEdit : IxGeoView, IDisposable
    {
        void SetProperties(IxGeoViewProperties properties);
        void addChild(IxGeoItem item, int order);
        void addChild(IxGeoView view, int order);
        void removeChild(IxGeoItem item);
        void removeChild(IxGeoView view);
        void clear();
        bool hasGeoItem(IxGeoItem item);
        bool hasGeoView(IxGeoView view);
    }

    /// <summary>
    /// The work of a view, run by the view itself or by its worker thread.
    /// </summary>
    public interface IxGeoViewImp
    {
        XmlDocument imp_Build();
        void imp_Create();
        void imp_Delete();
        void imp_Hide();
        void imp_Show();
        void imp_Update();
        void imp_PushUpdate();
    }

    /// <summary>
    /// Subscribes the items of a view to the events they are coloured by.
    /// </summary>
    public interface IxGeoItemSubscription
    {
        void RegisterGeoItems(IEnumerable<IxGeoItem> Items);
        void UnregisterGeoItems(IEnumerable<IxGeoItem> Items);
    }

    /// <summary>
    /// The files the local web server serves; a worker reports each file it has sent.
    /// </summary>
    public interface IxGeoWebServer
    {
        XmlDocument GetFile(string Filename);
        void FileSent(string Filename);
    }

    /// <summary>
    /// An application folder (ISD, PSR): the items it shows and those it has deleted.
    /// </summary>
    public interface IGeoApplication
    {
        Dictionary<string, IxGeoItemEdit> SubItems { get; }
        Dictionary<string, IxGeoObjectCommands> DeletedSubItems { get; }
    }

    public interface IGeoApplicationConfig
    {
        void ExtractApplicationConfiguration(XElement appConfigElement);
    }

    public interface IGeoItemPropertiesView
    {
        void SetProperties(IxGeoItemProperties properties);
        void Clear();
        void ShowCoordinates();
        void ShowMeasurements();
        void ShowProperties();
    }
}
