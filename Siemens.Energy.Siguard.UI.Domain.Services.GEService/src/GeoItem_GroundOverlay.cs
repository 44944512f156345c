/*
 * Represents an item shown as a KML ground overlay image whose picture reference comes from the
 * geometry properties. Unlike the shape items, create returns the overlay element from
 * createGroundOverlay directly rather than wrapping it in a placemark. update builds its own
 * Placemark, addressed by targetId, adding only the parts whose change checks report a change.
 * delete, hide and show use the base placemark helpers, while _valid, _created and _LastUpdate are
 * kept as in the other items.
 */
using System;
using System.Xml;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class GeoItem_GroundOverlay : GeoItem
    {
        /// <summary>
        /// Stays empty when the geometry properties have no "Picture" entry.
        /// </summary>
        private string m_PictureHref = "";
        
        public GeoItem_GroundOverlay( Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.IxGeoItemProperties prop, IxGeoItemType ItemType ) : base( prop, ItemType )
        {
            // The ContainsKey check means a missing key leaves the default rather than throwing.
            if ( _properties.GeometryProperties.ContainsKey("Picture") )
            {
                m_PictureHref = _properties.GeometryProperties["Picture"];
            }

        }
        public override eGeoItemSubType SubType
        {
            get { return eGeoItemSubType.Overlay;}
        }

        public override XmlElement build( XmlDocument kmlDoc )
        {
            XmlElement newElement = create( kmlDoc );

            return newElement;
        }

        /// <summary>
        /// The overlay is built entirely by createGroundOverlay; this method only maintains the
        /// state flags around it.
        /// </summary>
        public override XmlElement create( XmlDocument kmlDoc )
        {
            _valid = false;

            XmlElement newOverlay = createGroundOverlay( kmlDoc );

            _LastUpdate = DateTime.Now;
            _valid = true;

            _created = true;
            return newOverlay;
        }

        public override XmlElement update( XmlDocument kmlDoc )
        {
            _valid = false;

            // The targetId "SiguardElement" plus the id, for example "SiguardElement7", is how the
            // update is matched to the existing placemark.
            XmlElement placemark = kmlDoc.CreateElement("Placemark");
            placemark.SetAttribute("targetId", "SiguardElement" + _properties.Id.ToString());

            // Each child is added only when its change check is true. Children go in this order:
            // description, snippet, LookAt, Region, Style, then LineString.
            if( hasDescriptionChanged() )
            {
                XmlElement description  = createDescription(kmlDoc);
                placemark.AppendChild(description);
            }

            if( hasDescriptionChanged() )
            {
                XmlElement snippet  = createSnippet(kmlDoc);
                placemark.AppendChild(snippet);
            }

            if( hasGeometryChanged() )
            {
                XmlElement lookFrom = createLookAt(kmlDoc);
                // createLookAt can return null, so the element is appended only when one was
                // produced.
                if( lookFrom != null )
                    placemark.AppendChild(lookFrom);
            }

            if( hasGeometryChanged() )
            {
                XmlElement region = createRegion(kmlDoc);  
                // The same null check applies to createRegion.
                if( region != null )
                    placemark.AppendChild(region);
            }

            if( hasStyleChanged() )
            {
                XmlElement styleChild   = createStyle(kmlDoc);
                placemark.AppendChild(styleChild);
            }

            if( hasGeometryChanged() )
            {
                XmlElement lineElement = createLine( kmlDoc );
                placemark.AppendChild( lineElement );
            }

            _LastUpdate = DateTime.Now;
            _valid = true;

            _created = true;
            return placemark;
        }

        public override XmlElement delete( XmlDocument kmlDoc )
        {
            _valid = false;

            XmlElement placemark = deletePlacemark(kmlDoc);

            _LastUpdate = DateTime.Now;
            _valid = true;

            _created = false;
            return placemark;
        }

        public override XmlElement hide( XmlDocument kmlDoc )
        {
            _hidden = true;
            return updateVisibilityPlacemark( kmlDoc );
        }

        public override XmlElement show( XmlDocument kmlDoc )
        {
            _hidden = false;
            return updateVisibilityPlacemark( kmlDoc );
        }

        /// <summary>
        /// Builds a ground-clamped, tessellated LineString with no extrusion. Its coordinates come
        /// from the base createCoordinates.
        /// </summary>
        protected XmlElement createLine( XmlDocument kmlDoc )
        {
            XmlElement newLineString = kmlDoc.CreateElement("LineString");

            XmlElement newExtrude = kmlDoc.CreateElement("extrude");
            newExtrude.InnerText = "0";
            newLineString.AppendChild(newExtrude);

            XmlElement newTessellate = kmlDoc.CreateElement("tessellate");
            newTessellate.InnerText = "1";
            newLineString.AppendChild(newTessellate);

            XmlElement newAltitude = kmlDoc.CreateElement("altitudeMode");
            newAltitude.InnerText = "clampToGround";
            newLineString.AppendChild(newAltitude);

            XmlElement newCoordinates = createCoordinates(kmlDoc);

            newLineString.AppendChild(newCoordinates);

            return newLineString;
        }
    }
}
