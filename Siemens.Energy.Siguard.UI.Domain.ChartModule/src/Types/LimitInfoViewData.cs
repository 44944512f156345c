/*
 * Bundles what a limit info view needs: the deck workspace that shows it, the chart control, an
 * id, a unit name, a signal number and the measurement class. All values are set through
 * properties. Until then the references are null and the numbers are 0.
 */
using Microsoft.Practices.CompositeUI.WinForms;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using AxCTSCHARTLib_v02_01;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    public class LimitInfoViewData
    {
        /// <summary>
        /// A DeckWorkspace from the CompositeUI WinForms library stacks its smart parts and shows
        /// one at a time.
        /// </summary>
        private DeckWorkspace _limitViewWorkspace;
        private AxCTSChart _chart;
        private long _id;
        private string _unitName;
        private short _signalNumber;
        private eChannelDataClass _class;

        public DeckWorkspace LimitViewWorkspace
        {
            get { return _limitViewWorkspace; }
            set { _limitViewWorkspace = value; }
        }

        public AxCTSChart Chart
        {
            get { return _chart; }
            set { _chart = value; }
        }

        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string UnitName
        {
            get { return _unitName; }
            set { _unitName = value; }
        }

        public short SignalNumber
        {
            get { return _signalNumber; }
            set { _signalNumber = value; }
        }

        public eChannelDataClass Class
        {
            get { return _class; }
            set { _class = value; }
        }
    }
}
