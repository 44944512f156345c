/*
 * Fixed label texts for device, connection and application parameters in the print. Most labels
 * end with a colon. Active, the time-constant labels and the limit labels have none, and Sec is a
 * unit suffix rather than a label.
 */
namespace Siemens.Energy.Siguard.Engineer.PrintModule
{
    /// <summary>
    /// Contains a predefined list of not changeable Table headings and Column names. 
    /// </summary>
    public struct Parameters
    {
        public const string PMUDeviceName = "PMU Device Name:";
        public const string PMUDeviceID = "PMU Device ID:";
        public const string RemoteIPAdress = "Remote IP Adress:";
        public const string RemotePort = "Remote Port:";
        public const string ReportingRate = "Reporting Rate:";
        public const string Timeout = "Timeout:";
        public const string ConnectionType = "Connection Type:";
        public const string LocalUDPPort = "Local UDP Port:";
        /// <summary>
        /// Active has the same text as ColumnNames.Active and, unlike most labels here, no trailing
        /// colon.
        /// </summary>
        public const string Active = "Active";
        public const string TimeConstantStatic = "Time Constant (Static)";
        public const string TimeConstantDynamic = "Time Constant (Dynamic)";
        /// <summary>
        /// The three limit labels and the two time-constant labels above differ only in their
        /// bracketed "(Static)" or "(Dynamic)" suffixes.
        /// </summary>
        public const string LimitForNetworkSplit = "Limit for Network Split";
        public const string LimitForPotNetsplitStatic = "Limit for Potential Network Split (Static)";
        public const string LimitForPotNetsplitDynamic = "Limit for Potential Network Split (Dynamic)";
        public const string ISD = "ISD:";
        public const string PSRMode = "PSR Mode:";
        public const string PSRTimeout = "PSR Timeout:";
        public const string LocalDomainName = "Local Domain Name:";
        public const string LocalArName = "Local AR Name:";
        public const string RemoteDomainName = "Remote Domain Name:";
        public const string PrimaryRemoteARName = "Primary Remote AR Name:";
        public const string AlternateRemoteARName = "Alternate Remote AR Name:";
        /// <summary>
        /// The third and fourth AR name labels start with "3rd" and "4th", unlike the Primary and
        /// Alternate labels above.
        /// </summary>
        public const string ThirdRemoteARName = "3rd Remote AR Name:";
        public const string FourthRemoteARName = "4th Remote AR Name:";
        public const string MaximumMM = "Maximum MM SPDUSize:";
        public const string ClientResponseTimeout = "Client Response Timeout:";
        public const string AssociationRequestTimeout = "Association Request Timeout:";
        public const string AssociationRequestRetry = "Association Request Retry:";
        public const string Initiator = "Initiator:";
        public const string LinkHeartbeat = "Link Hearbeat:";
        public const string LinkHeartbeatinterval= "Link Heartbeatinterval:";
        public const string ICCPVersion = "ICCP Version:";
        public const string ICCPID = "ICCP ID:";
        public const string BilateralTableID = "Bilateral Table ID:";
        public const string ShortestPeriodicInterval = "Shortest Periodic Interval:";
        public const string ServerResponseTimeout = "Server Response Timeout:";
        public const string ServerReplyTimeout = "Server Reply Timeout:";
        public const string JobMode = "Job Mode:";
        /// <summary>
        /// Nominal and Name include a colon, so they never equal ColumnNames.Nominal or
        /// ColumnNames.Name and cannot be used as column keys.
        /// </summary>
        public const string Nominal = "Nominal:";
        public const string Name = "Name:";
        /// <summary>
        /// Sec starts with a space so it can be appended straight to a number. For example, "30" +
        /// Sec gives "30 sec".
        /// </summary>
        public const string Sec = " sec";
        public const string PDCServerID = "PDC Server ID:"; 
        public const string LocalIPAdress = "Local IP Adress:"; 
        public const string StationName = "Station Name:";
        public const string NominalFrequency = "Nominal Frequency:";
        public const string LocalPort = "Local Port:";
        public const string InternalName = "Internal Name:";
        public const string CommunicationType = "Communication Type:";
        /// <summary>
        /// LogPMUID starts with the lowercase "log." followed by a space.
        /// </summary>
        public const string LogPMUID = "log. PMU ID:";
    }
}
