namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    // Event subscription type for SIGUARD communication interface
    // this is used by the application component type to register correct communication interface instance at the server
    public enum eEventSubscriptionType
    {
        /// <summary>
        /// Subscription type for alarms.
        /// </summary>
        eAlarms,
        /// <summary>
        /// Subscription type for events. normal expected eAlarms
        /// </summary>
        eEvents,
        /// <summary>
        /// Subscription type for isd alarms filtering in eAlarms
        /// </summary>
        eAlarmsIsd,
        /// <summary>
        /// Subscription type for ps alarms filtering in eAlarms
        /// </summary>
        eAlarmsPsr,
        // The names the data providers (028) use: alarm-list clients, event-range clients, and the ISD and PSR
        // filtered clients (EventDataProvider.SubscribeFiltered).
        eAlarm = eAlarms,
        eLatestFiltered = eAlarms,
        ePresentation = eEvents,
        eTimeRangeFiltered = eEvents,
        ePsr = eAlarmsIsd,
        eIsdEventFiltered = eAlarmsIsd,
        ePmu = eAlarmsPsr,
        ePsrEventFiltered = eAlarmsPsr
    }
}
