using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Library.CABExtension
{
    /// <summary>
    /// A borderless form showing only the splash image, centred on the screen and kept out of
    /// the taskbar.
    /// </summary>
    public class SplashForm : Form
    {
        public SplashForm(Image splashImage)
        {
            BackgroundImage = splashImage;
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = splashImage.Size;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
        }
    }
}
