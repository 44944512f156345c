/*
 * Shows the messages of the validation service in a details list. The service arrives by injection
 * through the ServiceDependency setter. Each "OnNewValidationResult" event then rebuilds the list
 * from the service's current results on the UI thread.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Helper;

namespace Siemens.Energy.Siguard.Engineer.ValidationModule
{
    /// <summary>
    /// Lists the messages of the last validation run: type, topic and text.
    /// </summary>
    [SmartPart]
    public class ValidationView : UserControl, ISmartPartInfoProvider
    {
        private readonly ListView _messages = new ListView();
        private IValidationService _validationService;

        public ValidationView()
        {
            // Fill docking gives the list the whole control; the details view with full-row
            // selection shows the three columns as a table.
            _messages.Dock = DockStyle.Fill;
            _messages.View = View.Details;
            _messages.FullRowSelect = true;
            _messages.Columns.Add("Type", 80);
            _messages.Columns.Add("Topic", 120);
            _messages.Columns.Add("Message", 800);
            Controls.Add(_messages);
        }

        [ServiceDependency]
        public IValidationService ValidationService
        {
            set { _validationService = value; }
        }

        /// <summary>
        /// The topic string must equal the name ValidationService publishes under.
        /// ThreadOption.UserInterface moves the handler onto the UI thread, which ListView needs.
        /// </summary>
        [EventSubscription("OnNewValidationResult", ThreadOption.UserInterface)]
        public void OnNewValidationResult(object sender, EventArgs e)
        {
            // Cleared first so each run replaces the former rows instead of adding to them.
            _messages.Items.Clear();
            foreach (ValidationInfo info in _validationService.GetValidationInfo())
            {
                // The column order here must match the headers added in the constructor.
                _messages.Items.Add(new ListViewItem(new string[] { Helper.getName(info.ValidationType), Helper.getTopic(info.Topic), info.Message }));
            }
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Returns the same title and description for any requested info type.
            return new SmartPartInfo("Validation", "Messages of the last validation");
        }
    }
}
