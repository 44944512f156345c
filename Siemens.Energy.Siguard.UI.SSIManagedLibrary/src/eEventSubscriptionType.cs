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
        // The names the services and modules use, by meaning. Alarm clients get the latest alarm
        // list, event clients the events of their time range.
        Alarm = eAlarms,
        all = eAlarms,
        eAlarm = eAlarms,
        eLatestFiltered = eAlarms,
        MEASUREMENT = eAlarms,
        Presentation = eEvents,
        REQUEST_EVENTLIST_SUBSCRIPTION = eEvents,
        ePresentation = eEvents,
        eTimeRangeFiltered = eEvents,
        // EventDataProvider.SubscribeFiltered gives ePsr a FilteredIsdEventClient and ePmu a
        // FilteredPsrEventClient; both kinds then receive the alarm list.
        ePsr = eAlarmsIsd,
        eIsdEventFiltered = eAlarmsIsd,
        INTER_PSR_DISTURBANCE = eAlarmsIsd,
        ePmu = eAlarmsPsr,
        ePsrEventFiltered = eAlarmsPsr,
        PSR = eAlarmsPsr,
        RelayDataAndWarning = eAlarmsPsr,
        ActiveEvents = eAlarmsPsr
    }
}
