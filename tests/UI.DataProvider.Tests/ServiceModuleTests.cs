/*
 * Tests that loading Module into a root WorkItem registers each listed domain service, and that
 * the shell's closing event starts the data provider's global dispose. The nested Shell publishes
 * that event to descendant work items, so adding it to the root and calling Close drives every
 * subscribed service. Both tests wait for the PDP state to come up before closing. The second test
 * runs under a context that drops posted callbacks, which shows that an offline favourite is
 * offline without any UI-thread work.
 */
using System;
using System.Threading;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Siemens.Energy.Siguard.UI.Domain.Services;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Domain.Services.SiGuardServiceModule;
using Xunit;

[Collection("SSI runtime")]
public class ServiceModuleTests
{
    /// <summary>
    /// Adding this to a WorkItem lets the event broker wire ShellFormClosing under its publication
    /// topic; Close then reaches the services' closing handlers.
    /// </summary>
    public class Shell
    {
        [EventPublication("ShellFormClosingEvent", PublicationScope.Descendants)]
        public event EventHandler<EventArgs> ShellFormClosing;

        public void Close()
        {
            // Raised without a null check, so Close only works on an instance added through a
            // WorkItem, whose broker supplies the handler.
            ShellFormClosing(this, EventArgs.Empty);
        }
    }

    [Fact]
    public void ModuleRegistersTheServicesAndDisposesThemWhenTheShellCloses()
    {
        WorkItem root = new WorkItem();
        root.Items.AddNew<Module>().Load();
        foreach (Type service in new[] { typeof(ITimeService), typeof(IConfigurationService), typeof(IDPService), typeof(IGEService), typeof(IChartService), typeof(ILimitService), typeof(IPSSService), typeof(IAlarmEventService), typeof(IPSRService) })
        {
            // With false as the second argument, Get returns null instead of creating the service,
            // so this checks that the module itself registered it.
            Assert.NotNull(root.Services.Get(service, false));
        }

        // The data provider must finish starting before Close triggers its dispose.
        DPServiceTests.WaitFor(() => root.Services.Get<IDPService>().IsPdpStateUp);
        root.Items.AddNew<Shell>().Close();
        // This is checked right after Close returns, so the dispose must start during the event
        // raise itself.
        Assert.True(((DPService)root.Services.Get<IDPService>()).GlobalDisposeStarted);
    }

    // the UI thread, busy with the favourite: what is posted to it waits
    class BusyUIThread : SynchronizationContext
    {
        /// <summary>
        /// Every posted callback is dropped, so nothing the services marshal to the UI thread runs
        /// during the test.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) { }
    }

    [Fact]
    public void AnOfflineFavouriteIsOfflineBeforeItsSettingsAreShown()
    {
        SynchronizationContext ui = SynchronizationContext.Current;
        // The previous context is kept and restored in finally, so later tests on this thread do
        // not inherit a context that swallows posts.
        SynchronizationContext.SetSynchronizationContext(new BusyUIThread());
        try
        {
            WorkItem root = new WorkItem();
            root.Items.AddNew<Module>().Load();
            IPSSService pss = root.Services.Get<IPSSService>();
            pss.PSSSettings = new PSSFavData();
            // This must hold with no posted callback having run, since BusyUIThread drops them
            // all.
            Assert.False(pss.IsOnline);

            DPServiceTests.WaitFor(() => root.Services.Get<IDPService>().IsPdpStateUp);
            root.Items.AddNew<Shell>().Close();
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(ui);
        }
    }
}
