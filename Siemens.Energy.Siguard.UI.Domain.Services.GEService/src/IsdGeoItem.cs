/*
 * Keeps a KML Folder of zone polygons in step with incoming event data. OnReceiveEvent runs each
 * container through the EventIsdMessageProcessor and compares the resulting zone list with the
 * last one accepted. When the list has changed, it deletes the current zone items, records them by
 * name in the deleted-zones dictionary, builds new polygons from the coordinates of the
 * substations behind each OK-quality zone, and then calls cmd_Update. The create, update, delete,
 * hide and show overrides each return a Folder element whose id is "Folder" plus the item Id.
 * m_FolderCreated decides whether CreateFolder writes a full new folder or only targets the
 * existing one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using System.Globalization;
using Siemens.Energy.Siguard.UI.File.SIGuardFile;
using Siemens.Energy.Siguard.UI.File.Isd;
using Siemens.Energy.Siguard.UI.Domain.Services.PresentationLayerInterface;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Acts as a folder item whose children are the zone polygons held in m_Zones; it is its own
    /// event callback.
    /// </summary>
    public class IsdGeoItem : GeoItem,IxGeoItemEdit, IxGeoItem, ICloneable, IxKmlGeoObject, IxGeoObjectCommands, IxEventDataCallback, IGeoApplication
    {
        #region METHODS
        /// <summary>
        /// The clone shares the same GeoConfig but goes through the one-argument constructor, so
        /// its base gets null properties and a null item type.
        /// </summary>
        public object Clone()
        {
            return new IsdGeoItem(this.m_GeoConfig);
        }

        /// <summary>
        /// Chains to the full constructor with null properties and item type.
        /// </summary>
        public IsdGeoItem(GeoConfig geoConfig )
            : this(geoConfig, null, null)
        {
        }

        /// <summary>
        /// Set by CreateFolder once a full folder with id and name has been written, and cleared by
        /// DeleteFolder; while set, CreateFolder writes only a targetId reference.
        /// </summary>
        private bool m_FolderCreated = false;

        /// <summary>
        /// this opject processes Isd Events and make valid zone items from it
        /// </summary>
        private EventIsdMessageProcessor m_GeoItemIsdEventProcessor = new EventIsdMessageProcessor();
        /// <summary>
        /// Zone items keyed by their Properties.Id; OnReceiveEvent rebuilds it, and CreateFolder
        /// and updateFolder turn each entry into a child element.
        /// </summary>
        private Dictionary<string, IxGeoItemEdit> m_Zones = new Dictionary<string, IxGeoItemEdit>();
        /// <summary>
        /// Last zone list accepted; it starts empty, so the first non-empty list always counts as a
        /// change and triggers a rebuild.
        /// </summary>
        private List<IsdZoneData> m_LastZoneDatas = new List<IsdZoneData>();
        /// <summary>
        /// Zones removed during rebuilds, keyed by Properties.Name and exposed through
        /// DeletedSubItems; additions are made under a lock on this dictionary.
        /// </summary>
        private Dictionary<string, IxGeoObjectCommands> m_LastDeletedZones = new Dictionary<string, IxGeoObjectCommands>();
        /// <summary>
        /// Zone numbers become strings through the invariant culture, so zone names do not depend
        /// on the machine's culture settings.
        /// </summary>
        private CultureInfo m_Ci = CultureInfo.InvariantCulture;
        private GeoConfig m_GeoConfig;
        private GeoIsdConfig m_AppConfig;

        public IsdGeoItem(GeoConfig geoConfig, Interfaces.IxGeoItemProperties properties, IxGeoItemType gType)
            : base(properties, gType)
        {
            this.m_GeoConfig = geoConfig;
            // The entry registered under "ISD" must be a GeoIsdConfig for the cast to succeed; its
            // IslandSideLengthInMeter sizes one- and two-point zones in CreateZone.
            this.m_AppConfig = (GeoIsdConfig)m_GeoConfig.GeoAppConfigs["ISD"];
        }

        #region properties
        /// <summary>
        /// Reports the item as a folder, with no subtype.
        /// </summary>
        public override eGeoItemType Type
        {
            get
            {
                return eGeoItemType.Folder;
            }
        }

        public override eGeoItemSubType SubType
        {
            get
            {
                return eGeoItemSubType.None;
            }
        }
        #endregion

        /// <summary>
        /// Building and creating return the same element.
        /// </summary>
        public override XmlElement build(XmlDocument kmlDoc)
        {
            return create(kmlDoc);
        }

        /// <summary>
        /// _valid is false while the element is being generated and true afterwards, and
        /// _LastUpdate is stamped in between; update and delete follow the same sequence.
        /// </summary>
        public override XmlElement create(XmlDocument kmlDoc)
        {
            this._valid = false;
            XmlElement r = CreateFolder(kmlDoc);
            this._LastUpdate = DateTime.Now;
            this._valid = true;
            this._created = false;
            return r;
        }

        public override XmlElement update(XmlDocument kmlDoc)
        {
            this._valid = false;
            XmlElement r = updateFolder(kmlDoc);
            this._LastUpdate = DateTime.Now;
            this._valid = true;
            this._created = false;
            return r;
        }

        public override XmlElement delete(XmlDocument kmlDoc)
        {
            this._valid = false;
            XmlElement r = DeleteFolder(kmlDoc);
            this._LastUpdate = DateTime.Now;
            this._valid = true;
            this._created = false;
            return r;
        }

        /// <summary>
        /// Only the visibility flag changes here; no zone elements are regenerated.
        /// </summary>
        public override XmlElement hide(XmlDocument kmlDoc)
        {
            this._hidden = true;
            return UpdateVisibilityFolder(kmlDoc);
        }

        public override XmlElement show(XmlDocument kmlDoc)
        {
            this._hidden = false;
            return UpdateVisibilityFolder(kmlDoc);
        }

        /// <summary>
        /// Targets the existing folder and sets its visibility from _hidden; for example, Id "7"
        /// with _hidden true gives targetId "Folder7" and visibility "0".
        /// </summary>
        private XmlElement UpdateVisibilityFolder(XmlDocument kmlDoc)
        {
            XmlElement r = kmlDoc.CreateElement("Folder");
            r.SetAttribute("targetId", "Folder" + this._properties.Id);
            XmlElement n = kmlDoc.CreateElement("visibility");
            n.InnerText = this._hidden ? "0" : "1";
            r.AppendChild(n);
            return r;
        }

        /// <summary>
        /// The first call, or the first after DeleteFolder, writes a Folder with id and name; later
        /// calls write a targetId reference, so repeated creates update the existing folder instead
        /// of duplicating it.
        /// </summary>
        protected XmlElement CreateFolder(XmlDocument kmlDoc)
        {
            XmlElement r,n,v;
            if (this.m_FolderCreated == true)
            {
                r = kmlDoc.CreateElement("Folder");
                r.SetAttribute("targetId", "Folder" + this._properties.Id);
            }
            else
            {
                r = kmlDoc.CreateElement("Folder");
                r.SetAttribute("id", "Folder" + this._properties.Id);

                n = kmlDoc.CreateElement("name");
                n.InnerText = this._properties.Name;
                r.AppendChild(n);

                v = kmlDoc.CreateElement("visibility"); 
                v.InnerText = this._hidden ? "0" : "1";
	            this.m_FolderCreated = true;
            }
            // Each zone element is appended in dictionary enumeration order, and the first view is
            // registered as the zone's update sink. Views must be non-empty, and its first element
            // must implement IxGeoItemUpdateSink.
            foreach (var item in this.m_Zones.Values)
            {
                var c = item.create(kmlDoc);
                r.AppendChild(c);
                item.SetGeoItemUpdateSink((IxGeoItemUpdateSink)this.m_GeoConfig.Views.ElementAt(0));
            }
            return r;
        }

        /// <summary>
        /// Returns only a reference to the folder and clears m_FolderCreated, so the next
        /// CreateFolder writes the full folder again.
        /// </summary>
        private XmlElement DeleteFolder(XmlDocument kmlDoc)
        {
            XmlElement r;

            r = kmlDoc.CreateElement("Folder");
            r.SetAttribute("targetId", "Folder" + this._properties.Id);
	        this.m_FolderCreated = false;
            return r;
        }

        /// <summary>
        /// Targets the existing folder and appends each current zone's create output; unlike
        /// CreateFolder, it does not touch m_FolderCreated or the update sinks.
        /// </summary>
        protected XmlElement updateFolder(XmlDocument kmlDoc)
        {
            XmlElement r;
            r = kmlDoc.CreateElement("Folder");
            r.SetAttribute("targetId", "Folder" + this._properties.Id);

            XmlElement n = kmlDoc.CreateElement("visibility");
            n.InnerText = "1";

            foreach (var item in this.m_Zones.Values)
            {
                var c = item.create(kmlDoc);
                r.AppendChild(c);
            }
            return r;
        }
        #endregion
        #region IxIsdDataConsumer
        /// <summary>
        /// Returning this routes incoming event containers to OnReceiveEvent.
        /// </summary>
        public override IxEventDataCallback EventCallback
        {
            get{return this;}
        }

        /// <summary>
        /// A null container is ignored. Otherwise the zones are replaced wholesale only when the
        /// processed list differs from m_LastZoneDatas.
        /// </summary>
        public void OnReceiveEvent(IxEventDataContainer container)
        {
            if (container != null)
            {

                List<IsdZoneData> list = this.m_GeoItemIsdEventProcessor.ProcessEvents(container);

                // CompareIsdDataList returns true for an unchanged list, in which case zones stay
                // as they are and no update is issued.
                if (!CompareIsdDataList(list,this.m_LastZoneDatas))
                {
                    //----------------------------------------
                    // ZONE DATAS CHANGED
                    //----------------------------------------
                    this.m_LastZoneDatas = list;

                    //delete all zones in this folder
                    foreach (IxGeoObjectCommands item in this.m_Zones.Values)
                    {
                        // A name that is already present in the dictionary makes Add throw, which
                        // aborts the rebuild.
                        lock (this.m_LastDeletedZones)
                        {
                            this.m_LastDeletedZones.Add(((IxGeoItem)item).Properties.Name, item);
                        }
                       
                        // Each zone receives its own delete command, followed by a consistency
                        // check.
                        item.cmd_Delete();
                        this.m_GeoConfig.DemandCheckConsistency();
                    }
                    // Cleared only after every zone has been deleted, because the loop above
                    // enumerates this dictionary.
                    this.m_Zones.Clear();

                    //add zones in this folder
                    foreach (var item in list)
                    {
                        // Zones whose quality is not OK get no polygon.
                        if (item.Quality == eIsdQuality.OK)
                        {
                            // Coordinates of all substations matched to the zone's measurements
                            // are pooled into one point list.
                            IEnumerable<IxGeoItem> substations = m_GeoConfig.GetSubstationsFromMeasurements(item.Measurements);
                            List<GPSData> gpsData = new List<GPSData>();
                            foreach (IxGeoItem e in substations)
                            {
                                gpsData.AddRange(e.Coordinates);
                            }
                            // Zone numbers start at 1 and style states at 0; for example, ZoneId 3
                            // gives style state 2.
                            int posInArray = (int)item.ZoneId - 1;
                            IxGeoItemEdit zoneItem = CreateZone(item, gpsData, posInArray);
                            // Only shapes with at least three vertices are kept; a zone with no
                            // matched coordinates is dropped here.
                            if (zoneItem.Coordinates.Count() > 2)
                            {
                                // Keyed by the Id that AutoCompleteItemProperties produced; a
                                // repeated Id makes Add throw.
                                this.m_Zones.Add(zoneItem.Properties.Id, zoneItem);
                            }
                        }
                    }
                    // Pushes the rebuilt folder once, after all zones have been replaced.
                    this.cmd_Update();
                }
            }
        }
        #endregion
        #region PRIVATE
        /// <summary>
        /// Creates the styles
        /// </summary>
        /// <returns>a style for the items in this folder</returns>
        private IxGeoItemStyle CreatePolyStyle(int styleColour)
        {
            //create style
            var doc = new XmlDocument();

            // Builds a Style holding a PolyStyle with color, fill and outline in a separate
            // XmlDocument, wrapped as a GeoItemStyle.
            var n = doc.CreateElement("Style");
            var n1 = doc.CreateElement("PolyStyle");
            var n11 = doc.CreateElement("color");

            // Each eAvailableZoneStates value selects a fixed KML color string; a state matching
            // no case leaves the color element without text.
            switch (styleColour)
            {
                case (int)eAvailableZoneStates.State00: 
                    n11.InnerText = "7FFCC500"; 
                break;
                case (int)eAvailableZoneStates.State01: 
                    n11.InnerText = "7F789600";
                break;
                case (int)eAvailableZoneStates.State02: 
                    n11.InnerText = "7FFF00FF"; 
                break;
                case (int)eAvailableZoneStates.State03: 
                    n11.InnerText = "7F1E52A6"; 
                break;
                case (int)eAvailableZoneStates.State04:
                    n11.InnerText = "7FB4FF00"; 

                break;
                case (int)eAvailableZoneStates.State05: 
                    n11.InnerText = "7FA4A4A4";
                break;
                case (int)eAvailableZoneStates.State06: 
                    n11.InnerText = "7FF000AA"; 
                break;
                case (int)eAvailableZoneStates.State07: 
                    n11.InnerText = "7FD2D201";
                    break;
                case (int)eAvailableZoneStates.State08:
                    n11.InnerText = "7F9696F3";
                break;
                case (int)eAvailableZoneStates.State09: 
                    n11.InnerText = "7F2DD7A0";
                break;
                case (int)eAvailableZoneStates.State10: 
                    n11.InnerText = "7FC39600";
                break;
                case (int)eAvailableZoneStates.State11: 
                    n11.InnerText = "7F555AF7";
                break; 
                case (int)eAvailableZoneStates.State12: 
                    n11.InnerText = "7F78A7BE";
                break;
                case (int)eAvailableZoneStates.State13: 
                    n11.InnerText = "7F000000"; break;
            }

            
            // Zones are filled and drawn without an outline.
            var n12 = doc.CreateElement("fill"); n12.InnerText = "1";
            var n13 = doc.CreateElement("outline"); n13.InnerText = "0"; 


            n.AppendChild(n1);       n1.AppendChild(n11);n1.AppendChild(n12);n1.AppendChild(n13);

            // The style's id and type name are the same for every state; only the color differs.
            return new GeoItemStyle("IsdZone1", "IsdZone", n);
        }

        /// <summary>
        /// creates an isd Zone from the data in the measurements
        /// </summary>
        /// <param name="zonedata">the zone data</param>
        /// <param name="inputGpsData">the positions of the zone's substations</param>
        /// <param name="state">the style state of the zone</param>
        /// <returns></returns>
        private IxGeoItemEdit CreateZone(IsdZoneData zonedata, List<GPSData> inputGpsData, int state)
        {
            // The style built below is used only when no "Island1" type is found; otherwise the
            // found type's styles apply and the state only selects among them.
            GeoItemTypeProperties itemProp = new GeoItemTypeProperties("IsdZone", "IsdZone", "Polygon");
            var type = this.m_GeoConfig.FindGeoItemType("Island1");
            if (type == null)
            {
                List<IxGeoItemStyle> list = new List<IxGeoItemStyle>();
                list.Add(this.CreatePolyStyle(state));

                type = new GeoItemType(itemProp, list);
            }

            Interfaces.IxGeoItemProperties props = new GeoItemProperties();
            // These names are provisional and are rebuilt from props.Id once autocompletion has
            // run.
            props.Name = "ISDZone" + zonedata.ZoneId.ToString(m_Ci);
            props.DisplayedName = "ISDZone" + zonedata.ZoneId.ToString(m_Ci);
            props.IsDecoration = true;
            props.IsHiddenOnStart = false;
            props.MaxCoordinates = 50000;
            props.TypeId = "IsdZone";
            props.TypeName = "IsdZone";

            // The returned properties, not the original object, are used from here on.
            props = m_GeoConfig.AutoCompleteItemProperties(props);

            //make sure to overwrite the id as well !
            props.Name = "ISDZone" + props.Id;
            props.DisplayedName = "ISDZone" + props.Id;

            // The shape depends on the point count: one point gives a square with side
            // IslandSideLengthInMeter; two points give a line widened by that length, closed with
            // a convex hull; three or more give the convex hull of all points; zero points leave
            // the coordinates unset.
            if (inputGpsData.Count == 1)
            {
                //make the painted item  a square when we get only one GPS data item
                var gpsData = GeoVectorFactory.DrawSquare(inputGpsData[0], this.m_AppConfig.IslandSideLengthInMeter);
                props.SetCoordinates(GPSData.convertToInterface(gpsData));
            }
            else if (inputGpsData.Count == 2)
            {
                //make the paint item a rectangle when we get only one GPS data item per side
                var gpsData1 = GeoVectorFactory.DrawLine(inputGpsData[0], inputGpsData[1], this.m_AppConfig.IslandSideLengthInMeter);
                var gpsData2 = GeoVectorFactory.DrawConvexPolygonHull(gpsData1);
                props.SetCoordinates(GPSData.convertToInterface(gpsData2));
            }
            else if (inputGpsData.Count > 2)
            {
                //make the painted item  a general Polygon when we get sufficient data
                var gpsData = GeoVectorFactory.DrawConvexPolygonHull(inputGpsData);
                props.SetCoordinates(GPSData.convertToInterface(gpsData));
            }

            // The style state chosen by the caller is applied to the new polygon.
            GeoItem_Polygon rEdit = new GeoItem_Polygon(props, type);
            rEdit.SetStyleState(state);

            return rEdit;
        }


        /// <summary>
        /// Returns true only when both lists have the same length and each index pair matches on
        /// ZoneId, Quality, measurement count and each measurement compared with !=. Order matters,
        /// so zones 1,2 against 2,1 count as changed.
        /// </summary>
        private bool CompareIsdDataList(List<IsdZoneData> dataListA, List<IsdZoneData> dataListB)
        {
            bool r = false;

            if (dataListA.Count == dataListB.Count)
            {
                r = true;

                for (int i = 0; i < dataListA.Count; i++)
                {
                    if (dataListA[i].ZoneId == dataListB[i].ZoneId &&
                        dataListA[i].Quality == dataListB[i].Quality &&
                        dataListA[i].Measurements.Count() == dataListB[i].Measurements.Count())
                    {
                        for (int m = 0; m < dataListA[i].Measurements.Count(); m++)
                        {
                            if (dataListA[i].Measurements.ElementAt(m) != dataListB[i].Measurements.ElementAt(m))
                            {
                                r = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        r = false;
                        break;
                    }
                }
            }
            return r;
        }



        #endregion
        #region IsdDataReceivedEvent
        /// <summary>
        /// all Items in this Directory!
        /// </summary>
        public Dictionary<string, IxGeoItemEdit> SubItems
        {
            // Returns the live dictionary, so callers see every rebuild made by OnReceiveEvent.
            get
            {
                return this.m_Zones;
            }
        }

        public Dictionary<string, IxGeoObjectCommands> DeletedSubItems
        {
            get
            {
                // Returns the live dictionary; callers that read it while events arrive should
                // lock on it, as OnReceiveEvent does.
                return this.m_LastDeletedZones;
            }
        }
        #endregion
    }
}
