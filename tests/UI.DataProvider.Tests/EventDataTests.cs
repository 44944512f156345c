/*
 * Tests three event-data pieces. The first is the request queue, which tracks loaded and still
 * missing time ranges. The second is the presentation container, which turns successive full alarm
 * lists into added and deleted events. The third is the presentation client, which holds back
 * deliveries while its consumer is busy. The helpers build alarms that differ only by timestamp,
 * so a timestamp identifies an event throughout.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Energy.Siguard.UI.Domain.Services;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Xunit;

public class EventDataTests
{
    [Fact]
    public void QueueRequestsOnlyTheHolesAndAFinishedHandleFillsThem()
    {
        EventDataReqeustQueue queue = new EventDataReqeustQueue();
        queue.AddRequest(new TimeRange(100, 200));
        // The handle set here ties the request to the FinishRequest call that marks its range
        // loaded.
        queue.GetNextRequest().Handle = 7;
        // Finishing the unknown handle 8 leaves 100 to 200 a hole. Only handle 7 fills it, and
        // even then 150 to 250 stays unloaded past 200.
        queue.FinishRequest(8, 0);
        Assert.True(queue.HasHole(new TimeRange(120, 180)));
        queue.FinishRequest(7, 0);
        Assert.False(queue.HasHole(new TimeRange(120, 180)));
        Assert.True(queue.HasHole(new TimeRange(150, 250)));

        // online: the range up to now and on (right bound 2) around the loaded part
        queue.AddRequest(new TimeRange(50, 2));
        // The new request, 50 up to now, is cut around the loaded 100 to 200 into two requests.
        // The queue is then empty, and CurrentRequest is the last request handed out.
        EventDataRequest left = queue.GetNextRequest(), right = queue.GetNextRequest();
        Assert.Equal(new long[] { 50, 100, 200, 2 }, new[] { left.From, left.To, right.From, right.To });
        Assert.Null(queue.GetNextRequest());
        Assert.Same(right, queue.CurrentRequest);

        // Dropping data left of 150 reopens 100 to 150, while 150 to 200, loaded by handle 7,
        // stays filled. The two requests above were never finished.
        queue.ClearCacheLeft(150);
        Assert.True(queue.HasHole(new TimeRange(100, 160)));
        Assert.False(queue.HasHole(new TimeRange(150, 200)));
    }

    static EventData Alarm(long time)
    {
        return new EventData { Time = time, ElementType = eEventElement.ePMU, Incidence = eEventIncidence.ePmuNoSync, Transition = eEventTransition.Appearing };
    }

    static EventDataContainer List(params long[] times)
    {
        EventDataContainer list = new EventDataContainer();
        list.AddEvents(times.Select(Alarm).ToList<IxEventData>());
        return list;
    }

    [Fact]
    public void PresentationGetsTheChangesOfTheAlarmListSinceItLastReadThem()
    {
        EventDataPresentationContainer shown = new EventDataPresentationContainer();
        Assert.True(shown.AddAlarmContainer(List(1, 2)));
        Assert.Equal(new long[] { 1, 2 }, shown.AddEvents.TimeStamps());

        // Two lists arrive before the next read and their changes accumulate. 3 and 4 count as
        // added and 1, missing from both, as deleted. 2 counts as neither.
        Assert.True(shown.AddAlarmContainer(List(2, 3)));
        Assert.True(shown.AddAlarmContainer(List(2, 3, 4)));
        Assert.Equal(new long[] { 3, 4 }, shown.AddEvents.TimeStamps());
        Assert.Equal(new long[] { 1 }, shown.DelEvents.TimeStamps());
        // An unchanged list reports no change, and Count is the three events now shown.
        Assert.False(shown.AddAlarmContainer(List(2, 3, 4)));
        Assert.Equal(3, shown.Count);
    }

    class AlarmList : IxEventPresentationCallback
    {
        public List<bool> Resets = new List<bool>();
        public long Shown;
        /// <summary>
        /// Records every delivery's reset flag and the number of events it carried.
        /// </summary>
        public void OnReceive(IxEventDataPresentationContainer container, bool reset) { Resets.Add(reset); Shown = container.AllEvents.Count; }
    }

    [Fact]
    public void AlarmGoneWhileTheListIsBusyReloadsTheListOnceItIsFree()
    {
        AlarmList list = new AlarmList();
        PresentationEventClient client = new PresentationEventClient(eEventSubscriptionType.eLatestFiltered, list, new TimeRange(0, 0));
        client.AddContainer(List(1, 2));
        // The first delivery is not a reset. While the client is busy, Dispatch delivers nothing.
        // Once free, one Dispatch delivers the list with alarm 1 gone, as a single reset.
        client.Dispatch();
        client.SetClientBusy(true);
        client.AddContainer(List(2));
        client.Dispatch();
        client.AddContainer(List(2));
        client.SetClientBusy(false);
        client.Dispatch();
        Assert.Equal(new[] { false, true }, list.Resets);
        Assert.Equal(1, list.Shown);
    }
}
