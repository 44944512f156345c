using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Event domain class.
    /// </summary>
    internal class Event : IEvent
    {
        #region Members

        /// <summary>
        /// Plain holder with no validation; any enum value, including one outside the defined
        /// members, is stored as given.
        /// </summary>
        private eEventIncidence _incidentKey;

        private eEventElement _elementType;

        /// <summary>
        /// Text and AddText may be null; nothing here defaults them to an empty string.
        /// </summary>
        private string _text;

        private string _addText;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets EventIncidence.
        /// </summary>
        public eEventIncidence IncidentKey
        {
            get { return _incidentKey; }
            set { _incidentKey = value; }
        }

        /// <summary>
        /// Gets or sets EventElement.
        /// </summary>
        public eEventElement ElementType
        {
            get { return _elementType; }
            set { _elementType = value; }
        }

        /// <summary>
        /// Gets or sets Text.
        /// </summary>
        public string Text
        {
            // The setter is listed before the getter, which has no effect on behaviour.
            set { _text = value; }
            get { return _text; }
        }

        /// <summary>
        /// Gets or sets AddText.
        /// </summary>
        public string AddText
        {
            set { _addText = value; }
            get { return _addText; }
        }

        #endregion
    }
}
