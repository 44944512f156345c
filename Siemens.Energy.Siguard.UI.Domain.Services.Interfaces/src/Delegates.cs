/*
 * Callback signatures for a current-time flag, a data-rate refresh and a time update.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public delegate void SetCurTimeCallback (bool currentTimeFlag);
	public delegate void UpdUIDataRateCallback ();
	public delegate void UpdCurTimeCallback (double currentTime);
}
