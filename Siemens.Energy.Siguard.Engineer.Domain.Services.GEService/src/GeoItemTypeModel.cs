using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	/// <summary>
	/// The item types of the loaded graphics file.
	/// </summary>
	public class GeoItemTypeModel : IxGeoItemTypeModel, IDisposable
	{
		private GeoConfig m_Config;
		private List<IxGeoItemType> m_Types = new List<IxGeoItemType>();

		public GeoItemTypeModel(GeoConfig config)
		{
			m_Config = config;
		}

		public void Reload()
		{
			m_Types = new List<IxGeoItemType>(m_Config.GeoItemTypes);
		}

		public void Dispose()
		{
			m_Types.Clear();
		}
	}

	/// <summary>
	/// What the graphics file says of an item type: its geometry, icons, texts and styles.
	/// </summary>
	public class GeoItemTypeProperties : IxGeoItemTypeProperties
	{
		public GeoItemTypeProperties(string id, string name, string geometryType)
		{
			Id = id;
			Name = name;
			GeometryType = geometryType;
			GeometryProperties = new Dictionary<string, string>();
		}

		public string Id { get; private set; }
		public string Name { get; private set; }
		public string GeometryType { get; private set; }
		public Dictionary<string, string> GeometryProperties { get; set; }
		public ImageList Images { get; set; }
		public string HelpString { get; set; }
		public string ToolTip { get; set; }
		public IxLevelOfDetail LevelOfDetail { get; set; }
		public List<string> StyleNames { get; set; }
	}

	/// <summary>
	/// The KML files opened for import; the Engineer opens none yet.
	/// </summary>
	public class KmlModel : IxKmlModel
	{
		private GeoConfig m_Config;

		public KmlModel(GeoConfig config)
		{
			m_Config = config;
		}
	}
}
