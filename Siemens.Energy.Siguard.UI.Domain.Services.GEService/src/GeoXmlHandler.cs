/*
 * Reads geo configuration XML into style objects. xExtractGeoStyles walks the direct children of a
 * StyleSets element and turns each Style element into a GeoItemStyle. It turns each StateStyle
 * element into a GeoItemStyle_State through xExtractStateStyle, which builds one
 * GeoItemStyle_StateElement per State element through xExtractStateStyleElement. Measurement
 * elements become GeoStyleReference objects that pair a channel id with a style id, and a geometry
 * element is flattened into a key/value table. Numbers are parsed with the invariant culture held
 * in m_Ci, and no other field is written, so the methods can be called in any order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using Siemens.Energy.Siguard.UI.Common.Library;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using System.Diagnostics;
using Siemens.Energy.Siguard.UI.Common.Library.ConfigurationDataSet;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class GeoXmlHandler
    {
        /// <summary>
        /// Culture info for Parsing of Decimals/Doubles
        /// G 2.8.01 allows for selection of Decimal Dot/Coma
        /// It is for all other values - UI, System, etc. - independent
        /// </summary>
        private CultureInfo m_Ci = CultureInfo.InvariantCulture;

        public XmlDocument CreateGeoFile(List<IxGeoViewProperties> GeoViews, List<IxGeoItemProperties> GeoItems, List<IxGeoItemType> GeoItemTypes, Dictionary<string,bool> GoogleLayers, GeoWebServerData WebServerData)
        {
            XmlDocument doc = new XmlDocument();

            return doc;
        }

        private XmlElement createDocument(XmlDocument xmlDoc)
        {
            XmlElement geo = xmlDoc.CreateElement("");

            return geo;
        }

        private XmlElement createWebserverData(XmlDocument xmlDoc, GeoWebServerData data)
        {
            XmlElement element = xmlDoc.CreateElement("");

            return element;
        }

        private XmlElement createGoogleLayer(XmlDocument xmlDoc, Dictionary<string, bool> GoogleLayer)
        {
            XmlElement element = xmlDoc.CreateElement("");

            return element;
        }

        private XmlElement createGeoItemTypes(XmlDocument xmlDoc, Dictionary<string, IxGeoItemType> GeoItemTypes)
        {
            XmlElement element = xmlDoc.CreateElement("");

            return element;
        }

        private XmlElement createGeoItems(XmlDocument xmlDoc, Dictionary<string, IxGeoItem> GeoItems)
        {
            XmlElement element = xmlDoc.CreateElement("");

            return element;
        }

        private XmlElement createGeoViews(XmlDocument xmlDoc, Dictionary<string, IxGeoView> GeoViews)
        {
            XmlElement element = xmlDoc.CreateElement("");

            return element;
        }

        public void LoadGeoFile(XmlDocument xmlDoc, 
            List<IxGeoItemProperties> GeoItems, 
            List<IxGeoViewProperties> GeoViews, 
            List<IxGeoItemTypeProperties> GeoItemTypes,
            Dictionary<string,bool> GoogleLayers, 
            GeoWebServerData WebServerData)
        {
        }


        private List<IxGeoItemProperties> extractGeoItems(XmlDocument xmlDoc)
        {
            List<IxGeoItemProperties> items = new List<IxGeoItemProperties>();

            return items;
        }

        private List<IxGeoItemTypeProperties> extractGeoItemTypes(XmlDocument xmlDoc)
        {
            List<IxGeoItemTypeProperties> types = new List<IxGeoItemTypeProperties>();

            return types;
        }

        /// <summary>
        ///  Extracts the measurement references
        /// </summary>
        private IEnumerable<GeoStyleReference> xExtractMeasuremenMatching(XmlElement MeasuremntReferences)
        {
            // The caller must pass a non-null element, because ChildNodes is read without a check.
            // Only direct children are scanned, so Measurement elements nested deeper are not
            // found.
            List<GeoStyleReference> list = new List<GeoStyleReference>();

            foreach (XmlNode measurement in MeasuremntReferences.ChildNodes)
            {
                // Text, comment and whitespace nodes are skipped here, along with elements of any
                // other name. Each Measurement element that remains yields exactly one reference,
                // even when it has none of the known attributes.
                if (measurement.NodeType != XmlNodeType.Element) continue;
                if (measurement.Name != "Measurement") continue;

                GeoStyleReference reference = new GeoStyleReference();

                // Attribute names are matched exactly and case-sensitively, and unknown attributes
                // are ignored. If the same name could appear twice, the last value read would win.
                for (int i = 0; i < measurement.Attributes.Count; i++)
                {
                    // ChannelId is converted with Convert.ToInt64 and en-US number formatting, so
                    // "4711" becomes 4711. Text that is not a number throws FormatException, and a
                    // value outside the Int64 range throws OverflowException. Neither is caught in
                    // this method, so one bad channel id aborts the whole list.
                    if (measurement.Attributes[i].Name == "GeoStyleId")
                        reference.StyleId = measurement.Attributes[i].Value;
                    else if (measurement.Attributes[i].Name == "ChannelDataType")
                        reference.ValueType = reference.ConvertToValueType(measurement.Attributes[i].Value);
                    else if (measurement.Attributes[i].Name == "ChannelId")
                        reference.MeasurementId = Convert.ToInt64(measurement.Attributes[i].Value, CultureInfo.GetCultureInfo("en-US").NumberFormat);
                }
                list.Add(reference);
            }
            return list;
        }

        /// <summary>
        ///  Extract Styles
        /// </summary>
        private IEnumerable<IxGeoItemStyle> xExtractGeoStyles(XmlElement StyleSets)
        {
            List<IxGeoItemStyle> list = new List<IxGeoItemStyle>();

            try
            {
                // A null argument, or an element with any other name, yields an empty list rather
                // than an exception.
                if (StyleSets == null || StyleSets.Name != "StyleSets")
                {
                    return list;
                }

                // Only direct children are examined. The order of the result follows document
                // order, with skipped nodes leaving no gap.
                foreach (XmlNode stylenode in StyleSets.ChildNodes)
                {
                    if (stylenode == null)
                    {
                        continue;
                    }
                    if (stylenode.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }
                    switch (stylenode.Name)
                    {
                        // A missing id or name stays as the empty string. The whole Style element
                        // is handed to GeoItemStyle, so that class reads the style details itself.
                        case "Style":       // Not for New Geo
                            {
                                string id = "";
                                string name = "";

                                for (int i = 0; i < stylenode.Attributes.Count; i++)
                                {
                                    if (stylenode.Attributes[i].Name == "id") id = stylenode.Attributes[i].Value;
                                    else if (stylenode.Attributes[i].Name == "name") name = stylenode.Attributes[i].Value;
                                }
                                GeoItemStyle newgeostyle = new GeoItemStyle(id, name, (XmlElement)stylenode);
                                list.Add(newgeostyle);
                            }
                            break;
                        case "StateStyle":  // Base for New Geo
                            // xExtractStateStyle always builds an object, so each StateStyle child
                            // adds one entry.
                            GeoItemStyle_State newstylestate = xExtractStateStyle((XmlElement)stylenode);
                            if (newstylestate != null)
                            {
                                list.Add(newstylestate);
                            }
                            break;
                        // Since New Geo
                        case "DynamicColor":
                        case "DynamicSize":
                        case "DynamicTransparency":
                        case "DynamicHeight":
                        case "DynamicHeading":
                        case "DynamicPosition":
                        case "DynamicGeometry":
                        {
                            break;
                        }

                        // Element names not listed above add nothing to the result.
                        default:
                            break;
                    }
                }
            }
            catch (XmlException ex)
            {
                string msg = ex.Message;
            }

            // Only XmlException is caught. When one occurs, the styles gathered before it are
            // still returned, so the list can be partial. Other exceptions, such as a
            // FormatException from the measurement parser, are not caught by this try.
            return list;
        }

        /// <summary>
        ///  Available both in Old and New Geo.
        /// </summary>
        private GeoItemStyle_State xExtractStateStyle(XmlElement StateStyle)
        {
            List<GeoItemStyle_StateElement> list = new List<GeoItemStyle_StateElement>();
            // Without a DefaultState attribute, both id and defaultState stay as the empty string.
            string id = "";
            string defaultState = "";
            for (int i = 0; i < StateStyle.Attributes.Count; i++)
            {
                if (StateStyle.Attributes[i].Name == "id") id = StateStyle.Attributes[i].Value;
                else if (StateStyle.Attributes[i].Name == "name") { string name = StateStyle.Attributes[i].Value; } // Not in G
                else if (StateStyle.Attributes[i].Name == "MeasurementType") 
                    { string val = StateStyle.Attributes[i].Value; }                                         // Not in G
                else if (StateStyle.Attributes[i].Name == "DefaultState") defaultState = StateStyle.Attributes[i].Value;
            }

            // GetElementsByTagName searches all descendants, not only direct children. A State
            // element nested at any depth inside the StateStyle is therefore included, in document
            // order.
            XmlNodeList xnl = StateStyle.GetElementsByTagName("State");

            foreach (XmlNode stateNode in xnl)
            {
                if (stateNode.NodeType != XmlNodeType.Element) continue;
                if (stateNode.Name != "State") continue;

                GeoItemStyle_StateElement st = xExtractStateStyleElement((XmlElement)stateNode);
                if (st != null)
                {
                    list.Add(st);
                }
            }

            // A StateStyle with no State elements still yields a GeoItemStyle_State, with an empty
            // list.
            GeoItemStyle_State geo_state = new GeoItemStyle_State(id, list, defaultState);

            return geo_state;
        }

        /// <summary>
        /// Available in Old and New Geo
        /// </summary>
        private GeoItemStyle_StateElement xExtractStateStyleElement(XmlElement StateStyle)
        {
            string id = "";
            // Defaults: a missing MinValue or MaxValue leaves the bound at 0, and a missing
            // interval flag leaves that bound inclusive. So <State id="a"/> becomes the closed
            // range [0, 0].
            double min = 0;
            double max = 0;
            bool b_min_inclusive = true;
            bool b_max_inclusive = true;

            for (int i = 0; i < StateStyle.Attributes.Count; i++)
            {
                // This is a separate if rather than part of the else-if chain below, but the names
                // are distinct, so each attribute still matches at most one branch.
                if (StateStyle.Attributes[i].Name == "id") 
                    id = StateStyle.Attributes[i].Value;

                if (StateStyle.Attributes[i].Name == "MaxValue")
                {
                    string str_max = StateStyle.Attributes[i].Value; // Format correct for G 2.8.01
                    // A leading sign and surrounding whitespace are permitted, but no exponent or
                    // group separators, so "1,000" fails. On failure TryParse sets max to 0, so the bound silently
                    // becomes 0 and only a warning is logged.
                    if (!double.TryParse(str_max, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, m_Ci, out max))
                        ErrorInfoLog.LogMessage("TryParse of str_max in xExtractStateStyleElement failed.", TraceEventType.Warning);
                }
                else if (StateStyle.Attributes[i].Name == "MinValue")
                {
                    string str_min = StateStyle.Attributes[i].Value; // Format correct for G 2.8.01
                    // Same rule as MaxValue: optional sign and a dot as separator. A failed parse leaves
                    // min at 0.
                    if (!double.TryParse(str_min, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, m_Ci, out min))
                        ErrorInfoLog.LogMessage("TryParse of str_min in xExtractStateStyleElement failed.", TraceEventType.Warning);
                }
                else if (StateStyle.Attributes[i].Name == "MinInIntervall")
                {
                    string str_mi = StateStyle.Attributes[i].Value; // Format correct for G 2.8.01
                    // Only the text "false", in any letter case, makes the lower bound exclusive.
                    // "False" counts, but "0", "no" or an empty value all leave it inclusive.
                    if (str_mi.ToLower(m_Ci) == "false")
                    {
                        b_min_inclusive = false;
                    }
                    else
                        b_min_inclusive = true;
                }
                else if (StateStyle.Attributes[i].Name == "MaxInIntervall")
                {
                    string str_mi = StateStyle.Attributes[i].Value; // Format correct for G 2.8.01
                    // The rule is the same as for the lower bound: only a case-insensitive "false"
                    // excludes MaxValue from the interval.
                    if (str_mi.ToLower(m_Ci) == "false")
                    {
                        b_max_inclusive = false;
                    }
                    else
                        b_max_inclusive = true;
                }
            }

            // Min and max are passed on as parsed, without checking that min is not greater than
            // max. The source element is also handed over, so the state element can read further
            // details from it.
            GeoItemStyle_StateElement geo_state = new GeoItemStyle_StateElement(id, max, b_max_inclusive, min, b_min_inclusive, StateStyle);

            return geo_state;
        }

        /// <summary>
        /// Returns single GeoItem properties, which is not 100% neccasaary due to vagueness of defintion. 
        /// </summary>
        private Hashtable xExtractGeometryProperties(XmlElement Geometry)
        {
            // For example, <Geometry><Point lat="1.5" lon="2"/></Geometry> gives the entries
            // Geometry = "Point", lat = "1.5" and lon = "2", with all values kept as strings.
            Hashtable h = new Hashtable();

            foreach (XmlNode node in Geometry.ChildNodes)
            {
                if (node == null)
                {
                    continue;
                }
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                // Hashtable.Add throws ArgumentException on a duplicate key. A second element
                // child therefore fails here, because "Geometry" is already present. The input is
                // expected to hold exactly one element child.
                h.Add("Geometry", node.Name);

                for (int u = 0; u < node.Attributes.Count; u++)
                {
                    // An attribute named Geometry, or a name that repeats the key of an earlier
                    // child, would also raise ArgumentException. Attribute names must be unique
                    // across the table.
                    h.Add(node.Attributes[u].Name, node.Attributes[u].Value);
                }
            }
            return h;
        }
    }
}
