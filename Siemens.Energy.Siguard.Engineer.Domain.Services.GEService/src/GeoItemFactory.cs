/*
 * Builds map items and views. CreateItem picks the GeoItem subclass from the type's GeometryType
 * string, and CreateView wraps view properties in a GeoView. The two root-view methods return view
 * properties with fixed names, ids, folder type and flags around a Href supplied by the caller.
 */
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	public class GeoItemFactory
	{
		/// <summary>
		/// Matching is exact and case-sensitive. A null type, or any other geometry name such as
		/// "placemark" or "Polygon", yields null, which callers must handle.
		/// </summary>
		public IxGeoItemEdit CreateItem(IxGeoItemProperties properties, IxGeoItemType type)
		{
			IxGeoItemEdit result = null;
			if (type != null)
			{
				switch (type.Properties.GeometryType)
				{
					case "Placemark":
						result = new GeoItem_Placemark(properties, type);
						break;
					case "Circle":
						result = new GeoItem_Circle(properties, type);
						break;
					case "Line":
						result = new GeoItem_Line(properties, type);
						break;
					case "Rect":
						result = new GeoItem_Rect(properties, type);
						break;
				}
			}
			return result;
		}
		public IxGeoViewEdit CreateView(IxGeoViewProperties properties)
		{
			return new GeoView(properties);
		}
		public IxGeoViewProperties CreateRootView(string Href)
		{
			var rootProperties = new GeoViewProperties();
			rootProperties.Name = "root";
			rootProperties.Id = "root";
			rootProperties.Description = "Siguard PDP Engineer Layer";
			rootProperties.NetworkLink = "Siguard";
			rootProperties.TypeId = "Folder1";
			rootProperties.TypeName = "Folder1";
			rootProperties.Href = Href;
			// Both root views are pushed, visible on start, selectable and not decorations. They
			// differ only in name, id, description and NetworkLink.
			rootProperties.Pushing = true;

			rootProperties.IsHiddenOnStart = false;
			rootProperties.IsSelectable = true;
			rootProperties.IsDecoration = false;

			return rootProperties;
		}
		public IxGeoViewProperties CreateGoogleRootView(string Href)
		{
			var rootProperties = new GeoViewProperties();
			rootProperties.Name = "GoogleRoot";
			rootProperties.Id = "GoogleRoot";
			rootProperties.Description = "RootLayer";
			rootProperties.NetworkLink = "RootLayer.kml";
			rootProperties.TypeId = "Folder1";
			rootProperties.TypeName = "Folder1";
			rootProperties.Href = Href;
			rootProperties.Pushing = true;

			rootProperties.IsHiddenOnStart = false;
			rootProperties.IsSelectable = true;
			rootProperties.IsDecoration = false;

			return rootProperties;
		}

	}




}
