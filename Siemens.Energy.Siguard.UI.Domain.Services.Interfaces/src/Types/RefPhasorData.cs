using System;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    /// <summary>
    /// Data container for reference phasor
    /// </summary>
    public class RefPhasorData
    {
        private Int64 _channelId;
        private bool _active;

        /// <summary>
        /// Gets or sets the channel id.
        /// </summary>
        /// <value>The channel id.</value>
        public Int64 ChannelId
        {
            get { return _channelId; }
            set { _channelId = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="RefPhasorData"/> is active.
        /// </summary>
        /// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }
    }
}
