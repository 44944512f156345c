/*
 * Presenter for a dialog that deletes a stored time slice. When the view is ready, it reads every
 * time slice from the data service and turns each into a name with local From and To strings. It
 * then hands that list to the view. OK deletes the slice the view reports as chosen and closes the
 * view, while Abort only closes it.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using System;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    public class DeleteSnapShotDialogPresenter : Presenter<IDeleteSnapShotDialog>
    {
        IDPService _dpService;

        IEnumerable<IxTimeSliceInfo> TimeSlices;

        public override void  OnViewReady()
        {
            List<TimeslicepInfo> lst = new List<TimeslicepInfo>();
            TimeSlices = _dpService.AllTimeSlices;
             // A null result leaves the list empty, so the view still receives a list.
             if (TimeSlices != null)
            {
                foreach (IxTimeSliceInfo x in TimeSlices)
                {
                    TimeslicepInfo  tsInfo = new TimeslicepInfo();
                    tsInfo.Name = x.Name;
                    tsInfo.From = SiguardTimeConverter.EventListLocalDateTimeString(x.From);
                    tsInfo.To = SiguardTimeConverter.EventListLocalDateTimeString(x.To);
                    lst.Add(tsInfo);

                }
            }
             base.View.SetTimeSlices(lst);

             base.OnViewReady();
        }

        public override void OnCloseView()
        {
            base.CloseView();
        }


        /// <summary>
        /// Deletes by the name the view reports; the view closes only after the delete call
        /// returns.
        /// </summary>
        public void OnOk(object sender, EventArgs e)
        {
            string timeSlice = base.View.TimeSlice;
            _dpService.DeleteTimeSlice(timeSlice);
            base.View.Close();
        }
        public void OnAbort(object sender, EventArgs e)
        {
            base.View.Close();
        }

        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        [ServiceDependency]
        public IDPService DpService
        {
            set { _dpService = value; }
        }

    }
}
