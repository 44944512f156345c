/*
 * Lists where PSR data is taken from: channels, events, or both.
 */
namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Constants
{
    public enum PsrDataCalcMode
    {
        GetDataFromChannelsAndEvents,
        GetDataFromChannels,
        GetDataFromEvents,
    }
}
