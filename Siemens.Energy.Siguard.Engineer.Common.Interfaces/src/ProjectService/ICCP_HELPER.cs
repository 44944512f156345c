/*
 * Edits the ICCP server section of a configuration held in IConfigData: whole servers, their data
 * objects (ICCPServerObjects) and their event objects (ICCPServerEventObjects, each holding a
 * SIGUARDEvent array). The first-page methods work per measurement ID, turning flag sets into data
 * objects and single-event objects. The second-page methods build multi-event objects from dragged
 * event-tree paths and then edit them by 1-based position. Static maps filled by the config-data
 * constructor turn incidence texts into keys and element types for path parsing, and
 * ID2NAME4Events caches type-plus-ID to name so names can be mapped back to IDs. Arrays grow and
 * shrink through HCloner.ResizeMe, and removals shift later items down one slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.IO;
using PDP_CONFIG;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using static Siemens.Energy.Siguard.Engineer.Common.Interfaces.Events;

namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
    /// <summary>
    /// All static members are shared by every instance, so the maps built for one config data
    /// object also serve helpers created later for another.
    /// </summary>
    public sealed class ICCP_HELPER : XSD_HELPER, IICCPServersHelper
    {
        /// <summary>
        /// Tag that Create2Tables registers in tag_table for this type, alongside
        /// PDP_CONFIGICCPServers in type_table.
        /// </summary>
        static public string keTag = @"ICCPServers";

        /// <summary>
        /// Invariant culture used by most ID formatting and parsing here, so ID texts in keys and
        /// in comparisons with string parameters do not depend on the user's locale.
        /// </summary>
        static CultureInfo m_Ci = CultureInfo.InvariantCulture;

        /// <summary>
        /// Text to Incidence and Element Type Translation Dictionary
        /// </summary>
        static public Dictionary<string, tElementType> etype4text;
        /// <summary>
        /// Both maps are keyed by the same incidence Text, so one tree-node text can yield an
        /// incidence key and an element type. They stay null until the config-data constructor
        /// runs, and the path parsers then resolve only incidence keys written as member names.
        /// </summary>
        static public Dictionary<string, tIncidenceKey> incidencekey4text;
        /// <summary>
        /// Key (Incidence + ElementType + ID) to element Name Translation Dictionary
        /// for Events !!!
        /// </summary>
        static public Dictionary<string, string> ID2NAME4Events;
        /// <summary>
        /// called directly after Load from XML toget all types of the Enumerations for the XML Files
        /// </summary>
        protected override void Create2Tables()
        {
            // Base tables first; this override then adds only its own entries.
            base.Create2Tables();

            // Keys are the runtime type's full name. The ContainsKey guards make a second call add
            // nothing instead of adding the same key again.
            if (!type_table.ContainsKey(this.GetType().ToString()))
            {
                type_table.Add(this.GetType().ToString(), typeof(PDP_CONFIG.PDP_CONFIGICCPServers));        // the keys a fully Qualified Names including the namespace
            }

            if (!tag_table.ContainsKey(this.GetType().ToString()))
            {
                tag_table.Add(this.GetType().ToString(), ICCP_HELPER.keTag);
            }
        }

        /// <summary>
        /// Leaves the static maps as they are; only the constructor taking config data builds them.
        /// </summary>
        public ICCP_HELPER()
        {
        }

        /// <summary>
        /// Convert a given Name a valid ICCP Name
        /// </summary>
        /// <param name="name"></param>
        /// <returns>ICCP Version of name</returns>
        public string Convert2ValidICCPName(string name)
        {
            // Null and empty names are returned unchanged.
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            // Cut to 32 characters before replacing; each replacement swaps one character for one,
            // so the result never exceeds 32.
            if (name.Length > 32)
            {
                name = name.Substring(0, 32);
            }
            // One character outside letters, digits, '_' and '$'; the class already covers both
            // cases, so IgnoreCase changes nothing.
            string regex = @"([^a-zA-Z0-9_$]{1,1})";
            System.Text.RegularExpressions.RegexOptions options = System.Text.RegularExpressions.RegexOptions.IgnoreCase;
            System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(name, regex, options);
            if (matches.Count < 1)
            {
                return name;
            }

            // Each match replaces every occurrence of its character, so later matches of the same
            // character find nothing left. Example: "Bus 1.Volt-A" becomes "Bus_1_Volt_A".
            foreach(System.Text.RegularExpressions.Match m in matches)
            {
                name = name.Replace(m.Value.ToString(ICCP_HELPER.m_Ci), @"_");
            }
            return name;
        }

        //=========================================================================
        //		public ICCP_HELPER( IConfigData iconfigdata, string XmlConfig )
        //=========================================================================
        /// <summary>
        /// call this constructor class, in order to get read only access to ICCP_HELPER object
        /// 11nov2008: change to IConfigData, because of Load() method of ConfigData
        /// </summary>
        /// <param name="iconfigdata"></param>
        /// <param name="XmlConfig">ConfigData XML</param>
        //=========================================================================
        public ICCP_HELPER(IConfigData iconfigdata, string XmlConfig)
            : base(iconfigdata, XmlConfig)
        {
            // Only the first instance built with config data fills the static maps; later
            // instances keep them, even for other config data.
            if (etype4text != null)
            {
                return;
            }

            // Both maps are created together, so the null test above covers both.
            etype4text = new Dictionary<string, tElementType>();
            incidencekey4text = new Dictionary<string, tIncidenceKey>();

            int i = -1;
            foreach (Siemens.Energy.Siguard.Engineer.Common.Interfaces.Events.SIncidence obj in iconfigdata.Evnts.Incidence)
            {
                ++i;
                // Entries at positions 0 through NoIncidenceKeys are read, that is NoIncidenceKeys
                // + 1 of them; any further entries are ignored.
                if (i > iconfigdata.Evnts.NoIncidenceKeys)
                {
                    break;
                }

                //-- Element type
                if (Enum.IsDefined(typeof(tElementType), obj.ElementType))
                {
                    // Enum.IsDefined compares member names case-sensitively. Assigning through the
                    // indexer lets a later entry with the same Text overwrite an earlier mapping
                    // instead of throwing.
                    etype4text[obj.Text] = (tElementType)
                        Enum.Parse(typeof(tElementType), obj.ElementType);
                }
              
                //-- incidence
                if (Enum.IsDefined(typeof(tIncidenceKey), obj.Key))
                {
                    incidencekey4text[obj.Text] = (tIncidenceKey)
                        Enum.Parse(typeof(tIncidenceKey), obj.Key);

                    // A recognised Key ends the entry, so the stripped-element-type fallback below
                    // applies only to entries whose Key is no member name.
                    continue;
                }

                // An element type of one character or none has nothing left after stripping.
                if (obj.ElementType.Length <= 1)
                {
                    continue;
                }

                //=> remove the leading '#'
                string s = obj.ElementType.Substring(1);
             
                // The stripped text is mapped only if it is a member name; otherwise the entry
                // adds no element type.
                if (Enum.IsDefined(typeof(tElementType), s))
                {
                    etype4text[obj.Text] = (tElementType)
                        Enum.Parse(typeof(tElementType), s);
                }     
            }
        }



        ///<summary>
        /// Makes the name of an ICCP event object unique by appending '*' characters
        ///</summary>
        public static string MakeEventUnique(PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject[] ICCPServerEventObjects, string new_name, int index)
        {
            // cntr counts the other entries whose name, with '*' trimmed from both ends, equals
            // new_name. cntr_out counts the other entries sharing the trimmed name of the entry at
            // index.
            int cntr = 0;
            int cntr_out = 0;
           
            int i = -1;

            foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject obj in ICCPServerEventObjects)
            {
                ++i;
                // The entry at index is never compared with itself; an index past the end, as for
                // an entry not yet inserted, skips nothing.
                if (i == index)
                {
                    continue;
                }

                if (obj.objectName ==  null)
                {
                    continue; // this can happen during drag and drobp -> update must perform the correct name
                }

                // Trim('*') removes stars at both ends, so "A*", "*A" and "A" all count as the
                // base name "A".
                if (obj.objectName.Trim('*') == new_name)
                {
                    ++cntr;
                }

                //-- check if something must be renamed
                if (index >= ICCPServerEventObjects.Count())
                {
                    // With an index past the end only cntr is gathered, and the star-removal
                    // branch below cannot run.
                    continue;
                }

                if (ICCPServerEventObjects[index] == null)
                {
                    continue;
                }

                if (ICCPServerEventObjects[index].objectName == null)
                {
                    continue;
                }

                // Compared on trimmed names, so stars on either side do not hide a shared base
                // name.
                if (obj.objectName.Trim('*') == ICCPServerEventObjects[index].objectName.Trim('*'))
                {
                    ++cntr_out;
                }
            }

            // No other entry uses new_name, and the old base name was shared with at most one
            // other entry. That remaining entry then has no duplicate, so its stars are trimmed
            // and new_name needs none.
            if (index < ICCPServerEventObjects.Count() && cntr == 0 && cntr_out < 2)
            {
                //-- rename all ICCP Objects
                foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject obj in ICCPServerEventObjects)
                {
                    if (obj.objectName == null)
                    {
                        continue;       // can happen during drag and drop -> new object not yet be inserted
                    }

                    if (ICCPServerEventObjects[index].objectName == null)
                    {
                        continue;
                    }

                    if (obj.objectName.Trim('*') == ICCPServerEventObjects[index].objectName.Trim('*'))
                    {
                        // Trims every entry with the old base name, the one at index included.
                        obj.objectName = obj.objectName.Trim('*');
                    }
                }

                return new_name;
            }

            // Otherwise one '*' per other entry already using new_name. Example: others "Bus" and
            // "Bus*" with new_name "Bus" give cntr 2 and the result "Bus**".
            for (i = 0; i < cntr; ++i)
            {
                new_name = new_name + @"*";
            }

            return new_name;
        }

        /// <summary>
        /// e.g. from D:\Siemens\SIGUARD_Engineer_20080701_1000\Center\PDP\PDP \center_002 \OPC\OPC\ErrorReg
        /// to PDP::OPC
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        static private string ExtractIncidenceKeyFromFullPath(string s)
        {
            //-- remove root part (the event tree root)
            if (s.IndexOf(Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes.tree4_2nd_page_EventObjects.ToString()) < 0)
            {
                // Paths without the event tree root give null, which callers treat as "no incidence
                // key".
                return null;
            }           
            // Removes only the root prefix form. A bare root at the end of the path
            // stays.
            s = s.Replace (Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes.tree4_2nd_page_EventObjects.ToString()+@"\", @"");

            //-- first check for String Incidence Names 
            foreach(tIncidenceKey ienum in Enum.GetValues(typeof(tIncidenceKey)))
            {
                // A prefix test: the first member in Enum.GetValues order whose name begins the
                // remaining path wins, whatever follows it.
                if (0 != s.IndexOf(ienum.ToString()))
                {
                    continue;
                }

                return ienum.ToString();
            }

            //-- otherwise may be an ID was used as root
            if (incidencekey4text == null)
            {
                // Without the text map, a path that starts with an incidence Text rather than a
                // key name cannot be resolved.
                return null;
            }

            foreach( tIncidenceKey ienum in Enum.GetValues(typeof(tIncidenceKey)))
            {
                foreach(KeyValuePair<string, tIncidenceKey> kv in incidencekey4text)
                {
                    // Second form: the path starts with an incidence Text as one whole segment,
                    // followed by '\' or making up the whole rest. Both branches return a member
                    // name, which callers pass to Enum.Parse.
                    if (s.IndexOf(kv.Key + @"\") == 0)
                    {
                        return kv.Value.ToString();
                    }
                    if (s == kv.Key)
                    {
                        return kv.Value.ToString();
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Gives the element type's member name for an event-tree path, taken from the incidence
        /// Text segment that follows the key. Null when no incidence key is found or no Text
        /// matches.
        /// </summary>
        static private string ExtractElementTypeFromFullPath(string s)
        {
            // Incidence key first, so its segment can be removed before the Text lookup.
            string inc_key = ExtractIncidenceKeyFromFullPath(s);

            if (inc_key == null)
            {
                return null;
            }

            //-- remove root part (the event tree root)
            if (s.IndexOf(Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes.tree4_2nd_page_EventObjects.ToString()) < 0)
            {
                return null;
            }  
            // Replace removes every occurrence of "root\" and, below, of "key\", not only the
            // leading one.
            s = s.Replace(Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes.tree4_2nd_page_EventObjects.ToString() + @"\", @"");

            //-- remove Incidence 
            s = s.Replace(inc_key.ToString()+@"\", @"");


            // With the key segment gone, the path starts with the incidence Text; a path written
            // with the Text directly is left unchanged by the key replace. Example:
            // tree4_2nd_page_EventObjects\PDPOutOfService\SomeText\Name reduces to SomeText\Name,
            // and the type mapped for SomeText is returned.
            foreach (tElementType ienum in Enum.GetValues(typeof(tElementType)))
            {
                if (etype4text == null)
                {
                    // With no text map built, any path with a known key reports NoElem rather than
                    // null.
                    return tElementType.NoElem.ToString();
                }

                foreach (KeyValuePair<string, tElementType> kv in etype4text)
                {
                    // Same whole-segment test as for incidence texts: the Text is followed by '\'
                    // or is the entire rest.
                    if (s.IndexOf(kv.Key + @"\") == 0)
                    {
                        return kv.Value.ToString();
                    }
                    if (s == kv.Key)
                    {
                        return kv.Value.ToString();
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Same reduction as ExtractElementTypeFromFullPath, but returns the matched incidence Text
        /// itself, which ExtractNameFromFullPath then removes. Null when the text map is not built.
        /// </summary>
        static private string ExtractTextFromFullPath(string s)
        {
            string inc_key = ExtractIncidenceKeyFromFullPath(s);

            if (inc_key == null)
            {
                return null;
            }

            //-- remove root part (the event tree root)
            if (s.IndexOf(Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes.tree4_2nd_page_EventObjects.ToString()) < 0)
            {
                return null;
            }
            s = s.Replace(Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes.tree4_2nd_page_EventObjects.ToString() + @"\", @"");

            //-- remove Incidence 
            s = s.Replace(inc_key.ToString() + @"\", @"");

            foreach (tElementType ienum in Enum.GetValues(typeof(tElementType)))
            {
                if (etype4text == null)
                {
                    return null;
                }

                foreach (KeyValuePair<string, tElementType> kv in etype4text)
                {
                    if (s.IndexOf(kv.Key + @"\") == 0)
                    {
                        return kv.Key;
                    }
                    if (s == kv.Key)
                    {
                        return kv.Key;
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Returns the element name below the incidence and text segments, or null when the path
        /// stops at a key or text node.
        /// </summary>
        static private string ExtractNameFromFullPath(string s)
        {
            string inc_key      = ExtractIncidenceKeyFromFullPath(s);
            string elem_type    = ExtractElementTypeFromFullPath(s);
            // All three parsers get the original path, and each repeats the root and key stripping
            // itself.
            string txt          = ExtractTextFromFullPath(s);

            if (inc_key == null)
            {
                return null;
            }
            if (elem_type == null)
            {
                return null;
            }

            // Removes the incidence and text segments, then every '\'. Any deeper segments are
            // joined into one name. Example: "tree4_2nd_page_EventObjects\PDP_KEY\Text\Feeder1" becomes "Feeder1".
            s = s.Replace(@"\" + inc_key, @"");
            // When txt is null this removes every '\', which the next step does anyway.
            s = s.Replace(@"\" + txt, @"");
            s = s.Replace(@"\", @"");

            // Removes the root name with its separator gone.
            s = s.Replace(Siemens.Energy.Siguard.Engineer.Common.Library.TreeTypes.tree4_2nd_page_EventObjects.ToString(), @"");

            // An empty rest means the path named only a group node; the drop handler then takes
            // every element of the type, as a null name tells it to.
            if (s.Length <= 0)
            {
                return null;
            }

            return s;
        }

        /// <summary>
        /// Adds one server taken from the built-in template; returns true on both branches.
        /// </summary>
        public bool NewICCP(IConfigData iconfigdata)
        {
            // Loads the template only if it is not loaded yet.
            this.InitTemplates4New(iconfigdata,null);

            // An ID is drawn even when the first branch then keeps the template's own IDs.
            uint iccpID = this.ProjectService.GetUniqueId();

            if (iconfigdata.iccp == null)
            {
                // With no ICCP section at all, the template section becomes the section with its
                // own servers, IDs and names; the new ID and name below are not applied.
                iconfigdata.iccp = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy<PDP_CONFIG.PDP_CONFIGICCPServers>(iconfigdata.template_iccp);
                return true;
            }
            
            int cntr = 0;
            if (iconfigdata.iccp.ICCPServer == null)
            {
                // With no server array, cntr stays 0 and the new server goes into a one-slot
                // array.
                iconfigdata.iccp.ICCPServer = new PDP_CONFIGICCPServersICCPServer[1];
            }
            else
            {
                cntr = iconfigdata.iccp.ICCPServer.Count();
                // Grows the server array by one; cntr is the index of the new last slot.
                iconfigdata.iccp.ICCPServer = HCloner.ResizeMe<PDP_CONFIGICCPServersICCPServer>(iconfigdata.iccp.ICCPServer, cntr + 1);
            }
            iconfigdata.iccp.ICCPServer[cntr] = new PDP_CONFIGICCPServersICCPServer();
            // Needs the template to hold at least one server, as its first one is copied.
            iconfigdata.iccp.ICCPServer[cntr] = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy<PDP_CONFIG.PDP_CONFIGICCPServersICCPServer>(iconfigdata.template_iccp.ICCPServer[0]);

            //-- init these fields
            iconfigdata.iccp.ICCPServer[cntr].iccpID    = (int) iccpID;
            // Example: ID 42 gives the name "New ICCP RC 42", formatted with the invariant
            // culture.
            iconfigdata.iccp.ICCPServer[cntr].name      = "New ICCP RC " + iccpID.ToString(ICCP_HELPER.m_Ci);

            return true;
        }
        //=========================================================================
        //		void InitTemplates4New( IConfigData iconfigdata, string fn )
        //=========================================================================
        ///<summary>
        ///loads the built-in ICCP template into the passed ConfigData object
        ///</summary>
        //=========================================================================	
        public void InitTemplates4New(IConfigData iconfigdata, string fn)
        {
            //-- just do this first time
            if (iconfigdata.template_iccp != null && fn == null)
            {
                // Once a template exists, a null fn makes this a no-op; a non-null fn always
                // reloads it and keeps the written XML at that path.
                return;
            }


            // The template is held as Base64 text of UTF-8 XML, decoded below and read as a whole
            // PDP_CONFIG document, of which only ICCPServers is kept.
            StringBuilder sb = new StringBuilder(@"");
            sb.Append(@"PD94bWwgdmVyc2lvbj0iMS4wIiBlbmNvZGluZz0idXRmLTgiIHN0YW5kYWxvbmU9Im5vIj8+DQo8IS0tQ3JlYXRlZCBieSBTSUdVQVJELVBEUCBFbmdpbmVlciBWZXJzaW9uIDIuMC4xLjMwIGF0IDA3LzIzLzIwMTAgMTg6MzI6MDItLT4NCjxQRFBfQ09O");
            sb.Append(@"RklHIHhtbG5zOnhzaT0iaHR0cDovL3d3dy53My5vcmcvMjAwMS9YTUxTY2hlbWEtaW5zdGFuY2UiIHhzaTpub05hbWVzcGFjZVNjaGVtYUxvY2F0aW9uPSJQRFBfQ29uZmlnLnhzZCIgcHJvZHVjdE5hbWU9IlNJR1VBUkQtUERQIiB2ZXJzaW9uPSJWMi4w");
            sb.Append(@"MCI+CQ0KCTxDb21tb24+DQoJCTxVSUFwcGxpY2F0aW9uIGdlQ29uZmlnRmlsZT0iQzpcU2lndWFyZFxUZXN0R2VvQ29uZmlnLWV4dGVuZGVkLnhtbCIvPg0KCQk8UERQIGlwQWRkcmVzcz0iMTI3LjAuMC4xIiBwb3J0PSI1OTE1MiIgcmV0ZW50aW9uUGVy");
            sb.Append(@"aW9kPSI2MCIgcmV0ZW50aW9uUGVyaW9kQXJjaGl2ZU1heD0iMzYwMCIgdGltZW91dD0iNCIgbm9EYXRhQ3ljbGVUaW1lSW5Ncz0iMTAwMCIgcG9ydEFwcGxpY2F0aW9uRGF0YT0iNTkxNTMiIHJldGVudGlvblBlcmlvZEFwcGxpY2F0aW9uRGF0YT0iNzAi");
            sb.Append(@"IHRpbWVvdXRBcHBsaWNhdGlvbkRhdGE9IjQiLz4NCgkJPFByb3RvY29sIG5vT2ZUaHJlYWRzPSIyIiBjaGF0dGVyQmxvY2tpbmdEdXJhdGlvbj0iMiIgcmN2RXJyVG9sZXJhbmNlQ291bnQ9IjMiIHJlY292ZXJ5RGVsYXk9IjUiIHRpbWVTeW5jQWN0aXZl");
            sb.Append(@"PSJ0cnVlIi8+DQoJCTxBcmNoaXZlIGlzQWN0aXZlPSJ0cnVlIiBwYXRoVG9SaW5nQnVmZmVyPSJEOlxTaWVtZW5zIEVuZXJneVxTSUdVQVJELVBEUFxBcmNoaXZlXFJpbmdCdWZmZXIiIHBhdGhUb1Blcm1hbmVudEJ1ZmZlcj0iRDpcU2llbWVucyBFbmVy");
            sb.Append(@"Z3lcU0lHVUFSRC1QRFBcQXJjaGl2ZVxQZXJtYW5lbnRCdWZmZXIiIHBhcnREdXJhdGlvbkluTWluPSIxODAiIHBhcnRzSW5SaW5nQnVmZmVyPSI1NiIgYnVmZmVyRXh0ZW50c1BlclBhcnQ9IjMiIHBhdGhUb0NTVj0iRDpcU2llbWVucyBFbmVyZ3lcU0lH");
            sb.Append(@"VUFSRC1QRFBcQ1NWLUV4cG9ydCIgYnVmZmVyRXh0ZW5kc0V2ZW50cz0iMjAwMDAwIj4NCgkJCTxDYWNoZVBhcmFtZXRlclRhYmxlPg0KCQkJCTxDYWNoZSByZXBSYXRlPSI1IiBkdXJhdGlvbj0iOCIvPg0KCQkJCTxDYWNoZSByZXBSYXRlPSIxMCIgZHVy");
            sb.Append(@"YXRpb249IjciLz4NCgkJCQk8Q2FjaGUgcmVwUmF0ZT0iMjUiIGR1cmF0aW9uPSI2Ii8+DQoJCQkJPENhY2hlIHJlcFJhdGU9IjUwIiBkdXJhdGlvbj0iNSIvPg0KCQkJPC9DYWNoZVBhcmFtZXRlclRhYmxlPg0KCQk8L0FyY2hpdmU+DQoJPC9Db21tb24+");
            sb.Append(@"DQoJDQoJPFVuaXRUeXBlcz4NCgkJPFVuaXRUeXBlIG5hbWU9InVuZGVmaW5lZCIgdW5pdD0iPyIgdW5pdFR5cGVJRD0iMCIvPg0KCQk8VW5pdFR5cGUgbmFtZT0iQ3VycmVudCIgdW5pdD0iQSIgdW5pdFR5cGVJRD0iMSIvPg0KCQk8VW5pdFR5cGUgbmFt");
            sb.Append(@"ZT0iVm9sdGFnZSIgdW5pdD0iViIgdW5pdFR5cGVJRD0iMiIvPg0KCQk8VW5pdFR5cGUgbmFtZT0iQWN0aXZlIFBvd2VyIiB1bml0PSJXIiB1bml0VHlwZUlEPSIzIi8+DQoJCTxVbml0VHlwZSBuYW1lPSJSZWFjdGl2ZSBQb3dlciIgdW5pdD0iVkFyIiB1");
            sb.Append(@"bml0VHlwZUlEPSI0Ii8+DQoJCTxVbml0VHlwZSBuYW1lPSJBcHBhcmVudCBQb3dlciIgdW5pdD0iVkEiIHVuaXRUeXBlSUQ9IjUiLz4NCgkJPFVuaXRUeXBlIG5hbWU9IlBoYXNlIiB1bml0PSJEZWdyZWUiIHVuaXRUeXBlSUQ9IjYiLz4NCgkJPFVuaXRU");
            sb.Append(@"eXBlIG5hbWU9IkZyZXF1ZW5jeSIgdW5pdD0iSHoiIHVuaXRUeXBlSUQ9IjciLz4NCgkJPFVuaXRUeXBlIG5hbWU9IkZyZXEuZGV2aWEuIiB1bml0PSJIei9zIiB1bml0VHlwZUlEPSI4Ii8+DQoJCTxVbml0VHlwZSBuYW1lPSJub1VuaXQiIHVuaXQ9IiAi");
            sb.Append(@"IHVuaXRUeXBlSUQ9IjkiLz4NCgkJPFVuaXRUeXBlIG5hbWU9IkNvdW50IiB1bml0PSIgIiB1bml0VHlwZUlEPSIxMCIvPg0KCQk8VW5pdFR5cGUgbmFtZT0iVGltZSIgdW5pdD0icyIgdW5pdFR5cGVJRD0iMTEiLz4NCgkJPFVuaXRUeXBlIG5hbWU9Iklt");
            sb.Append(@"cGVkYW5jZSIgdW5pdD0iT2htIiB1bml0VHlwZUlEPSIxMiIvPg0KCQk8VW5pdFR5cGUgbmFtZT0iQWRtaXR0YW5jZSIgdW5pdD0iUyIgdW5pdFR5cGVJRD0iMTMiLz4NCgk8L1VuaXRUeXBlcz4NCgkNCg0KPElDQ1BTZXJ2ZXJzIGljY3BJRD0iMCIgbmFt");
            sb.Append(@"ZT0iSUNDUCBNYWluIj4NCiAgICAgICAgPElDQ1BTZXJ2ZXIgbmFtZT0iSUNDUE1BSU4iIGljY3BJRD0iMSIgaW5pdGlhdG9yPSJmYWxzZSIgYmlsYXRlcmFsVGFibGVJRD0idmVyc2lvbjEiIGljY3BWZXJzaW9uPSIyMDAwLTA4IiByZW1vdGVEb21haW5O");
            sb.Append(@"YW1lPSJuYmdkb20iIGxvY2FsRG9tYWluTmFtZT0ibmJnZG9tIiBtYXhpbXVtTU1TUERVU2l6ZT0iMzIwMDAiIGxpbmtIZWFydGJlYXQ9InRydWUiIGxpbmtIZWFydGJlYXRJbnRlcnZhbD0iMTIwIiBzZXJ2ZXJSZXNwb25zZVRpbWVvdXQ9IjEwIiBzZXJ2");
            sb.Append(@"ZXJSZXBseVRpbWVvdXQ9IjMwIiBjbGllbnRSZXNwb25zZVRpbWVvdXQ9IjMwIiBhc3NvY2lhdGlvblJlcXVlc3RUaW1lb3V0PSI2MCIgYXNzb2NpYXRpb25SZXF1ZXN0UmV0cnk9IjEwIiBzaG9ydGVzdFBlcmlvZGljSW50ZXJ2YWw9IjEiIGxvY2FsQXJO");
            sb.Append(@"YW1lPSJMb2NhbFRvSUNDUFJFTSIgcHJpbWFyeVJlbW90ZUFSTmFtZT0iSUNDUFJFTUFkZHJlc3MxIiBhbHRlcm5hdGVSZW1vdGVBUk5hbWU9IklDQ1BSRU1BZGRyZXNzMiIgdGhpcmRSZW1vdGVBUk5hbWU9IklDQ1BSRU1BZGRyZXNzMyIgZm91cnRoUmVt");
            sb.Append(@"b3RlQVJOYW1lPSJJQ0NQUkVNQWRkcmVzczMiPg0KICAgICAgICAgICAgPElDQ1BTZXJ2ZXJEYXRhPg0KICAgICAgICAgICAgICAgIDxJQ0NQU2VydmVyT2JqZWN0cz4gICAgICAgICAgICAgICAgICAgIA0KICAgICAgICAgICAgICAgIDwvSUNDUFNlcnZl");
            sb.Append(@"ck9iamVjdHM+DQogICAgICAgICAgICAgICAgPElDQ1BTZXJ2ZXJFdmVudE9iamVjdHM+ICAgICAgICAgICAgICAgICAgIA0KICAgICAgICAgICAgICAgIDwvSUNDUFNlcnZlckV2ZW50T2JqZWN0cz4NCiAgICAgICAgICAgIDwvSUNDUFNlcnZlckRhdGE+");
            sb.Append(@"DQogICAgICAgIDwvSUNDUFNlcnZlcj4NCjwvSUNDUFNlcnZlcnM+DQoNCjwvUERQX0NPTkZJRz4NCg==");

            // Without fn the XML goes to a temp path with ".tmp" replaced by ".xml" and is deleted
            // after a successful read; with fn it stays at fn.
            string fn2Delete = fn == null ? System.IO.Path.GetTempFileName().Replace(@".tmp", @".xml") : fn;
            string txt = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(sb.ToString()));
            System.IO.File.WriteAllText(fn2Delete, txt);
          
            PDP_CONFIG.PDP_CONFIG loader;
            // The serializer reads the written file back through an XmlTextReader.
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(PDP_CONFIG.PDP_CONFIG));
            System.Xml.XmlTextReader xmltextreader = new System.Xml.XmlTextReader(fn2Delete);
            try
            {
                loader = (PDP_CONFIG.PDP_CONFIG)serializer.Deserialize(xmltextreader);
                // Closed before deletion, since the reader holds the file open.
                xmltextreader.Close();

                if (fn == null)
                {
                    System.IO.File.Delete(fn2Delete);
                }

                // A document without an ICCPServers section sets template_iccp to null.
                iconfigdata.template_iccp = loader.ICCPServers == null ? null : Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy<PDP_CONFIG.PDP_CONFIGICCPServers>(loader.ICCPServers);
            }
            catch (Exception ex)
            {
                // Shows message and stack trace, then rethrows so the caller still sees the
                // failure.
                ErrorInfoHandler.Show(ex.Message + ex.StackTrace.ToString(), @" Error reading template information.  ");
                throw;
            }
        }
        public void TestMe(IConfigData iconfigdata)
        {
            Random generator = new Random();
            int cntr = iconfigdata.iccp.ICCPServer.Count();

            if (cntr > 0)
            {
                generator.Next(80000, 90000);
                generator.Next(80000, 90000);
            }
        }
        /// <summary>
        /// Appends a copy of the first server whose iccpID text equals id, with a fresh ID and "2"
        /// added to its name; false when no ID matches.
        /// </summary>
        public bool DuplicateICCPServer(IConfigData iconfigdata, string id)
        {
            int i = 0;
            // The unique ID is drawn before the search, so one is used up even when nothing
            // matches.
            uint iccpID = this.ProjectService.GetUniqueId();
            for (; i < iconfigdata.iccp.ICCPServer.Count(); i++)
            {
                // IDs are compared as invariant text, so id must be written the same way, e.g. "7"
                // rather than "07".
                if (iconfigdata.iccp.ICCPServer[i].iccpID.ToString(ICCP_HELPER.m_Ci) != id)
                {
                    continue;
                }

                //-- based on ICCP_HELPER
                int cntr = iconfigdata.iccp.ICCPServer.Count();
                // The array grows by one, and the slot at the old length receives the copy of
                // server i.
                iconfigdata.iccp.ICCPServer = HCloner.ResizeMe<PDP_CONFIG.PDP_CONFIGICCPServersICCPServer>(iconfigdata.iccp.ICCPServer, iconfigdata.iccp.ICCPServer.Count() + 1);
                iconfigdata.iccp.ICCPServer[cntr] = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy<PDP_CONFIG.PDP_CONFIGICCPServersICCPServer>(iconfigdata.iccp.ICCPServer[i]);
                iconfigdata.iccp.ICCPServer[cntr].iccpID    = iccpID;
                iconfigdata.iccp.ICCPServer[cntr].name      = iconfigdata.iccp.ICCPServer[cntr].name + @"2";

                // Returns at once, so only the first matching server is copied.
                return true;
            }
            return false;
        }
        /// <summary>
        /// Appends a copy of the first data object of server id_center whose refID text and
        /// objectName both match; the copy keeps that refID and name.
        /// </summary>
        public bool DuplicateICCPServerObject(IConfigData iconfigdata, string id_center, string id_object, string objectName)
        {
            for (int i = 0; i < iconfigdata.iccp.ICCPServer.Count(); ++i)
            {
                if (iconfigdata.iccp.ICCPServer[i].iccpID.ToString(ICCP_HELPER.m_Ci) != id_center)
                {
                    continue;
                }

                //-- IDs and Type must match
                for (int k = 0; k < iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects.Count(); ++k)
                {
                    // refID is compared as invariant text with id_object.
                    if (iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[k].refID.ToString(ICCP_HELPER.m_Ci) != id_object)
                    {
                        continue;
                    }
                    if (iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[k].objectName != objectName)
                    {
                        continue;
                    }

                    //-- based on ICCP_HELPER
                    int cntr = iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects.Count();
                    iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects = HCloner.ResizeMe<PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject>(iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects, cntr + 1);
                    iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[cntr] = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy<PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject>(iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[k]);

                    return true;
                }
                // Only the first server with that ID is searched: this break ends the outer loop
                // after the inner one finds nothing.
                break;
            }
            return false;
        }

        /// <summary>
        /// Like DuplicateICCPServerObject for event objects, matched by objectName alone; the copy
        /// keeps the same name.
        /// </summary>
        public bool DuplicateICCPServerEventObject(IConfigData iconfigdata, string id_center, string objectName)
        {
            for (int i = 0; i < iconfigdata.iccp.ICCPServer.Count(); ++i)
            {
                if (iconfigdata.iccp.ICCPServer[i].iccpID.ToString (ICCP_HELPER.m_Ci)!= id_center)
                {
                    continue;
                }

                //-- IDs and Type must match
                for (int k = 0; k < iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects.Count(); ++k)
                {
                    // objectName is read without a null test, so each event object of the server
                    // must have one.
                    if (iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[k].objectName.ToString() != objectName)
                    {
                        continue;
                    }

                    //-- based on ICCP_HELPER
                    int cntr = iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects.Count();
                    iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects = HCloner.ResizeMe<PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject>(iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects, cntr + 1);
                    iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[cntr] = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy<PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject>(iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[k]);

                    return true;
                }
                // A server without a matching object ends the search with false.
                break;
            }
            return false;
        }
        //=========================================================================
        //		public bool DeleteICCPServer(IConfigData iconfigdata)
        //=========================================================================
        /// <summary>
        /// removes all ICCP servers from the ConfigData object
        /// </summary>
        /// <param name="iconfigdata"></param>
        /// <returns></returns>
        //=========================================================================
        public bool DeleteICCPServer(IConfigData iconfigdata)
        {
            // False only when there is no ICCP section to remove.
            if (iconfigdata.iccp == null)
            {
                return false;
            }

            iconfigdata.iccp = null;
            return true;
        }

        //=========================================================================
        //		bool DeleteICCPServer(IConfigData iconfigdata, string id)
        //=========================================================================
        /// <summary>
        /// removes the ICCP server with the given id from the ConfigData object
        /// </summary>
        /// <param name="iconfigdata"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        //=========================================================================
        public bool DeleteICCPServer(IConfigData iconfigdata, string id)
        {
            // Removes only the first server whose iccpID text equals id; false when none does.
            for(int i =0; i < iconfigdata.iccp.ICCPServer.Count(); ++i )
            {
                if ( iconfigdata.iccp.ICCPServer[i].iccpID.ToString(ICCP_HELPER.m_Ci) != id)
                {
                    continue;
                }
                int n = iconfigdata.iccp.ICCPServer.Count();
                // Each later server moves down one slot. Example: n = 3 and a match at 0: slot 1
                // goes to 0, slot 2 to 1, slot 2 is cleared and the array shrinks to 2.
                for(int k = i; k < n-1; ++k)
                {
                    iconfigdata.iccp.ICCPServer[k] = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy<PDP_CONFIG.PDP_CONFIGICCPServersICCPServer>(iconfigdata.iccp.ICCPServer[k+1]);
                }
                iconfigdata.iccp.ICCPServer[n-1] = null;
                // Shrinks to n - 1, dropping the cleared last slot.
                iconfigdata.iccp.ICCPServer = HCloner.ResizeMe<PDP_CONFIG.PDP_CONFIGICCPServersICCPServer>(iconfigdata.iccp.ICCPServer, n-1);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Removes the first data object of server id_center whose refID text and objectName both
        /// match, with the same shift-and-shrink as DeleteICCPServer.
        /// </summary>
        public bool DeleteICCPServerObject(IConfigData iconfigdata, string id_center, string id_object, string objectName)
        {
            for (int i = 0; i < iconfigdata.iccp.ICCPServer.Count(); ++i)
            {
                if (iconfigdata.iccp.ICCPServer[i].iccpID.ToString(ICCP_HELPER.m_Ci) != id_center)
                {
                    continue;
                }

                //-- ids and Type must match
                for (int k = 0; k < iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects.Count(); ++k)
                {
                    if (iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[k].refID.ToString(ICCP_HELPER.m_Ci) != id_object)
                    {
                        continue;
                    }
                    if (iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[k].objectName != objectName)
                    {
                        continue;
                    }
                    int n = iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects.Count();
                    for (int j = k; j < n - 1; ++j)
                    {
                        iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[j] = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy<PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject>(iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[j + 1]);
                    }
                    iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[n - 1] = null;
                    iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.ResizeMe<PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject>(iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects, n - 1);
                    return true;
                }
                // Only the first server with that ID is searched.
                break;
            }
            return false;
        }
        /// <summary>
        /// Removes a data object of measurement id_object by kind; the Measurement flag clears
        /// every kind and every Channel event of that measurement.
        /// </summary>
        public bool DeleteICCPServerObject(IConfigData iconfigdata, string id_center, string id_object, ICCP_1stPage_FLAGS flag)
        {
            for (int i = 0; i < iconfigdata.iccp.ICCPServer.Count(); ++i)
            {
                if (iconfigdata.iccp.ICCPServer[i].iccpID.ToString(ICCP_HELPER.m_Ci) != id_center)
                {
                    continue;
                }

                // Measurement fans out into four data-object kinds and seven Channel events. Each
                // call removes at most one match, and b turns true if any call removed something.
                // The ternaries make every call run, where || would stop at the first true.
                if (flag == ICCP_1stPage_FLAGS.Measurement)
                {
                    bool b = false;

                    b = DeleteICCPServerObject(iconfigdata, id_center, id_object, ICCP_1stPage_FLAGS.Analog) ? true : b;
                    b = DeleteICCPServerObject(iconfigdata, id_center, id_object, ICCP_1stPage_FLAGS.Digital) ? true : b;
                    b = DeleteICCPServerObject(iconfigdata, id_center, id_object, ICCP_1stPage_FLAGS.Magnitude) ? true : b;
                    b = DeleteICCPServerObject(iconfigdata, id_center, id_object, ICCP_1stPage_FLAGS.Angle) ? true : b;

                    b = DeleteSIGUARDEvent_4_1stPage(iconfigdata, id_center, id_object, tIncidenceKey.PDPLimitHigh1Violated, tElementType.Channel) ? true : b;
                    b = DeleteSIGUARDEvent_4_1stPage(iconfigdata, id_center, id_object, tIncidenceKey.PDPLimitHigh2Violated, tElementType.Channel) ? true : b;
                    b = DeleteSIGUARDEvent_4_1stPage(iconfigdata, id_center, id_object, tIncidenceKey.PDPLimitHigh3Violated, tElementType.Channel) ? true : b;
                    b = DeleteSIGUARDEvent_4_1stPage(iconfigdata, id_center, id_object, tIncidenceKey.PDPLimitLow1Violated, tElementType.Channel) ? true : b;
                    b = DeleteSIGUARDEvent_4_1stPage(iconfigdata, id_center, id_object, tIncidenceKey.PDPLimitLow2Violated, tElementType.Channel) ? true : b;
                    b = DeleteSIGUARDEvent_4_1stPage(iconfigdata, id_center, id_object, tIncidenceKey.PDPLimitLow3Violated, tElementType.Channel) ? true : b;
                    b = DeleteSIGUARDEvent_4_1stPage(iconfigdata, id_center, id_object, tIncidenceKey.PDPOutOfService, tElementType.Channel) ? true : b;

                    return b;
                }
                //-- ids and Type must match
                for (int k = 0; k < iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects.Count(); ++k)
                {
                    if (iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[k].refID.ToString(ICCP_HELPER.m_Ci) != id_object)
                    {
                        continue;
                    }
                    // refType and flag are different enums compared by member name, so only flags
                    // whose names are also refType member names can match.
                    if (iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[k].refType.ToString() != flag.ToString())
                    {
                        continue;
                    }
                    // Same shift-and-shrink as the other removals.
                    int n = iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects.Count();
                    for (int j = k; j < n - 1; ++j)
                    {
                        iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[j] = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy<PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject>(iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[j + 1]);
                    }
                    iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[n - 1] = null;
                    iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.ResizeMe<PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject>(iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects, n - 1);
                    return true;
                }
                break;
            }
            return false;
        }
        /// <summary>
        /// Removes the first event object of server id_center holding exactly one event with the
        /// given element ID, incidence key and element type, the shape that
        /// UpdateICCPServerEventObject_4_1stPage creates.
        /// </summary>
        public bool DeleteSIGUARDEvent_4_1stPage(IConfigData iconfigdata, string id_center, string id_object, PDP_CONFIG.tIncidenceKey key, PDP_CONFIG.tElementType type)
        {

            for (int i = 0; i < iconfigdata.iccp.ICCPServer.Count(); ++i)
            {
                if (iconfigdata.iccp.ICCPServer[i].iccpID.ToString(ICCP_HELPER.m_Ci) != id_center)
                {
                    continue;
                }
                //-- ids and Type must match
                for (int k = 0; k < iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects.Count(); ++k)
                {
                    // Objects with no event or with several events are never removed here.
                    if (iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[k].SIGUARDEvent.Count() != 1)
                    {
                        continue;
                    }

                    // The element ID is compared as invariant text with id_object.
                    if (iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[k].SIGUARDEvent[0].refElementID.ToString(ICCP_HELPER.m_Ci) != id_object)
                    {
                        continue;
                    }
                    if (iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[k].SIGUARDEvent[0].refIncidenceKey != key)
                    {
                        continue;
                    }
                    if (iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[k].SIGUARDEvent[0].refElementType != type)
                    {
                        continue;
                    }

                    int n = iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects.Count();
                    for (int j = k; j < n - 1; ++j)
                    {
                        iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[j] = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy<PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject>(iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[j + 1]);
                    }
                    iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[n - 1] = null;
                    iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.ResizeMe<PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject>(iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects, n - 1);
                    return true;
                }
                // Only the first server with that ID is searched.
                break;
            }
            return false;
        }
        /// <summary>
        /// Removes from the server id_center either a whole event object or one of its events.
        /// father is the object's 1-based position, as text.
        /// </summary>
        public bool DeleteSIGUARDEvents_4_2ndPage(IConfigData iconfigdata, string id_center, string father, PDP_CONFIG.tIncidenceKey ekey, PDP_CONFIG.tElementType etype, string refID)
        {
            for (int i = 0; i < iconfigdata.iccp.ICCPServer.Count(); ++i)
            {
                if (iconfigdata.iccp.ICCPServer[i].iccpID.ToString(ICCP_HELPER.m_Ci) != id_center)
                {
                    continue;
                }

                for (int k = 0; k < iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects.Count(); ++k)
                {
                    // father is parsed per object and throws FormatException if not numeric; a
                    // position past the end finds nothing, and the break then yields false.
                    if (k != int.Parse(father, ICCP_HELPER.m_Ci) - 1)
                    {
                        continue;
                    }

                    //-- here all objects are deleted
                    int n = iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[k].SIGUARDEvent.Count();
                    // A sole event, or a null refID, removes the whole event object, and ekey and
                    // etype are then unused; UpdateSIGUARDEvents_4_2ndPage relies on the
                    // null-refID form.
                    if (n == 1)
                    {
                        refID = null;
                    }
                    if (refID == null)
                    {
                        n = iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects.Count();
                        for (int j = k; j < n - 1; ++j)
                        {
                            iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[j] = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy<PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject>(iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[j + 1]);
                        }
                        iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[n - 1] = null;
                        iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.ResizeMe<PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject>(iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects, n - 1);
                        return true;
                    }

                    //-- here only on element is deleted
                    int cntr = -1;
                    foreach (PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent o in iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[k].SIGUARDEvent)
                    {
                        // cntr ends at the position of the first event whose type, key and ID text
                        // all match.
                        ++cntr;
                        if (o.refElementType != etype)
                        {
                            continue;
                        }

                        if (o.refIncidenceKey != ekey)
                        {
                            continue;
                        }

                        if (o.refElementID.ToString(ICCP_HELPER.m_Ci) != refID)
                        {
                            continue;
                        }

                        break;
                    }

                    // Later events move down one slot, the last is cleared and the array shrinks
                    // by one.
                    for (int j = cntr; j < n - 1; ++j)
                    {
                        iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[k].SIGUARDEvent[j] = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy<PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent>(iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[k].SIGUARDEvent[j + 1]);
                    }
                    iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[k].SIGUARDEvent[n - 1] = null;
                    iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[k].SIGUARDEvent = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.ResizeMe<PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent>(iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerEventObjects[k].SIGUARDEvent, n - 1);
                    return true;
                }
                break;
            }
            return false;
        }

        /// <summary>
        /// Reverses the ID2NAME4Events cache: finds an ID for a name and element type, or null. The
        /// cache must already exist, as GetName4ID or the drop handler create it.
        /// </summary>
        public string GetID4Name(string name, PDP_CONFIG.tElementType etype)
        {
            foreach (KeyValuePair<string, string> kv in ID2NAME4Events)
            {
                // A contains test, not a prefix test: for PMU, a key "PMUdevice5" also passes, but
                // removing "PMU" leaves "device5", TryParse fails and the scan goes on.
                if (kv.Key.IndexOf(etype.ToString()) < 0)
                {
                    continue;
                }
                if (kv.Value != name)
                {
                    continue;
                }
                string key = kv.Key;
                // Replace removes the type name wherever it occurs in the key, leaving the ID
                // text.
                key = key.Replace(etype.ToString(), "");

                int i;
                // The first key whose rest parses as an int wins, returned in invariant form.
                // Example: key "PSR12" with value equal to name and etype PSR gives "12"; if two
                // elements of a type share a name, the first in the dictionary's order is
                // returned.
                if (int.TryParse(key, out i))
                {
                    return i.ToString(ICCP_HELPER.m_Ci);
                }
            }

            return null;
        }
        /// <summary>
        /// Finds an element's name by type and ID text and caches it under type name plus ID for
        /// GetID4Name. For ISD, ICCP, OPC and PSR the group-level ID is checked before the members.
        /// Returns null for PDP, for types without a case and for IDs that match nothing.
        /// </summary>
        public string GetName4ID(string refID, PDP_CONFIG.tElementType etype, IConfigData configData)
        {
            if (ID2NAME4Events == null)
            {
                ID2NAME4Events = new Dictionary<string, string>();
            }

            switch(etype)
            {
                case tElementType.ISD:
                    // The ISD group itself has an ID and name of its own.
                    if (refID == configData.ISDsID.ToString(m_Ci))
                    {
                        ID2NAME4Events[etype.ToString() + refID.ToString(m_Ci)] = configData.ISDsName;
                        return configData.ISDsName;
                    }
                    foreach (Siemens.Energy.Siguard.Engineer.Common.Interfaces.ISD obj in configData.ISDs)
                    {
                        if (obj == null)
                        {
                            // A null entry ends the scan; entries after it are not examined.
                            break;
                        }
                        if (obj.ID.ToString(m_Ci) != refID)
                        {
                            continue;
                        }
                        ID2NAME4Events[etype.ToString() + refID.ToString()] = obj.Name;
                        return obj.Name;
                    }
                    break;

                case tElementType.ICCP:
                    // The ICCP section is read without a null test here, unlike the PSR case.
                    if (refID == configData.iccp.iccpID.ToString(m_Ci))
                    {
                        ID2NAME4Events[etype.ToString() + refID] = configData.iccp.name;
                        return configData.iccp.name;
                    }
                    foreach (PDP_CONFIGICCPServersICCPServer obj in configData.iccp.ICCPServer)
                    {
                        if (refID != obj.iccpID.ToString(m_Ci))
                        {
                            continue;
                        }
                        ID2NAME4Events[etype.ToString() + refID] = obj.name;
                        return obj.name;
                    }
                    break;

                case tElementType.OPC:
                    // opcdaID is compared with refID as text.
                    if (refID == configData.opc.opcdaID.ToString())
                    {
                        ID2NAME4Events[etype.ToString() + refID.ToString()] = configData.opc.name;
                        return configData.opc.name;
                    }
                    foreach (PDP_CONFIG.PDP_CONFIGOPCDAServersOPCDAServerOPCDAItem obj in configData.opc.OPCDAServer.OPCDAItems)
                    {
                        if (obj.refID.ToString(m_Ci) != refID)
                        {
                            continue;
                        }
                        // OPC item names are the measurement name of the item's refID; since refID
                        // equals that item's refID text, long.Parse gets a number.
                        ID2NAME4Events[etype.ToString() + refID.ToString(m_Ci)] = configData.GetNameOfMeasurement(long.Parse(refID, m_Ci));
                        return ID2NAME4Events[etype.ToString() + refID.ToString(m_Ci)];
                    }
                    break;
                case tElementType.PDC:
                    foreach (Siemens.Energy.Siguard.Engineer.Common.Interfaces.PDCServer obj in configData.PDCServers)
                    {
                        if (obj == null)
                        {
                            break;
                        }
                        if (refID != obj.PDCServerID.ToString(m_Ci))
                        {
                            continue;
                        }
                        ID2NAME4Events[etype.ToString() + refID.ToString(m_Ci)] = obj.name;            
                        return ID2NAME4Events[etype.ToString() + refID.ToString(m_Ci)];
                    }
                    break;
                case tElementType.PMU:
                    foreach (Siemens.Energy.Siguard.Engineer.Common.Interfaces.PMUDev obj in configData.PMUDevs)
                    {
                        if (obj == null)
                        {
                            break;
                        }
                        // PMUs are searched inside each device, and a null PMU ends only that
                        // device's list.
                        foreach (Siemens.Energy.Siguard.Engineer.Common.Interfaces.PMU obj2 in obj.PMUs)
                        {
                            if (obj2 == null)
                            {
                                break;
                            }
                            if (refID != obj2.PMUID.ToString(m_Ci))
                            {
                                continue;
                            }
                            ID2NAME4Events[etype.ToString() + refID.ToString(m_Ci)] = obj2.name;
                            return ID2NAME4Events[etype.ToString() + refID.ToString(m_Ci)];
                        }
                    }
                    break;
                case tElementType.PMUdevice:
                    foreach (Siemens.Energy.Siguard.Engineer.Common.Interfaces.PMUDev obj in configData.PMUDevs)
                    {
                        if (obj == null)
                        {
                            break;
                        }
                        if (obj.PMUDevID.ToString(m_Ci) != refID)
                        {
                            continue;
                        }
                        ID2NAME4Events[etype.ToString() + refID.ToString()] = obj.name;
                        return ID2NAME4Events[etype.ToString() + refID.ToString()];
                    }
                    break;

                case tElementType.PSR:
                    if (configData.psrs == null)
                    {
                        // A configuration without a PSR section gives null at once.
                        return null;
                    }
                    if (refID == configData.psrs.psrID.ToString(m_Ci))
                    {
                        ID2NAME4Events[etype.ToString() + refID.ToString(m_Ci)] = configData.psrs.name;
                        return configData.psrs.name;
                    }
                    foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR obj in configData.psrs.PSR)
                    {
                        if (obj == null)
                        {
                            break;
                        }
                        if (refID != obj.psrID.ToString(m_Ci))
                        {
                            continue;
                        }
                        ID2NAME4Events[etype.ToString() + refID.ToString(m_Ci)] = obj.name;
                        return ID2NAME4Events[etype.ToString() + refID.ToString(m_Ci)];
                    }
                    break;

                case tElementType.PDP:
                    // PDP has no lookup and always gives null.
                    break;
            }

            return null;
        }
        /// <summary>
        /// Builds events from a dragged event-tree node and adds them to the server whose name the
        /// left-hand selection gives. A null into_objectname creates a new event object; otherwise
        /// the events are appended to the event object at that 1-based position.
        /// </summary>
        public bool UpdateICCPServerEventObject_4_2ndPage_after_DROP(IConfigData iconfigData, string value,  string current_selection_in_lefthand_tree, string into_objectname)
        {
            try
            {
                //=> first parse the dragged entry to determine whether its identifiable                
                //-- this exchanges the ' - ' by the corresponding 
                foreach (Siemens.Energy.Siguard.Engineer.Common.Interfaces.Events.SIncidence obj in iconfigData.Evnts.Incidence)
                {
                    if (obj.Key == null)
                    {
                        break;
                    }
                    if (value.IndexOf(obj.Text) < 0)
                    {
                        continue;
                    }
                    iconfigData.GetIncidenceKey4Text(obj.Text);
                    iconfigData.GetElementType4Text(obj.Text);
                    break;
                }

                //-- just build up maps 1 time
                if (ID2NAME4Events == null)
                {
                    ID2NAME4Events = new Dictionary<string, string>();
                }

                //-- check whehter the incidence keylt as well as the tElementTYoe could be deleted from the node
                bool b_ikey     = false;
                bool b_etype    = false;
                tIncidenceKey ikey    = tIncidenceKey.Normal;
                tElementType etype  = tElementType.NoElem;
                string name     = null;

                // A drag of the bare event tree root leaves key, type and name unset, so every
                // incidence and element is added below.
                if (Siemens.Energy.Siguard.Engineer.Common.Library.TreeNodeHelper.ExtractFullPath(value) != TreeTypes.tree4_2nd_page_EventObjects.ToString())
                {
                    string full_path = Siemens.Energy.Siguard.Engineer.Common.Library.TreeNodeHelper.ExtractFullPath(value);
                    //=> from the scanning of tree-view-draggable-drag-items "value != top root"
                    //2010-05-20: help method may return NULL and will fail => so wrap it first
                    b_ikey      = ExtractIncidenceKeyFromFullPath(full_path) == null ? false : true;
                    b_etype     = ExtractElementTypeFromFullPath(full_path) == null ? false : true;
                    ikey  = b_ikey ? (tIncidenceKey)Enum.Parse(typeof(tIncidenceKey), ExtractIncidenceKeyFromFullPath(full_path)) : ikey;
                    etype = b_etype ? (tElementType)Enum.Parse(typeof(tElementType), ExtractElementTypeFromFullPath(full_path)) : etype;
                    // A non-null name narrows the events to elements with that name; null takes
                    // every element.
                    name = ExtractNameFromFullPath(full_path);
                }

                // Starts empty; each buildSIGUARDEvent call returns an array one longer.
                PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent[] mySIGUARDEvents = new PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent[0];
                

                if (iconfigData.Evnts == null)
                {
                    return false;
                }

                
                //=> loop for key value pais
                
                int cntr = 0;
                // KEY_2_ETYPE groups element-type member names by incidence-key member name, taken
                // from the incidence list under the path's filters.
                Dictionary<string, List<string>> KEY_2_ETYPE = new Dictionary<string, List<string>>();
                foreach (SIncidence obj in iconfigData.Evnts.Incidence)
                {
                    // Reads entries 0 through NoIncidenceKeys, as the constructor does.
                    if (cntr > iconfigData.Evnts.NoIncidenceKeys)
                    {
                        break;
                    }
                    ++cntr;
                    // Entries whose element type contains "Channel" are left out; Channel events
                    // are the single-event objects the first-page methods create per measurement.
                    if (obj.ElementType.IndexOf(PDP_CONFIG.tElementType.Channel.ToString()) >= 0)
                    {
                        continue;
                    }
                    // A key or element type that is no member name is read without its first
                    // character, as the event tree shows it; one still unknown then is left out.
                    string key = Enum.IsDefined(typeof(tIncidenceKey), obj.Key) || obj.Key.Length <= 1 ? obj.Key : obj.Key.Substring(1);
                    string elementType = Enum.IsDefined(typeof(tElementType), obj.ElementType) || obj.ElementType.Length <= 1 ? obj.ElementType : obj.ElementType.Substring(1);
                    if (!Enum.IsDefined(typeof(tIncidenceKey), key) || !Enum.IsDefined(typeof(tElementType), elementType))
                    {
                        continue;
                    }

                    if (b_ikey )
                    {
                        //= if incidencekey known - only this must be taken into Account
                        if (key != ikey.ToString())
                        {
                            // A key fixed by the path drops every incidence with another key.
                            continue;
                        }
                    }

                    if(!(KEY_2_ETYPE.ContainsKey(key)))
                    {                    
                        // A key's list is created before the element-type filter, so a key without
                        // a matching type keeps an empty list and adds no events.
                        KEY_2_ETYPE[key] = new List<string>();
                    }
                    List<string> list = KEY_2_ETYPE[key];

                    if (b_etype )
                    {
                        if (elementType != etype.ToString())
                        {
                            // A type fixed by the path drops the others.
                            continue;
                        }
                    }
                    list.Add (elementType);
                    KEY_2_ETYPE[key] = list; 
                    

                }
                cntr = 0;
                // Each key and element-type pair adds one event per matching element, taken in the
                // dictionary's enumeration order.
                foreach(KeyValuePair<string, List<string>> kv in KEY_2_ETYPE)
                {

                    string IncidenceKey = kv.Key;

                    List<string> list = kv.Value;
                    int cntr1 = 0;

                    // Every collected key and element type is a member name, so Parse does not
                    // throw.
                    tIncidenceKey INCIDENCE_KEY = (tIncidenceKey)Enum.Parse(typeof(tIncidenceKey), IncidenceKey);
                    int refID = 0;

                    foreach (string ElementType in kv.Value)
                    {
                        cntr1++;
                        int       cntr2 = 0;
                        tElementType eType = (tElementType)Enum.Parse(typeof(tElementType), ElementType);
                        switch (eType)
                        {
                            case tElementType.ISD:
                                refID = iconfigData.ISDsID;
                                // The ISD group event is added when no name was dragged or the
                                // dragged name is the type's own name "ISD".
                                if (name == null || name == eType.ToString())
                                {
                                    ID2NAME4Events[eType.ToString() + refID.ToString(m_Ci)] = iconfigData.ISDsName;
                                    mySIGUARDEvents = buildSIGUARDEvent(false, INCIDENCE_KEY, eType, refID, mySIGUARDEvents);
                                }
                                cntr2++;
                                foreach (Siemens.Energy.Siguard.Engineer.Common.Interfaces.ISD obj in iconfigData.ISDs)
                                {
                                    if (obj == null)
                                    {
                                        // A null ISD ends the list, as in the other cases.
                                        break;
                                    }
                                    refID = obj.ID;
                                    if (name != null && obj.Name != name)
                                    {
                                        continue;
                                    }
                                    ID2NAME4Events[eType.ToString() + refID.ToString(m_Ci)] = obj.Name;
                                    mySIGUARDEvents = buildSIGUARDEvent(false, INCIDENCE_KEY, eType, refID, mySIGUARDEvents);
                                    cntr2++;
                                }
                                cntr2 = 0;
                                continue;

                            case tElementType.ICCP:

                                // A missing ICCP section adds nothing for this type; the same
                                // holds below for a missing PSR or OPC section.
                                if (iconfigData.iccp == null)
                                {
                                    continue;
                                }
                                refID = (int)iconfigData.iccp.iccpID;
                                // Unlike ISD, the ICCP group event is added only when no name
                                // narrows the drop.
                                if (name == null)
                                {
                                    ID2NAME4Events[eType.ToString() + refID.ToString(m_Ci)] = iconfigData.iccp.name;
                                    mySIGUARDEvents = buildSIGUARDEvent(false, INCIDENCE_KEY, eType, refID, mySIGUARDEvents);
                                }
                                cntr2++;
                                foreach (PDP_CONFIGICCPServersICCPServer obj in iconfigData.iccp.ICCPServer)
                                {
                                    refID = (int)obj.iccpID;
                                    if (name != null && obj.name != name)
                                    {
                                        continue;
                                    }
                                    ID2NAME4Events[eType.ToString() + refID.ToString(m_Ci)] = obj.name;
                                    mySIGUARDEvents = buildSIGUARDEvent(false, INCIDENCE_KEY, eType, refID, mySIGUARDEvents);
                                    cntr2++;
                                }
                                cntr2 = 0;
                                continue;

                            case tElementType.OPC:
                                if (iconfigData.opc == null)
                                {
                                    continue;
                                }
                                // An opcdaID that is no int skips the OPC type entirely, items
                                // included.
                                if (!int.TryParse(iconfigData.opc.opcdaID, out refID))
                                {
                                    continue;
                                }
                                ++cntr2;
                                if (name == null)
                                {
                                    mySIGUARDEvents = buildSIGUARDEvent(false, INCIDENCE_KEY, eType, refID, mySIGUARDEvents);
                                    ID2NAME4Events[eType.ToString() + refID.ToString(m_Ci)] = iconfigData.opc.name;
                                }
                                // A server without items has no item list or only the empty
                                // placeholder slot, which ends the list.
                                foreach (PDP_CONFIGOPCDAServersOPCDAServerOPCDAItem obj in iconfigData.opc.OPCDAServer.OPCDAItems ?? new PDP_CONFIGOPCDAServersOPCDAServerOPCDAItem[0])
                                {
                                    if (obj == null)
                                    {
                                        break;
                                    }
                                    refID = (int)obj.refID;
                                    // OPC items are matched against the measurement name looked up
                                    // for each item.
                                    if (name != null && iconfigData.GetNameOfMeasurement(refID) != name)
                                    {
                                        continue;
                                    }
                                    ID2NAME4Events[eType.ToString() + refID.ToString(m_Ci)] = iconfigData.GetNameOfMeasurement(refID);
                                    mySIGUARDEvents = buildSIGUARDEvent(false, INCIDENCE_KEY, eType, refID, mySIGUARDEvents);

                                    ++cntr2;
                                }
                                cntr2 = 0;
                                continue;
                            case tElementType.PMUdevice:
                                // PMUdevice and PDC have no group-level event, only one event per
                                // device or server.
                                foreach (Siemens.Energy.Siguard.Engineer.Common.Interfaces.PMUDev obj in iconfigData.PMUDevs)
                                {
                                    if (obj == null)
                                    {
                                        break;
                                    }
                                    refID = obj.PMUDevID;
                                    if (name != null && obj.name != name)
                                    {
                                        continue;
                                    }
                                    ID2NAME4Events[eType.ToString() + refID.ToString(m_Ci)] = obj.name;
                                    mySIGUARDEvents = buildSIGUARDEvent(false, INCIDENCE_KEY, eType, refID, mySIGUARDEvents);
                                }
                                continue;
                            case tElementType.PMU:
                                foreach (Siemens.Energy.Siguard.Engineer.Common.Interfaces.PMUDev obj in iconfigData.PMUDevs)
                                {
                                    if (obj == null)
                                    {
                                        break;
                                    }
                                    foreach (Siemens.Energy.Siguard.Engineer.Common.Interfaces.PMU obj2 in obj.PMUs)
                                    {
                                        if (obj2 == null)
                                        {
                                            break;
                                        }
                                        refID = obj2.PMUID;
                                        // The event tree lists the devices under a PMU event, so a name picks a device's PMUs.
                                        if (name != null && obj.name != name)
                                        {
                                            continue;
                                        }
                                        ID2NAME4Events[eType.ToString() + refID.ToString(m_Ci)] = obj2.name;
                                        mySIGUARDEvents = buildSIGUARDEvent(false, INCIDENCE_KEY, eType, refID, mySIGUARDEvents);
                                    }
                                    cntr2++;
                                }
                                cntr2 = 0;
                                continue;
                            case tElementType.PDC:
                                foreach (Siemens.Energy.Siguard.Engineer.Common.Interfaces.PDCServer obj in iconfigData.PDCServers)
                                {
                                    if (obj == null)
                                    {
                                        break;
                                    }
                                    refID = (int)obj.PDCServerID;
                                    if (name != null && obj.name != name)
                                    {
                                        continue;
                                    }
                                    ID2NAME4Events[eType.ToString() + refID.ToString(m_Ci)] = obj.name;
                                    mySIGUARDEvents = buildSIGUARDEvent(false, INCIDENCE_KEY, eType, refID, mySIGUARDEvents);
                                    cntr2++;
                                }
                                cntr2 = 0;
                                continue;
                            case tElementType.PSR:
                                if (iconfigData.psrs == null)
                                {
                                    continue;
                                }
                                refID = iconfigData.psrs.psrID;
                                // The PSR group event, like ICCP and OPC, needs an open name.
                                if (name == null)
                                {
                                    ID2NAME4Events[eType.ToString() + refID.ToString(m_Ci)] = iconfigData.psrs.name;
                                    mySIGUARDEvents = buildSIGUARDEvent(false, INCIDENCE_KEY, eType, refID, mySIGUARDEvents);
                                }
                                ++cntr2;
                                foreach (PDP_CONFIGApplicationsPSRsPSR obj in iconfigData.psrs.PSR)
                                {
                                    if (obj == null)
                                    {
                                        break;
                                    }
                                    refID = obj.psrID;
                                    if (name != null && obj.name != name)
                                    {
                                        continue;
                                    }
                                    ID2NAME4Events[eType.ToString() + refID.ToString(m_Ci)] = obj.name;
                                    mySIGUARDEvents = buildSIGUARDEvent(false, INCIDENCE_KEY, eType, refID, mySIGUARDEvents);
                                    cntr2++;
                                }
                                cntr2 = 0;
                                continue;
                            case tElementType.Archive:
                                // Archive and NoElem events carry refID 0 and ignore name; types
                                // without a case here add nothing.
                                refID = 0;
                                mySIGUARDEvents = buildSIGUARDEvent(false, INCIDENCE_KEY, eType, refID, mySIGUARDEvents);
                                continue;
                            case tElementType.NoElem:
                                refID = 0;
                                mySIGUARDEvents = buildSIGUARDEvent(false, INCIDENCE_KEY, eType, refID, mySIGUARDEvents);
                                continue;
                        }
                    }
                }

                // With nothing collected the configuration stays unchanged and true is returned.
                if (mySIGUARDEvents.Count() <= 0)
                {
                    return true;
                }


                //-- now update the corresponding ICCP Object Event in configData its the current selection
                string icc_id = Siemens.Energy.Siguard.Engineer.Common.Library.TreeNodeHelper.ExtractICCPServer(current_selection_in_lefthand_tree);
                int j = -1;

                //-- first find out the ICCP Server correspondng to the selection
                foreach (PDP_CONFIGICCPServersICCPServer obj in iconfigData.iccp.ICCPServer)
                {
                    ++j;
                    // Example: servers "A" and "B" with selection "C" leave j at 1, and the check
                    // below rejects it; an empty server array leaves j at -1.
                    if (obj.name == icc_id)
                    {
                        break;
                    }
                }

                //-- second get the Number of Event MEssages; a selection that names no server is rejected
                if (j < 0 || iconfigData.iccp.ICCPServer[j].name != icc_id)
                {
                    return false;
                }

                int n = iconfigData.iccp.ICCPServer[j].ICCPServerData.ICCPServerEventObjects.Count();

                if (into_objectname == null)
                {
                    // A new event object gets a copy of all collected events, data type
                    // Data_StateQTimeTag and System scope with scopeSpecified set.
                    iconfigData.iccp.ICCPServer[j].ICCPServerData.ICCPServerEventObjects = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.ResizeMe<PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject>(iconfigData.iccp.ICCPServer[j].ICCPServerData.ICCPServerEventObjects, n + 1);
                    iconfigData.iccp.ICCPServer[j].ICCPServerData.ICCPServerEventObjects[n] = new PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject();

                    //-- init this object                
                    iconfigData.iccp.ICCPServer[j].ICCPServerData.ICCPServerEventObjects[n].objectName = @"SIGUARDEvent" + n.ToString(m_Ci);
                    iconfigData.iccp.ICCPServer[j].ICCPServerData.ICCPServerEventObjects[n].objectName = @"";
                    iconfigData.iccp.ICCPServer[j].ICCPServerData.ICCPServerEventObjects[n].SIGUARDEvent = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy<PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent[]>(mySIGUARDEvents);
                    iconfigData.iccp.ICCPServer[j].ICCPServerData.ICCPServerEventObjects[n].iccpDataType = PDP_CONFIG.tICCPDataType.Data_StateQTimeTag;
                    iconfigData.iccp.ICCPServer[j].ICCPServerData.ICCPServerEventObjects[n].scope = tICCPScopeType.System;
                    iconfigData.iccp.ICCPServer[j].ICCPServerData.ICCPServerEventObjects[n].scopeSpecified = true;
                }
                else
                {
                    int k = 0;
                    foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject obj in iconfigData.iccp.ICCPServer[j].ICCPServerData.ICCPServerEventObjects)
                    {
                        ++k;
                        // into_objectname is parsed per object; non-numeric text throws and is
                        // reported by the catch, and a position past the end changes nothing yet
                        // returns true.
                        if (int.Parse(into_objectname, m_Ci) != k)
                        {
                            continue;
                        }
                        int L = obj.SIGUARDEvent.Count();
                        // The event array grows by the number of new events and copies fill the
                        // tail, keeping existing events first. Example: 2 existing and 3 new give
                        // 5, the new ones at positions 2, 3 and 4.
                        obj.SIGUARDEvent = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.ResizeMe<PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent>(obj.SIGUARDEvent, obj.SIGUARDEvent.Count() + mySIGUARDEvents.Count());
                        int cntr3 = 0;
                        foreach (PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent mySIGUARDEvent in mySIGUARDEvents)
                        {
                            obj.SIGUARDEvent[L + cntr3] = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy<PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent>(mySIGUARDEvents[cntr3]);
                            cntr3++;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Shows message and stack trace, then rethrows.
                ErrorInfoHandler.Show(ex.Message + ex.StackTrace, @" ICCP_HELPER ");
                throw;
            }
        }              
        /// <summary>
        /// Returns a new array one longer than mySIGUARDEvents with a fresh event of the given
        /// type, ID and key in the last slot; callers keep the returned array. A null input counts
        /// as empty.
        /// </summary>
        private PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent[] buildSIGUARDEvent(bool invert, tIncidenceKey ekey, tElementType etype, int refID, PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent[] mySIGUARDEvents)
        {
            if (mySIGUARDEvents == null)
            {
                mySIGUARDEvents = new PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent[0];
            }

            int n = mySIGUARDEvents.Count();
            mySIGUARDEvents = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.ResizeMe<PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent>(mySIGUARDEvents, n + 1);
            mySIGUARDEvents[n] = new PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent();
            mySIGUARDEvents[n].invert = false;
            mySIGUARDEvents[n].refElementType = etype;
            mySIGUARDEvents[n].refElementID = refID;
            mySIGUARDEvents[n].refIncidenceKey = ekey;

            return mySIGUARDEvents;
        }
        /// <summary>
        /// Sets name and scope of the event object at 1-based position father in the server named
        /// by the selection; global picks System, otherwise VMD. False when no server has that name
        /// or father is past the end.
        /// </summary>
        public bool UpdateSIGUARDEvents_4_2ndPage(IConfigData iconfigdata, string father, string object_name, bool global,
                        string current_selection_in_lefthand_tree, bool delete_me)
        {
            string icc_id = Siemens.Energy.Siguard.Engineer.Common.Library.TreeNodeHelper.ExtractICCPServer(current_selection_in_lefthand_tree);

            foreach (PDP_CONFIGICCPServersICCPServer obj1 in iconfigdata.iccp.ICCPServer)
            {
                if (obj1.name != icc_id)
                {
                    continue;
                }

                int cntr = 0;
                foreach (PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject obj in obj1.ICCPServerData.ICCPServerEventObjects)
                {
                    ++cntr;
                    // father is parsed per object and throws FormatException if not numeric.
                    if (int.Parse(father, m_Ci) != cntr)
                    {
                        continue;
                    }

                    if (delete_me)
                    {
                        // A null refID makes DeleteSIGUARDEvents_4_2ndPage remove the whole event
                        // object; the key and type passed are not used.
                        DeleteSIGUARDEvents_4_2ndPage(iconfigdata, obj1.iccpID.ToString(m_Ci), father, tIncidenceKey.StopComm, tElementType.NoElem, null);
                    }

                    obj.objectName = object_name;
                    obj.scope = global == true ? tICCPScopeType.System : tICCPScopeType.VMD;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Finds one event in the event object at position father by element type, incidence key
        /// and the ID behind refName, then removes it or sets its invert flag.
        /// </summary>
        public bool UpdateSIGUARDEvent_4_2ndPage(IConfigData iconfigdata, string father, bool invert,
            string current_selection_in_lefthand_tree,
            tIncidenceKey ekey, tElementType etype, string refName, bool delete_me)
        {
            // refName is mapped to an ID through the ID2NAME4Events cache; Archive and PDP events
            // need no ID, so they go on when none is found.
            string refID = GetID4Name(refName, etype);
            if (refID == null && etype != tElementType.Archive && etype != tElementType.PDP)
            {
                return false;
            }
            string icc_id = Siemens.Energy.Siguard.Engineer.Common.Library.TreeNodeHelper.ExtractICCPServer(current_selection_in_lefthand_tree);

            foreach (PDP_CONFIGICCPServersICCPServer obj1 in iconfigdata.iccp.ICCPServer)
            {
                if (obj1.name != icc_id)
                {
                    continue;
                }

                int cntr = 0;
                foreach (PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject obj in obj1.ICCPServerData.ICCPServerEventObjects)
                {
                    ++cntr;
                    if (int.Parse(father, m_Ci) != cntr)
                    {
                        continue;
                    }

                    foreach(PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent myObj in obj.SIGUARDEvent)
                    {
                        if (myObj.refElementType != etype)
                        {
                            continue;
                        }
                        if (myObj.refIncidenceKey != ekey)
                        {
                            continue;
                        }
                        // Archive and PDP skip the ID test, so the first event with matching type
                        // and key is taken.
                        if (myObj.refElementID.ToString(m_Ci) != refID && etype != tElementType.Archive && etype != tElementType.PDP)
                        {
                            //-- SIGUARD Event reference ID and name must match
                            continue;
                        }
                        
                        // Passes the event's own key, type and ID, so only that event is removed,
                        // or the whole object when it is the only event.
                        if (delete_me)
                        {
                            //-- just for one SIGUARDEvent element
                            return DeleteSIGUARDEvents_4_2ndPage(iconfigdata, obj1.iccpID.ToString(m_Ci), father, myObj.refIncidenceKey, myObj.refElementType, myObj.refElementID.ToString(m_Ci));
                        }
                        // True means invert changed; asking for its current value returns false.
                        if (myObj.invert == invert)
                        {
                            return false;
                        }
                        myObj.invert = invert;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// called if Incidence2Measurement checkbox is changed and object must be an ICCP Send Object
        /// </summary>
        /// <param name="iconfigdata"></param>
        /// <param name="create"></param>
        /// <param name="refID"></param>
        /// <param name="id_center"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool UpdateICCPServerEventObject_4_1stPage(IConfigData iconfigdata, bool create, long refID, string id_center, PDP_CONFIG.tIncidenceKey key)
        {
            try
            {
                Dictionary<string, string> ICCP_1stPage_FLAGS_2_tIncidenceKey = new Dictionary<string, string>();
                ICCP_1stPage_FLAGS_2_tIncidenceKey[ICCP_1stPage_FLAGS.Min1.ToString()] = tIncidenceKey.PDPLimitLow1Violated.ToString();
                ICCP_1stPage_FLAGS_2_tIncidenceKey[ICCP_1stPage_FLAGS.Min2.ToString()] = tIncidenceKey.PDPLimitLow2Violated.ToString();
                ICCP_1stPage_FLAGS_2_tIncidenceKey[ICCP_1stPage_FLAGS.Min3.ToString()] = tIncidenceKey.PDPLimitLow3Violated.ToString();
                ICCP_1stPage_FLAGS_2_tIncidenceKey[ICCP_1stPage_FLAGS.Max1.ToString()] = tIncidenceKey.PDPLimitHigh1Violated.ToString();
                ICCP_1stPage_FLAGS_2_tIncidenceKey[ICCP_1stPage_FLAGS.Max2.ToString()] = tIncidenceKey.PDPLimitHigh2Violated.ToString();
                ICCP_1stPage_FLAGS_2_tIncidenceKey[ICCP_1stPage_FLAGS.Max3.ToString()] = tIncidenceKey.PDPLimitHigh3Violated.ToString();
                ICCP_1stPage_FLAGS_2_tIncidenceKey[ICCP_1stPage_FLAGS.OutOfService.ToString()] = tIncidenceKey.PDPOutOfService.ToString();

                // Convert.ToInt32 throws OverflowException for a refID outside the int range; the
                // catch reports and rethrows it.
                string name = this.ProjectService.DataDistributionData.GetNameOfMeasurement(Convert.ToInt32(refID));
                for(int k = 0; k < iconfigdata.iccp.ICCPServer.Count(); ++k)
                {
                    if (iconfigdata.iccp.ICCPServer[k].iccpID.ToString(ICCP_HELPER.m_Ci) != id_center)
                    {
                        continue;
                    }
                    if (iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects != null)
                    {
                        foreach (PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject obj in iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects)
                        {
                            // Only objects with exactly one event referring to refID with this key
                            // count as the existing event.
                            if (obj.SIGUARDEvent.Count() > 1)
                            {
                                continue;
                            }
                            if (obj.SIGUARDEvent.Count() != 1)
                            {
                                continue;
                            }
                            //-- else only certain Incidences are allowedd
                            if (obj.SIGUARDEvent[0].refElementID != refID)
                            {
                                continue;
                            }
                            if (obj.SIGUARDEvent[0].refIncidenceKey != key)
                            {
                                continue;
                            }
                            if (create)
                            {
                                // Already present: a create adds nothing and reports false.
                                return false;
                            }
                            // Removal goes through DeleteSIGUARDEvent_4_1stPage, which also
                            // requires element type Channel.
                            return DeleteSIGUARDEvent_4_1stPage(iconfigdata, id_center, refID.ToString(m_Ci), key, tElementType.Channel);
                        }
                    }
                    else
                    {
                        // A null list becomes empty so the append below can grow it.
                        iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects = new PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject[0];
                    }

                    if (!create)
                    {
                        // Removing an event that does not exist changes nothing and returns false.
                        return false;
                    }

                   

                    //-- duplicate Last Object and replace name id_object and ICCPKeys
                    int n = iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects.Count();
                    
                    iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects = HCloner.ResizeMe<PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject>(iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects, n + 1);
                    iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects[n] = new PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject();
                    iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects[n].iccpDataType   = tICCPDataType.Data_StateQTimeTag;
                    iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects[n].objectName     = name + @"." + key.ToString();
                    // The name is cut to 32 characters and cleaned. Example: "Feeder North
                    // Current.PDPLimitHigh1Violated" (42 characters) becomes
                    // "Feeder_North_Current_PDPLimitHig".
                    iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects[n].objectName     = Convert2ValidICCPName(iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects[n].objectName);
                    iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects[n].SIGUARDEvent   = new PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent[1];
                    iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects[n].SIGUARDEvent[0] = new PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent();
                    iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects[n].SIGUARDEvent[0].refElementID  = refID;
                    // The new object holds one Channel event with invert false, the shape the
                    // first-page delete and update methods look for.
                    iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects[n].SIGUARDEvent[0].refElementType = tElementType.Channel;
                    iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects[n].SIGUARDEvent[0].invert         = false;
                    iconfigdata.iccp.ICCPServer[k].ICCPServerData.ICCPServerEventObjects[n].SIGUARDEvent[0].refIncidenceKey = key;                    

                    return true;
                }
            }
            catch (Exception ex)
            {
                ErrorInfoHandler.Show(ex.Message + ex.StackTrace, @" Update 1st Page ");
                throw;
            }
            // Reached when no server has id_center.
            return false;
        }
        /// <summary>
        /// Adds (create) or removes (not create) the data object of kind type for measurement refID
        /// in server id_center. A create that finds a compatible object returns false; a removal
        /// that finds one deletes it by name and returns true.
        /// </summary>
        public bool CreateICCPServerObject(IConfigData iconfigdata, bool create, long refID, string id_center, ICCP_1stPage_FLAGS type)
        {
            for (int i = 0; i < iconfigdata.iccp.ICCPServer.Count(); ++i)
            {
                if (iconfigdata.iccp.ICCPServer[i].iccpID.ToString(ICCP_HELPER.m_Ci) != id_center)
                {
                    continue;
                }

                int n = 0;

                if (iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects != null)
                {
                    for (int k = 0; k < iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects.Count(); ++k)
                    {
                        if (iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[k] != null)
                        {
                            // refIDs are compared as invariant text.
                            if (iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[k].refID.ToString(ICCP_HELPER.m_Ci) != refID.ToString (m_Ci))
                            {
                                continue;
                            }

                            //-- this checks whether Analog / Spontanous messages are carrying digital values
                            //-- if not the kind of type must match that are editable in the GUI
                            switch (iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[k].refType)
                            {
                                case PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.Angle:
                                    if (type != ICCP_1stPage_FLAGS.Angle)
                                    {
                                        continue;
                                    }
                                    break;
                                case PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.Magnitude:
                                    if (type != ICCP_1stPage_FLAGS.Magnitude)
                                    {
                                        continue;
                                    }
                                    break;
                                case PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.Digital:
                                    if (type != ICCP_1stPage_FLAGS.Digital)
                                    {
                                        continue;
                                    }
                                    break;
                                case PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.Analog:
                                    if (type != ICCP_1stPage_FLAGS.Analog && type != ICCP_1stPage_FLAGS.ApplicationResultAnalog)
                                    {
                                        continue;
                                    }
                                    break;
                                default:
                                    continue;
                            }

                            //-- we found a duplicate
                            if (create)
                            {
                                return false;
                            }

                            // Deleted by refID and name, so DeleteICCPServerObject removes the
                            // first object having both.
                            DeleteICCPServerObject(iconfigdata, id_center, refID.ToString(ICCP_HELPER.m_Ci), 
                                iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[k].objectName.ToString (ICCP_HELPER.m_Ci));
                            return true;                           
                        }
                    }
                }
                if (!create)
                {
                    // Removing a missing object returns false without changes.
                    return false;
                }

                //-- based on ICCP_HELPER
                n = 0;
                if (iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects == null)
                {
                    // A null list becomes a single slot at index 0; otherwise it grows by one and
                    // n is the new last slot.
                    iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects = new PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject[1];
                    
                }
                else
                {
                    n = iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects.Count();
                    iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects = HCloner.ResizeMe<PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject>(iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects, n + 1);
                }

                iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[n] = new PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject();
                iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[n].refID = refID;
                // Flags without a case here leave refType at its default value.
                switch (type)
                {
                    case ICCP_1stPage_FLAGS.Analog:
                    case ICCP_1stPage_FLAGS.ApplicationResultAnalog:
                        iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[n].refType = PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.Analog;
                        break;
                    case ICCP_1stPage_FLAGS.Digital:
                        iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[n].refType = PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.Digital;
                        break;
                    case ICCP_1stPage_FLAGS.Magnitude:
                        iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[n].refType = PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.Magnitude;
                        break;
                    case ICCP_1stPage_FLAGS.Angle:
                        iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[n].refType = PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.Angle;
                        break;
                }

                string name = this.ProjectService.DataDistributionData.GetNameOfMeasurement(Convert.ToInt32(refID));
                switch (type)
                {
                    case ICCP_1stPage_FLAGS.ApplicationResultAnalog:
                        name += @".AR";
                        break;
                    case ICCP_1stPage_FLAGS.Analog:
                        name += @".Analog";
                        break;
                    case ICCP_1stPage_FLAGS.Digital:
                        name += @".DIG";
                        break;
                    case ICCP_1stPage_FLAGS.Magnitude:
                        name += @".MAGN";
                        break;
                    case ICCP_1stPage_FLAGS.Angle:
                        name += @".Ang";
                        break;
                }
                // New objects start as Data_RealQTimeTag with System scope, slope 1 and offset 0;
                // only slope and scope get their Specified flags here.
                iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[n].iccpDataType = PDP_CONFIG.tICCPDataType.Data_RealQTimeTag;
                iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[n].scope = PDP_CONFIG.tICCPScopeType.System;
                iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[n].slope = 1;
                iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[n].slopeSpecified = true;
                iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[n].scopeSpecified = true;

                iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[n].offset = 0;

                // Cut to 32 characters and cleaned by the application's helper instance.
                name = this.ProjectService.ApplicationConfigData.iccp_helper.Convert2ValidICCPName(name);

                iconfigdata.iccp.ICCPServer[i].ICCPServerData.ICCPServerObjects[n].objectName = name;

                break;
            }
            return false;
        }
        /// <summary>
        /// called if form fields in 212 are updated
        /// </summary>
        /// <param name="iconfigdata"></param>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="offset"></param>
        /// <param name="slope"></param>
        /// <param name="invert"></param>
        /// <param name="global"></param>
        /// <param name="flags"></param>
        /// <param name="id_center"></param>
        /// <returns></returns>
        public bool UpdateICCPServerObject(IConfigData iconfigdata, long id, string name, float offset, float slope, bool invert, bool global, ICCP_1stPage_FLAGS flags, string id_center)
        {
            bool b = false;

            Dictionary<string, string> ICCP_1stPage_FLAGS_2_tIncidenceKey = new Dictionary<string,string>();
            ICCP_1stPage_FLAGS_2_tIncidenceKey[ICCP_1stPage_FLAGS.Min1.ToString()]         = tIncidenceKey.PDPLimitLow1Violated.ToString();
            ICCP_1stPage_FLAGS_2_tIncidenceKey[ICCP_1stPage_FLAGS.Min2.ToString()]         = tIncidenceKey.PDPLimitLow2Violated.ToString();
            ICCP_1stPage_FLAGS_2_tIncidenceKey[ICCP_1stPage_FLAGS.Min3.ToString()]         = tIncidenceKey.PDPLimitLow3Violated.ToString();
            ICCP_1stPage_FLAGS_2_tIncidenceKey[ICCP_1stPage_FLAGS.Max1.ToString()]         = tIncidenceKey.PDPLimitHigh1Violated.ToString();
            ICCP_1stPage_FLAGS_2_tIncidenceKey[ICCP_1stPage_FLAGS.Max2.ToString()]         = tIncidenceKey.PDPLimitHigh2Violated.ToString();
            ICCP_1stPage_FLAGS_2_tIncidenceKey[ICCP_1stPage_FLAGS.Max3.ToString()]         = tIncidenceKey.PDPLimitHigh3Violated.ToString();
            ICCP_1stPage_FLAGS_2_tIncidenceKey[ICCP_1stPage_FLAGS.OutOfService.ToString()] = tIncidenceKey.PDPOutOfService.ToString();
            
            foreach (PDP_CONFIGICCPServersICCPServer obj in iconfigdata.iccp.ICCPServer)
            {
                if (obj.iccpID.ToString(ICCP_HELPER.m_Ci) != id_center)
                {
                    continue;
                }
                // Value kinds edit a data object; any other flag edits single-event objects
                // through the map below.
                switch (flags)
                {
                    case ICCP_1stPage_FLAGS.Magnitude:
                    case ICCP_1stPage_FLAGS.Angle:
                    case ICCP_1stPage_FLAGS.Digital:
                    case ICCP_1stPage_FLAGS.Analog:
                    case ICCP_1stPage_FLAGS.ApplicationResultAnalog:

                        foreach (PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject myObj in obj.ICCPServerData.ICCPServerObjects)
                        {
                            if (myObj == null)
                            {
                                continue;
                            }
                            // Only a ref type that agrees with flags sets b. A NONE ref type is
                            // taken as Analog; Analog and application result objects both have
                            // the Analog ref type.
                            if (myObj.refID == id)
                            {
                                if (myObj.refType == PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.Magnitude)
                                {
                                    if (flags == ICCP_1stPage_FLAGS.Magnitude)
                                    {
                                        b = true;
                                    }
                                }
                                else
                                    if (myObj.refType == PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.Angle)
                                {
                                    if (flags == ICCP_1stPage_FLAGS.Angle)
                                    {
                                        b = true;
                                    }
                                }
                                else if (myObj.refType == PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.Digital)
                                {
                                    if (flags == ICCP_1stPage_FLAGS.Digital)
                                    {
                                        b = true;
                                    }
                                }
                                //-- let unset value "NONE" be treated as analog value
                                else if (myObj.refType == PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.NONE || myObj.refType == PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.Analog)
                                {
                                    if (flags == ICCP_1stPage_FLAGS.Analog || flags == ICCP_1stPage_FLAGS.ApplicationResultAnalog)
                                    {
                                        b = true;
                                    }
                                }                                
                            }
                            // The first object that sets b receives every field with its Specified
                            // flag, and the method returns.
                            if (b)
                            {
                                myObj.objectName  = name; 
                                myObj.offset      = offset; 
                                myObj.offsetSpecified = true;
                                myObj.slope       = slope; 
                                myObj.slopeSpecified = true;
                                myObj.invert      = invert; 
                                myObj.invertSpecified = true;
                                myObj.scope       = global == true ? tICCPScopeType.System : tICCPScopeType.VMD;
                                myObj.scopeSpecified = true;
                                return true;
                            }
                        }
                        // Inside the switch, continue moves on to the next server, so value kinds
                        // never reach the event objects.
                        continue;
                    default:
                        break;
                }
                //-- should take into accont a SIGUARDEvent which invertws the [] signals in any flavour
                //if measurement element id is in SIGUARDEvents, things become more complicated  
                foreach (PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject myObj in obj.ICCPServerData.ICCPServerEventObjects)
                {
                    if (myObj.SIGUARDEvent.Count() > 1)
                    {
                        continue;
                    }
                    if (myObj.SIGUARDEvent.Count() != 1)
                    {
                        continue;
                    }
                    //-- else only certain Incidences are allowedd
                    if (myObj.SIGUARDEvent[0].refElementID != id)
                    {
                        continue;
                    }
                    // Only the seven limit and out-of-service flags are in the map. Any other flag
                    // matches no event object.
                    string key;
                    if (!ICCP_1stPage_FLAGS_2_tIncidenceKey.TryGetValue(flags.ToString(), out key) || myObj.SIGUARDEvent[0].refIncidenceKey.ToString() != key)
                    {
                        continue;
                    }
                    // Every matching event object is updated, not only the first; the name is
                    // stored as given.
                    myObj.objectName        = name;
                    myObj.SIGUARDEvent[0].invert = invert;
                    myObj.scope             = global == true ? tICCPScopeType.System : tICCPScopeType.VMD;
                    myObj.scopeSpecified    = true;
                }
            }
            return true;
        }
        /// <summary>
        /// Applies a flag set from the first page to measurement refID: creates or removes data
        /// objects by kind, then one single-event object per out-of-service and limit flag.
        /// </summary>
        public bool UpdateICCPServerObject(IConfigData iconfigdata, ICCP_1stPage_FLAGS flags, long refID, string id_center)
        {
            // (flags & X) == X holds when every bit of X is set in flags.
            bool b = ((flags & ICCP_1stPage_FLAGS.Digital) == ICCP_1stPage_FLAGS.Digital);
            // Digital, Analog and ApplicationResultAnalog are tested in that order, and only the
            // first one set is handled; each is only created here, never removed.
            if (b)
            {
                //================================
                //-- Digital Objects
                //================================
                CreateICCPServerObject(iconfigdata, b, refID, id_center, ICCP_1stPage_FLAGS.Digital);
            }
            else if ((flags & ICCP_1stPage_FLAGS.Analog) == ICCP_1stPage_FLAGS.Analog)
            {
                //================================
                //-- Real Values - Analog
                //================================
                CreateICCPServerObject(iconfigdata, true, refID, id_center, ICCP_1stPage_FLAGS.Analog);
            }
            else if ((flags & ICCP_1stPage_FLAGS.ApplicationResultAnalog) == ICCP_1stPage_FLAGS.ApplicationResultAnalog)
            {
                //================================
                //-- Real Values - Application Result
                //================================
                CreateICCPServerObject(iconfigdata, true, refID, id_center, ICCP_1stPage_FLAGS.ApplicationResultAnalog);
            }
            else
            {
                //================================
                //-- Real Values - Magnitude
                //================================                
                bool bMagnitude = ((flags & ICCP_1stPage_FLAGS.Magnitude) == ICCP_1stPage_FLAGS.Magnitude);
                // None of those set: Magnitude and Angle are each created when their bit is set
                // and removed when it is clear.
                CreateICCPServerObject(iconfigdata, bMagnitude, refID, id_center, ICCP_1stPage_FLAGS.Magnitude);

                //================================                
                //-- Real Values - Angle
                //================================
                bool bAngle = ((flags & ICCP_1stPage_FLAGS.Angle) == ICCP_1stPage_FLAGS.Angle);
                CreateICCPServerObject(iconfigdata, bAngle, refID, id_center, ICCP_1stPage_FLAGS.Angle);
            }
            
            //-- for out of service by default false
            bool b2 = false;

            //================================
            //-- Normal -> out of service
            //================================
            b2 = (flags & ICCP_1stPage_FLAGS.OutOfService) == ICCP_1stPage_FLAGS.OutOfService;
            // The out-of-service event is kept in step with its flag for every kind.
            UpdateICCPServerEventObject_4_1stPage(iconfigdata, b2, refID, id_center, tIncidenceKey.PDPOutOfService);
            // Digital measurements stop here, and their limit events are left untouched.
            if (b)      //-- for Digital Message, these bacic flags are enough !!!
            {
                return true;
            }
            
            //================================
            //-- Normal -> Limit Violated
            //================================
            b2 = (flags & ICCP_1stPage_FLAGS.Min1) == ICCP_1stPage_FLAGS.Min1;
            // Each limit flag adds its event when set and removes an existing one when clear; e.g.
            // Min1 set and Max1 clear add PDPLimitLow1Violated and drop PDPLimitHigh1Violated.
            UpdateICCPServerEventObject_4_1stPage(iconfigdata, b2, refID, id_center, tIncidenceKey.PDPLimitLow1Violated);

            b2 = (flags & ICCP_1stPage_FLAGS.Min2) == ICCP_1stPage_FLAGS.Min2;
            UpdateICCPServerEventObject_4_1stPage(iconfigdata, b2, refID, id_center, tIncidenceKey.PDPLimitLow2Violated);

            b2 = (flags & ICCP_1stPage_FLAGS.Min3) == ICCP_1stPage_FLAGS.Min3;
            UpdateICCPServerEventObject_4_1stPage(iconfigdata, b2, refID, id_center, tIncidenceKey.PDPLimitLow3Violated);

            b2 = (flags & ICCP_1stPage_FLAGS.Max1) == ICCP_1stPage_FLAGS.Max1;
            UpdateICCPServerEventObject_4_1stPage(iconfigdata, b2, refID, id_center, tIncidenceKey.PDPLimitHigh1Violated);

            b2 = (flags & ICCP_1stPage_FLAGS.Max2) == ICCP_1stPage_FLAGS.Max2;
            UpdateICCPServerEventObject_4_1stPage(iconfigdata, b2, refID, id_center, tIncidenceKey.PDPLimitHigh2Violated);

            b2 = (flags & ICCP_1stPage_FLAGS.Max3) == ICCP_1stPage_FLAGS.Max3;
            UpdateICCPServerEventObject_4_1stPage(iconfigdata, b2, refID, id_center, tIncidenceKey.PDPLimitHigh3Violated);


            // The results of the calls are not checked; true is always returned.
            return true;
        }
    }
}
