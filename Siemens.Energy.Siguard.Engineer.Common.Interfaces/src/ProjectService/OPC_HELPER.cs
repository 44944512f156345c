using System;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using System.Globalization;
using Siemens.Energy.Siguard.Engineer.Common;
using Siemens.Energy.Siguard.Engineer.ProjectService;

namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
    /// <summary>
    /// The class which permits access to the essential operations 
    /// of configuration of OPC for the IConfigData object
    /// in the special context of Siguard
    /// </summary>
    public sealed class OPC_HELPER : XSD_HELPER
    {
        /// <summary>
        /// XML element name under which this helper's data is registered in the tag table;
        /// Create2Tables keys it by the runtime type name.
        /// </summary>
        public static string keTag = "OPCDAServers";

        /// <summary>
        /// Create tables.
        /// </summary>
        protected override void Create2Tables()
        {
            base.Create2Tables();
            // Guarded so that repeated calls leave existing entries in the shared tables untouched
            // instead of throwing on a duplicate key.
            if (!type_table.ContainsKey(this.GetType().ToString()))
                type_table.Add(this.GetType().ToString(), typeof(PDP_CONFIG.PDP_CONFIGOPCDAServers));
            if (!tag_table.ContainsKey(this.GetType().ToString()))
                tag_table.Add(this.GetType().ToString(), keTag);
        }

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public OPC_HELPER() : base() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="iconfigdata">The important ConfigData object</param>
        /// <param name="XmlConfig">The file name of the Xml File (ProjectFormat) where the OPC-specific data is read.</param>
        public OPC_HELPER(IConfigData iconfigdata, String XmlConfig) : base(iconfigdata, XmlConfig) { }

        /// <summary>
        /// Removes all OPC data from ConfigData
        /// </summary>
        /// <param name="iconfigdata">The interesting IConfigData object</param>
        public void DeleteOPC(IConfigData iconfigdata)
        {
            iconfigdata.opc = null;
        }

        /// <summary>
        /// Removes a measurement from OPC server.
        /// </summary>
        /// <param name="iconfigdata">The interesting IConfigData object</param>
        /// <param name="id">the refID of the measurement</param>
        /// <returns>true, if OPC configuration is available</returns>
        public bool DeleteOPCMeasurement(IConfigData iconfigdata, long id)
        {
            if (iconfigdata.opc == null)
                return false;

            if (iconfigdata.opc.OPCDAServer == null)
                return false;

            if (iconfigdata.opc.OPCDAServer.OPCDAItems == null)
                return false;

            int i = -1;
            // i tracks the position of the current item, because the array is compacted by index
            // once the match is found.
            foreach (PDP_CONFIG.PDP_CONFIGOPCDAServersOPCDAServerOPCDAItem item in iconfigdata.opc.OPCDAServer.OPCDAItems)
            {
                i++;
                if (item != null && item.refID == id)
                {
                    var n = iconfigdata.opc.OPCDAServer.OPCDAItems.Count();
                    // Shifts every later item one slot left, e.g. removing index 1 of 4 copies
                    // items 2 and 3 into slots 1 and 2. Only the first matching refID is removed.
                    for (int j = i; j < n - 1; j++)
                        iconfigdata.opc.OPCDAServer.OPCDAItems[j] = iconfigdata.opc.OPCDAServer.OPCDAItems[j + 1].DeepCopy();
                    iconfigdata.opc.OPCDAServer.OPCDAItems[n - 1] = null;
                    // The array shrinks by one, so removing the only item leaves a zero-length
                    // array rather than null.
                    iconfigdata.opc.OPCDAServer.OPCDAItems = iconfigdata.opc.OPCDAServer.OPCDAItems.ResizeMe(n - 1);
                    return true;
                }
            }

            // Also reached when no item carries the refID, so false does not only mean the
            // configuration is missing.
            return false;
        }

        /// <summary>
        /// Does the configData object contains OPC settings?
        /// </summary>
        /// <returns>true, if OPC configuration is available</returns>
        public bool IsInitialized(IConfigData iconfigdata)
        {
            // Both levels must exist; an OPCDAServer with a null item array still counts as
            // initialized.
            if (iconfigdata.opc == null)
                return false;

            if (iconfigdata.opc.OPCDAServer == null)
                return false;

            return true;
        }

        /// <summary>
        /// Update the OPC settings.
        /// </summary>
        /// <param name="iconfigdata">the important ConfigData object</param>
        /// <param name="name">The Name of the OPC-Server</param>
        /// <returns>true</returns>
        public bool UpdateOPCServerData(IConfigData iconfigdata, String name, String port)
        {
            if (iconfigdata.opc == null)
                iconfigdata.opc = new PDP_CONFIG.PDP_CONFIGOPCDAServers();

            // Defaults, fresh unique IDs and a one-slot empty item array are set only on first
            // creation. A later call keeps the IDs and items and replaces just name and port.
            if (iconfigdata.opc.OPCDAServer == null)
            {
                iconfigdata.opc.name = "Siguard OPC";
                iconfigdata.opc.opcdaID = this.ProjectService.GetUniqueId().ToString(CultureInfo.InvariantCulture);
                iconfigdata.opc.OPCDAServer = new PDP_CONFIG.PDP_CONFIGOPCDAServersOPCDAServer();
                iconfigdata.opc.OPCDAServer.name = "OPC for Siguard";
                iconfigdata.opc.OPCDAServer.opcdaID = this.ProjectService.GetUniqueId().ToString(CultureInfo.InvariantCulture);
                // A one-element array whose slot is null marks "no items yet";
                // UpdateOPCMeasurement fills that slot instead of growing the array.
                iconfigdata.opc.OPCDAServer.OPCDAItems = new PDP_CONFIG.PDP_CONFIGOPCDAServersOPCDAServerOPCDAItem[1];
                iconfigdata.opc.OPCDAServer.port = "200";
            }

            // A null name or port is stored as null, overwriting the defaults set above.
            iconfigdata.opc.OPCDAServer.name = name?.Trim();
            iconfigdata.opc.OPCDAServer.port = port?.Trim();
            // Saved here, unlike UpdateOPCMeasurement and DeleteOPCMeasurement, which leave saving
            // to the caller.
            iconfigdata.SaveChanges();
            return true;
        }

        /// <summary>
        /// Update the OPC settings for a measurement.
        /// </summary>
        /// <param name="iconfigdata">The important ConfigData object</param>
        /// <param name="id">The refID of the measurement</param>
        /// <param name="invert">should the value be inverted for OPC?</param>
        /// <returns>true, if OPC measurement could be updated</returns>
        public bool UpdateOPCMeasurement(IConfigData iconfigdata, long id, bool invert)
        {
            if (iconfigdata.opc == null)
                iconfigdata.opc = new PDP_CONFIG.PDP_CONFIGOPCDAServers();

            // This path creates the server with a fixed ID and name, not a unique ID, and leaves
            // the outer name and opcdaID unset.
            if (iconfigdata.opc.OPCDAServer == null)
            {
                iconfigdata.opc.OPCDAServer = new PDP_CONFIG.PDP_CONFIGOPCDAServersOPCDAServer();
                iconfigdata.opc.OPCDAServer.name = "OPCName";
                iconfigdata.opc.OPCDAServer.opcdaID = "0";
                iconfigdata.opc.OPCDAServer.OPCDAItems = new PDP_CONFIG.PDP_CONFIGOPCDAServersOPCDAServerOPCDAItem[1];
                iconfigdata.opc.OPCDAServer.port = "200";
            }

            // Reached only when the server already existed with a null item array; it gets the
            // one-slot placeholder array, which the item then fills.
            if (iconfigdata.opc.OPCDAServer.OPCDAItems == null)
                iconfigdata.opc.OPCDAServer.OPCDAItems = new PDP_CONFIG.PDP_CONFIGOPCDAServersOPCDAServerOPCDAItem[1];

            foreach (PDP_CONFIG.PDP_CONFIGOPCDAServersOPCDAServerOPCDAItem item in iconfigdata.opc.OPCDAServer.OPCDAItems)
            {
                // The scan stops at the first null slot, which is only expected in the placeholder
                // array of length one.
                if (item == null)
                    break;
                if (item.refID == id)
                {
                    item.invertSpecified = true;
                    item.invert = invert;
                    return true;
                }
            }

            int n = 0;
            n = iconfigdata.opc.OPCDAServer.OPCDAItems.Count();
            // The placeholder slot is reused, so the first item lands at index 0 in an array of
            // length 1. Otherwise the array grows by one and the item goes into the new last slot.
            if ((n == 1) && (iconfigdata.opc.OPCDAServer.OPCDAItems[0] == null))
                n = 0; // Array exists, but the single element is not initialized
            else
                iconfigdata.opc.OPCDAServer.OPCDAItems = iconfigdata.opc.OPCDAServer.OPCDAItems.ResizeMe(n + 1);
            iconfigdata.opc.OPCDAServer.OPCDAItems[n] = new PDP_CONFIG.PDP_CONFIGOPCDAServersOPCDAServerOPCDAItem();
            iconfigdata.opc.OPCDAServer.OPCDAItems[n].refID = id;
            iconfigdata.opc.OPCDAServer.OPCDAItems[n].invertSpecified = true;
            iconfigdata.opc.OPCDAServer.OPCDAItems[n].invert = invert;
            return true;
        }
    }
}
