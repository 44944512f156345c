using System;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common;
using System.Globalization;

namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
    /// <summary>
    /// The class which permits access to the essential operations 
    /// of configuration of Statistics for the IConfigData object
    /// in the special context of Siguard
    /// </summary>
    public sealed class STATISTICS_HELPER : XSD_HELPER
    {
        /// <summary>
        /// XML element name under which statistics data is registered in the tag table.
        /// </summary>
        public static string keTag = "StatisticObjects";
        private static CultureInfo m_Ci = CultureInfo.InvariantCulture;
        /// <summary>
        /// Default report rate written into every new statistics block, kept as a string as the
        /// configuration stores it.
        /// </summary>
        private const string repRate = "-60";

        /// <summary>
        /// Create tables.
        /// </summary>
        protected override void Create2Tables()
        {
            base.Create2Tables();
            if (!type_table.ContainsKey(this.GetType().ToString()))
                type_table.Add(this.GetType().ToString(), typeof(PDP_CONFIG.PDP_CONFIGStatisticObjects));
            if (!tag_table.ContainsKey(this.GetType().ToString()))
                tag_table.Add(this.GetType().ToString(), keTag);
        }

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public STATISTICS_HELPER() : base() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="iconfigdata">The important ConfigData object</param>
        /// <param name="XmlConfig">The file name of the Xml File (ProjectFormat) where the Statistics-specific data is read.</param>
        public STATISTICS_HELPER(IConfigData iconfigdata, String XmlConfig) : base(iconfigdata, XmlConfig) 
        { 
        }

        /// <summary>
        /// Create the complete Statistics system.
        /// </summary>
        /// <param name="ic">configData object</param>
        /// <returns>true, statistics system has been created</returns>
        public bool createStatisticBlocks(IConfigData ic)
        {
            bool created = false;
            // The bound is inclusive, so NoPMUDevs is used as the highest valid index, not as a
            // count. Returns true if any device got or already had a block.
            for (int i = 0; i <= ic.NoPMUDevs; i++)
                created |= checkStatisticsBlock((short)i, ic.PMUDevs[i].name, true, ic);
            return created;
        }

        /// <summary>
        /// Check if Statistics have been attached to this PMU Device
        /// </summary>
        /// <param name="idxPMUDev">index of PMU Device</param>
        /// <param name="name">PMU device name</param>
        /// <param name="enforce_creation">Create a Statistics element if it is missing.</param>
        /// <param name="cd">configData object</param>
        /// <returns>true, statistics information is associated</returns>
        public bool checkStatisticsBlock(short idxPMUDev, String name, bool enforce_creation, IConfigData cd)
        {
            int i = idxPMUDev;
            // Only the upper bound is checked; the index is expected to be non-negative.
            if (idxPMUDev > cd.NoPMUDevs)
                return false; // PMU Device does not exist?

            // An existing block is left untouched and counts as success, even if it lacks some
            // statistic types.
            if (cd.PMUDevs[i].Statistic == null)
            {
                if (enforce_creation)
                {
                    cd.PMUDevs[i].Statistic = new PDP_CONFIG.PDP_CONFIGPMUDeviceStatistic();
                    cd.PMUDevs[i].Statistic.repRate = repRate;
                    if (cd.PMUDevs[i].Statistic.RefSObject == null)
                        cd.PMUDevs[i].Statistic.RefSObject = new PDP_CONFIG.PDP_CONFIGPMUDeviceStatisticRefSObject[1];

                    int j;
                    // One reference and one statistics measurement is created per enum value, each
                    // with a fresh unique ID. The same ID links the device reference to the
                    // measurement.
                    foreach (PDP_CONFIG.tRefTypeStatistics rs in Enum.GetValues(typeof(PDP_CONFIG.tRefTypeStatistics)))
                    {
                        // The array starts with one null slot. The first pass reuses it, and later
                        // passes append, so with six types the array ends at length 6.
                        j = cd.PMUDevs[i].Statistic.RefSObject.Count();
                        if (cd.PMUDevs[i].Statistic.RefSObject[j - 1] != null)
                            cd.PMUDevs[i].Statistic.RefSObject = cd.PMUDevs[i].Statistic.RefSObject.ResizeMe(j + 1);
                        else
                            j--; // reuse last element; was fresh created
                        cd.PMUDevs[i].Statistic.RefSObject[j] = new PDP_CONFIG.PDP_CONFIGPMUDeviceStatisticRefSObject();
                        cd.PMUDevs[i].Statistic.RefSObject[j].statisticType = rs;
                        cd.PMUDevs[i].Statistic.RefSObject[j].refID = this.ProjectService.GetUniqueId();
                        createStatisticObject(cd.PMUDevs[i].Statistic.RefSObject[j].refID, name, rs, cd);
                    }
                    return true;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get the repRate value (global).
        /// </summary>
        /// <param name="idxPMUDev">index of PMU Device</param>
        /// <param name="cd">configData object</param>
        /// <returns>report rate specification of statistic measurements</returns>
        public String getStatisticsBlockRepRate(short idxPMUDev, IConfigData cd)
        {
            // Yields null both for an index past the array and for a device without statistics.
            if (cd.PMUDevs.Length > idxPMUDev && cd.PMUDevs[idxPMUDev].Statistic != null)
            {
                return cd.PMUDevs[idxPMUDev].Statistic.repRate;
            }
            return null;
        }

        /// <summary>
        /// Get the refid of the measurement in question.
        /// </summary>
        /// <param name="idxPMUDev">index of PMU Device</param>
        /// <param name="refTypeEnum">the statistics measurement in question</param>
        /// <param name="cd">configData object</param>
        /// <returns>refID of the referenced measurement, otherwise return null</returns>
        public String getStatisticsBlockrefID(short idxPMUDev, PDP_CONFIG.tRefTypeStatistics refTypeEnum, IConfigData cd)
        {
            if (cd.PMUDevs.Length > idxPMUDev && cd.PMUDevs[idxPMUDev].Statistic != null)
            {
                foreach (PDP_CONFIG.PDP_CONFIGPMUDeviceStatisticRefSObject rs in cd.PMUDevs[idxPMUDev].Statistic.RefSObject)
                {
                    // Returns the first reference of that type; a null entry in RefSObject would
                    // throw here.
                    if (rs.statisticType == refTypeEnum)
                        return rs.refID.ToString(m_Ci);
                }
            }
            return null;
        }

        /// <summary>
        /// Check existence of a statistics measurement.
        /// </summary>
        /// <param name="idxPMUDev">index of PMU Device</param>
        /// <param name="refTypeEnum">the statistics measurement in question</param>
        /// <param name="cd">configData object</param>
        /// <returns>true, if the desired measurement exists within the referenced statistics collection.</returns>
        public bool checkStatisticsObject(short idxPMUDev, PDP_CONFIG.tRefTypeStatistics refTypeEnum, IConfigData cd)
        {
            bool status = false;
            if (cd.PMUDevs.Length > idxPMUDev)
            {
                if (cd.PMUDevs[idxPMUDev].Statistic == null)
                    return status;
                // A zero-length array is answered early, but a null RefSObject array would throw
                // on Count().
                if (cd.PMUDevs[idxPMUDev].Statistic.RefSObject.Count() == 0)
                    return status;
                for (int i = 0; i < cd.PMUDevs[idxPMUDev].Statistic.RefSObject.Count(); i++)
                {
                    if (cd.PMUDevs[idxPMUDev].Statistic.RefSObject[i].statisticType == refTypeEnum)
                        return true;
                }
            }
            return status;
        }

        /// <summary>
        /// Create one measurement instance.
        /// </summary>
        /// <param name="id">refID of the measurement</param>
        /// <param name="name">The name of the PMU device</param>
        /// <param name="type">What is the measurement all about?</param>
        /// <param name="ic">The configData object</param>
        public bool createStatisticObject(Int64 id, String name, PDP_CONFIG.tRefTypeStatistics type, IConfigData ic)
        {
            String type_name = "";
            switch (type)
            {
                case PDP_CONFIG.tRefTypeStatistics.CountOfReceivedFrames:
                    type_name = " count of received frames";
                    break;
                case PDP_CONFIG.tRefTypeStatistics.CountOfReceiveErrors:
                    type_name = " count of receive errors";
                    break;
                case PDP_CONFIG.tRefTypeStatistics.CountOfTelegramErrors:
                    type_name = " count of telegram errors";
                    break;
                case PDP_CONFIG.tRefTypeStatistics.CountOfTimeStampErrors:
                    type_name = " count of timestamp errors";
                    break;
                case PDP_CONFIG.tRefTypeStatistics.CountOfTimeStampWindowError:
                    type_name = " count of timestamp window error";
                    break;
                case PDP_CONFIG.tRefTypeStatistics.Latency:
                    type_name = " latency";
                    break;
                default:
                    type_name = "Error";
                    break;
            }

            // A new collection starts with one null slot, which the next step reuses for the first
            // item.
            if (ic.statistics == null)
            {
                ic.statistics = new PDP_CONFIG.PDP_CONFIGStatisticObjects();
                ic.statistics.Items = new PDP_CONFIG.tTypifiedMeasurement[1];
            }

            // If the last slot is already filled, the array grows by one and k points at the new
            // slot. If it is null, k steps back onto it.
            int k = ic.statistics.Items.Count();
            if (k != 0)
            {
                if (ic.statistics.Items[k - 1] != null)
                    ic.statistics.Items = ic.statistics.Items.ResizeMe(k + 1);
                else
                    k--;
            }

            // The last element in the measurement list should contain the new element
            ic.statistics.Items = ic.statistics.Items.ResizeMe(k + 1);
            PDP_CONFIG.PDP_CONFIGStatisticObjectsStatisticAnalog a_mess = new PDP_CONFIG.PDP_CONFIGStatisticObjectsStatisticAnalog();
            a_mess.archive = true; // Instead of migration aid here the target value
            a_mess.id = id;
            // A name that already starts with "PMUDevice" is taken as the full measurement name
            // and gets no type suffix.
            if (name.IndexOf("PMUDevice") == 0)
                a_mess.name = name;
            else
                a_mess.name = "PMUDevice " + name + " " + type_name;
            // Only latency carries a time unit; all counters are unitless.
            if (type == PDP_CONFIG.tRefTypeStatistics.Latency)
                a_mess.refUnitTypeID = ic.UT.GetUnitTypeId4Name("Time").ToString(m_Ci);
            else
                a_mess.refUnitTypeID = ic.UT.GetUnitTypeId4Name("noUnit").ToString(m_Ci);

            ic.statistics.Items[k] = a_mess;

            return true;
        }

        /// <summary>
        /// Update the name of a measurement object.
        /// </summary>
        /// <param name="id">The refID to locate the element in writing procedure</param>
        /// <param name="pmuDevName">The name of the PMU device</param>
        /// <param name="type">The type of the measurement</param>
        /// <param name="ic">The configData object</param>
        private void UpdateStatisticObject(Int64 id, String pmuDevName, PDP_CONFIG.tRefTypeStatistics type, IConfigData ic)
        {
            String type_name = "";
            switch (type)
            {
                case PDP_CONFIG.tRefTypeStatistics.CountOfReceivedFrames:
                    type_name = " count of received frames";
                    break;
                case PDP_CONFIG.tRefTypeStatistics.CountOfReceiveErrors:
                    type_name = " count of receive errors";
                    break;
                case PDP_CONFIG.tRefTypeStatistics.CountOfTelegramErrors:
                    type_name = " count of telegram errors";
                    break;
                case PDP_CONFIG.tRefTypeStatistics.CountOfTimeStampErrors:
                    type_name = " count of timestamp errors";
                    break;
                case PDP_CONFIG.tRefTypeStatistics.CountOfTimeStampWindowError:
                    type_name = " count of timestamp window error";
                    break;
                case PDP_CONFIG.tRefTypeStatistics.Latency:
                    type_name = " latency";
                    break;
                default:
                    type_name = "Error";
                    break;
            }

            // Matches on the measurement id, which equals the refID stored in the device's
            // RefSObject entry. Only the first match is renamed.
            for (int k=0;k<ic.statistics.Items.Length;k++)
            {
                if (ic.statistics.Items[k].id == id)
                {
                    // Always rebuilds the full name, dropping any custom name that
                    // createStatisticObject kept as given.
                    ic.statistics.Items[k].name = "PMUDevice " + pmuDevName + " " + type_name;
                    return;
                }
            }

        }

        /// <summary>
        /// Update the name of a measurement object.
        /// </summary>
        /// <param name="idx">The index of the PMU device</param>
        /// <param name="oldName">The previous name of the PMU device</param>
        /// <param name="newName">The current name of the PMU device</param>
        /// <param name="cd">The configData object</param>
        public void UpdateStatisticPmuDevName(int idx, String oldName, String newName, IConfigData cd)
        {
            // Internal unique ID for all cases are updated
            if (cd.PMUDevs[idx].Statistic != null)
            {
                // oldName is not used; each measurement is found by refID and renamed from newName
                // and its statistic type.
                for (int i = 0; i < cd.PMUDevs[idx].Statistic.RefSObject.Length;i++)
                {
                    UpdateStatisticObject(cd.PMUDevs[idx].Statistic.RefSObject[i].refID, newName, cd.PMUDevs[idx].Statistic.RefSObject[i].statisticType, cd);
                }
            }
        }

    }


}
