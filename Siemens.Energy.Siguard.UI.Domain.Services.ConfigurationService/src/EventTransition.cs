/*
 * Holds one event transition value and its text as a plain data object behind IEventTransition,
 * with no validation or logic.
 */
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// EventInfo element.
    /// </summary>
    internal class EventTransition : IEventTransition
    {
        #region Members

        /// <summary>
        /// Starts at the enum's default value until assigned; nothing here checks it.
        /// </summary>
        private eEventTransition _transition;
        /// <summary>
        /// Null until assigned; the setter stores whatever it receives, including null or empty.
        /// </summary>
        private string _text;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets EventTransition.
        /// </summary>
        public eEventTransition Transition
        {
            get { return _transition; }
            set { _transition = value; }
        }

        /// <summary>
        /// Gets or sets Text.
        /// </summary>
        public string Text
        {
            set { _text = value; }
            get { return _text; }
        }

        #endregion
    }
}
