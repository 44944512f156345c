using System;

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    /// <summary>
    /// Keys naming which field of a data distribution entry is meant; unknown is the fallback
    /// member.
    /// </summary>
    public enum DDTypeOfInfo { PDCServerName, PDCServerID, LocalIPAddress, LocalPort, RemotePort, RemoteIPAddress,
                               InternalName, ReportingRate, CommunicationType, StationName, PMUServerID,
                               SubstMagn, SubstAngle, Subst, ChannelName, MeasurementName, Type, fnom, unknown};
}
