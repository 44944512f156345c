// Stand-in for SCSFContrib.CompositeUI.WinForms (SCSF contrib), written from the project's callers: the smart part infos
// a dock panel workspace reads (title, description, icon, docking type) and the show strategy interface it calls to
// place a content in its DockPanel.
using System.Drawing;
using Microsoft.Practices.CompositeUI.SmartParts;
using WeifenLuo.WinFormsUI.Docking;

namespace SCSFContrib.CompositeUI.WinForms.SmartPartInfos
{
    public enum DockingType { Default, Dockable, Left, Floating }

    public interface IDockPanelWorkspace
    {
        DockPanel DockPanel { get; }
    }

    public interface IShowStrategy
    {
        void Show(IDockPanelWorkspace workspace, IDockContent content);
    }

    public class IconSmartPartInfo : SmartPartInfo
    {
        public IconSmartPartInfo(string title, string description)
            : base(title, description)
        {
        }

        public Icon Icon { get; set; }
    }

    /// <summary>The workspace places a content by its ShowStrategy, which each kind of info gives.</summary>
    public abstract class DockPanelSmartPartInfo : IconSmartPartInfo
    {
        protected DockPanelSmartPartInfo()
            : base(null, null)
        {
        }

        public DockingType DockingType { get; set; }

        public abstract IShowStrategy ShowStrategy { get; }
    }
}
