/*
 * Registers this module's services in the root WorkItem when the module loads, and tears six of
 * them down when the shell closes. Load runs the base load and then creates each service once
 * through the root WorkItem's service collection, keeping a reference in a field. If any field is
 * still null afterwards, a single message box names every missing service. The shell-closing event
 * calls Dispose, which flags the DP service, disposes the chart, PSS, geo, alarm-event and PSR
 * services, and disposes the DP service last.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.UI.Common.Library;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Domain.Services.SiGuardServiceModule
{
    public class Module : ModuleInit
    {
        #region IModule Members

        /// <summary>
        /// The injected root WorkItem; every service is added to its Services collection, so other
        /// components resolve them by interface.
        /// </summary>
        private WorkItem _rootWorkItem;
        private TimeService m_TimerService;
        private DPService m_DPService;
        private GeoService m_GEService;
        private ChartService m_ChartService;
        private AlarmEventService m_AlarmEventService;
        private PSSService m_PSSService;
        private ConfigurationService m_ConfigurationService;
        private LimitService m_LimitService;
        private PSRService m_PSRService;
        /// <summary>
        /// Set only after a full Dispose pass completes, so any later call does nothing.
        /// </summary>
        private Boolean _bDisposed;

        /// <summary>
        /// ObjectBuilder builds the module through this constructor and fills rootWorkItem from the
        /// container's WorkItem service.
        /// </summary>
        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }


        public override void Load()
        {
            base.Load();

            CreateSiGuardServices();
        }

        /// <summary>
        /// Each null check means a service is created at most once per module instance, even if
        /// this method runs again.
        /// </summary>
        private void CreateSiGuardServices()
        {
            if (m_TimerService == null)
            {
                // AddNew builds the concrete type and registers it under the interface, so
                // consumers request ITimeService rather than TimeService.
                this.m_TimerService = this._rootWorkItem.Services.AddNew<TimeService, ITimeService>();
            }

            if (m_ConfigurationService == null)
            {
                this.m_ConfigurationService = this._rootWorkItem.Services.AddNew<ConfigurationService, IConfigurationService>();
            }

            if (m_DPService == null)
            {
                this.m_DPService = this._rootWorkItem.Services.AddNew<DPService, IDPService>();
            }

            if (m_GEService == null)
            {
                this.m_GEService = this._rootWorkItem.Services.AddNew<GeoService, IGEService>();
                // The geo data model is started only on the call that created the service, right
                // after it is registered.
                this.m_GEService.StartDataModel();
            }

            if (m_ChartService == null)
            {
                this.m_ChartService = this._rootWorkItem.Services.AddNew<ChartService, IChartService>();
            }

            if (m_LimitService == null)
            {
                this.m_LimitService = this._rootWorkItem.Services.AddNew<LimitService, ILimitService>();
            }

            if (m_PSSService == null)
            {
                this.m_PSSService = this._rootWorkItem.Services.AddNew<PSSService, IPSSService>();
            }

            if (m_AlarmEventService == null)
            {
                this.m_AlarmEventService = this._rootWorkItem.Services.AddNew<AlarmEventService, IAlarmEventService>();
            }

            if (m_PSRService == null)
            {
                this.m_PSRService = this._rootWorkItem.Services.AddNew<PSRService, IPSRService>();
            }


            // Runs after all creation attempts; a null field is reported to the user rather than
            // stopping the load.
            if (m_ConfigurationService == null ||
                 m_DPService == null ||
                 m_GEService == null ||
                 m_ChartService == null ||
                 m_PSSService == null ||
                 m_AlarmEventService == null ||
                 m_LimitService == null ||
                 m_TimerService == null ||
                 m_PSRService == null)
            {
                string Error_Message = "the following service could not be initialized: ";
                if (m_TimerService == null)
                {
                    Error_Message += "TimerService, ";
                }

                if (m_ConfigurationService == null)
                {
                    Error_Message += "ConfigurationService, ";
                }

                if (m_DPService == null)
                {
                    Error_Message += "DPService, ";
                }

                if (m_GEService == null)
                {
                    Error_Message += "GEService, ";
                }

                if (m_ChartService == null)
                {
                    Error_Message += "ChartService, ";
                }

                if (m_PSSService == null)
                {
                    Error_Message += "PSSService, ";
                }

                if (m_AlarmEventService == null)
                {
                    Error_Message += "AlarmEventService, ";
                }

                if (m_LimitService == null)
                {
                    Error_Message += "LimitService, ";
                }

                if (m_PSRService == null)
                {
                    Error_Message += "PSRService, ";
                }

                // Drops the trailing ", " left by the last name. For example, if only DPService is
                // missing, the result is "the following service could not be initialized:
                // DPService". This block always appends at least one name, so the cut never
                // reaches into the prefix.
                Error_Message = Error_Message.Substring(0, Error_Message.Length - 2);
                MessageBox.Show(Error_Message);
            }
        }

        /// <summary>
        /// The event broker delivers this on the UI thread, which is where Dispose sets
        /// Cursor.Current.
        /// </summary>
        [EventSubscription("ShellFormClosingEvent", ThreadOption.UserInterface)]
        public void OnExitShell(Object sender, EventArgs e)
        {
            try
            {
                this.Dispose();
            }
            catch (Exception eX)
            {
                // Logs the failure, then rethrows with the original exception as the inner
                // exception, so the closing path still sees the error.
                ErrorInfoLog.LogException("Error on Dispose:", eX, TraceEventType.Error);
                throw new Exception("Error on Dispose:", eX);
            }
        }

        public void Dispose()
        {
            if (_bDisposed == false)
            {
                ErrorInfoLog.LogMessage("Dispose services started", TraceEventType.Information);

                // Set before any service is disposed, so the DP service can tell that a full
                // shutdown is under way while the others are torn down.
                m_DPService.GlobalDisposeStarted = true;

                Cursor.Current = Cursors.WaitCursor;

                if (this.m_ChartService != null)
                {
                    this.m_ChartService.Dispose();
                }

                if (this.m_PSSService != null)
                {
                    this.m_PSSService.Dispose();
                }

                if (this.m_GEService != null)
                {
                    this.m_GEService.Dispose();
                }

                if (this.m_AlarmEventService != null)
                {
                    this.m_AlarmEventService.Dispose();
                }

                if (this.m_PSRService != null)
                {
                    this.m_PSRService.Dispose();
                }

                if (this.m_DPService != null)
                {
                    //在最后销毁，防止访问闪退
                    this.m_DPService.Dispose();
                }

                // Reached only if every Dispose call above returned; if one throws, the flag stays
                // false and the exception propagates to OnExitShell.
                _bDisposed = true;
            }
        }
        #endregion
    }
}
