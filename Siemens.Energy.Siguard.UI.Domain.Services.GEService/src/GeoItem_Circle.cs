/*
 * Turns an item's first coordinate into a KML Polygon placemark that approximates a circle around
 * it. The radius and detail values are read once from the item type's geometry properties. create
 * builds a full placemark whose geometry carries an id; update sends a changed geometry addressed
 * to that same id through targetId; delete, hide and show hand off to base placemark helpers.
 * create, update and delete clear _valid while they work, then set it again with a fresh
 * _LastUpdate, and _created records whether the placemark exists.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.Globalization;
namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class GeoItem_Circle : GeoItem
    {
        /// <summary>
        /// Both values are parsed with the invariant culture in m_Ci, which is already set here
        /// because field initializers run before constructor bodies. Text such as "250.5" gives
        /// 250.5, and text that is not a number makes Double.Parse throw, so construction fails.
        /// </summary>
        public GeoItem_Circle(Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.IxGeoItemProperties prop, IxGeoItemType ItemType) : base(prop, ItemType)
        {
            // The limit is stored on the passed properties object.
            prop.MaxCoordinates = 50000;

            m_Radius =  Double.Parse( ItemType.GeometryProperties["Radius"].ToString(m_Ci), m_Ci );
            m_Details = Double.Parse( ItemType.GeometryProperties["Details"].ToString(m_Ci), m_Ci );
        }

        /// <summary>
        /// Reported as a polygon because the geometry emitted is a KML Polygon.
        /// </summary>
        public override eGeoItemSubType SubType
        {
            get { return eGeoItemSubType.Polygone; }
        }

        /// <summary>
        /// A build is simply a full create.
        /// </summary>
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
            XmlElement geometry = createCircle(kmlDoc);
            // This id is what update later targets. For example, Id 7 gives "CircleOfElement7"
            // here and targetId "CircleOfElement7" in update.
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

            // The circle is regenerated only when the geometry has changed; otherwise the
            // placemark carries only what updatePlacemark put in it.
            if (hasGeometryChanged())
            {
                XmlElement geometry = createCircle(kmlDoc);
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

            // Cleared after the delete placemark is built, so the item counts as no longer
            // present.
            _created = false;

            return placemark;
        }

        public override XmlElement hide( XmlDocument kmlDoc )
        {
            // The flag is set before the call, so updateVisibilityPlacemark sees the new state.
            _hidden = true;
            return updateVisibilityPlacemark( kmlDoc );
        }

        public override XmlElement show( XmlDocument kmlDoc )
        {
            _hidden = false;
            return updateVisibilityPlacemark( kmlDoc );
        }

        protected XmlElement createCircle(XmlDocument xmlDoc)
        {
            XmlElement polyElement = xmlDoc.CreateElement("Polygon");

            // With no coordinate there is no centre, so an empty Polygon is returned; create still
            // sets its id.
            if (Coordinates.Count() > 0)
            {
                //Generate new vector-list
                GPSData centerCircle    = Coordinates.First();
                // Only the first coordinate is used, as the centre; any further points are ignored
                // here.
                IList<GPSData> listeOut  = GeoVectorFactory.DrawCircle(centerCircle, m_Radius, m_Details);
                
                string posString        = GPSData.toKmlVector(listeOut);

                // extrude, tessellate and altitudeMode are added as empty elements.
                XmlElement e1   = xmlDoc.CreateElement("extrude");
                polyElement.AppendChild(e1);

                XmlElement e2 = xmlDoc.CreateElement("tessellate");
                polyElement.AppendChild(e2);

                XmlElement e3 = xmlDoc.CreateElement("altitudeMode");
                polyElement.AppendChild(e3);

                XmlElement e4 = xmlDoc.CreateElement("outerBoundaryIs");
                polyElement.AppendChild(e4);

                XmlElement e5 = xmlDoc.CreateElement("LinearRing");
                e4.AppendChild(e5);

                // The generated point list becomes the ring's coordinate text through
                // GPSData.toKmlVector.
                XmlElement e6 = xmlDoc.CreateElement("coordinates");
                e6.InnerText = posString;
                e5.AppendChild(e6);
            }

            return polyElement;
        }

        private double m_Radius;
        private double m_Details;
        private CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;
    }
}
