/*
 * Asks for a name under which to save a favorite. Every text change goes to the presenter's
 * CanAcceptName, and the Save button, disabled at start, is enabled only while the name passes.
 * Save trims the name, has the presenter store it, raises onSaveFavorite and disposes the dialog.
 * Cancel has the presenter close the view and disposes the dialog as well. The presenter is
 * injected through the Presenter setter, which links it back to this view, and it must be set
 * before any text change or load.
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
    public partial class CreateFavoriteDialog : UserControl, ICreateFavoriteDialog, ISmartPartInfoProvider
    {
        /// <summary>
        /// Backing delegate for onSaveFavorite; it is null while no handler is attached, so it is
        /// checked before raising.
        /// </summary>
        private EventHandler<EventArgs> _onSaveFavorite;

        private CreateFavoriteDialogPresenter _presenter;

        /// <summary>
        /// currently set culture (default to invariant)
        /// </summary>
        private readonly CultureInfo m_CultureInfo = CultureInfo.InvariantCulture;

        /// <summary>
        /// Assigning the text raises TextChanged, so the Save button is re-evaluated for the given
        /// name.
        /// </summary>
        public void SetText(string Text)
        {
            textBox1.Text = Text;
        }
        public CreateFavoriteDialog()
        {
            InitializeComponent();
            textBox1.TextChanged += new EventHandler(onTextChanged);
        }
        void onTextChanged(object sender, EventArgs e)
        {
            button1.Enabled = _presenter.CanAcceptName(textBox1.Text);
        }

        public event EventHandler<EventArgs> onSaveFavorite
        {
            add { _onSaveFavorite += value; }
            remove { _onSaveFavorite -= value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Trimming writes back to the box and so reruns the name check; the presenter then
            // saves the trimmed name, e.g. "  Plant B " is stored as "Plant B".
            textBox1.Text = textBox1.Text.Trim();
            _presenter.Save(textBox1.Text);
            // Raised before Dispose, so handlers run while the dialog is not yet disposed.
            if (_onSaveFavorite != null)
            {
                _onSaveFavorite(this, new EventArgs());
            }
            Dispose(true);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            _presenter.Cancel();
            Dispose(true);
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
        /// Uses the same selection as the about box: a type name containing "window" gets a fixed
        /// 450 by 100 window centred on its parent, and any other type gets a plain title and
        /// description.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type SmartPartInfoType)
        {
            if (SmartPartInfoType.Name.ToLower(m_CultureInfo).Contains("window"))
            {
                WindowSmartPartInfo WindowSmartPartInfo = new WindowSmartPartInfo();

                WindowSmartPartInfo.Title = "SIGUARD PDP UI - Save Favorite";
                WindowSmartPartInfo.Description = "SIGUARD PDP UI - Save a Favorite";
                WindowSmartPartInfo.Width = 450;
                WindowSmartPartInfo.Height = 100;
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
                SmartPartInformation.Title = "Save Favorite";
                SmartPartInformation.Description = "Load Snapshot";
                return SmartPartInformation;
            }
        }
        #endregion

        /// <summary>
        /// Sets the Presenter property.
        /// </summary>
        /// <value>The Presenter.</value>
        [CreateNew]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public CreateFavoriteDialogPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }    
    }
}
