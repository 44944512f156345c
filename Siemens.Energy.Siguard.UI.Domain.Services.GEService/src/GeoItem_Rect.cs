/*
 * Draws a fixed-size rectangle as a ground-clamped KML Polygon centred on an item's first
 * coordinate. create puts the rectangle in a new placemark and gives it an id, update resends it
 * to that id when the geometry changed, and delete, hide and show go through the base helpers.
 * Only the centre comes from the item. Width, height and heading are set in the constructor, so
 * every rectangle has the same shape.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class GeoItem_Rect : GeoItem
    {
        public GeoItem_Rect(Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.IxGeoItemProperties prop, IxGeoItemType ItemType) : base(prop, ItemType)
        {
            // At most four coordinates are allowed on the passed properties object.
            prop.MaxCoordinates = 4;
            // Width and height are 10.0 and heading is 0.0; no other code here changes them.
            m_Width = 10.0;
            m_Height = 10.0;
            m_Heading = 0.0;
        }

        /// <summary>
        /// Reported as a polygon because the rectangle is emitted as a KML Polygon.
        /// </summary>
        public override eGeoItemSubType SubType
        {
            get { return eGeoItemSubType.Polygone; }
        }

        public override XmlElement build(XmlDocument kmlDoc)
        {
            XmlElement newElement = create(kmlDoc);

            return newElement;
        }

        public override XmlElement create(XmlDocument kmlDoc)
        {
            _valid = false;

            //Create empty poplacemark
            XmlElement placemark = createPlacemark(kmlDoc);

            //Create geometry
            XmlElement geometry = createRect(kmlDoc);
            // This replaces the "PolygonSiguardElement" id set in createRect. For Id 7 the final
            // id is "RectOfElement7".
            geometry.SetAttribute("id", "RectOfElement" + _properties.Id.ToString());

            //Add geometry to new placemark
            placemark.AppendChild(geometry);

            _LastUpdate = DateTime.Now;
            _valid = true;
            _created = true;
            return placemark;
        }

        public override XmlElement update(XmlDocument kmlDoc)
        {
            _valid = false;

            XmlElement placemark = updatePlacemark(kmlDoc);

            // In update the polygon keeps the createRect id "PolygonSiguardElement" plus the id,
            // and also gets targetId "RectOfElement" plus the id.
            if( hasGeometryChanged() )
            {
                XmlElement geometry = createRect(kmlDoc);
                geometry.SetAttribute( "targetId", "RectOfElement" + _properties.Id.ToString() );
                placemark.AppendChild(geometry);
            }

            _LastUpdate = DateTime.Now;
            _valid = true;
            _created = true;
            return placemark;
        }

        public override XmlElement delete(XmlDocument kmlDoc)
        {
            _valid = false;

            XmlElement placemark = deletePlacemark(kmlDoc);
     
            _LastUpdate = DateTime.Now;
            _valid = true;

            // Cleared after the delete placemark is built, marking the item as removed.
            _created = false;
            return placemark;
        }

        public override XmlElement hide( XmlDocument kmlDoc )
        {
            // Set before the call so updateVisibilityPlacemark sees the new state.
            _hidden = true;
            return updateVisibilityPlacemark( kmlDoc );
        }

        public override XmlElement show( XmlDocument kmlDoc )
        {
            _hidden = false;
            return updateVisibilityPlacemark( kmlDoc );
        }

        protected XmlElement createRect(XmlDocument xmlDoc)
        {
            XmlElement polyElement = xmlDoc.CreateElement("Polygon");
            // The id is set before the coordinate check, so even an empty polygon carries it.
            polyElement.SetAttribute( "id", "PolygonSiguardElement" + _properties.Id.ToString() );

            // With no coordinates there is no centre, and the Polygon is returned with only its
            // id.
            if (Coordinates.Count() > 0)
            {
                //Generate new vector-list
                GPSData centerRect = Coordinates.First();
                // Only the first coordinate is used, as the centre; the factory turns it, the
                // fixed size and the heading into the corner list.
                IList<GPSData> listeRect = GeoVectorFactory.DrawRect(centerRect, m_Width, m_Height, m_Heading);
                string posString = GPSData.toKmlVector(listeRect);

                // Tessellation is on and altitude clamps to the ground; no extrude element is
                // written.
                XmlElement e1 = xmlDoc.CreateElement("tessellate");
                e1.InnerText = "1";
                polyElement.AppendChild(e1);

                XmlElement e2 = xmlDoc.CreateElement("altitudeMode");
                e2.InnerText = "clampToGround";
                polyElement.AppendChild(e2);

                XmlElement e3 = xmlDoc.CreateElement("outerBoundaryIs");
                polyElement.AppendChild(e3);

                XmlElement e4 = xmlDoc.CreateElement("LinearRing");
                e3.AppendChild(e4);

                XmlElement e5 = xmlDoc.CreateElement("coordinates");
                e5.InnerText = posString;
                e4.AppendChild(e5);
            }

            return polyElement;
        }

        private double m_Width;
        private double m_Height;
        private double m_Heading;
    }
}
