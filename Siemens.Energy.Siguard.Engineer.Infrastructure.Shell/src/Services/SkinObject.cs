using System.Drawing;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Services;

namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Shell.Services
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

        public Color GetLightButtonBackgoundSkinColor()
        {
            return SystemColors.ControlLightLight;
        }
    }
}
