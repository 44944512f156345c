/*
 * Groups a set of type properties with the styles available to items of that type.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	public class GeoItemType : IxGeoItemType
	{
		/// <summary>
		/// This constructor leaves Properties and GeometryProperties null and Styles empty.
		/// </summary>
		public GeoItemType() { }

		public GeoItemType(IxGeoItemTypeProperties properties, IEnumerable<IxGeoItemStyle> Styles)
		{
			_properties = properties;
			m_styles.AddRange(Styles);

			// properties must not be null, because it is read here; the dictionary is taken by
			// reference, not copied.
			m_geometryProperties = _properties.GeometryProperties;
		}

		private IxGeoItemTypeProperties _properties;
		private Dictionary<string, string> m_geometryProperties;

		public IxGeoItemTypeProperties Properties
		{
			get { return _properties; }
		}

		private List<IxGeoItemStyle> m_styles = new List<IxGeoItemStyle>();
		public IEnumerable<IxGeoItemStyle> Styles
		{
			get { return m_styles; }
		}

		public IDictionary<string, string> GeometryProperties
		{
			get { return m_geometryProperties; }
		}
	}
}
