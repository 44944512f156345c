/*
 * Declares the colors a skin supplies: backgrounds for the menu bar, tool bar, status bar and
 * window, four button variants, and a highlighted text color. Drawing code can ask one object for
 * all of them.
 */
using System.Drawing;

namespace Siemens.Energy.Siguard.PDP.Tools
{
    /**************************************************************************
     * ISkinObject
     **************************************************************************/
    public interface ISkinObject
    {
        System.Drawing.Color GetMenuBarBackgoundSkinColor();
        System.Drawing.Color GetToolBarBackgoundSkinColor();
        System.Drawing.Color GetStatusBarBackgoundSkinColor();
        System.Drawing.Color GetFaltedButtonBackgoundSkinColor();
        System.Drawing.Color GetDarkButtonBackgoundSkinColor();
        System.Drawing.Color GetNormalButtonBackgoundSkinColor();
        System.Drawing.Color GetLightButtonBackgoundSkinColor();
        System.Drawing.Color GetWindowBackgoundSkinColor();

        System.Drawing.Color GetHighLightTextSkinColor();
    }
}
