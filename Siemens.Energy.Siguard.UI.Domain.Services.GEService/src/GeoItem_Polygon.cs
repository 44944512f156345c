/*
 * Emits an item's full coordinate list as a ground-clamped KML Polygon inside a placemark. create
 * wraps the polygon in a new placemark and gives it an id, update resends the polygon under that
 * id only when the geometry changed, and delete, hide and show use base helpers. As in the other
 * shape items, _valid is false while a placemark is being built and true afterwards, _LastUpdate
 * is stamped at the end, and _created records existence.
 */
using System;
using System.Xml;


namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class GeoItem_Polygon : GeoItem
    {
        public GeoItem_Polygon( Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.IxGeoItemProperties prop, IxGeoItemType ItemType ) : base( prop, ItemType )
        {
            // The coordinate limit is stored on the passed properties object.
            prop.MaxCoordinates = 50000;
        }

        /// <summary>
        /// Reported as a polygon, matching the KML Polygon produced.
        /// </summary>
        public override eGeoItemSubType SubType
        {
            get { return eGeoItemSubType.Polygone;}
        }

        public override XmlElement build( XmlDocument kmlDoc )
        {
            XmlElement newElement = create( kmlDoc );

            return newElement;
        }

        public override XmlElement create( XmlDocument kmlDoc )
        {
            _valid = false;

            //Create empty poplacemark
            XmlElement placemark = createPlacemark( kmlDoc );

            //Create geometry
            XmlElement geometry = createPolygon( kmlDoc );
            // Id 7 yields "PolygonOfElement7", the same string update later uses as targetId.
            geometry.SetAttribute("id", "PolygonOfElement" + _properties.Id.ToString());

            //Add geometry to new placemark
            placemark.AppendChild( geometry );
            
            _LastUpdate = DateTime.Now;
            _valid = true;
            _created = true;
            return placemark;
        }

        public override XmlElement update( XmlDocument kmlDoc )
        {
            _valid = false;

            XmlElement placemark = updatePlacemark( kmlDoc );

            // Without a geometry change only the updatePlacemark content is sent.
            if( hasGeometryChanged() )
            {
                XmlElement geometry = createPolygon( kmlDoc );
                geometry.SetAttribute( "targetId", "PolygonOfElement" + _properties.Id.ToString() );
                placemark.AppendChild( geometry );
            }

            _LastUpdate = DateTime.Now;
            _valid = true;

            _created = true;
            return placemark;
        }

        public override XmlElement delete( XmlDocument kmlDoc )
        {
            _valid = false;

            XmlElement placemark = deletePlacemark( kmlDoc );

            _LastUpdate = DateTime.Now;
            _valid = true;

            // Cleared once the delete placemark is built, marking the item as removed.
            _created = false;
            return placemark;
        }

        public override XmlElement hide( XmlDocument kmlDoc )
        {
            // The flag is set before the call so updateVisibilityPlacemark sees the new state.
            _hidden = true;
            return updateVisibilityPlacemark( kmlDoc );
        }

        public override XmlElement show( XmlDocument kmlDoc )
        {
            _hidden = false;
            return updateVisibilityPlacemark( kmlDoc );
        }

        /// <summary>
        /// Unlike the circle, the polygon uses every coordinate through the base createCoordinates
        /// rather than generating points. It is neither extruded nor tessellated and is clamped to
        /// the ground.
        /// </summary>
        protected XmlElement createPolygon(XmlDocument kmlDoc)
        {
            XmlElement newPolygon   = kmlDoc.CreateElement("Polygon");

            XmlElement newExtrude   = kmlDoc.CreateElement("extrude");
            newExtrude.InnerText    = "0";
            newPolygon.AppendChild(newExtrude);

            XmlElement newTessellate    = kmlDoc.CreateElement("tessellate");
            newTessellate.InnerText     = "0";
            newPolygon.AppendChild(newTessellate);

            XmlElement newAltitude      = kmlDoc.CreateElement("altitudeMode");
            newAltitude.InnerText       = "clampToGround";
            newPolygon.AppendChild(newAltitude);

            // The coordinates form the single outer ring; no inner boundaries are added.
            XmlElement outerRing        = kmlDoc.CreateElement("outerBoundaryIs");
            newPolygon.AppendChild(outerRing);

            XmlElement linearRing       = kmlDoc.CreateElement("LinearRing");
            outerRing.AppendChild(linearRing);

            XmlElement newCoordinates   = createCoordinates(kmlDoc);
            linearRing.AppendChild(newCoordinates);

            return newPolygon;
        }
    }
}
