/*
 * Groups one chart control with the panel that hosts it, the list view items shown for it, a row
 * number, the curve type and a flag for handling several items at once. The class has no
 * constructor, so until a caller sets them Chart, Panel and Items are null, Row is 0, CurveType
 * holds the enum's zero value and the flag is false.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using AxCTSCHARTLib_v02_01;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    /// <summary>
    /// Class for handling diagram chart table
    /// </summary>
    public class ChartTable
    {
        private AxCTSChart _chart;
        private Panel _pan;
        /// <summary>
        /// This list is never created here; callers must assign it before they add items.
        /// </summary>
        private List<ListViewItem> _items;
        private int _row;
        private eChannelDataType _curveType;
        private bool _multipleItemHandling;

        public AxCTSChart Chart
        {	
            get { return _chart; }	
            set { _chart = value; }	
        }

        public Panel Panel
        {	
            get { return _pan; }	
            set { _pan = value; }	
        }

        public List<ListViewItem> Items
        {	
            get { return _items; }	
            set { _items = value; }	
        }

        public int Row
        {	
            get { return _row; }	
            set { _row = value; }	
        }

        public eChannelDataType CurveType
        {	
            get { return _curveType; }	
            set { _curveType = value; }	
        }

        public bool MultipleItemHandling
        {	
            get { return _multipleItemHandling; }	
            set { _multipleItemHandling = value; }	
        }
    }
}
