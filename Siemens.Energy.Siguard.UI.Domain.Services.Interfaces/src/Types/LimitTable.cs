/*
 * Holds one measurement's id, name, type and unit, a Windows Forms control for showing its limits,
 * and two LimitData lists, one of configured limits and one of new ones. The constructor makes
 * every member non-null, but the setters accept null. Disposal releases only the view control.
 */
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    public class LimitTable : IDisposable
    {
        private Int64 _measId;
        private String _measName;
        private String _measType;
        private String _measUnit;
        private Control _limitView;
        private List<LimitData> _configLimits;
        private List<LimitData> _newLimits;

        public Int64 MeasId
        {
            get { return _measId; }
            set { _measId = value; }
        }

        public String MeasName
        {
            get { return _measName; }
            set { _measName = value; }
        }

        public String MeasType
        {
            get { return _measType; }
            set { _measType = value; }
        }

        public String MeasUnit
        {
            get { return _measUnit; }
            set { _measUnit = value; }
        }

        public Control LimitView
        {
            get { return _limitView; }
            set { _limitView = value; }
        }

        public List<LimitData> ConfigLimits
        {
            get { return _configLimits; }
            set { _configLimits = value; }
        }

        public List<LimitData> NewLimits
        {
            get { return _newLimits; }
            set { _newLimits = value; }
        }

        /// <summary>
        /// The control is created without a parent, and the lists start empty.
        /// </summary>
        public LimitTable()
        {
            _measId = 0;
            _measName = "";
            _measType = "";
            _measUnit = "";
            _limitView = new Control();
            _configLimits = new List<LimitData>();
            _newLimits = new List<LimitData>();
        }

        /// <summary>
        /// A second call finds the field null and does nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        ~LimitTable()
        {
            // Passing false skips the control, which the finalizer must not touch.
            Dispose(false);
        }

        /// <summary>
        /// Subclasses can override this to release their own resources.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (_limitView != null)
                {
                    _limitView.Dispose();
                    _limitView = null;
                }
            }
        }
    }
}
