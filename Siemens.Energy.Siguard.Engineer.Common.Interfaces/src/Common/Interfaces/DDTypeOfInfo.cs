/*
 * Names the fields of a PDC server, its PMU servers and their measurement channels, most of them
 * under a second name bound to the same value, so either name converts to the same integer.
 */
using System;

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    /// <summary>
    /// Values run from 0 in declared order, from PDCServerName 0 to fnom 17, with unknown last at
    /// 18; Subst (13) has no second name.
    /// </summary>
    public enum DDTypeOfInfo { PDCServerName, PDCServerID, LocalIPAddress, LocalPort, RemotePort, RemoteIPAddress,
                               InternalName, ReportingRate, CommunicationType, StationName, PMUServerID,
                               SubstMagn, SubstAngle, Subst, ChannelName, MeasurementName, Type, fnom, unknown,
                               // Names the presenter uses for the same fields.
                               PSN = PDCServerName, DDID = PDCServerID, LOCALADDR = LocalIPAddress, LOCALPORT = LocalPort,
                               /// <summary>
                               /// An alias adds no value of its own, so a switch cannot carry case
                               /// labels for both PSN and PDCServerName, and ToString on a shared
                               /// value may return either name.
                               /// </summary>
                               REMOTEPORT = RemotePort, REMOTEADDR = RemoteIPAddress, PDC_IP = InternalName, REP_RATE = ReportingRate,
                               PDC_COMMTYPE = CommunicationType, PMU_SN = StationName, PMU_ID = PMUServerID, MC_VSB = SubstMagn,
                               MC_VSA = SubstAngle, MC_CHANNELNAME = ChannelName, MC_NEW = MeasurementName, MC_CIT = Type, PMU_FN = fnom};
}
