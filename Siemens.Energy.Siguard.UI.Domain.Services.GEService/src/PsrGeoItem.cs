/*
 * Shows zones on the KML map as one folder that is rebuilt from incoming event data.
 * OnReceiveEvent turns each event container into a list of IPsrData. When that list differs from
 * the last one, it deletes the current polygons, builds new ones from the coordinates of the
 * substations each entry's measurements map to, and calls cmd_Update. The create, update and
 * delete methods then wrap the polygons in a Folder element, and m_FolderCreated decides whether
 * that Folder is a full definition or a targetId reference. The live polygons and the deleted ones
 * are shared through SubItems and DeletedSubItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Siemens.Energy.Siguard.UI.Domain.Services;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class PsrGeoItem : GeoItem, IxGeoItemEdit, System.ICloneable, IxEventDataCallback, IGeoApplication
    {
        #region Attributes

        /// <summary>
        /// Set by the first CreateFolder and cleared by DeleteFolder. While it is true,
        /// CreateFolder emits only a targetId reference instead of a new folder with id and name.
        /// </summary>
        private bool m_FolderCreated;
        private GeoConfig m_GeoConfig;
        /// <summary>
        /// Supplies the circle radius, in metres, for every zone drawn by CreateSwingPair.
        /// </summary>
        private GeoPsrConfig m_AppConfig;

        /// <summary>
        /// The copy is built from the shared GeoConfig alone, through the one-argument constructor,
        /// so it starts with null properties and type.
        /// </summary>
        public System.Object Clone()
        {
            PsrGeoItem clonedPsrItem = new PsrGeoItem(m_GeoConfig);
            return clonedPsrItem;
        }
        #endregion
        #region Constructors
      
        public PsrGeoItem(GeoConfig geoConfig) :
            this(geoConfig, null, null)
        {

        }

        /// <summary>
        /// Field initializers run before the constructor body, so the processor already exists when
        /// the constructor calls SetConfig.
        /// </summary>
        EventPsrMessageProcessor m_GeoItemPsrEventProcessor = new EventPsrMessageProcessor();
        /// <summary>
        /// Current zone polygons keyed by their property Id. The map is emptied and refilled on
        /// every changed event.
        /// </summary>
        Dictionary<string, IxGeoItemEdit> m_Psrs = new Dictionary<string, IxGeoItemEdit>();
        /// <summary>
        /// Polygons removed by OnReceiveEvent, keyed by Name. Writes to it are done under a lock on
        /// the dictionary itself.
        /// </summary>
        Dictionary<string, IxGeoObjectCommands> m_LastDeletedPsrs = new Dictionary<string, IxGeoObjectCommands>();
        
        /// <summary>
        /// The last processed data list, compared against each new one. It starts empty, so a first
        /// event that yields no entries causes no redraw.
        /// </summary>
        List<IPsrData> m_LastPsrDatas = new List<IPsrData>();

        public PsrGeoItem(GeoConfig geoConfig, IxGeoItemProperties properties, IxGeoItemType gType)
            : base(properties, gType)
        {
            m_GeoConfig = geoConfig;
            
            // Configures the event processor from the config service before any event arrives.
            m_GeoItemPsrEventProcessor.SetConfig(geoConfig.GeoService.ConfigService.PsrModeJobRef, geoConfig.GeoService.ConfigService.PsrJobInputMeasurements);

            // The cast requires the entry stored under this key to be a GeoPsrConfig; any other
            // type throws InvalidCastException.
            m_AppConfig = (GeoPsrConfig)m_GeoConfig.GeoAppConfigs[@"PSR"];
        }

        #endregion
        #region IxGeoItem Members

        /// <summary>
        /// The item always reports itself as a folder, whatever polygons it holds.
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
                return (eGeoItemSubType.None);
            }
        }

	    /// <summary>
	    /// Building and creating give the same output.
	    /// </summary>
	    override public XmlElement build(XmlDocument kmlDoc)
	        {
                XmlElement XmlElement = create(kmlDoc);

                return (XmlElement);
	    }
        override public XmlElement create(XmlDocument kmlDoc)
        {
            // _valid stays false while the element is being produced, so the item reads as invalid
            // until the build finishes.
            _valid = false;

            XmlElement xmlElement = CreateFolder(kmlDoc);

            _LastUpdate = System.DateTime.Now;
            _valid = true;
            _created = false;

            return (xmlElement);
        }
        
        /// <summary>
        /// Re-emits the folder as a targetId reference that contains the create output of every
        /// current polygon.
        /// </summary>
        override public XmlElement update(XmlDocument kmlDoc)
        {
            _valid = false;

            XmlElement xmlElement = updateFolder(kmlDoc);

            _LastUpdate = System.DateTime.Now;
            _valid = true;
            _created = false;

            return (xmlElement);
        }

        /// <summary>
        /// Only a targetId Folder is emitted. Resetting m_FolderCreated makes the next create emit
        /// a full folder definition again.
        /// </summary>
        override public XmlElement delete(XmlDocument kmlDoc)
        {
            _valid = false;

            XmlElement xmlElement = DeleteFolder(kmlDoc);

            _LastUpdate = System.DateTime.Now;
            _valid = true;
            _created = false;

            return (xmlElement);
        }

        override public XmlElement hide(XmlDocument kmlDoc)
        {
            _hidden = true;

            return (UpdateVisibilityFolder(kmlDoc));
        }

        override public XmlElement show(XmlDocument kmlDoc)
        {
            _hidden = false;

            return (UpdateVisibilityFolder(kmlDoc));
        }

        /// <summary>
        /// Both hide and show send just a targetId Folder with a visibility child. _hidden true
        /// gives "0" and false gives "1".
        /// </summary>
        private XmlElement UpdateVisibilityFolder(XmlDocument kmlDoc)
        {
            XmlElement xmlFolderElement = kmlDoc.CreateElement("Folder");

            xmlFolderElement.SetAttribute("targetId", "Folder" + _properties.Id);

            XmlElement xmlPlacemarkVisibility = kmlDoc.CreateElement("visibility");
            xmlPlacemarkVisibility.InnerText = _hidden ? "0" : "1";
            xmlFolderElement.AppendChild(xmlPlacemarkVisibility);

            return (xmlFolderElement);
        }

        protected XmlElement CreateFolder(XmlDocument kmlDoc)
        {
            XmlElement xmlFolder;
            
            // Once the folder has been defined, later calls address the existing folder by
            // targetId rather than declaring a duplicate id.
            if (m_FolderCreated == true)
            {
                xmlFolder = kmlDoc.CreateElement("Folder");
                
                xmlFolder.SetAttribute("targetId", "Folder" + _properties.Id);
            }
            else
            {
                xmlFolder = kmlDoc.CreateElement("Folder");
                xmlFolder.SetAttribute("id", "Folder" + _properties.Id);

                XmlElement xmlFolderName = kmlDoc.CreateElement("name");
                xmlFolderName.InnerText = _properties.Name;
                
                xmlFolder.AppendChild(xmlFolderName);

                XmlElement xmlFolderVisibility = kmlDoc.CreateElement("visibility");
                xmlFolderVisibility.InnerText = _hidden != true ? "0" : "1";
                
                m_FolderCreated = true;
            }

            XmlElement xmlPsrs;
       
            // Each polygon's create output is nested inside the folder.
            foreach (IxGeoItemEdit psr in m_Psrs.Values)
            {
                xmlPsrs = psr.create(kmlDoc);
                xmlFolder.AppendChild(xmlPsrs);
                // ElementAt(0) throws if GeoConfig.Views is empty, so at least one view must exist
                // before a folder with polygons is created.
                psr.SetGeoItemUpdateSink((IxGeoItemUpdateSink)m_GeoConfig.Views.ElementAt<IxGeoView>(0));
            }

            return (xmlFolder);
        }

        private XmlElement DeleteFolder(XmlDocument kmlDoc)
        {
            XmlElement xmlFolder;

            xmlFolder = kmlDoc.CreateElement("Folder");

            xmlFolder.SetAttribute("targetId", "Folder" + _properties.Id);

            // Keeps the flag in step with the map, which no longer has the folder.
            m_FolderCreated = false;

            return (xmlFolder);
        }

        protected XmlElement updateFolder(XmlDocument kmlDoc)
        {
            XmlElement xmlFolder = kmlDoc.CreateElement("Folder");

            xmlFolder.SetAttribute("targetId", "Folder" + _properties.Id);

            XmlElement xmlFolderVisibility = kmlDoc.CreateElement("visibility");
            xmlFolderVisibility.InnerText = "1";
            XmlElement xmlElement;

            // Polygons are always sent with create, never update, because OnReceiveEvent replaces
            // them with new objects each time.
            foreach (IxGeoItemEdit item in m_Psrs.Values)
            {
                xmlElement = item.create(kmlDoc);
                
                xmlFolder.AppendChild(xmlElement);
            }

            return (xmlFolder);
        }
        /// <summary>
        /// Returning this routes container events to OnReceiveEvent.
        /// </summary>
        public override IxEventDataCallback EventCallback
        {
            get { return this; }
        }

        #endregion 

        #region IxEventDataCallback Members

       

        public void OnReceiveEvent(IxEventDataContainer container)
        {
            if (container != null)
            {
                // The processor turns the raw container into one IPsrData per entry.
                List<IPsrData> newPsrDatas = m_GeoItemPsrEventProcessor.ProcessEvents(container);

                // An unchanged list leaves the map untouched, so repeated identical events cause
                // no delete or redraw.
                if (ComparePsrDataList(newPsrDatas, m_LastPsrDatas) == false)
                {
                    m_LastPsrDatas = newPsrDatas;
                    foreach (IxGeoObjectCommands item in m_Psrs.Values)
                    {
                        lock (m_LastDeletedPsrs)
                        {
                            // Deleted items are recorded by Name before cmd_Delete runs, so
                            // DeletedSubItems lists them after the map is cleared.
                            m_LastDeletedPsrs.Add(((IxGeoItem)item).Properties.Name, item);
                        }
                        item.cmd_Delete();
                        // A consistency check is requested once per deleted polygon.
                        m_GeoConfig.DemandCheckConsistency();
                    }
                    m_Psrs.Clear();
                    foreach (IPsrData pd in newPsrDatas)
                    {
                        // Entries with either of these two quality values are skipped, so they
                        // produce no polygon.
                        if (pd.Quality != ePsrQuality.NSS_QUAL_ANALYSIS_IN_PROCESS && pd.Quality != ePsrQuality.NSS_QUAL_PENDING)
                        {
                            // All coordinates of all matched substations go into one list.
                            // CreateSwingPair draws shapes only when that list has exactly one or
                            // two points.
                            IEnumerable<IxGeoItem> substations = m_GeoConfig.GetSubstationsFromMeasurements(pd.Measurements);
                            List<GPSData> gpsArray = new List<GPSData>();
                            foreach (IxGeoItem gItem in substations)
                            {
                                gpsArray.AddRange(gItem.Coordinates);
                            }

                            // The quality's integer value is passed as the style, which selects
                            // the fill colour.
                            IxGeoItemEdit[] circles = CreateSwingPair(pd, gpsArray, (int)pd.Quality);
                            foreach (IxGeoItemEdit circ in circles)
                            {
                                // Shapes with fewer than three points are dropped, since a polygon
                                // needs at least three vertices.
                                if (circ.Coordinates.Count() > 2)
                                {
                                    m_Psrs.Add(circ.Properties.Id, circ);
                                }
                            }
                        }
                    }
                    // Starts the update path, which rebuilds the folder from the refilled map.
                    cmd_Update();
                }
            }
        }

        /// <summary>
        /// The value is truncated to an int. Cases 1 to 4 each set a different colour; any other
        /// value leaves the color element empty.
        /// </summary>
        private IxGeoItemStyle CreatePolyStyle(double styleColour)
        {
            XmlDocument xDoc = new XmlDocument();
            XmlElement styleNode = xDoc.CreateElement("Style");
            XmlElement polyStyleNode = xDoc.CreateElement("PolyStyle");
            XmlElement colorNode = xDoc.CreateElement("color");
            switch ((int)styleColour)
            {              
                case 1: 
                    colorNode.InnerText = "7F55FFFF";
                    break;
                case 2:
                    colorNode.InnerText = "7F40CFFF";
                    break;
                case 3:
                    colorNode.InnerText = "7F0080FF";
                    break;
                case 4:
                    colorNode.InnerText = "7F0000D5";
                    break;
            }
            XmlElement fillNode = xDoc.CreateElement("fill");
            fillNode.InnerText = "1";
            XmlElement outlineNode = xDoc.CreateElement("outline");
            outlineNode.InnerText = "0";

            styleNode.AppendChild(polyStyleNode);
            polyStyleNode.AppendChild(colorNode);
            polyStyleNode.AppendChild(fillNode);
            polyStyleNode.AppendChild(outlineNode);

            // Every style made here carries the same id, "PsrZone1", whatever colour it holds.
            IxGeoItemStyle style = new GeoItemStyle("PsrZone1", "PsrZone", styleNode);

            return style;
        }

        /// <summary>
        /// Returns one polygon for one point, three polygons for two points, and an empty array for
        /// any other count.
        /// </summary>
        private IxGeoItemEdit[] CreateSwingPair(IPsrData zonedata, List<GPSData> inputGpsData, double style)
        {
            GeoItemTypeProperties gitemtypeProperties = new GeoItemTypeProperties("PsrZone", "PsrZone", "Polygon");
            // A new type with a colour style is built only when no "PowerSwing1" type is
            // registered; otherwise the registered type's styles are used.
            IxGeoItemType geoItemType = m_GeoConfig.FindGeoItemType(@"PowerSwing1");
            if (geoItemType == null)
            {
                List<IxGeoItemStyle> listOfStyles = new List<IxGeoItemStyle>();
                listOfStyles.Add(CreatePolyStyle(style));
                geoItemType = new GeoItemType(gitemtypeProperties, listOfStyles);
            }
            
            IxGeoItemProperties iGeoPropIn = new GeoItemProperties();
            iGeoPropIn.Name = "PsrZone";
            iGeoPropIn.DisplayedName = "PsrZone";
            iGeoPropIn.IsDecoration = true;
            iGeoPropIn.IsHiddenOnStart = false;
            iGeoPropIn.MaxCoordinates = 50000;
            iGeoPropIn.TypeId = "PsrZone";
            iGeoPropIn.TypeName = "PsrZone";
            // AutoCompleteItemProperties supplies the Id, which is then used to make the name
            // unique. For example, Id "17" gives Name and DisplayedName "PsrZone17".
            iGeoPropIn = m_GeoConfig.AutoCompleteItemProperties(iGeoPropIn);
            iGeoPropIn.Name = "PsrZone" + iGeoPropIn.Id;
            iGeoPropIn.DisplayedName = "PsrZone" + iGeoPropIn.Id;

            List<IxGeoItemEdit> circleList = new List<IxGeoItemEdit>();
            // bus fault, circle around bus
            if (inputGpsData.Count == 1)
            {
                IList<GPSData> circle = GeoVectorFactory.DrawCircle(inputGpsData[0], m_AppConfig.PsrCircleRadiusInMeter, 0.1);
                iGeoPropIn.SetCoordinates(GPSData.convertToInterface(circle));
                GeoItem_Polygon circleSwing = new GeoItem_Polygon(iGeoPropIn, geoItemType);
                circleSwing.SetStyleState(style);
                circleList.Add(circleSwing);

            }
            // line fault, circles around both ends and a band along the line
            else if (inputGpsData.Count == 2)
            {
                // The second and third polygons are clones with the suffixes B and C. With Id
                // "17", they become "PsrZone17B" and "PsrZone17C", so their map keys do not
                // collide.
                IxGeoItemProperties igeop2 = (IxGeoItemProperties)iGeoPropIn.Clone();
                igeop2.Id = igeop2.Id + "B";
                igeop2.Name = "PsrZone" + igeop2.Id;
                igeop2.DisplayedName = "PsrZone" + igeop2.Id;
                IxGeoItemProperties igeop3 = (IxGeoItemProperties)iGeoPropIn.Clone();
                igeop3.Id = igeop3.Id + "C";
                igeop3.Name = "PsrZone" + igeop3.Id;
                igeop3.DisplayedName = "PsrZone" + igeop3.Id;

                IList<GPSData> circle = GeoVectorFactory.DrawCircle(inputGpsData[0], m_AppConfig.PsrCircleRadiusInMeter, 0.1);
                IList<GPSData> circle2 = GeoVectorFactory.DrawCircle(inputGpsData[inputGpsData.Count - 1], m_AppConfig.PsrCircleRadiusInMeter, 0.1);
                // A band between the two end points, using the same configured radius as the
                // circles.
                IList<GPSData> swingline = GeoVectorFactory.DrawLine(inputGpsData[0], inputGpsData[inputGpsData.Count - 1], m_AppConfig.PsrCircleRadiusInMeter);

                // Each raw outline is replaced by its convex hull before it becomes polygon
                // coordinates.
                IList<GPSData> swingMiddle = GeoVectorFactory.DrawConvexPolygonHull(circle);
                IList<GPSData> swingSource = GeoVectorFactory.DrawConvexPolygonHull(circle2);
                IList<GPSData> swingLoad = GeoVectorFactory.DrawConvexPolygonHull(swingline);

                iGeoPropIn.SetCoordinates(GPSData.convertToInterface(swingMiddle));
                igeop2.SetCoordinates(GPSData.convertToInterface(swingSource));
                igeop3.SetCoordinates(GPSData.convertToInterface(swingLoad));

                GeoItem_Polygon clSwing1 = new GeoItem_Polygon(iGeoPropIn, geoItemType);
                clSwing1.SetStyleState(style);
                circleList.Add(clSwing1);
                GeoItem_Polygon clSwing2 = new GeoItem_Polygon(igeop2, geoItemType);
                clSwing2.SetStyleState(style);
                circleList.Add(clSwing2);
                GeoItem_Polygon clSwing3 = new GeoItem_Polygon(igeop3, geoItemType);
                clSwing3.SetStyleState(style);
                circleList.Add(clSwing3);
            }
            return circleList.ToArray();
        }

        /// <summary>
        /// Returns true only when both lists have the same length and each pair matches on quality
        /// and on every measurement, in order. Two empty lists compare equal.
        /// </summary>
        private bool ComparePsrDataList(List<IPsrData> dataListA, List<IPsrData> dataListB)
        {
            bool result = false;
            if (dataListA.Count == dataListB.Count)
            {
                result = true;
                for (int i = 0; i < dataListA.Count; i++)
                {
                    if (dataListA[i].Quality == dataListB[i].Quality &&
                        dataListA[i].Measurements.Count() == dataListB[i].Measurements.Count())
                    {
                        for (int j = 0; j < dataListA[i].Measurements.Count(); j++)
                        {
                            // One differing measurement sets the result to false. The break leaves
                            // only the inner loop, but the result stays false.
                            if (dataListA[i].Measurements.ElementAt(j) != dataListB[i].Measurements.ElementAt(j))
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }

        #endregion

        #region IGeoApplication Members

        /// <summary>
        /// Returns the live map itself, so callers see each clear and refill done by
        /// OnReceiveEvent.
        /// </summary>
        public Dictionary<string, IxGeoItemEdit> SubItems
        {
            get { return m_Psrs; }
        }
        /// <summary>
        /// This live map is never cleared here, so it grows with every deletion.
        /// </summary>
        public Dictionary<string, IxGeoObjectCommands> DeletedSubItems
        {
            get { return m_LastDeletedPsrs; }
        }

        #endregion
    }
}
