/*
 * Tests shell pieces in isolation. The favourite-name check in the create-favourite presenter is
 * run against mocked existing names. A saved time slice is listed and deleted through the
 * delete-snapshot presenter, using the real service module. The restart command line is built from
 * the process command line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Practices.CompositeUI;
using Moq;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.SiGuardServiceModule;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.Infrastructure.Shell;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Xunit;

public class ShellTests
{
    [Fact]
    public void AFavoriteNameMustBeNewFileNameSafeAndNotBlank()
    {
        WorkItem root = new WorkItem();
        root.Services.Add<IShellService>(Mock.Of<IShellService>(s => s.FavoriteManager.FavoriteNames == new[] { "Plant A" }));
        // AddNew lets the work item inject the mocked shell service, whose favourite manager lists
        // "Plant A" as the only existing name.
        CreateFavoriteDialogPresenter presenter = root.Items.AddNew<CreateFavoriteDialogPresenter>();

        Assert.True(presenter.CanAcceptName("Plant B"));
        Assert.False(presenter.CanAcceptName("   "));
        // A slash would make the name unusable as a file name.
        Assert.False(presenter.CanAcceptName("Plant/B"));
        // Saved trimmed, so it would overwrite "Plant A".
        Assert.False(presenter.CanAcceptName(" plant a "));
    }

    [Fact]
    public void ASavedTimeSliceIsListedWithLocalTimesAndDeleted()
    {
        WorkItem root = new WorkItem();
        // Loading the module registers the real data-provider service that the remaining steps
        // use.
        root.Items.AddNew<Module>().Load();
        IDPService dpService = root.Services.Get<IDPService>();
        // Polls up to 200 times at 50 ms, about 10 seconds, for the data provider to come up, and
        // then continues even if it has not.
        for (int i = 0; i < 200 && !dpService.IsPdpStateUp; i++)
        {
            Thread.Sleep(50);
        }
        dpService.ExportTimeSlice("Slice A", dpService.CurrentPermanentNumber());
        IxTimeSliceInfo slice = dpService.AllTimeSlices.Single(t => t.Name == "Slice A");

        List<TimeslicepInfo> rows = null;
        Mock<IDeleteSnapShotDialog> view = new Mock<IDeleteSnapShotDialog>();
        // The callback captures the rows the presenter passes to the view, and the mocked
        // selection names the slice to delete.
        view.Setup(v => v.SetTimeSlices(It.IsAny<List<TimeslicepInfo>>())).Callback<List<TimeslicepInfo>>(r => rows = r);
        view.Setup(v => v.TimeSlice).Returns("Slice A");
        DeleteSnapShotDialogPresenter presenter = root.Items.AddNew<DeleteSnapShotDialogPresenter>();
        presenter.View = view.Object;
        presenter.OnViewReady();
        TimeslicepInfo row = rows.Single(r => r.Name == "Slice A");
        // Row times must be the slice's From and To converted by the event-list local-time
        // formatter.
        Assert.Equal(SiguardTimeConverter.EventListLocalDateTimeString(slice.From), row.From);
        Assert.Equal(SiguardTimeConverter.EventListLocalDateTimeString(slice.To), row.To);

        // OK deletes the selected slice from the service and closes the view.
        presenter.OnOk(null, EventArgs.Empty);
        Assert.DoesNotContain(dpService.AllTimeSlices, t => t.Name == "Slice A");
        view.Verify(v => v.Close());
        ((IDisposable)dpService).Dispose();
    }

    /// <summary>
    /// The restart arguments drop the executable path, quoted or not, and keep the remaining
    /// arguments as written, inner quotes included. They then add -restartui with the process id
    /// and start with a space; with no arguments, only the restart switch remains.
    /// </summary>
    [Theory]
    [InlineData("\"/opt/ui/UI.exe\" -xml:cfg.xml -debugmode", " -xml:cfg.xml -debugmode -restartui:1234=pid")]
    [InlineData("/opt/ui/UI.exe \"-xml:my cfg.xml\"", " \"-xml:my cfg.xml\" -restartui:1234=pid")]
    [InlineData("/opt/ui/UI.exe", " -restartui:1234=pid")]
    public void RestartPassesTheConfigurationOnWithTheProcessId(string commandLine, string restart)
    {
        Assert.Equal(restart, ShellForm.RestartCommandLine(commandLine, 1234));
    }
}
