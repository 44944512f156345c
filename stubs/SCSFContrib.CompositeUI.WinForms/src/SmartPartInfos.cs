// Stand-in for SCSFContrib.CompositeUI.WinForms (SCSF contrib), written from the project's callers: the smart part infos
// a dock panel workspace reads (title, description, icon, docking type) and the show strategy it calls to place a
// content in its DockPanel.
using System.Drawing;
using Microsoft.Practices.CompositeUI.SmartParts;
using SCSFContrib.CompositeUI.WinForms.SmartPartInfos;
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

    public class DockPanelSmartPartInfo : IconSmartPartInfo
    {
        public DockPanelSmartPartInfo()
            : base(null, null)
        {
        }

        public DockingType DockingType { get; set; }

        /// <summary>How the workspace places the content; by default by DockingType.</summary>
        public virtual IShowStrategy ShowStrategy
        {
            get { return new DockingTypeShowStrategy(DockingType); }
        }

        /// <summary>Returns the info itself when it is a DockPanelSmartPartInfo, else a new one with its title, description and icon.</summary>
        public static DockPanelSmartPartInfo ConvertTo(ISmartPartInfo smartPartInfo)
        {
            DockPanelSmartPartInfo dockInfo = smartPartInfo as DockPanelSmartPartInfo;
            if (dockInfo != null || smartPartInfo == null)
            {
                return dockInfo;
            }
            dockInfo = new DockPanelSmartPartInfo { Title = smartPartInfo.Title, Description = smartPartInfo.Description };
            IconSmartPartInfo iconInfo = smartPartInfo as IconSmartPartInfo;
            if (iconInfo != null)
            {
                dockInfo.Icon = iconInfo.Icon;
            }
            return dockInfo;
        }
    }
}

namespace SCSFContrib.CompositeUI.WinForms
{
    /// <summary>Docks the content left (Left), floats it (Floating), or shows it by its ShowHint, as a document when it has none.</summary>
    public class DockingTypeShowStrategy : IShowStrategy
    {
        readonly DockingType _dockingType;

        public DockingTypeShowStrategy(DockingType dockingType)
        {
            _dockingType = dockingType;
        }

        public void Show(IDockPanelWorkspace workspace, IDockContent content)
        {
            switch (_dockingType)
            {
                case DockingType.Left:
                    content.DockHandler.Show(workspace.DockPanel, DockState.DockLeft);
                    break;
                case DockingType.Floating:
                    content.DockHandler.Show(workspace.DockPanel, DockState.Float);
                    break;
                default:
                    content.DockHandler.Show(workspace.DockPanel);
                    break;
            }
        }
    }
}
