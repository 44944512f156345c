/*
 * Bundles a type's properties with its own list of styles and exposes the geometry properties
 * taken from those properties.
 */
using System;
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class GeoItemType : IxGeoItemType
    {
        [CLSCompliant(false)]
        private IxGeoItemTypeProperties _properties;

        [CLSCompliant(false)]
        private Dictionary<string, string> m_geometryProperties;

        [CLSCompliant(false)]
        private List<IxGeoItemStyle> m_styles = new List<IxGeoItemStyle>();

        /// <summary>
        /// Styles are copied into this object's own list and may be null. The properties object and
        /// its geometry dictionary are kept by reference, so later changes to that dictionary show
        /// through GeometryProperties, which stays null if the properties had none. A null
        /// properties argument throws NullReferenceException at the geometry check.
        /// </summary>
        [CLSCompliant(false)]
        public GeoItemType(IxGeoItemTypeProperties properties,IEnumerable<IxGeoItemStyle> Styles)
        {
            _properties = properties;

            if (Styles != null)
                m_styles.AddRange(Styles);

            if (_properties.GeometryProperties != null)
                m_geometryProperties = _properties.GeometryProperties;
        }

        [CLSCompliant(false)]
        public IxGeoItemTypeProperties Properties
        {
            get
            {
                return _properties;
            }
        }

        [CLSCompliant(false)]
        public IEnumerable<IxGeoItemStyle> Styles
        {
            get
            {
                return m_styles;
            }
        }

        public IDictionary<string, string> GeometryProperties
        {
            get { return m_geometryProperties; }
        }
    }
}
