/*
 * Describes a signal computed from a formula. It holds the ids of its edit and save menu entries
 * and submenu entries, a function id, a name and unit, the id of the formula measurement, its
 * parameter and unit lists, and the SignalTable of the plotted signal. The class has no
 * constructor. Until they are assigned, ParameterList, UnitList, Signal and both strings are null
 * and every number is 0.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    public class FormulaSignalTable
    {
        /// <summary>
        /// The four menu ids are shorts, the same type SignalTable uses for its menu ids.
        /// </summary>
        private short _menuEditId;
        private short _subMenuEditId;
        private short _menuSaveId;
        private short _subMenuSaveId;
        private int _funcId;
        private string _measName;
        private int _unitId;
        private string _unitName;
        private long _formMeasId;
        /// <summary>
        /// Parameter entries use the library's ParamData type. This list is separate from UnitList,
        /// and the code keeps no link between their lengths.
        /// </summary>
        private List<ParamData> _paramList;
        private List<int> _unitList;
        /// <summary>
        /// Points at the SignalTable of the plotted signal, so that object's chart, axis and menu
        /// state can be reached from this formula record.
        /// </summary>
        private SignalTable _signal;

        public short MenuEditId
        {
            get { return _menuEditId; }
            set { _menuEditId = value; }
        }

        public short SubMenuEditId
        {
            get { return _subMenuEditId; }
            set { _subMenuEditId = value; }
        }

        public short MenuSaveId
        {
            get { return _menuSaveId; }
            set { _menuSaveId = value; }
        }

        public short SubMenuSaveId
        {
            get { return _subMenuSaveId; }
            set { _subMenuSaveId = value; }
        }

        public int FuncId
        {
            get { return _funcId; }
            set { _funcId = value; }
        }

        public string MeasurementName
        {
            get { return _measName; }
            set { _measName = value; }
        }

        public int UnitId
        {
            get { return _unitId; }
            set { _unitId = value; }
        }

        public string UnitName
        {
            get { return _unitName; }
            set { _unitName = value; }
        }

        public long FormulaMeasurementId
        {
            get { return _formMeasId; }
            set { _formMeasId = value; }
        }

        public List<ParamData> ParameterList
        {
            get { return _paramList; }
            set { _paramList = value; }
        }

        public List<int> UnitList
        {	
            get { return _unitList; }	
            set { _unitList = value; }	
        }

        public SignalTable Signal
        {	
            get { return _signal; }	
            set { _signal = value; }	
        }
    }
}
