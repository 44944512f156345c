/*
 * Shows an about box as a smart part that closes itself. The designer's timer is enabled with a
 * 3000 ms interval from the constructor on, and its first tick has the presenter close the view
 * and then disposes the control. The presenter arrives through the Presenter setter, which also
 * hands it this view. Disposing the control disposes the presenter and the components container
 * that owns the timer.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.UI;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    [SmartPart]
    public partial class AboutDialog : UserControl, IAboutDialog, ISmartPartInfoProvider
    {
        private AboutDialogPresenter _presenter;

        /// <summary>
        /// currently set culture (default to invariant)
        /// </summary>
        private readonly CultureInfo m_CultureInfo = CultureInfo.InvariantCulture;

        public AboutDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Requires the Presenter setter to have run before the control loads, because _presenter
        /// is used here without a null check.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        /// <summary>
        /// Dispose releases the components container, which owns this timer, so the timer stops and
        /// this handler does not run again after the first tick.
        /// </summary>
        private void timerAbout_Tick(object sender, EventArgs e)
        {
            _presenter.OnCloseView();
            this.Dispose(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null) { _presenter.Dispose(); }
                if (null != components)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region ISmartPartInfoProvider Members

        /// <summary>
        /// The test is on the requested type's name lowered with the invariant culture, so
        /// WindowSmartPartInfo becomes "windowsmartpartinfo" and matches, giving a fixed
        /// single-border 605 by 330 window centred on its parent; any other type gets only a title
        /// and description.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type SmartPartInfoType)
        {
            if (SmartPartInfoType.Name.ToLower(m_CultureInfo).Contains("window"))
            {
                WindowSmartPartInfo WindowSmartPartInfo = new WindowSmartPartInfo();
                
                WindowSmartPartInfo.Title = "SIGUARD PDP UI - About";
                WindowSmartPartInfo.Description = "SIGUARD PDP UI - About";
                WindowSmartPartInfo.Width = 605;
                WindowSmartPartInfo.Height = 330;
                WindowSmartPartInfo.ShowIcon(false);
                WindowSmartPartInfo.ShowOnTop(true);
                WindowSmartPartInfo.MaximizeBox = false;
                WindowSmartPartInfo.MinimizeBox = false;
                WindowSmartPartInfo.Keys["StartPosition"] = FormStartPosition.CenterParent;
                WindowSmartPartInfo.Keys["FormBorderStyle"] = BorderStyle.FixedSingle;

                return WindowSmartPartInfo;
            }
            else
            {
                SmartPartInfo SmartPartInformation = new SmartPartInfo();
                SmartPartInformation.Title = "About";
                SmartPartInformation.Description = "About";
                return SmartPartInformation;
            }
        }
        #endregion

        /// <summary>
        /// Sets the Presenter property.
        /// </summary>
        /// <value>The Presenter.</value>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        [CreateNew]
        public AboutDialogPresenter Presenter
        {
            // Sets View here so the presenter can reach this dialog before OnLoad calls
            // OnViewReady.
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }    
    }
}
