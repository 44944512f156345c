using System;
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.PSRModule.Types
{
    /// <summary>
    /// Composite class that encapsulates all the data required to allow the user to work with a network model.
    /// </summary>
    public class PSRModelData : IDisposable
    {
        private List<PSRNode> _psrNodes;
        private List<long> _doeChannelIds;
        private EventDataContainer _container;
        private Boolean _online;
        private long _currentLocatorTicks;

        public PSRModelData()
        {
            // The lists and the container start non-null, though the setters accept null.
            _psrNodes = new List<PSRNode>();
            _doeChannelIds = new List<long>();
            _container = new EventDataContainer();
        }

        #region IDisposable Members

        /// <summary>
        /// The proper way to destroy one of these things.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~PSRModelData()
        {
            // This path passes false, so the finalizer never touches _container, which may already
            // have been finalized itself.
            this.Dispose(false);
        }

        /// <summary>
        /// Internal destruction "occurs" here.
        /// </summary>
        /// <param name="disposing">T/F we are disposing</param>
        protected virtual void Dispose(Boolean disposing)
        {
            // Managed members are released only when Dispose is called explicitly.
            if (disposing)
            {
                if (null != _container)
                {
                    _container.Dispose();
                    // Clearing the field makes repeated Dispose calls a no-op; afterwards
                    // EventDataContainer returns null.
                    _container = null;
                }
            }
        }

        #endregion

        public List<PSRNode> PSRNodes
        {
            get { return _psrNodes; }
            set { _psrNodes = value; }
        }

        public List<long> DOEChannelIds
        {
            get { return _doeChannelIds; }
            set { _doeChannelIds = value; }
        }

        public EventDataContainer EventDataContainer
        {
            get { return _container; }
            // The replaced container is not disposed here; only the one held when Dispose runs is
            // released.
            set { _container = value; }
        }

        /// <summary>
        /// If true, model is to be treated as online, otherwise false.
        /// </summary>
        public bool Online
        {
            get { return _online; }
            set { _online = value; }
        }

        public long CurrentLocatorTicks
        {
            get { return _currentLocatorTicks; }
            set { _currentLocatorTicks = value; }
        }
    }
}
