/*
 * Builds a KML Polygon placemark for a circle sector around an item's first coordinate. Radius,
 * start, end and detail are parsed once from the item type's geometry properties, and the outline
 * string comes directly from GeoVectorFactory.drawCircleSector. create emits a placemark with a
 * geometry id, and update sends a new geometry only when hasGeometryChanged reports a change,
 * aimed at that id through targetId. delete, hide and show go through the base placemark helpers,
 * and _valid, _created and _LastUpdate follow the same pattern as the other shape items.
 */
using System;
using System.Xml;
using System.Linq;
using System.Globalization;
namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class GeoItem_CircleSegment : GeoItem
    {
        /// <summary>
        /// Each value is parsed with the invariant culture; for example "30" gives 30.0. The end
        /// angle is read from the key "Stop", not "End". Non-numeric text makes Double.Parse throw.
        /// </summary>
        private GeoItem_CircleSegment(Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.IxGeoItemProperties prop, IxGeoItemType ItemType) : base(prop, ItemType)
        {
            prop.MaxCoordinates = 50000;

            m_Radius = Double.Parse(ItemType.GeometryProperties["Radius"].ToString(m_Ci), m_Ci);
            m_Start =  Double.Parse( ItemType.GeometryProperties["Start"].ToString(m_Ci), m_Ci );
            m_End =    Double.Parse( ItemType.GeometryProperties["Stop"].ToString(m_Ci), m_Ci );
            m_Details = Double.Parse(ItemType.GeometryProperties["Details"].ToString(m_Ci), m_Ci);
        }

        protected XmlElement createCircleSegment(XmlDocument xmlDoc)
        {
            XmlElement polyElement = xmlDoc.CreateElement("Polygon");

            // Without a coordinate, the Polygon stays empty but is still returned.
            if (Coordinates.Count() > 0)
            {
                //Generate new vector-list
                GPSData centerCircle = Coordinates.First();
                // The factory returns the finished coordinate text, so no GPSData list or
                // toKmlVector step is needed here.
                string posString = GeoVectorFactory.drawCircleSector(centerCircle, m_Radius, m_Details, m_Start, m_End, 0 );

                // extrude, tessellate and altitudeMode are added as empty elements.
                XmlElement e1 = xmlDoc.CreateElement("extrude");
                polyElement.AppendChild(e1);

                XmlElement e2 = xmlDoc.CreateElement("tessellate");
                polyElement.AppendChild(e2);

                XmlElement e3 = xmlDoc.CreateElement("altitudeMode");
                polyElement.AppendChild(e3);

                XmlElement e4 = xmlDoc.CreateElement("outerBoundaryIs");
                polyElement.AppendChild(e4);

                XmlElement e5 = xmlDoc.CreateElement("LinearRing");
                e4.AppendChild(e5);

                XmlElement e6 = xmlDoc.CreateElement("coordinates");
                e6.InnerText = posString;
                e5.AppendChild(e6);

            }

            return polyElement;
        }

        /// <summary>
        /// Reported as a polygon because the sector is emitted as a KML Polygon.
        /// </summary>
        public override eGeoItemSubType SubType
        {
            get { return eGeoItemSubType.Polygone; }
        }

        public override XmlElement create(XmlDocument kmlDoc)
        {
            _valid = false;

            //Create empty poplacemark
            XmlElement placemark = createPlacemark(kmlDoc);


            //Create geometry
            XmlElement geometry = createCircleSegment(kmlDoc);

            // Uses the same "CircleOfElement" prefix as the full circle, and update uses the same
            // string, so its targetId matches this id.
            geometry.SetAttribute("id", "CircleOfElement" + _properties.Id.ToString());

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

            // When the geometry is unchanged, only the updatePlacemark content is sent.
            if (hasGeometryChanged())
            {
                XmlElement geometry = createCircleSegment(kmlDoc);
                geometry.SetAttribute("targetId", "CircleOfElement" + _properties.Id.ToString());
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

            // Cleared so the item counts as removed once the delete placemark is built.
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

        private double m_Radius;
        private double m_Details;
        private double m_Start;
        private double m_End;
        private CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;
    }
}
