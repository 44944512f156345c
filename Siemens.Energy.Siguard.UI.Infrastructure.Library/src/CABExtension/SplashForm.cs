using System.Windows.Forms;
using System.Drawing;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.CABExtension
{
    /// <summary>
    /// This class contains two different constructors for a splash form.
    /// The important fact is that the splash part, which is the non-frame part of the image
    /// will not appear in the taskbar or within alt-tab-switching.
    /// 
    /// To create a splash image, simply create a new bitmap with the visible element with a transparent color key.
    /// 
    /// </summary>
    /// <example>
    /// <![CDATA[
    /// When you create a new bitmap in Paint.MET, simple right click on the upper left corner outside the splashscreen part, potentially with a litte zoom view.
    /// This is the transparent color key.
    /// Due to some limitiations in .NET, no full fills should be created by using a fillbrush, unless you 
    /// won't to have mouse-hotspots interference effects inside the splashcreen image region.
    /// ]]>
    /// </example>
    /// <seealso cref="http://www.codeproject.com/dotnet/irregularsplashscreen.asp"/>
    /// 
    /// 
    public class SplashForm : Form
    {
        /// <summary>
        /// ImageLayout.None draws the image unscaled at the top left, and ClientSize equals the
        /// image size, so the image fills the borderless form exactly.
        /// </summary>
        public SplashForm(Image splashImage)
        {
            this.BackgroundImage = splashImage;
            this.BackgroundImageLayout = ImageLayout.None;

            ClientSize = splashImage.Size;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
        }

        public SplashForm(Image splashImage, Color transparentColor)
        {
            // BackColor is set to the key too, so any area the image does not cover is also
            // transparent.
            this.BackColor = transparentColor;

            this.BackgroundImage = splashImage;
            this.BackgroundImageLayout = ImageLayout.None;

            ClientSize = splashImage.Size;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;

            // Pixels of exactly this color are see-through and click-through, which is why the
            // class notes warn against filled regions in that color.
            TransparencyKey = transparentColor;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
            this.SuspendLayout();
            // 
            // SplashScreen
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SplashForm";
            this.Text = "SIGUARD PDP UI - Startup";
            this.ResumeLayout(false);

        }
    }
}
