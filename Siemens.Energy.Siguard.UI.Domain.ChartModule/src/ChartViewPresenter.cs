/*
 * Links a chart view to the chart service: when the view is ready it registers itself, sends the
 * view's pixel width and applies the stored favorites for the view's name, and on close it tells
 * the service to drop that name. Width changes are passed on from a background thread that waits
 * until the left mouse button is released, so a drag-resize reports one final width.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.WinForms;

using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using System.Threading;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    public class ChartViewPresenter : Presenter<IChartView>, IxChartViewCallback
    {
        private string m_threadName = "SendPixelWidth";
        private IChartService m_ChartService;
        System.Threading.Thread s_resizeThread;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        [Microsoft.Practices.CompositeUI.ServiceDependency]
        public IChartService M_ChartService
        {
            set { m_ChartService = value; }
        }
       

        protected override void OnViewSet()
        {
            base.OnViewSet();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            // Subscribing here rather than in OnViewSet means size changes are only reported after
            // registration.
            base.View.OnSizeChangedEvent +=new SizeChangedEventHandler(ChartView_SizeChangedEvent);
            if (m_ChartService != null)
            {
                m_ChartService.RegisterChartView(this);    
                m_ChartService.SetPixelWidth(base.View.ChartViewWidth, base.View.ChartViewName);
            }

            // Favorites are looked up by the same view name the service was given on registration.
            UpdateChartViewSettings(base.View.ChartViewName);
        }

        public override void OnCloseView()
        {
            m_ChartService.CloseView(base.View.ChartViewName);
            base.CloseView();
        }
        private void StartResizeThread()
        {
            ThreadStart theThreadStart = new ThreadStart(this.SendPixelWidth);
            // A background thread does not keep the process alive if it is still waiting for a
            // mouse release at exit.
            s_resizeThread = new Thread(theThreadStart);
            s_resizeThread.Name = m_threadName + View.ChartViewName.ToString();
            s_resizeThread.IsBackground = true;
            s_resizeThread.Start();
        }
        private void SendPixelWidth()
        {
            // Polls every 500 ms while the left button is down, so the width is read after the
            // drag ends.
            while (Control.MouseButtons == MouseButtons.Left)
            {
                Thread.Sleep(500);
            }
            if (m_ChartService != null)
                m_ChartService.SetPixelWidth(base.View.ChartViewWidth, base.View.ChartViewName);
        }

        #region Events
        private void ChartView_SizeChangedEvent()
        {
            // While a send thread is still waiting, further resize events start nothing; that
            // thread reads the latest width when it finishes.
            if (s_resizeThread == null || (s_resizeThread != null && !s_resizeThread.IsAlive))
            {
                StartResizeThread();
            }
        }
        #endregion

        #region IxChartViewCallback Members

        /// <summary>
        /// Read by the chart service through the callback interface to identify this view.
        /// </summary>
        public string ChartViewName
        {
            get
            {
                return View.ChartViewName;
            }
        }

        public Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types.MeasList ChartViewFavorites
        {
            get
            {
                return base.View.FavoriteSettings;
            }
        }

        private void UpdateChartViewSettings(string id)
        {
            base.View.FavoriteSettings = m_ChartService.GetChartViewFavorites(id);
        }
        #endregion
    }
}
