using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.MeasurementLimitModule
{
    public interface ILimitTableView
    {
        /// <summary>
        /// Lists each configured limit of the tables with its edited state and value; an entry that differs from
        /// its configured limit is orange.
        /// </summary>
        void ShowLimits(List<LimitTable> tables);
    }
}
