namespace Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services
{
    /// <summary>
    /// The colours of the skin; the shell registers its skin object as this service.
    /// </summary>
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
