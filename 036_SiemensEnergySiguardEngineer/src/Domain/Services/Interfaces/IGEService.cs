using System;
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

    // The geo model and controllers behind IGEService, implemented by the graphics service (012).
    // Members are added here as their callers need them.
    public interface IxGeoMainWidgetCtrl { }
    public interface IxGeoSelectionCtrl { }
    public interface IxGeoItemTypeModel { }
    public interface IxGeoItemModel { }
    public interface IxKmlModel { }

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
