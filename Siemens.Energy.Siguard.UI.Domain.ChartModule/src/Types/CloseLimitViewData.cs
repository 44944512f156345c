/*
 * Carries what is needed to close a limit view. That is the control shown as the smart part, the
 * measurement id and class, whether the diagram itself was closed, and whether the chart control
 * needs handling.
 */
using System.Windows.Forms;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    public class CloseLimitViewData
    {
        private Control _smartPart;
        private long _measId;
        private eChannelDataClass _measClass;
        private bool _diagramClosed;
        private bool _CTSChartHandling;

        /// <summary>
        /// Every field comes from an argument. No value is checked, so a null smart part is stored
        /// as given.
        /// </summary>
        public CloseLimitViewData(Control smartPart,
                                  long measId,
                                  eChannelDataClass measClass,
                                  bool diagramClosed,
                                  bool ctsChartHandling)
        {
            _smartPart = smartPart;
            _measId = measId;
            _measClass = measClass;
            _diagramClosed = diagramClosed;
            _CTSChartHandling = ctsChartHandling;
        }

        public Control SmartPart
        {
            get { return _smartPart; }
            set { _smartPart = value; }
        }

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

        public bool DiagramClosed
        {
            get { return _diagramClosed; }
            set { _diagramClosed = value; }
        }

        /// <summary>
        /// The property name differs from the field name only in the casing of its first letter.
        /// </summary>
        public bool CTSChartHandling
        {
            get { return _CTSChartHandling; }
            set { _CTSChartHandling = value; }
        }
    }
}
