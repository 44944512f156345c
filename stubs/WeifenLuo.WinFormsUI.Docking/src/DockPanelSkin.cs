// Stand-in for WeifenLuo.WinFormsUI.Docking (DockPanel Suite): the skin classes the shell's designer sets
// (ShellForm.Designer.cs). The pane tabs are drawn with the DocumentGradient/ToolWindowGradient tab colours.
using System.Drawing;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Has no LinearGradientMode, which the real DockPanelGradient has.
    /// </summary>
    public class DockPanelGradient
    {
        public Color StartColor { get; set; } = SystemColors.Control;
        public Color EndColor { get; set; } = SystemColors.Control;
    }

    public class TabGradient : DockPanelGradient
    {
        public Color TextColor { get; set; } = SystemColors.ControlText;
    }

    public class AutoHideStripSkin
    {
        public DockPanelGradient DockStripGradient { get; set; } = new DockPanelGradient();
        public TabGradient TabGradient { get; set; } = new TabGradient();
    }

    public class DockPaneStripGradient
    {
        public DockPanelGradient DockStripGradient { get; set; } = new DockPanelGradient();
        public TabGradient ActiveTabGradient { get; set; } = new TabGradient { StartColor = SystemColors.Window, EndColor = SystemColors.Window };
        public TabGradient InactiveTabGradient { get; set; } = new TabGradient { TextColor = SystemColors.GrayText };
    }

    public class DockPaneStripToolWindowGradient : DockPaneStripGradient
    {
        public TabGradient ActiveCaptionGradient { get; set; } = new TabGradient();
        public TabGradient InactiveCaptionGradient { get; set; } = new TabGradient();
    }

    public class DockPaneStripSkin
    {
        public DockPaneStripGradient DocumentGradient { get; set; } = new DockPaneStripGradient();
        public DockPaneStripToolWindowGradient ToolWindowGradient { get; set; } = new DockPaneStripToolWindowGradient();
    }

    public class DockPanelSkin
    {
        public AutoHideStripSkin AutoHideStripSkin { get; set; } = new AutoHideStripSkin();
        public DockPaneStripSkin DockPaneStripSkin { get; set; } = new DockPaneStripSkin();
    }
}
