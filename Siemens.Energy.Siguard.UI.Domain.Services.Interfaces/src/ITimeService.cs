/*
 * Time settings with long resolution and bounds, plus Start and Stop.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface ITimeService
	{
		long Resolution { get; set; }
		long StartTime { get; set; }
		long EndTime { get; set; }
		void Start();
		void Stop();
	}
}
