/*
 * Unit descriptor: integer id, display name and unit text.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IUnitType
	{
		int Id { get; }
		string Name { get; }
		string Unit { get; }
	}
}
