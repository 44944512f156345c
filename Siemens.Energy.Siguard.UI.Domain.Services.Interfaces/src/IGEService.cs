/*
 * Map service facade. StartDataModel, Start, Ready and Dispose form its lifecycle calls. It
 * exposes the widget, selection, content, item-type, item and KML controllers from the Geo
 * interfaces, plus control data and three state flags. SelectMeasurements takes channel ids.
 * RegisterGeographicalView pairs a channel provider with its data callback, and
 * StoreStartupGeLookAt writes a start view into an XmlDocument.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using System.Xml;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface IGEService
    {
        void StartDataModel();
        void Start();
        void Dispose();
        bool Ready();
        IxGeoMainWidgetCtrl GeWidget { get; }
        IxGeoSelectionCtrl GeSelection { get; }
        IxGeoContentCtrl GeContent { get; }
        IxGeoItemTypeModel GeTypeModel { get; }
        IxGeoItemModel GeItemModel { get; }
        IxKmlModel KmlModel { get; }
        List<GeoControlData> GeoControlData { get; }
        void SelectMeasurements(IEnumerable<long> ChannelIds);

        bool GeIsCompatible {
            get;
        }
        bool GeoWebServerIsBind
        {
            get;
        }

        bool GeoDataProviderIsReadyForUpdate
        {
            get;
        }

        void StoreStartupGeLookAt(XmlDocument xmlDoc);

        void RegisterGeographicalView(IxChannelDataProvider geoChannelProvider,
                                      SSIManagedLibrary.IxChannelDataCallback geoChannelDataCallback);
    }
}
