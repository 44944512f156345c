/*
 * Named, id-bearing container holding a list of IPSRApplication entries.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IPSRAppData
	{
		string Name { get; }
		long ID { get; }
		List<IPSRApplication> PSRList { get; }
	}
}
