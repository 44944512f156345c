using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Builds the item class of an item type's geometry, the views and the root view's properties.
    /// </summary>
    public class GeoItemFactory
    {
        /// <summary>
        /// Null for a missing type or a geometry no item class draws.
        /// </summary>
        public IxGeoItemEdit CreateItem(IxGeoItemProperties properties, IxGeoItemType type)
        {
            if (type == null)
            {
                return null;
            }
            switch (type.Properties.GeometryType)
            {
                case Constants.GeoItemTypeCatalog.Circle:
                    return new GeoItem_Circle(properties, type);
                case Constants.GeoItemTypeCatalog.Rect:
                    return new GeoItem_Rect(properties, type);
                case Constants.GeoItemTypeCatalog.Polygone:
                    return new GeoItem_Polygon(properties, type);
                case Constants.GeoItemTypeCatalog.GroundOveray:
                    return new GeoItem_GroundOverlay(properties, type);
            }
            return null;
        }

        public IxGeoViewEdit CreateView(IxGeoViewProperties properties)
        {
            return new GeoView(properties, null, null);
        }

        /// <summary>
        /// The top layer, served as Siguard.kml, holding every configured view.
        /// </summary>
        public IxGeoViewProperties CreateRootView(string Href)
        {
            GeoViewProperties rootProperties = new GeoViewProperties();
            rootProperties.Id = "root";
            rootProperties.Name = "root";
            rootProperties.NetworkLink = "Siguard";
            rootProperties.Href = Href;
            return rootProperties;
        }
    }
}
