/*
 * Stored as a tag on a close label, it records which measurement and measurement class the label
 * belongs to.
 */
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    /// <summary>
    /// Class for tag information of Close label
    /// </summary>
    public class CloseLimitViewTagData
    {
        private long _measId;
        private eChannelDataClass _measClass;

        public long MeasurementId
        {
            get { return _measId; }
            set { _measId = value; }
        }

        public eChannelDataClass MeasurementClass
        {
            get { return _measClass; }
            set { _measClass = value; }
        }

        /// <summary>
        /// Assigning the literal 0 to the enum field is allowed in C#, so the default tag holds id
        /// 0 and the enum's zero value.
        /// </summary>
        public CloseLimitViewTagData()
        {
            _measId = 0;
            _measClass = 0;
        }

        public CloseLimitViewTagData(long measId, eChannelDataClass measClass)
        {
            _measId = measId;
            _measClass = measClass;
        }
    }
}
