/*
 * Read-only id, name and numeric limit of one configuration.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IPSSData
	{
		int ID { get; }
		double Limit { get; }
		string Name { get; }
	}
}
