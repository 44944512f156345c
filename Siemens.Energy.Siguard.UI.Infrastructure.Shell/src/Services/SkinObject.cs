using System.Drawing;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell.Services
{
    /// <summary>
    /// The skin of the shell window: the skin control applied to the window handle. The skin
    /// control stand-in carries no skin, so the colours are those of the system.
    /// </summary>
    public class SkinObject : ISkinObject
    {
        private AxWBOCXLib.AxWbocx _skin;
        private int _hwnd;

        public void SetSkinObject(AxWBOCXLib.AxWbocx skin, int hwnd)
        {
            _skin = skin;
            _hwnd = hwnd;
        }

        public Color GetMenuBarBackgoundSkinColor()
        {
            return SystemColors.MenuBar;
        }

        public Color GetToolBarBackgoundSkinColor()
        {
            return SystemColors.Control;
        }

        public Color GetStatusBarBackgoundSkinColor()
        {
            return SystemColors.Control;
        }

        public Color GetFaltedButtonBackgoundSkinColor()
        {
            return SystemColors.Control;
        }

        public Color GetDarkButtonBackgoundSkinColor()
        {
            return SystemColors.ControlDark;
        }

        public Color GetNormalButtonBackgoundSkinColor()
        {
            return SystemColors.Control;
        }

        public Color GetLightButtonBackgoundSkinColor()
        {
            return SystemColors.ControlLightLight;
        }

        public Color GetWindowBackgoundSkinColor()
        {
            return SystemColors.Window;
        }

        public Color GetHighLightTextSkinColor()
        {
            return SystemColors.HighlightText;
        }
    }
}
