/*
 * Turns ISD network-split events from an event container into zone records. ProcessEvents walks
 * every event list in the container and keeps the ISD element events whose incidence is an actual
 * network split. It hands each raw message to ParseMessage, which cuts the text at each "ZONE="
 * marker. Each zone segment yields one IsdZoneData with eSplit quality and the channel ids that
 * EventMessageProcessHelper pulls out.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public class EventIsdMessageProcessor
    {
        public EventIsdMessageProcessor()
        {
        }

        /// <summary>
        /// A null container gives an empty list. Results keep the container's iteration order, then
        /// the order of events within each list.
        /// </summary>
        public List<IsdZoneData> ProcessEvents(IxEventDataContainer container)
        {
            List<IsdZoneData> ZoneDataList = new List<IsdZoneData>();

            if (container != null)
            {

                foreach (KeyValuePair<long, List<IxEventData>> keyPair in container.Events())
                {
                    foreach (IxEventData item in keyPair.Value)
                    {
                        if (item.ElementType == eEventElement.eISD)
                        {
                            if (item.Incidence != eEventIncidence.eISD
                                && item.Incidence != eEventIncidence.eISDError
                                && item.Incidence != eEventIncidence.eISDStopOnError)
                            {
                                // Of the incidences left by the check above, only the actual
                                // network split is parsed; all other ISD incidences are dropped.
                                if (item.Incidence == eEventIncidence.eISDActualNetworkSplit)
                                {
                                    List<IsdZoneData> tmpZoneData = ParseMessage(item.RawMessage, eIsdQuality.eSplit);

                                    ZoneDataList.AddRange(tmpZoneData);
                                }
                            }
                        }
                    }
                }
            }

            return ZoneDataList;
        }

        private List<IsdZoneData> ParseMessage(string Message, eIsdQuality Quality)
        {
            List<IsdZoneData> list = new List<IsdZoneData>();

            string[] localSplit;
            // Example: "X ZONE=3 id=10 id=11 ZONE=4 id=12" splits into "X ", "3 id=10 id=11 " and
            // "4 id=12". The leading header segment is skipped, which gives zone 3 with ids 10 and
            // 11 and zone 4 with id 12.
            localSplit = Message.Split(new string[] { "ZONE=" }, StringSplitOptions.None);

            int zoneId = 0;
            foreach (var item in localSplit)
            {
                if (item != localSplit[0])
                {
                    // A segment whose first space-separated token is not an int, such as "ZONE=A1
                    // ...", produces no zone.
                    if (int.TryParse(item.Split(new string[] { " " }, StringSplitOptions.None)[0], out zoneId))
                    {
                        List<long> liMeasurements = EventMessageProcessHelper.ParseZoneTextForChannelIds(item);
                        IsdZoneData zone = new IsdZoneData(zoneId, Quality, liMeasurements);

                        list.Add(zone);
                    }
                }
            }

            return list;
        }
    }
}
