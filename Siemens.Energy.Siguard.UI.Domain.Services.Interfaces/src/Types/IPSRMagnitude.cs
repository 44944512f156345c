/*
 * Magnitude settings of a job: a nominal value, plus alarm and warning settings.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    public interface IPSRMagnitude
    {
        double Nominal { get; }
        IPSRMagnitudeAlarm MagnitudeAlarm { get; }
        IPSRMagnitudeWarning MagnitudeWarning { get; }
    }
}
