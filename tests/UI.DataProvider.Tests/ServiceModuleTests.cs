using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Siemens.Energy.Siguard.UI.Domain.Services;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.SiGuardServiceModule;
using Xunit;

[Collection("SSI runtime")]
public class ServiceModuleTests
{
    public class Shell
    {
        [EventPublication("ShellFormClosingEvent", PublicationScope.Descendants)]
        public event EventHandler<EventArgs> ShellFormClosing;

        public void Close()
        {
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
            Assert.NotNull(root.Services.Get(service, false));
        }

        DPServiceTests.WaitFor(() => root.Services.Get<IDPService>().IsPdpStateUp);
        root.Items.AddNew<Shell>().Close();
        Assert.True(((DPService)root.Services.Get<IDPService>()).GlobalDisposeStarted);
    }
}
