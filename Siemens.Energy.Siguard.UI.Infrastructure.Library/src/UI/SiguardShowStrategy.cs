using System.Windows.Forms;
using SCSFContrib.CompositeUI.WinForms.SmartPartInfos;
using WeifenLuo.WinFormsUI.Docking;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.UI
{
    public class SiguardShowStrategy : IShowStrategy
    {
        #region IShowStrategy Members

        void IShowStrategy.Show(IDockPanelWorkspace workspace, IDockContent content)
        {
            // Floating content is shown again at its float window's screen bounds. Docked content
            // reopens in the state given by ShowHint.
            if (content.DockHandler.DockState == DockState.Float)
            {
                content.DockHandler.Show(
                    workspace.DockPanel,
                    content.DockHandler.FloatPane.FloatWindow.Bounds);
            }
            else
            {
                content.DockHandler.Show(
                    workspace.DockPanel,
                    content.DockHandler.ShowHint);
            }            
        }

        #endregion
    }
}
