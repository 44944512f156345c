/*
 * Tests of FavoriteManager on a real dock workspace inside a shown form. A saved favourite holds
 * the views' dock layout plus what each registered IxFavSerializer writes. Loading disposes the
 * open views, rebuilds them through the serializers and docks them where they were. The private
 * View reports its dock place and float size through GetSmartPartInfo. Serializer stores each live
 * view's workspace id, title and place, and rebuilds views keyed by that id. Each test points
 * XDG_CONFIG_HOME at a new temporary folder, so saved favourites never meet another test's files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.UI;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

// WinForms under Mono must not build windows on two threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FavoriteTests
{
    private class View : UserControl, ISmartPartInfoProvider
    {
        public eSiguardDocType Place;

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // The float test expects exactly this 750 by 400 size for the floating window.
            return new SiguardDockPanelSmartPartInfo { Title = Text, SiguardDockType = Place, SmartPartType = eSiguardSmartPartType.Kernel, FloatWidth = 750, FloatHeight = 400 };
        }
    }

    // Keeps each view's title and place under the id the workspace gives it, as the modules do.
    private class Serializer : IxFavSerializer
    {
        public IxFavManager Manager;
        public List<View> Views = new List<View>();
        public string Id = "Test";

        public string FavId { get { return Id; } }

        public void Serialize(XmlDocument xmlDoc)
        {
            // Disposed views are skipped, so a closed view writes no element.
            foreach (View view in Views.Where(v => !v.IsDisposed))
            {
                XmlElement element = xmlDoc.CreateElement(Id);
                element.SetAttribute("id", Manager.GetIdOfSmartPart(view).ToString());
                element.SetAttribute("title", view.Text);
                element.SetAttribute("place", view.Place.ToString());
                xmlDoc.DocumentElement.AppendChild(element);
            }
        }

        public Dictionary<long, Control> Deserialize(XmlDocument xmlDoc)
        {
            Dictionary<long, Control> views = new Dictionary<long, Control>();
            foreach (XmlElement element in xmlDoc.GetElementsByTagName(Id))
            {
                // Enum.Parse throws on a place name the enum lacks. Rebuilt views join Views, so a
                // later save includes them and tests can reach the newest one.
                View view = new View { Text = element.GetAttribute("title"), Place = (eSiguardDocType)Enum.Parse(typeof(eSiguardDocType), element.GetAttribute("place")) };
                Views.Add(view);
                views.Add(long.Parse(element.GetAttribute("id")), view);
            }
            return views;
        }
    }

    private static DockState StateOf(Control view)
    {
        // A shown view sits inside a DockContent form whose handler holds the dock state. For a
        // view that is not shown, FindForm gives null and this throws.
        return ((DockContent)view.FindForm()).DockHandler.DockState;
    }

    // The dock workspace in the shown shell, with the favourites in a folder of their own.
    private static SiguardDockPanelWorkspace ShownWorkspace(Form shell)
    {
        // A fresh GUID path gives each call a folder that has never been used.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        SiguardDockPanelWorkspace workspace = new SiguardDockPanelWorkspace { Dock = DockStyle.Fill };
        shell.Controls.Add(workspace);
        shell.Show();
        return workspace;
    }

    [Fact]
    public void AFavoriteIsSavedListedLoadedWithItsLayoutAndDeleted()
    {
        string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
        using (Form shell = new Form())
        {
            SiguardDockPanelWorkspace workspace = new SiguardDockPanelWorkspace { Dock = DockStyle.Fill };
            shell.Controls.Add(workspace);
            shell.Show();
            List<object> senders = new List<object>();
            // Records each sender of SmartPartDockStateChanged, so the check after the redock can
            // require DockContentHandler senders.
            workspace.SmartPartDockStateChanged += (sender, e) => senders.Add(sender);

            FavoriteManager favorites = new FavoriteManager(workspace);
            Serializer serializer = new Serializer { Manager = favorites };
            favorites.RegisterFavSerializer(serializer);
            View chart = new View { Text = "Chart", Place = eSiguardDocType.Document };
            View events = new View { Text = "Events", Place = eSiguardDocType.OperationalLogDock };
            serializer.Views.AddRange(new[] { chart, events });
            workspace.Show(chart);
            workspace.Show(events);
            // An OperationalLogDock place opens docked at the bottom. Moving it right makes the
            // saved layout differ from that default.
            Assert.Equal(DockState.DockBottom, StateOf(events));
            ((DockContent)events.FindForm()).DockHandler.DockState = DockState.DockRight;
            Assert.All(senders, sender => Assert.IsType<DockContentHandler>(sender));

            favorites.SaveFavorite("Shift A");
            Assert.True(File.Exists(Path.Combine(home, "Siemens", "Energy", "Siguard-UI", "Favorites", "Shift A.xml")));
            // A second manager lists the name too, so it is read from disk.
            Assert.Contains("Shift A", new FavoriteManager(workspace).FavoriteNames);

            workspace.Close(chart);
            favorites.LoadFavorite("Shift A");
            // Loading disposes events, which was still open, as well as chart, which was already
            // closed; both come back as new views.
            Assert.True(chart.IsDisposed && events.IsDisposed);
            View[] restored = workspace.SmartParts.Cast<View>().OrderBy(v => v.Text).ToArray();
            Assert.Equal(new[] { "Chart", "Events" }, restored.Select(v => v.Text));
            // Events returns at the right, where it was moved, not at its default bottom.
            Assert.Equal(new[] { DockState.Document, DockState.DockRight }, restored.Select(StateOf).ToArray());
            Assert.Equal("Shift A", favorites.SelectedFavoriteName);

            favorites.DeleteFavorite("Shift A");
            Assert.Empty(favorites.FavoriteNames);
            // A fresh manager finds no names either, so the file itself is gone.
            Assert.Empty(new FavoriteManager(workspace).FavoriteNames);
        }
    }

    // A favourite saved from a larger shell, with a tall pane at the bottom, loads into a smaller one not yet shown (as
    // at the start) with room for every view: a view sized to nothing made Mono's form code recurse until the program
    // ended, at every start.
    [Fact]
    public void AFavoriteFromALargerShellLoadsWithRoomForEveryView()
    {
        using (Form shell = new Form { ClientSize = new System.Drawing.Size(1000, 900) })
        {
            SiguardDockPanelWorkspace workspace = ShownWorkspace(shell);
            FavoriteManager favorites = new FavoriteManager(workspace);
            Serializer serializer = new Serializer { Manager = favorites };
            favorites.RegisterFavSerializer(serializer);
            View events = new View { Text = "Events", Place = eSiguardDocType.OperationalLogDock };
            serializer.Views.AddRange(new[] { new View { Text = "Chart", Place = eSiguardDocType.Document }, events });
            serializer.Views.ForEach(workspace.Show);
            ((DockContent)events.FindForm()).DockHandler.Pane.Height = 800;
            favorites.SaveFavorite("Large");

            shell.Hide();
            // At 400 pixels the client area is smaller than the saved pane, and the form is hidden
            // as at start-up. The assertion checks that every view still gets a positive height.
            shell.ClientSize = new System.Drawing.Size(1000, 400);
            favorites.LoadFavorite("Large");
            shell.Show();
            Assert.All(workspace.SmartParts.Cast<View>(), view => Assert.True(view.Height > 0, view.Text));
        }
    }

    // At a restart the start-up favourite saved on close loads once the last of the five modules with a serializer
    // (status view, alarm/event lists, chart area, PSR tree, world map, in the shell's module order) registers.
    [Fact]
    public void TheStartUpFavoriteLoadsOnceTheProgramsFiveModulesHaveRegistered()
    {
        using (Form shell = new Form())
        {
            SiguardDockPanelWorkspace workspace = ShownWorkspace(shell);
            FavoriteManager favorites = new FavoriteManager(workspace);
            Serializer charts = new Serializer { Manager = favorites, Id = "Chartmodule" };
            favorites.RegisterFavSerializer(charts);
            View chart = new View { Text = "Chart", Place = eSiguardDocType.Document };
            charts.Views.Add(chart);
            workspace.Show(chart);
            // The favourite is stored under StartUpFavorite, the name the restarted manager then
            // reports.
            favorites.SaveDefaultFavorite();
            workspace.Close(chart);

            FavoriteManager restarted = new FavoriteManager(workspace);
            // A new manager on the same workspace stands for the restart. Four registrations in
            // module order leave the workspace empty.
            foreach (string id in new[] { "PSSModule", "EventAlarm", "Chartmodule", "PSRModule" })
            {
                restarted.RegisterFavSerializer(new Serializer { Manager = restarted, Id = id });
            }
            Assert.Empty(workspace.SmartParts);
            restarted.RegisterFavSerializer(new Serializer { Manager = restarted, Id = "Worldmap" });
            // The single view is rebuilt through the Chartmodule serializer, whose id matches the
            // element the saved chart wrote.
            Assert.Equal("Chart", ((Control)workspace.SmartParts.Single()).Text);
            Assert.Equal("StartUpFavorite", restarted.SelectedFavoriteName);
        }
    }

    // A view floated from its tab menu opens at its info's float size; a favourite with the view floating restores it
    // at the bounds it was saved with.
    [Fact]
    public void AFloatedViewOpensAtItsFloatSizeAndAFavoriteRestoresItsBounds()
    {
        using (Form shell = new Form { ClientSize = new System.Drawing.Size(1000, 700) })
        {
            SiguardDockPanelWorkspace workspace = ShownWorkspace(shell);
            FavoriteManager favorites = new FavoriteManager(workspace);
            Serializer serializer = new Serializer { Manager = favorites };
            favorites.RegisterFavSerializer(serializer);
            View events = new View { Text = "Events", Place = eSiguardDocType.OperationalLogDock };
            serializer.Views.Add(events);
            workspace.Show(events);
            DockContentHandler handler = ((DockContent)events.FindForm()).DockHandler;
            handler.DockState = DockState.Float;
            // Setting DockState to Float opens the window at the 750 by 400 size from
            // GetSmartPartInfo, not at its docked size.
            Assert.Equal(new System.Drawing.Size(750, 400), handler.Pane.FloatWindow.Size);

            System.Drawing.Rectangle saved = new System.Drawing.Rectangle(100, 120, 640, 360);
            handler.Pane.FloatWindow.Bounds = saved;
            favorites.SaveFavorite("Floating");
            favorites.LoadFavorite("Floating");
            // Loading rebuilds the view, so the restored bounds are read from the newest view in
            // serializer.Views.
            Assert.Equal(saved, ((DockContent)serializer.Views.Last().FindForm()).DockHandler.Pane.FloatWindow.Bounds);
        }
    }
}
