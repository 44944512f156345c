using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Represent a Function.
    /// </summary>
    public class Function : IFunction
    {
        #region Members

        /// <summary>
        /// Function Id.
        /// </summary>
        protected internal int _functionId;

        /// <summary>
        /// Function description.
        /// </summary>
        protected internal string _description;

        /// <summary>
        /// Function formular.
        /// </summary>
        protected internal string _formula;

        /// <summary>
        /// Function channel type.
        /// </summary>
        protected internal eFunctionChannelDataType _channelType;

        /// <summary>
        /// Function unit type.
        /// </summary>
        protected internal IUnitType _unitType;

        /// <summary>
        /// Function input count.
        /// </summary>
        protected internal int _inputCount;

        /// <summary>
        /// Functionchannel type.
        /// </summary>
        protected internal List<eFunctionChannelDataType> _functionChannelTypes = new List<eFunctionChannelDataType>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets FunctionId.
        /// </summary>
        public int FunctionId
        {
            get { return _functionId; }
            set { _functionId = value; }
        }

        /// <summary>
        /// Gets or sets Description.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Gets or sets Formula.
        /// </summary>
        public string Formula
        {
            get { return _formula; }
            set { _formula = value; }
        }

        /// <summary>
        /// Gets or sets ChannelType.
        /// </summary>
        public eFunctionChannelDataType ChannelType
        {
            get { return _channelType; }
            set { _channelType = value; }
        }

        /// <summary>
        /// Gets or sets UnitType.
        /// </summary>
        public IUnitType UnitType
        {
            // Stored by reference; changing the UnitType instance elsewhere changes what this
            // function reports.
            get { return _unitType; }
            set { _unitType = value; }
        }

        /// <summary>
        /// Gets or sets InputCount.
        /// </summary>
        public int InputCount
        {
            // Not checked against the number of entries in FunctionChannelTypes; the two can
            // disagree.
            get { return _inputCount; }
            set { _inputCount = value; }
        }

        /// <summary>
        /// Gets or sets FunctionChannelTypes.
        /// </summary>
        public List<eFunctionChannelDataType> FunctionChannelTypes
        {
            // The getter hands out the live list, so callers can add or remove channel types
            // directly. The setter may replace it with null, after which callers reading the list
            // get null.
            get { return _functionChannelTypes; }
            set { _functionChannelTypes = value; }
        }

        #endregion
    }
}
