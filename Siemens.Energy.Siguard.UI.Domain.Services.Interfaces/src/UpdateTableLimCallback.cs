/*
 * Callback signature that receives a list of limit tables and returns nothing.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public delegate void UpdateTableLimCallback(List<LimitTable> limList);
}
