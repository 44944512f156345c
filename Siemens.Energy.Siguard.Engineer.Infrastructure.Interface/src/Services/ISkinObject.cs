using System.Drawing;

namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Services
{
    /// <summary>
    /// The colours of the shell's skin.
    /// </summary>
    public interface ISkinObject
    {
        Color GetLightButtonBackgoundSkinColor();
    }
}
