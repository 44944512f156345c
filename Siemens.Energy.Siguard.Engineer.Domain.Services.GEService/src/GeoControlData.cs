/*
 * Plain data holder with public fields; MeasurementId stays null until a caller assigns a list.
 */
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
    public class GeoControlData
    {
        public string Type;
        public string Name;
        public string Partner;
        public List<long> MeasurementId;

        public GeoControlData()
        {            
        }
    }
}
