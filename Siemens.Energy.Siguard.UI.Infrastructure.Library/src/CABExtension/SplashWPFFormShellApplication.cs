using System;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WPF;
using Siemens.Energy.Siguard.UI.Infrastructure.Library;
using System.Drawing;



namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.CABExtension
{

    /// <summary>
    /// Extends the behavior of the standard SCSF WPFFormShellApplication by allowing a splash form to be shown during the
    /// time period between Run() and disposing the splashform (by the shell form e.g. after a successful login).
    /// </summary>
    public class SplashWPFFormShellApplication<TWorkItem, TShell> : WPFFormShellApplication<TWorkItem, TShell>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
        /// <summary>
        /// The splash form which is shown duiring the time period between Run() and disposing the splashform (by the shell form e.g. after a successful login).
        /// </summary>
        private Form splashForm;

        /// <summary>
        /// Runs the specified splash image shows the splashform during the time period between Run() and disposing the splashform (by the shell form e.g. after a successful login).
        /// </summary>
        /// <param name="splashImage">The splash image.</param>
        public virtual void SplashRun(Image splashImage)
        {
            splashForm = new SplashForm(splashImage);
            SplashRun(splashForm);
        }


        /// <summary>
        /// Runs the specified image as splash form with the transparent color and shows it during the time period between Run() and disposing the splashform (by the shell form e.g. after a successful login).
        /// </summary>
        /// <param name="splashImage">The splash image.</param>
        /// <param name="transparentColor">Color of the transparent.</param>
        public virtual void SplashRun(Image splashImage, Color transparentColor)
        {
            splashForm = new SplashForm(splashImage, transparentColor);
            SplashRun(splashForm);         
        }


        /// <summary>
        /// Runs the applcation and shows the specified <paramref name="splashForm"/>.
        /// </summary>
        /// <param name="splashForm">The splash form.</param>
        public virtual void SplashRun(Form splashForm)
        {
            // Must be set before base.Run(), because AfterShellCreated runs during Run and only
            // hooks Activated when a splash form exists.
            this.splashForm = splashForm;
            
            // Show returns at once, so startup continues in base.Run() while the splash stays on
            // screen.
            splashForm.Show();
            //Direct redraw of the splash form is needed
            splashForm.Update();
            // Under Mono the window is painted only once its expose event has been handled.
            Application.DoEvents();

            // "Standard" run procedure without configuration
            base.Run();
        }

        /// <summary>
        /// In addition to the base class the standard library strategies were added (again)
        /// because the CAB-method builder.BuildUp() funktionality used the builder-instance, which is derived from the 
        /// origin context and in not yet intialized in this stage (initialization in base.Run())
        /// </summary>
        /// <param name="builder">The builder to extend.</param>
        protected override void AddBuilderStrategies(Builder builder)
        {
            // Only forwards to the base; kept as an override point for subclasses.
            base.AddBuilderStrategies(builder);
        }

        /// <summary>
        /// In addition to the base class the standard library services for this application are getting added
        /// because the CAB-method builder.BuildUp() funktionality used the builder-instance, which is derived from the 
        /// origin context and in not yet intialized in this stage (initialization in base.Run())
        /// </summary>
        protected override void AddServices()
        {
            base.AddServices();
        }

        /// <summary>
        /// This method handles the closing of the splash form after a shell was created, by subscribing to the
        /// activated event of the shell.
        /// After the shell is activate the hide and dispose procedure on the splash form is made.
        /// </summary>
        protected override void AfterShellCreated()
        {
            // The base call comes first so that Shell exists before its Activated event is hooked.
            base.AfterShellCreated();

            // When no splash form was given, no handler is attached and ShellActivated never runs.
            if (splashForm!=null)
            {
                // We want to close our splashform after the first Window had his loaded event fired
                // Due to some side effects, the DataContextChanged Event is thrown, even if the Windows isn't loaded yet...
                // So use the Activate Event as workaround...
                Shell.Activated += new EventHandler(ShellActivated);
            }

        }

        /// <summary>
        /// shell form after a shell was created, by subscribing to the
        ///        activated event of the shell.
        /// After the shell is activate the hide and dispose procedure on the splash form is made.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param> 
        void ShellActivated(object sender, EventArgs e)
        {
            Shell.Activated -= new EventHandler(ShellActivated);

            // The handler removes itself first, so hide and dispose run once per shell even though
            // Activated fires on every activation.
            splashForm.Hide();
            splashForm.Dispose();
            // Reset the SplashForm member variable of this class so that it can be used cleanly in the future 
            // if another reload of the main window is performed.
            splashForm = null;

            TShell shellForm = Shell;
            // Focus goes to the shell once the splash that sat on top of it is gone.
            shellForm.Focus();
        }
    }
}
