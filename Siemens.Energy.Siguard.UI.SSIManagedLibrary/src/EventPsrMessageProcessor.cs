/*
 * Turns PSR power-swing events into PsrData records using two lookup tables supplied by SetConfig.
 * ProcessEvents keeps the PSR element events that have one of the four power-swing incidences and
 * maps each element id, a mode id, to a job id. It then maps the job id to that job's input
 * measurement ids. The incidence is converted to the matching quality and paired with a copy of
 * those ids. SetConfig should run before ProcessEvents; until then both tables are empty and no
 * records are produced.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public class EventPsrMessageProcessor
    {
        private CultureInfo m_Ci = CultureInfo.InvariantCulture;

        // PsrModeJobRef (KEY=PsrModeId, VALUE=PsrJobId)
        private Dictionary<long, long> m_PsrModeJobRef = new Dictionary<long, long>();

        // PsrJobInputMeasurement (KEY=PsrJobId, VALUE=MeasurementId[])
        private Dictionary<long, long[]> m_PsrJobInputMeasurement = new Dictionary<long, long[]>();


        public EventPsrMessageProcessor()
        {
        }

        /// <summary>
        /// Stores the given dictionaries themselves, so later changes made by the caller show up in
        /// processing. Both must be non-null once a PSR power-swing event is processed, because
        /// ContainsKey is called on them.
        /// </summary>
        public void SetConfig(Dictionary<long, long> psrModeJobRef, Dictionary<long, long[]> psrJobInputMeasurement)
        {
            m_PsrModeJobRef = psrModeJobRef;
            m_PsrJobInputMeasurement = psrJobInputMeasurement;
        }

        /// <summary>
        /// Only the four power-swing incidences map to a quality, and any other incidence yields
        /// eNone. ProcessEvents never reaches the eNone case, because it filters to those four
        /// incidences first.
        /// </summary>
        private ePsrQuality ConvertPsrIncidenceToQuality(eEventIncidence incidence)
        {
            ePsrQuality quality = ePsrQuality.eNone;

            switch (incidence)
            {
                case eEventIncidence.ePSRNotifiedPowerSwing:
                    quality = ePsrQuality.eNotifiedPowerSwing;
                    break;
                case eEventIncidence.ePSRDistinctPowerSwing:
                    quality = ePsrQuality.eDistinctPowerSwing;
                    break;
                case eEventIncidence.ePSRCriticalPowerSwing:
                    quality = ePsrQuality.eCriticalPowerSwing;
                    break;
                case eEventIncidence.ePSRUndampedCriticalPowerSwing:
                    quality = ePsrQuality.eUndampedCriticalPowerSwing;
                    break;
            }            
            return quality;
        }

        /// <summary>
        /// A null container gives an empty list. Events whose mode id or job id is missing from the
        /// tables are left out of the result.
        /// </summary>
        public List<IPsrData> ProcessEvents(IxEventDataContainer container)
        {
            List<IPsrData> ZoneDataList = new List<IPsrData>();            

            if (container != null)
            {
                foreach (KeyValuePair<long, List<IxEventData>> keyPair in container.Events())
                {
                    foreach (IxEventData item in keyPair.Value)
                    {
                        if (item.ElementType == eEventElement.ePSR)
                        {
                            if (eEventIncidence.ePSRNotifiedPowerSwing == item.Incidence
                            || eEventIncidence.ePSRDistinctPowerSwing == item.Incidence
                            || eEventIncidence.ePSRCriticalPowerSwing == item.Incidence
                            || eEventIncidence.ePSRUndampedCriticalPowerSwing == item.Incidence)
                            {
                                if (m_PsrModeJobRef.ContainsKey(item.ElementId))
                                {
                                    long PsrJobId = m_PsrModeJobRef[item.ElementId];
                                    if (m_PsrJobInputMeasurement.ContainsKey(PsrJobId))
                                    {
                                        // Example: mode 5 maps to job 7, and job 7 maps to {101,
                                        // 102}. A critical power swing on element 5 then yields
                                        // eCriticalPowerSwing with ids 101 and 102. The ids are
                                        // copied into a new list, so the record does not share the
                                        // configuration array.
                                        PsrData ZoneData = new PsrData(ConvertPsrIncidenceToQuality(item.Incidence), new List<long>(m_PsrJobInputMeasurement[PsrJobId]));
                                        ZoneDataList.Add(ZoneData);
                                    }
                                    else
                                    {
                                        string.Format(m_Ci, "Exception occurs during access of PDP configuration file.\nInputMeasurement entry for PSR Job ID {0} missing!\n", PsrJobId);
                                    }                                    
                                }
                                else
                                {
                                    string.Format(m_Ci, "Exception occurs during access of PDP configuration file.\nEntry for PSR Mode ID {0} missing!\n", item.ElementId);
                                }                                
                            }
                        }
                    }
                }
            }
            return ZoneDataList;
        }
    }
}
