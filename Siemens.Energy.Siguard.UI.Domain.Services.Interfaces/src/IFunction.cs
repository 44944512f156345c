/*
 * Describes one function: id, description, formula text, result channel type and unit, input
 * count, and a channel-type list.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IFunction
	{
		int                 FunctionId     { get; }
		string              Description    { get; }
		string              Formula        { get; }
		eFunctionChannelDataType ChannelType    { get; }
		IUnitType           UnitType       { get; }
		int					InputCount     { get; }
		List<eFunctionChannelDataType> FunctionChannelTypes { get; }
	}
}
