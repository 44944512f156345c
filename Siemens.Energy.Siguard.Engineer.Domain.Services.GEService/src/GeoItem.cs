/*
 * Represents one map object and turns its state into KML fragments that are pushed to a listener.
 * The constructor parses the properties' GPS string into _GpsData and stores a Clone() of each
 * style of the item type. The create/update/delete/show/hide virtuals and the protected builders
 * produce Placemark, GroundOverlay, Style and Region elements from that state. The cmd_ methods
 * choose a Create, Change or Delete root from the _created flag, wrap the built element in it, and
 * hand the document with the item id to the sink. That sink is set by SetGeoItemUpdateSink, which
 * must be called before any cmd_ method that sends.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using EARTHLib;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	public class GeoItem : IxGeoItemEdit, IxGeoItem, ICloneable, IxKmlGeoObject, IxGeoObjectCommands
	{
		#region Members
		protected IxGeoItemProperties _properties;
		protected IxGeoItemType _GeoItemType;
		/// <summary>
		/// Coordinates parsed from _properties.GPS. Both the constructor and SetProperties rebuild
		/// them, and createCoordinates reads them.
		/// </summary>
		protected List<GPSData> _GpsData = new List<GPSData>();

		protected IxGeoItemUpdateSink _updateSink;
		protected DateTime _LastUpdate;
		protected IxLevelOfDetail _lod;
		protected XmlDocument _XmlTempDoc = new XmlDocument();
		#endregion Members

		#region Construction
		public GeoItem(IxGeoItemProperties Properties, IxGeoItemType GeoItemType)
		{
			_properties = Properties;
			// Writes the type's image path into the passed-in properties object itself, so the
			// caller's instance changes as well.
			_properties.Images = GeoItemType.Properties.Images; //Load image path to properties
			_GeoItemType = GeoItemType;
			IEnumerable<GPSData> GpsData = GPSData.convertKmlVector(_properties.GPS);
			if (GpsData != null)
			{
				// A null or empty parse result leaves _GpsData empty.
				if (GpsData.Count() > 0)
					this._GpsData.AddRange(GpsData);
			}


			// createStyle and updateStyle read only this per-item list, never the type's Styles.
			foreach (IxGeoItemStyle style in _GeoItemType.Styles)
				_style.Add(style.Clone());
		}

		/// <summary>
		/// Replaces the properties and rebuilds _GpsData from the new GPS string. Unlike the
		/// constructor, it leaves the image path, the styles and the created/hidden flags as they
		/// are, so a following cmd_Update reuses them.
		/// </summary>
		public void SetProperties(IxGeoItemProperties properties)
		{
			this._properties = properties;
			this._GpsData.Clear();
			IEnumerable<GPSData> GpsData = GPSData.convertKmlVector(_properties.GPS);
			if (GpsData != null)
			{
				if (GpsData.Count() > 0)
					this._GpsData.AddRange(GpsData);
			}
		}

		protected List<IxGeoItemStyle> _style = new List<IxGeoItemStyle>();
		protected List<GeoStyleReference> _styleReferences = new List<GeoStyleReference>();


		/// <summary>
		/// Copies the properties through the GeoItemProperties copy constructor and runs the public
		/// constructor again. The clone therefore gets fresh style clones, false flags, and no sink
		/// or parent, and it is a plain GeoItem even when this object is a subclass.
		/// </summary>
		public object Clone()
		{
			GeoItemProperties properties = new GeoItemProperties(_properties);
			IxGeoItem result = new GeoItem(properties, this._GeoItemType);
			return result;
		}

		private GeoItem(IxGeoItem geoitem)
		{
			this._properties = (IxGeoItemProperties)((ICloneable)geoitem.Properties).Clone();
			this._GeoItemType = geoitem.GeoItemType;
		}
		#endregion Construction

		#region IxGeoItem Methods
		public virtual eGeoItemType Type
		{
			get
			{
				return eGeoItemType.Item;
			}
		}

		public virtual eGeoItemSubType SubType
		{
			get
			{
				return eGeoItemSubType.None;
			}
		}

		public IxLevelOfDetail LevelOfDetal
		{
			get
			{
				return _lod;
			}
		}
		public IxGeoItemProperties Properties { get { return _properties; } }

		public IEnumerable<GPSData> Coordinates
		{
			get { return _GpsData; }
		}

		public DateTime LastUpdate { get { return _LastUpdate; } }

		#endregion IxGeoItem Methods

		#region IxGeoItemEdit Methods
		public void SetGeoItemUpdateSink(IxGeoItemUpdateSink sink)
		{
			_updateSink = sink;
		}
		public IxGeoItemType GeoItemType { get { return _GeoItemType; } }


		/// <summary>
		/// _created tells the cmd_ methods whether the client already holds the element, in which
		/// case they send Change or Delete, or not, in which case they send Create. _hidden decides
		/// the visibility value.
		/// </summary>
		protected bool _created;
		protected bool _valid;
		protected bool _hidden;

		public bool IsCreated() { return _created; }
		public bool IsValid() { return _valid; }
		public bool IsHidden() { return _hidden; }

		public bool IsSelectable() { return _properties.IsSelectable; }

		public ICameraInfoGE CameraPosition
		{
			get
			{
				// A new CameraInfoGE is built on every read; it is not taken from
				// _properties.CameraInfo.
				ICameraInfoGE cameraInfo = new CameraInfoGE();
				return cameraInfo;
			}
		}
		public virtual XmlElement build(XmlDocument kmlDoc)
		{
			_valid = false;
			XmlElement node = kmlDoc.CreateElement("NotImplemented");

			_LastUpdate = DateTime.Now;
			_valid = true;
			_created = true;
			return node;
		}

		public virtual XmlElement create(XmlDocument kmlDoc)
		{
			_valid = false;
			XmlElement node = kmlDoc.CreateElement("NotImplemented");

			_LastUpdate = DateTime.Now;
			_valid = true;
			_created = true;
			return node;
		}

		public virtual XmlElement update(XmlDocument kmlDoc)
		{
			_valid = false;
			XmlElement node = kmlDoc.CreateElement("NotImplemented");
			_LastUpdate = DateTime.Now;
			_valid = true;
			return node;
		}

		public virtual XmlElement delete(XmlDocument kmlDoc)
		{
			XmlElement node = kmlDoc.CreateElement("NotImplemented");

			// Only a created item is marked as deleted. After that, the next cmd_Show or
			// cmd_Update sends a Create again.
			if (this._created)
			{
				_valid = false;
				_LastUpdate = DateTime.Now;
				_valid = true;
				_created = false;
			}
			return node;
		}

		public virtual XmlElement hide(XmlDocument kmlDoc)
		{
			_hidden = true;
			return updateVisibilityPlacemark(kmlDoc);
		}

		public virtual XmlElement show(XmlDocument kmlDoc)
		{
			_hidden = false;
			return updateVisibilityPlacemark(kmlDoc);
		}

		public void cmd_Show()
		{
			// Cleared before building so that either branch renders visibility 1. An item not yet
			// created is sent as a Create rather than a visibility Change.
			_hidden = false;
			XmlDocument kmlDoc = new XmlDocument();
			if (IsCreated())
			{
				XmlElement change = kmlDoc.CreateElement("Change");
				kmlDoc.AppendChild(change);
				XmlElement node = show(kmlDoc);
				if (node != null)
					change.AppendChild(node);
			}
			else
			{
				XmlElement create = kmlDoc.CreateElement("Create");
				kmlDoc.AppendChild(create);
				XmlElement node = this.create(kmlDoc);
				if (node != null)
					create.AppendChild(node);
			}
			// Called in both branches, so the sink receives a document even when the built element
			// was null and the root is empty.
			_updateSink.onGeoItemUpdate(_properties.Id, kmlDoc);
		}
		public void cmd_Hide()
		{
			// Nothing is sent for an item that was never created, but _hidden stays true, so a
			// later Create carries visibility 0.
			_hidden = true;
			if (IsCreated())
			{
				XmlDocument kmlDoc = new XmlDocument();
				XmlElement change = kmlDoc.CreateElement("Change");
				kmlDoc.AppendChild(change);
				XmlElement node = this.hide(kmlDoc);
				if (node != null)
					change.AppendChild(node);
				_hidden = true;
				_updateSink.onGeoItemUpdate(_properties.Id, kmlDoc);
			}
		}

		public void cmd_Delete()
		{
			if (IsCreated())
			{
				XmlDocument kmlDoc = new XmlDocument();
				XmlElement del = kmlDoc.CreateElement("Delete");
				kmlDoc.AppendChild(del);
				XmlElement node = this.delete(kmlDoc);
				if (node != null)
					del.AppendChild(node);
				_updateSink.onGeoItemUpdate(_properties.Id, kmlDoc);
			}
		}
		public void cmd_Mark() { }
		public void cmd_Reset() { }
		public void cmd_Update()
		{
			// Same branching as cmd_Show, except that a created item is built through update()
			// instead of show().
			_hidden = false;
			XmlDocument kmlDoc = new XmlDocument();
			if (IsCreated())
			{
				XmlElement change = kmlDoc.CreateElement("Change");
				kmlDoc.AppendChild(change);
				XmlElement node = this.update(kmlDoc);
				if (node != null)
					change.AppendChild(node);
			}
			else
			{
				XmlElement create = kmlDoc.CreateElement("Create");
				kmlDoc.AppendChild(create);
				XmlElement node = this.create(kmlDoc);
				if (node != null)
					create.AppendChild(node);
			}
			_updateSink.onGeoItemUpdate(_properties.Id, kmlDoc);
		}

		protected IxGeoViewEdit _parent;
		public IxGeoViewEdit Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
			}
		}



		#endregion IxGeoItemEdit Methods

		#region Basic Create Methods

		protected bool hasGeometryChanged()
		{
			return true;
		}

		/// <summary>
		/// This and hasStyleChanged always return true, so updatePlacemark always rebuilds the
		/// description, snippet and style.
		/// </summary>
		protected bool hasDescriptionChanged()
		{
			return true;
		}

		protected bool hasStyleChanged()
		{
			return true;
		}

		protected XmlElement updateVisibilityPlacemark(XmlDocument kmlDoc)
		{
			// An item not yet created has no element to target, so the full placemark is returned
			// instead of a visibility change.
			if (IsCreated() == false)
				return createPlacemark(kmlDoc);

			XmlElement Placemark = kmlDoc.CreateElement("Placemark");
			Placemark.SetAttribute("targetId", "SiguardElement" + _properties.Id);
			XmlElement Visibility = createVisibility(kmlDoc);
			// createVisibility always writes "0" or "1", so this test always passes.
			if (Visibility.InnerXml.Length > 0)
				Placemark.AppendChild(Visibility);

			return Placemark;
		}

		protected XmlElement createPlacemark(XmlDocument kmlDoc)
		{
			XmlElement Placemark = kmlDoc.CreateElement("Placemark");
			// New elements carry id "SiguardElement" + Id, and later Change and Delete elements
			// refer to them through targetId with the same string; for example, Id "42" gives
			// "SiguardElement42".
			Placemark.SetAttribute("id", "SiguardElement" + _properties.Id);
			XmlElement Name = createName(kmlDoc);
			// An empty display name is replaced by a single space so the name element is never
			// empty.
			if (Name.InnerXml.Length == 0)
				Name.InnerText = " ";
			Placemark.AppendChild(Name);
			XmlElement Visibility = createVisibility(kmlDoc);
			if (Visibility.InnerXml.Length > 0)
				Placemark.AppendChild(Visibility);

			XmlElement Snippet = createSnippet(kmlDoc);
			// createSnippet always returns one space, so the snippet is always added and its text
			// is replaced by the local time of this build.
			if (Snippet.InnerXml.Length > 0)
			{
				Snippet.InnerText = "Last Update: " + DateTime.Now.ToLongTimeString();
				Placemark.AppendChild(Snippet);
			}

			XmlElement Description = createDescription(kmlDoc);
			// createDescription returns an empty element, so this test keeps it out.
			if (Description.InnerXml.Length > 0)
				Placemark.AppendChild(Description);

			XmlElement LookAt = createLookAt(kmlDoc);
			if (LookAt != null)
				Placemark.AppendChild(LookAt);

			XmlElement Region = createRegion(kmlDoc);
			// Only a Region copied from the target document has content; the empty fallback from
			// createRegion is skipped.
			if (Region.InnerXml.Length > 0)
				Placemark.AppendChild(Region);


			XmlElement Style = createStyle(kmlDoc);
			// Tested by InnerText, so a Style whose child elements carry only attributes and no
			// text is left out.
			if (Style.InnerText.Length > 0)
				Placemark.AppendChild(Style);

			return Placemark;
		}
		protected XmlElement updatePlacemark(XmlDocument kmlDoc)
		{
			XmlElement Placemark = kmlDoc.CreateElement("Placemark");
			Placemark.SetAttribute("targetId", "SiguardElement" + _properties.Id);
			XmlElement Name = createName(kmlDoc);
			if (Name.InnerXml.Length == 0)
				Name.InnerText = " ";
			Placemark.AppendChild(Name);
			XmlElement Visibility = createVisibility(kmlDoc);
			if (Visibility.InnerXml.Length > 0)
				Placemark.AppendChild(Visibility);

			if (this.hasDescriptionChanged())
			{
				XmlElement Description = createDescription(kmlDoc);
				if (Description.InnerText.Length > 0)
					Placemark.AppendChild(Description);

				XmlElement Snippet = createSnippet(kmlDoc);
				if (Snippet.InnerText.Length > 0)
					Placemark.AppendChild(Snippet);
			}

			if (this.hasStyleChanged())
			{
				XmlElement Style = createStyle(kmlDoc);
				// Drops the id that createStyle copied from the item styles, so the style is sent
				// without its own identifier.
				Style.RemoveAllAttributes();
				if (Style.InnerText.Length > 0)
					Placemark.AppendChild(Style);
			}
			XmlElement LookAt = createLookAt(kmlDoc);
			if (LookAt != null)
				Placemark.AppendChild(LookAt);

			// createRegion never returns null, so whenever LevelOfDetails is set a Region is
			// appended, whether empty or not.
			if (Properties.LevelOfDetails != null)
			{
				XmlElement Region = createRegion(kmlDoc);
				if (Region != null)
					Placemark.AppendChild(Region);
			}


			return Placemark;
		}
		/// <summary>
		/// Delete needs only the targetId; no child content is sent.
		/// </summary>
		protected XmlElement deletePlacemark(XmlDocument kmlDoc)
		{
			XmlElement Placemark = kmlDoc.CreateElement("Placemark");
			Placemark.SetAttribute("targetId", "SiguardElement" + _properties.Id);

			return Placemark;
		}

		/// <summary>
		/// Unlike createPlacemark, this appends the name and visibility unconditionally and
		/// substitutes no space for an empty name.
		/// </summary>
		protected XmlElement createGroundOverlay(XmlDocument kmlDoc)
		{
			XmlElement GroundOverlay = kmlDoc.CreateElement("GroundOverlay");
			GroundOverlay.SetAttribute("id", "SiguardElement" + _properties.Id);
			XmlElement Name = createName(kmlDoc);
			GroundOverlay.AppendChild(Name);
			XmlElement Visibility = createVisibility(kmlDoc);
			GroundOverlay.AppendChild(Visibility);

			XmlElement Description = createDescription(kmlDoc);
			if (Description.InnerXml.Length > 0)
				GroundOverlay.AppendChild(Description);

			XmlElement LookAt = createLookAt(kmlDoc);
			if (LookAt != null)
				GroundOverlay.AppendChild(LookAt);

			XmlElement Region = createRegion(kmlDoc);
			if (Region.InnerXml.Length > 0)
				GroundOverlay.AppendChild(Region);

			return GroundOverlay;
		}

		protected XmlElement createName(XmlDocument xmlDoc)
		{
			XmlElement nameNode = xmlDoc.CreateElement("name");

			nameNode.InnerText = _properties.DisplayedName;

			return nameNode;
		}
		protected XmlElement createDescription(XmlDocument xmlDoc)
		{
			XmlElement DescriptionNode = xmlDoc.CreateElement("description");

			DescriptionNode.InnerText = "";
			return DescriptionNode;
		}
		protected XmlElement createSnippet(XmlDocument xmlDoc)
		{
			XmlElement SnippetNode = xmlDoc.CreateElement("snippet");
			SnippetNode.SetAttribute("maxLines", "2");
			SnippetNode.InnerText = " ";
			return SnippetNode;
		}

		protected XmlElement createCoordinates(XmlDocument xmlDoc)
		{
			XmlElement coordNode = xmlDoc.CreateElement("coordinates");

			coordNode.InnerText = GPSData.toKmlVector(_GpsData);
			return coordNode;
		}

		protected XmlElement createRegion(XmlDocument xmlDoc)
		{
			// Searches the document being built, not the item's own data. The first Region element
			// already in kmlDoc is deep-copied with ImportNode and returned; otherwise an empty
			// Region is created.
			XmlNodeList Regions = xmlDoc.GetElementsByTagName("Region");
			if (Regions != null && Regions.Count > 0)
			{
				foreach (XmlNode node in Regions)
				{
					if (node != null)
					{
						if (node.NodeType == XmlNodeType.Element)
						{
							XmlNode newNode = xmlDoc.ImportNode(node, true);
							XmlElement region = (XmlElement)newNode;
							return region;
						}
					}
				}
			}

			return xmlDoc.CreateElement("Region");
		}

		protected XmlElement createStyle(XmlDocument xmlDoc)
		{
			XmlElement style = xmlDoc.CreateElement("Style");
			// Merges the nodes of all item styles into one Style element, and the first style to
			// supply a given tag name wins. For example, styles giving (IconStyle) and (IconStyle,
			// LineStyle) yield the first style's IconStyle and the second style's LineStyle.
			foreach (IxGeoItemStyle stl in _style)
			{
				XmlElement stn = stl.createStyleNode(xmlDoc);
				if (stn != null)
				{
					// The children are copied into a list first because AppendChild moves each
					// node out of stn, which would otherwise change the collection during the
					// loop.
					foreach (XmlNode node in stn.ChildNodes.Cast<XmlNode>().ToList())
					{
						if (node.NodeType == XmlNodeType.Element)
						{
							// GetElementsByTagName searches all descendants, so a name nested
							// inside an already added element also blocks the node.
							if (style.GetElementsByTagName(node.Name).Count == 0)
							{
								style.AppendChild(node);
							}
						}
					}

					// Each style that has an id overwrites the previous one, so the last style
					// providing an id decides the result's id.
					for (int i = 0; i < stn.Attributes.Count; i++)
					{
						if (stn.Attributes[i].Name == "id")
						{
							style.SetAttribute("id", stn.Attributes[i].Value);
							break;
						}
					}
				}
			}
			return style;
		}
		/// <summary>
		/// Same merge as createStyle, but built from updateStyleNode and carrying targetId instead
		/// of id.
		/// </summary>
		protected XmlElement updateStyle(XmlDocument xmlDoc)
		{
			XmlElement style = xmlDoc.CreateElement("Style");
			foreach (IxGeoItemStyle stl in _style)
			{
				XmlElement stn = stl.updateStyleNode(xmlDoc);
				if (stn != null)
				{
					foreach (XmlNode node in stn.ChildNodes.Cast<XmlNode>().ToList())
					{
						if (node.NodeType == XmlNodeType.Element)
						{
							if (style.GetElementsByTagName(node.Name).Count == 0)
							{
								style.AppendChild(node);
							}
						}
					}

					for (int i = 0; i < stn.Attributes.Count; i++)
					{
						if (stn.Attributes[i].Name == "targetId")
						{
							style.SetAttribute("targetId", stn.Attributes[i].Value);
							break;
						}
					}
				}
			}
			return style;
		}

		protected XmlElement createLookAt(XmlDocument xmlDoc)
		{
			// Returns null when no camera info is set, and each caller here checks for null before
			// appending.
			if (_properties.CameraInfo != null)
				return _properties.CameraInfo.CreateLookAt(xmlDoc);
			return null;
		}

		protected XmlElement createVisibility(XmlDocument xmlDoc)
		{
			XmlElement Visibility = xmlDoc.CreateElement("visibility");
			if (_hidden)
				Visibility.InnerText = "0";
			else
				Visibility.InnerText = "1";
			return Visibility;
		}

		protected XmlElement createTimePrimitive(XmlDocument xmlDoc)
		{
			XmlElement TimePrimitive = xmlDoc.CreateElement("TimePrimitive");
			return TimePrimitive;
		}

		#endregion Basic Create Methods
	}



}
