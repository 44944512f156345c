using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	/// <summary>
	/// Names, flags, coordinates ("lon,lat,alt" texts), channels, PMUs, camera and level of detail
	/// of one map item.
	/// </summary>
	public class GeoItemProperties : IxGeoItemProperties
	{
		protected List<string> _gps = new List<string>();
		protected List<long> _channelIds = new List<long>();
		protected List<long> _pmuIds = new List<long>();
		protected IxGeoCameraData _camInfo;

		public GeoItemProperties()
		{
			Id = TypeId = TypeName = Name = DisplayedName = Description = "";
		}

		/// <summary>
		/// A copy: the lists are its own, level of detail and images are shared.
		/// </summary>
		public GeoItemProperties(IxGeoItemProperties p)
		{
			Id = p.Id;
			TypeId = p.TypeId;
			TypeName = p.TypeName;
			Name = p.Name;
			DisplayedName = p.DisplayedName;
			Description = p.Description;
			IsSelectable = p.IsSelectable;
			IsDecoration = p.IsDecoration;
			IsHiddenOnStart = p.IsHiddenOnStart;
			_gps.AddRange(p.GPS);
			_channelIds.AddRange(p.ChannelIds);
			_pmuIds.AddRange(p.PmuIds);
			LevelOfDetail = p.LevelOfDetails;
			CameraInfo = p.CameraInfo;
			Images = p.Images;
		}

		public string Id { get; set; }
		public string TypeId { get; set; }
		public string TypeName { get; set; }
		public string Name { get; set; }
		public string DisplayedName { get; set; }
		public string Description { get; set; }
		public bool IsSelectable { get; set; }
		public bool IsDecoration { get; set; }
		public bool IsHiddenOnStart { get; set; }
		public ImageList Images { get; set; }
		public IxLevelOfDetail LevelOfDetail { get; set; }
		public IxLevelOfDetail LevelOfDetails { get { return LevelOfDetail; } }

		public IEnumerable<string> GPS { get { return _gps; } }

		/// <summary>
		/// Adds the positions of a KML coordinate text at index, or at the end for -1.
		/// </summary>
		public void AddCoordinate(int index, string GpsData)
		{
			List<string> added = GPSData.convertKmlVector(GpsData).Select(g => g.ToKmlString()).ToList();
			if ((index < 0) || (index > _gps.Count))
				_gps.AddRange(added);
			else
				_gps.InsertRange(index, added);
		}

		public void SetCoordinates(IEnumerable<IxGpsData> coordinates)
		{
			_gps.Clear();
			_gps.AddRange(coordinates.Select(g => g.ToKmlString()));
		}

		/// <summary>
		/// Inserts a copy of the coordinate at index after it; the first coordinate of an empty list is 0,0,0.
		/// </summary>
		public void CreateCoordinate(int index)
		{
			if (_gps.Count == 0)
				_gps.Add("0,0,0");
			else if ((index >= 0) && (index < _gps.Count))
				_gps.Insert(index + 1, _gps[index]);
			else
				_gps.Add(_gps[_gps.Count - 1]);
		}

		public void RemoveCoordinate(int index)
		{
			if ((index >= 0) && (index < _gps.Count))
				_gps.RemoveAt(index);
		}

		public List<long> ChannelIds { get { return _channelIds; } }

		public void AddChannel(long channelId)
		{
			if (!_channelIds.Contains(channelId))
				_channelIds.Add(channelId);
		}

		public void RemoveChannel(long channelId)
		{
			_channelIds.Remove(channelId);
		}

		public List<long> PmuIds
		{
			get { return _pmuIds; }
			set { _pmuIds = new List<long>(value); }
		}

		/// <summary>
		/// Keeps a copy, so later changes to the given camera do not reach the item.
		/// </summary>
		public IxGeoCameraData CameraInfo
		{
			get { return _camInfo; }
			set { _camInfo = (value == null) ? null : new GeoCameraData(value); }
		}

		public IEnumerable<ValidationInfo> Validate()
		{
			List<ValidationInfo> ret = new List<ValidationInfo>();
			if (Name.Length == 0)
				ret.Add(new ValidationInfo(eValidationMsgType.Error, eValidationTopic.Geo, "Graphics Element " + Id + " has no name"));
			return ret;
		}
	}

	/// <summary>
	/// Properties of a view (layer); Href is the server's address followed by the view's KML file
	/// name (NetworkLink, always ending in ".kml").
	/// </summary>
	public class GeoViewProperties : GeoItemProperties, IxGeoViewProperties
	{
		private string _href = "";
		private string _networkLink = "";
		private Dictionary<int, string> _items = new Dictionary<int, string>();
		private Dictionary<int, string> _subviews = new Dictionary<int, string>();

		public GeoViewProperties()
		{
			Threaded = true;
		}

		public bool Pushing { get; set; }
		public bool ShowChildrenList { get; set; }
		/// <summary>
		/// A threaded view reports its updates itself, not through its parent view.
		/// </summary>
		public bool Threaded { get; set; }

		public string Href
		{
			get { return _href + _networkLink; }
			set { _href = value; }
		}

		public string NetworkLink
		{
			get { return _networkLink; }
			set { _networkLink = value.EndsWith(".kml") ? value : value.TrimEnd('.') + ".kml"; }
		}

		public Dictionary<int, string> items { get { return _items; } }
		public Dictionary<int, string> subviews { get { return _subviews; } }

		public void addChild(int order, string id) { add(_items, order, id); }
		public void addSubview(int order, string id) { add(_subviews, order, id); }
		public void removeChild(string id) { remove(_items, id); }
		public void removeSubview(string id) { remove(_subviews, id); }

		/// <summary>
		/// An order below 0 or already taken goes after the last one.
		/// </summary>
		private static void add(Dictionary<int, string> children, int order, string id)
		{
			if ((order < 0) || children.ContainsKey(order))
				order = (children.Count == 0) ? 1 : children.Keys.Max() + 1;
			children.Add(order, id);
		}

		private static void remove(Dictionary<int, string> children, string id)
		{
			foreach (int order in children.Where(c => c.Value == id).Select(c => c.Key).ToList())
				children.Remove(order);
		}
	}
}
