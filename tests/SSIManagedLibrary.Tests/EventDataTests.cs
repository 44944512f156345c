/*
 * Tests event handling. EventDataContainer keeps an alarm list, has a capacity and removes events.
 * The message processors turn events into list rows, ISD zones and PSR results. Event builds a
 * test event, by default a channel's high limit 1 violation, and Container wraps events in a
 * container. EventMessageProcessor is used through its static Instance, and each test sets its
 * config before processing.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Xunit;

public class EventDataTests
{
    static EventData Event(long time, eEventTransition transition, long id,
        eEventElement element = eEventElement.eChannel, eEventIncidence incidence = eEventIncidence.ePDPLimitHigh1Violated)
    {
        return new EventData { Time = time, Transition = transition, ElementId = id, ElementType = element, Incidence = incidence };
    }

    static EventDataContainer Container(params EventData[] events)
    {
        EventDataContainer container = new EventDataContainer();
        container.AddEvents(events);
        return container;
    }

    [Fact]
    public void DisappearingEventClearsItsAlarm()
    {
        EventDataContainer alarms = new EventDataContainer();
        // Alarms 12 and 13 appear; the disappearing event for 12 removes its alarm, leaving only
        // 13.
        alarms.AddEventsToAlarmList(Container(Event(100, eEventTransition.Appearing, 12), Event(110, eEventTransition.Appearing, 13)));
        alarms.AddEventsToAlarmList(Container(Event(200, eEventTransition.Disappearing, 12)));

        Assert.Equal(1, alarms.Count);
        Assert.Equal(13, alarms.Event(0).ElementId);
    }

    [Fact]
    public void AlarmStaysWhenManyAlarmsAtOtherTimesAreCleared()
    {
        EventDataContainer alarms = new EventDataContainer();
        // 12 and 13 appear at the same time, 100, and then 12 clears.
        alarms.AddEventsToAlarmList(Container(Event(100, eEventTransition.Appearing, 12), Event(100, eEventTransition.Appearing, 13)));
        alarms.AddEventsToAlarmList(Container(Event(200, eEventTransition.Disappearing, 12)));
        List<EventData> appearing = new List<EventData>(), disappearing = new List<EventData>();
        // 2001 more alarms appear and then all clear at their own times, 300 to 2300; alarm 13, at
        // time 100, must survive this bulk clear.
        for (int i = 0; i < 2001; i++)
        {
            appearing.Add(Event(300 + i, eEventTransition.Appearing, 1000 + i));
            disappearing.Add(Event(300 + i, eEventTransition.Disappearing, 1000 + i));
        }
        alarms.AddEventsToAlarmList(Container(appearing.ToArray()));
        alarms.AddEventsToAlarmList(Container(disappearing.ToArray()));

        Assert.Equal(1, alarms.Count);
        Assert.Equal(13, alarms.Event(0).ElementId);
    }

    [Fact]
    public void OverflowingContainerCountsNoEvents()
    {
        // The capacity is 2. Adding three events at once overflows, and the container then holds
        // none of them, not the first two.
        EventDataContainer events = new EventDataContainer(2);
        events.AddEventContainer(Container(Event(100, eEventTransition.Appearing, 12), Event(110, eEventTransition.Appearing, 13), Event(120, eEventTransition.Appearing, 14)));

        Assert.Empty(events.TimeStamps());
        Assert.Equal(0, events.Count);
    }

    [Fact]
    public void RemoveEventContainerRemovesTheGivenEvents()
    {
        EventDataContainer events = Container(Event(100, eEventTransition.Appearing, 12), Event(110, eEventTransition.Appearing, 13));
        // The matching event at 100 is removed, leaving only the one at 110.
        events.RemoveEventContainer(Container(Event(100, eEventTransition.Appearing, 12)));

        Assert.Equal(1, events.Count);
        Assert.Equal(new long[] { 110 }, events.TimeStamps());
    }

    [Fact]
    public void EventBecomesAListRowWithConfiguredNameAndText()
    {
        EventMessageConfig config = new EventMessageConfig();
        config.ChannelNames.Add(12, "Line 1 P");
        config.EventTransition.Add(eEventTransition.Appearing, "came");
        // The first text for this element and incidence pair becomes the row's message.
        config.EventDict[eEventElement.eChannel, eEventIncidence.ePDPLimitHigh1Violated] = new string[] { "High limit 1 violated", "" };
        EventMessageProcessor.Instance.SetConfig(config);
        EventData data = Event(100, eEventTransition.Appearing, 12);
        data.ComputerName = "pdp1";

        EventMessageProcessor.Instance.ProcessEvents(Container(data));
        object[] row = null;
        EventMessageProcessor.Instance.Serialize(data, ref row);
        // The row holds the time twice, then the ID as a string, the configured name, the element,
        // the incidence, the transition text, the computer and the message.
        Assert.Equal(new object[] { 100L, 100L, "12", "Line 1 P", "Channel", "PDPLimitHigh1Violated", "came", "pdp1", "High limit 1 violated" }, row);
    }

    [Fact]
    public void IsdSplitEventGivesItsZonesAfterMessageProcessing()
    {
        EventMessageConfig config = new EventMessageConfig();
        config.EventDict.Add(eEventElement.eISD, eEventIncidence.eISDActualNetworkSplit, new string[] { "ISD: actual split of the network" });
        EventMessageProcessor.Instance.SetConfig(config);
        EventData split = Event(100, eEventTransition.Appearing, 3, eEventElement.eISD, eEventIncidence.eISDActualNetworkSplit);
        split.Message = "ZONE=1 ID=12 ID=13 ZONE=2 ID=20";
        EventDataContainer container = Container(split);

        // Message processing puts the configured text in front of the message. The ISD processor
        // then makes one zone for each ZONE= and fills it with the ID= values that follow: zone 1
        // gets 12 and 13, zone 2 gets 20.
        EventMessageProcessor.Instance.ProcessEvents(container);
        List<IsdZoneData> zones = new EventIsdMessageProcessor().ProcessEvents(container);
        Assert.Equal("ISD: actual split of the network ZONE=1 ID=12 ID=13 ZONE=2 ID=20", split.Message);
        Assert.Equal(2, zones.Count);
        Assert.Equal(new long[] { 12, 13 }, zones[0].Measurements);
        Assert.Equal(new long[] { 20 }, zones[1].Measurements);
        Assert.Equal(eIsdQuality.eSplit, zones[1].Quality);
    }

    [Fact]
    public void PsrEventGivesTheInputMeasurementsOfItsJob()
    {
        EventPsrMessageProcessor psr = new EventPsrMessageProcessor();
        // Element 5 maps to job 50, whose inputs are 12 and 13; element 6 has no mapping, so its
        // event gives no result.
        psr.SetConfig(new Dictionary<long, long> { { 5, 50 } }, new Dictionary<long, long[]> { { 50, new long[] { 12, 13 } } });

        List<IPsrData> result = psr.ProcessEvents(Container(
            Event(100, eEventTransition.Appearing, 5, eEventElement.ePSR, eEventIncidence.ePSRCriticalPowerSwing),
            Event(110, eEventTransition.Appearing, 6, eEventElement.ePSR, eEventIncidence.ePSRCriticalPowerSwing)));
        IPsrData data = Assert.Single(result);
        Assert.Equal(ePsrQuality.eCriticalPowerSwing, data.Quality);
        Assert.Equal(new long[] { 12, 13 }, data.Measurements);
    }
}
